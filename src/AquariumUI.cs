/*
 * Runs the aquarium screen for the player's own aquarium and for another user's aquarium.
 * OpenAquarium or OpenUserAquarium sends a server request through facebook_json. The callback
 * deserializes the reply into aquaInfoData, builds one grid item per visible slot and spawns the
 * fish through aquaMgr. Each slot action stores SelectedPosition and sends a request, and its
 * callback updates aquaInfoData and the matching item in mAquariumItemList. Slot handlers read
 * aquaInfoData, so a successful open (or the sync that Awake starts) must come first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx.Json;
using System.Security.Cryptography;
using UnityEngine.Events;

public class AquariumUI : MonoBehaviour
{
	public UILabel[] labLocalize;
	public UILabel labFishCount;
	public GameObject goAquariumPanel;
	public GameObject goAquaBg;
	public GameObject goInfoBar;

	public AquaDetail mAquaDetail;

	public GameObject aquaBtnRedDot;
	public GameObject aquaBtnRedDotBattle;

	public UIButtonMessage[] btn_message;

	/// <summary>
	/// Found lazily with FindObjectOfType on first access and cached; stays null if no AquariumUI
	/// exists in the scene.
	/// </summary>
	static private AquariumUI sInstance = null;
	static public AquariumUI Instance
	{
		get {
			if (sInstance == null) {
				sInstance = FindObjectOfType(typeof(AquariumUI)) as AquariumUI;
			}
			return sInstance;
		}
	}

	/// <summary>
	/// The aquarium camera starts disabled and is only turned on once aquarium data arrives. A
	/// background sync is started so the red dots can be set before the screen is ever opened.
	/// </summary>
	void Awake()
	{
		aquaCamera.enabled = false;
		StartCoroutine(SendAquaSync());

		// Every listed button is rerouted to call OnClickBTN on the RF2UI_Control object, whatever
		// target it had in the inspector.
		for(int i=0; i<btn_message.Length; ++i)
		{
			btn_message[i].target = RF2UI_Control.instance().gameObject;
			btn_message[i].functionName = "OnClickBTN";
		}
	}

	/// <summary>
	/// Sets the title to the system aquarium text, replacing any user nickname shown by
	/// OpenUserAquarium, and relocalizes the detail view.
	/// </summary>
	public void ChangeLang()
	{
		labLocalize[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(0);
		mAquaDetail.SetLocalize();
	}

	/// <summary>
	/// Replaced whole by each 9001 or 9009 reply. While a user's aquarium is open it holds that
	/// user's data, not the player's.
	/// </summary>
	public AquaInfoData aquaInfoData;
	/// <summary>
	/// Index i holds the item for slot position i+1, which is why the result handlers index it with
	/// SelectedPosition-1.
	/// </summary>
	private List<AquariumItem> mAquariumItemList = new List<AquariumItem>();

	public UIScrollView mScrollView;
	public UIGrid mGrid;

	/// <summary>
	/// Builds a map with one entry per slot up to aquaLimit: -2 for unopened, -1 for open and
	/// empty, otherwise an index into aqua_list. Example: aquaLimit 6, aquaMax 3, one fish at
	/// position 2 gives [-1,0,-1,-2,-2,-2].
	/// </summary>
	public void InitItem()
	{
		GotchaResultUI.ClearChild(mGrid.transform);
		int[] aqua = new int[aquaInfoData.data.aquaLimit];
		for(int i=0; i<aqua.Length; i++)
		{
			if(i >= aquaInfoData.data.aquaMax)
				aqua[i] = -2; // 오픈 안된 물고기 칸
			else
				aqua[i] = -1; // 오픈된 상태의 어항 빈 칸
		}

		int count = aquaInfoData.data.aqua_list.Count;
		int position = 0;
		for(int i=0; i<count; i++)
		{
			// Positions are 1-based, so each fish's position must lie in 1..aquaLimit or the array
			// write throws.
			position = aquaInfoData.data.aqua_list[i].position - 1;
			aqua[position] = i;
		}

		count = aquaInfoData.data.aquaMax;

		// The player's own aquarium shows one extra unopened slot, so it can be bought; visitors
		// see only opened slots. With aquaMax 3 and limit 6 that is 4 items for the owner and 3
		// for a visitor.
		if(isUserAqua == false && count < aquaInfoData.data.aquaLimit)
			++count;
		
		mAquariumItemList.Clear();

		for(int i=0; i<count; i++)
		{
			GameObject itemObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "Aquarium_Item");

			itemObj.transform.parent = mGrid.transform;
			itemObj.transform.localScale = Vector3.one;
			// The zero position is overwritten when mGrid.Reposition lays out all items after the
			// loop.
			itemObj.transform.localPosition = Vector3.zero;

			AquariumItem item = itemObj.GetComponent<AquariumItem>();
			
			mAquariumItemList.Add(item);
			
			if(aqua[i] == -2) // 구매가능한 칸
			{
				item.SetItemNoOpen(i+1);
			}
			else if(aqua[i] == -1) // 빈 어항
			{
				item.SetItemEmpty(i+1);
			}
			else
			{
				item.SetItemInfo(aquaInfoData.data.aqua_list[aqua[i]], isUserAqua);

				// Besides the grid item, the fish itself is spawned in the aquarium scene by slot
				// position and f_id.
				aquaMgr.MakeAquaFish(aquaInfoData.data.aqua_list[aqua[i]].position, aquaInfoData.data.aqua_list[aqua[i]].f_id);
			}
		}
		
		mGrid.Reposition();
		mScrollView.ResetPosition();
	}

	/// <summary>
	/// Callback for the 9001 request sent by OpenAquarium. With ret 0 an error popup is shown and
	/// the aquarium stays closed. With ret 1 the previous screen is hidden and the aquarium is
	/// built. The block panel is hidden for every ret value.
	/// </summary>
	void OnGetAquaInfo(string wwwdata)
	{
		if(aquaInfoData != null)
			aquaInfoData = null;
		
		aquaInfoData = JsonReader.Deserialize<AquaInfoData>(wwwdata);
		
		if(aquaInfoData.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(aquaInfoData.ret == 1)
		{
			// Hides the screen chosen by OpenAquarium's caller: 1 the fish tank, 2 the battle
			// result panel and main UI camera. CloseAquariumUI restores the same screen for the
			// same value.
			switch(m_iAfterAction)
			{
			case 1:
				RF2UI_Control.instance().CloseFishTankToAqua();
				RF2UI_Control.instance().CheckBackKeyFishTank();
				break;
			case 2:
				RF2UI_Control.instance().BattleResult_grp.FrontPanel.SetActive(false);
				mainUICamera.enabled = false;
				break;
			}
			
			RF2UI_Control.instance().SetOffBackground();
			
			RF2UI_Control.instance().Root_grp[0].SetActive(false);

			if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
			{
				BattleUI.Instance().OpenGotcha();
			}
			
			aquaCamera.enabled = true;
			
			goAquariumPanel.SetActive(true);
			goInfoBar.SetActive(true);
			goAquaBg.SetActive(true);
			
			// Shows fish count over opened slots, e.g. "2 / 5".
			labFishCount.text = aquaInfoData.data.aqua_list.Count + " / " + aquaInfoData.data.aquaMax;
			
			InitItem();
			// Runs after InitItem so the items just instantiated are moved too; the layer change
			// waits until end of frame.
			StartCoroutine(ChangeLayer());
			HelpMgr.Instance().StartTalk(23);

			aquaMgr.gameObject.SetActive(true);
		}

		RF2UI_Control.instance().blockPanel.SetActive(false);
	}

	IEnumerator ChangeLayer()
	{
		yield return new WaitForEndOfFrame();
		NGUITools.SetLayer(mScrollView.gameObject, LayerMask.NameToLayer("MapFish"));
	}

	public Camera mainUICamera;
	public Camera aquaCamera;
	/// <summary>
	/// For the player's own aquarium: 0 none, 1 fish tank, 2 battle result. For a user's aquarium:
	/// 1 championship popup, 2 rival popup, 3 friend panel.
	/// </summary>
	int m_iAfterAction = 0;
	/// <summary>
	/// Set by ClickOpenSlot and read by OpenSlot to choose which UI to update.
	/// </summary>
	bool m_bIsOpenFromFishTank	= false;
	bool isUserAqua				= false;
	/// <summary>
	/// True while the closing sync is in flight. It blocks repeated back presses and is cleared in
	/// OnSynchAquaDataClose.
	/// </summary>
	bool isSynckClose			= false;

	[HideInInspector]
	public string UserAquaNickName		= "";

	/// <summary>
	/// The block panel stays up until OnGetAquaInfo hides it.
	/// </summary>
	public void OpenAquarium(int afterActicon)
	{
		isUserAqua = false;
		m_iAfterAction = afterActicon;
		
		RF2UI_Control.instance().blockPanel.SetActive(true);

		labLocalize[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(0);

		RF2UI_Control.instance().facebook_json.SetJsonData(9001, true, OnGetAquaInfo);
	}

	/// <summary>
	/// Tears down items, camera, panels and fish, then reopens the screen recorded in
	/// m_iAfterAction. The value is read with different meanings for own and user aquariums.
	/// </summary>
	public void CloseAquariumUI()
	{
		RF2UI_Control.instance().BackFromGotchaAqua();

		GotchaResultUI.ClearChild(mGrid.transform);
		// Unparents any children still under the grid, so the next InitItem starts from an empty
		// grid.
		mGrid.transform.DetachChildren();
		mScrollView.ResetPosition();
		
		aquaCamera.enabled = false;
		
		goAquariumPanel.SetActive(false);
		goInfoBar.SetActive(false);
		goAquaBg.SetActive(false);

		aquaMgr.ExitAqua();
		aquaMgr.gameObject.SetActive(false);
		
		if(isUserAqua == false)
		{
			switch(m_iAfterAction)
			{
			case 1:
				RF2UI_Control.instance().ReOpenFishTank();
				break;
			case 2:
				RF2UI_Control.instance().BattleResult_grp.FrontPanel.SetActive(true);
				mainUICamera.enabled = true;
				break;
			}
		}
		else
		{
			switch(m_iAfterAction)
			{
			case 1:
				ChampionShipPopup.Instance.gameObject.SetActive(true);
				break;
			case 2:
				RivalPopup.Instance.gameObject.SetActive(true);
				break;
			case 3:
				Friend_Panel.Instance.BackFromAquarium();
				break;
			}
		}

		GlobalData.Instance().UnLoadResource();
	}

	/// <summary>
	/// Reacts only to the object named AquariumBackBtn. When leaving a user's aquarium, the
	/// player's own data is first fetched again with 9001 and the close happens in
	/// OnSynchAquaDataClose. This lets aquaInfoData hold the player's data again afterwards.
	/// </summary>
	public void OnClickAquarium(GameObject go)
	{
		switch(go.name)
		{
		case "AquariumBackBtn":
			if(isSynckClose == true) return;

			if(isUserAqua == true)
			{
				isSynckClose = true;
				StartCoroutine(SendAquaSyncClose());
			}
			else
				CloseAquariumUI();

			break;

		}
	}

	/// <summary>
	/// Linear search of the extension price list; returns 0 when no entry matches the position.
	/// </summary>
	public int GetOpenPrice(int position)
	{
		int count = aquaInfoData.data.aqua_extension_price_list.Count;
		int price = 0;

		for(int i=0; i<count; i++)
		{
			if(position == aquaInfoData.data.aqua_extension_price_list[i].position)
			{
				price = aquaInfoData.data.aqua_extension_price_list[i].bucks;
				break;
			}
		}

		return price;
	}

	/// <summary>
	/// Opens the detail view only for a position that holds a fish; empty or unopened positions do
	/// nothing.
	/// </summary>
	public void ClickDetail(int position)
	{
		AquaSlotData data = aquaInfoData.data.aqua_list.Find(delegate(AquaSlotData x){return x.position == position;});

		if(data != null)
		{
			goAquariumPanel.SetActive(false);
			mAquaDetail.SetDetail(data, isUserAqua);
		}
	}

	public void BackFromDetail()
	{
		mAquaDetail.gameObject.SetActive(false);
		goAquariumPanel.SetActive(true);
	}

	/// <summary>
	/// Background refresh from SendAquaSync; it only updates red dots and rebuilds no UI.
	/// </summary>
	void OnSynchAquaData(string wwwdata)
	{
		if(aquaInfoData != null)
			aquaInfoData = null;
		
		aquaInfoData = JsonReader.Deserialize<AquaInfoData>(wwwdata);
		
		if(aquaInfoData.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(aquaInfoData.ret == 1)
		{
			CheckAquaRedDot();
		}
	}

	/// <summary>
	/// Waits one frame, then polls every frame until the sender is unlocked and bEnd4008 is true,
	/// so this request does not overlap other traffic.
	/// </summary>
	IEnumerator SendAquaSync()
	{
		yield return null;
		
		RF2Facebook_Json sender = RF2UI_Control.instance().facebook_json;
		while(sender.getNetworkLocks() || sender.bEnd4008 == false)
		{
			yield return null;
		}

		sender.SetJsonData(9001, false, OnSynchAquaData);
	}

	public AquaMgr aquaMgr;

	/// <summary>
	/// Returns null when no entry has the grade. GetQuickDonePrice and ClickQuickDone dereference
	/// the result directly, so the grade must exist.
	/// </summary>
	public Aqua_EnergyData GetAquaEnergyData(int fGrade)
	{
		Aqua_EnergyData data = aquaInfoData.data.energy_list.Find(delegate(Aqua_EnergyData x){return x.f_grade == fGrade;});

		return data;
	}

	/// <summary>
	/// Only appends to the data list; no grid item or fish is created here.
	/// </summary>
	public void AddFish(AquaSlotData data)
	{
		aquaInfoData.data.aqua_list.Add(data);
	}

	public int GetQuickDonePrice(int f_grade)
	{
		return GetAquaEnergyData(f_grade).end_bucks;
	}

	public int SelectedPosition;

	/// <summary>
	/// Bucks are checked locally against end_bucks before sending. If the player is short, general
	/// popup 4 is shown as a yes/no instead.
	/// </summary>
	public void ClickQuickDone(int position, int f_grade)
	{
		int price = GetAquaEnergyData(f_grade).end_bucks;

		if((int)Player.Instance().Bucks >= price)
		{
			SelectedPosition = position;
			RF2UI_Control.instance().facebook_json.SetJsonData(9003, true, OnResultQuickDone);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}

	void OnResultQuickDone(string wwwdata)
	{
		Result_9003 result = JsonReader.Deserialize<Result_9003>(wwwdata);

		if(result.ret == 1)
		{
			Player.Instance().Bucks = result.data.bucks;
			int indexOf = aquaInfoData.data.aqua_list.FindIndex(delegate(AquaSlotData x){return x.position == SelectedPosition;});

			if(indexOf >= 0)
			{
				// Setting end_time back to start_time makes later time checks, such as curTime >=
				// end_time in CheckAquaRedDot, treat the fish as finished.
				aquaInfoData.data.aqua_list[indexOf].end_time = aquaInfoData.data.aqua_list[indexOf].start_time;
			}

			mAquariumItemList[SelectedPosition-1].SetQuickDone();
			mAquaDetail.SetQuickDone();
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	public void ClickReward(int position)
	{
		SelectedPosition = position;
		RF2UI_Control.instance().facebook_json.SetJsonData(9004, true, OnResultReward);
	}

	/// <summary>
	/// b_reward 1, 2 or 3 selects the matching b1, b2 or b3 type/value pair; any other value leaves
	/// both at 0. Type 900 sets icon 0 and type 901 sets icon 1; other types leave the icon
	/// unchanged before the value is shown.
	/// </summary>
	void OnResultReward(string wwwdata)
	{
		Result_9004 result = JsonReader.Deserialize<Result_9004>(wwwdata);
		
		if(result.ret == 1)
		{
			Player.Instance().GetTempBucks = result.data.bucks;
			Player.Instance().GetTempCoins = result.data.SC;
			
			int b_reward = result.data.b_reward;

			int indexOf = aquaInfoData.data.aqua_list.FindIndex(delegate(AquaSlotData x){return x.position == SelectedPosition;});

			int value = 0;
			int type = 0;

			if(indexOf >= 0)
			{
				aquaInfoData.data.aqua_list[indexOf].b_reward = b_reward;

				if(b_reward == 1)
				{
					type = aquaInfoData.data.aqua_list[indexOf].b1_type;
					value = aquaInfoData.data.aqua_list[indexOf].b1_value;
				}
				else if(b_reward == 2)
				{
					type = aquaInfoData.data.aqua_list[indexOf].b2_type;
					value = aquaInfoData.data.aqua_list[indexOf].b2_value;
				}
				else if(b_reward == 3)
				{
					type = aquaInfoData.data.aqua_list[indexOf].b3_type;
					value = aquaInfoData.data.aqua_list[indexOf].b3_value;
				}
			}

			mAquariumItemList[SelectedPosition-1].SetReward(b_reward);
			mAquaDetail.SetReward(b_reward);
			
			if(type == 900)
			{
				RF2UI_Control.instance().popup_control.SetRewardPopupIcon(0);
			}
			else if(type == 901)
			{
				RF2UI_Control.instance().popup_control.SetRewardPopupIcon(1);
			}			
			
			RF2UI_Control.instance().popup_control.SetRewardPopup_Value(value.ToString());
			RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	public void ClickDone(int position)
	{
		SelectedPosition = position;
		RF2UI_Control.instance().facebook_json.SetJsonData(9005, true, OnResultDone);
	}

	/// <summary>
	/// On success the fish is removed from aqua_list and from the scene. If the detail view is
	/// open, a reward popup shows the fish's f_grow_price; otherwise the grid item shows the
	/// returned SC.
	/// </summary>
	void OnResultDone(string wwwdata)
	{
		Result_9005 result = JsonReader.Deserialize<Result_9005>(wwwdata);
		
		if(result.ret == 1)
		{
			int SC = result.data.SC;

			int indexOf = aquaInfoData.data.aqua_list.FindIndex(delegate(AquaSlotData x){return x.position == SelectedPosition;});
			int price = 0;

			if(indexOf >= 0)
			{
				// Price and position are read before RemoveAt, because the entry is gone
				// afterwards.
				price = aquaInfoData.data.aqua_list[indexOf].f_grow_price;
				int position = aquaInfoData.data.aqua_list[indexOf].position;
				aquaInfoData.data.aqua_list.RemoveAt(indexOf);
				aquaMgr.RemoveAquaFish(position);
				labFishCount.text = aquaInfoData.data.aqua_list.Count + " / " + aquaInfoData.data.aquaMax;
			}

			if(mAquaDetail.gameObject.activeSelf == true)
			{
				mAquariumItemList[SelectedPosition-1].SetDone(0);

				mAquaDetail.SetDone();

				Player.Instance().GetTempBucks = (int)Player.Instance().Bucks;
				Player.Instance().GetTempCoins = result.data.SC;

				RF2UI_Control.instance().popup_control.SetRewardPopupIcon(0);
				RF2UI_Control.instance().popup_control.SetRewardPopup_Value(price.ToString());
				RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
			}
			else
			{
				mAquariumItemList[SelectedPosition-1].SetDone(SC);
			}
		}
		else
		{
			// A failed reply also resets the item through SetDoneFail before the error popup.
			mAquariumItemList[SelectedPosition-1].SetDoneFail();
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	/// <summary>
	/// Like ClickQuickDone, the price check is local. fromFishTank is stored so OpenSlot knows
	/// which UI to update.
	/// </summary>
	public void ClickOpenSlot(int position, bool fromFishTank)
	{
		int price = GetOpenPrice(position);

		if((int)Player.Instance().Bucks >= price)
		{
			SelectedPosition = position;
			m_bIsOpenFromFishTank = fromFishTank;
			RF2UI_Control.instance().facebook_json.SetJsonData(9006, true, OnResultOpenSlot);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}

	void OnResultOpenSlot(string wwwdata)
	{
		Result_9006 result = JsonReader.Deserialize<Result_9006>(wwwdata);

		if(result.ret == 1)
		{
			Player.Instance().Bucks = result.data.bucks;

			OpenSlot(SelectedPosition);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	/// <summary>
	/// aquaMax is raised locally without waiting for a full refresh. In the aquarium view, the item
	/// at position becomes open and, while still below the limit, a new unopened item is appended
	/// for position+1. Example: position 4 opened with limit 6 adds an item for position 5 at y =
	/// -1360.
	/// </summary>
	public void OpenSlot(int position)
	{
		aquaInfoData.data.aquaMax++;

		if(m_bIsOpenFromFishTank == true)
		{
			RF2UI_Control.instance().FishTank_grp.goToAqua.GetComponent<FishTankToAquaPanel>().OpenAquaComplete();
		}
		else
		{
			mAquariumItemList[position-1].OpenSlot();

			if(aquaInfoData.data.aquaMax < aquaInfoData.data.aquaLimit)
			{
				GameObject itemObj = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "Aquarium_Item");

				itemObj.transform.parent = mGrid.transform;
				itemObj.transform.localScale = Vector3.one;
				Vector3 localPos = Vector3.zero;
				localPos.y = -340 * position;
				// The item is placed directly here because Reposition is not called afterwards.
				itemObj.transform.localPosition = localPos;

				AquariumItem item = itemObj.GetComponent<AquariumItem>();	
				mAquariumItemList.Add(item);
				item.SetItemNoOpen(position+1);
			}

			labFishCount.text = aquaInfoData.data.aqua_list.Count + " / " + aquaInfoData.data.aquaMax;
		}
	}

	public int SendLock;

	/// <summary>
	/// SendLock holds the requested lock value for the request; the reply handler uses the server's
	/// f_lock instead.
	/// </summary>
	public void ClickLockSlot(int position, int fLock)
	{
		SelectedPosition = position;
		SendLock = fLock;
		RF2UI_Control.instance().facebook_json.SetJsonData(9007, true, OnResultLockSlot);
	}

	void OnResultLockSlot(string wwwdata)
	{
		Result_9007 result = JsonReader.Deserialize<Result_9007>(wwwdata);

		if(result.ret == 1)
		{
			int lockdata = result.data.f_lock;
			int indexOf = aquaInfoData.data.aqua_list.FindIndex(delegate(AquaSlotData x){return x.position == SelectedPosition;});
			// The FindIndex result is used unchecked, so the slot must still be present in
			// aqua_list.
			aquaInfoData.data.aqua_list[indexOf].f_lock = lockdata;
			mAquariumItemList[SelectedPosition-1].SetLock(lockdata);
			mAquaDetail.SetLock(lockdata);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	public bool IsActive()
	{
		return goAquariumPanel.activeSelf || mAquaDetail.gameObject.activeSelf;
	}

	/// <summary>
	/// Turns both red dots on at the first fish that is finished and unlocked, or still growing
	/// with a passed bonus time whose reward is unclaimed. Bonus 3 is checked first. Example:
	/// b_reward 1 with curTime past b2_time matches. Both dots are turned off only after no fish
	/// matches; with no data, nothing changes.
	/// </summary>
	public void CheckAquaRedDot()
	{
		if(aquaInfoData != null)
		{
			int cout = aquaInfoData.data.aqua_list.Count;
			// end_time and the b*_time fields are compared against this UTC millisecond clock.
			long curTime = GotchaUI.UtcNowMilliseconds;

			for(int i=0; i<cout; i++)
			{
				if(curTime >= aquaInfoData.data.aqua_list[i].end_time)
				{
					if(aquaInfoData.data.aqua_list[i].f_lock == 0)
					{
						aquaBtnRedDot.SetActive(true);
						aquaBtnRedDotBattle.SetActive(true);
						return;
					}
				}
				else
				{
					if(curTime >= aquaInfoData.data.aqua_list[i].b3_time && aquaInfoData.data.aqua_list[i].b_reward < 3)
					{
						aquaBtnRedDot.SetActive(true);
						aquaBtnRedDotBattle.SetActive(true);
						return;
					}
					else if(curTime >= aquaInfoData.data.aqua_list[i].b2_time && aquaInfoData.data.aqua_list[i].b_reward < 2)
					{
						aquaBtnRedDot.SetActive(true);
						aquaBtnRedDotBattle.SetActive(true);
						return;
					}
					else if(curTime >= aquaInfoData.data.aqua_list[i].b1_time && aquaInfoData.data.aqua_list[i].b_reward < 1)
					{
						aquaBtnRedDot.SetActive(true);
						aquaBtnRedDotBattle.SetActive(true);
						return;
					}
				}
			}
			
			aquaBtnRedDot.SetActive(false);
			aquaBtnRedDotBattle.SetActive(false);
		}
	}

	/// <summary>
	/// Returns true when the back key was consumed. During network traffic or a closing sync, the
	/// key is swallowed without acting. An open detail view is closed before the aquarium itself.
	/// </summary>
	public bool CheckBackKey()
	{
		if(RF2UI_Control.instance().facebook_json.getNetworkLocks())
			return true;

		if(isSynckClose == true)
			return true;

		if(NGUITools.GetActive(mAquaDetail.gameObject))
		{
			BackFromDetail();
			return true;
		}
		else if(NGUITools.GetActive(goAquariumPanel))
		{
			if(isUserAqua == true)
			{
				isSynckClose = true;
				StartCoroutine(SendAquaSyncClose());
			}
			else
				CloseAquariumUI();

			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns 0 when an opened slot is free, 1 when full but more slots can be opened, and 2 when
	/// full at aquaLimit. Example: aquaMax 4, 4 fish, limit 6 gives 1.
	/// </summary>
	public int EmptySlotState()
	{
		int max = aquaInfoData.data.aquaMax;
		int count = aquaInfoData.data.aqua_list.Count;

		if(count >= max)
		{
			if(max == aquaInfoData.data.aquaLimit)
				return 2; //max up
			else
				return 1; //more open
		}
		else
		{
			return 0;
		}
	}

	public int GetCurrentSlotCount()
	{
		return aquaInfoData.data.aquaMax;
	}

	/// <summary>
	/// Fills popup text 129 with the current slot count, the next count and the next slot's price;
	/// e.g. aquaMax 3 gives "3", "4" and the price for position 4.
	/// </summary>
	public string GetOpenSlotPoupMsg()
	{
		string msg = PopupManager.Instance().GetPopupMessage(129);
		int size = aquaInfoData.data.aquaMax;
		msg = string.Format(msg, size.ToString(), (size+1).ToString(), GetOpenPrice(size+1).ToString());
		return msg;
	}

	public UIPlayTween BTN_arrow_Sprite;
	
	/// <summary>
	/// The collider center moves to x 26 only when the z angle is exactly 0; any other angle gives
	/// -26.
	/// </summary>
	public void TweenEnd_Arrow(GameObject go)
	{
		float ang = go.transform.localEulerAngles.z;
		
		if(ang == 0)
		{
			BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(26, 0, 0);
		}
		else
		{
			BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(-26, 0, 0);
		}
	}

	/// <summary>
	/// Records which screen to restore, checking the championship popup, then the rival popup, then
	/// the friend panel, and hides it. The title shows the nickname until the aquarium closes.
	/// </summary>
	public void OpenUserAquarium(string nickName)
	{
		isUserAqua = true;
		isSynckClose = false;
		
		UserAquaNickName = nickName;
        m_iAfterAction = 0;

		if (ChampionShipPopup.Instance != null)
		{
			ChampionShipPopup.Instance.gameObject.SetActive(false);
            m_iAfterAction = 1;
		}
		else if (RivalPopup.Instance != null)
		{
            m_iAfterAction = 2;
            RivalPopup.Instance.gameObject.SetActive(false);
		}
		else if (NGUITools.GetActive(Friend_Panel.Instance.mainWindow))
		{
            m_iAfterAction = 3;
            Friend_Panel.Instance.GoAquarium();
		}
		
		labLocalize[0].text = UserAquaNickName;
		
		RF2UI_Control.instance().blockPanel.SetActive(true);
		RF2UI_Control.instance().facebook_json.SetJsonData(9009, true, OnGetUserAquaInfo);
	}

	/// <summary>
	/// Same flow as OnGetAquaInfo but without after-action handling or the help talk. InitItem runs
	/// with isUserAqua set, so no purchasable slot is added.
	/// </summary>
	void OnGetUserAquaInfo(string wwwdata)
	{
		if(aquaInfoData != null)
			aquaInfoData = null;
		
		aquaInfoData = JsonReader.Deserialize<AquaInfoData>(wwwdata);
		
		if(aquaInfoData.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(aquaInfoData.ret == 1)
		{
			RF2UI_Control.instance().SetOffBackground();
			RF2UI_Control.instance().Root_grp[0].SetActive(false);
			
			if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
			{
				BattleUI.Instance().OpenGotcha();
			}
			
			aquaCamera.enabled = true;
			
			goAquariumPanel.SetActive(true);
			goInfoBar.SetActive(true);
			goAquaBg.SetActive(true);
			
			labFishCount.text = aquaInfoData.data.aqua_list.Count + " / " + aquaInfoData.data.aquaMax;
			
			InitItem();
			StartCoroutine(ChangeLayer());
			aquaMgr.gameObject.SetActive(true);
		}

		RF2UI_Control.instance().blockPanel.SetActive(false);
	}

	/// <summary>
	/// Waits the same way as SendAquaSync, but its reply closes the aquarium.
	/// </summary>
	IEnumerator SendAquaSyncClose()
	{
		yield return null;
		
		RF2Facebook_Json sender = RF2UI_Control.instance().facebook_json;
		while(sender.getNetworkLocks() || sender.bEnd4008 == false)
		{
			yield return null;
		}
		
		sender.SetJsonData(9001, false, OnSynchAquaDataClose);
	}

	void OnSynchAquaDataClose(string wwwdata)
	{
		if(aquaInfoData != null)
			aquaInfoData = null;
		
		aquaInfoData = JsonReader.Deserialize<AquaInfoData>(wwwdata);
		
		if(aquaInfoData.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(aquaInfoData.ret == 1)
		{
			CheckAquaRedDot();
			CloseAquariumUI();
		}

		// Cleared for every reply, so after a failed sync the back key can retry the close.
		isSynckClose = false;
	}
}

#region LocalJsonClasses

/// <summary>
/// Serializable request fields describing a fish by id, grade, grow type, base price and
/// fishtank_position.
/// </summary>
[System.Serializable]
public class Json_9002 : UnityJsonDataHeader
{
	public int f_id {get;set;}
	public int f_grade {get;set;}
	public int f_grow_type {get;set;}
	public int f_base_price {get;set;}
	public string f_base_we {get;set;}
	public int fishtank_position {get;set;}
}

/// <summary>
/// Reply shape carrying an energy value and a list of slot entries.
/// </summary>
public class Result_9002 : Result_JsonBase
{
	public Result_9002_Data data;

	public class Result_9002_Data
	{
		public int energy;
		public List<AquaSlotData> aqua_list;
	}
}

#endregion
