/*
 * Battle result screen state. Start reports the equipped lure as removed, clears the temporary
 * strength bonus and opens the result display. Update polls RF2UI_Control.m_iBattle_Result_index
 * and resets it to 0 after handling it, so each value acts once. Value 3 ends the sequence, going
 * to the reward state for fish id 902 and through bResultEnd to idle otherwise. End restores the
 * camera and the map objects and resets fish and rod, and re-enables the lure and resumes camera
 * and rod only when idle is next.
 */
using UnityEngine;

/// <summary>
/// cSystemResult.cs
/// 게임 전투 결과 화면 
/// </summary>
public class cSystemResult : GameSystem
{
	public cSystemResult () { }


	/// <summary>
	/// Sends the lure remove Popup호출 이전에 호출해야 한다
	/// </summary>
	private void SendLureRemove()
	{
        long lure_id = 0;
        lure_id = Player.Instance().GetEquippedLureData().longIndex;
        RF2UI_Control.instance().facebook_json.Game_Lure_Destory(lure_id, 0, false);
	}
	
	public override void Start ()
	{
		SendLureRemove();
		
		Player.Instance().TempPowerUpStr = 0;
		
		// state change routine
		RF2UI_Control.instance().ShowBattleResult();	
		
		RF2UI_Control.instance().ShowOffSetTheHookSlider();
		
	}

	public override void Update ()
	{
		if (RF2UI_Control.instance().m_iBattle_Result_index > 0)
		{
			if (RF2UI_Control.instance().m_iBattle_Result_index == 1)
			{
				// Values 1, 2 and 4 set zoom-out and pass 0, 1 and 2 to ShowResultGetExp. Value 1
				// does so only when CheckFishTank returns true.
				RF2UI_Control.instance().m_bIdleZoomOut = true;
				RF2UI_Control.instance().m_iBattle_Result_index = 0;
				
				// fish tank 창고 확인
				if(RF2UI_Control.instance().CheckFishTank() == true) {
					RF2UI_Control.instance().ShowResultGetExp(0);
				}
			}
			else if (RF2UI_Control.instance().m_iBattle_Result_index == 2)
			{
				RF2UI_Control.instance().m_bIdleZoomOut = true;
				RF2UI_Control.instance().m_iBattle_Result_index = 0;
				
				RF2UI_Control.instance().ShowResultGetExp(1);
			}
			else if (RF2UI_Control.instance().m_iBattle_Result_index == 3)
			{
				// Value 3 clears zoom-out, and the return skips the bResultEnd check, so the
				// reward change is not followed by an idle change in the same frame.
				RF2UI_Control.instance().m_bIdleZoomOut = false;
				RF2UI_Control.instance().m_iBattle_Result_index = 0;
				int fishID = FishManager.Instance().fishId;
				if(fishID == 902) {
					StateManager.Instance().ChangeState(eState.state_Reward);
					// 쿠폰 액션은 IDLE 쪽에서...
					return;
				} else {
					RF2UI_Control.instance().bResultEnd = true;
				}
			}
			else if (RF2UI_Control.instance().m_iBattle_Result_index == 4)
			{
				RF2UI_Control.instance().m_bIdleZoomOut = true;
				RF2UI_Control.instance().m_iBattle_Result_index = 0;
				RF2UI_Control.instance().ShowResultGetExp(2);
			}
		}
		
		if (RF2UI_Control.instance().bResultEnd == true) {
			StateManager.Instance ().ChangeState (eState.state_Idle);
		}
	}

	public override void End (eState nextState)
	{
		BattleUI.Instance().StopBGMSoundAll();
		RF2UI_Control.instance().ShowBattleResult_End();
		
		CameraManager.Instance().gameObject.SetActive(true);
		// Only the first child of MapManager's transform is walked, and each of its direct
		// children is switched on, not deeper descendants.
		int cnt = MapManager.Instance().transform.GetChild(0).childCount;
		for(int i = 0; i < cnt; i++) {
			MapManager.Instance().transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
		}
			
		FishManager.Instance().RestFishObject();

		// 물고기를 잡앗을때 Level이 2이상으로 올라가서 Reset시킴.
		RodManager.Instance().SetRodAnimLevel(2);
			
		Debug.Log("End result");
		
		// idle 로 돌아갈때 Lure 펼치기
		if (nextState != eState.state_Idle) return;
		LureManager.Instance().EnableObject ();
		CameraManager.Instance().Resume();
		RodManager.Instance().Resume();
	}

	private void BucksUseProc()
    {
        Debug.Log("BucksUseProc ");
		// show notification
		Player player = Player.Instance();
        
        player.FishTanks.AddFishDataTemp(GameData.Instance().fishData);

		// 팝업을....Ok => 판매.... save 처리
		PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_LONG, PopupWindowUI.ButtonType.PB_OK, 7);
    }
}
