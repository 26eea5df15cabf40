/*
 * Switches the game's linked social account to Facebook, Google Play Games or Game Center from a
 * popup. A button click either sends the change at once or starts a login first. Facebook goes
 * through SDK init, login and a profile request by callbacks, while the Google and Game Center
 * paths set a wait flag that Update polls until the connection finishes. Every path backs up
 * GlobalData's FACEBOOKID and FACEBOOKNAME, stores the new ID and login_SocialType (1 Facebook, 2
 * Google, 3 Game Center), then calls facebook_json.SetJsonData with 4024 and OnChangeComplete. The
 * server result sets popupKind, which OnPopupYes reads to finish, reload or roll back the change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Facebook.Unity;
using Facebook.MiniJSON;


public class AccountMgr : MonoBehaviour
{
    /// <summary>
    /// Records which server-result popup is open so OnPopupYes knows how to react; NONE means no
    /// answer is expected.
    /// </summary>
    public enum POPUP_ID
    {
        NONE = 0,
        NEW_ACCOUNT = 127,
        REPLACE_ACCOUNT = 128,
    }

    /// <summary>
    /// Profile fields from the Facebook profile response; CallbackFacebookAPI clears and refills
    /// them on each response.
    /// </summary>
    private string first_name = string.Empty;
    private string uName = string.Empty;
    private string userId = string.Empty;
    private string userEmail = string.Empty;
    private string userName = string.Empty;

    public UILabel labInfoUp;
	public UILabel labInfoDown;
	public UILabel labClose;
    
    /// <summary>
    /// Overlay shown while a login or server request is pending; while it is active, CheckBackKey
    /// keeps the popup open.
    /// </summary>
    public GameObject goWaitBlock;

    public GameObject GoogleLoginBtn;
    public GameObject GameCenterLoginBtn;
    
    /// <summary>
    /// Previous ID and name, saved before each change attempt so ChangeAccountFail can restore
    /// them.
    /// </summary>
    public string backup_facebookID;
    public string backup_userName;

    POPUP_ID popupKind;

    /// <summary>
    /// Set by OnClickBtn when a connection was started; Update polls them and clears each one once
    /// its connection finishes.
    /// </summary>
    private bool m_bWaitGoogleLogin;
    private bool m_bWaitGameCenterLogin;

    void Start()
    {
        // Starts with no pending request and only the Google button visible.
        goWaitBlock.SetActive(false);
        popupKind = POPUP_ID.NONE;

        GoogleLoginBtn.SetActive(true);
        GameCenterLoginBtn.SetActive(false);
    }

    void Update()
    {
        // Only one wait is handled per frame, and the Google wait takes priority.
        if (m_bWaitGoogleLogin)
        {
            // bFinishConnectGPGS was set to false before ConnectSocial, so it turns true only when
            // this connection attempt ends.
            if (SocialMgr.Instance.bFinishConnectGPGS)
            {
                // On a reported connection the change is sent; otherwise only the overlay is
                // hidden and nothing is sent.
                if (Support.IsGameCenterConnect())
                {
                    SendChangeToGoogle();
                }
                else
                {
                    goWaitBlock.SetActive(false);
                }

                m_bWaitGoogleLogin = false;
            }
        }
        else if (m_bWaitGameCenterLogin)
        {
            // The Game Center path waits the same way, on Support.IsFinishGameCenterConnect.
            if (Support.IsFinishGameCenterConnect())
            {
                if (Support.IsGameCenterConnect())
                {
                    SendChangeToGameCenter();
                }
                else
                {
                    goWaitBlock.SetActive(false);
                }

                m_bWaitGameCenterLogin = false;
            }
        }
    }

    public void OnClickBtn(GameObject go)
    {
        // Dispatches on the clicked object's name; other names are ignored.
        switch(go.name)
        {
            case "FaceBook_Btn":
                // When Facebook is already logged in, the click does nothing.
                if (!FB.IsLoggedIn)
                {
                    goWaitBlock.SetActive(true);

                    CallFBInit();
                }
                break;
            case "GooglePlus_Btn":
                goWaitBlock.SetActive(true);

                // Already connected: the change is sent at once; otherwise a connection is started
                // and Update sends the change later.
                if (Support.IsGameCenterConnect())
                {
                    SendChangeToGoogle();
                }
                else
                {
                    // Cleared before connecting so a finished flag from an earlier attempt is not
                    // taken for this one.
                    SocialMgr.Instance.bFinishConnectGPGS = false;
                    m_bWaitGoogleLogin = true;

					SocialMgr.Instance.ConnectSocial();
                }
                break;
            case "GameCenter_Btn":
                goWaitBlock.SetActive(true);

                if (Support.IsGameCenterConnect())
                {
                    SendChangeToGameCenter();
                }
                else
                {
					SocialMgr.Instance.ConnectSocial();
                    m_bWaitGameCenterLogin = true;
                }
                break;
            case "2_BTN_Close":
                ClosePopup();
                break;
        }
    }

    /// <summary>
    /// Fills the texts and resets wait flags, overlay and popupKind so nothing left over from a
    /// previous opening fires, then shows the popup.
    /// </summary>
    public void OpnePopup()
    {
		labInfoUp.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(23);              
		labInfoDown.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(20);
		labClose.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Close");        

        m_bWaitGoogleLogin = false;
        m_bWaitGameCenterLogin = false;
        goWaitBlock.SetActive(false);

        popupKind = POPUP_ID.NONE;

        this.gameObject.SetActive(true); 
    }

    public void ClosePopup()
    {
        goWaitBlock.SetActive(false);
        popupKind = POPUP_ID.NONE;

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns false when the popup is hidden so the caller can handle the key; otherwise it
    /// consumes the key, closing the popup only when no overlay is shown.
    /// </summary>
    public bool CheckBackKey()
    {
        if (!this.gameObject.activeSelf)
            return false;

        // 로딩창이 없을때
        if (!goWaitBlock.activeSelf)
        {
            ClosePopup();
            return true;
        }

        return true;
    }

    void SendChangeToGoogle()
    {
        // plus로 로그인 시도해서 서버한테 이미 플레이어로 존재하면 로그인 아니고 계정 변경만 시도하고 있음 def#7931
        backup_facebookID = GlobalData.Instance().FACEBOOKID;
        backup_userName = GlobalData.Instance().FACEBOOKNAME;

        // Only the ID is replaced, with the Google Play Games user's id; the name is backed up but
        // left as it is.
        GlobalData.Instance().FACEBOOKID = Social.localUser.id;
        GlobalData.Instance().login_SocialType = 2;

        RF2UI_Control.instance().facebook_json.SetJsonData(4024, true, OnChangeComplete);
    }

    void SendChangeToGameCenter()
    {
        // plus로 로그인 시도해서 서버한테 이미 플레이어로 존재하면 로그인 아니고 계정 변경만 시도하고 있음 def#7931
        backup_facebookID = GlobalData.Instance().FACEBOOKID;
        backup_userName = GlobalData.Instance().FACEBOOKNAME;

        // Same backup and request as the Google path, with the Game Center ID and social type 3.
        GlobalData.Instance().FACEBOOKID = Support.GetGameCenterID();
        GlobalData.Instance().login_SocialType = 3;

        RF2UI_Control.instance().facebook_json.SetJsonData(4024, true, OnChangeComplete);
    }

    /// <summary>
    /// Initializes the Facebook SDK if needed; either way OnInitComplete continues the flow.
    /// </summary>
    void CallFBInit()
    {
        if (!FB.IsInitialized)
        {
            Support.InitFacebook(OnInitComplete);
        }
        else
        {
            OnInitComplete();
        }
    }

    void OnInitComplete()
    {
        // Records the login state, then skips the login dialog when a session already exists.
        Support.IsLoginFB = FB.IsLoggedIn;

        if (FB.IsLoggedIn)
        {
            startFbAPI();
        }
        else
        {
            CallFBLogin();
        }
    }

    void CallFBLogin()
    {
        Support.LoginFacebook(LoginCallback);
    }

    /// <summary>
    /// A null result, an error, a cancel or an empty raw result ends the attempt: the overlay is
    /// hidden and bLaunchFacebook cleared. Only a non-empty RawResult goes on to the profile
    /// request, with social type 1.
    /// </summary>
    void LoginCallback(ILoginResult result)
    {
        if (result == null)
        {
            goWaitBlock.SetActive(false);
            GlobalData.Instance().bLaunchFacebook = false;
            return;
        }

        if (!String.IsNullOrEmpty(result.Error))
        {
            goWaitBlock.SetActive(false);
            GlobalData.Instance().bLaunchFacebook = false;
        }
        else if (result.Cancelled)
        {
            goWaitBlock.SetActive(false);
            GlobalData.Instance().bLaunchFacebook = false;
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
            GlobalData.Instance().login_SocialType = 1; 
            startFbAPI();
        }
        else
        {
            goWaitBlock.SetActive(false);
            GlobalData.Instance().bLaunchFacebook = false;
        }
    }

    void startFbAPI()
    {
        // Requests the user's profile fields; the response arrives in CallbackFacebookAPI.
        FB.API("me?fields=id,name,email,first_name,friends", HttpMethod.GET, CallbackFacebookAPI);
    }

    /// <summary>
    /// Returns friends.data from a profile response, or an empty list when there is no friends key.
    /// If the response is not a JSON object, dict is null and TryGetValue throws.
    /// </summary>
    public static List<object> DeserializeJSONFriends(string response)
    {
        Dictionary<string, object> dict = Json.Deserialize(response) as Dictionary<string, object>;
        object friends;
        List<object> friendList = new List<object>();

        if (dict.TryGetValue("friends", out friends))
        {
            friendList = (List<object>)(((Dictionary<string, object>)friends)["data"]);
        }

        return friendList;
    }

    /// <summary>
    /// Fields are cleared first so values from an earlier response cannot carry into this one;
    /// missing keys leave them empty.
    /// </summary>
    void CallbackFacebookAPI(IResult result)
    {
        first_name = string.Empty;
        uName = string.Empty;
        userId = string.Empty;
        userEmail = string.Empty;
        userName = string.Empty;
		Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! CallbackFacebookAPI");
        IDictionary<string, object> resultObject = result.ResultDictionary;
        RF2UI_Control TempFaceBooKObject = RF2UI_Control.instance();
        
        if (resultObject.ContainsKey("email"))
        {
            userEmail = resultObject["email"].ToString();
        }
        if (resultObject.ContainsKey("first_name"))
        {
            first_name = resultObject["first_name"].ToString();
        }
        if (resultObject.ContainsKey("name"))
        {
            uName = resultObject["name"].ToString();
        }

        if (resultObject.ContainsKey("id"))
        {
            userId = resultObject["id"].ToString();
        }

        // userName stays empty when no name came back.
        if (!string.IsNullOrEmpty(uName))
        {
			userName = uName;
		}
		
        if(string.IsNullOrEmpty(userEmail))		//email정보를 동의 안해줄경우 사용자 ID값으로 입력하게 해놓음
        {
			// Example: with no email granted and id "123", userEmail becomes "123", which is then
			// stored as FACEBOOKID.
			userEmail = userId;
		}

        TempFaceBooKObject.SetUserFirstName(first_name);                          			
		TempFaceBooKObject.SetFaceBookUserID_Long(userId);

        // plus로 로그인 시도해서 서버한테 이미 플레이어로 존재하면 로그인 아니고 계정 변경만 시도하고 있음 def#7931
        backup_facebookID = GlobalData.Instance().FACEBOOKID;
        backup_userName = GlobalData.Instance().FACEBOOKNAME;

        // Unlike the Google and Game Center paths, the name is replaced here as well.
        GlobalData.Instance().FACEBOOKID = userEmail;
        GlobalData.Instance().FACEBOOKNAME = userName;
		GlobalData.Instance().bLaunchFacebook = false;
        GlobalData.Instance().login_SocialType = 1;

        RF2UI_Control.instance().facebook_json.SetJsonData(4024, true, OnChangeComplete);
    }

    /// <summary>
    /// Commits a successful change: saves login info, refreshes the account and setting-login
    /// buttons, then closes the popup.
    /// </summary>
    public void ChangeAccountDone()
    {
        GlobalData.Instance().SaveLoginInfo();

        RF2UI_Control.instance().firend_Manager.SetAccountBtn();
		RF2UI_Control.instance().popup_control.ChangeSettingLoginBtn();

        ClosePopup();
    }

    /// <summary>
    /// Rolls back a failed change by restoring the backed-up ID and name, clearing the Facebook
    /// first name, user ID ("-1") and friends, setting social type -1, and saving that state.
    /// </summary>
    public void ChangeAccountFail()
    {
        RF2UI_Control TempControlObject = RF2UI_Control.instance();

        GlobalData.Instance().FACEBOOKID = backup_facebookID;
        GlobalData.Instance().FACEBOOKNAME = backup_userName;

        TempControlObject.SetUserFirstName(string.Empty);
		TempControlObject.SetFaceBookUserID_Long("-1");
        RF2UI_Control.instance().SetFaceBookFriendsID_Long(null);

        // Json_4024 maps social type -1 to userid "-1".
        GlobalData.Instance().login_SocialType = -1;

        GlobalData.Instance().SaveLoginInfo();
    }

    /// <summary>
    /// Handles the reply by its ret field: 0 rolls back and shows a failure popup, 1 shows an OK
    /// popup for a new account, and 2 asks yes or no about replacing. Any other value sets no
    /// popupKind. The overlay is hidden in every case.
    /// </summary>
    void OnChangeComplete(string wwwdata)
    {        
        Result_JsonBase _temJson = JsonFx.Json.JsonReader.Deserialize<Result_JsonBase>(wwwdata);

        if (_temJson.ret == 0)
        {
            ChangeAccountFail();
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
        }
        else if (_temJson.ret == 1)
        {
            popupKind = POPUP_ID.NEW_ACCOUNT;
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10126, RF2UI_Popup_Control.PopupType.PB_OK);
        }
        else if (_temJson.ret == 2)
        {
            popupKind = POPUP_ID.REPLACE_ACCOUNT;
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10127, RF2UI_Popup_Control.PopupType.PB_YESNO);
        }

        goWaitBlock.SetActive(false);
    }

    /// <summary>
    /// Answer for the popup opened by OnChangeComplete; popupKind is reset at the end, so a second
    /// call does nothing.
    /// </summary>
    public void OnPopupYes(bool bYes)
    {
        if (popupKind == POPUP_ID.REPLACE_ACCOUNT)
        {
            if(bYes)
            {
                // Yes to replace: the new login is saved and scene 1 is loaded asynchronously.
                GlobalData.Instance().SaveLoginInfo();

                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
            }
            else
            {
                // 로그인 실패시
                if (GlobalData.Instance().login_SocialType == 1)
                    FB.LogOut();

                ChangeAccountFail();
            }
        }
        else if (popupKind == POPUP_ID.NEW_ACCOUNT)
        {
            // The new-account popup has only an OK button, so bYes is not checked here.
            ChangeAccountDone();
        }

        popupKind = POPUP_ID.NONE;
    }
}
