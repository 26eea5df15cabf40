/// <summary>
/// Reply to 6023, a catch result: the 6004 values plus the rival league rank and points.
/// </summary>
public class Result_6023 : Result_JsonBase
{
    public Result_6023_Data data = new Result_6023_Data();

    public class Result_6023_Data : Result_6004.Result_6004_Data
    {
        public int rivalRank { get; set; }
        public int rivalPoint { get; set; }
        public int curRivalPoint { get; set; }
    }
}
