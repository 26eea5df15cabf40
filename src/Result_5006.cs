/// <summary>
/// Reply to 5006, a coin, energy or item purchase: the balances and the counts of items 408 and
/// up.
/// </summary>
public class Result_5006 : Result_JsonBase
{
    public Result_5006_Data data = new Result_5006_Data();

    public class Result_5006_Data
    {
        public int SC { get; set; }
        public int energy { get; set; }
        public int bucks { get; set; }
        public int[] itemAmounts;
    }
}
