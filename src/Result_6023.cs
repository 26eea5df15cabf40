/// <summary>
/// Reply to 6023, a catch result: the 6004 values plus the rival league rank and points.
/// </summary>
public class Result_6023 : Result_JsonBase
{
    public Result_6023_Data data = new Result_6023_Data();

    public class Result_6023_Data
    {
        public int myLv { get; set; }
        public int uExp { get; set; }
        public int nExp { get; set; }
        public int tExp { get; set; }
        public int SC { get; set; }
        public int bucks { get; set; }
        public int album { get; set; }
        public int worldRank { get; set; }
        public int[] itemAmount;
        public int myEnergy { get; set; }
        /// <summary>
        /// Kept as the raw reply value; the handler parses it to a long.
        /// </summary>
        public object myEnergyTime { get; set; }
        public int rivalRank { get; set; }
        public int rivalPoint { get; set; }
        public int curRivalPoint { get; set; }
    }
}
