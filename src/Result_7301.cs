using System.Collections.Generic;

/// <summary>
/// Reply to the weekly championship request: the ranking list sorted by score, the player's own
/// rank and score, when the week ends and which week of the championship it is.
/// </summary>
public class Result_7301 : Result_JsonBase
{
    public Result_7301_Data data;

    public class Result_7301_Data
    {
        public List<ChampsRankData> list;
        public int myRank;
        public int myScore;
        public long endTime;
        public int times;
    }
}
