using System.Collections.Generic;

/// <summary>
/// Reply to 7303, the championship top rankers, sorted by score.
/// </summary>
public class Result_7303 : Result_JsonBase
{
    public Result_7303_Data data;

    public class Result_7303_Data
    {
        public List<ChampsRankData> list;
    }
}
