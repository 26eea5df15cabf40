/*
 * Runs the friends window and its three tabs: game friends, Facebook friends and add-friend.
 * Opening a tab sends a request through facebook_json.SetJsonData without a callback.
 * SetFriendList(skind) builds the view from the packet field for that kind: friendListPacket for
 * 3002, facebookListPacket for 3001, and recommandListPacket plus requestListPacket for 3011. The
 * game and Facebook lists render through friendDraggablePanel, which calls back once per shown
 * item. Recommended and incoming-request rows are FriendID components filled directly. Instance is
 * set in Awake, and FriendID rows and the Json request constructors read FIND_NICKNAME and
 * ADDREQUEST_USERINDEX from it.
 */
using System;
using JsonFx.Json;
using UnityEngine;

public class Friend_Panel : MonoBehaviour
{
	/// <summary>
	/// Steers SetPageInfo and CheckSendAllPresent. The values match the friendTabs indices that
	/// SetFriendList switches on.
	/// </summary>
	private enum FRIENDTAB_INDEX
	{
		GameFriendTab = 0,
		FacebookTab = 1,
		AddFriendTab = 2
	}

	/// <summary>
	/// Filled by fixed index in ChangeLange_Friend_Panel, which writes slots 0 to 30, so the array
	/// needs at least 31 labels.
	/// </summary>
	public UILabel[] UI_FontText;

	public GameObject[] friendTabs;

	public GameObject friendList;

	public FriendID myInfo;

	public FriendID[] recommandListItems;

	public GameObject mainWindow;

	public UILabel pageInfo;

	public GameObject friendTabDeactive;

	public GameObject facebookFriendTabDeactive;

	public GameObject addFriendTabDeactive;

	public GameObject friendListRoot;

	public GameObject needFacebookLogin;

	public GameObject noFriend;

	public GameObject noRequest;

	public UIGrid recommandGrid;

	public UIGrid addRequestGrid;

	public GameObject addRequestPrefab;

	public UILabel[] friendCount;

	public UILabel[] presentPoint;

	public UIInput findFriendName;

	public Color friendListColor;

	public Color myInfoColor;

	public GameObject facebookEvent;

	public UIDraggablePanel2 friendDraggablePanel;

	public GameObject friendDragScrollBar;

	private FRIENDTAB_INDEX currentTab;

	/// <summary>
	/// The last value passed to SetGameFriendCount. AddGameFriendCount adds one to it without
	/// refetching.
	/// </summary>
	private int currentFriendCount;

	/// <summary>
	/// When true, the next OpenGameFriendTab sends 3002 instead of rebuilding from the cached
	/// friendListPacket. The flag is cleared as that request is sent.
	/// </summary>
	[HideInInspector]
	public bool bResetGameFriend;

	[HideInInspector]
	public Result_3002 friendListPacket;

	[HideInInspector]
	public Result_3002 facebookListPacket;

	[HideInInspector]
	public Result_3002 recommandListPacket;

	/// <summary>
	/// Null shows noRequest on the add tab. FriendID clears it when a request is accepted or
	/// rejected.
	/// </summary>
	[HideInInspector]
	public Result_3002 requestListPacket;

	/// <summary>
	/// Assigned in Awake. FriendID rows and the request classes reach the panel's shared fields
	/// through it.
	/// </summary>
	public static Friend_Panel Instance { get; private set; }

	/// <summary>
	/// OpenAddFriendTab and the refresh button write "0" here, and the search button writes the
	/// typed name. Json_3007 copies the value when it is constructed.
	/// </summary>
	public string FIND_NICKNAME { get; set; }

	/// <summary>
	/// Target user for the next friend request. Each FriendID handler sets it immediately before
	/// sending.
	/// </summary>
	public int ADDREQUEST_USERINDEX { get; set; }

	/// <summary>
	/// Loads the list's item template from an asset bundle, so the bundle must be available when
	/// this panel wakes. facebookEvent is shown for any nonzero ServerFBStateAD.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		mainWindow.SetActive(false);
		facebookEvent.SetActive(GlobalData.Instance().ServerFBStateAD != 0);
		friendDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "FishingFriendItem");
		facebookFriendTabDeactive.SetActive(false);
	}

	/// <summary>
	/// Forces a fresh 3002 fetch. FriendID also calls this after a delete succeeds.
	/// </summary>
	public void OpenFriendPanel()
	{
		bResetGameFriend = true;
		OpenGameFriendTab();
	}

	/// <summary>
	/// Destroys the draggable list's children and hides the recommended rows. The cached packets
	/// are kept, so the add tab can reuse recommandListPacket later.
	/// </summary>
	public void CloseFriendPanel()
	{
		mainWindow.SetActive(false);
		myInfo.gameObject.SetActive(false);
		GotchaResultUI.ClearChild(friendDraggablePanel.transform);
		for (int i = 0; i < recommandListItems.Length; i++)
		{
			recommandListItems[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Linear scan of friendListPacket; the packet must already be loaded.
	/// </summary>
	public bool IsGameFriend(int userindex)
	{
		for (int i = 0; i < friendListPacket.GetData.Count; i++)
		{
			if (friendListPacket.GetData[i].userIndex == userindex)
			{
				return true;
			}
		}
		return false;
	}

	public void ResetPresentPoint()
	{
		string text = Player.Instance().FriendPoint.ToString();
		for (int i = 0; i < presentPoint.Length; i++)
		{
			presentPoint[i].text = text;
		}
	}

	/// <summary>
	/// Without bResetGameFriend it rebuilds directly from friendListPacket, which must then already
	/// be loaded.
	/// </summary>
	private void OpenGameFriendTab()
	{
		currentTab = FRIENDTAB_INDEX.GameFriendTab;
		needFacebookLogin.SetActive(false);
		myInfo.gameObject.SetActive(false);
		ResetPresentPoint();
		if (bResetGameFriend)
		{
			bResetGameFriend = false;
			RF2UI_Control.instance().facebook_json.SetJsonData(3002, true);
		}
		else
		{
			SetFriendList(3002);
		}
	}

	/// <summary>
	/// When logged in to Facebook it sends 3001 and returns, and building happens in
	/// SetFriendList(3001). Otherwise it shows the login prompt with the list hidden and the
	/// player's own row visible.
	/// </summary>
	private void OpenFacebookFriendTab()
	{
		currentTab = FRIENDTAB_INDEX.FacebookTab;
		noFriend.SetActive(false);
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			RF2UI_Control.instance().facebook_json.SetJsonData(3001, true);
			return;
		}
		friendListRoot.SetActive(true);
		needFacebookLogin.SetActive(true);
		friendDragScrollBar.SetActive(false);
		friendTabDeactive.SetActive(true);
		facebookFriendTabDeactive.SetActive(false);
		addFriendTabDeactive.SetActive(true);
		friendTabs[0].SetActive(false);
		friendTabs[1].SetActive(true);
		friendTabs[2].SetActive(false);
		friendList.SetActive(false);
		myInfo.gameObject.SetActive(true);
		CheckSendAllPresent();
		pageInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(0);
	}

	/// <summary>
	/// Only the two list tabs set a title. On the add tab the text is left unchanged, but the
	/// send-all check still runs.
	/// </summary>
	private void SetPageInfo()
	{
		switch (currentTab)
		{
		case FRIENDTAB_INDEX.GameFriendTab:
			pageInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FishingFriends(0);
			break;
		case FRIENDTAB_INDEX.FacebookTab:
			pageInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(0);
			break;
		}
		CheckSendAllPresent();
	}

	/// <summary>
	/// Both paths end at a 3011 request: the first visit sends 3007 with nickname "0", and
	/// SetFriendList(3007) only chains 3011.
	/// </summary>
	private void OpenAddFriendTab()
	{
		currentTab = FRIENDTAB_INDEX.AddFriendTab;
		if (recommandListPacket == null)
		{
			FIND_NICKNAME = "0";
			RF2UI_Control.instance().facebook_json.SetJsonData(3007, true);
		}
		else
		{
			RF2UI_Control.instance().facebook_json.SetJsonData(3011, true);
		}
	}

	/// <summary>
	/// Comparison for List.Sort: descending userLv, then descending totalExp on a tie. Example: Lv
	/// 10 against Lv 12 returns 2, so the Lv 12 row sorts first. Equal level and exp return 0.
	/// </summary>
	private int SortByLv(Result_3002.Result_3002_Data data1, Result_3002.Result_3002_Data data2)
	{
		int levelGap = data2.userLv - data1.userLv;
		if (levelGap == 0)
		{
			int expGap = data2.totalExp - data1.totalExp;
			return expGap;
		}
		return levelGap;
	}

	/// <summary>
	/// The / 50 is fixed text; nothing here limits count.
	/// </summary>
	public void SetGameFriendCount(int count)
	{
		currentFriendCount = count;
		string text = count + " / 50";
		for (int i = 0; i < friendCount.Length; i++)
		{
			friendCount[i].text = text;
		}
	}

	public void AddGameFriendCount()
	{
		SetGameFriendCount(currentFriendCount + 1);
	}

	/// <summary>
	/// friendDraggablePanel callback for each shown item. It binds the item to the entry at index
	/// with rank index + 1 and gives the player's own row myInfoColor. An index past the list gets
	/// a random entry instead.
	/// </summary>
	public void GameFriendListChanged(Transform item, int index)
	{
		FriendID component = item.GetComponent<FriendID>();
		Result_3002.Result_3002_Data data;
		if (index < friendListPacket.GetData.Count)
		{
			data = friendListPacket.GetData[index];
		}
		else
		{
			int index2 = UnityEngine.Random.Range(0, friendListPacket.GetData.Count);
			data = friendListPacket.GetData[index2];
		}
		component.friendType = Friend_Type.GameFriend;
		component.SetFriendData(data, index + 1);
		if (data.userIndex == GlobalData.Instance().UserIndexID)
		{
			component.gameObject.GetComponent<UISprite>().color = myInfoColor;
		}
		else
		{
			component.gameObject.GetComponent<UISprite>().color = friendListColor;
		}
	}

	/// <summary>
	/// Same binding for a UIListItem, reached through its Target.
	/// </summary>
	private void GameFriendListChanged(UIListItem item, int index)
	{
		FriendID component = item.Target.GetComponent<FriendID>();
		Result_3002.Result_3002_Data data;
		if (index < friendListPacket.GetData.Count)
		{
			data = friendListPacket.GetData[index];
		}
		else
		{
			int index2 = UnityEngine.Random.Range(0, friendListPacket.GetData.Count);
			data = friendListPacket.GetData[index2];
		}
		component.friendType = Friend_Type.GameFriend;
		component.SetFriendData(data, index + 1);
		if (data.userIndex == GlobalData.Instance().UserIndexID)
		{
			component.gameObject.GetComponent<UISprite>().color = myInfoColor;
		}
		else
		{
			component.gameObject.GetComponent<UISprite>().color = friendListColor;
		}
	}

	/// <summary>
	/// Facebook variant with no bounds fallback, so index must be below the list count.
	/// </summary>
	private void FacebookFriendListChanged(Transform item, int index)
	{
		FriendID component = item.GetComponent<FriendID>();
		Result_3002.Result_3002_Data data = facebookListPacket.GetData[index];
		component.friendType = Friend_Type.FacebookFriend;
		component.SetFriendData(data, index + 1);
		if (data.userIndex == GlobalData.Instance().UserIndexID)
		{
			component.gameObject.GetComponent<UISprite>().color = myInfoColor;
		}
		else
		{
			component.gameObject.GetComponent<UISprite>().color = friendListColor;
		}
	}

	/// <summary>
	/// Each branch sorts its cached packet in place, so FriendID rows and CheckSendAllPresent see
	/// the same ordered entries.
	/// </summary>
	public void SetFriendList(int skind)
	{
		if (skind == 3001)
		{
			facebookListPacket.GetData.Sort(SortByLv);
			friendListRoot.SetActive(true);
			mainWindow.SetActive(true);
			needFacebookLogin.SetActive(false);
			friendTabDeactive.SetActive(true);
			facebookFriendTabDeactive.SetActive(false);
			addFriendTabDeactive.SetActive(true);
			friendDragScrollBar.SetActive(false);
			friendTabs[0].SetActive(false);
			friendTabs[1].SetActive(true);
			friendTabs[2].SetActive(false);
			friendList.SetActive(true);
			// The player's own row keeps its data and takes its rank among the Facebook friends.
			for (int i = 0; i < facebookListPacket.GetData.Count; i++)
			{
				if (facebookListPacket.GetData[i].userIndex == GlobalData.Instance().UserIndexID)
				{
					myInfo.SetRank(i + 1);
				}
			}
			myInfo.gameObject.SetActive(true);
			friendList.SetActive(true);
			friendDraggablePanel.Init(facebookListPacket.GetData.Count, FacebookFriendListChanged);
			SetPageInfo();
			return;
		}
		if (skind == 3002)
		{
			friendListPacket.GetData.Sort(SortByLv);
			friendListRoot.SetActive(true);
			mainWindow.SetActive(true);
			friendTabDeactive.SetActive(false);
			addFriendTabDeactive.SetActive(true);
			friendTabs[0].SetActive(true);
			friendTabs[1].SetActive(false);
			friendTabs[2].SetActive(false);
			// Counts every row but one, because the player's own row is in this list, as the loop
			// below shows. Example: 6 rows show "5 / 50", while 1 row hides the list and shows
			// noFriend.
			int num = friendListPacket.GetData.Count - 1;
			SetGameFriendCount(num);
			for (int j = 0; j < friendListPacket.GetData.Count; j++)
			{
				if (friendListPacket.GetData[j].userIndex == GlobalData.Instance().UserIndexID)
				{
					myInfo.SetFriendData(friendListPacket.GetData[j], j + 1);
				}
			}
			myInfo.gameObject.SetActive(true);
			if (num == 0)
			{
				friendList.SetActive(false);
				noFriend.SetActive(true);
				friendDragScrollBar.SetActive(false);
			}
			else
			{
				friendList.SetActive(true);
				friendDragScrollBar.SetActive(false);
				noFriend.SetActive(false);
				friendDraggablePanel.Init(friendListPacket.GetData.Count, GameFriendListChanged);
			}
			SetPageInfo();
			return;
		}
		// The 3007 reply is not drawn; this branch only chains a 3011 request.
		if (skind == 3007)
		{
			RF2UI_Control.instance().facebook_json.SetJsonData(3011, false);
			return;
		}
		if (skind == 3011)
		{
			// Fills at most recommandListItems.Length fixed rows in sorted order. Extra results
			// are not shown, and unused rows stay hidden.
			recommandListPacket.GetData.Sort(SortByLv);
			for (int k = 0; k < recommandListItems.Length; k++)
			{
				recommandListItems[k].gameObject.SetActive(false);
				if (recommandListPacket.GetData.Count > k)
				{
					recommandListItems[k].SetFriendData(recommandListPacket.GetData[k], 0);
					recommandListItems[k].gameObject.SetActive(true);
				}
			}
			recommandGrid.repositionNow = true;
			// Request rows are destroyed and recreated from addRequestPrefab on every build,
			// unlike the fixed recommended rows.
			GotchaResultUI.ClearChild(addRequestGrid.transform);
			noRequest.SetActive(requestListPacket == null);
			if (requestListPacket != null)
			{
				requestListPacket.GetData.Sort(SortByLv);
				for (int l = 0; l < requestListPacket.GetData.Count; l++)
				{
					GameObject gameObject = NGUITools.AddChild(addRequestGrid.gameObject, addRequestPrefab);
					FriendID component = gameObject.GetComponent<FriendID>();
					component.SetFriendData(requestListPacket.GetData[l], 0);
				}
				addRequestGrid.repositionNow = true;
			}
			friendListRoot.SetActive(false);
			myInfo.gameObject.SetActive(false);
			friendTabDeactive.SetActive(true);
			addFriendTabDeactive.SetActive(false);
			friendTabs[0].SetActive(false);
			friendTabs[1].SetActive(false);
			friendTabs[2].SetActive(true);
		}
	}

	/// <summary>
	/// Dispatches on the clicked object's name. Tab switches come from the *_deActive objects.
	/// </summary>
	public void OnBtn(GameObject go)
	{
		switch (go.name)
		{
		case "185_2_FishingFriend_deActive":
			OpenGameFriendTab();
			break;
		case "185_1_FacebookFriend_deActive":
			OpenFacebookFriendTab();
			break;
		case "185_3_AddFriend_deActive":
			OpenAddFriendTab();
			break;
		case "OpenPPPopupBtn":
			RF2UI_Control.instance().ShowFriendPointPopup();
			break;
		case "181_xBtn":
			CloseFriendPanel();
			break;
		case "GoAddFriendBtn":
			OpenAddFriendTab();
			break;
		case "GoFacebookBtn":
			OpenFacebookFriendTab();
			break;
		case "FacebookLoginBtn":
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(70, RF2UI_Popup_Control.PopupType.PB_YESNO);
			break;
		// An empty search box only logs. Otherwise the typed name replaces FIND_NICKNAME, and the
		// cached recommendations are dropped before 3007 is sent.
		case "FriendSearchBtn":
			if (string.IsNullOrEmpty(findFriendName.value))
			{
				Debug.Log("need nickname");
				break;
			}
			FIND_NICKNAME = findFriendName.value;
			recommandListPacket = null;
			RF2UI_Control.instance().facebook_json.SetJsonData(3007, true);
			break;
		// Before refetching, frees cached pictures of recommended players who are not game friends
		// or, for Facebook accounts, Facebook friends, so pictures still shown in those lists stay
		// cached. IsGameFriend needs friendListPacket loaded.
		case "RecommandRefreshBtn":
			if (recommandListPacket != null)
			{
				for (int i = 0; i < recommandListPacket.GetData.Count; i++)
				{
					if (recommandListPacket.GetData[i].soType == 1)
					{
						long num = recommandListPacket.GetData[i].fuserid;
						if (!IsGameFriend(recommandListPacket.GetData[i].userIndex) && !IsFacebookFriend(num))
						{
							FriendID.DeleteFriendPics("f_" + num);
						}
					}
					else if (recommandListPacket.GetData[i].soType == 2)
					{
						string soUserid = recommandListPacket.GetData[i].so_userid;
						if (!IsGameFriend(recommandListPacket.GetData[i].userIndex))
						{
							FriendID.DeleteFriendPics("g_" + soUserid);
						}
					}
				}
			}
			FIND_NICKNAME = "0";
			recommandListPacket = null;
			RF2UI_Control.instance().facebook_json.SetJsonData(3007, true);
			break;
		}
	}

	/// <summary>
	/// Returns false when the Facebook list was never loaded, so no picture is kept because of it.
	/// </summary>
	private bool IsFacebookFriend(long fid)
	{
		if (facebookListPacket == null)
		{
			return false;
		}
		for (int i = 0; i < facebookListPacket.GetData.Count; i++)
		{
			if (facebookListPacket.GetData[i].fuserid == fid)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Writes localized strings into fixed UI_FontText slots, with several slots sharing one
	/// string. Slot 23 joins four FriendshipPoint strings with blank lines between them.
	/// </summary>
	public void ChangeLange_Friend_Panel()
	{
		string friend_FacebookFriends = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(4);
		UI_FontText[1].text = friend_FacebookFriends;
		UI_FontText[0].text = friend_FacebookFriends;
		UI_FontText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(5);
		friend_FacebookFriends = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(0);
		UI_FontText[8].text = friend_FacebookFriends;
		UI_FontText[7].text = friend_FacebookFriends;
		friend_FacebookFriends = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(1);
		UI_FontText[28].text = friend_FacebookFriends;
		UI_FontText[9].text = friend_FacebookFriends;
		UI_FontText[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(2);
		friend_FacebookFriends = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FishingFriends(0);
		UI_FontText[12].text = friend_FacebookFriends;
		UI_FontText[11].text = friend_FacebookFriends;
		UI_FontText[13].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FishingFriends(1);
		friend_FacebookFriends = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(0);
		UI_FontText[15].text = friend_FacebookFriends;
		UI_FontText[14].text = friend_FacebookFriends;
		UI_FontText[16].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(12);
		UI_FontText[17].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(3);
		UI_FontText[18].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(4);
		UI_FontText[19].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(1);
		UI_FontText[20].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(0);
		UI_FontText[21].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(1);
		UI_FontText[22].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(2);
		string text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(4) + "\n\n";
		text += string.Format("{0}\n\n", RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(5)); text += string.Format("{0}\n\n", RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(6)); text += RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(9);
		UI_FontText[23].text = text;
		UI_FontText[26].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(0);
		UI_FontText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(6);
		UI_FontText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(7);
		UI_FontText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(0);
		UI_FontText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(0);
		UI_FontText[24].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(8);
		UI_FontText[25].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(4);
		UI_FontText[27].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(3);
		UI_FontText[29].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("SendAll");
		UI_FontText[30].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("SendAll");
	}

	/// <summary>
	/// The collider stays off until the reply arrives, so repeated taps do not send 3013 twice.
	/// OnSendAllPresentReturn re-enables it for any ret.
	/// </summary>
	public void SendAllPresent()
	{
		myInfo.sendAllPresentBtn.GetComponent<Collider>().enabled = false;
		RF2UI_Control.instance().facebook_json.SetJsonData(3013, true, OnSendAllPresentReturn);
	}

	/// <summary>
	/// On the game tab, send-all is enabled if any friend other than the player has message 1 and a
	/// sendtime that is not today. The Facebook tab always disables it, and the add tab leaves it
	/// unchanged.
	/// </summary>
	public void CheckSendAllPresent()
	{
		switch (currentTab)
		{
		case FRIENDTAB_INDEX.GameFriendTab:
		{
			bool flag = false;
			for (int i = 0; i < friendListPacket.GetData.Count; i++)
			{
				if (friendListPacket.GetData[i].userIndex != GlobalData.Instance().UserIndexID && friendListPacket.GetData[i].message == 1 && friendListPacket.GetData[i].sendtime != RF2Facebook_Json.nowDateToInt())
				{
					flag = true;
					break;
				}
			}
			myInfo.SetSendAllBtn(flag);
			break;
		}
		case FRIENDTAB_INDEX.FacebookTab:
			myInfo.SetSendAllBtn(false);
			break;
		}
	}

	/// <summary>
	/// On ret 1 it refreshes the points and refetches 3002. The collider is re-enabled even when
	/// the request failed.
	/// </summary>
	private void OnSendAllPresentReturn(string wwwdata)
	{
		Result_3013 result_ = JsonReader.Deserialize<Result_3013>(wwwdata);
		if (result_.ret == 1)
		{
			ResetPresentPoint();
			RF2UI_Control.instance().facebook_json.SetJsonData(3002, true);
		}
		myInfo.sendAllPresentBtn.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Only toggles mainWindow; the tab state and cached packets stay for BackFromAquarium.
	/// </summary>
	public void GoAquarium()
	{
		mainWindow.SetActive(false);
	}

	public void BackFromAquarium()
	{
		mainWindow.SetActive(true);
	}
}
