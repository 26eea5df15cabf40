using System.Collections.Generic;

/// <summary>
/// Reply to 4012, the daily attendance check: the month's reward list, the days attended and the
/// special first-week state.
/// </summary>
public class Result_4012 : Result_JsonBase
{
    public int newMail { get; set; }
    public int month { get; set; }
    /// <summary>
    /// Days attended this month.
    /// </summary>
    public int conCount { get; set; }
    /// <summary>
    /// Day of the special first-week reward and whether it is still running (1).
    /// </summary>
    public int fw_day { get; set; }
    public int fw_flag { get; set; }

    public List<Result_4012_Data> dailyReward = new List<Result_4012_Data>();

    public class Result_4012_Data
    {
        public int rewardId { get; set; }
        public int rewardAmount { get; set; }
    }

    public void addList(int rewardId, int rewardAmount)
    {
        Result_4012_Data reward = new Result_4012_Data();
        reward.rewardId = rewardId;
        reward.rewardAmount = rewardAmount;
        dailyReward.Add(reward);
    }
}
