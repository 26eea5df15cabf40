/// <summary>
/// Reply to 5000, one repair: the coin (SC) and bucks (coin) balances after paying.
/// </summary>
public class Result_5000 : Result_JsonBase
{
    public Result_5000_Data data = new Result_5000_Data();

    public class Result_5000_Data
    {
        public int SC { get; set; }
        public int coin { get; set; }
    }
}
