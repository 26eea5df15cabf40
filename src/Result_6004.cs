/// <summary>
/// Reply to 6004, a catch result: level and experience, balances, album count, world rank, item
/// counts from 408 up and energy.
/// </summary>
public class Result_6004 : Result_JsonBase
{
    public Result_6004_Data data = new Result_6004_Data();

    public class Result_6004_Data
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
    }
}
