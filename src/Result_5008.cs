/// <summary>
/// Reply to 5008, a fish tank purchase: the tank level (from 1), the temporary upgrade and the
/// balances.
/// </summary>
public class Result_5008 : Result_JsonBase
{
    public Result_5008_Data data = new Result_5008_Data();

    public class Result_5008_Data
    {
        public int fishTank { get; set; }
        public int tempUpgrade { get; set; }
        public int SC { get; set; }
        public int bucks { get; set; }
    }
}
