using UnityEngine;

/// <summary>
/// Request that sends the current album's three fish ids, reward types and values, and sendComplete
/// as complete. It reads DailyAlbum.Instance in the constructor, so that instance and
/// dailyAlbumQuest must exist first.
/// </summary>
public class Json_6021 : UnityJsonDataHeader
{
    public int today;
    public int fid1;    //잡은 물고기 id
    public int fid2;
    public int fid3;

    public int f1RewardType;  //잡은 물고기 완료 보상 타입.(붕어밥, 코인, 토큰, 루어, 로드, 라인 등등)
    public int f1RewardValue; //각 타입별 보상 값.

    public int f2RewardType;
    public int f2RewardValue;

    public int f3RewardType;
    public int f3RewardValue;

    public int complete;  // 0:현재 잡은 물고기만큼 10:이미 잡은 물고기를 제외하고 잡은 타입의 물고기만큼 지정. 
                  //잡은 물고기수 만큼 지정시 잡은 물고기보아밥 관계없이 보상 마무리

    public Json_6021()
    {
        //현재 일일도감 데이터 세팅
        fid1 = DailyAlbum.Instance.dailyAlbumQuest.dailyFish[0].fishID;
        f1RewardType = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[0].rType;
        f1RewardValue = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[0].rValue;

        fid2 = DailyAlbum.Instance.dailyAlbumQuest.dailyFish[1].fishID;
        f2RewardType = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[1].rType;
        f2RewardValue = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[1].rValue;

        fid3 = DailyAlbum.Instance.dailyAlbumQuest.dailyFish[2].fishID;
        f3RewardType = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[2].rType;
        f3RewardValue = (int)DailyAlbum.Instance.dailyAlbumQuest.dailyFish[2].rValue;

        complete = DailyAlbum.Instance.dailyAlbumQuest.sendComplete;
    }
}

public class Result_6021 : Result_JsonBase
{
    public new Result_6021_Data data;

    public class Result_6021_Data
    {
        public int bucks;
        /// <summary>
        /// Compared with the sent complete value to tell whether the reward finished.
        /// </summary>
        public int SC; //보상이 완료되였는지 확인하기 위해 서버서 보내주는 값. complete인 10이면 0 10이아니면 3 
        //(table type = 0 : 가챠 보상. 1 = 브론즈 2 = 일반 콘.... 3 = 셀렉션 콘)

        public long resetTime;
        public int remainComCount;
        public int f_catch1;
        public int f_catch2;
        public int f_catch3;
    }

}
