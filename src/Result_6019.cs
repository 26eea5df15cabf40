using System.Collections.Generic;

/// <summary>
/// Reply to 6019, the quest list. questID below 10000 is a main quest; the others are map quests.
/// </summary>
public class Result_6019 : Result_JsonBase
{
    public Result_6019_Data data;

    public class Result_6019_Data
    {
        public List<QuestData> questList;
    }

    public class QuestData
    {
        public int questID;
        public int questCnt;
        public int rewardID;
        public int rewardCnt;
    }
}
