//-------------------------------------------------------------------------
// 친구리스트 가져오기
//-------------------------------------------------------------------------
public class Json_3001 : UnityJsonDataHeader
{
	public long userid { get; set; } //-- User_Index
    /// <summary>
    /// One string carrying the Facebook friend IDs; this class does not define its format.
    /// </summary>
    public string friendsID { get; set; } //-- Facebook_IDs
}
