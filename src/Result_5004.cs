/// <summary>
/// Reply to 5004/5014, an equipment purchase: the new item's index and count, and the balances.
/// </summary>
public class Result_5004 : Result_JsonBase
{
    public Result_5004_Data data = new Result_5004_Data();

    public class Result_5004_Data
    {
        public long rIndex { get; set; }
        /// <summary>
        /// Total count held after the purchase (lures).
        /// </summary>
        public int rCount { get; set; }
        public int SC { get; set; }
        public int bucks { get; set; }
    }
}
