using System.Collections.Generic;

/// <summary>
/// Reply to 5018, a map purchase: the open state of the maps (as in 5017) and the bucks left.
/// </summary>
public class Result_5018 : Result_JsonBase
{
    public Result_5018_Data data;

    public class Result_5018_Data
    {
        public List<MapOpenData> map_list;
        public int bucks;
    }

    public class MapOpenData
    {
        public int mapIndex;
        public int opened;
    }
}
