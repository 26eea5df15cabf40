using UnityEngine;

/// <summary>
/// Sends the caught fish id taken from DailyAlbum.Instance.dailyAlbumCheckID, so that value must be
/// set before construction.
/// </summary>
public class Json_6022 : UnityJsonDataHeader
{
    public int fid;  //물고기아이디
    public int today; //서버에서 보상을 받은건지 혹은 어뷰징이 있는지 확인하기 위해 보내줌.
    public Json_6022()
    {
        //잡은 물고기 아이디 체크
        fid = DailyAlbum.Instance.dailyAlbumCheckID;
    }
}
