/// <summary>
/// Reply to 6014, the membership sync: whether the player is a member (1) and when the paid and
/// free memberships end.
/// </summary>
public class Result_6014 : Result_JsonBase
{
    public int isMember { get; set; }
    public long memberEndTime { get; set; }
    public long memberFreeEndTime { get; set; }
}
