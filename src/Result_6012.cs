/// <summary>
/// Reply to 6012, the daily missions: progress and reward state of missions 1 to 7 and of the
/// all-missions challenge.
/// </summary>
public class Result_6012 : Result_JsonBase
{
    public Result_6012_Data data = new Result_6012_Data();

    public class Result_6012_Data
    {
        public int mProgress1 { get; set; }
        public int getReward1 { get; set; }
        public int mProgress2 { get; set; }
        public int getReward2 { get; set; }
        public int mProgress3 { get; set; }
        public int getReward3 { get; set; }
        public int mProgress4 { get; set; }
        public int getReward4 { get; set; }
        public int mProgress5 { get; set; }
        public int getReward5 { get; set; }
        public int mProgress6 { get; set; }
        public int getReward6 { get; set; }
        public int mProgress7 { get; set; }
        public int getReward7 { get; set; }
        public int allChallengeProgress { get; set; }
        public int getRewardAll { get; set; }
    }
}
