/*
 * Reward state. Start opens reward window 0 and plays the reward sound, and Update changes to idle
 * on the first frame the popup control reports no popup showing. End re-enables the lure and
 * resumes camera and rod.
 */
using UnityEngine;

/// <summary>
/// cSystemReward.cs
/// 보상 팝업을 보여준다
/// </summary>
public class cSystemReward : GameSystem
{
	public cSystemReward () { }
	
	public override void Start ()
	{
		Debug.Log("Reward Start");
		
		// 버튼을 만들지 않고 즉시 팝업창을 띄운다
		RF2UI_Control.instance().popup_control.ShowRewardWindow(0);
        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
	}

	public override void Update ()
	{
		if (RF2UI_Control.instance().popup_control.IsPopupShow == false) {
			// Idle 전환
			StateManager.Instance().ChangeState(eState.state_Idle);
		}
	}

	public override void End (eState nextState)
	{
		LureManager.Instance().EnableObject ();
		CameraManager.Instance().Resume();
		RodManager.Instance().Resume();
	}
	
	public override void TouchEnded(Touch touch)
	{
	}
}
