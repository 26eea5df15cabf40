/*
 * Keeps the top bar in sync with Player on every frame: coins, bucks, energy with its timer,
 * level, nickname, experience bar, the trophy for the rank tier and the hot-time box. The top-bar
 * buttons open recharge or player-info screens through mUIControl once GameMain reports loading
 * finished.
 */
using UnityEngine;

public class PlayerInfoUI : MonoBehaviour
{
    public RF2UI_Control mUIControl;

    Player mPlayer;

    //Energy UI Labels
    public UILabel lb_ticketCount;
    public UILabel lb_ticketTimer;

    //player info UI Labels
    public UISlider Player_Exp_Slider;
    public UILabel lb_playerLv;
    public UILabel lb_UserNickName;
    int playerlevel;

    public UILabel lb_Coin;	//코인숫자
    /// <summary>
    /// Last values written to the labels; the text is rewritten only when Player's value differs.
    /// </summary>
    int mCoins;
    public UILabel lb_Bucks;	//버스숫자
    int mBucks;

    public GameObject[] Trophy_grp;
    //Hot Time
    public GameObject GoHotTime;
    public UILabel labHotTimeOrg;
    public UILabel labHotTimeHot;
    public UILabel labHotTimeRemain;

    void Update()
    {
        SetPlayerInfo();
    }
    public void SetPlayerInfo()
    {
        if (mPlayer == null)
        {
            mPlayer = Player.Instance();
        }
        if (mCoins != mPlayer.Coins)
        {
            mCoins = mPlayer.Coins;
            lb_Coin.text = mCoins.ToString();
        }
        if (mBucks != mPlayer.Bucks)
        {
            mBucks = mPlayer.Bucks;
            lb_Bucks.text = mBucks.ToString();
        }

        //Check Energy
        int currentEnergy = mPlayer.Energy;
        // Below max, the timer label shows the refill time.
        if (currentEnergy < mPlayer.MaxEnergy)
        {
            string enText = Player.Instance().EnergyCheckTime;
            lb_ticketTimer.text = enText;
            lb_ticketCount.text = currentEnergy + "/" + mPlayer.MaxEnergy;
        }
        else
        {
            // At or above max, the timer shows the surplus instead. Example: energy 7 with max 5
            // shows "+ 2" and a count of "5/5".
            int tempEnergy = currentEnergy - mPlayer.MaxEnergy;
            if (tempEnergy == 0)
                lb_ticketTimer.text = "MAX";
            else
                lb_ticketTimer.text = "+ " + tempEnergy;

            lb_ticketCount.text = mPlayer.MaxEnergy.ToString() + "/" + mPlayer.MaxEnergy.ToString();
        }

        playerlevel = mPlayer.Rank;
        // Rank is zero-based, so rank 0 displays as Lv 1.
        lb_playerLv.text = "Lv " + (playerlevel + 1);

        lb_UserNickName.text = GameMain.Instance().NICKNAME;

        int trophyLevel = 0;
        // Ranks below 39 fill the bar from CurExp / NextExp and pick one trophy per five ranks
        // (rank 20 shows Trophy_grp[4]). Rank 39 and up empty the bar and show the last trophy.
        if (playerlevel < 39)
        {
            Player_Exp_Slider.value = mPlayer.CurExp / mPlayer.NextExp;
            trophyLevel = playerlevel / 5;
        }
        else
        {
            Player_Exp_Slider.value = 0;
            trophyLevel = 7;
        }
        // Exactly one of the eight trophy objects is active, so Trophy_grp needs at least eight
        // entries.
        for (int i = 0; i < 8; i++)
        {
            if (trophyLevel == i)
                Trophy_grp[i].SetActive(true);
            else
                Trophy_grp[i].SetActive(false);
        }

        //Hot Time
        if (mPlayer.HotTimeEndTime > 0)
        {
            // A positive end time shows the hot-time box with the remaining time and both energy
            // values.
            GoHotTime.SetActive(true);
            labHotTimeRemain.text = GlobalData.Instance().getReminTimeHHMMSS(mPlayer.HotTimeEndTime);
            labHotTimeOrg.text = mPlayer.HotTimeOrgEnergy.ToString();
            labHotTimeHot.text = mPlayer.HotTimeHotEnergy.ToString();
        }
        else
        {
            GoHotTime.SetActive(false);
        }

    }

    public void OnClickButton(GameObject go)
    {
        // Clicks are ignored until GameMain's loading has ended.
        if (!GameMain.Instance().LoadingEnd)
            return;

        switch (go.name)
        {
            case "166_Plus_btn_coin":           // 상단 코인 충전
                mUIControl.ShowRechargeCoin();
                break;
            case "166_Plus_btn_bucks":          // 상단 버크스 충전
                mUIControl.ShowRechargeBucks();
                break;
            case "166_Plus_btn_ticket":         // 상단 에너지 충전
                mUIControl.ShowRechargeEnergy();
                break;
            case "167_info_btn":                  // 낚시꾼 정보 버튼
                mUIControl.ShowPlayerInfo();
                break;
        }
    }
}
