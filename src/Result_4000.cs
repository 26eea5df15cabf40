/// <summary>
/// Reply to 4000, the energy sync: current energy, its recovery time stamps and the recharge
/// interval.
/// </summary>
public class Result_4000 : Result_JsonBase
{
    public Result_4000_Data data = new Result_4000_Data();

    public class Result_4000_Data
    {
        public int energy { get; set; }
        /// <summary>
        /// Kept as the raw reply value; the handler parses it to a long.
        /// </summary>
        public object energytime { get; set; }
        public long curTime { get; set; }
        /// <summary>
        /// Seconds for one energy point to recharge.
        /// </summary>
        public int e_charge_time { get; set; }
    }
}
