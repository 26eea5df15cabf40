//-----------------------------------------------------
// 친구 추가 요청하기
//-----------------------------------------------------
public class Json_3008 : UnityJsonDataHeader
{
    public int fuserIndex;

    /// <summary>
    /// Copies ADDREQUEST_USERINDEX when constructed; later changes to the panel property do not
    /// affect this request.
    /// </summary>
    public Json_3008()
    {
        fuserIndex = Friend_Panel.Instance.ADDREQUEST_USERINDEX;
    }
}
