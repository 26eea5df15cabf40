/*
 * Drives the friend buttons of the main UI and an inbox window that has a gift tab and a mail tab.
 * On first open the inbox window is loaded from an asset bundle, and its buttons are wired to send
 * clicks back to OnClick_Inbox_Panel. Server requests go through mRF2UI_Control.facebook_json.
 * When replies arrive, SetInbox and SetInbox_Mail_List rebuild the rows from the stored result
 * objects. They also feed counts into three counters, which SetDotInfo turns into notification
 * dots. Gift rows load sender pictures in a coroutine that caches them through FriendID.
 */
using System.Collections;
using UnityEngine;
using System;


public class FriendEvent : MonoBehaviour
{
	public RF2UI_Control mRF2UI_Control;
	public GameObject pref_InBox_Receive;
	public GameObject pref_InBox_Mail;
	public UIGrid grid_InBox_Receive;
	public UIGrid grid_InBox_Mail;
	public Transform m_Inbox_Grid_Transform;
	public Transform m_Inbox_Mail_Grid_Transform;
    public GameObject Friend_BTN_Panel;
    public GameObject[] Friend_Panel_Popup;
    public UILabel[] m_Friendship_Points;

	/// <summary>
	/// Gift rows created by SetInbox, one per entry. Stays null until the first non-empty gift
	/// list, and slots are nulled as rows are destroyed.
	/// </summary>
	private GameObject[] go_Inbox_list;
	/// <summary>
	/// Mail rows created by SetInbox_Mail_List, indexed the same way as result_Json_4010.mailList.
	/// </summary>
	private GameObject[] go_Inbox_mail_list;

	public GameObject Inbox_Panel;
	public UILabel Inbox_Count;
	public UISlider Inbox_gauge_bar;
	public GameObject Inbox_Gift_Panel;
	public GameObject Inbox_Mail_Panel;
	/// <summary>
	/// The loaded inbox window instance. While it is non-null, CreateInBoxPanel skips loading, and
	/// CheckBackKeyInBox treats the window as existing.
	/// </summary>
	GameObject TempInBox_frefab;

	/// <summary>
	/// CreateInBoxPanel fills slots 3 and 4 with the gift and mail empty-list labels, so the array
	/// needs at least five entries.
	/// </summary>
	public GameObject[] Empty_Text;

	public GameObject go_dot_mail;
	public GameObject go_dot_album;
	public GameObject go_dot_friend;
	/// <summary>
	/// Counters behind the dots. Mail plus friend message count drives the mail dot, and the invite
	/// count drives the friend dot.
	/// </summary>
	int m_iMailCount;
	int m_iInviteCount;
	int m_iFMessageCount;

	public GameObject goBtnGoogle;
	public GameObject goBtnGameCenter;
	public GameObject goBtnConnectAccount;
	// Use this for initialization
	void Start ()
	{
		// Shows zero and stores zero in Player until a real friendship point value is set.
		SetFriendship_Point(0);
	}

    public void ShowFriend_BTN_Panel(bool bShow)
    {
		Friend_BTN_Panel.SetActive(bShow);

		// The account button is shown only while login_SocialType is -1. The Google button is
		// shown and the Game Center button hidden whenever the panel opens.
		if (bShow){
			goBtnGoogle.SetActive(true);
			goBtnGameCenter.SetActive(false);

			goBtnConnectAccount.SetActive(GlobalData.Instance().login_SocialType == -1);
			goBtnGoogle.SetActive(true);
			goBtnGameCenter.SetActive(false);
		
		}
    }

	public void SetAccountBtn()
	{
		goBtnConnectAccount.SetActive(GlobalData.Instance().login_SocialType == -1);
	
	}

	/// <summary>
	/// Loads and wires the inbox window only when none exists, so these lookups run again only
	/// after DestroyInBoxPanel. Every FindChild name is a path inside the prefab; if one is renamed
	/// there, the lookup returns null and the line using it throws.
	/// </summary>
	void CreateInBoxPanel()
	{
		if( TempInBox_frefab == null )
		{
			TempInBox_frefab = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "Inbox_Panel");

			// Parents the window under the sibling Inbox_Panel_Point and resets its local
			// transform so it sits exactly on that anchor.
			TempInBox_frefab.transform.parent = transform.parent.FindChild("Inbox_Panel_Point");
			TempInBox_frefab.transform.localPosition = Vector3.zero;
			TempInBox_frefab.transform.localRotation = Quaternion.identity;
			TempInBox_frefab.transform.localScale = Vector3.one;
		
			// The close, gift tab, mail tab and receive-all buttons all message
			// OnClick_Inbox_Panel on this object, which tells them apart by GameObject name.
			TempInBox_frefab.transform.FindChild("Base_page_grp").FindChild("181_xBtn").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
			TempInBox_frefab.transform.FindChild("Base_page_grp").FindChild("181_xBtn").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_Inbox_Panel";
		
			UIButtonMessage targetBtn = TempInBox_frefab.transform.FindChild("Base_page_grp").FindChild("185_0_Inbox_deActive").gameObject.GetComponent<UIButtonMessage>();
			targetBtn.target = this.gameObject;
			targetBtn.functionName = "OnClick_Inbox_Panel";

			UIButtonMessage targetBtn2 = TempInBox_frefab.transform.FindChild("Base_page_grp").FindChild("185_1_Mail_deActive").gameObject.GetComponent<UIButtonMessage>();
			targetBtn2.target = this.gameObject;
			targetBtn2.functionName = "OnClick_Inbox_Panel";

			TempInBox_frefab.GetComponent<InBox>().ChangeLange_InBox();

			// Rebinds the public fields to objects inside the new instance, replacing whatever
			// they held before, so later code works on this copy.
			Inbox_Panel = TempInBox_frefab;
			Inbox_Count = TempInBox_frefab.transform.FindChild("05_Inbox_page_grp").FindChild("190_0_Inbox_tab").gameObject.GetComponent<UILabel>();
			Inbox_gauge_bar = TempInBox_frefab.transform.FindChild("05_Inbox_page_grp").FindChild("250_gauge_frame").GetComponent<UISlider>();
			Inbox_Gift_Panel = TempInBox_frefab.transform.FindChild("05_Inbox_page_grp").gameObject;
			Inbox_Mail_Panel = TempInBox_frefab.transform.FindChild("06_Mail_page_grp").gameObject;
			grid_InBox_Receive = TempInBox_frefab.transform.FindChild("05_Inbox_page_grp").FindChild("Scroll View").FindChild("Grid").gameObject.GetComponent<UIGrid>();
			grid_InBox_Mail = TempInBox_frefab.transform.FindChild("06_Mail_page_grp").FindChild("2_ScrollGrp").FindChild("2_InnerWindow").FindChild("Scroll View").FindChild("Grid").gameObject.GetComponent<UIGrid>();
		
			m_Inbox_Grid_Transform = TempInBox_frefab.transform.FindChild("05_Inbox_page_grp").FindChild("Scroll View").FindChild("Grid");
			m_Inbox_Mail_Grid_Transform = TempInBox_frefab.transform.FindChild("06_Mail_page_grp").FindChild("2_ScrollGrp").FindChild("2_InnerWindow").FindChild("Scroll View").FindChild("Grid");

			TempInBox_frefab.transform.FindChild("Base_page_grp").FindChild("185_1_Mail_deActive").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
			TempInBox_frefab.transform.FindChild("Base_page_grp").FindChild("185_1_Mail_deActive").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_Inbox_Panel";

			Empty_Text[3] = TempInBox_frefab.transform.FindChild("05_Inbox_page_grp").FindChild("Empty_inbox_Label").gameObject;
			Empty_Text[4] = TempInBox_frefab.transform.FindChild("06_Mail_page_grp").FindChild("Empty_inbox_mail_Label").gameObject;

			UIButtonMessage targetBtn3 = Inbox_Gift_Panel.transform.FindChild("ReceiveAll").FindChild("181_ReceiveAll").gameObject.GetComponent<UIButtonMessage>();
			targetBtn3.target = this.gameObject;
			targetBtn3.functionName = "OnClick_Inbox_Panel";
			// Receive-all stays hidden until SetInbox finds at least one gift.
			Inbox_Gift_Panel.transform.FindChild("ReceiveAll").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Destroys the window and clears the reference so the next ShowInBox_Panel(true) loads a fresh
	/// copy.
	/// </summary>
	public void DestroyInBoxPanel()
	{
		if( TempInBox_frefab != null )
		{
			Destroy(TempInBox_frefab);
		}
		TempInBox_frefab = null;
	}

	/// <summary>
	/// Callback for the Google connect request; it clears the launch flag whatever the result.
	/// </summary>
	private void OnConnectGPGS(bool success)
	{
		MonoSingleton<SocialMgr>.Instance.bLaunchGPGS = false;
	}

	/// <summary>
	/// Routes main panel buttons by GameObject name. The quest and heart buttons do nothing while
	/// the recharge or shop screen is active, and the Game Center button and unknown names are
	/// ignored.
	/// </summary>
	public void OnClick_BTN_Panel( GameObject go )
	{
		switch( go.name )
		{
		case "197_quest_btn" :// 의뢰 버튼
			if (RechargePurchase.Instance.IsActive)
			{
				return;
			}
			
			RF2UI_Control.instance().popup_control.ShowQuest_030_Window(1, 0, 0);
			break;
		case "197_album_btn" :
			RF2UI_Control.instance().OnClickBTN(go);
			break;
		case "197_inbox_btn" :
			ShowInBox_Panel(true);
			break;
		case "197_heard_btn" :
			if (ShopInvenMgr.Instance.IsActive) {
				return;
			}
			mRF2UI_Control.ShowFriendPointPopup();
			break;
		case "197_friend_btn" :
			Friend_Panel.Instance.OpenFriendPanel();
			break;
		case "197_google_btn":
			Support.RequestConnectGPGS(new Action<bool>(OnConnectGPGS), true);
			break;
		case "197_gamecenter_btn":
			break;

		case "197_ConnectAccount_btn":
			mRF2UI_Control.popup_control.ShowAccountMgrPopup();
			break;
		default : break;
		}
	}

	/// <summary>
	/// Only popup slot 0 is used here. Closing it with the x button in the battle scene also shows
	/// the battle view group again.
	/// </summary>
	public void OnClick_Friend_Panel( GameObject go )
	{
		switch( go.name )
		{
		case "202_gift_sprite" :
			Show_Friend_Panel_Popup(0, true);
			break;
		case "450_xBtn" :
			Show_Friend_Panel_Popup(0, false);
			if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
			{
				BattleUI.Instance().View_Grp.SetActive(true);
			}
			break;
		case "440_positive_btn" :
			Show_Friend_Panel_Popup(0, false);
			break;
		case "BTN_OFF_back" :
			break;
		case "BTN_ON_back" :
			// The on button asks for confirmation with general popup 59, while the off button does
			// nothing.
			mRF2UI_Control.popup_control.ShowGeneralPopup(59, RF2UI_Popup_Control.PopupType.PB_YESNO);
			break;
		default : break;
		}
	}

	/// <summary>
	/// Destroys existing gift and mail rows and nulls their slots, keeping the arrays. The
	/// empty-list labels are turned back on only when a gift array exists, so before any gift reply
	/// they are left as they were.
	/// </summary>
	void initInboxList()
	{
		if( go_Inbox_list != null )
		{
			for (int i = 0; i < go_Inbox_list.Length; i++)
			{
				if (go_Inbox_list[i] != null)
				{
					GameObject.Destroy(go_Inbox_list[i]);
					go_Inbox_list[i] = null;
				}
			}
			Empty_Text[3].SetActive(true);
			Empty_Text[4].SetActive(true);
		}
		if( go_Inbox_mail_list != null )
		{
			for (int i = 0; i < go_Inbox_mail_list.Length; i++)
			{
				if (go_Inbox_mail_list[i] != null)
				{
					GameObject.Destroy(go_Inbox_mail_list[i]);
					go_Inbox_mail_list[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// Returns true only when the window was open and got closed, so a back key handler knows the
	/// key was used. Whenever the window exists it is destroyed, open or not, and the next open
	/// reloads it.
	/// </summary>
	public bool CheckBackKeyInBox()
	{
		bool ret = false;
		if( TempInBox_frefab != null )
		{
			if( Inbox_Panel.activeSelf )
			{
				ShowInBox_Panel(false);
				initInboxList();
				ret = true;
			}
			DestroyInBoxPanel();
		}
		return ret;

	}

	public void OnClick_Inbox_Panel( GameObject go )
	{
		switch( go.name )
		{
		case "181_xBtn" :
			CheckBackKeyInBox();
			break;
		case "BTN_Receive_back" :
			// Gift row buttons carry the gift index in InboxPindex, set by SetInbox.
			long pIndx = go.GetComponent<InboxPindex>().pIndex;

			mRF2UI_Control.facebook_json.Friend_GetGift(pIndx);
			break;
		case "185_0_Inbox_deActive" :
			// Switching tabs clears both lists and then requests the chosen tab's list; the rows
			// are rebuilt when the reply arrives.
			initInboxList();
			Inbox_Gift_Panel.SetActive(true);
			Inbox_Mail_Panel.SetActive(false);

			mRF2UI_Control.facebook_json.Friend_MyGift_List();
			break;
		case "185_1_Mail_deActive" :
			initInboxList();
			Inbox_Gift_Panel.SetActive(false);
			Inbox_Mail_Panel.SetActive(true);

			mRF2UI_Control.facebook_json.GetMailList();
			break;
		case "BTN_Receive_back_mail" :
			// The collider is disabled first so a second tap cannot send the same claim again
			// before the list is rebuilt.
			go.GetComponent<Collider>().enabled = false;
			long rPindex = go.GetComponent<InboxPindex>().pIndex;
			int rItemType = go.GetComponent<InboxPindex>().rewardItemType;
			int rItemAmount = go.GetComponent<InboxPindex>().rewardItemAmount;

			mRF2UI_Control.facebook_json.GetInboxMail(rPindex, rItemType ,rItemAmount);
			break;
		case "181_ReceiveAll" :
			mRF2UI_Control.facebook_json.Friend_GetGiftAll();
			break;
		default : break;
		}
	}	
	/// <summary>
	/// Returns true when the friend window was open and has been closed by this call.
	/// </summary>
	public bool CheckBackKeyFriendPanel()
	{
		bool ret = false;
		
		if (NGUITools.GetActive(Friend_Panel.Instance.mainWindow)) {
			Friend_Panel.Instance.CloseFriendPanel();
			ret = true;
		}
		return ret;
	}

   /// <summary>
   /// Shows the value in the first label, stores it in Player, and refreshes red dots with the
   /// current UTC time in milliseconds.
   /// </summary>
   public void SetFriendship_Point( int fPoint )
    {
        m_Friendship_Points[0].text = fPoint.ToString();
		Player.Instance().FriendPoint = fPoint;

		ReddotManager.Instance.SetRedDot(GotchaUI.UtcNowMilliseconds);
    }

	/// <summary>
	/// Coroutine that sets a row's sender picture. Pictures are cached in FriendID under "f_" plus
	/// the numeric id for non-Google senders, or "g_" plus the string id for Google senders, and a
	/// cache hit is applied at once. On a miss it downloads and caches the picture, waits three
	/// seconds, then applies it only if the target still exists. A failed request leaves the
	/// picture unchanged.
	/// </summary>
	IEnumerator GetTexture_FacebookFriend(long longId, string longId2, int socialType,GameObject go)
	{
		string socialID = string.Empty;
		if (socialType != (int)MeType.GOOGLE)
		{
			socialID = "f_" + longId.ToString();

			Texture2D tex = FriendID.GetFriendPics(socialID);
			if(tex == null)
			{
				using (WWW www = new WWW( "https://graph.facebook.com/"+longId+"/picture"))
				{
					yield return www;  
					if (string.IsNullOrEmpty(www.error)) {
						FriendID.AddFriendPics(socialID,www.texture);
						yield return new WaitForSeconds(3f);
						
						if(go != null)
						{
							go.GetComponent<UITexture>().mainTexture = www.texture;
						}
					}
				}
			}
			else
			{
				if(go != null)
				{
					go.GetComponent<UITexture>().mainTexture = tex;
				}
				
			}
		}
		else if (socialType == (int)MeType.GOOGLE)
		{
			socialID = "g_" + longId2;
			
			Texture2D tex = FriendID.GetFriendPics(socialID);
			if (tex == null)
			{
				// Google pictures need two requests. The profile lookup returns JSON whose
				// image.url is then downloaded, and if the lookup fails pUrl stays null and
				// nothing more is fetched.
				string pUrl = null;
				using (WWW www = new WWW("https://www.googleapis.com/plus/v1/people/" + longId2 + "?fields=image&key=YOUR_GOOGLE_API_KEY"))
				{
					yield return www;
					if (string.IsNullOrEmpty(www.error))
					{
						Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(www.text);


						pUrl = result.image.url;
					}
					
				}
				if (pUrl != null)
				{
					using (WWW www = new WWW(pUrl))
					{
						yield return www;  
						if (string.IsNullOrEmpty(www.error)) {
							FriendID.AddFriendPics(socialID,www.texture);
							yield return new WaitForSeconds(3f);
							
							if(go != null)
							{
								go.GetComponent<UITexture >().mainTexture = www.texture;
							}
						}
					}
				}
				
			}
			else
			{
				if(go != null)
				{
					go.GetComponent<UITexture>().mainTexture = tex;
				}
				
			}
		}
	}
    /// <summary>
    /// Back key handler for friendship points popup slot 0; it returns whether the popup was open
    /// and closed.
    /// </summary>
    public bool CheckBackKeyFriendshipPoints_Popup()
    {
        bool ret = false;

        if (Friend_Panel_Popup[0].activeSelf)
        {
            Show_Friend_Panel_Popup(0, false);
            ret = true;
        }
        return ret;
    }


    /// <summary>
    /// Only kind 0 is handled, and other values are ignored.
    /// </summary>
    void Show_Friend_Panel_Popup(int kind, bool bShow)
    {
        switch (kind)
        {
            case 0:
            Friend_Panel_Popup[kind].SetActive(bShow);
            break;
        }
    }

    /// <summary>
    /// Opening creates the window if needed, clears old rows, starts on the mail tab and sends
    /// request 4010. The mail rows appear later, when SetInbox_Mail_List runs. Closing only hides
    /// the window and needs Inbox_Panel to be set.
    /// </summary>
    public void ShowInBox_Panel( bool bShow )
	{
		if (bShow) {
			CreateInBoxPanel ();
			Inbox_Panel.SetActive (true);
			initInboxList ();
		
			Inbox_Gift_Panel.SetActive (false);
			Inbox_Mail_Panel.SetActive (true);
		
		
			mRF2UI_Control.facebook_json.SetJsonData (4010 , true);
		} else {
			Inbox_Panel.SetActive (bShow); 
		}
	}

	/// <summary>
	/// Rebuilds the mail rows from result_Json_4010.mailList, so listCount must not exceed that
	/// list's length. Old rows and leftover grid children are destroyed first. Destroy takes effect
	/// at frame end, so childCount does not shrink during the loop.
	/// </summary>
	public void SetInbox_Mail_List(int listCount)
	{
		SetMailCount(listCount);
	
		if( go_Inbox_mail_list != null )
		{
			for( int i = 0; i < go_Inbox_mail_list.Length; i++)
			{
				if( go_Inbox_mail_list[i] != null )
				{
					Destroy(go_Inbox_mail_list[i]);
					go_Inbox_mail_list[i] = null;
				}
			}
		}
		// If the window has not been created, returns before building rows, after the count and
		// dots are already updated.
		if( m_Inbox_Mail_Grid_Transform == null )
			return;
		if( m_Inbox_Mail_Grid_Transform.childCount > 0 )
		{
			for (int i = 0; i < m_Inbox_Mail_Grid_Transform.childCount; i++)
				Destroy(m_Inbox_Mail_Grid_Transform.GetChild(i).gameObject);
		}

		Empty_Text[4].SetActive(listCount==0);

		if( listCount > 0 )
		{
			Vector3 pos = Vector3.zero;
			go_Inbox_mail_list = null;
			grid_InBox_Mail.Reposition();
			go_Inbox_mail_list = new GameObject[listCount];

			for (int i = 0; i < listCount; i++)
			{
				GameObject tempFriend_go = null;
				tempFriend_go = Instantiate(pref_InBox_Mail) as GameObject;
				// The name ends with the mail index, which keeps each row's name distinct.
				tempFriend_go.name = pref_InBox_Mail.name + mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].mailIndex;
				tempFriend_go.transform.parent = m_Inbox_Mail_Grid_Transform;
			    
				tempFriend_go.transform.localPosition = Vector3.zero;
				tempFriend_go.transform.localEulerAngles = Vector3.zero;
				tempFriend_go.transform.localScale = Vector3.one;
				MailItem _MailItem = tempFriend_go.GetComponent<MailItem>();
				
				_MailItem.SetMessageType(mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].messageType);
				_MailItem.SetReward(mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].rewardItemType,mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].rewardItemAmount);
				_MailItem.SetExpireTime(mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].expTime);
				_MailItem.SetPindex(mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].mailIndex);
				_MailItem.SetButtonTarget(this.gameObject, "OnClick_Inbox_Panel");
				
				// Rows are stacked downward by hand. With cellHeight 100, row 0 sits at y 0, row 1
				// at -100 and row 2 at -200.
				pos.y = (-i * grid_InBox_Mail.cellHeight);
				tempFriend_go.transform.localPosition = pos;
				go_Inbox_mail_list[i] = tempFriend_go;
			}
			// Springs the scroll panel to local y 314 with strength 13.
			SpringPanel.Begin(m_Inbox_Mail_Grid_Transform.parent.gameObject, new Vector3(0, 314, 0), 13.0f);
		}
	}

	/// <summary>
	/// Rebuilds gift rows from result_Json_3005. A missing reply, or ret other than 1, shows a
	/// count of 0, hides receive-all and resets the friend message counter. The gauge still uses
	/// getCount whenever a reply exists.
	/// </summary>
	public void SetInbox()
	{
		if( go_Inbox_list != null )
		{
			for (int i = 0; i < go_Inbox_list.Length; i++)
			{
				if (go_Inbox_list[i] != null)
				{
					GameObject.Destroy(go_Inbox_list[i]);
					go_Inbox_list[i] = null;
				}
			}
			Empty_Text[3].SetActive(true);
			Empty_Text[4].SetActive(true);
		}


		if( mRF2UI_Control.facebook_json.result_Json_3005 == null
		    || mRF2UI_Control.facebook_json.result_Json_3005.ret !=1 )
		{
			string inBoxNumber = mRF2UI_Control.m_UI_SystemFont.GetInBox(3);
			// The localized text holds a # placeholder that is replaced by the count.
			inBoxNumber = inBoxNumber.Replace("#", "0");
			Inbox_Count.text = inBoxNumber;
			if( mRF2UI_Control.facebook_json.result_Json_3005 != null )
			{
				// The gauge shows getCount out of 30; for example, a getCount of 12 gives 0.4.
				Inbox_gauge_bar.value = (float)mRF2UI_Control.facebook_json.result_Json_3005.getCount/30f;
			}
			SetFriendMessageCount(0);
			Inbox_Gift_Panel.transform.FindChild("ReceiveAll").gameObject.SetActive(false);
		}else
		{
			// When ret is 1 but GetData is null, nothing changes beyond the clearing above.
			if(mRF2UI_Control.facebook_json.result_Json_3005.GetData != null )
			{
				int listCount = mRF2UI_Control.facebook_json.result_Json_3005.GetData.Length;
				SetFriendMessageCount(listCount);

				string inBoxNumber = mRF2UI_Control.m_UI_SystemFont.GetInBox(3);
				inBoxNumber = inBoxNumber.Replace("#", listCount.ToString());
				Inbox_Count.text = inBoxNumber;
				Inbox_gauge_bar.value = (float)mRF2UI_Control.facebook_json.result_Json_3005.getCount/30f;

				if( listCount > 0 )
				{
					Empty_Text[3].SetActive(false);
					//sort
					for(int i=0;i<listCount-1;i++)
					{
						for(int j=i+1;j<listCount;j++)
						{
							if(mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].pIndex>mRF2UI_Control.facebook_json.result_Json_3005.GetData[j].pIndex)
							{
								Result_3005.Result_3005_Data temp = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i];
								mRF2UI_Control.facebook_json.result_Json_3005.GetData[i] = mRF2UI_Control.facebook_json.result_Json_3005.GetData[j];
								mRF2UI_Control.facebook_json.result_Json_3005.GetData[j] = temp;
							}
						}
					}
					Vector3 pos = Vector3.zero;
					go_Inbox_list = null;
					grid_InBox_Receive.Reposition();

					go_Inbox_list = new GameObject[listCount];

					for(int i = 0 ; i < listCount ; ++i)
					{
						GameObject tempFriend_go = null;
						tempFriend_go = Instantiate(pref_InBox_Receive) as GameObject;
						tempFriend_go.name = pref_InBox_Receive.name + i;
						tempFriend_go.transform.parent = m_Inbox_Grid_Transform;
			    
						tempFriend_go.transform.localPosition = Vector3.zero;
						tempFriend_go.transform.localEulerAngles = Vector3.zero;
						tempFriend_go.transform.localScale = Vector3.one;
					
						// The level label shows the localized text with "# " removed.
						tempFriend_go.transform.FindChild("220_LV_Label").gameObject.GetComponent<UILabel>().text = mRF2UI_Control.m_UI_SystemFont.GetInBox(2).Replace("# ", string.Empty);
						tempFriend_go.transform.FindChild("220_Name_Label").gameObject.GetComponent<UILabel>().text = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].sender;
						// create end time
						string endTimeString = GlobalData.Instance().getReminTime(mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].endTime);
						tempFriend_go.transform.FindChild("220_XP_Label").gameObject.GetComponent<UILabel>().text = endTimeString;
						
						long socialID = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].socialID;
                        string socialID2 = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].socialID2;
						int socialType = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].socialType;
						GameObject go = tempFriend_go.transform.FindChild("225_friend_picture").gameObject;

						// Each row starts its own picture coroutine. It runs on this component,
						// not on the row, so it outlives a destroyed row, which is why the
						// coroutine checks go for null.
						StartCoroutine(GetTexture_FacebookFriend(socialID, socialID2, socialType, go));
						tempFriend_go.transform.FindChild("BTN_Receive_back").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
						tempFriend_go.transform.FindChild("BTN_Receive_back").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_Inbox_Panel";
						// The receive button keeps the gift index so OnClick_Inbox_Panel can claim
						// this exact gift.
						tempFriend_go.transform.FindChild("BTN_Receive_back").gameObject.GetComponent<InboxPindex>().pIndex = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].pIndex;
						
						// Same manual downward stacking by cellHeight as the mail rows.
						pos.y = (-i * grid_InBox_Receive.cellHeight);
						tempFriend_go.transform.localPosition = pos;
						// 15개 넘어가면 안보이도록 수정함(UIScrollBar를 사용하는데 엄청 버벅거림..)
						if (i > 14)
							tempFriend_go.SetActive(false);

						go_Inbox_list[i] = tempFriend_go;
					}
					// Springs the gift scroll panel to local y 298 with strength 13.
					SpringPanel.Begin(m_Inbox_Grid_Transform.parent.gameObject, new Vector3(0,298,0), 13.0f);
					
					Inbox_Gift_Panel.transform.FindChild("ReceiveAll").gameObject.SetActive(true);
				}else
				{
					Empty_Text[3].SetActive(true);
					Inbox_Gift_Panel.transform.FindChild("ReceiveAll").gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// The mail dot shows when mail plus friend messages is above zero, and the friend dot shows
	/// when invites are above zero. For example, 0 mail and 2 friend messages still show the mail
	/// dot. The album dot is set separately by SetAlbumQuestDot.
	/// </summary>
	public void SetDotInfo()
	{
		int mailCount = 0;
		int inviteCount = 0;

	
		mailCount = m_iMailCount + m_iFMessageCount;
		inviteCount = m_iInviteCount;

		if (mailCount > 0)
		{
			go_dot_mail.SetActive(true);
		}
		else
		{
			go_dot_mail.SetActive(false);
		}

		if (inviteCount > 0)
		{
			go_dot_friend.SetActive(true);
		}
		else
		{
			go_dot_friend.SetActive(false);
		}
	}

	/// <summary>
	/// Each setter stores its counter and refreshes both dots; zero or negative counts hide a dot.
	/// </summary>
	public void SetMessageCount(int mailCount, int finviteCount, int fMessageCount)
	{
		m_iMailCount = mailCount;
		m_iInviteCount = finviteCount;
		m_iFMessageCount = fMessageCount;
		SetDotInfo();
	}

	public void SetMailCount(int count)
	{
		m_iMailCount = count;
		SetDotInfo();
	}

	public void SetInviteCount(int count)
	{
		m_iInviteCount = count;
		SetDotInfo();
	}

	public void SetFriendMessageCount(int count)
	{
		m_iFMessageCount = count;
		SetDotInfo();
	}

	public void SetAlbumQuestDot(bool isEnd)
	{
		go_dot_album.SetActive(isEnd);
	}
}
