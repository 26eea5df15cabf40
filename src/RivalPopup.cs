/*
 * Runs a rival-league popup. Awake picks one of three entry views from the rival manager's open
 * view. Ranking (7401) and result (7403) replies arrive through server callbacks, which fill
 * rankingData or resultData and turn on the matching panel. viewKind is the shared state that
 * decides which list RankItemChanged binds and where ClosePopup goes next: Result leads to a 7410
 * last-battle request, then to the league-change or today-league panel, and from there the popup
 * is destroyed. Most methods read rankingData or resultData, so they can only run after the
 * matching reply has been stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RivalPopup : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to whichever popup woke last.
    /// </summary>
    public static RivalPopup Instance { get; private set;}

    public GameObject popupRoot;

    // 상단 타이틀
    public UILabel labRemainTime;
    public UILabel labRemainTimeTxt;
    public UILabel labTitle;

    /// <summary>
    /// Holds the reward rows in the description view; filled by ShowRivalDesc through
    /// RewardItemChanged.
    /// </summary>
    public UIDraggablePanel2 mDraggablePanelReward;
    public GameObject goRivalDesc;


    /// <summary>
    /// Taken from the rival manager when ranking data arrives. Update reads it each frame for the
    /// countdown.
    /// </summary>
    private long    lRivalEndTime;

    /// <summary>
    /// Replaced on every 7401 reply. IsCanBattle and the nickname lookups read it with no null
    /// check, so they need a reply to have arrived first.
    /// </summary>
    private Result_7401 rankingData;
    /// <summary>
    /// Replaced on every 7403 reply and read by RankItemChanged only while viewKind is Result.
    /// </summary>
    private Result_7403 resultData;

    public CurrnetRankGrp   currentRankGrp;
    public RivalResultGrp   ResultGrp;
    public LeagueChangeGrp  leagueChangeGrp;
    public RivalDescGrp     descGrp;
    public LeagueTodayGrp   toadyLeagueGrp;
    public WaitResultGrp    waitResultGrp;
    public LastBattleGrp    lastBattleGrp;

    public GameObject goBaseWindow;
    public GameObject goRivalLeague;
    public GameObject goRivalResult;
    public GameObject goLeagueChange;
    public GameObject goTodayLeague;
    public GameObject goWaitResult;
    /// <summary>
    /// viewKind picks the list binding and the close path. viewKindBeforeDesc holds the view that
    /// closing the description returns to.
    /// </summary>
    RivalViewKind viewKind,viewKindBeforeDesc;

    /// <summary>
    /// Last total rank and score, set by either reply and shown in the description's last-season
    /// line.
    /// </summary>
    int     m_iLastTotalRank;
    int     m_iLastScore;

    /// <summary>
    /// League grade shown by ShowTodayLeague and by the description icon.
    /// </summary>
    int     m_iTodayLeague;

    bool    m_bCheckExpire;
    /// <summary>
    /// Battle-window states from the previous check. Update compares against them so it acts only
    /// when a window changes, not every frame. OnReceiveRanking seeds them.
    /// </summary>
    bool    m_bBeforeCanBattle_Request;
    bool    m_bBeforeCanBattle_Receive;

    /// <summary>
    /// True while the 7410 last-battle request is in flight. While it is true, OnClickButton and
    /// ClosePopup do nothing.
    /// </summary>
    bool    bWaitPacket = false;
    void Awake()
    {
        // Set before the dispatch below. If rivalOpenView matches none of the three views, the
        // popup stays in None, and ClosePopup then returns without closing.
        viewKind = RivalViewKind.None;
        bWaitPacket = false;
        Instance = this;
        // Fireworks start hidden. PlayParticle turns them on one at a time for top-three results.
        for(int i=0;i<ResultGrp.goParticle.Length;i++)
            ResultGrp.goParticle[i].SetActive(false);

        if(RF2UI_Control.instance().rival_Manager.rivalOpenView == RivalViewKind.Result)
            ShowResult();
        else if(RF2UI_Control.instance().rival_Manager.rivalOpenView == RivalViewKind.RivalRank)
            ShowCurrentRanking();
        else if(RF2UI_Control.instance().rival_Manager.rivalOpenView == RivalViewKind.Desc)
            ShowRivalDesc();
    }

    void Update()
    {
        // Runs only on the rival tab. The world tab and the other panels leave the countdown and
        // item states alone.
        if(labRemainTime.gameObject.activeSelf && viewKind == RivalViewKind.RivalRank)
        {
            // The countdown reads the season end time fetched with the ranking data.
            labRemainTime.text = GlobalData.Instance().getReminTimeHHMMSS(lRivalEndTime);

            // One timestamp feeds both window checks, so they agree on the same instant.
            long cTime = GotchaUI.UtcNowMilliseconds;
            bool bCanRequest = IsCanBattle(cTime,1);
            bool bCanReceive = IsCanBattle(cTime,2);

            // Acts only when the request window's state changes. A window closing (true to false)
            // calls ChangeBattleKind(NoBattle, ExpiredTime) on every RivalRankItem child. A window
            // opening only records the new state and leaves the items unchanged.
            if(bCanRequest != m_bBeforeCanBattle_Request)
            {
                if(!bCanRequest)
                {
                    // Every child of the panel must carry a RivalRankItem, or GetComponent returns
                    // null here.
                    int childCount =currentRankGrp.mDraggablePanel.transform.childCount;
                    for (int i = 0; i < childCount; ++i)
                        currentRankGrp.mDraggablePanel.transform.GetChild(i).GetComponent<RivalRankItem>().ChangeBattleKind(RivalBattleKind.NoBattle,RivalBattleKind.ExpiredTime);
                }
                m_bBeforeCanBattle_Request = bCanRequest;
            }
            // Same edge check for the receive window (index 2). On closing it passes ReceiveBattle
            // and ExpiredTime to every child.
            if(bCanReceive != m_bBeforeCanBattle_Receive)
            {
                if(!bCanReceive)
                {
                    int childCount =currentRankGrp.mDraggablePanel.transform.childCount;
                    for (int i = 0; i < childCount; ++i)
                        currentRankGrp.mDraggablePanel.transform.GetChild(i).GetComponent<RivalRankItem>().ChangeBattleKind(RivalBattleKind.ReceiveBattle,RivalBattleKind.ExpiredTime);
                }

                m_bBeforeCanBattle_Receive = bCanReceive;
            }

        }
    }

    public void ShowCurrentRanking()
    {
        // The template prefab is assigned before the request, so the panel already has it when the
        // reply callback calls Init.
        currentRankGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "RivalRankItem");

        // 상단 타이틀
        labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(13);

        // 서버데이타 등록
        RF2UI_Control.instance().facebook_json.SetJsonData(7401
                                                            , true
                                                            , new RF2Facebook_Json.OnServerReturn(OnReceiveRanking));
    }
    public void ShowResult()
    {
        this.ResultGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "RivalRankItem");

        // 상단 타이틀
        labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(14);

        // 서버데이타 등록
        RF2UI_Control.instance().facebook_json.SetJsonData(7403
                                                            , true
                                                            , new RF2Facebook_Json.OnServerReturn(OnReceiveResult));


    }

    public void ShowRivalRank()
    {
        // viewKind must be set before Init, because RankItemChanged branches on it to choose the
        // list to bind.
        viewKind = RivalViewKind.RivalRank;
        
        currentRankGrp.goRivalTapActive.SetActive(true);
        currentRankGrp.goRivalTapDeactive.SetActive(false);
        currentRankGrp.goWorldTapActive.SetActive(false);
        currentRankGrp.goWorldTapDeactive.SetActive(true);
        
        currentRankGrp.labMyRanking.text = rankingData.data.myRank.ToString();
        currentRankGrp.labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
        currentRankGrp.labMyScore.text = rankingData.data.myScore.ToString() + " P";
        
        // Clears the old rows and scroll position before Init rebuilds the panel for the new
        // list's count.
        currentRankGrp.mDraggablePanel.RemoveAll();
        currentRankGrp.mDraggablePanel.ResetPosition();
        currentRankGrp.mDraggablePanel.Init(rankingData.data.list.Count, RankItemChanged);
        
    }
    public void ShowWorldRank()
    {
        // Same as ShowRivalRank but binds total_list and shows myTotalRank. Setting viewKind away
        // from RivalRank also stops Update's countdown and expiry checks.
        viewKind = RivalViewKind.WorldRank;

        currentRankGrp.goRivalTapActive.SetActive(false);
        currentRankGrp.goRivalTapDeactive.SetActive(true);
        currentRankGrp.goWorldTapActive.SetActive(true);
        currentRankGrp.goWorldTapDeactive.SetActive(false);

        currentRankGrp.labMyRanking.text = rankingData.data.myTotalRank.ToString();
        currentRankGrp.labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
        currentRankGrp.labMyScore.text = rankingData.data.myScore.ToString() + " P";
        
        currentRankGrp.mDraggablePanel.RemoveAll();
        currentRankGrp.mDraggablePanel.ResetPosition();
        currentRankGrp.mDraggablePanel.Init(rankingData.data.total_list.Count, RankItemChanged);

    }

    // 랭킹 정보 획득
    private void OnReceiveRanking(string wwwdata)
    {
        // The old reply is dropped and rankingData always holds the latest deserialized reply,
        // even when ret is not 1.
        if (this.rankingData != null)
            this.rankingData = null;
        this.rankingData = JsonFx.Json.JsonReader.Deserialize<Result_7401>(wwwdata);
        // ret 1 builds the ranking view, ret 2 shows the tallying-in-progress panel, and any other
        // value destroys the popup.
        if(rankingData.ret == 1)
        {
            RivalManager mgr = RF2UI_Control.instance().rival_Manager;

            m_iLastTotalRank = rankingData.data.lastTotalRank;
            m_iLastScore = rankingData.data.lastScore;

            m_iTodayLeague = mgr.getLeagueGrade(rankingData.data.rivalGroup);

            mgr.battleUseEnergy = rankingData.data.battleUseEnergy;

            // Stored for Update's countdown, which only runs after viewKind becomes RivalRank just
            // below.
            lRivalEndTime = RF2UI_Control.instance().rival_Manager.getEndTime();
            viewKind = RivalViewKind.RivalRank;

            goBaseWindow.SetActive(true);
            goRivalResult.SetActive(false);
            goRivalLeague.SetActive(true);
            goLeagueChange.SetActive(false);
            goTodayLeague.SetActive(false);
            goWaitResult.SetActive(false);
            lastBattleGrp.Root.SetActive(false);

            currentRankGrp.labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);

            long cTime = GotchaUI.UtcNowMilliseconds;
            int count = rankingData.data.list.Count;
            int score=0;
            int ranking=0;

            // Both windows are checked once, so every row in this pass uses the same answer. Index
            // 1 is the request window and index 2 is the receive window.
            bool bRequestBattle = IsCanBattle(cTime,1);
            bool bReceiveBattle = IsCanBattle(cTime,2);

            // Entries with a positive score are ranked by position. All zero-score entries share
            // the rank of the first zero-score position. For example, scores 50, 30, 0, 0 give
            // ranks 1, 2, 3, 3.
            for(int i=0;i<count;i++)
            {
                score = rankingData.data.list[i].score;
                if (score > 0)
                {
                    rankingData.data.list[i].ranking = i+1;
                }
                else
                {
                    if(ranking == 0)    ranking = i+1;
                    rankingData.data.list[i].ranking = ranking;
                }

                // 보상 정보 구한다.
                int[] Rewards = mgr.getRewards(rankingData.data.list[i].ranking);
                rankingData.data.list[i].rewardID = Rewards[0];
                rankingData.data.list[i].rewardCount = Rewards[1];
                // Default state. A winFlag outside 0 to 2 below leaves the row at NoBattle.
                rankingData.data.list[i].battleKind = RivalBattleKind.NoBattle;

                // 나의 공격 리스트에 존재하는지.
                int Index = GetIndexMyAtt(rankingData.data.list[i].nickName);
                int Index2 = GetIndexOtherAtt(rankingData.data.list[i].nickName);

                {
                    // Found in both lists: if the result has been viewed, winFlag 0, 1 or 2 gives
                    // lose, win or draw. Otherwise the row offers ViewResult.
                    if(Index>=0 && Index2>=0)
                    {
                        if(rankingData.data.my_att_user_list[Index].viewResult == 1)
                        {
                            int winFlag = rankingData.data.my_att_user_list[Index].winFlag;
                            if(winFlag == 0)
                                rankingData.data.list[i].battleKind = RivalBattleKind.EndBattle_Lose;
                            else if(winFlag == 1)
                                rankingData.data.list[i].battleKind = RivalBattleKind.EndBattle_WIN;
                            else if(winFlag == 2)
                                rankingData.data.list[i].battleKind = RivalBattleKind.EndBattle_Draw;
                        }
                        else
                        {
                            rankingData.data.list[i].battleKind = RivalBattleKind.ViewResult;
                        }
                    }
                    else if(Index>=0)
                    {
                        rankingData.data.list[i].battleKind = RivalBattleKind.RequestBattle;
                    }
                    else if(Index2>=0)
                    {
                        if(bReceiveBattle)
                            rankingData.data.list[i].battleKind = RivalBattleKind.ReceiveBattle;
                        else
                            rankingData.data.list[i].battleKind = RivalBattleKind.ExpiredTime;
                    }
                    else 
                    {
                        // In neither list: the row stays NoBattle while the request window is
                        // open, otherwise ExpiredTime.
                        if(bRequestBattle)
                        {
                                rankingData.data.list[i].battleKind = RivalBattleKind.NoBattle;
                        }
                        else
                        {
                            rankingData.data.list[i].battleKind = RivalBattleKind.ExpiredTime;
                        }
                    }
    
                }

                // Written on every pass with the same values. With an empty list they keep their
                // previous values, so Update's first edge check compares against old state.
                m_bBeforeCanBattle_Receive = bReceiveBattle;
                m_bBeforeCanBattle_Request = bRequestBattle;
            }

            count = rankingData.data.total_list.Count;

            // World entries are ranked purely by position and carry no reward or battle state.
            for(int i=0;i<count;i++)
            {
                rankingData.data.total_list[i].ranking = i+1;
                rankingData.data.total_list[i].rewardID = 0;
                rankingData.data.total_list[i].rewardCount = 0;
                rankingData.data.total_list[i].battleKind = RivalBattleKind.NoBattle;
                rankingData.data.total_list[i].battleIndex = -1;
            }


            // 현재 나의 리그 표시
            int beforeLeague = mgr.getMyLeagueGrade();
            bool bActive = false;
            for(int i=0;i<currentRankGrp.LeagueIconActive.Length;i++)
            {
                bActive = (i==beforeLeague);
                currentRankGrp.LeagueIconActive[i].SetActive(bActive);
                currentRankGrp.LeagueIconDeactive[i].SetActive(bActive);
            }

            // Binds the rows built above, then turns on the countdown that Update drives.
            ShowRivalRank();

            labRemainTimeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(35);
            labRemainTime.gameObject.SetActive(true);
            
        }
        else if(rankingData.ret == 2)
        {
            ShowWaitResult();
        }
        else
        {
            // Stops running coroutines before the object is destroyed.
            StopAllCoroutines();
            NGUITools.Destroy(gameObject);
        }
    }


    // 상대와 배틀이 가능한지를 판단한다.
    public bool IsCanBattle(long cTime,int bIndex)
    {
        bool bResult = false;    

        int count = rankingData.data.battle_time_list.Count;
        for(int i=0;i<count;i++)
        {
            if(rankingData.data.battle_time_list[i].bIndex == bIndex &&
               rankingData.data.battle_time_list[i].stTime <= cTime &&
               rankingData.data.battle_time_list[i].endTime >= cTime)
            {
                bResult = true;
            }
        }
        return bResult;
    }

    /// <summary>
    /// Shared panel callback. It binds the row at index from the list that matches viewKind. In any
    /// other view the item is left untouched.
    /// </summary>
    public void RankItemChanged(UIListItem item, int index)
    {
        RivalRankItem rankItem = item.Target.GetComponent<RivalRankItem>();

        if(viewKind == RivalViewKind.RivalRank)
            rankItem.SetInfo(rankingData.data.list[index],rankingData.data.myRank,RivalViewKind.RivalRank);
        else if(viewKind == RivalViewKind.WorldRank)
            rankItem.SetInfo(rankingData.data.total_list[index], rankingData.data.myTotalRank,RivalViewKind.WorldRank);
        else if(viewKind == RivalViewKind.Result)
            rankItem.SetInfo(resultData.data.list[index],resultData.data.myRank,RivalViewKind.Result);
    }

    // 버튼동작처리
    public void OnClickButton(GameObject go)
    {
        // Every button is ignored while the last-battle request is pending.
        if(bWaitPacket)     return;
        switch (go.name)
        {
            case "10_xBtn_popup":
            case "10_Ok_Btn":
                ClosePopup();
                break;
            case "10_Info_btn":
                ShowRivalDesc();
                break;
            // Closing from the reward panel follows the same view chain as the close buttons.
            case "2_ok_btn":
                // 보상 아이템창 닫는다.
                ClosePopup();
                break;
            // The deactive tab objects act as the tab buttons, switching between rival and world
            // lists.
            case "3_deActiveRival":
                ShowRivalRank();
                break;
            case "3_deActiveWorld":
                ShowWorldRank();
                break;
        }
    }

    /// <summary>
    /// Moves one step along the close chain based on viewKind instead of always destroying.
    /// </summary>
    public void ClosePopup()
    {
        if(bWaitPacket) return;
        if(gameObject.activeSelf)
        {
            // In None there is no step to take, so the popup stays open.
            if(viewKind == RivalViewKind.None)   return;
            else if(viewKind == RivalViewKind.Result)
            {
                // Result does not close directly. It requests the last-battle summary first.
                ShowLastBattle();
            }
            else if(viewKind == RivalViewKind.LastBattle)
            {
                // After the summary, a league change shows its panel. Otherwise today's league is
                // shown.
                if(ResultGrp.beforeLeague != ResultGrp.nextLeague)
                {
                    ShowLeagueChange();
                }
                else
                {
                    ShowTodayLeague();
                }
            }
            else if(viewKind == RivalViewKind.Desc)
            {
                // Closing the description restores the previous view. If that was None, the popup
                // goes away.
                viewKind = viewKindBeforeDesc;
                goRivalDesc.SetActive(false);
                if(viewKind == RivalViewKind.None)
                {
                    StopAllCoroutines();
                    NGUITools.Destroy(gameObject);
                }
            }
            else
            {
                // RivalRank, WorldRank, ChangeLeague, TodayLeague and the waiting panel all end
                // the popup here.
                StopAllCoroutines();
                NGUITools.Destroy(gameObject);
            }
        }
    }


    // 최근 정보 획득
    private void OnReceiveResult(string wwwdata)
    {
        if (this.resultData != null)
            this.resultData = null;
        this.resultData = JsonFx.Json.JsonReader.Deserialize<Result_7403>(wwwdata);
        // Any ret other than 1 destroys the popup.
        if(resultData.ret == 1)
        {
            RivalManager rivalMgr = RF2UI_Control.instance().rival_Manager;

            m_iLastTotalRank = resultData.data.myTotalRank;
            m_iLastScore = resultData.data.myScore;

            // Today's league is computed before the early return below, so ShowTodayLeague has it
            // either way.
            m_iTodayLeague = rivalMgr.getLeagueGrade(resultData.data.newRivalGroup);
            
            // A rivalGroup of 0 skips the result screen. The popup goes straight to today's
            // league, and its next close destroys it.
            if(resultData.data.rivalGroup == 0)
            {
                ShowTodayLeague();
                return;
            }
            
            viewKind = RivalViewKind.Result;
            goBaseWindow.SetActive(true);
            goRivalResult.SetActive(true);
            goRivalLeague.SetActive(false);
            goLeagueChange.SetActive(false);
            goTodayLeague.SetActive(false);
            goWaitResult.SetActive(false);
            lastBattleGrp.Root.SetActive(false);


            // 수상 점수
            this.ResultGrp.labRewardTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Reward(0);

            // 나의 순위
            this.ResultGrp.labMyRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
            int myRankng = resultData.data.myRank;
            this.ResultGrp.labMyRanking.text = myRankng.ToString();

            // 결과 표시
            this.ResultGrp.labResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp(7);


            // Ranks 1 to 3 map to champs_tro0 to champs_tro2; for example, rank 2 gives
            // champs_tro1. Ranks below 11, including 0 or negative, use champs_tro3, and 11 and
            // above use champs_tro4.
            if (myRankng > 0 && myRankng < 4)
                this.ResultGrp.sprTrophy.spriteName = "champs_tro" + (myRankng - 1).ToString();
            else if (myRankng < 11)
                this.ResultGrp.sprTrophy.spriteName = "champs_tro3";
            else
                this.ResultGrp.sprTrophy.spriteName = "champs_tro4";


            // 보상  표시
            if(resultData.data.rewardCount == 0 || resultData.data.myScore == 0)
            {
                this.ResultGrp.rewardIconBucks.SetActive(true);
                this.ResultGrp.rewardIconCoins.SetActive(false);
                this.ResultGrp.labRewardCount.text = "0";
            }
            else
            {
                // Reward ID 901 uses the bucks icon; any other ID uses the coins icon.
                if(resultData.data.rewardID == 901)
                {
                    this.ResultGrp.rewardIconBucks.SetActive(true);
                    this.ResultGrp.rewardIconCoins.SetActive(false);
                    this.ResultGrp.labRewardCount.text = "+" + resultData.data.rewardCount.ToString();
                }
                else
                {
                    this.ResultGrp.rewardIconBucks.SetActive(false);
                    this.ResultGrp.rewardIconCoins.SetActive(true);
                    this.ResultGrp.labRewardCount.text = "+" + resultData.data.rewardCount.ToString();
                }

                // Fireworks play only when a reward is shown and the rank is below 4.
                if(myRankng < 4)  StartCoroutine(PlayParticle());
            }

            // 리스트 표시
            this.ResultGrp.mDraggablePanel.RemoveAll();
            this.ResultGrp.mDraggablePanel.ResetPosition();

            int count = resultData.data.list.Count;
            int score=0;
            int ranking=0;

            // Same shared rank for zero scores as in the ranking reply. Result rows carry no
            // battle state.
            for(int i=0;i<count;i++)
            {
                score = resultData.data.list[i].score;
                if (score > 0)
                {
                    resultData.data.list[i].ranking = i+1;
                }
                else
                {
                    if(ranking == 0)    ranking = i+1;
                    resultData.data.list[i].ranking = ranking;
                }

                resultData.data.list[i].battleKind = RivalBattleKind.NoBattle;
                resultData.data.list[i].battleIndex = -1;

            }


            // 획득해야할 리그 표시
            this.ResultGrp.beforeLeague = resultData.data.lastLeague;
            this.ResultGrp.nextLeague = rivalMgr.getLeagueGrade(resultData.data.newRivalGroup);

            this.ResultGrp.sprLeagueIcon.spriteName = "ico_rival_g"+this.ResultGrp.beforeLeague;
            this.ResultGrp.sprLeagueIcon.MakePixelPerfect();
            // League names sit at text ID 6 plus the grade. The same offset is used by
            // ShowLeagueChange and ShowTodayLeague.
            this.ResultGrp.labLeagueName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + this.ResultGrp.beforeLeague);

            // Init runs after the rows are ranked, and viewKind is already Result, so
            // RankItemChanged binds resultData.
            this.ResultGrp.mDraggablePanel.Init(count, RankItemChanged);

            // First place bumps the achievement counter and rechecks achievements on every result
            // reply that reports rank 1.
            if(myRankng == 1)
            {
                GameCenterData.rivalTopCount++;
                GameCenterData.CheckAchievement();
            }
        }
        else
        {
            StopAllCoroutines();
            NGUITools.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Turns on each firework in order at a random local position within plus or minus its _randX
    /// and _randY. It waits a random 0.2 to 1 second between them.
    /// </summary>
    IEnumerator PlayParticle()
    {
        int i=0;
        while(i<this.ResultGrp.goParticle.Length)
        {
            float  randX = ResultGrp.goParticle[i].GetComponent<Particle_firework>()._randX;
            float  randY = ResultGrp.goParticle[i].GetComponent<Particle_firework>()._randY;
            Vector3 _RandomPos = new Vector3(Random.Range(-randX,randX),
                                                          Random.Range(-randY,randY),
                                                          0f);
            ResultGrp.goParticle[i].transform.localPosition = _RandomPos;
            ResultGrp.goParticle[i].SetActive(true);
            yield return new WaitForSeconds(Random.Range(0.2f,1f));
            i++;
        }
    }

    // 뒤로 가기 처리
    public bool checkBackKey()
    {
        if(!gameObject.activeSelf)  return false;
        if(!popupRoot.activeSelf)   return false;
        
        ClosePopup();
        return true;
    }



    // 리그별 보상 내역 표시
    public void RewardItemChanged(UIListItem item, int index)
    {
        RivalRewardItem rewardItem = item.Target.GetComponent<RivalRewardItem>();

        rewardItem.SetInfo(index);
    }

    // 리그 정보를 표시한다.
    public void ShowRivalDesc()
    {
        // Hides any fireworks before the description covers the result view.
        for(int i=0;i<ResultGrp.goParticle.Length;i++)
            ResultGrp.goParticle[i].SetActive(false);

        goRivalDesc.SetActive(true);

        descGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "RivalRewardItem");

        this.descGrp.labTitleTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(0);
        this.descGrp.labRivalDescTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(4);
        
        // Saves the current view so ClosePopup can return to it.
        viewKindBeforeDesc = viewKind;
        viewKind = RivalViewKind.Desc;
        
        if(viewKindBeforeDesc == RivalViewKind.None)
        {
            descGrp.goLastInfoNoExist.SetActive(true);
            descGrp.goLastInfo.SetActive(false);
            this.descGrp.labNoLastRankTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(3);
        }
        else
        {
            descGrp.goLastInfoNoExist.SetActive(false);
            descGrp.goLastInfo.SetActive(true);
            this.descGrp.labLastText.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(1);
            // The text's "@" is replaced with the last total rank, and the score is added in
            // parentheses. For example, rank 12 with 340 points gives the text followed by " (340
            // P)".
            this.descGrp.labLastRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2)
                                                                                .Replace("@",m_iLastTotalRank.ToString()) + " ("+m_iLastScore+" P)";
            this.descGrp.sprLeagueIcon.spriteName = "ico_rival_g"+m_iTodayLeague;
            descGrp.sprLeagueIcon.MakePixelPerfect();
        }


        // The reward list length comes from the rival manager, not from either server reply.
        int ItemCount = RF2UI_Control.instance().rival_Manager.GetAllRewardCount();
        mDraggablePanelReward.Init(ItemCount, RewardItemChanged);
    }


    // 리그정보 변경하기
    public void ShowLeagueChange()
    {
        // Reached from the close chain after a result. The next close destroys the popup.
        viewKind = RivalViewKind.ChangeLeague;

        goBaseWindow.SetActive(false);
        goRivalResult.SetActive(false);
        goTodayLeague.SetActive(false);
        goLeagueChange.SetActive(true);
        goWaitResult.SetActive(false);

        lastBattleGrp.Root.SetActive(false);

        
        // 리그 변경 표시 창
        leagueChangeGrp.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(5);
        leagueChangeGrp.labLeagueNameBefore.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + this.ResultGrp.beforeLeague);
        leagueChangeGrp.labLeagueNameCurrent.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + this.ResultGrp.nextLeague);


        leagueChangeGrp.sprBeforeLeagueIcon.spriteName = "ico_rival_g"+this.ResultGrp.beforeLeague;
        leagueChangeGrp.sprBeforeLeagueIcon.MakePixelPerfect();
        leagueChangeGrp.sprCurrentLeagueIcon.spriteName = "ico_rival_g"+this.ResultGrp.nextLeague;
        leagueChangeGrp.sprCurrentLeagueIcon.MakePixelPerfect();
    }

    // 오늘 리그
    public void ShowTodayLeague()
    {
        // Shows m_iTodayLeague, set by whichever reply arrived last. The next close destroys the
        // popup.
        viewKind = RivalViewKind.TodayLeague;

        goBaseWindow.SetActive(false);
        goRivalResult.SetActive(false);
        goLeagueChange.SetActive(false);
        goTodayLeague.SetActive(true);
        goWaitResult.SetActive(false);

        lastBattleGrp.Root.SetActive(false);
        
        toadyLeagueGrp.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(5);
        toadyLeagueGrp.labLeagueName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + m_iTodayLeague);
        toadyLeagueGrp.sprLeagueIcon.spriteName = "ico_rival_g"+this.m_iTodayLeague;
        toadyLeagueGrp.sprLeagueIcon.MakePixelPerfect();
    }


    // 집계 중 알리기.
    public void ShowWaitResult()
    {
        // Shown when the ranking reply returns ret 2. The next close destroys the popup.
        viewKind = RivalViewKind.WaitRsult;

        goBaseWindow.SetActive(false);
        goRivalResult.SetActive(false);
        goLeagueChange.SetActive(false);
        goTodayLeague.SetActive(false);
        goWaitResult.SetActive(true);
        
        lastBattleGrp.Root.SetActive(false);
        
        waitResultGrp.labWaitResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(12);
    }
    
    
    // 최근 결과 보기
    public void ShowLastBattle()
    {
        // Blocks buttons and closing until OnReceiveLastBattle runs.
        bWaitPacket = true;
        RF2UI_Control.instance().facebook_json.SetJsonData(7410
                                                            , true
                                                            , new RF2Facebook_Json.OnServerReturn(OnReceiveLastBattle));
    }
    
    
    void OnReceiveLastBattle(string wwwdata)
    {
        Result_7410 data = JsonFx.Json.JsonReader.Deserialize<Result_7410>(wwwdata);
        // Cleared before the ret check, so success and failure both unblock input.
        bWaitPacket = false;
        if(data.ret == 1)
        {
            // The next close goes on to the league-change or today-league panel.
            viewKind = RivalViewKind.LastBattle;
            
            goBaseWindow.SetActive(false);
            goRivalResult.SetActive(false);
            goLeagueChange.SetActive(false);
            goTodayLeague.SetActive(false);
            goWaitResult.SetActive(false);
            
            lastBattleGrp.Root.SetActive(true);
            
            lastBattleGrp.labTitleTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(27);
            lastBattleGrp.labWinCount.text = data.data.my_info.winCount.ToString();
            lastBattleGrp.labDrawCount.text = data.data.my_info.drawCount.ToString();
            lastBattleGrp.labLoseCount.text = data.data.my_info.loseCount.ToString();
            lastBattleGrp.labRivalPoint.text = data.data.my_info.getRivalPoint.ToString();
            lastBattleGrp.labGotchaPoint.text = data.data.my_info.getToken.ToString();
        }
        else
        {
            // If the summary is unavailable, the popup moves straight to the next step of the
            // close chain.
            if(ResultGrp.beforeLeague != ResultGrp.nextLeague)
            {
                ShowLeagueChange();
            }
            else
            {
                ShowTodayLeague();
            }
        }
    }
    
    
    /// <summary>
    /// Returns the position in my attack list, or -1 when the nickname is absent.
    /// </summary>
    public int GetIndexMyAtt(string nickName)
    {
        int Index = rankingData.data.my_att_user_list.FindIndex(x => x.nickName == nickName);
        return Index;
    }
    
    public int GetIndexOtherAtt(string nickName)
    {
        int Index = rankingData.data.other_att_user_list.FindIndex(x => x.nickName == nickName);
        return Index;
    }
    
    /// <summary>
    /// Returns -1 when the nickname is not in my attack list.
    /// </summary>
    public long GetMyAttBattleIndex(string nickName)
    {
        BattleUserData data = rankingData.data.my_att_user_list.Find(x => x.nickName == nickName);
        if(data == null) return -1;
        return data.battleIndex;
    }
    
    /// <summary>
    /// Returns -1 when the nickname is not in the other attack list.
    /// </summary>
    public long GetOtherAttBattleIndex(string nickName)
    {
        BattleUserData data = rankingData.data.other_att_user_list.Find(x => x.nickName == nickName);
        if(data == null) return -1;
        return data.battleIndex;
    }
    
    /// <summary>
    /// Records a viewed result in both my attack list and the ranking row, so a later rebinding
    /// shows the outcome. Nothing here redraws the panel.
    /// </summary>
    public void ChangeViewResult(string nickName , int winFlag)
    {
        int Index = rankingData.data.my_att_user_list.FindIndex(x => x.nickName == nickName);
        if(Index >=0 )
        {
            rankingData.data.my_att_user_list[Index].viewResult = 1;
            rankingData.data.my_att_user_list[Index].winFlag = winFlag;
        }
        
        Index = rankingData.data.list.FindIndex(x => x.nickName == nickName);
        if(Index >= 0)
        {
            // Only winFlag 0, 1 or 2 changes the row. Any other value leaves its battle kind as it
            // was.
            if(winFlag == 0)
                rankingData.data.list[Index].battleKind = RivalBattleKind.EndBattle_Lose;
            else if(winFlag == 1)
                rankingData.data.list[Index].battleKind = RivalBattleKind.EndBattle_WIN;
            else if(winFlag == 2)
                rankingData.data.list[Index].battleKind = RivalBattleKind.EndBattle_Draw;
        }
    }
}
