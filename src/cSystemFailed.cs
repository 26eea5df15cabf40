/*
 * State entered when a fish gets away. Start tears the battle down (hook slider, reel UI, flick
 * gauges, particles, boosters, help talk 14), zeroes tension, resets lure, line, fish and rod,
 * shows message 3, reports the equipped lure as destroyed and stamps the time. Update is a small
 * state machine on the shared popup_control.m_iPopupState. Value 0 waits 1.5 seconds, then shows
 * the rival result, starts a help talk or goes to idle, and values 2, 3, 5 and 7 lead to lure
 * popups or the store. End clears the popup control's LostLure.
 */
using UnityEngine;

/// <summary>
/// cSystemFailed.cs
/// '물고기를 잡지 못하고 놓쳤을 때 상태
/// </summary>
public class cSystemFailed : GameSystem
{
    public cSystemFailed() { }

	private float timer;
	

    public override void Start()
    {
		RF2UI_Control.instance().Root_Battle_Pause_Btn.SetActive(false);
		RF2UI_Control.instance().SetTensionValue(0f, false);
		SetTheHookMgr.Instance().EndBattle();
		RF2UI_Control.instance().RestoreSetTheHook();
		// The slider is found by child name under BattleUI's parent, so renaming either object in
		// the scene makes FindChild return null and both lines throw.
		BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").gameObject.SetActive(false);
		BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").gameObject.GetComponent<BattleSliderEvent>().ShowOFFSetTheHook();
		
		BattleUI.Instance().ShowUIReel(false);
		BattleUI.Instance().ShowReelIcon(false);
		ParticleManager.Instance().DestoryAllParticle();
		RF2UI_Control.instance().ShowOFF_FlickAction();
		FlickAction FlickActionUI = BattleUI.Instance().flickActionUI;
		FlickActionUI.EndFlickAnim();
		FlickActionUI.EndFlickGuage();
		BattleUI.Instance().reelControl.ReelChangeColor(0);
		FlickActionManager.Instance().FlickActionReset();
		
        GameData.Instance().Tension = 0f;

		LureManager.Instance().EnableObject ();
		FishLineManager.Instance ().ResetLinePoint ();
		FishManager.Instance().RestFishObject();
		RodManager.Instance().SetRodAnimLevel(2);
		
		Debug.Log("GameBattle End");

		SoundManager.Instance().StopSnd_ReelWind();
		RF2UI_Control.instance().SetBuffIcon(-1, false);
		
		// 파워팩, 부스터 용품 종료 
		Player.Instance().StrengthBooster = false;
        Player.Instance().TensionBooster = false;
		RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.TurnOff();
		if(HelpMgr.Instance().CheckPlayingTalk(14)) {
			HelpMgr.Instance().CloseHelp();
		}

		Debug.Log("Failed Start");
		
		// 실패팝업은 메세지로 넘어간다
		BattleUI.Instance().SetMsgManager(3, true);
		BattleUI battle = BattleUI.Instance();
		battle.ShowUIReel(false);
		// Update json 루어 파괴..
		long lureID = 0;
		LureData equippedLureData = Player.Instance().GetEquippedLureData();
		// With no lure equipped, the destroy report still goes out, with lure id 0.
		if (equippedLureData != null)
		{
			lureID = (long)equippedLureData.longIndex;
		}
		
		RF2UI_Control.instance().facebook_json.Game_Lure_Destory(lureID, 0, true);
		
		// Case 0 in Update measures its 1.5 second wait from this stamp, and a timer of 0 turns
		// the wait off.
		timer = Time.time;
		
		ParticleManager.Instance().lureFalll.DestroyParticle();
		ParticleManager.Instance().catchFish.DestroyParticle();
		
		// failed -> idle
		RF2UI_Control.instance().popup_control.m_iPopupState = 0;

		Player.Instance().TempPowerUpStr = 0;
		RF2UI_Control.instance().ShowOffSetTheHookSlider();
    }

    public override void Update()
    {
		switch(RF2UI_Control.instance().popup_control.m_iPopupState) {
		case 0:
			// In the rival path the popup state stays 0, so only zeroing the timer keeps
			// ShowResult from running again on every frame.
			if(timer > 0f && Time.time - timer > 1.5f) {
				if(RF2UI_Control.instance().rival_Manager.IsRivalBattle) {
					BattleUI.Instance().rivalBattleUI.ShowResult();
					timer = 0f;
				}
				else {
					// m_iPopupState_Battle picks a help talk: 1 starts talk 11 and 2 starts talk
					// 10 unless the matching isCompleteHelp flag is set. Any other case goes
					// straight to idle.
					if(RF2UI_Control.instance().popup_control.m_iPopupState_Battle == 1 && !HelpMgr.Instance().isCompleteHelp[11]) {
						HelpMgr.Instance().StartTalk(11);
					} else if(RF2UI_Control.instance().popup_control.m_iPopupState_Battle == 2 && !HelpMgr.Instance().isCompleteHelp[10]) {
						HelpMgr.Instance().StartTalk(10);
					} else {
						// 자식이 없으면 Idle 상태로...
						StateManager.Instance().ChangeState(eState.state_Idle);
					}
					// Case 1 does nothing, so Update stays idle until the popup state is changed
					// elsewhere or this state ends.
					RF2UI_Control.instance().popup_control.m_iPopupState = 1;
					timer = 0f;
				}
			}
			break;
		case 1:
			break;
		case 2: // 루어가 있는지 없는지 확인
			// CheckLure returns true when no lure is equipped, so true here shows popup 38 and
			// waits in state 1. Otherwise the state moves to 4, which has no case, and the auto
			// release hook consumable is shown.
			if(CheckLure())	{
				// 패널티 없는 팝업
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(38, RF2UI_Popup_Control.PopupType.PB_OK);
				RF2UI_Control.instance().popup_control.m_iPopupState = 1;
			} else {
				RF2UI_Control.instance().popup_control.m_iPopupState = 4;
				RF2UI_Control.instance().ShowConsumable_AutoReleaseHook();
			}
			break;
        case 3: // 루어 구매를 선택 하는지 아닌지 확인 
            // Moving to state 4 before opening the store makes this case run on one frame only, so
            // the store is opened once.
            RF2UI_Control.instance().popup_control.m_iPopupState = 4;
            RF2UI_Control.instance().ShowStore(1);
            break;
		case 5: // 장비 구매를 선택 하는지 아닌지 확인 
			RF2UI_Control.instance().popup_control.m_iPopupState = 4;
			RF2UI_Control.instance().ShowStore(0);
			break;
		case 7: // 루어가 있는지 없는지 확인
			// As in case 2, true means no lure is equipped and gives popup 38, while an equipped
			// lure gives popup 78. Both then wait in state 1.
			if(CheckLure())
			{
				// 루어가 없어요..
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(38, RF2UI_Popup_Control.PopupType.PB_OK);
				RF2UI_Control.instance().popup_control.m_iPopupState = 1;
			}
			else 
			{
				// 루어가 있어요.. 장비가 고장났어요.. 이 장비는 업그레이드를 할수없어요..
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(78, RF2UI_Popup_Control.PopupType.PB_OK);
				RF2UI_Control.instance().popup_control.m_iPopupState = 1;
			}
			break;
		}

    }

    public override void End(eState nextState)
    {
        if (RF2UI_Control.instance().popup_control.LostLure != null)
        {
            RF2UI_Control.instance().popup_control.LostLure = null;
        }
    }
	
	// 장비 내구도 감소
	void EquipmentPanelty()
	{
		Player player = Player.Instance();
		
		RodData rod_data = player.GetEquippedRodData();
		// Removes 2 to 5 percent of current durability: 100 with Random.value 0.5 loses 3.5 and
		// keeps 96.5. A result under 1 snaps to 0.
		rod_data.CurDuration -= rod_data.CurDuration * (0.02f + Random.value * 0.03f);		// 2~5%
		if(rod_data.CurDuration < 1f)
			rod_data.CurDuration = 0f;

		LineData line_data = player.GetEquippedLineData();
		line_data.CurDuration -= line_data.CurDuration * (0.02f + Random.value * 0.03f);		// 2~5%
		if(line_data.CurDuration < 1f)
			line_data.CurDuration = 0f;
	}
	
	// 루어 체크
	private bool CheckLure()
	{
		Player player = Player.Instance();
		
		// True means the inventory reports no equipped lure.
		if(player.Inventory.IsEquippedLure() == false) return true;
		
		return false;
	}
	
	public override void TouchEnded(Touch touch)
	{
		
	}
}
