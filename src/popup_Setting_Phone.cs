/*
 * Runs a settings popup. Class_Popup_Setting_Phone_Panel groups the panel's references, and
 * Setting_Phone_Panel fills text and values from SettingData and GlobalData on Awake, routes
 * button clicks by object name, and writes toggle and slider changes back. ChangeLang sets
 * localized labels and Init refreshes controls, versions and the language marker; a language
 * change runs both again. CheckBackKey closes an open sub-popup first, otherwise it saves,
 * destroys the popup and sets or cancels alarms from the stored notification flag.
 */
using UnityEngine;
using System;

/// <summary>
/// Serializable so Unity shows and saves these fields as one group in the Inspector.
/// </summary>
[Serializable]
public class Class_Popup_Setting_Phone_Panel
{
	public GameObject Root;											// 패널
	public TweenScale Tween_scale_panel;							// 패널 스케일 트윈
	public UISlider[] SoundControl;										// 사운드 컨트롤 조절 슬라이드바 
	public UIToggle vibrationToggle; 									// 진동 버튼, 리플레이 버튼..
	public UIToggle notiToggle;									// 푸쉬 알람 버튼
	public GameObject Go_Language_Label;								// 현재 출력되는 언어 종류 라벨
	public UISprite BaseWindow_prite;								// 기본 창
	public Transform[] Setting_UI_Grp;								// 패널 UI 그룹
	public GameObject FB_SignOut_On;
	public GameObject FB_SignOut_OFF;
	public GameObject loadingReel;
	public GameObject gameCenter_achievement_btn;
	public GameObject gameCenter_leaderboard_btn;
}

public class Setting_Phone_Panel : MonoBehaviour
{
	public Class_Popup_Setting_Phone_Panel Popup_Setting_Phone_Panel;   // 창 관련 데이터
	public UILabel[] UI_FontText;										// UI 폰트 관련 라벨 그룹
	public UISprite sprVib;
	public UILabel serverVer;
	public UILabel curVer;
	public GameObject updateBtn;
	public UILabel facebookLoginEventLabel;
	public UILabel facebookLoginLabel;
	public UILabel facebookLogoutLabel;
	public GameObject couponInputPopup;
	public UIInput couponInput;
	public UILabel nickNameLabel;
	public GameObject LangSelectPopup;
	public GameObject[] LangActive;
	public UILabel labLanguageTxt;
	public UILabel labLanguageName;
	public UILabel labLanguageTxt_Popup;
	
	[HideInInspector]
	public SETTING_PANEL_TYPE settingType;
	
	private void Awake()
	{
		// Sub-popups start hidden, and labels get their text before Init fills values.
		couponInputPopup.SetActive(false);
		LangSelectPopup.SetActive(false);
		
		ChangeLang();
		Init();
	}
	
	private void Start()
	{
		nickNameLabel.text = GameMain.Instance().NICKNAME;
		
	    // On iOS devices whose model string lacks "iPhone", the vibration sprite and toggle are
	    // hidden.
	    if( UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer 
		&& !UnityEngine.SystemInfo.deviceModel.Contains("iPhone") )
		{
			sprVib.gameObject.SetActive(false);
			Popup_Setting_Phone_Panel.vibrationToggle.gameObject.SetActive(false);
		}
		// The parent of label 17 is shown only when the server flag is non-zero.
		UI_FontText[17].parent.gameObject.SetActive(GlobalData.Instance().ServerFBStateAD != 0);
	}
	
	/// <summary>
	/// 일반 정수값을 소수점 버전 표시로 변경
	/// 1001 -> 10.0.1
	/// </summary>
	public static string VersionIntToString( int tver )
	{
        // Hundreds and above form the first part, tens the second, ones the third: 235 gives
        // "2.3.5", and 1234 gives 12, 34/10 = 3, 34%10 = 4, so "12.3.4".
        return tver /100 + "." + tver % 100 / 10 + "." + tver % 100 % 10;
    }
	
	private void Init()
	{
		// 팝업창이 안 켜 있다면~
		if(NGUITools.GetActive(Popup_Setting_Phone_Panel.Root) == false){
			// 다시 리셋시켜서 켜주는 코드
			Popup_Setting_Phone_Panel.Root.SetActive(true);
			// Only an inactive root is turned on with its scale tween replayed from the start; an
			// open panel isn't re-animated.
			Popup_Setting_Phone_Panel.Tween_scale_panel.ResetToBeginning();
			Popup_Setting_Phone_Panel.Tween_scale_panel.PlayForward();
		}
		
		#region SetData - 사운드 데이터 관련
		SettingData setting = SettingData.Instance();
		
		Popup_Setting_Phone_Panel.SoundControl[0].value = setting.musicVolume;
		Popup_Setting_Phone_Panel.SoundControl[1].value = setting.soundVolume;
		// Vibration is stored as 1 or 0; the notification flag counts as on (1) when never saved.
		Popup_Setting_Phone_Panel.vibrationToggle.value = setting.vibration == 1;
		Popup_Setting_Phone_Panel.notiToggle.value = PlayerPrefs.GetInt("ARSTATE", 1) == 1;
		#endregion SetData Sound
		
		// Any social type of 0 or more counts as signed in.
		if(GlobalData.Instance().login_SocialType > -1)
		{
			Popup_Setting_Phone_Panel.FB_SignOut_OFF.SetActive(false);
			Popup_Setting_Phone_Panel.FB_SignOut_On.SetActive(true);
		}
		else
		{
			Popup_Setting_Phone_Panel.FB_SignOut_On.SetActive(false);
			Popup_Setting_Phone_Panel.FB_SignOut_OFF.SetActive(true);
		}
		
		int sver = GlobalData.Instance().ServerVersion;
		serverVer.text = VersionIntToString(sver);
		int cver = RF2Facebook_Json.gamever;
		curVer.text = VersionIntToString(cver);
		
		// Build kinds 0 and 1 append a tag with a fixed number; other kinds show the plain
		// version.
		if(GlobalData.BuildServerKind==0)
			curVer.text += " (D" + 43 + ")";
		else if(GlobalData.BuildServerKind== 1)
			curVer.text += " (Q" + 43 + ")";
		// The update button shows only when the server version is strictly greater, compared as
		// raw ints.
		updateBtn.SetActive(sver > cver);
		
		// Only the entry at the current language index is active; an out-of-range language leaves
		// all of them off.
		for (int i = 0; i < LangActive.Length; i++)
		{
			if (i == GlobalData.AppLanguage)
				LangActive[i].SetActive(true);
			else
				LangActive[i].SetActive(false);
		}
	}
	
	public void ChangeLang()
	{
		for (int i = 0; i < UI_FontText.Length; i++)
		{
			// Entry i gets setting string i, except index 8, which takes a login string after the
			// loop; null entries are skipped, but index 8 must be set.
			if (UI_FontText[i] != null && i != 8)
				UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Setting(i);
		}
		UI_FontText[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(23);
		
		facebookLoginLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(21);
		facebookLogoutLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(22);
		
		couponInput.label.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Setting(21);
		
		labLanguageTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLangTxt(GlobalData.AppLanguage);
		labLanguageName.text = RF2UI_Control.instance().m_UI_SystemFont.GetLangName(GlobalData.AppLanguage);
		labLanguageTxt_Popup.text = RF2UI_Control.instance().m_UI_SystemFont.GetLangTxt(GlobalData.AppLanguage);
	}
	
	/// <summary>
	/// 돌아가는 버튼이 눌려졌을때의 상황에 대한 처리 [ Back 버튼 또는 Popup_Setting_Phone_Panel_X_btn 버튼]
	/// </summary>
	/// <returns><c>true</c> if this instance check back key; otherwise, <c>false</c>.</returns>
	public bool CheckBackKey()
	{
		// Each call closes at most one layer: the coupon popup, then the language popup, and only
		// with both closed does it save and destroy the panel; it returns true in every case.
		if (NGUITools.GetActive(couponInputPopup))
		{
			couponInputPopup.SetActive(false);
			return true;
		}
		
		if (NGUITools.GetActive(LangSelectPopup))
		{
			LangSelectPopup.SetActive(false);
			return true;
		}
		
		// 세팅창 정보 저장
		SettingData.Instance().SaveData();
		
		RF2UI_Control.instance().popup_control.DestoryPopup((int)POPUP_KIND.SETTING);
		
		// Flag 0 cancels the energy, tournament and gotcha alarms; any other value, including the
		// default 1, sets them again.
		int _iAR = PlayerPrefs.GetInt("ARSTATE", 1);
		if (_iAR == 0)
		{
			Support.cancelAlarm(0);
			RF2UI_Control.instance().CancelTournamentAlram();
			RF2UI_Control.instance().CancelGotchaAlram();
		}
		else
		{
			Player.Instance().SetEnergyAlarm();
			RF2UI_Control.instance().SetTournamentAlram();
			RF2UI_Control.instance().SetGotchaAlram();
		}
		
		return true;
	}
	
	private bool CheckCouponNumber()
	{
		// Only null or empty input is refused; whitespace-only input passes.
		if (string.IsNullOrEmpty(couponInput.value))
			return false;
		return true;
	}
	
	// 버튼 관련 이벤트 처리
	public void OnClick_Setting(GameObject go)
	{
		// Buttons are told apart by GameObject name, so renaming one in the scene stops its case
		// from matching; unknown names do nothing.
		switch(go.name){
		case "2_X_btn":
			CheckBackKey();
			break;
		
		case "FBLogoutBtn":
			// Social types 1, 2 and 3 each take their own sign-out path; other values do nothing.
			if(GlobalData.Instance().login_SocialType == 1) {
				RF2UI_Control.instance().popup_control.OnFacebookLogout();
			}
			else if(GlobalData.Instance().login_SocialType == 2){
				Support.GooglePlaySignOut();
			}
			else if(GlobalData.Instance().login_SocialType == 3){
				Support.LoginFacebookInGame();
			}
			break;
		
		case "FBLoginBtn":
			RF2UI_Control.instance().popup_control.ShowAccountMgrPopup();
			break;
		
		case "CouponBtn":
			couponInputPopup.SetActive(true);
			break;
		
		case "CouponXBtn":
			couponInputPopup.SetActive(false);
			break;
		
		case "CouponInputBtn":
			if (CheckCouponNumber())
			{
				MonoSingleton<Analytics.Adbrix>.Instance.CheckCoupon(couponInput.value);
			}
			break;
		
		case "AskBtn":
			Support.ShowNoticeLinkPage("https://game.nanoo.so/fishingrival/customer/inquiry_post");
			break;
		
		case "TermBtn":
			// Language 0 opens one terms page, every other language the second one.
			if(GlobalData.AppLanguage == 0)
				Support.ShowNoticeLinkPage("http://203.0.113.10/gb5/bbs/board.php?bo_table=rival_terms");
			else
				Support.ShowNoticeLinkPage("http://203.0.113.10/gb5/bbs/board.php?bo_table=rival_terms_en");
			break;
		
		case "CommunityBtn":
			RF2UI_Control.instance().GoCommunity();
			break;
		
		case "UpdateBtn":
			Application.OpenURL("market://details?id=com.norvemex.fishingrival");
			break;
		
		case "6_LanguageBtn":
			LangSelectPopup.SetActive(true);
			break;
		
		case "LangXBtn":
			LangSelectPopup.SetActive(false);
			break;
		
		// Language buttons pass indexes 0 to 9 in the order listed here.
		case "3_LangBtn_Kr":
            ChangeSelectLang(0);
			break;
		
		case "3_LangBtn_En":
            ChangeSelectLang(1);
			break;

		case "3_LangBtn_Cs":
            ChangeSelectLang(2);
			break;

		case "3_LangBtn_Ct":
            ChangeSelectLang(3);
			break;

		case "3_LangBtn_Ja":
            ChangeSelectLang(4);
			break;

		case "3_LangBtn_De":
            ChangeSelectLang(5);
			break;

		case "3_LangBtn_Fr":
            ChangeSelectLang(6);
			break;

		case "3_LangBtn_Es":
            ChangeSelectLang(7);
			break;

		case "3_LangBtn_Pt":
            ChangeSelectLang(8);
			break;

		case "3_LangBtn_Ru":
            ChangeSelectLang(9);
			break;

		}
	}
	
    private void ChangeSelectLang(int lang)
    {
		// Switches language, then reruns ChangeLang and Init so labels and the LangActive marker
		// follow the new choice.
		RF2UI_Control.instance().ChangeLanuage(lang);
		ChangeLang();
        Init();
    }
#region ---------- Change Language -----------
	
	/// <summary>
	/// 고객센터 이동 발신
	/// </summary>
	public static void SendAsk()
	{
		const string url = "https://game.nanoo.so/fishingrival/customer/";
		Support.ShowNoticeLinkPage( url );
	}
	#endregion
	
	#region ---------- Setting 관련 On Value Change -----------
	// 노티피케이션
	public void SettingOnValueChange_Notification()
	{
		// Stored as 1 or 0 under the key Init and CheckBackKey read; alarms change only when
		// CheckBackKey runs.
		PlayerPrefs.SetInt("ARSTATE", UIToggle.current.value?1:0);
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixPushEnable(UIToggle.current.value);
	}
	
	// 진동
	public void SettingOnValueChange_Vibration()
	{
		bool was = SettingData.Instance().vibration == 1;
		
		SettingData.Instance().vibration = UIToggle.current.value?1:0;
		
		// Vibrates once, only on a change from off to on.
		if(UIToggle.current.value&&UIToggle.current.value!=was) Handheld.Vibrate();
	}
	
	// 리플레이
	public void SettingOnValueChange_Replay()
	{
		SettingData.Instance().replay = UIToggle.current.value?1:0;
	}
	
	// BGM
	public void SettingOnValueChange_Music()
	{
		SettingData setting = SettingData.Instance();
		setting.musicVolume = UIProgressBar.current.value;
		
		// Every AudioSource in the scene is searched on each slider change; those whose clip name
		// contains "BGM" get the new volume and stopped ones are restarted, but clips containing
		// "BGM_2" only get the volume.
		AudioSource[] asList = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		int asListSize = asList.Length;
		
		for(int i = 0 ; i < asListSize ; i++)
		{
			if(asList[i].GetComponent<AudioSource>().clip != null && asList[i].clip.name.Contains("BGM"))
			{
				asList[i].volume = setting.musicVolume;
				
				if(asList[i].clip.name.Contains("BGM_2")) continue;
				
				if(!asList[i].isPlaying) asList[i].Play();
			}
		}
	}
	
	// SFX
	public void SettingOnValueChange_SFX()
	{
		SettingData setting = SettingData.Instance();
		setting.soundVolume = UIProgressBar.current.value;
		// Volume goes to SettingData, SoundManager and NGUI's sound volume; SaveData is called
		// later in CheckBackKey.
		SoundManager.Instance().SetVolume(setting.soundVolume);
		NGUITools.soundVolume = setting.soundVolume;
	}
	#endregion SettingOnValueChange
	
	public void SetLoginInOutBtn()
	{
		// Same sign-in test as Init, public so the buttons can be refreshed after the login state
		// changes.
		if(GlobalData.Instance().login_SocialType > -1) {
			Popup_Setting_Phone_Panel.FB_SignOut_OFF.SetActive(false);
			Popup_Setting_Phone_Panel.FB_SignOut_On.SetActive(true);
		}
		else {
			Popup_Setting_Phone_Panel.FB_SignOut_On.SetActive(false);
			Popup_Setting_Phone_Panel.FB_SignOut_OFF.SetActive(true);
		}
	}
}
