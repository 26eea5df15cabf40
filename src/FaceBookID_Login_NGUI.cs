/*
 * Drives the login screen: it restores the saved login choice, signs the player in as a guest,
 * through Facebook or through the device's social service, and then loads the account into the
 * game. StartLogin only fills labels and asks for the server state. Update then polls
 * GlobalData.ServerStateStep each frame and acts on steps 1, 11, 20 and 21, while server callbacks
 * (OnCheckSocialAccount, OnCheckAccount) and button handlers move the step on. A valid account is
 * checked with request 4021, which leads to the nickname popup or to LoginGame. LoginGame sends
 * request 4022, and OnGameLoginComplete fills the Player state, waits for the remaining packets in
 * WaitPackets and then switches the scene in StartUI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using InitDelegate = Facebook.Unity.InitDelegate;
using ILoginResult   = Facebook.Unity.ILoginResult;
using IGroupJoinResult   = Facebook.Unity.IGroupJoinResult;
using HttpMethod = Facebook.Unity.HttpMethod;
using IGraphResult   = Facebook.Unity.IGraphResult;
using IResult = Facebook.Unity.IResult;
using FB = Facebook.Unity.FB;
using Json = Facebook.MiniJSON.Json;

using System.Text.RegularExpressions;

// 이놈은 모든 씬에서 다 나타난다. 걍 FaceBook.Script로 붙일수도 없는게 문제.
public class FaceBookID_Login_NGUI : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code reaches the live login screen through
	/// it only while the object exists.
	/// </summary>
	public static FaceBookID_Login_NGUI Instance { get; private set; }
    /// <summary>
    /// Lazily caches GlobalData.Instance() in mGlobalData; OnDestroy clears the cache, so a new
    /// scene instance fetches it again.
    /// </summary>
    GlobalData GetGlobalData()
    {
        if (mGlobalData == null)
        {
            mGlobalData = GlobalData.Instance();
        }
        return mGlobalData;
    }

    const int NOTTHING = 0;

    const int GUEST_LOGIN = 1;
    const int FACEBOOK_LOGIN = 2;

    const int GUEST_POPUP = 3;
    const int FACEBOOK_POPUP = 4;

    const int CHECK_USER_DATA = 5;

    const int NICK_POPUP = 6;

    /// <summary>
    /// Tracks which confirmation popup is open; Update (back key) and the "2_positive_btn" case
    /// branch on GUEST_POPUP and FACEBOOK_POPUP, and every failure path resets it to NOTTHING.
    /// </summary>
    int mPlayState;

	public GameObject Login_Btn_grp;
	public GameObject Login_Popup;
	public UILabel Login_text;
	public TweenScale Login_tween;

    public GameObject GoogleLoginBtn;
    public GameObject GameCenterLoginBtn;
    string userEmail;
    string userName;
    GlobalData mGlobalData;

    public GameObject keepGuestPopup;
    public GameObject nickInputPopup;

    public UIInput nickInput;
    public UILabel nickErrorMsg;
    public UILabel nickDesc;
    public UILabel loginInfo;
    public UILabel guestLoginLabel;
    public UILabel plzNickInputLabel;

    /// <summary>
    /// Makes ActiveLoginBtn start the login music only once; StartLogin resets it to false.
    /// </summary>
    bool m_bIsLogoMove;
    /// <summary>
    /// Becomes true in OnInitComplete and is reset at step 1; the FaceBook_Btn handler and
    /// LoginWithSocail use it to skip a second SDK init, and step 11 needs it before it treats an
    /// existing Facebook session as a login.
    /// </summary>
    bool m_bIsInitFBDone;
    /// <summary>
    /// Gate for step 11: true when a saved login type sent request 4023, otherwise false until
    /// OnInitComplete runs.
    /// </summary>
    bool m_bIsCheckFB;
    public AudioSource m_audio;
    /// <summary>
    /// Lowercase bad words keyed by their first character; null until OnBadWordList fills it, and
    /// dropped again after a successful login so the next nickname popup fetches the list anew.
    /// </summary>
    Dictionary<string, List<string>> badwords;

    /// <summary>
    /// Both paths end in OnInitComplete, so callers get the same follow-up whether or not the SDK
    /// was already initialized.
    /// </summary>
    void CallFBInit()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            Support.InitFacebook(OnInitComplete);
        }
        else
        {
            OnInitComplete();
        }
    }

	/// <summary>
	/// Runs after SDK init and also directly when the SDK is ready, so it may run more than once
	/// per login attempt.
	/// </summary>
	private void OnInitComplete()
    {
        Support.IsLoginFB = FB.IsLoggedIn;

        // Only a Facebook login type (1) goes on to Facebook here: an open session goes straight
        // to the profile request, otherwise the login dialog opens.
        if (GlobalData.Instance().login_SocialType == 1)
        {
            if (FB.IsLoggedIn)
            {
                // log already logged
                startFbAPI();
            }
            else
            {
                // user was not logged, so he shouldn't skip login
                CallFBLogin();
            }
        }
        // Both flags are set after the calls above; the login and profile requests answer through
        // callbacks, so step 11 in Update sees these flags on later frames.
        m_bIsInitFBDone = true;
        m_bIsCheckFB = true;
	}

    /// <summary>
    /// Hides the login buttons while the dialog is up; every failure branch in LoginCallback shows
    /// them again.
    /// </summary>
    void CallFBLogin()
    {
        Login_Btn_grp.SetActive(false);
        Support.LoginFacebook(LoginCallback);
    }

    /// <summary>
    /// A null result, an error, a cancel and an empty raw result are all treated the same way: the
    /// buttons return, bLaunchFacebook is cleared and mPlayState goes back to NOTTHING.
    /// </summary>
    void LoginCallback(ILoginResult result)
    {
        if (result == null)
        {
            ActiveLoginBtn();
            GlobalData.Instance().bLaunchFacebook = false;
            mPlayState = NOTTHING;
            return;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            ActiveLoginBtn();
            GlobalData.Instance().bLaunchFacebook = false;
            mPlayState = NOTTHING;
        }
        else if (result.Cancelled)
        {
            ActiveLoginBtn();
            GlobalData.Instance().bLaunchFacebook = false;
            mPlayState = NOTTHING;
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            // A non-empty raw result counts as success: the login type is fixed to Facebook and
            // the profile is requested.
            GlobalData.Instance().login_SocialType = 1;
            startFbAPI();
        }
        else
        {
            ActiveLoginBtn();
            GlobalData.Instance().bLaunchFacebook = false;
            mPlayState = NOTTHING;
        }

    }

    /// <summary>
    /// The reply goes to CallbackFacebookAPI, which reads id, name, email and first_name from the
    /// result dictionary.
    /// </summary>
    void startFbAPI()
    {
        FB.API("me?fields=id,name,email,first_name,friends", Facebook.Unity.HttpMethod.GET, CallbackFacebookAPI);
    }

//    me?fields=id,name,email,first_name, 이렇게 요청하면 id,name,email,first_name 만 옴.
//    me?fields=friends 이렇게하면 friends만 옴. 
//    me?fields=id,name,email,first_name,friends 이렇게 모두 요청해야 옴.
//    그러니 CallbackFacebookAPI도 id,name,email,first_name,friends를 가져가야함.

    public static List<System.Object> DeserializeJSONFriends(string response)
    {
        // Returns the "data" list under the "friends" object, e.g. {"friends":{"data":[a,b]}}
        // gives [a,b]; with no "friends" key the result is an empty list.
        Dictionary<string, object> jsonBlob = Json.Deserialize(response) as Dictionary<string, object>;
        object tempObj;
        List<System.Object> player_data = new List<System.Object>();
        if (jsonBlob.TryGetValue("friends", out tempObj))
        {
            player_data = (List<System.Object>)((Dictionary<string, object>)(tempObj))["data"];
        }

        return player_data;
    }

    /// <summary>
    /// Keys missing from the reply leave the matching local as an empty string.
    /// </summary>
    void CallbackFacebookAPI(IResult result)
    {
        IDictionary<string, object> resultDic = result.ResultDictionary;

        RF2UI_Control ui_control = RF2UI_Control.instance();
        string userFirstName = string.Empty;//first_name
        string userFullName = string.Empty;//name
        string userFBID = string.Empty;//fbid

        if (resultDic.ContainsKey("email"))
            userEmail = resultDic["email"].ToString();
        if (resultDic.ContainsKey("first_name"))
            userFirstName = resultDic["first_name"].ToString();
		if (resultDic.ContainsKey("name"))
            userFullName = resultDic["name"].ToString();
        if (resultDic.ContainsKey("id"))
            userFBID = resultDic["id"].ToString();

        userName = userFullName;

        // With no email the Facebook id stands in, so FACEBOOKID gets either the email or the id.
        if (string.IsNullOrEmpty(userEmail))
            userEmail = userFBID;

        // IsValidEmail writes FACEBOOKID and FACEBOOKNAME and returns true, so the outcome here
        // depends on whether an RF2UI_Control instance exists.
        if (ui_control != null && IsValidEmail(userEmail))
        {
            ui_control.SetUserFirstName(userFirstName);
            ui_control.SetFaceBookUserID_Long(userFBID);

            mPlayState = NOTTHING;
            Login_Btn_grp.SetActive(false);

            GlobalData.Instance().bLaunchFacebook = false;
            
            // Request 4021 checks the account; OnCheckAccount handles the reply.
            ui_control.facebook_json.SetJsonData (4021, true, OnCheckAccount);
        }
        else
        {
            // Only restores the buttons if they are hidden, so a screen already showing them is
            // left as it is.
            if (!Login_Btn_grp.activeSelf)
            {
                Support.StopIndicator();
                ActiveLoginBtn();
                GlobalData.Instance().bLaunchFacebook = false;
            }
        }
    }

    // Use this for initialization
    void Awake()
	{
        // Every popup and the button group start hidden; ActiveLoginBtn or the server flow shows
        // them later.
        Instance = this;

        GetGlobalData();

        Login_Btn_grp.SetActive(false);
        nickErrorMsg.gameObject.SetActive(false);
        Login_Popup.SetActive(false);
        keepGuestPopup.SetActive(false);
        nickInputPopup.SetActive(false);

        Login_Btn_grp.SetActive(false);

        GoogleLoginBtn.SetActive(true);
        GameCenterLoginBtn.SetActive(false);
        SettingData.Instance().LoadData();
        m_audio = GetComponent<AudioSource>();
        m_audio.volume = SettingData.Instance().musicVolume;
	}

    private void Start()
    {
    }

    void Update()
    {
        // Back key: SetPopupKeyEvent gets first chance; only if it handled nothing does the login
        // state decide what happens, and the frame ends here either way.
        if( Input.GetKeyUp(KeyCode.Escape) )    // 팝업때 백키는 팝업닫히거나 게임종료
    	{
			if ( SetPopupKeyEvent() == true )
			{
				// 팝업띄워졌으면 이벤트처리만 하고 팝업 하나만 닫는다.
			}
			else
			{
                // An open guest or Facebook confirmation simply closes; any other state asks
                // through general popup 81 (yes/no).
                switch (mPlayState)
                {
                    case GUEST_POPUP:
                    case FACEBOOK_POPUP:
                        mPlayState = NOTTHING;
						Login_Popup.SetActive(false);
                        break;
                    default:
                        RF2UI_Control.instance().popup_control.ShowGeneralPopup(81, RF2UI_Popup_Control.PopupType.PB_YESNO);
						break;
                }
			}
    		return;
    	}

        // Nothing runs until the server state request has moved the step to 1 or beyond.
        if (GlobalData.Instance().ServerStateStep < 1)
            return;
        
        // Step 1 runs once: it loads the saved login and then moves to step 10 (wait for request
        // 4023) or step 11.
        if (GlobalData.Instance().ServerStateStep == 1)
        {
            if (GetGlobalData().RF2IDFA == string.Empty)
            {
                string IDFA = Support.GetIDFA();
                GetGlobalData().RF2IDFA = IDFA;
            }
            
            m_bIsInitFBDone = false;

            // -2 is the default when nothing is saved, the same value used elsewhere for a player
            // with no login type.
            GlobalData.Instance().login_SocialType = EncryptedPlayerPrefs.GetInt("LOGIN_TYPE", -2);
            GlobalData.Instance().login_SocialAccount = EncryptedPlayerPrefs.GetString("LOGIN_ACCOUNT", string.Empty);
            GlobalData.Instance().login_SocialID = EncryptedPlayerPrefs.GetString("LOGIN_UID", string.Empty);
            
            // A saved type is confirmed with the server (request 4023, answered in
            // OnCheckSocialAccount, which sets step 11); without one, Facebook init starts and the
            // flow goes straight to step 11.
            if (GlobalData.Instance().login_SocialType > -2)
            {
                m_bIsCheckFB = true;
                RF2UI_Control.instance().facebook_json.SetJsonData (4023, true, OnCheckSocialAccount);
                GlobalData.Instance().ServerStateStep = 10;
            }else
            {
                m_bIsCheckFB = false;
                CallFBInit();
                GlobalData.Instance().ServerStateStep = 11;
            }

            return;
        }
        else if (GlobalData.Instance().ServerStateStep == 10)   // REQ_CHECK_SOCIAL 함 확인해봄 기존가입자가 있었을경우.
        {
            return ;
        }
        else if (GlobalData.Instance().ServerStateStep == 11)   // REQ_CHECK_SOCIAL 하고 안했거나 소셜에 미가입일 경우
        {
            // Step 11 waits until the check flag is set and either the social connection has
            // finished or a game-center connection exists, then decides the login type.
            if (m_bIsCheckFB == true)
            {
                if (MonoSingleton<SocialMgr>.Instance.bFinishConnectGPGS == true
                    || Support.IsGameCenterConnect() == true)
                {
                    // An unknown player with a live Facebook session after init is treated as a
                    // Facebook login.
                    if (GlobalData.Instance().login_SocialType == -2 
                        && m_bIsInitFBDone == true
                        && FB.IsLoggedIn == true)
                    {
                        GlobalData.Instance().login_SocialType = 1;
                    }else if (GlobalData.Instance().login_SocialType == 2
                              || GlobalData.Instance().login_SocialType == 3)
                    {
                        //로그인이 디바이스에 여전히 되어있는지 확인해보고 로그인 아니면은.. 다시 미가입으로.. 만들어 줌.
                        if (Support.IsGameCenterConnect() == false)
                        {
                            GlobalData.Instance().login_SocialType = -2;
                        }
                    
                    }
                
                    // Each of the five types LoginWithSocail handles moves ServerStateStep off 11,
                    // so this normally fires once.
                    LoginWithSocail();
                }
            }

            return ;
        }
        else if (GlobalData.Instance().ServerStateStep == 12)       // 레벨까지 check_complete_json 받은 상태
        {
            return ;
        }
        else if( GlobalData.Instance().ServerStateStep == 20 || GlobalData.Instance().ServerStateStep == 21 )
        {
            // Steps 20 and 21 wait each frame for the game-center connection, then use its ID as
            // FACEBOOKID, set type 2 (step 20) or 3 (step 21), send request 4021 and park at step
            // 12.
            if(Support.IsGameCenterConnect() == true)
            {
                GetGlobalData().FACEBOOKID = Support.GetGameCenterID();
                if( GlobalData.Instance().ServerStateStep == 20 )
                    GlobalData.Instance().login_SocialType = 2;
                else
                    GlobalData.Instance().login_SocialType = 3;
                RF2UI_Control.instance().facebook_json.SetJsonData (4021, true, OnCheckAccount);
                GlobalData.Instance().ServerStateStep = 12;
            }
            return ;
        }
    }

    /// <summary>
    /// Called only from the request 4023 sent at step 1.
    /// </summary>
    void OnCheckSocialAccount(string wwwdata)
    {
        Result_4023 result_json =
            JsonFx.Json.JsonReader.Deserialize<Result_4023>(wwwdata);
        
        // ret 1 copies the stored type, social ID and user id; any other ret resets to the "no
        // login" state (-2 and empty strings).
        if (result_json.ret == 1)
        {
            GlobalData.Instance().login_SocialType = result_json.data.socialType;
            GlobalData.Instance().login_SocialAccount = result_json.data.socialID;
            GlobalData.Instance().login_SocialID = result_json.data.userid;
        }
        else
        {
            GlobalData.Instance().login_SocialType = -2; //처음 또는 비정상 유저. 
            GlobalData.Instance().login_SocialAccount = string.Empty;
            GlobalData.Instance().login_SocialID = string.Empty;
        }
        
        // Moving to step 11 lets Update continue the login on the next frame.
        GlobalData.Instance().ServerStateStep = 11;
    }

	/// <summary>
	/// Branches on login_SocialType: -2 shows the buttons (step 13), -1 is a guest check with
	/// FACEBOOKID "-1" (step 12), 1 continues Facebook (step 12), and 2 or 3 hand over to steps 20
	/// or 21.
	/// </summary>
	void LoginWithSocail()
    {
        if (GlobalData.Instance().login_SocialType == -2 )
        {
            ActiveLoginBtn();
            GlobalData.Instance().ServerStateStep = 13;
        }
        else if (GlobalData.Instance().login_SocialType == -1)
        {
            GetGlobalData().FACEBOOKID = "-1";
            GlobalData.Instance().login_SocialType = -1;
            RF2UI_Control.instance().facebook_json.SetJsonData (4021, true, OnCheckAccount);
            GlobalData.Instance().ServerStateStep = 12;
        }
        else if (GlobalData.Instance().login_SocialType == 1)
        {
            if (m_bIsInitFBDone)
                OnInitComplete();
            else
                CallFBInit();
            
            GlobalData.Instance().ServerStateStep = 12;
        }
        else if (GlobalData.Instance().login_SocialType == 2)
        {
            GlobalData.Instance().ServerStateStep = 20;
        }
        else if (GlobalData.Instance().login_SocialType == 3)
        {
            GlobalData.Instance().ServerStateStep = 21;
        }

        // Runs for every type, including ones that start further requests.
        Support.StopIndicator();
    }

    /// <summary>
    /// Entry point of the login flow; the server state request it sends is what later moves
    /// ServerStateStep to 1.
    /// </summary>
    public void StartLogin()
    {
        loginInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(19);
        guestLoginLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(18);
        plzNickInputLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(12);
        nickDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(13);

        mPlayState = NOTTHING;
		m_bIsLogoMove = false;
        RF2UI_Control.instance().facebook_json.GetServerStateAndAd();
        RF2UI_Control.instance().blockPanel.SetActive(true);
    }
  
    /// <summary>
    /// Splits a three-digit version number, e.g. 123 gives 1, 2, 3 and "1.2.3"; 1205 gives 12, 0, 5
    /// and "12.0.5".
    /// </summary>
    static string VersionIntToString(int tver)
    {
        int v1 = tver/100;
        int v2 = (tver%100)/10;
        int v3 = ((tver%100)%10);
        return v1 + "." + v2 + "." + v3;
    }

    /// <summary>
    /// Removes the input block and shows the login buttons; the first call after StartLogin also
    /// starts the music at the saved volume.
    /// </summary>
    void ActiveLoginBtn()
    {
        RF2UI_Control.instance().blockPanel.SetActive(false);
        Login_Btn_grp.SetActive(true);

        if (m_bIsLogoMove == false)
        {
            m_bIsLogoMove = true;
            m_audio.volume = SettingData.Instance().musicVolume;
            m_audio.Play();
        }
    }

	/// <summary>
	/// Returns true when the back key was used here, trying in order: the general popup, then the
	/// popup control's own check, then the nickname popup.
	/// </summary>
	bool SetPopupKeyEvent()
	{
		bool callKeyEvent = false;

        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ 11111111 ");
        if (RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.activeSelf == true)     // 일단 팝업이 켜져있으면
		{
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ 11111122 : " + callKeyEvent);

			// If btn_grp[2] is active the popup counts as single-button and the back key presses
			// its positive button; otherwise it presses the negative one.
			if (RF2UI_Control.instance().popup_control.Popup_General_Panel.btn_grp[2].activeSelf == true)     // 하나짜리는 positive
            {
                RF2UI_Control.instance().popup_control.SetPopup_KeyPressEvent("2_positive_btn");
            }else
            {
                RF2UI_Control.instance().popup_control.SetPopup_KeyPressEvent("2_negative_btn");
            }

			callKeyEvent = true ;
        }
        
        // Only asked if the general popup did not take the key.
        if ( callKeyEvent == false )
		{
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ 11111133 : " + callKeyEvent);
            callKeyEvent = RF2UI_Control.instance().popup_control.CheckGooglePopupBackKey();
        }

        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ 11111144 : " + callKeyEvent);            

        // Closing the nickname popup also ends the login attempt (see CloseNickProcess).
        if (callKeyEvent == false && nickInputPopup.activeSelf == true)         // 닉네임 넣는 팝업이 켜져있을경우
		{
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ 11111155 : " + callKeyEvent);
			CloseNickProcess();
			callKeyEvent = true ;
		}

		return callKeyEvent;
	}

    /// <summary>
    /// Does nothing once the current scene is past Login; otherwise it refreshes the IDFA and
    /// resumes Facebook or shows the buttons.
    /// </summary>
    void Login_Start2()
    {
        if ((int)GameMain.Instance().CurrentScene > (int)GameMain.SceneNum.Login)
            return ;

        string IDFA = Support.GetIDFA();
        GetGlobalData().RF2IDFA = IDFA;
        
        if (FB.IsLoggedIn == true)
        {
            startFbAPI();
        }else
        {
            Support.StopIndicator();
            ActiveLoginBtn();
        }
    }

    /// <summary>
    /// Stores the value as FACEBOOKID and the Facebook name as FACEBOOKNAME, then returns true.
    /// </summary>
    bool IsValidEmail(string strIn)
    {
        GetGlobalData().FACEBOOKID = strIn;
        GetGlobalData().FACEBOOKNAME = userName;
        return true ;
    }

    /// <summary>
    /// Stops the indicator so it does not outlive the login screen.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;
        mGlobalData = null;
        Support.StopIndicator();
    }
    
    /// <summary>
    /// Logs out of Facebook if a session is open and returns to the button screen with both popups
    /// hidden.
    /// </summary>
    void CloseNickProcess()
    {
        if (FB.IsLoggedIn == true)
        {
            FB.LogOut();
        }
        mPlayState = NOTTHING;
        ActiveLoginBtn();
        Login_Popup.SetActive(false);
        nickInputPopup.SetActive(false);
    }

    /// <summary>
    /// Blocks input, starts loading the shop inventory and polls once per frame until shopInven is
    /// non-null, then sends request 4022 answered by OnGameLoginComplete.
    /// </summary>
    IEnumerator LoginGame()
    {
        //로그인에서 상점이랑 인벤토리만 불러옴(게임때는 미션때문에 켜져있으라 안해도되고 로비는 이미 받아놨을것임)
        RF2UI_Control.instance().blockPanel.SetActive(true);
        
        yield return new WaitForEndOfFrame();
        ShopInvenMgr.Instance.LoadShopInven();
        while (ShopInvenMgr.Instance.shopInven == null)
        {
        	yield return new WaitForEndOfFrame();
        }

		// 상점이랑 인벤토리만 다 받으면 로그인에서 하던거 계속 함
        RF2UI_Control.instance().facebook_json.SetJsonData (4022, true, OnGameLoginComplete);
    }

    
    /// <summary>
    /// userindex 0 or nickname "0" means the account has no usable nickname, so the nickname popup
    /// opens instead of loading the game. Any ret other than 1 brings the login buttons back so the
    /// player can try again.
    /// </summary>
    void OnCheckAccount(string wwwdata)
    {
        Result_4021 result_json =
            JsonFx.Json.JsonReader.Deserialize<Result_4021>(wwwdata);
        
        if (result_json.ret == 1)
        {
            //nickname이 없거나 비정상일 경우
            if (result_json.data.userindex == 0)
            {
                OpenNickInputPopup();
                return;
            }
            else
            {
                if (result_json.data.nickName.Equals("0"))
                {
                    OpenNickInputPopup();
                    return;
                }
            }
            
            StartCoroutine(LoginGame());
        }
        else
        {
            mPlayState = NOTTHING;
            ActiveLoginBtn();
        }
    }

    /// <summary>
    /// Dispatches on the clicked GameObject's name; names without a case are ignored.
    /// </summary>
    public void OnClickBtn_Login(GameObject go)
    {
        switch (go.name)
        {
			case "2_negative_btn":
            {
                mPlayState = NOTTHING;
            	Login_Popup.SetActive(false);
                break;
            }
            case "2_positive_btn":
            {
            	Login_Popup.SetActive(false);
                
                // The positive button carries out the pending choice: guest sends request 4021
                // with FACEBOOKID "-1", Facebook opens the login dialog.
                if (mPlayState == GUEST_POPUP)
                {
                    GetGlobalData().FACEBOOKID = "-1";
                    Login_Btn_grp.SetActive(false);
                    RF2UI_Control.instance().facebook_json.SetJsonData (4021, true, OnCheckAccount);
                    mPlayState = GUEST_LOGIN;
                }
                else if (mPlayState == FACEBOOK_POPUP)
                {
                    CallFBLogin();
                    mPlayState = FACEBOOK_LOGIN;
                }
                break;
            }
            case "Play_Btn":
            {
            	mPlayState = GUEST_POPUP;
            	Login_Popup.SetActive(true);
            	keepGuestPopup.SetActive(true);
            	Login_tween.ResetToBeginning();
				Login_tween.PlayForward();
				Login_text.text = RF2UI_Control.instance().m_SourceTextData.Get_Login_Guest();
                break;
            }
            case "PlayWithFaceBook_Btn":
            {
            	mPlayState = FACEBOOK_POPUP;
            	Login_Popup.SetActive(true);
            	keepGuestPopup.SetActive(true);
            	Login_tween.ResetToBeginning();
				Login_tween.PlayForward();
            	Login_text.text = RF2UI_Control.instance().m_SourceTextData.Get_Login_Facebook();
                break;
            }


            // On a rejected name the reason label is already shown by IsBadWord, and the input
            // block is lifted so the player can edit.
            case "NickRegistBtn":
            {
                if (!IsBadWord(nickInput.value))
                {
                	StartCoroutine(LoginGame());
                }
                else if( RF2UI_Control.instance().blockPanel.activeSelf == true )
                {
                    RF2UI_Control.instance().blockPanel.SetActive(false);
                }

            	break;
            }
            case "GooglePlusBtn":
            {
                Support.RequestConnectGPGS(OnConnectGPGS, true);
                break;
            }
            case "CloseNickBtn":
            {
            	CloseNickProcess();
                break;
            }
            // Unlike Play_Btn this starts the guest check at once with no confirmation popup.
            case "Guest_Btn":
            {
                GetGlobalData().FACEBOOKID = "-1";
                GlobalData.Instance().login_SocialType = -1;
                Login_Btn_grp.SetActive(false);
                RF2UI_Control.instance().facebook_json.SetJsonData (4021, true, OnCheckAccount);
                break;
            }
            case "FaceBook_Btn":
            {
                GlobalData.Instance().login_SocialType = 1;
                if (m_bIsInitFBDone)
                    OnInitComplete();
                else
                    CallFBInit();
                break;
            }
            // Both social buttons only start the connection and set step 20 or 21; Update
            // completes the login once the connection exists.
            case "GooglePlus_Btn":
            {
            	if (!Support.IsGameCenterConnect())
                    MonoSingleton<SocialMgr>.Instance.ConnectSocial();
                GlobalData.Instance().ServerStateStep = 20;
                
                break;
            }
            case "GameCenter_Btn":
            {
                if (!Support.IsGameCenterConnect())
                	MonoSingleton<SocialMgr>.Instance.ConnectSocial();
                GlobalData.Instance().ServerStateStep = 21;
                
                break;
            }
        }
    }

    /// <summary>
    /// The parsed reply is kept on the RF2Facebook_Json object as result_Json_4020; ret 2 is a
    /// duplicate nickname, ret 1 a login, anything else shows popup 31.
    /// </summary>
    void OnGameLoginComplete(string wwwdata)
    {
        RF2Facebook_Json json = RF2UI_Control.instance().facebook_json;
        json.result_Json_4020 = JsonFx.Json.JsonReader.Deserialize<Result_4020>(wwwdata);
        
        // The error label hides itself after 1.5 seconds through NickErrorClose, and the nickname
        // popup stays open for another try.
        if (json.result_Json_4020.ret == 2)
        {
        	RF2UI_Control.instance().blockPanel.SetActive(false);
            nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("DuplicateNick");
            nickErrorMsg.gameObject.SetActive(true);
            Invoke("NickErrorClose", 1.5f);
        }
        else if (json.result_Json_4020.ret == 1)
        {
            long retem = GotchaUI.UtcNowMilliseconds;

            MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Login_Complete");

            RF2UI_Control.instance().MemberShipGrp.SetVip(json.result_Json_4020.data.vipUse == 1,
                                                          json.result_Json_4020.data.vipEndTime,
                                                          json.result_Json_4020.data.vipFreeEndTime);
            Player.Instance().VipRemainDays = json.result_Json_4020.data.remainDay;

            // vipMax 7 gives VipEnergy 50 and 30 gives 100; other values leave VipEnergy
            // unchanged.
            if(json.result_Json_4020.data.vipMax == 7)
                Player.Instance().VipEnergy = 50;
            else if(json.result_Json_4020.data.vipMax == 30)
                Player.Instance().VipEnergy = 100;

            GlobalData.Instance().UserIndexID = json.result_Json_4020.data.userindex;
            MonoSingleton<Analytics.Adbrix>.Instance.UserID = json.result_Json_4020.data.userindex.ToString();

            // Full player state is loaded only when syncData is 6 or more; below that only the VIP
            // and user index data above is applied.
            if (json.result_Json_4020.data.syncData >= 6)
            {
            	if (ShopInvenMgr.Instance != null)
            	{
                	ShopInvenMgr.Instance.LoadShopInven();
                }
                
                SettingData.Instance().LoadData();
                SoundManager.Instance().SetVolume(SettingData.Instance().soundVolume);
                NGUITools.soundVolume = SettingData.Instance().soundVolume;

                Player player = Player.Instance();
                
                player.Reset();

                // Level and fish tank values from the server are passed minus one, e.g. userLv 5
                // is passed as 4.
                player.rankMan.SetCurRank4001(json.result_Json_4020.data.userLv - 1, 0, 0);
                RF2UI_Control.instance().popup_control.popup_GotchaUp.beforeRank = player.Rank;
                
                player.CurExp = json.result_Json_4020.data.userExp;
                player.NextExp = json.result_Json_4020.data.nextExp;
                player.TotalExp = json.result_Json_4020.data.totalExp;
                
                player.Coins = player.GetTempCoins = json.result_Json_4020.data.SC;
                player.Bucks = player.GetTempBucks = json.result_Json_4020.data.coin;
                // The gauge is a 0–100 integer scaled down, e.g. 75 becomes 0.75.
                player.SetTheHookBarValue = (float)json.result_Json_4020.data.gauge / 100.0f;
                
                player.SetItem(408, json.result_Json_4020.data.item408);
                player.SetItem(409, json.result_Json_4020.data.item409);
                player.SetItem(410, json.result_Json_4020.data.item410);
                player.SetItem(411, json.result_Json_4020.data.item411);
                player.SetItem(412, json.result_Json_4020.data.item412);
                player.SetItem(413, json.result_Json_4020.data.item413);
                player.SetItem(414, json.result_Json_4020.data.item414);
                player.SetItem(415, json.result_Json_4020.data.item415);
                player.SetItem(416, json.result_Json_4020.data.item416);
                player.SetItem(417, json.result_Json_4020.data.item417);
                player.SetItem(418, json.result_Json_4020.data.item418);
                
                player.Energy = json.result_Json_4020.data.energy;
                player.EnergyTime = json.result_Json_4020.data.energyTime;

                player.FishTanks.SetLevel(json.result_Json_4020.data.fishTank - 1);
                
                player.TempUpgrade = json.result_Json_4020.data.tempUpgrade;
                
                // 프렌드쉽 포인트
                json.mFriendEvent.SetFriendship_Point(json.result_Json_4020.data.fPoint);
                
                player.GaPoint = json.result_Json_4020.data.gaPoint;

                player.GotchaPoint = json.result_Json_4020.data.token;

                //물고기 무게 데이터
                try
                {
					// fishid and fishwe are comma lists paired by position, e.g. "3,7" and "1.5,0"
					// give fish 3 at size 1.5 and fish 7 at size 0.
					string[] fishWeightArray = json.result_Json_4020.data.fishid.Split(',');
					string[] tfishWeightArray = json.result_Json_4020.data.fishwe.Split(',');
                    
                    if (fishWeightArray.Length > 0 && tfishWeightArray.Length > 0)
                    {
                        for (int i = 0; i < fishWeightArray.Length; ++i)
                        {
                            FishData fishData
                                = GlobalData.Instance().GetFishDataOriginal(int.Parse(fishWeightArray[i].ToString()));
							// The invariant culture makes "1.5" parse with a decimal point on
							// every device locale.
							fishData.Size = float.Parse(tfishWeightArray[i].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            if(fishData.Size > 0)
                            {
                                player.FishTanks.LaodFishData(fishData);

								if (fishData.Size > player.FishTanks.GetBesFishSize((int)fishData.index))
								{
									player.FishTanks.SetBestSize((int)fishData.index, fishData.Size);
								}
                            }
                            
                        }
                    }
                }
                catch
                {
                    // Any failure in the fish loop (bad number, shorter weight list) ends it here;
                    // fish already loaded stay and the rest of the login continues.
                    Debug.Log("catch");
                }

                json.Game_GetQuestList();
                json.Energy_Sync();
                json.GetDailyMissionList();
                RF2UI_Control.instance().resetShowDailyBonus();


                json.DailyConnectCheck();
                json.GetChampTopRankerList();
                json.GetNowPlayMission();

                // Marks the first install once by writing "1" when the key is still "0".
                var tSaveData = PlayerPrefs.GetString("RF2FirstInstallCheck", "0");

                if (tSaveData.Equals("0"))
                {
                    PlayerPrefs.SetString("RF2FirstInstallCheck", "1");
                    PlayerPrefs.Save();
                }

                player.LoadUseItemState(GlobalData.Instance().UserIndexID);
            }
            
            // Runs for every ret 1 login, whatever the syncData value.
            Player.Instance().CheckEnergy = true;
            
            // The bad word list is dropped after login; OpenNickInputPopup fetches it again when
            // needed.
            if (badwords != null)
            {
                badwords.Clear();
                badwords = null;
            }

            Login_Popup.SetActive(false);
            nickInputPopup.SetActive(false);
            GameMain.Instance().NICKNAME = json.result_Json_4020.data.nickName;

            GetMapList();
            RF2UI_Control.instance().rival_Manager.RequestRewardData();
            // The coroutine runs up to its first yield now, so SaveLoginInfo below still runs
            // before StartUI.
            StartCoroutine(WaitPackets());

            // Stores the login details used by step 1 on the next launch.
            GlobalData.Instance().SaveLoginInfo();
		}
		else
		{
			PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
		}
        
        // Runs on every reply branch.
        Support.StopIndicator();
    }

    /// <summary>
    /// The success flag is not read; the connection counts as finished either way, which lets step
    /// 11 in Update go on.
    /// </summary>
    void OnConnectGPGS(bool success)
    {
        MonoSingleton<SocialMgr>.Instance.bLaunchGPGS = false;
        MonoSingleton<SocialMgr>.Instance.bFinishConnectGPGS = true;
    }

    
    /// <summary>
    /// Reply to request 2001; only ret 1 builds the list and reopens the popup, other replies leave
    /// badwords null.
    /// </summary>
    public void OnBadWordList(string wwwdata)
    {
        Result_2001 result_json = JsonFx.Json.JsonReader.Deserialize<Result_2001>(wwwdata);
        
        if (result_json.ret == 1)
        {
            badwords = new Dictionary<string, List<string>>();

            for (int i = 0; i < result_json.data.WordList.Count; i++)
            {
                // Each word is lowercased and bucketed by its first character, e.g. "abc", "axe"
                // and "bob" give {"a":[abc, axe], "b":[bob]}.
                string word = result_json.data.WordList[i].word.ToLower();
                string firstWord = word.Substring(0, 1);
                string badWord = word;

                if (badwords.ContainsKey(firstWord))
                {
                    badwords[firstWord].Add(badWord);
                }
                else
                {
                    badwords.Add(firstWord, new List<string>());
                    badwords[firstWord].Add(badWord);
                }
            }

        	// badwords is now non-null, so this second call opens the popup instead of sending the
        	// request again.
        	OpenNickInputPopup();
        }
    }

	/// <summary>
	/// The first call only fetches the bad word list; the popup opens from OnBadWordList once the
	/// list has arrived.
	/// </summary>
	void OpenNickInputPopup()
	{
		if (badwords == null)
        {
            RF2UI_Control.instance().facebook_json.SetJsonData(2001, false, OnBadWordList);
            return ;
        }
				
		RF2UI_Control.instance().blockPanel.SetActive(false);
    	keepGuestPopup.SetActive(false);
    	Login_Popup.SetActive(true);
    	Login_tween.ResetToBeginning();
		Login_tween.PlayForward();
        nickInputPopup.SetActive(true);

        MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("NickName_Popup");
	}

    void NickErrorClose()
    {
        nickErrorMsg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true when the nickname is rejected, after showing the reason for 1.5 seconds;
    /// returns false when it is accepted.
    /// </summary>
    public bool IsBadWord(string value)
    {
        value = value.ToLower();

        if (string.IsNullOrEmpty(nickInput.value))
        {
            nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("InputNick");
            nickErrorMsg.gameObject.SetActive(true);
            Invoke("NickErrorClose", 1.5f);
            return true ;
        }

        // The length rule counts characters of the lowercased name, e.g. "a" (1) and an
        // 11-character name both fail.
        if (value.Length < 2 || value.Length > 10)
        {
            nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("ErrorNick");
            nickErrorMsg.gameObject.SetActive(true);
            Invoke("NickErrorClose", 1.5f);
            return true;
        }
        // Check Special
        if (System.Text.RegularExpressions.Regex.IsMatch(value, @"[^a-zA-Z0-9가-힣]"))
        {
            // Reached when the name contains any character besides ASCII letters, digits and
            // Hangul syllables, e.g. a space or "_".
            nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("SpecialNick");
            nickErrorMsg.gameObject.SetActive(true);
            Invoke("NickErrorClose", 1.5f);
            return true;
        }
        //비속어체크
        for (int index = 0; index < value.Length; index++)
        {
            // For each character of the name, only the words in that character's bucket are
            // tested, and a word matches anywhere in the name, e.g. "xabcx" fails on the bucket
            // 'a' entry "abc".
            string sFirst = value.Substring(index, 1);
            if (badwords.ContainsKey(sFirst))
            {
                List<string> vwlist = badwords[sFirst];
                for (int i = 0; i < vwlist.Count; i++)
                {
                    if (value.Contains(vwlist[i]))
                    {
                        nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("BadNick");;
                        nickErrorMsg.gameObject.SetActive(true);
                        Invoke("NickErrorClose", 1.5f);
                        return true;
                    }
                }
            }
        }

        int startIndex = -1; // index shift after remove() method.
        for (int i = 0, length = value.Length; i < length; ++i)
        {
        	char k = value[i];
            // 한글일 경우
            if (k >= '\uAC00' && k <= '\uD7AF')
            {
                if (startIndex == -1)
                {
                    startIndex = (i + 1);
                }
                else
                {
                    int lengthForRemove = (i - startIndex);

                    if (lengthForRemove == 0)
                    {
                        startIndex = (i + 1);
                    }
                    else
                    {
                        value = value.Remove(startIndex, lengthForRemove);
                        startIndex = -1;

                        length = value.Length;

                        i = -1;
                    }
                }
            }
        }
        
        // Every check passed, so the name is accepted.
        return false;
    }

    /// <summary>
    /// Called once WaitPackets has seen all three packets; it ends by switching to the MapSelect
    /// scene.
    /// </summary>
    void StartUI()
	{
        if (GameObject.FindGameObjectWithTag("MapCamera") != null)
            Destroy(GameObject.FindGameObjectWithTag("MapCamera"));

        GlobalData.Instance().CheckStart = true;

        // Runs only on the first pass, since it sets IsCheckBucksSync_MainUI and also loads the
        // player's own friend texture.
        if (GlobalData.Instance().IsCheckBucksSync_MainUI == false)
        {
            FileIO.Instance().AchivementLoad();
            GameCenterData.CheckAchievement();
            GlobalData.Instance().IsCheckBucksSync_MainUI = true;
            RF2UI_Control.instance().GetFaceBookFriendsTextureMy();
        }

        // Achievements are loaded and checked on every pass, even when the block above already did
        // so.
        Support.RequestItem();
        FileIO.Instance().AchivementLoad();
        GameCenterData.CheckAchievement();
        Support.StopIndicator();
        GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
    } 

    public void EndUI()
    {
        FileIO.Instance().AchivementLoad();
        GameCenterData.CheckAchievement();
    }

    void GetMapList()
	{
        //맵리스트 받아오기
        RF2UI_Control.instance().facebook_json.SetJsonData (5017, false, null);
    }

    /// <summary>
    /// Waits in order for result_Json_2040, the daily album check and rival setup; each do-while
    /// yields at least one frame before its test.
    /// </summary>
    IEnumerator WaitPackets()
	{
		do
        {
        	yield return null;
        } while (RF2UI_Control.instance().facebook_json.result_Json_2040 == null);

        do
        {
            yield return null;
        } while( !DailyAlbum.Instance.isCheckDailyAlbum );

        do
        {
            yield return null;
        } while (!RF2UI_Control.instance().rival_Manager.IsInitRival);

    	RF2UI_Control.instance().blockPanel.SetActive(false);

        StartUI();
	}

    public void CheckUnLoadResource()
    {
        StartCoroutine(UnloadResources());
    }

	/// <summary>
	/// Releases NGUI draw calls at the end of the frame, waits for the unused asset unload to
	/// finish and then runs a garbage collection.
	/// </summary>
	private IEnumerator UnloadResources()
	{
        yield return new WaitForEndOfFrame();
        UIDrawCall.ReleaseAll();
        yield return Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
