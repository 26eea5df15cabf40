/*
 * Drives the battle screen. After a short start delay it registers with TouchManager, then each
 * unpaused frame pulses the reel icon alpha, enables touch handling, and shows or hides the swipe
 * prefab according to game state and UI availability. Other components reach it through the cached
 * Instance() to pause and resume input, swap the scene out for the gacha screen, show battle
 * messages, play or fade music, and run the VIP auto-reel toggle, whose choice is stored back in
 * the membership group.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class BattleUI : MonoBehaviour, TouchObject
{
	public ReelControl reelControl;

	public FlickAction flickActionUI;

	public GameObject mainUI;

	public GameObject CameraPivot;

	public GameObject Swpie_prf;

	public GameObject iTween_TXT_FishOn;

	public GameObject iTween_TXT_LineSnapped;

	public GameObject goWarningBoss;

	public AudioSource BGM_Battle;

	public AudioSource BGM_Result;

	public AudioSource EFFECT_Explosion;

	public GameObject iTween_TXT_Bonus;

	public GameObject iTween_TXT_PermonBonus;

	public QuestPreView Quest_window_grp;

	public EquipmentWindow EquipmentWindow_grp;

	public GameObject View_Grp;

	public GameObject BattleSceneCollder;

	public GameObject[] Vip_Auto;

	public InfoEnergyBar EnergyBarInfo;

	public GameObject Fever_indicator;

	public GameObject BlockCrazy_indicator;

	public GameObject Touch_indicator;

	public GameObject BlockPanel;

	private bool bQuickItemOpen = true;

	private bool bBackClick = true;

	private bool newQuest;

	private float startTimer;

	private bool exMissionSelect;

	private bool pause;

	private bool battleStart;

	private float reelIconAlpha;

	private bool reelChance;

	private bool reelIconAniUp;

	private float vel;

	private float asRatio;

	private Vector3 pos;

	private Vector3 scale;

	private float fPopTime;

	private float fTime;

	private bool bCanTouch;

	private bool VipAutoDefaultOn;

	public RivalBattleUI rivalBattleUI;

	public GameObject castSpot;

	public int castBonusType;

	private VFX_CastingSpotMgr spotMgr;

	private static Dictionary<string, int> ug;

	private static BattleUI inst = null;

	private bool battleCheck = true;

	/// <summary>
	/// Caches the first BattleUI found in the scene; if none exists it returns null and searches
	/// again on the next call.
	/// </summary>
	public static BattleUI Instance()
	{
		if (BattleUI.inst == null)
		{
			BattleUI.inst = (UnityEngine.Object.FindObjectOfType(typeof(BattleUI)) as BattleUI);
		}
		return BattleUI.inst;
	}

	public bool BattleCheck
	{
		get
		{
			return this.battleCheck;
		}
		set
		{
			this.battleCheck = value;
		}
	}

	public bool JustSellFish { get; set; }

	public bool BackClick
	{
		get
		{
			return this.bBackClick;
		}
		set
		{
			this.bBackClick = value;
		}
	}

	public bool NewQuest
	{
		get
		{
			return this.newQuest;
		}
	}

	/// <summary>
	/// True only after the start delay has elapsed and while neither a new quest nor an extra
	/// mission selection is pending.
	/// </summary>
	public bool IsBattleStart
	{
		get
		{
			return this.battleStart && !this.newQuest && !this.exMissionSelect;
		}
	}

	public bool QuickItemOpen
	{
		get
		{
			return this.bQuickItemOpen;
		}
	}

	private void Start()
	{
		this.bCanTouch = false;
		// Models other than 3 on generation 3 shift the main UI up 90 world units, while model 2
		// may scale it by the aspect ratio.
		if (GlobalData.Instance().DeviceModel != 3 && GlobalData.Instance().Generation == 3)
		{
			Vector3 position = this.mainUI.transform.position;
			position.y += 90f;
			this.mainUI.transform.position = position;
		}
		else if (GlobalData.Instance().DeviceModel == 2)
		{
			this.asRatio = GlobalData.Instance().AsRatio;
			// Example: an aspect ratio of 1.1 with the exception flag set scales x and y by 1.1; a
			// ratio of 1.15 or more leaves the scale alone and resets asRatio to 1.
			if (this.asRatio < 1.15f && GlobalData.Instance().Excetion)
			{
				this.scale = this.mainUI.transform.localScale;
				this.scale.x *= this.asRatio;
				this.scale.y *= this.asRatio;
				this.mainUI.transform.localScale = this.scale;
			}
			else
			{
				this.asRatio = 1f;
			}
		}
		this.reelControl.ReelEnable(false, true);
		this.battleStart = false;
	}

	private void Update()
	{
		// Touch registration waits 0.3 seconds; until then Update returns early and bCanTouch
		// stays false, so the touch callbacks do nothing.
		if (!this.battleStart)
		{
			this.startTimer += Time.deltaTime;
			if (this.startTimer > 0.3f)
			{
				this.battleStart = true;
				this.BattleStart();
			}
			return;
		}
		if (this.pause)
		{
			return;
		}
		// No alpha pulse, touch or camera check runs while a gacha screen exists.
		if (GotchaUI.Instance != null)
		{
			return;
		}
		if (this.reelChance)
		{
			// Ping-pongs reelIconAlpha: SmoothDamp eases toward 1 and then toward 0, switching at
			// 0.99 and 0.01 and zeroing the velocity so each leg starts from rest.
			if (this.reelIconAniUp)
			{
				this.reelIconAlpha = Mathf.SmoothDamp(this.reelIconAlpha, 1f, ref this.vel, 0.2f);
				if (this.reelIconAlpha > 0.99f)
				{
					this.reelIconAniUp = false;
					this.vel = 0f;
				}
			}
			else
			{
				this.reelIconAlpha = Mathf.SmoothDamp(this.reelIconAlpha, 0f, ref this.vel, 0.2f);
				if (this.reelIconAlpha < 0.01f)
				{
					this.reelIconAniUp = true;
					this.vel = 0f;
				}
			}
		}
		this.bCanTouch = true;
		this.CheckPivotCamera();
	}

	/// <summary>
	/// The swipe prefab is shown only in the idle state when touch events are allowed and settings
	/// are closed; in a rival battle it first starts the round animation and appears only after
	/// that round animation has ended.
	/// </summary>
	private void CheckPivotCamera()
	{
		if (StateManager.Instance().gameState != eState.state_Idle)
		{
			if (this.Swpie_prf.activeSelf)
			{
				this.Swpie_prf.SetActive(false);
			}
		}
		else if (!RF2UI_Control.instance().IsEnableEzguiTouchEvent() || RF2UI_Control.instance().IsSetting)
		{
			if (this.Swpie_prf.activeSelf)
			{
				this.Swpie_prf.SetActive(false);
			}
		}
		else if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
		{
			if (!this.rivalBattleUI.bBattleAniPlay)
			{
				this.rivalBattleUI.StartRound();
			}
			else if (this.rivalBattleUI.bRoundAniEnd && !this.Swpie_prf.activeSelf)
			{
				this.Swpie_prf.SetActive(true);
			}
		}
		else if (!this.Swpie_prf.activeSelf)
		{
			this.Swpie_prf.SetActive(true);
		}
	}

	private void BattleStart()
	{
		TouchManager.AddObject(this, "BattleUI-Start");
	}

	public void BackToHarbo()
	{
		RF2UI_Control.instance().popup_control.ShowSellFish(0);
	}

	public void GoToBucksShop()
	{
		// Unregisters from touch input before the shop is entered.
		TouchManager.DeleteObject(this, "BattleUI-GoToBucksShop");
		GameMain.Instance().EnterBucksShop = true;
	}

	public void ShowUIReel(bool bShow)
	{
		this.reelControl.ReelEnable(bShow, true);
	}

	public void ShowCastPanel(bool bShow)
	{
		RF2UI_Control.instance().ShowMeterFt(bShow);
	}

	public void ShowReelIcon(bool bShow)
	{
		this.reelChance = false;
	}

	public void TouchBegin(Touch touch)
	{
		if (!this.bCanTouch)
		{
			return;
		}
	}

	public void TouchMoved(Touch touch)
	{
		if (!this.bCanTouch)
		{
			return;
		}
		// A moved touch is handled the same way as an ended touch.
		this.TouchEnded(touch);
	}

	public void TouchEnded(Touch touch)
	{
		if (!this.bCanTouch)
		{
			return;
		}
	}

	/// <summary>
	/// Pause and Resume pair TouchManager removal and re-registration with the reel's enabled
	/// state; isHelp decides the second argument passed when disabling the reel.
	/// </summary>
	public void Pause(bool isHelp)
	{
		this.pause = true;
		this.reelControl.ReelEnable(false, !isHelp);
		TouchManager.DeleteObject(this, "BattleUI-Pause");
		SoundManager.Instance().StopSnd();
	}

	/// <summary>
	/// Opening the gacha pauses Update and hides the camera, windows, buff icons, swipe prefab and
	/// scene collider; CloseGotcha undoes this except for the swipe prefab, which CheckPivotCamera
	/// restores on later frames.
	/// </summary>
	public void OpenGotcha()
	{
		this.pause = true;
		this.setOffBattleScene();
		this.Swpie_prf.SetActive(false);
		this.BattleSceneCollder.SetActive(false);
	}

	public void CloseGotcha()
	{
		this.pause = false;
		this.setOnBattleScene();
		this.BattleSceneCollder.SetActive(true);
	}

	public void Resume(bool isHelp)
	{
		this.pause = false;
		this.reelControl.ReelEnable(true, true);
		TouchManager.AddObject(this, "BattleUI-Resume");
	}

	public void ResumeIdle()
	{
		this.pause = false;
		TouchManager.AddObject(this, "BattleUI-Resume");
	}

	public void BattleUI_BackBTN()
	{
		GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
	}

	/// <summary>
	/// The failed state ignores the button. In battle, pausing is allowed only while the distance
	/// is more than one unit below the snap distance: with a snap distance of 50, a distance of 48
	/// pauses and 49.5 does not.
	/// </summary>
	public void BattleUI_PauseBTN()
	{
		if (StateManager.Instance().gameState == eState.state_Failed)
		{
			return;
		}
		if (StateManager.Instance().gameState == eState.state_Battle)
		{
			if (GameData.Instance().Distance < MapManager.Instance().mapSetting.lineSnapDistance - 1f)
			{
				RF2UI_Control.instance().popup_control.pause_show_state = 0;
				StateManager.Instance().SavedChangeState(eState.state_Pause);
			}
		}
		else
		{
			RF2UI_Control.instance().popup_control.pause_show_state = 0;
			StateManager.Instance().SavedChangeState(eState.state_Pause);
		}
	}

	public void BattleUI_showOFF_Setting()
	{
		base.transform.localPosition = Vector3.zero;
		TouchManager.AddObject(this, "BattleUI-Setting->BattleUI");
	}

	/// <summary>
	/// Kinds 0 and 1 do nothing; 2 toggles the fish-on text and 3 the line-snapped text.
	/// </summary>
	public void SetMsgManager(int kind, bool bShow)
	{
		switch (kind)
		{
		case 0:
			break;
		case 1:
			break;
		case 2:
			this.iTween_TXT_FishOn.SetActive(bShow);
			if (!bShow)
			{
				this.goWarningBoss.SetActive(bShow);
			}
			else
			{
				GameData instance = GameData.Instance();
				// Fish ids from 700 through 899 also raise the boss warning; hiding the fish-on
				// text always hides the warning.
				if (instance.fishData.id >= 700 && instance.fishData.id < 900)
				{
					this.goWarningBoss.SetActive(true);
				}
			}
			break;
		case 3:
			this.iTween_TXT_LineSnapped.SetActive(bShow);
			break;
		}
	}

	public void PlaySetTheHookExplosion()
	{
		this.EFFECT_Explosion.volume = SettingData.Instance().soundVolume;
		this.EFFECT_Explosion.Play();
	}

	/// <summary>
	/// mValue scales the music volume setting, applied only while battle music is already playing.
	/// </summary>
	public void PlaySoundBattleSetVolume(float mValue)
	{
		if (this.BGM_Battle.isPlaying)
		{
			this.BGM_Battle.volume = SettingData.Instance().musicVolume * mValue;
		}
	}

	public void PlaySoundBattle()
	{
		this.BGM_Battle.volume = SettingData.Instance().musicVolume;
		this.BGM_Battle.Play();
		this.BGM_Result.Stop();
	}

	public void PlaySoundResult()
	{
		this.BGM_Result.volume = SettingData.Instance().musicVolume;
		this.BGM_Result.Play();
	}

	public void StopBGMSoundAll()
	{
		if (this.BGM_Battle.isPlaying)
		{
			this.BGM_Battle.Stop();
		}
		if (this.BGM_Result.isPlaying)
		{
			this.BGM_Result.Stop();
		}
	}

	public void StopBGMBattle()
	{
		this.BGM_Battle.Stop();
	}

	public void setOffBattleScene()
	{
		this.CameraPivot.SetActive(false);
		MapManager.Instance().mapSetting.StopSound();
		this.Quest_window_grp.gameObject.SetActive(false);
		this.EquipmentWindow_grp.gameObject.SetActive(false);
		this.EnergyBarInfo.Show(false);
		RF2UI_Control.instance().BuffIconView_Grp[0].Show(false, false);
		RF2UI_Control.instance().BuffIconView_Grp[1].Show(false, false);
		RF2UI_Control.instance().BuffIconView_Grp[2].Show(false, false);
	}

	public void setOnBattleScene()
	{
		this.CameraPivot.SetActive(true);
		MapManager.Instance().mapSetting.PlaySound();
		// Quest, equipment and energy views come back only in the idle state and when battle UI is
		// not suppressed.
		if (StateManager.Instance().gameState == eState.state_Idle && !RF2UI_Control.instance().NoUIBattle)
		{
			this.Quest_window_grp.gameObject.SetActive(true);
			this.EquipmentWindow_grp.gameObject.SetActive(true);
			this.EnergyBarInfo.Show(true);
		}
		if (!this.View_Grp.activeSelf)
		{
			this.View_Grp.SetActive(true);
		}
		// Clears any motion the lure's rigidbody still holds when returning to the scene.
		LureManager.Instance().gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		LureManager.Instance().gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		RF2UI_Control.instance().SetBuffIcon(-1, true);
	}

	/// <summary>
	/// Pressing the scene hides the view group and quest window; OnRelease_BattleScene brings them
	/// back unless battle UI is suppressed.
	/// </summary>
	public void OnPress_BattleScene()
	{
		this.View_Grp.SetActive(false);
		this.Quest_window_grp.gameObject.SetActive(false);
	}

	public void OnRelease_BattleScene()
	{
		if (!RF2UI_Control.instance().NoUIBattle)
		{
			this.View_Grp.SetActive(true);
			this.Quest_window_grp.gameObject.SetActive(true);
		}
		else
		{
			this.View_Grp.SetActive(false);
			this.Quest_window_grp.gameObject.SetActive(false);
		}
	}

	public void ResetVipAuto()
	{
		this.Vip_Auto[0].SetActive(false);
		this.reelControl.VipAutoOnOff(false);
	}

	/// <summary>
	/// Vip_Auto[0] holds the toggle, [1] is shown when auto is off and [2] when it is on. The
	/// starting state comes from the membership group; non-VIP players or suppressed UI get the
	/// toggle hidden with auto off.
	/// </summary>
	public void SetVipAuto()
	{
		this.VipAutoDefaultOn = RF2UI_Control.instance().MemberShipGrp.SetAutoOn;
		if (Player.Instance().IsTotalVIP && !RF2UI_Control.instance().NoUIBattle)
		{
			this.Vip_Auto[0].SetActive(true);
			this.Vip_Auto[1].SetActive(!this.VipAutoDefaultOn);
			this.Vip_Auto[2].SetActive(this.VipAutoDefaultOn);
			this.reelControl.VipAutoOnOff(this.VipAutoDefaultOn);
		}
		else
		{
			this.Vip_Auto[0].SetActive(false);
			this.reelControl.VipAutoOnOff(false);
		}
	}

	/// <summary>
	/// The tapped object's name shows the current state: tapping 102_Auto_Off switches auto on and
	/// 102_Auto_On switches it off, while other names are ignored. Each change is written back to
	/// the membership group so SetVipAuto restores it.
	/// </summary>
	public void OnClickVipAuto(GameObject go)
	{
		string name;
		if ((name = go.name) != null)
		{
			if (!(name == "102_Auto_Off"))
			{
				if (name != "102_Auto_On")
				{
					return;
				}
				this.Vip_Auto[1].SetActive(true);
				this.Vip_Auto[2].SetActive(false);
				this.reelControl.VipAutoOnOff(false);
				RF2UI_Control.instance().MemberShipGrp.SetAutoOn = false;
				return;
			}
			this.Vip_Auto[1].SetActive(false);
			this.Vip_Auto[2].SetActive(true);
			this.reelControl.VipAutoOnOff(true);
			RF2UI_Control.instance().MemberShipGrp.SetAutoOn = true;
		}
	}

	public void FinishBossWarning()
	{
		this.goWarningBoss.SetActive(false);
	}
}
