/*
 * State shown when a rival battle finishes. Start pauses the camera, rod, battle UI, flick and
 * hook systems and the battle log, sets the battle volume to 0.5 and shows the rival result. End
 * restores the volume and resumes each of them. When idle is next, End also resets lure, line,
 * fish, rod animation, flick UI and reel colour, and calls ShowCastPanel(false).
 */
using UnityEngine;

public class cSystemFinishRivalBattle : GameSystem
{
	public cSystemFinishRivalBattle () { }
	
	public override void Start ()
	{
		BattleUI battle = BattleUI.Instance();
		
		CameraManager.Instance().Pause();
		RodManager.Instance().Pause();
		BattleUI.Instance().Pause(false);
		FlickActionManager.Instance().Pause();
		
        // SetTheHookMgr.Instance() can return null, so it is checked before Pause here and again
        // before Resume in End.
        SetTheHookMgr stoh = SetTheHookMgr.Instance();
        if (stoh != null)
        {
            stoh.Pause();
        }

		BattleUI.Instance().PlaySoundBattleSetVolume(0.5f);
		
		RF2UI_Control.instance().facebook_json.BattleLogPause();
		
		battle.rivalBattleUI.ShowResult();
	}

	public override void End (eState nextState)
	{
		BattleUI.Instance().PlaySoundBattleSetVolume(1.0f);

		CameraManager.Instance().Resume();
		RodManager.Instance().Resume();

		BattleUI.Instance().Resume(false);

		FlickActionManager.Instance().Resume();

        SetTheHookMgr stoh = SetTheHookMgr.Instance();
        if (stoh != null)
        {
            stoh.Resume();
        }
		
		RF2UI_Control.instance().facebook_json.BattleLogResume();
		
		if(nextState == eState.state_Idle) {
			// 일시정지 종료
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
	}
	public override void TouchEnded(Touch touch)
	{
	}
}
