/*
 * Drives the rival-battle overlay: a VS intro with both players' profiles, a banner per round, the
 * in-round HUD with a running clock and the rival's record, and the result panel with its retry
 * countdown. The flow is chained through coroutines: ShowVSAni starts PlayingVSAni, which starts
 * BattleTimer and ShowRoundAni, which starts PlayingRoundAni, which calls ShowRoundInfo. Round and
 * retry counters live in RF2UI_Control.instance().rival_Manager, and this class reads and advances
 * them. ShowResult stops every coroutine on this behaviour, so the timer, picture loads and
 * countdowns all end when the result panel opens. The rest of the file holds the JSON request and
 * response shapes used by the battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The UI groups are assigned from outside, and every method here assumes they are set.
/// </summary>
public class RivalBattleUI : MonoBehaviour 
{
    /// <summary>
    /// The battle clock's cap in milliseconds, since it is compared with differences of
    /// GotchaUI.UtcNowMilliseconds: 300000 ms is 300 seconds.
    /// </summary>
    public const long   LIMIT_TIME            = 300000;
    /// <summary>
    /// Once playing time reaches this, 270000 ms or 270 seconds, BattleTimer swaps the round info
    /// panel for its alert version.
    /// </summary>
    public const long   WARNING_TIME          = 270000;

    public VSGrp        VS_Grp;
    public RoundGrp     round_Grp;
    public InBattleRoundGrp inBattleRound_Grp;
    public SuccGrp      succ_grp;
    public ResultGrp    result_grp;
    /// <summary>
    /// A copy of the manager's current round taken in ShowRoundAni; ShowRoundInfo, ShowSucc and
    /// InitInBattleOther use it, so they show the round that was current when its banner played.
    /// </summary>
    private int         m_iRoundNum;

    /// <summary>
    /// Set true by ShowVSAni and ShowRoundAni and cleared only by InitRound in this class.
    /// </summary>
    public bool         bBattleAniPlay;
    /// <summary>
    /// Set true when the round banner finishes, and cleared only by InitRound.
    /// </summary>
    public bool         bRoundAniEnd;

    /// <summary>
    /// The UTC millisecond stamp taken when the VS intro ends; BattleTimer and GetBattleTime
    /// measure elapsed time from it.
    /// </summary>
    public long         m_lStartTime;
    /// <summary>
    /// Elapsed battle time in milliseconds, clamped to LIMIT_TIME by BattleTimer.
    /// </summary>
    public long         m_lPlayingTime;

    /// <summary>
    /// BattleTimer's first loop keeps counting only while this is true; ShowResult clears it.
    /// </summary>
    private bool        m_bBattleTimerOn;
    /// <summary>
    /// Ends BattleTimer's second loop once the result panel has been shown.
    /// </summary>
    private bool        m_bIsViewResult;

    private int         m_iLogIndex;    

    private BattleLog   currentLog;    
	
    /// <summary>
    /// True while the pause yes/no popup from StopBattlePopup is open; it blocks a second popup and
    /// lets ShowResult close the open one.
    /// </summary>
    private bool        bExistPopup;    

    /// <summary>
    /// Hides the round HUD and result panel, re-enables the send button that the click handlers
    /// disabled, and returns the game to the idle state.
    /// </summary>
    public void GoRetry()
    {
        inBattleRound_Grp.Root.SetActive(false);
        result_grp.Root.SetActive(false);
        result_grp.goSendButton.GetComponent<Collider>().enabled = true;
        StateManager.Instance().ChangeState(eState.state_Idle);
    }

    /// <summary>
    /// Only re-enables the send button, which OnClickRetry disabled, so the player can still send
    /// the result.
    /// </summary>
    public void RetryFalil()
    {
        result_grp.goSendButton.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// On a failed send, it leaves the battle for the map select scene, clears the rival-battle
    /// flag and shows the rival popup again; errCode is not used.
    /// </summary>
    public void SendResultFail(int errCode)
    {
        BattleUI.Instance().ShowCastPanel(false);
        GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
        RF2UI_Control.instance().rival_Manager.IsRivalBattle = false;
        RF2UI_Control.instance().rival_Manager.ShowRivalPopup();        
    }

    /// <summary>
    /// Closes the result panel and restores the send button before branching.
    /// </summary>
    public void SendResultDone(bool isShowResult)
    {
        result_grp.Root.SetActive(false);
        result_grp.goSendButton.GetComponent<Collider>().enabled = true;

        // True shows the win/lose screen in place; false leaves for map select the same way
        // SendResultFail does.
        if(isShowResult == true)
        {
            BattleUI.Instance().ShowCastPanel(false);
            RF2UI_Control.instance().rival_Manager.ShowWinLose(1);
        }            
        else
        {
            BattleUI.Instance().ShowCastPanel(false);
            GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
            RF2UI_Control.instance().rival_Manager.IsRivalBattle = false;
            RF2UI_Control.instance().rival_Manager.ShowRivalPopup();            
        }            
    }

    /// <summary>
    /// Stops every coroutine on this behaviour, including BattleTimer, RetryTimer and any picture
    /// download.
    /// </summary>
    public void EndRivalBattle()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Clears both animation flags before a round begins.
    /// </summary>
    public void InitRound()
    {
        bRoundAniEnd    = false;
        bBattleAniPlay  = false;
    }

    /// <summary>
    /// Picks what to show for the manager's current round: the VS intro, the finish state, or the
    /// round banner.
    /// </summary>
    public void StartRound()
    {
        int currentRound = RF2UI_Control.instance().rival_Manager.currentBattle_Round;
        bool isViewVS = RF2UI_Control.instance().rival_Manager.currentBattleViewVS;

        // Only the first round of a battle whose VS intro has not yet been shown plays the intro.
        // PlayingVSAni sets currentBattleViewVS, so later calls at round 0 go straight to the
        // round banner.
        if( currentRound == 0 && isViewVS == false )
        {
            bExistPopup = false;
            ShowVSAni();
        }        
        else if (RF2UI_Control.instance().rival_Manager.currentBattle_Round == 12)
        {
            // Reaching round 12 ends the battle without another banner, which matches the "/12"
            // total on the result panel.
            StateManager.Instance().SavedChangeState(eState.state_FinishRivalBattle);
        }
        else
        {
            ShowRoundAni();
        }        
    }

    /// <summary>
    /// Hides the success banner and round HUD and advances the manager's round counter, which
    /// StartRound then reads.
    /// </summary>
    public void EndRound()
    {
        succ_grp.Root.SetActive(false);
        inBattleRound_Grp.Root.SetActive(false);
        
        RF2UI_Control.instance().rival_Manager.currentBattle_Round++;        
    }

    /// <summary>
    /// Shows the VS panel, plays its sound, and starts PlayingVSAni.
    /// </summary>
    public void ShowVSAni()
    {
        bBattleAniPlay = true;

        // Player details are filled only on the first attempt; on a retry the VS panel reuses the
        // info and pictures already loaded.
        if( RF2UI_Control.instance().rival_Manager.currentBattleRetryCount == 0 )
        {
            VS_Grp.myInfo = RF2UI_Control.instance().rival_Manager.GetBattleUserInfo(true);
            VS_Grp.otherInfo = RF2UI_Control.instance().rival_Manager.GetBattleUserInfo(false);

            SetRankingTrophy(VS_Grp.my_sprTrophy, VS_Grp.myInfo.ranking);
            SetRankingTrophy(VS_Grp.other_sprTrophy, VS_Grp.otherInfo.ranking);

            VS_Grp.my_labRanking.text = VS_Grp.myInfo.ranking.ToString();
            VS_Grp.my_labLevel.text = "LV " + VS_Grp.myInfo.userLv.ToString();
            VS_Grp.my_labNickName.text = VS_Grp.myInfo.nickName;
            VS_Grp.my_labScore.text = VS_Grp.myInfo.score.ToString() + " P";
            VS_Grp.my_sprFlag.spriteName = RF2UI_Control.instance().m_UI_SystemFont.GetAlpha2Code(VS_Grp.myInfo.country);

            VS_Grp.other_labRanking.text = VS_Grp.otherInfo.ranking.ToString();
            VS_Grp.other_labLevel.text = "LV " + VS_Grp.otherInfo.userLv.ToString();
            VS_Grp.other_labNickName.text = VS_Grp.otherInfo.nickName;
            VS_Grp.other_labScore.text = VS_Grp.otherInfo.score.ToString() + " P";
            VS_Grp.other_sprFlag.spriteName = RF2UI_Control.instance().m_UI_SystemFont.GetAlpha2Code(VS_Grp.otherInfo.country);                        

            // Stops earlier coroutines before starting new picture downloads, so loads still
            // running from a previous showing cannot overwrite these textures.
            StopAllCoroutines();

            // Facebook 사진 얻어오기
            long facebookUserID = VS_Grp.myInfo.userid;            

            // The picture source follows soType: Facebook and Google accounts download a picture,
            // and any other value uses the default picture at once.
            if( VS_Grp.myInfo.soType == (int)SNSManager.eSnsType.Facebook)
            {
                StartCoroutine(SetFacebookPicture(facebookUserID, VS_Grp.my_picture));
            }
            else if( VS_Grp.myInfo.soType == (int)SNSManager.eSnsType.Google)
            {
                StartCoroutine(SetGooglePicture(VS_Grp.myInfo.so_userid, VS_Grp.my_picture));
            }
            else
            {
                VS_Grp.my_picture.mainTexture = VS_Grp.defalutPic;
            }

            facebookUserID = VS_Grp.otherInfo.userid;

            if( VS_Grp.otherInfo.soType == (int)SNSManager.eSnsType.Facebook)
            {
                StartCoroutine(SetFacebookPicture(facebookUserID, VS_Grp.other_picture));
            }
            else if( VS_Grp.otherInfo.soType == (int)SNSManager.eSnsType.Google)
            {
                StartCoroutine(SetGooglePicture(VS_Grp.otherInfo.so_userid, VS_Grp.other_picture));
            }
            else
            {
                VS_Grp.other_picture.mainTexture = VS_Grp.defalutPic;
            }
        }

        // This runs on retries too, so the intro replays even when the player info is not
        // refilled.
        VS_Grp.Root.SetActive(true);

        RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_VS);

        StartCoroutine(PlayingVSAni());
    }

    /// <summary>
    /// After the 3.5 second intro, it hides the VS panel and starts the battle clock, then moves on
    /// to the first round banner.
    /// </summary>
    private IEnumerator PlayingVSAni()
    {
        yield return new WaitForSeconds(3.5f);

        VS_Grp.Root.SetActive(false);

        // Marking the intro as seen stops StartRound from replaying it for round 0 after a retry
        // or a resume.
        RF2UI_Control.instance().rival_Manager.currentBattleViewVS = true;
        RF2UI_Control.instance().rival_Manager.currentBattleLogTime = 0;

        m_lPlayingTime = 0;
        // The clock starts only here, so time spent on the intro is not counted.
        m_lStartTime = GotchaUI.UtcNowMilliseconds;
        m_bBattleTimerOn = true;
        m_bIsViewResult = false;

        SetTimeValue(m_lPlayingTime);

        StartCoroutine(BattleTimer());

        ShowRoundAni();
    }

    /// <summary>
    /// Shows the round banner with a 1-based number; for example, round counter 0 displays "1".
    /// </summary>
    public void ShowRoundAni()
    {
        bBattleAniPlay = true;

        // Cached here and used by the later round displays until the next banner.
        m_iRoundNum = RF2UI_Control.instance().rival_Manager.currentBattle_Round;

        round_Grp.labRoundNum.text = (m_iRoundNum + 1).ToString();
        round_Grp.Root.SetActive(true);

        RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUND);

        StartCoroutine(PlayingRoundAni());
    }

    /// <summary>
    /// After 1.2 seconds, it hides the banner, marks the banner as finished, and fills in the round
    /// HUD.
    /// </summary>
    private IEnumerator PlayingRoundAni()
    {
        yield return new WaitForSeconds(1.2f);

        round_Grp.Root.SetActive(false);

        bRoundAniEnd = true;

        ShowRoundInfo();
    }

    /// <summary>
    /// Fills the round HUD with the round number, the current fish's grade icon and name, and the
    /// rival's info. It always starts from the normal info panel, even if BattleTimer had switched
    /// to the alert panel.
    /// </summary>
    public void ShowRoundInfo()
    {        
        inBattleRound_Grp.Root.SetActive(true);
        inBattleRound_Grp.RoundInfo.SetActive(true);
        inBattleRound_Grp.RoundInfoAlert.SetActive(false);        
        inBattleRound_Grp.labRound.text = "ROUND " + (m_iRoundNum + 1).ToString();
        inBattleRound_Grp.labRoundAlert.text = "ROUND " + (m_iRoundNum + 1).ToString();

        // The fish ID comes from the manager for the current round, and its grade icon comes from
        // the original fish data's level.
        int fishID = RF2UI_Control.instance().rival_Manager.GetRivalBattleFishID();
        FishData fishData = GlobalData.Instance().GetFishDataOriginal(fishID);

        inBattleRound_Grp.sprFishGrade.spriteName   = GlobalData.Instance().getGradeSmallIconName((int)fishData.level);
        inBattleRound_Grp.labFishName.text          = RF2UI_Control.instance().m_UI_SystemFont.getFishName(fishID);

        // Refreshes the rival's picture and record for this round before the HUD is shown.
        InitInBattleOther();

        inBattleRound_Grp.Root.SetActive(true);
    }

    /// <summary>
    /// Shows the success banner for the round cached by ShowRoundAni and plays its sound.
    /// </summary>
    public void ShowSucc()
    {
        succ_grp.Root.SetActive(true);
        succ_grp.labRoundNum.text = "ROUND " + (m_iRoundNum + 1).ToString();

        RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_SUCC);
    }

    /// <summary>
    /// Ends the battle view and opens the result panel. Every path that finishes a battle here
    /// comes through this method: the popup's yes, BattleTimer when paused, and outside callers.
    /// </summary>
    public void ShowResult()
    {
        // Closes the pause popup first so it does not stay above the result panel.
        if(bExistPopup == true)
        {
            bExistPopup = false;
            RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.SetActive(false);
        }

        BattleUI.Instance().Swpie_prf.SetActive(false);
        BattleUI.Instance().Swpie_prf.GetComponent<Renderer>().enabled = false;
        BattleUI.Instance().StopBGMSoundAll();
                
        // Stopping coroutines here also ends BattleTimer, so its flags are set after it can no
        // longer run.
        EndRivalBattle();

        m_bBattleTimerOn = false;
        m_bIsViewResult = true;

        RivalManager rival_Manager = RF2UI_Control.instance().rival_Manager;

        result_grp.Root.SetActive(true);        
                
        result_grp.labResultTxt.text        = RF2UI_Control.instance().m_UI_SystemFont.GetRival(21);
        result_grp.labRoundTxt.text         = RF2UI_Control.instance().m_UI_SystemFont.GetRival(22);
        result_grp.labTimeTxt.text          = RF2UI_Control.instance().m_UI_SystemFont.GetRival(23);
        result_grp.labReTryTxt.text         = RF2UI_Control.instance().m_UI_SystemFont.GetRival(24);
        result_grp.labSendTxt.text          = RF2UI_Control.instance().m_UI_SystemFont.GetRival(25);

        // The fish count is the manager's last round plus one, out of 12; for example, last round
        // 4 shows "5/12".
        result_grp.labFishCount.text        = (rival_Manager.currentBattleLastRound + 1).ToString();
        result_grp.labFishTotalCount.text   = "/12";

        result_grp.labTimeValue.text        = RF2UI_Control.instance().rival_Manager.TimeStr(rival_Manager.currentBattleLastTime);

        result_grp.labReTryPrice.text = "50";

        // A retry is offered only on the first attempt and only when the player has at least 50
        // bucks, the price shown on the label.
        if( rival_Manager.currentBattleRetryCount == 0 && (int)Player.Instance().Bucks >= 50 )
        {
            result_grp.goRetryTimer.SetActive(true);
            result_grp.goReTryButton.GetComponent<Collider>().enabled = true;
            result_grp.goReTryButton.alpha = 1f;
            result_grp.goReTryButton.transform.localScale = Vector3.one;

            // Starts a 10-step countdown that RetryTimer ticks once a second.
            result_grp.m_iRetryTimeCount    = 10;            
            result_grp.labRetryTimeCount.text = result_grp.m_iRetryTimeCount.ToString();
            result_grp.m_bIsRetryOn = true;

            StartCoroutine(RetryTimer());
        }
        else
        {
            result_grp.goRetryTimer.SetActive(false);
            result_grp.goReTryButton.GetComponent<Collider>().enabled = false;
            result_grp.goReTryButton.alpha = 0.5f;
            result_grp.goReTryButton.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Ticks the retry countdown once a second until m_bIsRetryOn goes false, either at the end of
    /// the count or from a click, then hides the timer.
    /// </summary>
    private IEnumerator RetryTimer()
    {
        while( result_grp.m_bIsRetryOn == true )
        {
            yield return new WaitForSeconds(1.0f);

            // Counting from 10, the count reaches 0 after 10 seconds without replaying the tween.
            // The button is only disabled on the next tick, when the count drops to -1 and is
            // reset to 0, so retry stays clickable for about 11 seconds.
            result_grp.m_iRetryTimeCount--;

            if( result_grp.m_iRetryTimeCount > 0 )
            {
                result_grp.tweenTimer.ResetToBeginning();
                result_grp.tweenTimer.PlayForward();
            }

            if( result_grp.m_iRetryTimeCount < 0 )
            {
                result_grp.goReTryButton.GetComponent<Collider>().enabled = false;
                result_grp.goReTryButton.alpha = 0.5f;

                result_grp.m_iRetryTimeCount    = 0;                                
                result_grp.m_bIsRetryOn = false;
            }

            result_grp.labRetryTimeCount.text = result_grp.m_iRetryTimeCount.ToString();
        }

        result_grp.goRetryTimer.SetActive(false);
    }

    /// <summary>
    /// Stops the retry countdown, which ends on its next tick, and disables send so the result
    /// cannot be sent twice before the manager answers.
    /// </summary>
    public void OnClickSendResult()
    {
        result_grp.m_bIsRetryOn = false;

        result_grp.goSendButton.GetComponent<Collider>().enabled = false;

        RF2UI_Control.instance().rival_Manager.SendResult();
    }

    /// <summary>
    /// Acts only while the countdown is running. It disables both buttons until GoRetry or
    /// RetryFalil restores them.
    /// </summary>
    public void OnClickRetry()
    {
        if( result_grp.m_bIsRetryOn == true )
        {
            result_grp.m_bIsRetryOn = false;

            result_grp.goReTryButton.GetComponent<Collider>().enabled = false;
            result_grp.goReTryButton.alpha = 0.5f;

            result_grp.goSendButton.GetComponent<Collider>().enabled = false;

            RF2UI_Control.instance().rival_Manager.SendRetry();
        }
    }

    /// <summary>
    /// Writes the same formatted time to both the normal and the alert time labels, so either panel
    /// is current when BattleTimer swaps them.
    /// </summary>
    private void SetTimeValue(long remainTime)
    {
        string timeStr = RF2UI_Control.instance().rival_Manager.TimeStr(remainTime);

        inBattleRound_Grp.labTime.text = timeStr;
        inBattleRound_Grp.labTimeAlert.text = timeStr;
    }

    /// <summary>
    /// The first loop updates the clock once a second until it reaches LIMIT_TIME or ShowResult
    /// turns it off. The second loop then polls every frame until the result has been viewed.
    /// </summary>
    private IEnumerator BattleTimer()
    {
        while( m_bBattleTimerOn == true && m_lPlayingTime < LIMIT_TIME )
        {
            yield return new WaitForSeconds(1.0f);

            // Elapsed time is measured again from the wall clock each tick instead of being added
            // up, so late frames do not make the clock drift.
            m_lPlayingTime = GotchaUI.UtcNowMilliseconds - m_lStartTime;

            if( m_lPlayingTime >= WARNING_TIME )
            {
                if( inBattleRound_Grp.RoundInfoAlert.activeSelf == false )
                {
                    inBattleRound_Grp.RoundInfo.SetActive(false);
                    inBattleRound_Grp.RoundInfoAlert.SetActive(true);
                }
            }

            // Clamping keeps the display at exactly 300000 ms, and it also ends the first loop on
            // its next check.
            if( m_lPlayingTime >= LIMIT_TIME )
            {
                m_lPlayingTime = (long)LIMIT_TIME;
            }

            SetTimeValue(m_lPlayingTime);
        }

        // This loop is reached after the time limit, since ShowResult stops the coroutine
        // otherwise. It keeps asking for the finish state until the result panel appears.
        while( m_bIsViewResult == false )
        {
            yield return new WaitForEndOfFrame();

            if( result_grp.Root.activeSelf == false )
            {
                // States at or below state_Throw in the enum are sent to the finish state; the
                // check depends on the enum's numeric order.
                if( (int)StateManager.Instance().gameState <= (int)eState.state_Throw )
                {
                    StateManager.Instance().SavedChangeState(eState.state_FinishRivalBattle);
                }

                // When the game is paused at time-out, the result is shown directly because the
                // finish state would not be reached.
                if( StateManager.Instance().gameState == eState.state_Pause )
                {
                    ShowResult();
                }
            }
        }
    }        

    /// <summary>
    /// Shows the rival's level, name and picture under the round HUD. It then picks one of three
    /// record displays: this battle's log, the rival's best record, or nothing.
    /// </summary>
    public void InitInBattleOther()
    {
        inBattleRound_Grp.OtherInfo.SetActive(true);
        inBattleRound_Grp.labOtherLevel.text = "LV " + VS_Grp.otherInfo.userLv.ToString();
        inBattleRound_Grp.labOtherNickName.text = VS_Grp.otherInfo.nickName;

        // Facebook 사진 얻어오기
        long facebookUserID = VS_Grp.otherInfo.userid;

        if( VS_Grp.otherInfo.soType == (int)SNSManager.eSnsType.Facebook)
        {
            StartCoroutine(SetFacebookPicture(facebookUserID, inBattleRound_Grp.other_picture));
        }
        else if( VS_Grp.otherInfo.soType == (int)SNSManager.eSnsType.Google)
        {
            StartCoroutine(SetGooglePicture(VS_Grp.otherInfo.so_userid, inBattleRound_Grp.other_picture));
        }
        else
        {
            inBattleRound_Grp.other_picture.mainTexture = VS_Grp.defalutPic;
        }

        // 닉네임 아래 기록 셋팅
        if( VS_Grp.otherInfo.bExistLog == true )
        {
            // With a log, fCount and bTime are compared against the cached round, and the
            // best-record panel is hidden.
            inBattleRound_Grp.logState = LogState.Exist_LOG;

            int sucRound = VS_Grp.otherInfo.fCount;
            int sucTime = VS_Grp.otherInfo.bTime;

            inBattleRound_Grp.labLogRound.text  = "ROUND " + sucRound;
            inBattleRound_Grp.labLogTime.text   = RF2UI_Control.instance().rival_Manager.TimeStr(sucTime);
                        
            int currentRound = m_iRoundNum;

            // At the logged round, the break marker appears only when the manager's last time is
            // below the logged time; otherwise the log pulses through its scale tween.
            if( currentRound == sucRound )
            {
                inBattleRound_Grp.otherLog.SetActive(true);

                if(RF2UI_Control.instance().rival_Manager.currentBattleLastTime < sucTime)
                {
                    inBattleRound_Grp.otherLog.GetComponent<TweenScale>().enabled   = false;
                    inBattleRound_Grp.otherLog.transform.localScale                 = Vector3.one;
                    inBattleRound_Grp.otherBreak.SetActive(true);
                }
                else
                {
                    inBattleRound_Grp.otherLog.GetComponent<TweenScale>().enabled   = true;
                    inBattleRound_Grp.otherBreak.SetActive(false);
                }
            }
            else if( currentRound > sucRound )
            {
                // Past the logged round, the break marker is shown and the tween is stopped.
                inBattleRound_Grp.otherLog.SetActive(true);
                inBattleRound_Grp.otherLog.GetComponent<TweenScale>().enabled = false;
                inBattleRound_Grp.otherBreak.SetActive(true);
            }
            else
            {
                // Before the logged round, the log is shown still, at normal scale and without the
                // break marker.
                inBattleRound_Grp.otherLog.SetActive(true);
                inBattleRound_Grp.otherLog.GetComponent<TweenScale>().enabled   = false;
                inBattleRound_Grp.otherLog.transform.localScale                 = Vector3.one;
                inBattleRound_Grp.otherBreak.SetActive(false);
            }

            inBattleRound_Grp.otherBest.SetActive(false);

            inBattleRound_Grp.otherLog.SetActive(true);

            return;
        }

        // A negative bestRound means there is no record, so all three record displays are hidden.
        if( VS_Grp.otherInfo.bestRound < 0 )
        {
            inBattleRound_Grp.logState = LogState.None;
            inBattleRound_Grp.otherBest.SetActive(false);
            inBattleRound_Grp.otherLog.SetActive(false);
            inBattleRound_Grp.otherBreak.SetActive(false);
        }
        else
        {
            // With only a best record, the best panel shows its round and time and the log
            // displays are hidden.
            inBattleRound_Grp.logState = LogState.Exist_Best;

            inBattleRound_Grp.labBestRound.text    = "ROUND " + VS_Grp.otherInfo.bestRound.ToString();
            inBattleRound_Grp.labBestTime.text     = RF2UI_Control.instance().rival_Manager.TimeStr(VS_Grp.otherInfo.bestTime);

            inBattleRound_Grp.otherBest.SetActive(true);
            inBattleRound_Grp.otherLog.SetActive(false);
            inBattleRound_Grp.otherBreak.SetActive(false);
        }
    }

    /// <summary>
    /// Ranks below 21 get a trophy; other ranks hide it. Ranks 1 to 3 use their own sprite, 4 to 10
    /// share one, and 11 to 20 share another.
    /// </summary>
    private void SetRankingTrophy(UISprite sprTrophy, int ranking)
    {
        string spriteName = string.Empty;

        if (ranking < 21)
        {
            if (ranking < 4)
            {
                // For example, ranking 2 gives "champs_tro1"; ranks 1 to 3 map to suffixes 0 to 2.
                spriteName = "champs_tro" + (ranking - 1).ToString();
            }
            else if (ranking < 11)
            {
                spriteName = "champs_tro3";
            }
            else if (ranking < 21)
            {
                spriteName = "champs_tro4";
            }

            // The sprite name is only assigned when it differs from the current one.
            if (sprTrophy.spriteName != spriteName)
            {
                sprTrophy.spriteName = spriteName;
            }

            sprTrophy.gameObject.SetActive(true);
        }
        else
        {
            sprTrophy.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets a Facebook profile picture from the FriendID cache, keyed with an "f_" prefix, or
    /// downloads it from the Graph API when it is not cached.
    /// </summary>
    private IEnumerator SetFacebookPicture(long facebookID, UITexture picture)
    {
        string socialID = "f_" + facebookID.ToString();
        Texture2D tex = FriendID.GetFriendPics(socialID);

        // The default picture shows while the download runs; after a failed request the default
        // stays and nothing is cached.
        if (tex == null)
        {
            picture.mainTexture = VS_Grp.defalutPic;

            using(WWW www = new WWW("https://graph.facebook.com/" + facebookID + "/picture"))
            {
                yield return www;

                // Only a successful download is cached, so later calls for the same ID skip the
                // request.
                if(string.IsNullOrEmpty(www.error))
                {
                    FriendID.AddFriendPics(socialID, www.texture);
                    picture.mainTexture = www.texture;
                }
            }            
        }
        else
        {
            picture.mainTexture = tex;
        }
    }

    /// <summary>
    /// For a Google account, it makes two requests: one for the profile JSON holding the image URL,
    /// and then one for the image itself, cached under a "g_" prefix.
    /// </summary>
    private IEnumerator SetGooglePicture(string googleID, UITexture picture)
    {   
        string socialID = "g_" + googleID;
        Texture2D tex = FriendID.GetFriendPics(socialID);

        if( tex == null )
        {
            // Stays null when the profile request fails, which skips the image request. The
            // picture is not changed in that case.
            string pUrl = null;

            using(WWW www = new WWW("https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image&key=YOUR_GOOGLE_API_KEY"))
            {
                yield return www;

                if( string.IsNullOrEmpty(www.error) )
                {
                    Result_GoogleProfile profile = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(www.text);
                    pUrl = profile.image.url;
                }
            }

            // Only a successful image download is cached and shown.
            if( pUrl != null )
            {
                using(WWW www = new WWW(pUrl))
                {
                    yield return www;

                    if( string.IsNullOrEmpty(www.error) )
                    {
                        FriendID.AddFriendPics(socialID, www.texture);
                        picture.mainTexture = www.texture;
                    }
                }
            }
        }
        else
        {
            picture.mainTexture = tex;
        }
        
    }

    /// <summary>
    /// Returns milliseconds since the clock started in PlayingVSAni, cast to int; the int range
    /// holds about 24 days of milliseconds.
    /// </summary>
    public int GetBattleTime()
    {
        long currentTime = GotchaUI.UtcNowMilliseconds;
        int gapTime = (int)(currentTime - m_lStartTime);

        return gapTime;
    }

    /// <summary>
    /// Pauses the battle and asks yes/no through the general popup. It does this only when no popup
    /// is open, none of the VS, round, success or result panels is showing, and the game is idling,
    /// luring or battling.
    /// </summary>
    public void StopBattlePopup()
    {
        if( bExistPopup == false )
        {
            if( NGUITools.GetActive(VS_Grp.Root) == false &&
                NGUITools.GetActive(round_Grp.Root) == false &&
                NGUITools.GetActive(succ_grp.Root) == false &&
                NGUITools.GetActive(result_grp.Root) == false )
            {
                if( StateManager.Instance().gameState == eState.state_Idle || StateManager.Instance().gameState == eState.state_Lure || StateManager.Instance().gameState == eState.state_Battle )
                {
                    // SavedChangeState is what lets OnClickPopup's ChangePrevState return to the
                    // paused state later.
                    StateManager.Instance().SavedChangeState(eState.state_Pause);

                    string errMsg = RF2UI_Control.instance().m_UI_SystemFont.GetRival(26);
                    RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_YESNO, errMsg, 0);
                
                    bExistPopup = true;
                }
            }
        }
    }

    /// <summary>
    /// Returns false outside a rival battle. Inside one it tries to open the pause popup and
    /// returns true whether or not the popup opened.
    /// </summary>
    public bool CheckBackKey()
    {
        if( RF2UI_Control.instance().rival_Manager.IsRivalBattle == false )
        {
            return false;
        }

        StopBattlePopup();

        return true;
    }

    /// <summary>
    /// Yes ends the battle with ShowResult. No restores the state saved before the pause, and in
    /// both cases the popup flag is cleared so another pause can be requested.
    /// </summary>
    public void OnClickPopup(bool bYes)
    {
        if(bYes == true)
        {
            ShowResult();
        }
        else
        {
            // After resuming into battle, the reel sound loops again when the reel control's state
            // is 2.
            StateManager.Instance().ChangePrevState();

            if(StateManager.Instance().gameState == eState.state_Battle)
            {
                // Any exception while reaching the reel control is swallowed, so resuming never
                // fails on the sound step.
                try
                {
                    ReelControl control = BattleUI.Instance().reelControl;

                    if(control.ReelState == 2)
                    {
                        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.ReelRelease, true);
                    }
                }
                catch {}
            }
        }

        bExistPopup = false;
    }
}

/// <summary>
/// One reward band for a group, covering ranks stRank to endRank.
/// </summary>
public class RivalRewardData
{
	public bool IsLeagueInfo;
    public int groupID;
    public int stRank;
    public int endRank;
    public int rerawdID;
    public int rewardCount;

    /// <summary>
    /// Reward entries carry a reward ID and count, and IsLeagueInfo is false.
    /// </summary>
    public RivalRewardData(int gID, int sRank, int eRank, int rID, int rCount)
    {
		IsLeagueInfo = false;
        groupID = gID;
        stRank = sRank;
        endRank = eRank;
        rerawdID = rID;
        rewardCount = rCount;
    }

	/// <summary>
	/// League-only entries set IsLeagueInfo true and zero the reward fields.
	/// </summary>
	public RivalRewardData(int gID, int sRank, int eRank)
	{
		IsLeagueInfo = true;
		groupID = gID;
		stRank = sRank;
		endRank = eRank;
		rerawdID = 0;
		rewardCount = 0;
	}
}

public class GroupRewardInfo
{
    public List< RivalRewardData > list;
}

/// <summary>
/// Response payload listing group indexes with a reward list for each group.
/// </summary>
public class Result_7404 : Result_JsonBase
{
    public Result_7404_Data data;

    public class Result_7404_Data
    {
        public List< int >          groupIDX;
        public GroupRewardInfo[]    groupRewardInfo;
    }
}

///////////////////////////////////////////////
// Rival Battle 관련
///////////////////////////////////////////////
public class BattleUserInfo
{
    /// <summary>
    /// A bool in this class; InitInBattleOther uses it to choose between the log fields and the
    /// best fields.
    /// </summary>
    public bool     bExistLog;              // 0은 없음, 1은 있음.
    public int      ranking;
    public string   nickName;
    public string   country;
    public int      userLv;
    public long     userid;
    public string   so_userid;              // google id
    public int      soType;                 // 1:facebook, 2:google play game
    public int      score;                  // 레이팅.
    // Log0
    public int      bestRound;
    public int      bestTime;
    // Log1
    public int      fCount;
    public int      bTime;
}

/// <summary>
/// One logged round: the round, the fish ID, the time and a success value.
/// </summary>
public class BattleLog
{
    public int      round;
    public int      f_id;
    public int      bTime;
    public int      battleSuccess;          // 성공실패 유무.
}

/// <summary>
/// Response payload for starting a battle, with both players' info and the rival's round logs.
/// </summary>
public class Result_7405 : Result_JsonBase
{
    public Result_7405_Data data;

    public class Result_7405_Data
    {
        public long                 battleIndex;
        public int                  other_battle;   // 상대가 이미 했으면 1, 아니면 0.
        public string               fishList;
        public int                  useEnergy;
        public int                  myEnergy;
        public BattleUserInfo       my_user_info;
        public BattleUserInfo       b_user_info;
        public List< BattleLog >    b_user_battle_log;
    }
}

public class Json_7405 : UnityJsonDataHeader
{
    public string bUserNick{ get; set;}
}

public class Json_7406 : UnityJsonDataHeader
{
    public long battleIndex{ get; set;}
    public int fishid{ get; set;}
    public int fishgrade{ get; set;}
    public string fishwe{ get; set;}
    public int bSuccess{ get; set;}
    public int battleTime{ get; set;}
    public int reeling{ get; set;}
    public int powerUPFlag{ get; set;}
    public int comboCount{ get; set;}
}

public class Json_7407 : UnityJsonDataHeader
{
    public long battleIndex{ get; set;}
}

public class Result_7407 : Result_JsonBase
{
    public Result_7407_Data data;

    public class Result_7407_Data
    {
        public int bucks;
    }
}

public class Json_7408 : UnityJsonDataHeader
{
    public long battleIndex{ get; set;}
    public string bUserNick{ get; set;}
    public int fishCount{ get; set;}
    public int battleTime{ get; set;}
}

/// <summary>
/// Final battle outcome data for both players: points, tokens, counts, times, and each side's round
/// logs.
/// </summary>
public class RivalBattleResultData
{
    public int              viewResult;
    public int              result;
    public int              getPoint;
    public int              myRivalPoint;
    public int              myToken;
    public int              myGetToken;
    public int              myCount;
    public int              myTime;
    public int              otherGetPoint;
    public int              otherRivalPoint;
    public int              otherCount;
    public int              otherTime;
    public int              otherGetToken;
    public List< BattleLog > my_battle_log;
    public List< BattleLog > other_battle_log;
}

public class Result_7408 : Result_JsonBase
{
    public RivalBattleResultData data;
}

public class Json_7409 : UnityJsonDataHeader
{
    public long battleIndex{ get; set;}
    public string bUserNick{ get; set;}
}
