/// <summary>
/// Reply to 6003, the start of a fishing run: the energy left, its recovery time and the counts
/// of items 408 to 410.
/// </summary>
public class Result_6003 : Result_JsonBase
{
    public Result_6003_Data data = new Result_6003_Data();

    public class Result_6003_Data
    {
        public int energy { get; set; }
        /// <summary>
        /// Kept as the raw reply value; the handler parses it to a long.
        /// </summary>
        public object energyTime { get; set; }
        public int item408 { get; set; }
        public int item409 { get; set; }
        public int item410 { get; set; }
    }
}
