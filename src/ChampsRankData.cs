/// <summary>
/// One row of a championship ranking (replies 7301, 7302 and 7303). ranking is not sent: the
/// client fills it from the list order, equal scores sharing a rank.
/// </summary>
public class ChampsRankData
{
    public int ranking;
    public string nickName;
    public int userLv;
    public int score;
    /// <summary>
    /// Country code of the player's flag.
    /// </summary>
    public string country;
    /// <summary>
    /// Facebook id; so_userid and soType give the social account the picture comes from.
    /// </summary>
    public long userid;
    public string so_userid;
    public int soType;
}
