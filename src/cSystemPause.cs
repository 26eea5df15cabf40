/*
 * Battle pause state. Start pauses the camera, rod, battle UI, flick and hook systems and the
 * battle log and sets the battle volume to 0.5. Outside rival battles it also opens the quest info
 * window, which Update refreshes each frame. End restores the volume, resumes the systems and
 * branches on the next state: idle resets lure, line, fish, rod and flick UI, while any other
 * state resumes the battle UI and reactivates the pause button.
 */
using UnityEngine;

/// <summary>
/// cSystemPause.cs
/// 전투 일시 정지 상태
/// </summary>
public class cSystemPause : GameSystem
{
	public cSystemPause () { }
	
	public override void Start ()
	{
		CameraManager.Instance().Pause();
		RodManager.Instance().Pause();
		BattleUI.Instance().Pause(false);
		FlickActionManager.Instance().Pause();
		
        SetTheHookMgr stoh = SetTheHookMgr.Instance();
        if (stoh != null)
        {
            stoh.Pause();
        }
		
		//퀘스트 팝업 연동
		if(!RF2UI_Control.instance().rival_Manager.IsRivalBattle) {
			RF2UI_Control.instance().popup_control.ShowQuestInfoWindow_Pause(0);
		}

		BattleUI.Instance().PlaySoundBattleSetVolume(0.5f);
		
		RF2UI_Control.instance().facebook_json.BattleLogPause();
	}
    
    public override void Update()
    {
		if(!RF2UI_Control.instance().rival_Manager.IsRivalBattle) {
			RF2UI_Control.instance().popup_control.ShowQuestInfoWindow_Pause_Update();
		}

	}
	
	public override void End (eState nextState)
	{
		BattleUI.Instance().PlaySoundBattleSetVolume(1.0f);
		
		CameraManager.Instance().Resume();
		RodManager.Instance().Resume();
		FlickActionManager.Instance().Resume();

        SetTheHookMgr stoh = SetTheHookMgr.Instance();
        if (stoh != null)
        {
            stoh.Resume();
        }
		
		RF2UI_Control.instance().facebook_json.BattleLogResume();
		
		if(nextState == eState.state_Idle) {
			// 일시정지 종료
	       	BattleUI.Instance().ResumeIdle();
			
			LureManager.Instance().EnableObject ();
			FishLineManager.Instance ().ResetLinePoint ();
			FishManager.Instance().RestFishObject();
			RodManager.Instance().SetRodAnimLevel(2);
			FlickActionManager.Instance().FlickActionReset();
			FlickAction FlickActionUI = BattleUI.Instance().flickActionUI;
			FlickActionUI.EndFlickAnim();
			FlickActionUI.EndFlickGuage();
			BattleUI.Instance().reelControl.ReelChangeColor(0);
			
			BattleUI.Instance().ShowCastPanel(false);
		}
		else {
			// 일시정지 카메라 돌아오고 냥냥 소리 시작
			BattleUI.Instance().Resume(false);
			
			RF2UI_Control.instance().Root_Battle_Pause_Btn.SetActive(true);
			
			if(nextState == eState.state_Failed) {
		        // cSystemFailed.Start also zeroes tension and resets the same lure, line, fish and
		        // rod objects.
		        GameData.Instance().Tension = 0f;
				
				LureManager.Instance().EnableObject ();
				FishLineManager.Instance ().ResetLinePoint ();
				FishManager.Instance().RestFishObject();
				RodManager.Instance().SetRodAnimLevel(2);
				
				Debug.Log("Pause_GameBattle End_Lure_Destory");
			}

		}
	}
	
	public override void TouchEnded(Touch touch)
	{
	}
}
