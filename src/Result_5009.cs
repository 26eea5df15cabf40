/// <summary>
/// Reply to 5009, repairing rod and line together: the coin (SC) and bucks (coin) balances.
/// </summary>
public class Result_5009 : Result_JsonBase
{
    public Result_5009_Data data = new Result_5009_Data();

    public class Result_5009_Data
    {
        public int SC { get; set; }
        public int coin { get; set; }
    }
}
