/*
 * Rival battle result state. Start clears the temporary strength bonus, shows the rival result and
 * calls ShowOffSetTheHookSlider. Update waits for bResultEnd, then ends the rival round and
 * changes to idle. End stops the battle music, reactivates the camera and the first map child's
 * children, and resets fish and rod, resuming lure, camera and rod only when idle is next.
 */
using UnityEngine;


public class cSystemRivalBattleResult : GameSystem
{
	public cSystemRivalBattleResult () { }
	
	public override void Start ()
	{
		Player.Instance().TempPowerUpStr = 0;
		
		RF2UI_Control.instance().ShowRivalBattleResult();
		RF2UI_Control.instance().ShowOffSetTheHookSlider();
	}

	public override void Update ()
	{
		if (RF2UI_Control.instance().bResultEnd == true) {
			BattleUI.Instance().rivalBattleUI.EndRound();
			StateManager.Instance ().ChangeState (eState.state_Idle);
		}
		
	}

	public override void End (eState nextState)
	{
		BattleUI.Instance().StopBGMSoundAll();
		
		CameraManager.Instance().gameObject.SetActive(true);
		int cnt = MapManager.Instance().transform.GetChild(0).childCount;
		for(int i = 0; i < cnt; i++) {
			MapManager.Instance().transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
		}
			
		FishManager.Instance().RestFishObject();

		RodManager.Instance().SetRodAnimLevel(2);

		if (nextState != eState.state_Idle) return;
		
		LureManager.Instance().EnableObject ();
		CameraManager.Instance().Resume();
		RodManager.Instance().Resume();
	}

	private void BucksUseProc()
    {
	
    }
}
