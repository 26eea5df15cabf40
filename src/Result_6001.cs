/// <summary>
/// Reply to 6001, quest progress: the balances, level and experience, item counts, friendship
/// points and energy after the change.
/// </summary>
public class Result_6001 : Result_JsonBase
{
    public Result_6001_Data data = new Result_6001_Data();

    public class Result_6001_Data
    {
        public int SC { get; set; }
        public int bucks { get; set; }
        public int myLv { get; set; }
        public int uExp { get; set; }
        public int nextExp { get; set; }
        public int totalExp { get; set; }
        public int item408 { get; set; }
        public int item409 { get; set; }
        public int item410 { get; set; }
        public int fPoint { get; set; }
        public int myEnergy { get; set; }
        /// <summary>
        /// Kept as the raw reply value; the handler parses it to a long.
        /// </summary>
        public object myEnergyTime { get; set; }
    }
}
