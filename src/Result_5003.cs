/// <summary>
/// Reply to 5003, the equipped loadout: the item index of each equipped rod, line, lure and reel.
/// </summary>
public class Result_5003 : Result_JsonBase
{
    public Result_5003_Data data = new Result_5003_Data();

    public class Result_5003_Data
    {
        /// <summary>
        /// Kept as the raw reply values; the handler parses them to longs.
        /// </summary>
        public object rodIndex { get; set; }
        public object lineIndex { get; set; }
        public object lureIndex { get; set; }
        public object reelIndex { get; set; }
    }
}
