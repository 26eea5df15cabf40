using System.Collections.Generic;

/// <summary>
/// Reply to the hall-of-fame championship request: the ranking list sorted by score and the
/// player's own rank and points.
/// </summary>
public class Result_7302 : Result_JsonBase
{
    public Result_7302_Data data;

    public class Result_7302_Data
    {
        public List<ChampsRankData> list;
        public int myRank;
        public int myPoint;
    }
}
