/*
 * Reply shape used by Friend_Panel for the game, Facebook, recommendation and request lists. Each
 * entry is a class instance, so FriendID rows that edit sendtime or requestFriend also change the
 * cached list entry. The constructor defaults mark a row without a social account: soType -1 and
 * so_userid "-1".
 */
using System.Collections.Generic;
//----------------------------------------------------
// 친구 리스트 가져오기
//----------------------------------------------------
[System.Serializable]
public class Result_3002 : Result_JsonBase 
{
    public class Result_3002_Data
    {
        public string username { get; set; }
        public int userLv { get; set; }
        public int totalExp { get; set; }
        public int message { get; set; }
        public int userIndex { get; set; }
        public int sendtime;
        public long fuserid; //-- facebook id
        public bool requestFriend;
        public long lastPacketTime { get; set; }
        public string so_userid { get; set; }
        public int soType { get; set; }

        public Result_3002_Data()
        {
            username = string.Empty;
            userLv = 0;
            totalExp = 0;
            message = 0;
            fuserid = 0;
            lastPacketTime = 0;
            so_userid = "-1";
            soType = -1;
        }
    }

    public List<Result_3002_Data> GetData;
}
