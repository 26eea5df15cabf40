/*
 * Request and reply shapes for friend-related server calls, grouped by request number. Request
 * constructors read their fields from shared state at construction time: the target user index
 * from Friend_Panel, today's date, the accept flag, or the stored 4020 reply. That state must
 * therefore be set before a request object is created.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

#region 게임친구 요청 결과 3003

public class Json_3003 : UnityJsonDataHeader
{
    public Json_3003()
    {
        fuserIndex = Friend_Panel.Instance.ADDREQUEST_USERINDEX;
        today = RF2Facebook_Json.nowDateToInt();
    }

    public int fuserIndex { get; set; }
    public int today { get; set; }
}

public class Result_3003 : Result_JsonBase
{
    public Result_3003.Result_3003_Data data;

    public class Result_3003_Data
    {
		public int fPoint;
		public int sendCount;
    }
}
#endregion

#region 게임친구 요청 수락/거절 정보 전송 3009
public class Json_3009 : UnityJsonDataHeader
{
    public int fuserIndex;
    public int type;

    public Json_3009()
    {
        fuserIndex = Friend_Panel.Instance.ADDREQUEST_USERINDEX;
        type = (FriendID.isAccept) ? 1 : 2; // 1: 수락 2: 거절
    }
}

public class Result_3009 : Result_JsonBase
{
    public Result_3009.Result_3009_Data data;

    public class Result_3009_Data
    {
        public int gamefriendCount;
    }
}
#endregion

#region 게임 친구 목록 요청 3010
// 게임 친구 목록 요청 3010
public class Json_3010 : UnityJsonDataHeader
{
    public int fuserIndex;

    public Json_3010()
    {
        fuserIndex = Friend_Panel.Instance.ADDREQUEST_USERINDEX;
    }
}

public class Result_3010 : Result_JsonBase
{
    public Result_3010.Result_3010_Data data;

    public class Result_3010_Data
    {
        public int gamefriendCount { get; set; }
    }
}
#endregion

#region 게임 친구 푸쉬수신 설정 상태 정보 전송 4007
// 게임 친구 푸쉬수신 설정 상태 정보 전송 4007
public class Json_4007 : UnityJsonDataHeader
{
    public Json_4007()
    {
        // Sends 1 when the stored 4020 reply has message 0, and 0 otherwise, so the value sent is
        // the opposite of the stored one. result_Json_4020 and its data must be loaded first.
        msg = (RF2UI_Control.instance().facebook_json.result_Json_4020.data.message == 0) ? 1 : 0;
    }

    public int msg { get; set; } // 0: 받지 않음, 1: 받음
}
#endregion
