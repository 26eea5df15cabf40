using System.Collections.Generic;

/// <summary>
/// Reply to 5017, the open state of the maps. mapIndex below 100 is a normal map; 100 and above
/// an expert map (index modulo 100).
/// </summary>
public class Result_5017 : Result_JsonBase
{
    public Result_5017_Data data;

    public class Result_5017_Data
    {
        public List<MapOpenData> map_list;
    }

    public class MapOpenData
    {
        public int mapIndex;
        public int opened;
    }
}
