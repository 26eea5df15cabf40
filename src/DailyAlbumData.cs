using UnityEngine;

//일정기간마다 갱신되는 figcon 성공시 보상받는 일일도감을 위한 각종 클래스들

//도감내 개별 물고기 정보.
public class DailyAlbumFish
{
    public int fishID;
    public int fishLevel;
    public int rType;
    public int rValue;

    public bool isCatch;
    public bool isCatchBefore;  // 전에 잡았는지.

    /// <summary>
    /// Any f_count above 0 counts as caught. isCatchBefore is also true whenever the fish is caught
    /// now, whatever bCatchBefore says.
    /// </summary>
    public void SetFish(int id, int reType, int reValue, int f_count, int bCatchBefore)
    {
        this.fishID = id;
        this.rType = reType;
        this.rValue = reValue;
        this.isCatch = f_count > 0 ? true : false;
        //서버에선 f_count로 일일도감매물종 이전에 잡았는지 했지만, 0보다 큰지 항시 체크하기.
        this.isCatchBefore = (bCatchBefore > 0 || isCatch) ? true : false;
    }
}

//일일도감 전체 정보.
public class DailyAlbumData
{
    public bool isComplete;
    public bool isCreated;
    public long resetTime;
    public int endDay;
    public int endCount;
    public int sendComplete;
    /// <summary>
    /// Holds exactly three fish; the 6021 request reads indexes 0 to 2.
    /// </summary>
    public DailyAlbumFish[] dailyFish = new DailyAlbumFish[3];

    //랭킹 표절을 막기위한 조작된 RPC확인 프로세스.
    //도감 초기화되고 catch된 물고기 수가 0이어야함.
    public int catchFishCount = 0;
    //도감에서 코인,토큰으로 보상되는 각각의 보상금액중 가장 많은 금액을. 100으로 나누어서 병합된 데이터.
    public int totalCoinValue = 0;
    public int totalTokenValue = 0;

    /// <summary>
    /// Fills every slot so callers never meet a null fish. totalCoinValue and totalTokenValue keep
    /// their field initializers.
    /// </summary>
    public DailyAlbumData()
    {
        for(int i=0; i<dailyFish.Length; i++){
            dailyFish[i] = new DailyAlbumFish();
        }

        isComplete = false;
        isCreated = false;
        resetTime = 0;
        endDay = 0;
        endCount = 0;        
        catchFishCount = 0;
    }



}
