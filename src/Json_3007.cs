//-----------------------------------------------------
// 친구 찾기
//-----------------------------------------------------
public class Json_3007 : UnityJsonDataHeader
{
    public string nickname;

    /// <summary>
    /// Copies FIND_NICKNAME when constructed, so the property must be set before this object is
    /// created.
    /// </summary>
    public Json_3007()
    {
        nickname = Friend_Panel.Instance.FIND_NICKNAME;
    }
}
