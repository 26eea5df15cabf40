/*
 * Runs the fishing battle state. Start consumes the selected battle items and resets the UI, the
 * guard cycle and the booster flags. Each Update turns the reel's rotation into turns and settles
 * a caught fish or a snapped line. Otherwise it runs the guard cycle, distance, tension and
 * fish-HP checks in that order, and the power-mode flick check runs last. Battle state lives in
 * fields shared by those checks and in GameData: Distance, Tension and the live fishData. End
 * tears down the UI, particles, boosters and power mode for whichever state comes next.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class cSystemBattle : GameSystem
{
	/// <summary>
	/// In guard state 0 this counts up toward crazyCheckTime; in guard state 2 it counts down the
	/// remaining guard time.
	/// </summary>
	private float guardTimer;

	private float crazyCheckTime;

	/// <summary>
	/// Guard cycle stage: 0 waiting, 1 crazy indicator running, 2 fish guarding. ResetCrazy sets 99
	/// for fish with id 900 or above, and CheckGuard never advances that value.
	/// </summary>
	private int guardState;

	private int crazyComboCount;

	/// <summary>
	/// Reel rotation angle in degrees at the last Update, used to measure how far the reel turned
	/// since then.
	/// </summary>
	private float prevRollCnt;

	private int maxTensionCnt;

	/// <summary>
	/// UTC milliseconds when tension first went over the player's maximum; 0 means it is not over.
	/// </summary>
	private long maxTension_stTime;

	/// <summary>
	/// Direction passed to SetLurePosition, either 1 or 2.
	/// </summary>
	private int fishDir;

	/// <summary>
	/// Calls left before CheckDistance picks a new fishDir.
	/// </summary>
	private int dirChangeCnt;

	private bool guardEnable;

	private bool flickEnable;

	private bool powerMode;

	private bool reelChance;

	private int reelChanceFrame;

	private float reelChanceFrameTime;

	/// <summary>
	/// Remaining quantity of item 408, read in Start and counted down each time a reel chance uses
	/// one.
	/// </summary>
	private int reelChanceCnt;

	private int autoReelCount;

	private bool vibrate;

	/// <summary>
	/// While set, CheckDistance and CheckTension treat the reel as released, until tension falls to
	/// 30% of the player's maximum.
	/// </summary>
	private bool vipChance;

	public override void Start()
	{
		Player player = Player.Instance();
		BattleUI battleUI = BattleUI.Instance();
		FishStateManager.Instance().StartState();

		FlickActionManager.Instance().ExMaxFlickTime = (float)LureManager.Instance().lureData.flickTimePlus + RF2UI_Control.instance().GetReelPlus(3);
		RodManager.Instance().SetRodAnimLevel(1);
		BattleUI.Instance().SetMsgManager(2, true);
		ParticleManager.Instance().fishBattle.Show();
		// Only the quantity is read here; item 408 is consumed later, when tension stays over the
		// maximum.
		if (player.UseReelItem)
		{
			ItemData reelItem = player.Inventory.GetItemDataFromID(408);
			reelChanceCnt = reelItem.Quantity;
		}
		if (player.UseLineCoating)
		{
			ItemData coatingItem = player.Inventory.GetItemDataFromID(412);
			// The coating is spent only when the hook bar is below full, and it fills the bar to
			// 1.
			if (coatingItem != null && coatingItem.Quantity > 0 && player.SetTheHookBarValue < 1f)
			{
				player.RemoveItemFromID(412, 1);
				player.SetTheHookBarValue = 1f;
			}
		}
		// Both boosters are cleared first, so each is on only if its item was actually consumed in
		// this battle.
		player.StrengthBooster = false;
		if (player.UseStrengthBooster)
		{
			ItemData strengthItem = player.Inventory.GetItemDataFromID(413);
			if (strengthItem != null && strengthItem.Quantity > 0)
			{
				player.RemoveItemFromID(413, 1);
				player.StrengthBooster = true;
			}
		}
		player.TensionBooster = false;
		if (player.UseTensionBooster)
		{
			ItemData tensionItem = player.Inventory.GetItemDataFromID(414);
			if (tensionItem != null && tensionItem.Quantity > 0)
			{
				player.RemoveItemFromID(414, 1);
				player.TensionBooster = true;
			}
		}
		autoReelCount = 0;
		// Baseline for the rotation delta, so rotation made before the battle isn't counted in the
		// first Update.
		prevRollCnt = battleUI.reelControl.RotateAngle;
		vibrate = false;
		RF2UI_Control.instance().ShowBattleGauge();
		RF2UI_Control.instance().SetTensionValue(0f);
		RF2UI_Control.instance().popup_control.m_iPopupState_Battle = 0;
		BattleUI.Instance().PlaySoundBattle();
		SetTheHookMgr.Instance().ResetHook();
		ResetCrazy();
		RF2UI_Control.instance().facebook_json.InitBattleLog();
		vipChance = false;
		// When tutorial talk 4 is playing, it is advanced and the current reel touch is ended;
		// otherwise talk 5 starts once talk 4 is complete.
		if (HelpMgr.Instance().CheckPlayingTalk(4))
		{
			HelpMgr.Instance().NextTalk();
			BattleUI.Instance().reelControl.TouchEndReel();
		}
		else if (HelpMgr.Instance().isCompleteHelp[4])
		{
			HelpMgr.Instance().StartTalk(5);
		}
		powerMode = false;
		maxTension_stTime = 0L;
	}

	public override void Update()
	{
		ReelControl reelControl = BattleUI.Instance().reelControl;
		int reelState = reelControl.ReelState;
		// rollDelta is in full turns. For example, an angle going from 90 to 270 gives 180 / 360 =
		// 0.5.
		float rotateAngle = reelControl.RotateAngle;
		float rollDelta = 0f;
		if (reelState == 0)
		{
			reelControl.ReleaseReel();
		}
		if (rotateAngle != prevRollCnt)
		{
			rollDelta = rotateAngle - prevRollCnt;
			prevRollCnt = rotateAngle;
			rollDelta /= 360f;
		}
		// A backward turn skips the rest of this Update, including the flick check and the line
		// point update.
		if (rollDelta < 0f)
		{
			return;
		}
		RF2UI_Control.instance().facebook_json.BattleLogReeling(rollDelta);
		GameData gameData = GameData.Instance();
		// Catch: the fish reached the rod, so distance and tension are zeroed and the catch state
		// and lift animation begin.
		if (gameData.Distance <= 0f)
		{
			gameData.Distance = 0f;
			gameData.Tension = 0f;
			StateManager.Instance().ChangeState(eState.state_Catch);
			ParticleManager.Instance().fishBattle.DestroyParticle();
			ParticleManager.Instance().catchFish.Show();
			ParticleManager.Instance().catchFish.particleScale(1f);
			LiftAniManager.Instance().ShowFishLiftNew();
			RF2UI_Control.instance().Root_Battle_Pause_Btn.SetActive(false);
		}
		else if (gameData.Distance > MapManager.Instance().mapSetting.lineSnapDistance)
		{
			// Line snap: the popup state 1 and fail cause 3 are recorded before switching to the
			// failed state.
			RF2UI_Control.instance().popup_control.m_iPopupState_Battle = 1;
			gameData.Tension = 0f;
			RF2UI_Control.instance().facebook_json.BattleLogFailCause(3);
			StateManager.Instance().ChangeState(eState.state_Failed);
		}
		else
		{
			// The first time the fish runs 10 past BiteDistance, the quick item slot turns on.
			// BiteDistance is then set beyond lineSnapDistance, and since Distance here is at most
			// lineSnapDistance, the check can't pass again.
			if (gameData.Distance > gameData.BiteDistance + 10f)
			{
				RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.TurnOn();
				gameData.BiteDistance = MapManager.Instance().mapSetting.lineSnapDistance + 1f;
				HelpMgr.Instance().StartTalk(12);
			}
			// CheckGuard runs first so guardEnable is current for the distance and tension checks.
			// CheckDistance also refreshes the fish stats that CheckTension and CheckFishHP read.
			CheckGuard();
			CheckDistance(rollDelta, reelState);
			CheckTension(rollDelta, reelState);
			CheckFishHP(rollDelta, reelState);
		}
		CheckSetTheHookAction();
		FishLineManager.Instance().SetLinePoint(2, LureManager.Instance().transform.position);
	}

	/// <summary>
	/// Clears battle UI, particles, flick and power mode, tension and boosters whatever the next
	/// state is.
	/// </summary>
	public override void End(eState nextState)
	{
		RF2UI_Control.instance().SetTensionValue(0f);
		SetTheHookMgr.Instance().EndBattle();
		RF2UI_Control.instance().RestoreSetTheHook();
		// The same slider is looked up twice: first it is deactivated, then its ShowOFFSetTheHook
		// is called.
		BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").gameObject
			.SetActive(false);
		BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").gameObject
			.GetComponent<BattleSliderEvent>()
			.ShowOFFSetTheHook();
		BattleUI.Instance().ShowUIReel(false);
		BattleUI.Instance().ShowReelIcon(false);
		ParticleManager.Instance().DestoryAllParticle();
		if (flickEnable)
		{
			RF2UI_Control.instance().ShowOFF_FlickAction();
			FlickAction flickActionUI = BattleUI.Instance().flickActionUI;
			flickActionUI.EndFlickAnim();
			flickActionUI.EndFlickGuage();
			BattleUI.Instance().reelControl.ReelChangeColor(0);
		}
		FlickActionManager.Instance().FlickActionReset();
		prevRollCnt = 0f;
		ResetCrazy();
		flickEnable = false;
		powerMode = false;
		GameData.Instance().Tension = 0f;
		// Only on failure or after a rival battle are the lure, line, fish object, rod animation
		// and reel sound reset.
		if (nextState == eState.state_Failed || nextState == eState.state_FinishRivalBattle)
		{
			LureManager.Instance().EnableObject();
			FishLineManager.Instance().ResetLinePoint();
			FishManager.Instance().RestFishObject();
			RodManager.Instance().SetRodAnimLevel(2);
			Debug.Log("GameBattle End");
			SoundManager.Instance().StopSnd_ReelWind();
		}
		RF2UI_Control.instance().SetBuffIcon(-1);
		Player.Instance().StrengthBooster = false;
		Player.Instance().TensionBooster = false;
		RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.TurnOff();
	}

	/// <summary>
	/// Ratio of player Power to the fish's ccStr, used to scale reeling progress and HP damage. For
	/// example, Power 50 against ccStr 100 gives 0.5. Fish with id 900 or above always get 1, and a
	/// ratio of 0 is raised to 0.16.
	/// </summary>
	private float GetCCStr(GameData gameData)
	{
		float ratio = (float)Player.Instance().Power / (float)gameData.fishData.ccStr;
		if ((int)gameData.fishData.id >= 900)
		{
			ratio = 1f;
		}
		if (ratio == 0f)
		{
			ratio = 0.16f;
		}
		return ratio;
	}

	/// <summary>
	/// Inverse of GetCCStr, ccStr over Power, used to scale how fast the fish pulls line out. For
	/// example, ccStr 100 against Power 50 gives 2. Fish with id 900 or above get 1, and 0 becomes
	/// 0.5.
	/// </summary>
	private float GetCCStrRelease(GameData gameData)
	{
		float ratio = (float)gameData.fishData.ccStr / (float)Player.Instance().Power;
		if ((int)gameData.fishData.id >= 900)
		{
			ratio = 1f;
		}
		if (ratio == 0f)
		{
			ratio = 0.5f;
		}
		return ratio;
	}

	/// <summary>
	/// cnt is the reel turns this frame and state is the reel state. Any state above 0 with forward
	/// rotation reels in; otherwise the fish pulls away.
	/// </summary>
	private void CheckDistance(float cnt, int state)
	{
		GameData gameData = GameData.Instance();
		LureData lureData = LureManager.Instance().lureData;
		MapSetting mapSetting = MapManager.Instance().mapSetting;
		// Refreshes the live fish str, speed and recover before they are used below and by the
		// later checks this Update.
		SetFishStatus();
		if (vipChance)
		{
			state = 0;
		}
		if (cnt <= 0f)
		{
			state = 0;
		}
		if (state > 0)
		{
			// Worked example: 0.5 turns at gearRatio 4 gives 2. Ratio 0.5 gives 1. Half HP
			// multiplies by 1.5 to give 1.5. reelPerfPlus 0.1 gives 1.65. A tension gauge under
			// 0.4 without the flick vignette halves it to 0.825.
			float reelAmount = cnt * mapSetting.gearRatio;
			float reelPlus = RF2UI_Control.instance().GetReelPlus(4);
			float distanceDelta = reelAmount * GetCCStr(gameData);
			// The multiplier rises from 1 at full HP to 2 at zero HP, so a tired fish comes in
			// faster.
			distanceDelta *= 2f - (float)gameData.fishData.hp / (float)gameData.fishData.fullHp;
			distanceDelta *= 1f + (float)lureData.reelPerfPlus + reelPlus;
			if (!BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("Reel_Panel")
				.gameObject.GetComponent<VFX_ReelFlickAction>()._isFlickVignette)
			{
				if (RF2UI_Control.instance().TensionGague_grp.Tension_gauge.fillAmount < 0.4f)
				{
					distanceDelta /= 2f;
				}
			}
			// Within the last tenth of lineSnapDistance, reeling is tripled.
			if (gameData.Distance < MapManager.Instance().mapSetting.lineSnapDistance / 10f)
			{
				distanceDelta *= 3f;
			}
			gameData.Distance -= distanceDelta;
		}
		else
		{
			// Example: speed 50 gives 50 × 0.02 = 1 per call, before the release ratio is applied.
			// Guarding doubles it, and an active distance keep time zeroes it while counting that
			// time down.
			float distanceDelta = (float)gameData.fishData.speed * 0.02f * GetCCStrRelease(gameData);
			if (guardEnable)
			{
				distanceDelta *= 2f;
			}
			if (Player.Instance().PowerUpDistanceKeepTime > 0f)
			{
				distanceDelta = 0f;
				Player.Instance().PowerUpDistanceKeepTime -= Time.deltaTime;
			}
			// During a reel chance the distance is not increased in this branch.
			if (reelChance)
			{
				distanceDelta *= 0.3f;
			}
			else
			{
				// A battle tutorial talk freezes the fish's pull. During talks 4 and 5 the
				// distance is also capped at lineSnapDistance, so the line can't snap there.
				if (HelpMgr.Instance().IsTalkInBattle())
				{
					distanceDelta = 0f;
				}
				gameData.Distance += distanceDelta;
				if (HelpMgr.Instance().CheckPlayingTalk(4) || HelpMgr.Instance().CheckPlayingTalk(5))
				{
					if (gameData.Distance > MapManager.Instance().mapSetting.lineSnapDistance)
					{
						gameData.Distance = MapManager.Instance().mapSetting.lineSnapDistance;
					}
				}
			}
		}
		FishStateManager fishStateManager = FishStateManager.Instance();
		// Every 15 to 44 calls a new direction is picked. A lure collision flips the current
		// direction; otherwise 1 or 2 is chosen at random.
		if (dirChangeCnt == 0)
		{
			if (LureManager.Instance().lureCon.LureCollision)
			{
				fishDir = ((fishDir == 1) ? 2 : 1);
				LureManager.Instance().lureCon.LureCollision = false;
			}
			else
			{
				fishDir = 1 + Mathf.RoundToInt(UnityEngine.Random.value * 100f) % 2;
			}
			dirChangeCnt = 15 + (int)(UnityEngine.Random.value * 30f);
		}
		else
		{
			dirChangeCnt--;
		}
		float lureMove;
		// A more agitated fish moves the lure further. Above 80 the step is 0.02 × 1.5 = 0.03, and
		// at 30 or below the lure doesn't move.
		if (fishStateManager.StateValue > 80f)

		{
			lureMove = 0.02f;
		}
		else if (fishStateManager.StateValue > 60f)
		{
			lureMove = 0.015f;
		}
		else if (fishStateManager.StateValue > 30f)
		{
			lureMove = 0.01f;
		}
		else
		{
			lureMove = 0f;
		}
		lureMove *= 1.5f;
		LureManager.Instance().lureCon.SetLurePosition(fishDir, lureMove);
		if (gameData.Distance <= 0f)
		{
			gameData.Distance = 0f;
			gameData.Tension = 0f;
		}
		RF2UI_Control.instance().SetLineFeet((int)GameData.Instance().Distance);
	}

	/// <summary>
	/// Updates Tension by phase: a reel chance drains it, holding (state 1) or turning (state 2)
	/// adds to it, and any other state lets it fall. It then pushes the ratio to the gauge and to
	/// SetTheHookMgr.
	/// </summary>
	private void CheckTension(float cnt, int state)
	{
		GameData gameData = GameData.Instance();
		Player player = Player.Instance();
		bool fastReel = false;
		if (vipChance)
		{
			state = 0;
			// The VIP chance ends once tension has fallen to 30% of the player's maximum, and auto
			// release is switched off.
			if (gameData.Tension <= player.Tension * 0.3f)
			{
				vipChance = false;
				BattleUI.Instance().reelControl.SetAutoRelease(false);
			}
		}
		if (reelChance)
		{
			// A reel chance lasts 1.2 seconds of summed frame time. Frames 1 to 3 each remove 20%
			// of the player's maximum tension, and later frames remove 5%.
			reelChanceFrame++;
			reelChanceFrameTime += Time.deltaTime;
			if (reelChanceFrameTime >= 1.2f)
			{
				reelChance = false;
				reelChanceFrame = 0;
				reelChanceFrameTime = 0f;
				BattleUI.Instance().ShowReelIcon(false);
			}
			else
			{
				float tensionDelta;
				if (reelChanceFrame < 4)
				{
					tensionDelta = 0.2f;
				}
				else if (reelChanceFrame < 6)
				{
					tensionDelta = 0.05f;
				}
				else

				{
					tensionDelta = 0.05f;
				}
				if (gameData.Tension < 0f)
				{
					gameData.Tension = 0f;
				}
				else

				{
					gameData.Tension -= player.Tension * tensionDelta;
				}
			}
		}
		else if (state == 1)
		{
			// Holding the reel adds str / 48 per call, so str 48 adds 1. In power mode this is cut
			// by 95% when ActionValue is over 25, otherwise by half.
			float tensionDelta = 1f / 24f * (float)gameData.fishData.str * 0.5f;






			if (powerMode)
			{
				if (FlickActionManager.Instance().ActionValue > 25f)
				{
					tensionDelta -= tensionDelta * 0.95f;
				}
				else
				{
					tensionDelta -= tensionDelta * 0.5f;
				}
			}
			gameData.Tension += tensionDelta;
			// With VIP auto on, reaching 90% of maximum starts a VIP chance, which switches auto
			// release on instead of going on to the overload check.
			if (BattleUI.Instance().reelControl.GetVipAuto() && gameData.Tension >= player.Tension * 0.9)
			{
				vipChance = true;
				BattleUI.Instance().reelControl.SetAutoRelease(true);
				SetTheHookMgr.Instance().VipBrokenHook();
			}
			else if (gameData.Tension > player.Tension)
			{


				// Before the base tutorial ends, overload is pushed back by 1 and talk 10 starts
				// instead of risking a failure.
				if (!HelpMgr.Instance().IsEndBaseTutorial())
				{
					gameData.Tension -= 1f;
					HelpMgr.Instance().StartTalk(10);
				}
				else
				{
					long nowTime = GotchaUI.UtcNowMilliseconds;
					if (maxTension_stTime == 0L)
					{
						maxTension_stTime = nowTime;
					}
					long elapsed = nowTime - maxTension_stTime;
					maxTensionCnt++;
					// After staying over maximum for more than 100 ms, item 408 is used if enabled
					// and autoReelCount is under 3, starting a reel chance. Otherwise the battle
					// fails with cause 2. When the last item is used, UseReelItem is turned off.
					if (elapsed > 100)
					{
						if (player.UseReelItem && autoReelCount < 3)
						{
							reelChance = true;
							reelChanceFrame = 0;
							reelChanceFrameTime = 0f;
							player.RemoveItemFromID(408, 1);
							reelChanceCnt--;
							autoReelCount = 0;
							BattleUI.Instance().ShowReelIcon(true);
							if (reelChanceCnt <= 0)
							{
								player.UseReelItem = false;
							}
							RF2UI_Control.instance().facebook_json.BattleLogUseItem408();
						}
						else
						{
							RF2UI_Control.instance().popup_control.m_iPopupState_Battle = 2;
							RF2UI_Control.instance().facebook_json.BattleLogFailCause(2);
							StateManager.Instance().ChangeState(eState.state_Failed);
							Debug.Log("Failed");
						}
					}
				}
			}
			else
			{
				// Any call at or under maximum restarts the overload timer.
				maxTension_stTime = 0L;
				maxTensionCnt = 0;
			}
		}
		else if (state == 2)
		{
			// Turning adds str times turns. Level 0 fish, or any fish before the base tutorial
			// ends, get 80% of that, and level 1 fish get 90%. With no turning, the holding rate
			// is used instead. Guarding doubles the result.
			float tensionDelta = (float)gameData.fishData.str * cnt;
			if ((int)gameData.fishData.level == 0 || !HelpMgr.Instance().IsEndBaseTutorial())
			{
				tensionDelta *= 0.8f;
			}
			else if ((int)gameData.fishData.level == 1)
			{
				tensionDelta *= 0.9f;
			}
			if (tensionDelta == 0f)
			{
				tensionDelta = 1f / 24f * (float)gameData.fishData.str * 0.5f;
			}
			if (guardEnable)
			{
				tensionDelta *= 2f;
			}
			gameData.Tension += tensionDelta;
			if (BattleUI.Instance().reelControl.GetVipAuto() && gameData.Tension >= player.Tension * 0.9)
			{
				vipChance = true;
				BattleUI.Instance().reelControl.SetAutoRelease(true);
				SetTheHookMgr.Instance().VipBrokenHook();
			}
			else if (gameData.Tension > player.Tension)
			{


				if (!HelpMgr.Instance().IsEndBaseTutorial())
				{
					gameData.Tension -= 1f;
					HelpMgr.Instance().StartTalk(10);
				}
				else
				{
					long nowTime = GotchaUI.UtcNowMilliseconds;
					if (maxTension_stTime == 0L)
					{
						maxTension_stTime = nowTime;
					}
					long elapsed = nowTime - maxTension_stTime;
					maxTensionCnt++;
					if (elapsed > 100)
					{
						if (player.UseReelItem && autoReelCount < 3)
						{
							reelChance = true;
							reelChanceFrame = 0;
							reelChanceFrameTime = 0f;
							player.RemoveItemFromID(408, 1);
							reelChanceCnt--;
							autoReelCount = 0;
							BattleUI.Instance().ShowReelIcon(true);
							if (reelChanceCnt <= 0)
							{
								player.UseReelItem = false;
							}
							RF2UI_Control.instance().facebook_json.BattleLogUseItem408();
						}
						else
						{
							RF2UI_Control.instance().popup_control.m_iPopupState_Battle = 2;
							RF2UI_Control.instance().facebook_json.BattleLogFailCause(2);
							StateManager.Instance().ChangeState(eState.state_Failed);
							Debug.Log("Failed");
						}
					}
				}
			}
			else
			{
				maxTension_stTime = 0L;
				maxTensionCnt = 0;
			}
			// A turn of at least 0.015 per call (5.4 degrees) is passed to the gauge as fast
			// reeling.
			if (cnt >= 0.015f)


			{
				fastReel = true;
			}
		}
		else
		{


			// When released, tension drops each call by a random fraction of the player's maximum
			// between reduceTensonStart and reduceTensonEnd. This is 10% more during a VIP chance,
			// and it never goes below 0.
			float tensionDelta = player.Tension * (gameData.reduceTensonStart + UnityEngine.Random.value *
					(gameData.reduceTensonEnd - gameData.reduceTensonStart));
			if (vipChance)
			{
				tensionDelta *= 1.1f;
			}
			gameData.Tension -= tensionDelta;
			if (gameData.Tension <= 0f)
			{
				gameData.Tension = 0f;
			}
		}
		// Tension as a fraction of the player's maximum, for example 45 of 60 gives 0.75.
		float percentage = gameData.Tension / player.Tension;
		RF2UI_Control.instance().SetTensionValue(percentage, fastReel);
		SetTheHookMgr.Instance().checkTention(percentage);
	}

	private void CheckFishHP(float cnt, int state)
	{
		GameData gameData = GameData.Instance();
		Player player = Player.Instance();
		FishData fishData = FishManager.Instance().FishData;
		float hpDelta = 0f;
		if (state == 1)
		{
			if (ExtRandom<float>.Chance(1, 1000))
			{
				// Multiplying by 0 keeps hpDelta at zero, so holding leaves HP unchanged.
				hpDelta = 0f * (float)gameData.fishData.recover;
			}
			FishData targetFish = gameData.fishData;
			targetFish.hp = (ObscuredFloat)((float)targetFish.hp + hpDelta);
		}
		else if (state == 2)
		{
			float ccStr = GetCCStr(gameData);
			// Damage is Power × turns × ratio, with a 1 in 1000 chance of reducing it by recover.
			// Example: Power 100, 0.5 turns and ratio 1 give 50, and level 3 scales that by 4/7 to
			// about 28.6. Levels outside 0 to 6 take full damage.
			hpDelta = (float)player.Power * cnt * ccStr;
			if (ExtRandom<float>.Chance(1, 1000))
			{
				hpDelta -= (float)gameData.fishData.recover;
			}
			float hpDamage = hpDelta;
			int level = (int)gameData.fishData.level;
			if (level == 0)
			{
				hpDamage = hpDelta * 2f / 3f;
			}
			else if (level == 1 || level == 2)
			{
				hpDamage = hpDelta * 3f / 5f;
			}
			else if (level == 3)
			{
				hpDamage = hpDelta * 4f / 7f;
			}
			else if (level == 4)
			{
				hpDamage = hpDelta * 5f / 9f;
			}
			else if (level == 5 || level == 6)
			{
				hpDamage = hpDelta * 7f / 13f;
			}
			FishData targetFish = gameData.fishData;
			targetFish.hp = (ObscuredFloat)((float)targetFish.hp - hpDamage);
		}
		else
		{
			hpDelta = 0f * (float)gameData.fishData.recover;
			FishData targetFish = gameData.fishData;
			targetFish.hp = (ObscuredFloat)((float)targetFish.hp + hpDelta);
		}
		// HP is kept within 0 to fullHp after every change.
		if ((float)gameData.fishData.hp < 0f)
		{
			gameData.fishData.hp = 0f;
		}
		else if ((float)gameData.fishData.hp > (float)gameData.fishData.fullHp)
		{
			gameData.fishData.hp = gameData.fishData.fullHp;
		}
	}

	/// <summary>
	/// Derives the live fish str, speed and recover from the base stats in FishManager's FishData,
	/// using HP lost and the fish state value. It also sets the blue/red state display and
	/// vibration.
	/// </summary>
	private void SetFishStatus()
	{
		GameData gameData = GameData.Instance();
		FishData fishData = FishManager.Instance().FishData;
		FishStateManager fishStateManager = FishStateManager.Instance();
		// HP lost is counted against FishManager's FishData hp, and higher levels count less of
		// it. For example, base 100 and current 40 at level 3 gives 60 × 0.7 = 42, so the ratio is
		// 1 − 0.42 = 0.58. The ratio never falls below 0.3.
		float hpLost = (float)fishData.hp - (float)gameData.fishData.hp;
		int level = (int)gameData.fishData.level;
		if (level == 6)
		{
			hpLost *= 0.5f;
		}
		else if (level == 5)
		{
			hpLost *= 0.55f;
		}
		else if (level == 4)
		{
			hpLost *= 0.6f;
		}
		else if (level == 3)
		{
			hpLost *= 0.7f;
		}
		else if (level == 2)
		{
			hpLost *= 0.8f;
		}
		else if (level == 1)
		{
			hpLost *= 0.9f;
		}
		float hpRatio = 1f - hpLost / (float)fishData.hp;
		if (hpRatio < 0.3f)
		{
			hpRatio = 0.3f;
		}
		gameData.fishData.str = (ObscuredFloat)((float)fishData.str * hpRatio);
		gameData.fishData.speed = (ObscuredFloat)((float)fishData.speed * hpRatio);
		// Both factors grow with the state value squared. At 50, strFactor is 2.5 − 0.05 + 1 =
		// 3.45 and speedFactor is 1.25 − 0.025 + 1 = 2.225. At 0 or 1 both are 1.
		float strFactor =
			(float)(0.001 * (double)fishStateManager.StateValue * (double)fishStateManager.StateValue -
					0.001 * (double)fishStateManager.StateValue + 1.0);
		float speedFactor =
			(float)(0.0005 * (double)fishStateManager.StateValue * (double)fishStateManager.StateValue -
					0.0005 * (double)fishStateManager.StateValue + 1.0);
		// Power mode zeroes both factors, so str, recover and speed all become 0 while it lasts.
		if (powerMode)
		{
			strFactor = 0f;
			speedFactor = 0f;
		}
		gameData.fishData.str = (ObscuredFloat)((float)fishData.str * hpRatio * strFactor * gameData.statusSTR);
		gameData.fishData.recover = (ObscuredFloat)(speedFactor * gameData.statusREG);
		gameData.fishData.speed = (ObscuredFloat)((float)fishData.speed * hpRatio * speedFactor * gameData.statusHP);
		// Fish with id 900 or above ignore the formula: their str is 5% of the player's Power, or
		// 0 in power mode.
		if ((int)gameData.fishData.id >= 900)
		{
			if (powerMode)
			{
				gameData.fishData.str = (ObscuredFloat)0f;
			}
			else
			{
				gameData.fishData.str = (ObscuredFloat)((float)Player.Instance().Power * 0.05f);
			}
		}
		if (fishStateManager.StateValue > 70f)
		{
			RF2UI_Control.instance().SetFishStateBlueRed(2);
			// Vibration fires once per entry into the state above 70, and only when no sound is
			// playing and vibration is set to 1. Dropping to 70 or below re-arms it.
			if (!SoundManager.Instance().IsPlaySnd() && SettingData.Instance().vibration == 1 && !vibrate)
			{
				Handheld.Vibrate();
				vibrate = true;
			}
		}
		else if (fishStateManager.StateValue > 40f)
		{
			RF2UI_Control.instance().SetFishStateBlueRed(1);
			vibrate = false;
		}
		else
		{
			RF2UI_Control.instance().SetFishStateBlueRed(0);
			vibrate = false;
		}
	}


	/// <summary>
	/// Same steps as CheckDistance, except the HP multiplier divides by FishManager's FishData hp
	/// rather than fullHp.
	/// </summary>
	private void CheckDistance_bak(float cnt, int state)
	{
		GameData gameData = GameData.Instance();
		LureData lureData = LureManager.Instance().lureData;
		MapSetting mapSetting = MapManager.Instance().mapSetting;
		SetFishStatus();
		if (vipChance)
		{
			state = 0;
		}
		if (cnt <= 0f)
		{
			state = 0;
		}
		if (state > 0)
		{
			float reelAmount = cnt * mapSetting.gearRatio;
			float reelPlus = RF2UI_Control.instance().GetReelPlus(4);
			float distanceDelta = reelAmount * GetCCStr(gameData);
			distanceDelta *= 2f - (float)gameData.fishData.hp / (float)FishManager.Instance().FishData.hp;
			distanceDelta *= 1f + (float)lureData.reelPerfPlus + reelPlus;
			if (!BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("Reel_Panel")
				.gameObject.GetComponent<VFX_ReelFlickAction>()._isFlickVignette)
			{
				if (RF2UI_Control.instance().TensionGague_grp.Tension_gauge.fillAmount < 0.4f)
				{
					distanceDelta /= 2f;
				}
			}
			if (gameData.Distance < MapManager.Instance().mapSetting.lineSnapDistance / 10f)
			{
				distanceDelta *= 3f;
			}
			gameData.Distance -= distanceDelta;
		}
		else
		{
			float distanceDelta = (float)gameData.fishData.speed * 0.02f * GetCCStrRelease(gameData);
			if (guardEnable)
			{
				distanceDelta *= 2f;
			}
			if (Player.Instance().PowerUpDistanceKeepTime > 0f)
			{
				distanceDelta = 0f;
				Player.Instance().PowerUpDistanceKeepTime -= Time.deltaTime;
			}
			if (reelChance)
			{
				distanceDelta *= 0.3f;
			}
			else
			{
				if (HelpMgr.Instance().IsTalkInBattle())
				{
					distanceDelta = 0f;
				}
				gameData.Distance += distanceDelta;
				if (HelpMgr.Instance().CheckPlayingTalk(4) || HelpMgr.Instance().CheckPlayingTalk(5))
				{
					if (gameData.Distance > MapManager.Instance().mapSetting.lineSnapDistance)
					{
						gameData.Distance = MapManager.Instance().mapSetting.lineSnapDistance;
					}
				}
			}
		}
		FishStateManager fishStateManager = FishStateManager.Instance();
		if (dirChangeCnt == 0)
		{
			if (LureManager.Instance().lureCon.LureCollision)
			{
				fishDir = ((fishDir == 1) ? 2 : 1);
				LureManager.Instance().lureCon.LureCollision = false;
			}
			else
			{
				fishDir = 1 + Mathf.RoundToInt(UnityEngine.Random.value * 100f) % 2;
			}
			dirChangeCnt = 15 + (int)(UnityEngine.Random.value * 30f);
		}
		else
		{
			dirChangeCnt--;
		}
		float lureMove;
		if (fishStateManager.StateValue > 80f)
		{
			lureMove = 0.02f;
		}
		else if (fishStateManager.StateValue > 60f)
		{
			lureMove = 0.015f;
		}
		else if (fishStateManager.StateValue > 30f)
		{
			lureMove = 0.01f;
		}
		else
		{
			lureMove = 0f;
		}
		lureMove *= 1.5f;
		LureManager.Instance().lureCon.SetLurePosition(fishDir, lureMove);
		if (gameData.Distance <= 0f)
		{
			gameData.Distance = 0f;
			gameData.Tension = 0f;
		}
		RF2UI_Control.instance().SetLineFeet((int)GameData.Instance().Distance);
	}

	/// <summary>
	/// Restarts the guard cycle at state 0 with a new random wait and combo count. Fish with id 900
	/// or above get 99 instead, so their cycle stays idle.
	/// </summary>
	public void ResetCrazy()
	{
		guardEnable = false;
		guardTimer = 0f;
		guardState = 0;
		RF2UI_Control.instance().SetTensionBarGuard(guardState);
		GameData gameData = GameData.Instance();
		if ((int)gameData.fishData.id >= 900)
		{
			guardState = 99;
		}
		else
		{
			int level = (int)gameData.fishData.level;
			crazyComboCount = 1;
			if (level <= 1)
			{
				// Range with int bounds excludes the upper bound. Level 1 and below wait 3.0 to
				// 5.0 s in 0.2 steps, level 2 waits 3.0 to 4.0, level 3 waits 2.0 to 4.0, and
				// higher levels wait 2.0 to 3.0.
				crazyCheckTime = 3f + (float)UnityEngine.Random.Range(0, 11) * 0.2f;
			}
			else if (level == 2)
			{
				crazyCheckTime = 3f + (float)UnityEngine.Random.Range(0, 6) * 0.2f;
			}
			else if (level == 3)
			{
				crazyCheckTime = 2f + (float)UnityEngine.Random.Range(0, 11) * 0.2f;
			}
			else if (level > 3)
			{
				crazyCheckTime = 2f + (float)UnityEngine.Random.Range(0, 6) * 0.2f;
				// Combo chances: level 4 has a 50% chance of 2; level 5 has a 60% chance of 2.
				// Level 6 and above get 3 with 20%, 2 with 50%, and stay at 1 otherwise.
				int roll = UnityEngine.Random.Range(0, 100);
				if (level == 4)
				{
					if (roll < 50)
					{
						crazyComboCount = 2;
					}
				}
				else if (level == 5)
				{
					if (roll < 60)
					{
						crazyComboCount = 2;
					}
				}
				else if (roll < 20)
				{
					crazyComboCount = 3;
				}
				else if (roll < 70)
				{
					crazyComboCount = 2;
				}
			}
		}
		RF2UI_Control.instance().Root_Battle_Pause_Btn.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Steps the guard cycle one call at a time: wait in state 0, read the crazy indicator in state
	/// 1, and count down the guard in state 2. An active flick vignette cancels any cycle in
	/// progress.
	/// </summary>
	private void CheckGuard()
	{
		if (BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("Reel_Panel")
			.gameObject.GetComponent<VFX_ReelFlickAction>()._isFlickVignette)
		{
			if (guardState > 0)
			{
				ResetCrazy();
			}
		}
		else
		{
			// No guard cycle runs until the base tutorial ends.
			if (!HelpMgr.Instance().IsEndBaseTutorial())
			{
				return;
			}
			if (guardState == 0)
			{
				guardTimer += Time.deltaTime;
				if (guardTimer >= crazyCheckTime)
				{
					// The pause button's collider stays disabled while the crazy indicator runs,
					// and it is re-enabled when the fish guards or the cycle resets.
					RF2UI_Control.instance().Root_Battle_Pause_Btn.GetComponent<Collider>().enabled = false;
					guardState = 1;
					RF2UI_Control.instance().SetTensionBarGuard(guardState);
					guardTimer = 0f;
				}
			}
			else if (guardState == 1)
			{
				int state = RF2UI_Control.instance().TensionGague_grp.crazyIndicator.GetState();
				if (state == 2)

				{
					// Without VIP auto, a guard heals 20% of FishManager's FishData hp, capped at
					// that value. The guard then lasts a random 2 to 3.5 s, doubling line pull-out
					// and turning tension.
					if (!BattleUI.Instance().reelControl.GetVipAuto())
					{
						float fullHp = (float)FishManager.Instance().FishData.hp;
						float recoverHp = fullHp * 0.2f;
						GameData gameData = GameData.Instance();
						FishData targetFish = gameData.fishData;
						targetFish.hp = (ObscuredFloat)((float)targetFish.hp + recoverHp);
						if ((float)gameData.fishData.hp >= fullHp)
						{
							gameData.fishData.hp = fullHp;
						}
					}
					guardTimer = UnityEngine.Random.Range(2f, 3.5f);
					SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.FishGuard);
					guardEnable = true;
					guardState = 2;
					RF2UI_Control.instance().SetTensionBarGuard(guardState);
					RF2UI_Control.instance().Root_Battle_Pause_Btn.GetComponent<Collider>().enabled = true;
					HelpMgr.Instance().StartTalk(15);
				}
				else if (state == 1)

				{
					// Each indicator result of 1 uses up one combo. While some remain, state 1
					// restarts for another round.
					crazyComboCount--;
					if (crazyComboCount <= 0)
					{
						ResetCrazy();
					}
					else

					{
						guardState = 1;
						RF2UI_Control.instance().SetTensionBarGuard(guardState);
						guardTimer = 0f;
					}
				}
			}
			else if (guardState == 2)

			{
				guardTimer -= Time.deltaTime;
				if (guardTimer <= 0f)
				{
					ResetCrazy();
				}
			}
		}
	}

	/// <summary>
	/// Enters power mode on the first call that sees the flick vignette active. Later calls leave
	/// power mode once FlickActionEnable goes false, or otherwise show ActionValue on the gauge,
	/// for example 75 as 0.75. Nothing happens while the vignette is off.
	/// </summary>
	private void CheckSetTheHookAction()
	{
		FlickAction flickActionUI = BattleUI.Instance().flickActionUI;
		FlickActionManager flickActionManager = FlickActionManager.Instance();
		if (BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("Reel_Panel")
			.gameObject.GetComponent<VFX_ReelFlickAction>()._isFlickVignette)
		{
			if (!powerMode)
			{
				flickEnable = true;
				powerMode = true;
				BattleUI.Instance().reelControl.ReelChangeColor(1);
				flickActionUI.prf_ficksuccess.gameObject.SetActive(true);
				flickActionUI.prf_ficksuccess.SetFlickSucceEnable();
				RF2UI_Control.instance().mDailyMissionEvent.CheckDailyMission(4);
				BattleUI.Instance().PlaySetTheHookExplosion();
				if (HelpMgr.Instance().CheckPlayingTalk(14))
				{
					HelpMgr.Instance().NextTalk();
				}
				// Leaving power mode happens only in the later branch while the vignette is still
				// active.
				SetTheHookMgr.Instance().ResetHook();
			}
			else if (!flickActionManager.FlickActionEnable)
			{
				RF2UI_Control.instance().ShowOFF_FlickAction();
				flickActionUI.EndFlickAnim();
				flickActionUI.EndFlickGuage();
				flickEnable = false;
				powerMode = false;
				BattleUI.Instance().reelControl.ReelChangeColor(0);
				RF2UI_Control.instance().RestoreSetTheHook();
			}
			else

			{
				flickActionUI.SetFlickGaugeValue(flickActionManager.ActionValue * 0.01f);
			}
		}
	}
}
