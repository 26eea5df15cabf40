/*
 * Battle pause without a volume change. Start pauses the camera, rod, battle UI (flag true), flick
 * and hook systems and the battle log, and End resumes the same set with Resume(true) for any next
 * state. Only when idle is next does End also reset lure, line, fish, rod, flick UI and reel
 * colour and call ShowCastPanel(false).
 */
using UnityEngine;

/// <summary>
/// cSystemHelpPause.cs
/// 전투 일시 정지 상태
/// </summary>
public class cSystemHelpPause : GameSystem
{
	public cSystemHelpPause () { }
	
	public override void Start ()
	{
		CameraManager.Instance().Pause();
		RodManager.Instance().Pause();
		// The true flag here pairs with Resume(true) in End. The other pause states pass false.
		BattleUI.Instance().Pause(true);
		FlickActionManager.Instance().Pause();
		
        SetTheHookMgr stoh = SetTheHookMgr.Instance();
        if (stoh != null)
        {
            stoh.Pause();
        }
		
		RF2UI_Control.instance().facebook_json.BattleLogPause();
	}
    
    public override void Update()
    {
    }
	
	public override void End (eState nextState)
	{
		CameraManager.Instance().Resume();
		RodManager.Instance().Resume();
		BattleUI.Instance().Resume(true);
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
			
			Debug.Log("cSystemPause End");
		}
	}
	
	public override void TouchEnded(Touch touch)
	{
	}
}
