/*
 * Game state entered when a fish is landed. Start zeroes tension and resets the lure and line,
 * then splits: a rival battle hands the catch to the rival manager, while a normal catch adds the
 * fish size to the running total in score slot 0, records it in the current map's slot, and
 * prepares either the item or the fish result panel. Update counts time from zero, shows the
 * success display once after 0.2 seconds and removes the catch particle after 1 second.
 */
using UnityEngine;

/// <summary>
/// cSystemCatch.cs
/// '물고기를 잡았을 때 상태
/// </summary>
public class cSystemCatch : GameSystem
{
    private GameObject fishObject;
	private GameObject lureNode;
    private float timer;

	private bool isAni;
	public cSystemCatch() { }

    public override void Start()
    {
		// The rival branch returns early, so it skips closing help talk 14, the score updates and
		// the experience checks.
		if(RF2UI_Control.instance().rival_Manager.IsRivalBattle) {
			RF2UI_Control.instance().SetTensionValue(0f, false);
			LureManager.Instance().EnableLureBody ();
			lureNode = LureManager.Instance().lureObject;
			LureManager.Instance().EnableObject ();
			FishLineManager.Instance ().ResetLinePoint ();
			
			timer = 0f;
			RF2UI_Control.instance().rival_Manager.CatchRivalBattleFish();
			RF2UI_Control.instance().RemoveITWeen(RF2UI_Control.instance().BattleResult_grp.Result_Panel_grp[0]);
			isAni = false;
			
			BattleUI.Instance().StopBGMBattle();
        	RF2UI_Control.instance().ShowOffSetTheHookSlider();
			return;
		}
		
		if(HelpMgr.Instance().CheckPlayingTalk(14)) {
			HelpMgr.Instance().CloseHelp();
		}
			
		RF2UI_Control.instance().SetTensionValue(0f, false);
        LureManager.Instance().EnableLureBody();
        lureNode = LureManager.Instance().lureObject;
		LureManager.Instance().EnableObject();
		FishLineManager.Instance ().ResetLinePoint ();
		
		
		timer = 0f;
		
		// FishSize is scaled by 100 before it is stored, so a size of 0.35 adds 35 to the slot 0
		// total and records 35 for the map.
		float fish_size = GameData.Instance().FishSize * 100;
		
		// bestscore 획득
		double bestValue = Support.GetHighScore(0);
		bestValue = bestValue + fish_size;
		Support.UpdateHighScore(0, bestValue);
		
		// Updata best 업데이트
		Support.UpdateHighScore(GameData.Instance().mapIndex + 1, fish_size);
		
		int fishID = FishManager.Instance().fishId;
		// Ids of 900 and above take the item path with result panel 1, and lower ids take the fish
		// experience path with panel 0.
		if(fishID >= 900) {
			RF2UI_Control.instance().CheckNextExp_Item(fishID);
			
			RF2UI_Control.instance().CreateItemResultPanel();
			RF2UI_Control.instance().RemoveITWeen(RF2UI_Control.instance().BattleResult_grp.Result_Panel_grp[1]);
		}
		else {
			RF2UI_Control.instance().CheckNextExp_Fish();
			
			RF2UI_Control.instance().RemoveITWeen(RF2UI_Control.instance().BattleResult_grp.Result_Panel_grp[0]);
		}
		isAni = false;
		
		BattleUI.Instance().StopBGMBattle();
        RF2UI_Control.instance().ShowOffSetTheHookSlider();
    }
	
    public override void Update()
    {
        timer += Time.deltaTime;

        if (timer > 1.0f)
        {
            ParticleManager.Instance().catchFish.DestroyParticle();
        }

		// isAni, cleared in Start, makes this block run once per catch, whereas the particle call
		// above repeats on every frame after 1 second.
		if(timer > 0.2f && isAni == false) {
			isAni = true;
			
			if(RF2UI_Control.instance().rival_Manager.IsRivalBattle) {
				BattleUI.Instance().rivalBattleUI.ShowSucc();
			}
			else {
				RF2UI_Control.instance().ShowSuccessNew();
			}
			BattleUI.Instance().PlaySoundResult();
		}
    }

    public override void End(eState nextState)
    {
        timer = 0.0f;
        if (fishObject != null)
        {
            fishObject = null;
        }
		 if (lureNode != null) {
            lureNode = null;
        }
    }
    public override void TouchEnded(Touch touch)
	{
	}
}
