/*
 * Routes platform services through static calls that branch on Application.platform: iPhone goes
 * to the private underscore methods in the iOS region, Android goes to static methods of the Java
 * class named by androidClassName through jc or to Unity's Social API backed by Play Games, and
 * editors get fixed values. InitSupport must run before any Android branch, since it creates the
 * shared ins instance and binds jc. DisableNavUI caches the activity, window and decor view that
 * Run later uses. Play Games sign-in state lives on ins and is mirrored to PlayerPrefs, while
 * Facebook login goes through the FB SDK and a scene reload.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using Facebook.Unity;

public class Support
{
	/// <summary>
	/// Signature matching Run, so Run can be wrapped as the AndroidJavaRunnable that DisableNavUI
	/// posts.
	/// </summary>
	public delegate void RunPtr();
	
	private const int SYSTEM_UI_FLAG_HIDE_NAVIGATION = 2;
	private const int SYSTEM_UI_FLAG_LAYOUT_STABLE = 256;
	private const int SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION = 512;
	private const int SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN = 1024;
	private const int SYSTEM_UI_FLAG_IMMERSIVE = 2048;
	private const int SYSTEM_UI_FLAG_IMMERSIVE_STICKY = 4096;
	private const int SYSTEM_UI_FLAG_FULLSCREEN = 4;

	/// <summary>
	/// Set only by InitSupport on Android; every Android branch that uses CallStatic depends on it
	/// being bound first.
	/// </summary>
	private static AndroidJavaClass jc;
	/// <summary>
	/// Filled by DisableNavUI; viewInstance is the decor view that Run updates, and Run does
	/// nothing until it is set.
	/// </summary>
	private static AndroidJavaObject activityInstance;
	private static AndroidJavaObject windowInstance;
	private static AndroidJavaObject viewInstance;
	/// <summary>
	/// Created once by InitSupport; it holds the Play Games sign-in fields and supplies the default
	/// OnConnected callback.
	/// </summary>
	private static Support ins;
	public static bool IsLoginFB = false;
	private static bool bStartIndicator = false;
	private static string phoneNumber = null;
	/// <summary>
	/// OnConnected also sets 2 after a failed sign-in, and GooglePlaySignOut resets it to 0;
	/// IsGPGSConnect reports it on Android.
	/// </summary>
	private int gpgsLoginState = 0; //0:not login, 1:login
	/// <summary>
	/// Saved under GPGS_FIRST by OnConnected; GooglePlaySignOut writes 1 to the same key.
	/// </summary>
	private int gpgsLoginCancle = 0; //0:not cancle, 1:first cancle
	private const string GPGS_STATE = "GPGSSTATE";
	private const string GPGS_FIRST = "GPGSFIRST";

	private static string androidClassName = "com.norvemex.fishingrival.MainActivity";
	
	public static void Run()
	{
		if (viewInstance != null)
		{
			// 5894 is the sum of the flag values 2, 4, 256, 512, 1024 and 4096 declared above,
			// passed as one mask.
			viewInstance.Call("setSystemUiVisibility", new object[] {5894});
		}
	}
	
	public static void DisableNavUI()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		// The using block disposes only the UnityPlayer class handle; the activity, window and
		// view objects stay in statics for Run.
		using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			activityInstance = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			windowInstance = activityInstance.Call<AndroidJavaObject>("getWindow");
			viewInstance = windowInstance.Call<AndroidJavaObject>("getDecorView");

			RunPtr uiRunnable = new RunPtr(Run);
			AndroidJavaRunnable tmp = new AndroidJavaRunnable(uiRunnable);
			// Android view changes must happen on the UI thread, so Run is posted there instead of
			// being called from Unity's thread.
			activityInstance.Call("runOnUiThread", new object[] {tmp});
		}
	}
	
	public static void Log(string log, bool enable = true, bool debugonly = true)
	{
		if (!enable)
			return;
		
		if (debugonly && UnityEngine.Debug.isDebugBuild)
		{
		}
	}

	/// <summary>
	/// Creates ins only when it is null, so repeated calls keep the same sign-in state; on Android
	/// each call activates Play Games as the Social platform and binds a new jc.
	/// </summary>
	public static void InitSupport()
	{
		if(ins == null)
			ins = new Support();

		if(Application.platform == RuntimePlatform.Android)
		{
			PlayGamesPlatform.Activate();
			jc = new AndroidJavaClass(androidClassName);
		}
	}

	public void InitSupportResult(string result)
	{
	}

	#region iOS API

	/// <summary>
	/// These underscore methods are the iPhone targets of the public wrappers below; as written
	/// they do nothing or return a fixed value such as 0, true, null or an empty string.
	/// </summary>
	private static void _StartIndicator() {}
	private static void _StopIndicator() {}
	private static void _RequestItem() {}
	private static void _PurchaseItem(int item) {}
	private static void _EndPurchase() {}
	private static bool _IsRequest() { return true; }
	private static int _GetPurchaseState() { return 0; }
	private static string _GetPurchaseData() { return null; }
	private static int _GetNetState() { return 0; }
	private static void _ConnectGameCenter() {}
	private static bool _IsGameCenterConnect() { return true; }
	private static void _ShowLeaderBoard(int index) {}
	private static void _ShowAchievment() {}
	private static void _UpdateHighScore(int index, double score) {}
	private static double _GetHighScore(int index) { return 0; }
	private static void _CheckAchievment(int index, float percent) {}
	private static void _FacebookGameResult(string name, float size) {}
	private static int _GetFacebookResult() { return 0; }
	private static void _FB_SetText(string text1, string text2, string text3, string text4, string text5) {}
	private static void _TwitterLogin() {}
	private static void _TwitterGameResult(string name, float size) {}
	private static int _GetTwitterResult() { return 0; }
	private static void _ShowReViewPage() {}
	private static void _ShowZenmetorLinkPage(int index) {}
	private static void _ShowEventPage(string nationCode) {}
	private static void _ShowNoticeLinkPage(string linkUrl) {}
	private static string _GetItemCostName(int idx) { return string.Empty; }
	private static string _GetItemCostNameADX(int idx) { return string.Empty; }
	private static string _GetIDFA() { return string.Empty; }
	private static void _UnityToXcodeUserIndex(int userIdx) {}
	private static void _NanTracking_FirstAppOpens(string userIdfa) {}
	private static void _NanTracking_AppOpen(string userIdfa) {}
	private static void _NanTracking_TutorialComplete(string userIdfa) {}
	private static void _NanTracking_Purchase(string userIdfa, string iap_pack_name, int cents) {}

	private static void _TwitterSetText(string text1, string text2, string text3, string text4, string text5) {}

	private static string _GetLanguageCode() { return string.Empty; }
	private static string _GetContryCode() { return string.Empty; }
	private static string _GetDeviceModel() { return string.Empty; }
	private static string _GetOsVersion() { return string.Empty; }
	private static int _GetBuildKind() { return 0; }
	private static string _GetGameCenterID() { return string.Empty; }
	private static string _GetGameCenterUserName() { return string.Empty; }

	#endregion

	/// <summary>
	/// Editors get "-1" without caching it; Android caches "-1" on the first call and returns it
	/// afterward; other platforms leave phoneNumber null and return null.
	/// </summary>
	public static string GetPhoneNumber()
	{
		if(phoneNumber == null)
		{
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
				return "-1";
			}

			if(Application.platform == RuntimePlatform.Android)
			{
				phoneNumber = "-1";
			}
		}

		return phoneNumber;
	}
	
	public static void StartIndicator()
	{
	}
	
	public static void StopIndicator()
	{
	}

	/// <summary>
	/// Price text for item idx comes from the iOS stub on iPhone, from getItemPrice on the Java
	/// side on Android, and is the literal "unknown" elsewhere, editors included.
	/// </summary>
	public static string GetItemCostName(int idx) 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _GetItemCostName(idx);
		}
		if(Application.platform == RuntimePlatform.Android) 
		{
			return jc.CallStatic<string>("getItemPrice", idx);
		}

		return "unknown";
	}

	/// <summary>
	/// No platform check here: the iOS stub is called on every platform.
	/// </summary>
	public static string GetItemCostNameADX(int idx) 
	{
		return _GetItemCostNameADX(idx);
	}

	public static void RequestItem() 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_RequestItem();
		}
	}

	public static void PurchaseItem(int item) 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_PurchaseItem(item);
		}
		else if(Application.platform == RuntimePlatform.Android) jc.CallStatic("InAppBuyItem_U", item);
	}

	/// <summary>
	/// On Android the device's unique identifier is sent along with the user index.
	/// </summary>
	public static void UnityToXcodeUserIndex(int userIdx)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_UnityToXcodeUserIndex(userIdx);
		}
		else if(Application.platform == RuntimePlatform.Android) jc.CallStatic("SendAndroidUserIndexAn", userIdx, SystemInfo.deviceUniqueIdentifier);
	}

	public static string GetLanguageCode()
	{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				return _GetLanguageCode();
			if(Application.platform == RuntimePlatform.Android) 
				return jc.CallStatic<string>("getLanguageCode");
			
		return string.Empty;
	}

	public static string GetDeviceModel()
	{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				return _GetDeviceModel();
			if(Application.platform == RuntimePlatform.Android) 
				return jc.CallStatic<string>("getDevcieModel");
		
		return string.Empty;
	}

	public static string GetOsVersion()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			return _GetOsVersion();
		if(Application.platform == RuntimePlatform.Android) 
			return jc.CallStatic<string>("getOsVersion");
		
		return string.Empty;
	}

	/// <summary>
	/// The macOS editor derives the code from the app language through GlobalData.LangCode instead
	/// of asking the device.
	/// </summary>
	public static string GetContryCode()
	{
		if(Application.platform == RuntimePlatform.OSXEditor) 
			return GlobalData.LangCode[GlobalData.AppLanguage];
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			return _GetContryCode();
		if(Application.platform == RuntimePlatform.Android) 
			return jc.CallStatic<string>("getContryCode");
		
		return string.Empty;
	}

	/// <summary>
	/// Only iPhone consults native code; every other platform yields 0.
	/// </summary>
	public static int GetBuildKind()
	{
		if(Application.platform == RuntimePlatform.OSXEditor) 
			return 0;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			return _GetBuildKind();
		if(Application.platform == RuntimePlatform.Android) 
			return 0;
		
		return 0;
	}

	public static void EndPurchase() {
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_EndPurchase();
		}
	}

	/// <summary>
	/// Platforms other than iPhone always report true.
	/// </summary>
	public static bool IsRequest() 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _IsRequest();
		}

		return true;
	}

	/// <summary>
	/// Device platforms read the state from native code; the macOS editor reports 3 and any other
	/// platform 0.
	/// </summary>
	public static int GetPurchaseState() 
	{
		if(Application.platform == RuntimePlatform.OSXEditor) 
			return 3;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			int purchaseCheckStatus = _GetPurchaseState();
			// On iPhone, a status of 3 with no stored receipt is turned into 2, so callers never
			// get 3 without receipt data.
			if (purchaseCheckStatus == 3 && GlobalData.Instance().IosReceiptData == null)
			{
				// 网络错误导致 收据数据 null
				return 2;
			}
			else
				return purchaseCheckStatus;
		}
		if(Application.platform == RuntimePlatform.Android) {
			return jc.CallStatic<int>("GetPurchaseState");
		}

		return 0;
	}

	/// <summary>
	/// index is not read; the iPhone branch is empty and falls through to null, so only Android can
	/// return data.
	/// </summary>
	public static string[] GetPurchaseData(int index) 
	{
		if(Application.platform == RuntimePlatform.OSXEditor) return null;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if(Application.platform == RuntimePlatform.Android) return jc.CallStatic<string[]>("GetPurchaseData");
		return null;
	}
	
	/// <summary>
	/// Only iPhone queries native code; elsewhere the result is 0.
	/// </summary>
	public static int GetNetState()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _GetNetState();
		}
		
		return 0;
	}

	/// <summary>
	/// When already signed in, this either shows the Google Play popup or returns, as
	/// openGooglePopup selects; onConnected is only passed on the connect path, so it is not
	/// invoked when already signed in.
	/// </summary>
	public static void RequestConnectGPGS(System.Action<bool> onConnected = null, bool openGooglePopup = true) {
		if (IsGameCenterConnect()) {
			if(openGooglePopup) {
				RF2UI_Control.instance().popup_control.ShowGooglePlayPopUp();
			} else {
				return;
			}
		} else {
			ConnectGameCenter(onConnected);
		}
	}

	/// <summary>
	/// Default Authenticate callback: success sets state 1 and clears the cancel flag, failure sets
	/// state 2 and the cancel flag, and both clear SocialMgr's bLaunchGPGS and save the cancel
	/// flag.
	/// </summary>
	private void OnConnected(bool success) {
		if(success) {
			gpgsLoginCancle = 0;
			gpgsLoginState = 1;
		} else {
			gpgsLoginCancle = 1;
			gpgsLoginState = 2;
		}
		SocialMgr.Instance.bLaunchGPGS = false;
		PlayerPrefs.SetInt(GPGS_FIRST, gpgsLoginCancle);
		PlayerPrefs.Save();
	}

	public static void ConnectGameCenter(System.Action<bool> onConnected = null) 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_ConnectGameCenter();
		}
		else if(Application.platform == RuntimePlatform.Android) {
			StopIndicator();

			// Returns early without invoking onConnected when a user is already authenticated.
			if(Social.localUser.authenticated) 
			{
				UnityEngine.Debug.Log("Already GPGS Login-------------");
				return;
			}

			// A caller-supplied callback replaces OnConnected entirely, so gpgsLoginState, the
			// saved flag and bLaunchGPGS are then left to that callback.
			if(onConnected == null)
				onConnected = ins.OnConnected;

			// Raised before Authenticate starts; OnConnected lowers it again when the result
			// arrives.
			SocialMgr.Instance.bLaunchGPGS = true;
			Social.localUser.Authenticate(onConnected);
		}
	}

	public static void GetUserProfile(string userID, System.Action<IUserProfile[]> onConnected)
	{
		// Wraps the single id in a one-element array, since Social.LoadUsers takes an array of
		// ids.
		string[] ids = new List<string>{ userID }.ToArray();
		Social.LoadUsers( ids, onConnected );
	}

	/// <summary>
	/// Returns true on every platform; the editor check leads to the same value.
	/// </summary>
	public static bool IsFinishGameCenterConnect()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) 
			return true;
		
		return true;
	}

	/// <summary>
	/// On Android the answer comes from Social.localUser.authenticated, not from gpgsLoginState.
	/// </summary>
	public static bool IsGameCenterConnect() 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _IsGameCenterConnect();
		}
		if(Application.platform == RuntimePlatform.Android) {
			return Social.localUser.authenticated;
		}

		return false;
	}

	/// <summary>
	/// Needs ins from InitSupport on Android; the value is 0 before sign-in or after sign-out, 1
	/// after success and 2 after a failed attempt.
	/// </summary>
	public static int IsGPGSConnect()
	{
		if(Application.platform == RuntimePlatform.Android) {
			return ins.gpgsLoginState;
		}

		return 0;
	}

	/// <summary>
	/// Signs out, sets state 0, saves 1 under GPGS_FIRST, then clears the stored login and reloads
	/// scene 1 through LoginFacebookInGame.
	/// </summary>
	public static void GooglePlaySignOut()
	{
		PlayGamesPlatform.Instance.SignOut();
		ins.gpgsLoginState = 0;
		PlayerPrefs.SetInt(GPGS_FIRST, 1);
		PlayerPrefs.Save();

		LoginFacebookInGame();
	}
	
	public static void ShowLeaderBoard(int index) 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_ShowLeaderBoard(index);
		}
		else if(Application.platform == RuntimePlatform.Android) {
			// bLaunchGPGS is raised before the native UI opens, as in ConnectGameCenter, and the
			// popup back-key check runs first.
			SocialMgr.Instance.bLaunchGPGS = true;
			RF2UI_Control.instance().popup_control.CheckGooglePopupBackKey();
			Social.ShowLeaderboardUI();
		}
	}

	public static void ShowAchievment() 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_ShowAchievment();
		}
		else if(Application.platform == RuntimePlatform.Android) {
			SocialMgr.Instance.bLaunchGPGS = true;
			RF2UI_Control.instance().popup_control.CheckGooglePopupBackKey();
			Social.ShowAchievementsUI();
		}
	}

	public static void UpdateHighScore(int index, double score) 
	{
		// Indices 10 and above are ignored on every platform.
		int maxCnt = 10;
		if( index >= maxCnt ) return;

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_UpdateHighScore(index, score);
		}
		else if(Application.platform == RuntimePlatform.Android) {

			string[] ids = { "LEADERBOARD_ID_00", "LEADERBOARD_ID_01", "LEADERBOARD_ID_02", "LEADERBOARD_ID_03", 
				"LEADERBOARD_ID_04", "LEADERBOARD_ID_05", "LEADERBOARD_ID_06", "LEADERBOARD_ID_07", 
				"LEADERBOARD_ID_08", "LEADERBOARD_ID_09", "LEADERBOARD_ID_10" };

			if( index >= ids.Length ) return;

			// Scores are reported only while signed in. Convert.ToInt64 rounds to the nearest
			// value with ties to even, so with index 3 a score of 1234.5 sends 1234 to
			// LEADERBOARD_ID_03 and 1234.6 sends 1235.
			if (IsGameCenterConnect()) {
				// The result callback ignores success, so a failed report is not retried.
				Social.ReportScore( Convert.ToInt64(score), ids[index], (bool success) => {
					return;
				});
			}
		}
	}

	public static double GetHighScore(int index) 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _GetHighScore(index);
		}
		return 0;
	}
	
	public static void CheckAchievment(int index, float percent) 
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_CheckAchievment(index, percent);
		}
		else if(Application.platform == RuntimePlatform.Android) {
			
			string[] ids = { "ACHIEVEMENT_ID_00", "ACHIEVEMENT_ID_01", "ACHIEVEMENT_ID_02", "ACHIEVEMENT_ID_03", 
				"ACHIEVEMENT_ID_04", "ACHIEVEMENT_ID_05", "ACHIEVEMENT_ID_06", "ACHIEVEMENT_ID_07", 
				"ACHIEVEMENT_ID_08", "ACHIEVEMENT_ID_09", "ACHIEVEMENT_ID_10", "ACHIEVEMENT_ID_11", 
				"ACHIEVEMENT_ID_12", "ACHIEVEMENT_ID_13", "ACHIEVEMENT_ID_14", "ACHIEVEMENT_ID_15", 
				"ACHIEVEMENT_ID_16", "ACHIEVEMENT_ID_17", "ACHIEVEMENT_ID_18", "ACHIEVEMENT_ID_19" };
			
			// Only nearly complete progress is sent: 99.5 is reported as is, while 99 or lower is
			// dropped. ids holds 20 entries, so index must be 0 to 19.
			if(percent > 99) {
				Social.ReportProgress(ids[index], percent, (bool success) => {
					return;
				});
			}
		}
	}

	/// <summary>
	/// On Android the device unique identifier is returned in place of the iOS advertising id.
	/// </summary>
	public static string GetIDFA()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _GetIDFA();
		}
		
		if(Application.platform == RuntimePlatform.Android) {
			return SystemInfo.deviceUniqueIdentifier;
		}
		return string.Empty;	
	}

	/// <summary>
	/// Only iPhone uses the five texts; the three wrappers below call this first on every platform.
	/// </summary>
	public static void TwitterSetText(string text1, string text2, string text3, string text4, string text5)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_TwitterSetText(text1, text2, text3, text4, text5);
		}
	}

	public static void TwitterLogin()
	{
		// Pushes the five localized share texts from the system font data before the native call;
		// the lookup runs on every platform, though only iPhone uses it.
		TwitterSetText(RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(0), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(1), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(2), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(3), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(4));
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_TwitterLogin();
		}
	}

	public static void TwitterGameResult(string name, float size)
	{
		TwitterSetText(RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(0), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(1), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(2), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(3), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(4));
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_TwitterGameResult(name, size);
		}
	}

	public static int GetTwitterResult()
	{
		TwitterSetText(RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(0), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(1), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(2), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(3), RF2UI_Control.instance().m_UI_SystemFont.GetTwitter_Text(4));
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _GetTwitterResult();
		}	

		return 0;
	}

	public static void ShowReViewPage()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_ShowReViewPage();
		}
	}

	public static void ShowZenmetorLinkPage(int num)
	{
		// Language codes are indexed by GlobalData.AppLanguage, so that value must be 0 to 9. With
		// num 5 and AppLanguage 1 the event page opens with "en"; num 0 to 2 opens link page num
		// instead.
		string[] jw = {"kr", "en", "cs", "ct", "ja", "de", "fr", "es", "pt", "ru"};

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(num < 3)
				_ShowZenmetorLinkPage(num);
			else
				_ShowEventPage(jw[GlobalData.AppLanguage]);
		}
		else if(Application.platform == RuntimePlatform.Android) {
			// Marks that an external web view is being launched before handing off to the Java
			// side.
			GlobalData.Instance().bLaunchWebLink = true;
			if(num < 3)
				jc.CallStatic("ShowWebViewLink", num);
			else
				jc.CallStatic("ShowEventPage", jw[GlobalData.AppLanguage]);
		}
	}

	public static void ShowNoticeLinkPage(string linkUrl)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_ShowNoticeLinkPage(linkUrl);
		}
		else if(Application.platform == RuntimePlatform.Android) {
			GlobalData.Instance().bLaunchWebLink = true;
			jc.CallStatic("ShowNoticeLinkPage", linkUrl);
		}
	}

	public static void MobileAppTrackerPurchase(string usd, string curCode)
	{
		if(Application.platform == RuntimePlatform.OSXEditor) return;
	}

	public static void Tutorial_Complete()
	{
		if(Application.platform == RuntimePlatform.OSXEditor) return;
	}

	/// <summary>
	/// Alarms are skipped on the title scene and when the ARSTATE preference is 0; a missing
	/// preference counts as 1, so alarms are on by default. Only Android schedules them.
	/// </summary>
	public static void setAlarm(int id, int time, string msg)
	{
		if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Title)
			return;

		int alarmState = PlayerPrefs.GetInt("ARSTATE", 1);
		if(alarmState == 0)
			return;

		if(Application.platform == RuntimePlatform.Android) jc.CallStatic("setAlarm", id, time, msg);
	}

	/// <summary>
	/// Cancels by rescheduling the same id with time 0 through the Java setAlarm, without the scene
	/// or ARSTATE checks; id 0 uses the general alarm message and any other id the tournament
	/// message.
	/// </summary>
	public static void cancelAlarm(int id)
	{
		if(Application.platform == RuntimePlatform.Android) 
		{
			if(id == 0)
				jc.CallStatic("setAlarm", id, 0, RF2UI_Control.instance().m_SourceTextData.GetAlarmMsg());
			else
				jc.CallStatic("setAlarm", id, 0, RF2UI_Control.instance().m_SourceTextData.GetTournamentAlarmMsg());
		}
	}

	public static string getHeaderDeviceName()
	{
		if(Application.platform == RuntimePlatform.Android) 
		{
			return "AOS";
		} 

		return string.Empty;
	}

	/// <summary>
	/// Only the root's own active flag changes; children keep theirs and follow the root through
	/// Unity's hierarchy.
	/// </summary>
	public static void SetActiveRecursively(GameObject rootObject, bool active)
	{
		rootObject.SetActive(active);
	}

	public static void InitFacebook(InitDelegate onInit)
	{
		FB.Init(onInit);
	}

	/// <summary>
	/// Clears the stored login to type -2 with an empty account and uid in EncryptedPlayerPrefs,
	/// then loads build scene 1 asynchronously.
	/// </summary>
	public static void LoginFacebookInGame() 
	{
		EncryptedPlayerPrefs.SetInt("LOGIN_TYPE", -2);
		EncryptedPlayerPrefs.SetString("LOGIN_ACCOUNT", string.Empty);
		EncryptedPlayerPrefs.SetString("LOGIN_UID", string.Empty);
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
	}

	/// <summary>
	/// Sets bLaunchFacebook before the SDK login and requests three read permissions; onLogin may
	/// be null.
	/// </summary>
	public static void LoginFacebook(FacebookDelegate<ILoginResult> onLogin = null) 
	{
		GlobalData.Instance().bLaunchFacebook = true;

		Debug.Log("facebook login");

		var perms = new List<string>() { "public_profile", "email", "user_friends" };
		FB.LogInWithReadPermissions(perms, onLogin);
	}

	public static string GetGameCenterID()
	{
		if(Application.platform == RuntimePlatform.OSXEditor) 
			return "-1";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _GetGameCenterID();
		}
		
		if(Application.platform == RuntimePlatform.Android) {
			return Social.localUser.id;
		}
		return string.Empty;	
	}

	/// <summary>
	/// On Android this returns the user id, the same value as GetGameCenterID.
	/// </summary>
	public static string GetGameCenterUserName()
	{
		if(Application.platform == RuntimePlatform.OSXEditor) 
			return "-1";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return _GetGameCenterUserName();
		}
		
		if(Application.platform == RuntimePlatform.Android) {
			return Social.localUser.id;
		}
		return string.Empty;	
	}

	/// <summary>
	/// Editors get fixed values here and in the three methods below; every other platform calls the
	/// Java side through jc.
	/// </summary>
	public static string GetSig() {
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			return "";
		
		return jc.CallStatic<string>("getAppSignature");
	}

	public static void SetPermission() {
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			return;
		
		jc.CallStatic("CheckPermission");
	}

	/// <summary>
	/// Editors report 1; elsewhere the value comes from the Java side.
	/// </summary>
	public static int GetPermissionState()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			return 1;
		
		return jc.CallStatic<int>("getPermissionState");
	}

	public static void SharePhoto(string path) {
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			return;

		jc.CallStatic("SharePhoto", path);
	}
}
