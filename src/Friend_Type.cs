/// <summary>
/// Which list a friend row belongs to; FriendID.SetInfo picks the row's buttons by it.
/// </summary>
public enum Friend_Type
{
    Myinfo = 0,
    GameFriend,
    FacebookFriend,
    RecommandFriend
}
