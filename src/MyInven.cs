using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Inventory screen with four tabs in a fixed order: 0 rod, 1 line, 2 lure, 3 reel. Every per-tab
/// array (sideMenuIcon, goDisplay, Inven_Scroll_Grid, Panel_Scroll_View) must follow that order.
/// </summary>
public class MyInven : MonoBehaviour
{
	//..........인벤토리 언어 세팅
	public UILabel[] labLocaliizeText;

	//..........인벤토리 사이드 메뉴(탭).
	public UISprite[] sideMenuIcon;

	//..........인벤토리 화면
	public GameObject[] goDisplay;
	//..........인벤토리 목록(아이템 리스트).
	public GameObject[] Inven_Scroll_Grid;
	public UIPanel[] Panel_Scroll_View;

	//..........수리, 업그레이드 VFX.
	public GameObject VFX_rod_repair;
	public GameObject VFX_rod_upgrade;
	public GameObject VFX_line_repair;
	public GameObject VFX_line_upgrade;

	//..........카메라.
	public Camera Camera_Item;
	public Camera Camera_Front;

	//..........인벤 UI 선택 아이템 내용. 인벤토리에 있는 아이템 중 선택한 것.
	private int m_iTapIndex;
	private int m_iRepairGear;
	private int m_iRepairCost;
	private int m_iRepairID;
	private int m_iUpgradeGear;
	private int m_iUpgradeCost;
	private int m_iUpgradeID;
	private int m_iEquippedIndex;
	private int m_iTargetIndex;

	private InvenRod invenRod;
	private InvenLine invenLine;
	private InvenLure invenLure;
	private InvenReel invenReel;

	//..........릴 인벤토리.
	public List<ReelInvenData> reelInvenList = new List<ReelInvenData>();

	private int nextTapIndex;

	private SellEquipment_Panel Sell_Panel;
	public int SellItemType;
	public int SellItemID;
	public int SellItemCount;
	private bool bWaitNet;

	/// <summary>
	/// Lazily found on first access, so Instance is null until a MyInven exists in the scene.
	/// </summary>
	private static MyInven sInstance = null;
	public static MyInven Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType(typeof(MyInven)) as MyInven;
			}
			return sInstance;
		}
	}

	//..........[ NGUI ] Awake.
	private void Awake()
	{
		ChangeLang_Inven();
		// -1 matches no tab, so the first ChangeInvenTab call always builds and shows its tab.
		m_iTapIndex = -1;
	}

	//..........언어 반영하기.
	public void ChangeLang_Inven()
	{
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(0);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(1);
		labLocaliizeText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(2);
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(3);
		labLocaliizeText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("IconName_9");
	}

	//..........인벤토리 창에서 상점 탭 메뉴 바꾸기(선택한 창 표시.)
	public void ChangeInvenTab(int kind)
	{
		//..........새로 선택한 버튼이 이전에 선택했던 버튼이면 return.
		if (m_iTapIndex == kind)
		{
			return;
		}

		// Switching tabs clears the network wait flag, so IsPossClose allows closing again even if
		// a sell request is still pending.
		bWaitNet = false;

		//..........창을 바꾸기 전에, 모든 인벤토리 사이드 탭 메뉴를 새로 선택한 메뉴에 맞게 재설정.
		for (int i = 0; i < 4; i++)
		{
			if (i == kind)
			{
				sideMenuIcon[i].alpha = 0.5f;
				goDisplay[i].SetActive(true);
			}
			else
			{
				sideMenuIcon[i].alpha = 1.0f;
				goDisplay[i].SetActive(false);
			}

			Inven_Scroll_Grid[i].SetActive(false);
		}

		//..........탭 메뉴 종류..
		m_iTapIndex = kind;
		if (m_iTapIndex == 0)
		{
			//..........낚싯대 탭 메뉴 선택.
			//..........액션.
			if (invenRod == null)
			{
				invenRod = goDisplay[0].transform.GetComponent<InvenRod>();

				//..........인벤토리에 낚싯대 아이템 리스트 나열.
				SetRodItem();
			}
			invenRod.ChangeRodSelectItem(0, true);

			//..........인벤토리에 낚싯대 아이템 리스트 표시.
			Inven_Scroll_Grid[0].SetActive(true);

			m_iEquippedIndex = Player.Instance().Inventory.m_iEquipRodIndex;
			m_iTargetIndex = m_iEquippedIndex;
		}
		else if (m_iTapIndex == 1)
		{
			//..........낚싯줄 탭 메뉴 선택.
			//..........액션.
			if (invenLine == null)
			{
				invenLine = goDisplay[1].transform.GetComponent<InvenLine>();

				//..........인벤토리에 낚싯줄 아이템 리스트 나열.
				SetLineItem();
			}
			invenLine.ChangeLineSelectItem(0, true);

			//..........인벤토리에 낚싯줄 아이템 리스트 표시.
			Inven_Scroll_Grid[1].SetActive(true);

			m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLineIndex;
			m_iTargetIndex = m_iEquippedIndex;
		}
		else if (m_iTapIndex == 2)
		{
			//..........미끼 탭 메뉴 선택.
			//..........액션.
			if (invenLure == null)
			{
				invenLure = goDisplay[2].transform.GetComponent<InvenLure>();

				//..........인벤토리에 미끼 아이템 리스트 나열.
				SetLureItem();
			}
			invenLure.ChangeLureSelectItem(0, true);

			//..........인벤토리에 미끼 아이템 리스트 표시.
			Inven_Scroll_Grid[2].SetActive(true);

			m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLureIndex;
			m_iTargetIndex = m_iEquippedIndex;
		}
		else if (m_iTapIndex == 3)
		{
			//..........릴 탭 메뉴 선택.
			//..........액션.
			if (invenReel == null)
			{
				//..........릴 인벤토리 리스트 세팅.
				SetReelInven();

				invenReel = goDisplay[3].transform.GetComponent<InvenReel>();

				//..........인벤토리에 릴 아이템 리스트 나열.
				SetReelItem();
			}
			invenReel.ChangeReelSelectItem(0, true);

			//..........인벤토리에 릴 아이템 리스트 표시.
			Inven_Scroll_Grid[3].SetActive(true);

			m_iEquippedIndex = invenReel.getEquippedIndex();
			m_iTargetIndex = m_iEquippedIndex;
		}
		// The scroll to the equipped item waits for a SpringPanel on the scroll view; the waitTime
		// argument is not used inside the coroutine.
		StartCoroutine(WaitAndPrintKind(0.2f, kind, false));
	}

	//..........아이템 정보 내용 다시 그리기.
	public void ReflashItemInfo()
	{
		if (m_iTapIndex == 0)
		{
			if (invenRod != null)
			{
				invenRod.ChangeRodSelectItem(invenRod.getSelectIndex(), true);
			}
		}
		else if (m_iTapIndex == 1)
		{
			if (invenLine != null)
			{
				invenLine.ChangeLineSelectItem(invenLine.getSelectIndex(), true);
			}
		}
		else if (m_iTapIndex == 2)
		{
			if (invenLure != null)
			{
				invenLure.ChangeLureSelectItem(invenLure.getSelectIndex(), true);
			}
		}
		else if (m_iTapIndex == 3)
		{
			if (invenReel != null)
			{
				invenReel.ChangeReelSelectItem(invenReel.getSelectIndex(), true);
			}
		}
	}

	//..........인벤토리 스크롤바 값 변경.
	public void ChangedScrollBarValue()
	{
		//..........인벤 화면 페이지 넘길 때 메뉴 바꾸기.
		int curIndex = 0;
		// Turns the panel's scroll offset into an item index. Rod and line entries are 372 units
		// wide and lure and reel entries 420, offset by half a width. Example: x = -930 gives
		// (-930-186)/372 = -3, flipped to 3.
		Vector3 panelLocalPos = Panel_Scroll_View[m_iTapIndex].transform.localPosition;
		switch (m_iTapIndex)
		{
			case 0:
				curIndex = (int)((panelLocalPos.x - 186f) / 372f);
				if (curIndex < 0) { curIndex *= -1; }
				if (invenRod != null) { invenRod.ChangeRodSelectItem(curIndex, false); }
				break;
			case 1:
				curIndex = (int)((panelLocalPos.x - 186f) / 372f);
				if (curIndex < 0) { curIndex *= -1; }
				if (invenLine != null) { invenLine.ChangeLineSelectItem(curIndex, false); }
				break;
			case 2:
				curIndex = (int)((panelLocalPos.x - 210f) / 420f);
				if (curIndex < 0) { curIndex *= -1; }
				// Unlike rods and lines, these calls assume the tab component is already set.
				// ChangeInvenTab sets it before the coroutine reaches this point.
				invenLure.ChangeLureSelectItem(curIndex, false);
				break;
			case 3:
				curIndex = (int)((panelLocalPos.x - 210f) / 420f);
				if (curIndex < 0) { curIndex *= -1; }
				invenReel.ChangeReelSelectItem(curIndex, false);
				break;
		}
	}

	//..........인벤토리 출력 부분(낚싯대).
	private void SetRodItem()
	{
		//..........내 인벤토리에 등록된 낚싯대 개수만큼 리스트 추가하기..
		Player pData = Player.Instance();
		int cnt = pData.Inventory.GetRodListCount();
		for (int i = 0; i < cnt; ++i)
		{
			//..........리스트 1개 생성하기.
			GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemRod");
			go.transform.parent = Inven_Scroll_Grid[0].transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = "item_";

			// Zero padding keeps names such as item_03 and item_12 in index order when the grid
			// sorts children by name, but only up to 100 items.
			if (i < 10)
			{
				go.name = go.name + "0" + i.ToString();
			}
			else
			{
				go.name = go.name + i.ToString();
			}

			//..........인벤토리에 낚싯대 아이템 이미지 표시.
			Transform itemImgParent = go.transform.GetChild(0); //..........ShopItemRod(Clone)
			// Looks the rod up by index, then fetches it again by id to get the data that holds
			// the prefab path.
			RodData rData = Player.Instance().Inventory.GetRodDataFromID((int)pData.Inventory.GetRodDataFromIndex(i).id);
			GameObject itemImg = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rData.abPrefabPath);
			// Presumably stops the preview's animation on a fixed frame; only the component name
			// shows this.
			itemImg.AddComponent<TempAniFramePause>();
			itemImg.transform.parent = itemImgParent;
			itemImg.transform.localPosition = Vector3.zero;
			itemImg.transform.localScale = Vector3.one * 0.8f;
			itemImg.transform.localRotation = Quaternion.identity;
			NGUITools.SetLayer(itemImg, go.layer);
		}

		Inven_Scroll_Grid[0].GetComponent<UIGrid>().Reposition();
	}

	//..........인벤토리 출력 부분(낚싯줄).
	private void SetLineItem()
	{
		//..........내 인벤토리에 등록된 낚싯줄 개수만큼 리스트 추가하기..
		Player pData = Player.Instance();
		int cnt = pData.Inventory.GetLineListCount();
		for (int i = 0; i < cnt; ++i)
		{
			//..........리스트 1개 생성하기.
			GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLine");
			go.transform.parent = Inven_Scroll_Grid[1].transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = "item_";

			if (i < 10)
			{
				go.name = go.name + "0" + i.ToString();
			}
			else
			{
				go.name = go.name + i.ToString();
			}

			//..........인벤토리에 낚싯줄 아이템 이미지 표시.
			Transform itemImgParent = go.transform.GetChild(0); //..........ShopItemLine(Clone)
			LineData lData = Player.Instance().Inventory.GetLineDataFromID((int)pData.Inventory.GetLineDataFromIndex(i).id);
			GameObject itemImg = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", lData.abPrefabPath);
			itemImg.transform.parent = itemImgParent;
			itemImg.transform.localPosition = Vector3.zero;
			itemImg.transform.localScale = Vector3.one;
			itemImg.transform.localRotation = Quaternion.identity;
			GlobalData.Instance().SetLayerRecursively(itemImg, go.layer);
			// The line preview is shown without its animation.
			Object.Destroy(itemImg.GetComponent<Animation>());
		}

		Inven_Scroll_Grid[1].GetComponent<UIGrid>().Reposition();
	}

	//..........인벤토리 출력 부분(미끼).
	private void SetLureItem()
	{
		//..........내 인벤토리에 등록된 미끼 개수만큼 리스트 추가하기..
		Player pData = Player.Instance();
		int cnt = pData.Inventory.GetLureListCount();

		int itemId = 0;

		for (int i = 0; i < cnt; ++i)
		{
			//..........리스트 1개 생성하기.
			GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLure");
			go.transform.parent = Inven_Scroll_Grid[2].transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = "item_";

			if (i < 10)
			{
				go.name = go.name + "0" + i.ToString();
			}
			else
			{
				go.name = go.name + i.ToString();
			}

			// The lure entry's second child is removed here; the remaining child 0 holds the
			// preview.
			Object.Destroy(go.transform.GetChild(1).gameObject); //..........ShopItemLure(Clone)에서 2번째 자식.

			//..........인벤토리에 미끼 아이템 이미지 표시.
			Transform itemImgParent = go.transform.GetChild(0); //..........ShopItemLure(Clone)
			Vector3 pos = itemImgParent.localPosition;
			itemId = (int)pData.Inventory.GetLureDataFromIndex(i).id;
			// Some lure models get a hand-tuned position inside their slot. The offsets depend
			// only on the lure id.
			if (itemId == 301 || itemId == 307 || itemId == 312 || itemId == 320 || itemId == 326)
			{
				pos.x += 60f;
				itemImgParent.localPosition = pos;
			}
			else if (itemId == 347 || itemId == 348 || itemId == 333 || itemId == 336)
			{
				pos.x += 40f;
				itemImgParent.localPosition = pos;
			}
			else if (itemId == 335)
			{
				pos.x += 150f;
				pos.y += 100f;
				itemImgParent.localPosition = pos;
			}
			LureData lData = Player.Instance().Inventory.GetLureDataFromID(itemId);
			GameObject itemImg = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", lData.abPrefabPath);
			itemImg.transform.parent = itemImgParent;
			itemImg.transform.localPosition = Vector3.zero;
			itemImg.transform.localScale = Vector3.one;
			itemImg.transform.localRotation = Quaternion.identity;
			GlobalData.Instance().SetLayerRecursively(itemImg, go.layer);
			// The physics parts are removed so the preview stays in place inside the UI slot.
			itemImg.GetComponent<Rigidbody>().useGravity = false;
			Object.Destroy(itemImg.GetComponent<Rigidbody>());
			Object.Destroy(itemImg.GetComponent<CapsuleCollider>());
			// Lures with an id above 336 have a VFX_LureParticle component; its battle mode is
			// switched off here for the inventory view.
			if (itemId > 336)
			{
				itemImg.GetComponent<VFX_LureParticle>()._isBattle = false;
			}
		}

		Inven_Scroll_Grid[2].GetComponent<UIGrid>().Reposition();
	}

	//..........인벤토리 출력 부분(릴).
	private void SetReelItem()
	{
		//..........내 인벤토리에 등록된 릴 개수만큼 리스트 추가하기..

		int cnt = reelInvenList.Count;
		for (int index = 0; index < cnt; ++index)
		{
			//..........리스트 1개 생성하기.
			GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemReel");
			go.transform.parent = Inven_Scroll_Grid[3].transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = "item_";

			if (index < 10)
			{
				go.name = go.name + "0" + index.ToString();
			}
			else
			{
				go.name = go.name + index.ToString();
			}

			//..........인벤토리에 릴 아이템 이미지 표시.
			Transform itemImgParent = go.transform.GetChild(0); //..........ShopItemReel(Clone)
			// The reel preview comes from reel_pref_org at the reel's slot index, not from an
			// asset bundle.
			GameObject itemImg = GameObject.Instantiate(RF2UI_Control.instance().reel_pref_org[reelInvenList[index].index]);
			itemImg.transform.parent = itemImgParent;
			itemImg.transform.localPosition = Vector3.zero;
			itemImg.transform.localScale = Vector3.one;
			itemImg.transform.localRotation = Quaternion.identity;
			GlobalData.Instance().SetLayerRecursively(itemImg, go.layer);
		}

		Inven_Scroll_Grid[3].GetComponent<UIGrid>().Reposition();
	}

	//..........창 닫기 버튼.
	public void OnClickClose()
	{
		ShopInvenMgr.Instance.CloseAll();
	}

	//..........창 왼쪽에 있는 상점 탭 메뉴 버튼.
	public void OnClickSideTab(GameObject go)
	{
		// Tabs are identified by the clicked button's object name, so renaming these objects in
		// the scene breaks tab switching.
		if (go.name == "185_0_Rod_deActive")
		{
			//..........낚싯대 탭 메뉴로 바꾸기.
			ChangeInvenTab(0);

		}
		else if (go.name == "185_1_Line_deActive")
		{
			//..........낚싯줄 탭 메뉴로 바꾸기.
			ChangeInvenTab(1);

		}
		else if (go.name == "185_2_Lure_deActive")
		{
			//..........미끼 탭 메뉴로 바꾸기.
			ChangeInvenTab(2);

		}
		else if (go.name == "185_3_Reel_deActive")
		{
			//..........릴 탭 메뉴로 바꾸기.
			ChangeInvenTab(3);

		}
	}

	//..........[ 보관함 ] 일정 시간 대기 후 아이템 이미지 정렬.
	private IEnumerator WaitAndPrintKind(float waitTime, int kind, bool forceChangeInfo)
	{
		while (Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>() == null)
		{
			yield return new WaitForEndOfFrame();
		}

		Vector3 targetPos = Panel_Scroll_View[kind].transform.localPosition;

		// Clamps only m_iEquippedIndex. The scroll target uses m_iTargetIndex, which can still be
		// -1, and -1 gives a target x of +372 or +420.
		if (m_iEquippedIndex < 0)
		{
			m_iEquippedIndex = 0;
		}

		if (m_iTapIndex == 0
		|| m_iTapIndex == 1)
		{
			// Scrolls so the target item sits at the origin: x = -width * index, for example 372 *
			// 2 gives -744.
			targetPos.x = 0 - (372) * m_iTargetIndex;
		}
		else
		{
			targetPos.x = 0 - (420) * m_iTargetIndex;
		}

		Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>().target = targetPos;
		Panel_Scroll_View[kind].gameObject.GetComponent<SpringPanel>().enabled = true;

		// Updates the selection right away from the current position, before the spring has moved
		// the panel.
		ChangedScrollBarValue();

		HelpMgr.Instance().StartTalk(19);

		if (forceChangeInfo)
		{
			ReflashItemInfo();
		}
	}

	//..........낚싯줄, 낚싯대 업그레이드 비용 계산.
	/// <summary>
	/// 낚싯줄, 낚싯대 업그레이드 비용 세팅.
	/// </summary>
	public int GetUpgradePrice(int coins, int UpgradeLevel)
	{
		// Below level 5: ceil(price * (level+1) * 10%). From level 5 on, half the price is added.
		// Example with price 1000: level 0 costs 100, level 4 costs 1000+500 = 1500. coins/2 is
		// integer division.
		int UpgradeNextLevel = UpgradeLevel + 1;
		int lastPrice = 0;
		if (UpgradeNextLevel < 5)
		{
			lastPrice = Mathf.CeilToInt((coins * (UpgradeLevel + 1)) * 0.1f); //..........(상품가의 ( 업그레이드 다음 단계수 ) X 10%)
		}
		else
		{
			lastPrice = Mathf.CeilToInt((coins / 2) + (coins * (UpgradeLevel + 1)) * 0.1f); //..........(상품가의 절반) + (상품가의 ( 업그레이드 다음 단계수 ) X 10%).
		}

		return lastPrice;
	}

	/// <summary>
	/// 수리 비용 계산.
	/// </summary>
	public int GetRepairPrice(float repairMaxPrice, float currentD, float maxD)
	{
		int repairPrice = 0;
		// Missing durability is rounded up to a whole number first, so any wear costs at least one
		// step. Example: max 100, current 99.5, repair max 200 gives ceil(200 * 1/100) = 2. A maxD
		// of 0 makes this a division by zero.
		repairPrice = Mathf.CeilToInt(repairMaxPrice * (Mathf.CeilToInt(maxD - currentD) / maxD));

		return repairPrice;
	}

	//..........릴 인벤토리 리스트 세팅.
	private void SetReelInven()
	{
		Player pData = Player.Instance();

		if (reelInvenList == null)
		{
			reelInvenList = new List<ReelInvenData>();
		}

		reelInvenList.Clear();

		int button_count = RF2UI_Control.instance().mReelData.transform.childCount;

		//..........릴 종류별 보유 여부 비트값.
		int[] GachaReel = { 0, 1, 2, 4, 8 };

		for (int i = 0; i < button_count; i++)
		{
			if (0 == i || ((pData.MaxReelType & GachaReel[i]) > 0))
			{
				ReelInvenData reelInvenData = new ReelInvenData();
				reelInvenData.index = i;
				reelInvenData.rData = RF2UI_Control.instance().mReelData.transform.GetChild(i).GetComponent<ReelData>();
				reelInvenList.Add(reelInvenData);
			}
		}
	}

	//..........낚싯대 장착 버튼.
	public void OnclickEquipRod()
	{
		Player pData = Player.Instance();
		int rodId = (int)invenRod.getSelectRod().id;

		pData.Inventory.EquipRodByID(rodId);

		// The server notice is sent inside a try and its errors are ignored, so equipping still
		// updates locally if it fails.
		try
		{
			RF2UI_Control.instance().facebook_json.Equip_change(0, pData.Inventory.GetRodDataFromID(rodId).longIndex);
		}
		catch (System.Exception e)
		{ }
		invenRod.EquipRod();
		invenRod.ChangeRodSelectItem(invenRod.getSelectIndex(), true);
	}

	//..........낚싯줄 장착 버튼.
	public void OnclickEquipLine()
	{
		Player pData = Player.Instance();
		int lineId = (int)invenLine.getSelectLine().id;
		pData.Inventory.EquipLineByID(lineId);

		try
		{
			RF2UI_Control.instance().facebook_json.Equip_change(1, pData.Inventory.GetLineDataFromID(lineId).longIndex);
		}
		catch (System.Exception e)
		{ }
		invenLine.EquipLine();
		invenLine.ChangeLineSelectItem(invenLine.getSelectIndex(), true);
	}

	//..........미끼 장착 버튼.
	public void OnclickEquipLure()
	{
		Player pData = Player.Instance();
		int lureId = (int)invenLure.getSelectLure().id;
		pData.Inventory.EquipLureByID(lureId);

		try
		{
			RF2UI_Control.instance().facebook_json.Equip_change(2, pData.Inventory.GetLureDataFromID(lureId).longIndex);
		}
		catch (System.Exception e)
		{ }
		invenLure.EquipLure();
		invenLure.ChangeLureSelectItem(invenLure.getSelectIndex(), true);
	}

	//..........릴 장착 버튼.
	public void OnclickEquipReel()
	{
		Player pData = Player.Instance();

		//..........릴 장착하기.
		int reelType = reelInvenList[invenReel.getSelectIndex()].index;
		SettingData.Instance().reelSkinType = reelType;

		//..........퀘스트.
		RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type7(pData.Power);

		//..........셋탕 정보를 저장하기.
		FileIO.Instance().OptionSave();

		try
		{
			// Reel item ids are the reel slot index plus 800.
			int reelid = reelType + 800;
			RF2UI_Control.instance().facebook_json.Equip_change(3, pData.Inventory.GetReelDataFromID(reelid).longIndex);
		}
		catch (System.Exception e)
		{ }

		invenReel.EquipReel();
		invenReel.ChangeReelSelectItem(invenReel.getSelectIndex(), true);
	}

	//..........낚싯대 수리 버튼.
	public void OnclickRepairRod()
	{
		Player pData = Player.Instance();
		RodData selectedItem = invenRod.getSelectRod();

		m_iRepairCost = invenRod.getRepairCost();
		m_iRepairGear = 0;
		m_iRepairID = (int)selectedItem.id;

		//..........양수가 나올 경우만 유저 정보를 차감시킴.
		if (m_iRepairCost > 0)
		{
			//..........수리할 금액이 유저가 보유한 코인보다 많을 경우.
			if (pData.Change_Coins_Check(0 - m_iRepairCost) == true)
			{
				VFX_rod_repair.SetActive(true);
			}
			else
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
		else if (m_iRepairCost == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(29, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	//..........낚싯줄 수리 버튼.
	public void OnclickRepairLine()
	{
		Player pData = Player.Instance();
		LineData selectedItem = invenLine.getSelectLine();

		m_iRepairCost = invenLine.getRepairCost();
		m_iRepairGear = 1;
		m_iRepairID = (int)selectedItem.id;
		//..........양수가 나올 경우만 유저 정보를 차감시킴.
		if (m_iRepairCost > 0)
		{
			//..........수리할 금액이 유저가 보유한 코인보다 많을 경우.
			if (pData.Change_Coins_Check(0 - m_iRepairCost) == true)
			{
				VFX_line_repair.SetActive(true);
			}
			else
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
		else if (m_iRepairCost == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(29, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	//..........낚싯대 업그레이드 버튼.
	public void OnClickUpgradeRod()
	{
		Player pData = Player.Instance();
		RodData selectedItem = invenRod.getSelectRod();

		m_iUpgradeCost = invenRod.getUpgradeCost();
		m_iUpgradeGear = 0;
		m_iUpgradeID = (int)selectedItem.id;
		//..........양수가 나올 경우만 유저 정보를 차감시킴.
		if (m_iUpgradeCost > 0)
		{
			//..........업그레이드할 금액이 유저가 보유한 코인보다 많을 경우.
			if (pData.Change_Coins_Check(0 - m_iUpgradeCost) == true)
			{
				VFX_rod_upgrade.SetActive(true);
			}
			else
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
	}

	//..........낚싯줄 업그레이드 버튼.
	public void OnClickUpgradeLine()
	{
		Player pData = Player.Instance();
		LineData selectedItem = invenLine.getSelectLine();

		m_iUpgradeCost = invenLine.getUpgradeCost();
		m_iUpgradeGear = 1;
		m_iUpgradeID = (int)selectedItem.id;
		//..........양수가 나올 경우만 유저 정보를 차감시킴.
		if (m_iUpgradeCost > 0)
		{
			//..........업그레이드할 금액이 유저가 보유한 코인보다 많을 경우.
			if (pData.Change_Coins_Check(0 - m_iUpgradeCost) == true)
			{
				VFX_line_upgrade.SetActive(true);
			}
			else
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(27, RF2UI_Popup_Control.PopupType.PB_YESNO);
			}
		}
	}

	//..........효과음 끝나면 실행되는 함수.
	public void EndUpgradeEff()
	{
		try
		{
			RF2UI_Control.instance().popup_control.SetPopupComplete(1);
			RF2UI_Control.instance().facebook_json.Equip_Upgrade(m_iUpgradeGear, m_iUpgradeID, 0);
		}
		catch
		{ }
	}

	//..........효과음 끝나면 실행되는 함수.
	public void EndRepairEff()
	{
		try
		{
			RF2UI_Control.instance().popup_control.SetPopupComplete(3);
			RF2UI_Control.instance().facebook_json.Equip_Repair(m_iRepairGear, m_iRepairID, 0);
		}
		catch
		{ }
	}

	//..........미끼 구매에서 구매하기 버튼.
	public void OnclickBuyLure()
	{
		RF2UI_Control.instance().BuyLure(invenLure.getSelectLure(), invenLure.getSelectIndex());
	}

	//..........충전소 가기.
	public void GoRecharge()
	{
		Camera_Front.gameObject.SetActive(false);

		Camera_Item.gameObject.SetActive(false);
	}

	//..........충전소 돌아오기.
	public void BackFromRecharge()
	{
		Camera_Front.gameObject.SetActive(true);

		Camera_Item.gameObject.SetActive(true);
	}
    
	//........... 인벤토리 창을 닫을 수 있는 지 반환.
    public bool IsPossClose()
    {
		// Closing is blocked while a sell request is waiting for the server. An open sell popup is
		// closed first, so a second close is needed to leave the screen.
		if (bWaitNet)
		{
			return false;
		}

        if (Sell_Panel != null)
        {
            DestorySellPopup();
            return false;
        }

        return true;
    }

	#region [ SELL ]
   
	/// <summary>
	/// The sell value includes the cost of every upgrade level already paid for, then applies the
	/// shop ratio. Example with price 1000, level 2 and ratio 0.5: (1000+100+200)*0.5 = 650. Types
	/// other than 0 to 2 return 0.
	/// </summary>
	private int getSellPrice(int type, int basePrice, int upgradeLv)
    {
		int upgradePrice = 0;
		int result = 0;
		if (type == 0 || type == 1)
        {
			for (int i = 0; i < upgradeLv; ++i)
            {
				upgradePrice += GetUpgradePrice(basePrice, i);
            }
			result = Mathf.CeilToInt((basePrice + upgradePrice) * ShopInvenMgr.Instance.sellEquipmentRatio);
        }
        else if (type == 2)
        {
			result = Mathf.CeilToInt(basePrice * ShopInvenMgr.Instance.sellEquipmentRatio);
        }

		return result;
    }

	//..........[ 보관함 ] 낚싯대 판매 버튼.
	public void OnClickSellRod()
	{
		RodData Item_Index = invenRod.getSelectRod();
		SellItemType = 0;
		SellItemID = (int)Item_Index.id;
		SellItemCount = 1;

		OpenSellPopup(0, SellItemID, getSellPrice(SellItemType, (int)Item_Index.coins, Item_Index.UpgradeLevel), 1);
	}

	//..........[ 보관함 ] 낚싯줄 판매 버튼.
	public void OnClickSellLine()
	{
		LineData Item_Index = invenLine.getSelectLine();
		SellItemType = 1;
		SellItemID = (int)Item_Index.id;
		SellItemCount = 1;

		OpenSellPopup(1, SellItemID, getSellPrice(SellItemType, (int)Item_Index.coins, Item_Index.UpgradeLevel), 1);
	}

	//..........[ 보관함 ] 미끼 판매 버튼.
	public void OnClickSellLure()
	{
		LureData Item_Index = invenLure.getSelectLure();

		//..........미끼는 50개 이상부터 판매할 수 있음.
		if(Player.Instance().GetRemainLureCount((int)Item_Index.id) >= 50)
        {
			SellItemType = 2;
			SellItemID = (int)Item_Index.id;
			// Lures start at a sale quantity of 50; SendSellItem replaces this with the amount
			// chosen.
			SellItemCount = 50;
			int maxCount = Player.Instance().GetRemainLureCount(SellItemID);

			OpenSellPopup(2, SellItemID, getSellPrice(SellItemType, (int)Item_Index.coins, 0), maxCount);
		}
		else
        {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(10128, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	/// <summary>
	/// 장비 판매 완료 후 인벤토리 업데이트.
	/// </summary>
	public void CompleteSell()
	{
		//..........화면 완전히 갱신.
		DestorySellPopup();
		
		// This method depends on the grid children staying index-aligned with the inventory list.
		// Items to the right are shifted one slot left, then the sold child is destroyed
		// immediately so child indices match at once.
		if(SellItemType == 0)
        {
			Player pData = Player.Instance();
			int count = pData.Inventory.GetRodListCount();

			int curIndex = invenRod.getSelectIndex();

			int resultIndex = curIndex;

			for (int i = curIndex; i < count; ++i)
			{
				Transform items = Inven_Scroll_Grid[0].transform.GetChild(i);
				Vector3 pos = items.localPosition;
				pos.x = pos.x - 372f;
				items.localPosition = pos;
			}

			//..........인벤토리에서 아이템 삭제.
			GameObject removeObj = Inven_Scroll_Grid[0].transform.GetChild(curIndex).gameObject;
			NGUITools.DestroyImmediate(removeObj);

			//..........내 인벤토리 항목에서 판매한 아이템 지움.
			pData.RemoveRodFromIndex(curIndex);

			//..........선택한 아이템 인덱스 갱신..
			count = pData.Inventory.GetRodListCount();

			// After selling the last item, the selection moves to the new last item. It becomes -1
			// if the list is now empty.
			if (curIndex >= count)
			{
				resultIndex = count - 1;
			}

			m_iEquippedIndex = Player.Instance().Inventory.m_iEquipRodIndex;
			m_iTargetIndex = resultIndex;
			StartCoroutine(WaitAndPrintKind(0.2f, 0, true));
		}
		else if (SellItemType == 1)
		{
			Player pData = Player.Instance();
			int count = pData.Inventory.GetLineListCount();

			int curIndex = invenLine.getSelectIndex();

			int resultIndex = curIndex;

			for (int i = curIndex; i < count; ++i)
			{
				Transform items = Inven_Scroll_Grid[1].transform.GetChild(i);
				Vector3 pos = items.localPosition;
				pos.x = pos.x - 372f;
				items.localPosition = pos;
			}

			//..........인벤토리에서 아이템 삭제.
			GameObject removeObj = Inven_Scroll_Grid[1].transform.GetChild(curIndex).gameObject;
			NGUITools.DestroyImmediate(removeObj);

			//..........내 인벤토리 항목에서 판매한 아이템 지움.
			pData.RemoveLineFromIndex(curIndex);

			//..........선택한 아이템 인덱스 갱신..
			count = pData.Inventory.GetLineListCount();

			if (curIndex >= count)
			{
				resultIndex = count - 1;
			}

			m_iEquippedIndex = Player.Instance().Inventory.m_iEquipLineIndex;
			m_iTargetIndex = resultIndex;
			StartCoroutine(WaitAndPrintKind(0.2f, 1, true));
		}
		else if (SellItemType == 2)
		{
			
			//..........미끼 판매 성공시 갱신.
			ReflashItemInfo();
		}
	}

	//..........[ 판매 ] 네 버튼 클릭 시 확인을 위해 서버에 전송.
	public void SendSellItem(int count)
	{
		bWaitNet = true;
		SellItemCount = count;
		Support.StartIndicator();
		// Request 5020 sends the sale; the id and count must be stored in the Sell fields before
		// this call, because the request is built from them.
		RF2UI_Control.instance().facebook_json.SetJsonData(5020, true, new RF2Facebook_Json.OnServerReturn(OnSellComplete));
	}

	//..........[ 판매 ] 서버 응답 완료 시 처리.
	private void OnSellComplete(string wwwdata)
	{
		Support.StopIndicator();
		bWaitNet = false;
		Result_5020 data = JsonFx.Json.JsonReader.Deserialize<Result_5020>(wwwdata);
		// On success the server's coin balance and lure count replace the local values. ret 0 and
		// 2 mean failure, and other values leave the popup open with no message.
		if (data.ret == 1)
		{
			//..........Item ID는 지금 세션에서 알 수 있기 때문에 즉시처리.
			Player pData = Player.Instance();
			//..........유저 코인 갱신.
			pData.Coins = data.data.SC;

			if (SellItemType == 2)
            {
				//..........미끼 남은 수량 갱신.
				pData.Inventory.SetLureCount(SellItemID, data.data.rCount);
			}

			// Sell_Panel is used without a null check here. Switching tabs while waiting clears
			// bWaitNet, so the popup could be closed before the reply arrives.
			Sell_Panel.SetSellDone();
		}
		else if(data.ret == 0 || data.ret == 2)
        {
			//..........재화 변경 실패.
			DestorySellPopup();
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	//..........(중앙 팝업) 장비 판매하기 팝업. 팝업 열기.
	public void OpenSellPopup(int type, int sellID, int price, int maxCount)
    {
		if(Sell_Panel == null)
        { 
			RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);

			GameObject GOsellppopup = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Popup2/", "SellEquipment");//root 밑에 팝업 root가 있고 root 밑에 팝업들이 들어감..
			GOsellppopup.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform; //board가 있는 부모
			GOsellppopup.transform.localPosition = RF2UI_Control.instance().popup_control.PopupPoint.transform.localPosition;
			GOsellppopup.transform.localRotation = RF2UI_Control.instance().popup_control.PopupPoint.transform.localRotation;
			GOsellppopup.transform.localScale = RF2UI_Control.instance().popup_control.PopupPoint.transform.localScale;
			// Puts the dim background two depth levels below the popup so it covers the screen but
			// not the popup.
			RF2UI_Control.instance().popup_control.Popup_Back.GetComponent<UIPanel>().depth = GOsellppopup.GetComponent<UIPanel>().depth - 2;

			Sell_Panel = GOsellppopup.GetComponent<SellEquipment_Panel>();
		}
		// Uses the stored SellItemType and SellItemID; the type and sellID parameters are ignored.
		Sell_Panel.SetSellEquipment(SellItemType, SellItemID, price, maxCount);
	}

	//..........(중앙 팝업) 장비 판매하기 팝업. 팝업 제거하기.
	public void DestorySellPopup()
    {
		if(Sell_Panel != null)
        {
			RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
			Destroy(Sell_Panel.gameObject);
        }
		Sell_Panel = null;
    }
	#endregion
}
