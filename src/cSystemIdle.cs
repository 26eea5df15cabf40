/*
 * Drives the idle state between fishing rounds. Start tears down leftovers of the previous round
 * (lift fish, particles, spawned fish, buff lamps, bonus labels), refreshes quest and equipment
 * panels and, if five-colored sand is active, spends item 411 to re-arm the all-point casting
 * spot. Update waits a short delay before accepting input, reveals the swipe prompt, turns an
 * upward swipe from TouchBegin/TouchEnded into a cast request through StartFishing, then checks
 * energy and equipment before switching to state_Cast. A small popup state machine (bPopup,
 * nPopupState) takes over Update while a popup is pending. End hides the windows Start showed.
 */
using UnityEngine;
using System;
using JsonFx.Json;

public class cSystemIdle : GameSystem
{
    /// <summary>
    /// While true, Update does nothing but poll the popup result through CheckPopupProcess.
    /// </summary>
    bool bPopup;
    int nPopupState;

    enum eBucksUse : int
    {
        none = 0,
        instanceRepaierRod,
        instanceRepaierLine,
    };

    bool                bIsWaitCast;
    eBucksUse           bucksUse;
    /// <summary>
    /// Swipe threshold, a fifth of the screen height. Screen.height is an int, so the division
    /// truncates; for example, 1080 gives 216.
    /// </summary>
    float               screenHeight = Screen.height / 5;

	float	begin_y;
	float	yResult;
	bool	bSetCastTrue;

	/// <summary>
	/// Time accumulated since Start. Touches and casting are ignored until it reaches
	/// fCanCastTimeMax (0.3 s).
	/// </summary>
	float	fCanCastTime;
	float	fCanCastTimeMax = 0.3f;

    public override void Start()
    {
        LiftAniManager.Instance().RemoveLiftFish();
        GlobalData.Instance().UnLoadResource();

        RF2UI_Control.instance().facebook_json.Energy_Sync();

        RF2UI_Control rf2ui_con = RF2UI_Control.instance();
        BattleUI battleUI = BattleUI.Instance();
        battleUI.ShowCastPanel(false);

        if(rf2ui_con.rival_Manager.IsRivalBattle == true)
        {
            battleUI.rivalBattleUI.InitRound();
        }
        
        fCanCastTime = 0;
        battleUI.StopBGMSoundAll();
        SoundManager.Instance().StopSnd_ReelWind();
        battleUI.Swpie_prf.SetActive(false);
        battleUI.Swpie_prf.GetComponent<Renderer>().enabled = false;
        
        battleUI.BattleCheck = false;
        battleUI.ShowUIReel(false);
        battleUI.SetMsgManager(1, false);
        LureManager.Instance().ConnectRodEdge(true);
		ParticleManager.Instance().DestoryAllParticle();
        Fish_Preview.Instance().ShowOffBattleFishOrItem();
        rf2ui_con.ShowBattleBase();
        battleUI.Fever_indicator.SetActive(false);
		FlickActionManager.Instance().FlickActionReset();
        FlickAction flickAction = battleUI.flickActionUI;
        flickAction.EndFlickAnim();
        flickAction.EndFlickGuage();
        Player.Instance().TempPowerUpStr = 0;
        // The bonus type is cleared so no bonus from the previous cast leaks into the next one.
        battleUI.castBonusType = -1;

		if(battleUI.castSpot!=null)
		{
			// Item 411 is only consumed when the spot's IsAllPoint is false. cSystemCast clears
			// that flag only after a bonus spot is hit, so one item lasts until a bonus is
			// actually used.
			if(Player.Instance().UseFiveColoredSand)//5가지 모래 아이템 사용중이면
			{
				ItemData itemData = Player.Instance().Inventory.GetItemDataFromID(411);//5가지 모래 아이템 수량 체크
				if(itemData!=null)
				{
					if(itemData.Quantity>0)//아이템이 있으면
					{
						if(battleUI.castSpot.transform.GetChild(0).gameObject.GetComponent< VFX_CastingSpotMgr >().IsAllPoint == false)
						{
							battleUI.castSpot.transform.GetChild(0).gameObject.GetComponent< VFX_CastingSpotMgr >().IsAllPoint = true;			

							Player.Instance().RemoveItemFromID( 411, 1 );							
						}
					}
				}
			}

			battleUI.castSpot.transform.GetChild(0).gameObject.GetComponent< VFX_CastingSpotMgr >().resetBonusPoint();
			battleUI.castSpot.transform.GetChild(0).gameObject.SetActive(true);

			// Hides all four bonus icons so that cSystemCast can enable just the one matching the
			// new castBonusType.
			Transform obj = battleUI.iTween_TXT_Bonus.transform.GetChild(0).GetChild(0);
			obj.FindChild("BigFish_sprite").gameObject.SetActive(false);
			obj.FindChild("EXP_sprite").gameObject.SetActive(false);
			obj.FindChild("STR_sprite").gameObject.SetActive(false);
			obj.FindChild("TEN_sprite").gameObject.SetActive(false);
			battleUI.iTween_TXT_Bonus.SetActive(false);

            rf2ui_con.ShowOffSetTheHookSlider();
		}

        battleUI.iTween_TXT_PermonBonus.SetActive(false);
        
        // Quest_window_grp and EquipmentWindow_grp Active
        if(!RF2UI_Control.instance().NoUIBattle)
        {
            if(battleUI.Quest_window_grp.gameObject.activeSelf == false)
            {
                battleUI.Quest_window_grp.gameObject.SetActive(true);
                battleUI.EquipmentWindow_grp.gameObject.SetActive(true);
                
                Debug.Log("EquipOn:Start");
            }
        }
        else
        {
            battleUI.Quest_window_grp.gameObject.SetActive(false);
            battleUI.EquipmentWindow_grp.gameObject.SetActive(false);
        }
        
        // BattleSceneCollder active
        battleUI.BattleSceneCollder.SetActive(true);
        battleUI.OnRelease_BattleScene();
        
        battleUI.Quest_window_grp.ChangeQuestInfo(rf2ui_con.selectMapControl.MapIndex, rf2ui_con.selectMapControl.CURR_MODE);
        battleUI.EquipmentWindow_grp.ChangeData();

        battleUI.BlockPanel.SetActive(true);

        // Destroy is deferred by Unity to the end of the frame, so childCount stays stable and
        // indexing by i still reaches every child.
        for (int i = 0; i < rf2ui_con.FishPrf.transform.childCount; ++i)
        {
            UnityEngine.Object.Destroy(rf2ui_con.FishPrf.transform.GetChild(i).gameObject);
        }
        rf2ui_con.makeFishInstance = false;
        rf2ui_con.InitMeterFlickAction();

        //Shop이나 Recharge가 동작중이라면
        if (ShopInvenMgr.Instance.IsActive || RechargePurchase.Instance.IsActive)
            RF2UI_Control.instance().SetOffBackground();

        //테일램프를 다 꺼준다.
        for (int i = 0; i < RF2UI_Control.instance().Buff_Middle_grp.Length; ++i)
        {
            RF2UI_Control.instance().Buff_Middle_grp[i].SetActive(false);
        }

        CameraManager.Instance().ResetLookAtLure();
        
        bIsWaitCast = false;

        RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.TurnOff();

        //VIP Autofishing이 켜져있는지 확인하여 설정해주도록한다.
        BattleUI.Instance().ResetVipAuto();

        BattleUI.Instance().EnergyBarInfo.Show(true);

        Player.Instance().UseOnePeromon = false;
        Player.Instance().UseOneLuckyItem = false;

        RF2UI_Control.instance().SetBuffIcon(-1, true);

        //길드경쟁전 낚시 에너지 회복량 보여주기
        if (RF2UI_Control.instance().m_bIsTournament)
        {
            if (RF2UI_Control.instance().m_iGetEnergyTournament > 0)
            {
                RF2UI_Control.instance().popup_control.SetRewardPopupIcon(7);
                RF2UI_Control.instance().popup_control.SetRewardPopup_Value(RF2UI_Control.instance().m_iGetEnergyTournament.ToString());
                RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
                // Zeroing after display makes the tournament energy popup appear only once per
                // amount earned.
                RF2UI_Control.instance().m_iGetEnergyTournament = 0;
            }
        }

        if (HelpMgr.Instance().CheckPlayingTalk(1))
            HelpMgr.Instance().NextTalk();
        
        // The tutorial talks run in order: help_2 must be completed before help_7 is started.
        if (!HelpMgr.Instance().isCompleteHelp[(int)HelpId.help_2])
            HelpMgr.Instance().StartTalk((int)HelpId.help_2);
        else if (!HelpMgr.Instance().isCompleteHelp[(int)HelpId.help_7])
            HelpMgr.Instance().StartTalk((int)HelpId.help_7);
    }

    public override void Update()
    {
		//기다리는 상태면, 업데이트 하지 않습니다.
		if (BattleUI.Instance().IsBattleStart == false || bIsWaitCast == true)
            return;
        
        if (bPopup == true)
        {
            CheckPopupProcess();
            return;
        }
        
        if (RF2UI_Control.instance().m_bBlockCheck == true)
        {
            RF2UI_Control.instance().m_bBlockCheck = false;
        }

        // While touches go to settings or to the UI, begin_y follows the current finger, so a
        // later TouchEnded does not measure from a stale start point.
        if( !RF2UI_Control.instance().IsEnableEzguiTouchEvent() || RF2UI_Control.instance().IsSetting)
        {
            if (Input.touchCount > 0)
            {
                begin_y = Input.touches[0].position.y;
            }
        }
        
		if(!HelpMgr.Instance().IsPlayingTalk() && BattleUI.Instance().Swpie_prf.activeSelf)
		{
			// Counts the 0.3 s input delay and drops any swipe made during it.
			if(fCanCastTime<fCanCastTimeMax)
			{
                fCanCastTime += Time.deltaTime;
				bSetCastTrue = false;
			}
		    else if (!BattleUI.Instance().Swpie_prf.GetComponent<Renderer>().enabled)
		    {
                BattleUI.Instance().BlockPanel.SetActive(false);//패널 블럭
		        HelpMgr.Instance().StartTalk((int)HelpId.help_3);
                BattleUI.Instance().Swpie_prf.GetComponent<Renderer>().enabled = true;
                RF2UI_Control.instance().ShowSwipeNew();
		    }
		}
		
		// Consumes a swipe from StartFishing one frame later. The cast state is only set if the
		// delay has passed, and the return defers CheckCast to the next frame.
		if(bSetCastTrue)
		{
			bSetCastTrue = false;
			
			if(fCanCastTime >= fCanCastTimeMax)
				RodManager.Instance().SetCastState(true);
			return;
		}
        if (RodManager.Instance().CheckCast())
        {
            RodManager.Instance().SetCast();

            // Energy is truncated to int and compared with the cost for the selected map. If
            // energy is short, a popup is shown and the state does not change.
            if((int)(Player.Instance().Energy) < RF2UI_Control.instance().spendEnergy[RF2UI_Control.instance().selectMapControl.SpendEnergyCode])
            {
                BattleUI.Instance().OnRelease_BattleScene();
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(71, RF2UI_Popup_Control.PopupType.PB_YESNO);
                return;
            }

            // Rival battles skip the durability and lure checks. Otherwise CheckEquipment must
            // pass before entering state_Cast.
            if (RF2UI_Control.instance().rival_Manager.IsRivalBattle || CheckEquipment())
            {
                if (HelpMgr.Instance().CheckPlayingTalk(3))
                {
                    HelpMgr.Instance().SetBg(-1, 0);
                    HelpMgr.Instance().NextTalk();
                }
                StateManager.Instance().ChangeState(eState.state_Cast);
            }
        }
    }
    
    // 상태 변경 전 Active로 바뀌었던 UI는 반드시 상태 변경 전에 끈다!
	public override void End(eState nextState)
    {
        // == 퀘스트 및 장착 UI 모두 추가 == //
        BattleUI.Instance().Quest_window_grp.gameObject.SetActive(false);
        BattleUI.Instance().EquipmentWindow_grp.gameObject.SetActive(false);

        RF2UI_Control.instance().SetBuffIcon(-1, false);
		// The rod-edge link is kept when going to state_FinishRivalBattle and released for any
		// other next state.
		if(nextState != eState.state_FinishRivalBattle)
		{
			LureManager.Instance().ConnectRodEdge(false);
		}
		BattleUI.Instance().BackClick = true;
		BattleUI.Instance().BattleCheck = true;
		// Clears popup state so the next idle Update does not resume an old popup.
		bPopup = false;
		nPopupState = 0;

        BattleUI.Instance().EnergyBarInfo.Show(false);
    }

    public override void TouchBegin(Touch touch)
    {
        // Uses the same delay and swipe guards as TouchEnded, so begin_y is only recorded for a
        // swipe that can complete.
        if (fCanCastTime< fCanCastTimeMax)
            return;

        if (HelpMgr.Instance().IsPossSwipe() == false)
            return;

        begin_y = touch.position.y;
    }

    public override void TouchEnded(Touch touch)
    {
        if (fCanCastTime < fCanCastTimeMax)
            return;

        if (HelpMgr.Instance().IsPossSwipe() == false)
            return;

        if (RF2UI_Control.instance().IsSetting == false)
        {
            if (RF2UI_Control.instance().IsEnableEzguiTouchEvent())
            {
                // Touch y grows upward, so a negative yResult is an upward swipe. For example,
                // begin 200 and end 500 give yResult = -300, and 300 > 216 starts fishing on a
                // 1080-pixel screen.
                yResult = begin_y - touch.position.y;
                if (-yResult > screenHeight)
                {
                    // 스와이프 성공
                    StartFishing();
                }
            }
        }
    }
	
	/// <summary>
	/// Only raises a flag. The cast itself is applied by the next Update, which also re-checks the
	/// delay.
	/// </summary>
	public void StartFishing()
	{
		bSetCastTrue = true;
		BattleUI.Instance().BattleSceneCollder.SetActive(false);
		BattleUI.Instance().OnPress_BattleScene();
	}

    /// <summary>
    /// The checks run in order rod, line, lure. The first failure shows its popup and returns
    /// false, so only one popup appears. Exact zero durability relies on cSystemCast clamping
    /// values below 1 to 0.0f.
    /// </summary>
    bool CheckEquipment()
    {
        Player player = Player.Instance();
        
        BattleUI.Instance().BackClick = false;
        
        if (player.GetEquippedRodData().CurDuration == 0.0f)
        {
            BattleUI.Instance().OnRelease_BattleScene();
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(9, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return false;
        }
        
        if (player.GetEquippedLineData().CurDuration == 0.0f)
        {
            BattleUI.Instance().OnRelease_BattleScene();
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(28, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return false;
        }
        
        if (player.Inventory.IsEquippedLure() == false)
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(38, RF2UI_Popup_Control.PopupType.PB_OK);
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Restores the equipped rod or line to full duration, current and maximum, and then shows
    /// popup 12 with nPopupState 4. The request is reset to none at the end, so each request is
    /// applied once.
    /// </summary>
    void BucksUseProc()
    {
        Debug.Log("BucksUseProc " + bucksUse);
        if (bucksUse == eBucksUse.none)
            return;
        
        Player player = Player.Instance();
        
        if (bucksUse == eBucksUse.instanceRepaierRod)
        {
            RodData rodData = player.GetEquippedRodData();
            
            rodData.CurDuration = rodData.duration;
            rodData.CurMaxDuration = rodData.duration;
            
            BattleUI.Instance().BackClick = false;
            
            nPopupState = 4;
            PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 12);
            // Setting bPopup hands Update over to CheckPopupProcess until the popup is answered.
            bPopup = true;
        }
        else if (bucksUse == eBucksUse.instanceRepaierLine)
        {
            LineData lineData = player.GetEquippedLineData();
            lineData.CurMaxDuration = lineData.duration;
            lineData.CurDuration = lineData.duration;
            
            BattleUI.Instance().BackClick = false;
            
            nPopupState = 4;
            PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 12);
        }
        bucksUse = eBucksUse.none;
    }
    
    /// <summary>
    /// Polls the popup. A YESNO result simply closes it. An OK result leads to the bucks shop for
    /// state 5, back to harbor for state 6, or just closes for other states. Each handled case
    /// re-enables BackClick and clears bPopup.
    /// </summary>
    void CheckPopupProcess()
    {
        int result = PopupManager.Instance().CheckResult();
        if ((int)PopupWindowUI.ButtonType.PB_YESNO == result)
        {
            BattleUI.Instance().BackClick = true;
            bPopup = false;
        }
        else if ((int)PopupWindowUI.ButtonType.PB_OK == result)
        {
            if (nPopupState == 5)
            {
                BattleUI.Instance().BackClick = true;
                bPopup = false;
                BattleUI.Instance().GoToBucksShop();
            }
            else if (nPopupState == 6)
            {
                BattleUI.Instance().BackToHarbo();
                BattleUI.Instance().BackClick = true;
                bPopup = false;
            }
            else
            {
                BattleUI.Instance().BackClick = true;
                bPopup = false;
            }
        }
    }
    
}
