using System.Collections.Generic;

/// <summary>
/// Reply to 4010, the mail list. Each mail carries a message type, a reward and an expiry time.
/// </summary>
public class Result_4010 : Result_JsonBase
{
    public List<Result_4010_Data> mailList = new List<Result_4010_Data>();

    public class Result_4010_Data
    {
        public long mailIndex { get; set; }
        public int messageType { get; set; }
        public int rewardItemType { get; set; }
        public int rewardItemAmount { get; set; }
        public long expTime { get; set; }
    }

    public void AddList(long mailIndex, int messageType, int rewardItemType, int rewardItemAmount, long expTime)
    {
        Result_4010_Data mail = new Result_4010_Data();
        mail.mailIndex = mailIndex;
        mail.messageType = messageType;
        mail.rewardItemType = rewardItemType;
        mail.rewardItemAmount = rewardItemAmount;
        mail.expTime = expTime;
        mailList.Add(mail);
    }
}
