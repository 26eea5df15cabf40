/*
 * Holds the player's album quests as a list of per-fish records: goal, catch count, reward type
 * and value, and claimed-reward count. The list can be cleared, filled, sorted by fish ID and
 * searched by fish ID, and the class also carries a ranking list. SetRewardGetCount raises a
 * quest's goal in equal steps as rewards are claimed.
 */
using System;
using System.Collections.Generic;
public class AlbumQuestData
{
    public int fId;
    public string fName;
    public int fGoal;
    public int f_count;
    public int rewardId;
    public int rewardValue;
    public int get_reward;
    public AlbumQuestData()
    {
        fId = 0;
        fName = string.Empty;
        fGoal = 0;
        f_count = 0;
        rewardId = 0;
        rewardValue = 0;
        get_reward = 0;
    }

    public AlbumQuestData(int id, string name, int goal, int count, int rId, int rvalue, int rCount)
    {
        fId = id;
        fName = name;
        fGoal = goal;
        f_count = count;
        rewardId = rId;
        rewardValue = rvalue;
        get_reward = rCount;
    }
}

public class AlbumQuest
{
    public List<AlbumQuestData> QuestList = new List<AlbumQuestData>();

    public List<AlbumRankingData> AlbumRankingList = new List<AlbumRankingData>();

    /// <summary>
    /// Sorts by fId ascending and places null entries before any non-null entry; equal IDs compare
    /// as 0.
    /// </summary>
    private static int CompareQuestData(AlbumQuestData x, AlbumQuestData y)
    {
        if (x == null)
        {
            if (y == null)
            {
                //같은 값
                return 0;
            }
            else
            {
                return -1;
            }
        }
        if (y == null)
        {
            return 1;
        }
        if (x.fId > y.fId)
        {
            return 1;
        }
        else if (x.fId < y.fId)
        {
            return -1;
        }
        return 0;
    }

    public void ClearList()
    {
        // Recreates the list if it was set to null, so AddList can follow safely after ClearList.
        if(QuestList == null)
        {
               QuestList = new List<AlbumQuestData>();
        }
        QuestList.Clear();
    }

    public void AddList(AlbumQuestData aData)
    {
        QuestList.Add(aData);
    }

    public void SortList()
    {
        // Uses CompareQuestData, so the list ends up in ascending fish ID order.
        QuestList.Sort(CompareQuestData);
    }

    public void SetRewardGetCount(int fID, int getCount)
    {
        int index = QuestList.FindIndex(x => x.fId == fID);
        // Does nothing when no quest has this fish ID.
        if (index >= 0)
        {
            // The per-step goal is recovered from the current goal and claim count, then rebuilt
            // for the new count. For example, fGoal 30 with get_reward 2 gives step 10, and
            // getCount 3 makes fGoal 40; the division truncates.
            int step = QuestList[index].fGoal / (QuestList[index].get_reward + 1);
            QuestList[index].get_reward = getCount;
            QuestList[index].fGoal = step * (QuestList[index].get_reward + 1);
        }
    }

    public AlbumQuestData getQuestDataFromID(int fID)
    {
        // Returns null when no entry matches.
        AlbumQuestData qData = QuestList.Find(x => x.fId == fID);

        return qData;
    }
}
