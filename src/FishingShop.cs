/*
 * Runs the equipment shop screen, which has five tabs: rod, line, lure, reel and package.
 * ChangeShopTab shows the chosen tab's display and grid. On the tab's first visit it fetches the
 * tab's Shop component and builds one scroll item per entry, and while building it records a
 * target index. It then selects item 0 and starts a coroutine that scrolls the panel to that
 * target. After that, ChangedScrollBarValue maps the panel's scroll position back to a selected
 * item. m_iTapIndex is the state that buying, refreshing and scrolling all dispatch on; it is -1
 * until a tab is chosen, and until then OnClickBuy and ReflashItemInfo do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FishingShop : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////
	// public objects

	public UILabel[] labLocaliizeText;
	/// <summary>
	/// Indexed by tab 0 to 4; the active tab's icon is drawn at alpha 0.5 and the others at 1.
	/// </summary>
	public UISprite[] sideMenuIcon;
	/// <summary>
	/// Indexed by tab 0 to 4; each entry carries that tab's Shop component (ShopRod, ShopLine,
	/// ShopLure, ShopReel or ShopPackage).
	/// </summary>
	public GameObject[] goDisplay;
	/// <summary>
	/// Indexed by tab; each entry is the UIGrid parent that receives the built items, and only the
	/// active tab's grid is left enabled.
	/// </summary>
	public GameObject[] Shop_Scroll_Grid;
	public GameObject goUnlockRank;
	public UILabel labUnlockRankValue;
	public GameObject goImpossibleBuy;
	public UILabel labLimitBuy;
	/// <summary>
	/// Indexed by the SetLimitBuy reason 0 to 3; exactly one is shown at a time.
	/// </summary>
	public GameObject[] goImpossibleIcon;
	public GameObject goDiscount;
	public UILabel labDiscountValue;
	public Camera Camera_Front;
	public Camera Camera_Item;



	////////////////////////////////////////////////////////////////////////

	private int m_iTapIndex;

	/// <summary>
	/// Cached on the tab's first visit; a non-null value also means that tab's items have already
	/// been built.
	/// </summary>
	private ShopRod shopRod;

	private ShopLine shopLine;

	private ShopLure shopLure;

	private ShopReel shopReel;

	private ShopPackage shopPackage;

	/// <summary>
	/// Index the rod scroll view moves to when the tab opens: the position of
	/// ShopInvenMgr.selectShopRodID in the inventory list.
	/// </summary>
	private int m_iTargetRodIndex;

	private int m_iTargetLineIndex;

	private int m_iTargetLureIndex;

	/// <summary>
	/// Computed in SetPackageItem from the equipped rod and line; see the comments there.
	/// </summary>
	private int m_iTargetPackageIndex;

	/// <summary>
	/// Taken directly from SettingData.reelSkinType rather than from a search over the list.
	/// </summary>
	private int m_iTargetReelIndex;

	/// <summary>
	/// Indexed by tab; WaitAndPrintKind drives each panel's SpringPanel, and ChangedScrollBarValue
	/// reads its localPosition.
	/// </summary>
	public UIPanel[] Panel_Scroll_View;


	//////////////////////////////////////////////////////////////////////////////////
	// Using Singleton pattern

	// A static property to access the shop
	public static FishingShop Instance {
		get {
			// Looked up once with FindObjectOfType and then cached in sInstance for every later
			// access.
			if( sInstance == null )
			{
				sInstance = FindObjectOfType(typeof(FishingShop)) as FishingShop;
			}
			return sInstance;
		}
	}
	// The actual instance.
	static FishingShop sInstance = null;

	void Awake()
	{
		// Labels are localised before any tab is shown. m_iTapIndex starts at -1 so that the first
		// ChangeShopTab call, for any kind from 0 to 4, passes the same-tab check.
		ChangeLang_Shop();

		m_iTapIndex = -1;
	}

	public void ChangeLang_Shop()
	{
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(0);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(1);
		labLocaliizeText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(2);
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(3);
		labLocaliizeText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(3);
		labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(4);
		labLocaliizeText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(12);
		labLocaliizeText[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("IconName_0");
		labLocaliizeText[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(13);
		labLocaliizeText[9].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(16);
	}

	public void ChangeShopTab(int kind)
	{
		// Choosing the tab that is already open does nothing, so its selection and scroll position
		// are kept.
		if (m_iTapIndex == kind)
		{
			return;
		}

		goUnlockRank.SetActive(false);
		goImpossibleBuy.SetActive(false);

		// display, tab deactive
		// board off
		for (int i = 0; i < 5; i++ )
		{
			if (i == kind)
			{
				sideMenuIcon[i].alpha = 0.5f;
				goDisplay[i].SetActive(true);
			}
			else
			{
				sideMenuIcon[i].alpha = 1f;
				goDisplay[i].SetActive(false);
			}
			Shop_Scroll_Grid[i].SetActive(false);
		}

		// Once the package tab has been opened, DestroyInner runs on every tab switch, including a
		// switch to the package tab itself.
		if (shopPackage != null)
		{
			shopPackage.DestroyInner();

		}

		m_iTapIndex = kind;

		if (m_iTapIndex == 0)
		{
			// Items are built only on the first visit. Later visits reuse the existing items and
			// only reset the selection to item 0.
			if (shopRod == null)
			{
				shopRod = goDisplay[0].transform.GetComponent<ShopRod>();
				
				// display rod shop items
				SetRodItem();
			}

			shopRod.ChangeRodSelectItem(0, true);

			Shop_Scroll_Grid[0].SetActive(true);
		}
		else if (m_iTapIndex == 1)
		{
			if (shopLine == null)
			{
				shopLine = goDisplay[1].transform.GetComponent<ShopLine>();
				
				// display line shop items
				SetLineItem();
			}
			shopLine.ChangeLineSelectItem(0, true);
			Shop_Scroll_Grid[1].SetActive(true);
		}
		else if (m_iTapIndex == 2)
		{
			if (shopLure == null)
			{
				shopLure = goDisplay[2].transform.GetComponent<ShopLure>();
				
				// display lure shop items
				SetLureItem();
			}
			shopLure.ChangeLureSelectItem(0, true);
			Shop_Scroll_Grid[2].SetActive(true);
		}
		else if (m_iTapIndex == 3)
		{
			if (shopReel == null)
			{
				shopReel = goDisplay[3].transform.GetComponent<ShopReel>();
				
				// display reel shop items
				SetReelItem();
			}

			shopReel.ChangeReelSelectItem(0, true);
			Shop_Scroll_Grid[3].SetActive(true);
		}
		else if (m_iTapIndex == 4)
		{
			if (shopPackage == null)
			{
				shopPackage = goDisplay[4].transform.GetComponent<ShopPackage>();
				
				// display package shop items
				SetPackageItem();
			}
			
			shopPackage.ChangePackageSelectItem(0, true);
			
			Shop_Scroll_Grid[4].SetActive(true);
		}

		// The coroutine reads m_iTapIndex when it runs, so it follows whichever tab is current at
		// that moment.
		StartCoroutine(WaitAndPrintKind(0.2f, kind));


	}


	public void OnClickSideTab(GameObject go)
	{
		// Dispatches on the clicked button's object name, and names not listed are ignored. The
		// tackle box button goes through ShopInvenMgr.ShowPackageTab rather than calling
		// ChangeShopTab(4) here.
		switch (go.name)
		{
		case "185_0_Rod_deActive":
			ChangeShopTab(0);
			break;
		case "185_1_Line_deActive":
			ChangeShopTab(1);
			break;
		case "185_2_Lure_deActive":
			ChangeShopTab(2);
			break;
		case "185_3_Reel_deActive":
			ChangeShopTab(3);
			break;
		case "185_4_Tacklebox_deActive":
			ShopInvenMgr.Instance.ShowPackageTab();
			break;
		case "185_5_Etc_deActive":
				RF2UI_Control.instance().ShowRechargeBucks();
			break;
		}
	}




	public void OnClickClose()
	{
		ShopInvenMgr.Instance.CloseAll();
	}

	public void OnClickBuy()
	{
		// Rods, lines, lures and reels pass both the selected data and its index to RF2UI_Control,
		// while packages pass only the index to ShopInvenMgr.
		if (m_iTapIndex == 0)
		{
			RF2UI_Control.instance().BuyRod(shopRod.getSelectRod(), shopRod.getSelectIndex());
		}
		else if (m_iTapIndex == 1)
		{
			RF2UI_Control.instance().BuyLine(shopLine.getSelectLine(), shopLine.getSelectIndex());
		}
		else if (m_iTapIndex == 2)
		{
			RF2UI_Control.instance().BuyLure(shopLure.getSelectLure(), shopLure.getSelectIndex());
		}
		else if (m_iTapIndex == 3)
		{
			RF2UI_Control.instance().BuyReel(shopReel.getSelectReel(), shopReel.getSelectIndex());
		}
		else if (m_iTapIndex == 4)
		{
			ShopInvenMgr.Instance.BuyPackage(shopPackage.getSelectIndex());
		}
	}


	/// <summary>
	/// Re-applies the current tab's selected index with the same true flag used when a tab opens,
	/// so the shown item info is rebuilt without moving the selection.
	/// </summary>
	public void ReflashItemInfo()
	{
		if (m_iTapIndex == 0)
		{
			if (shopRod != null)
			{
				shopRod.ChangeRodSelectItem(shopRod.getSelectIndex(), true);
			}
		}
		else if (m_iTapIndex == 1)
		{
			if (shopLine != null)
			{
				shopLine.ChangeLineSelectItem(shopLine.getSelectIndex(), true);
			}
		}
		else if (m_iTapIndex == 2)
		{
			if (shopLure != null)
			{
				shopLure.ChangeLureSelectItem(shopLure.getSelectIndex(), true);
			}
		}
		else if (m_iTapIndex == 3)
		{
			if (shopReel != null)
			{
				shopReel.ChangeReelSelectItem(shopReel.getSelectIndex(), true);
			}
		}
		else if (m_iTapIndex == 4)
		{
			if (shopPackage != null)
			{
				shopPackage.ChangePackageSelectItem(shopPackage.getSelectIndex(), true);
			}
		}
	}

	public void ChangedScrollBarValue()
	{
		int index = 0;

		// Uses m_iTapIndex as an array index, so a tab must already have been chosen.
		Vector3 scrollPos = Panel_Scroll_View[m_iTapIndex].transform.localPosition;

		if (m_iTapIndex == 0)
		{
			// Item pitch is 372 for rods and lines and 420 for the other tabs. Shifting by half a
			// pitch and truncating toward zero makes the index change halfway between item
			// centres: x = -744 gives -930/372 = -2.5, which becomes -2 and then index 2, while x
			// = -930 gives exactly 3.
			index = (int)((scrollPos.x - 186f) / 372f);
			if (index < 0)
			{
				// Negative quotients are negated, so the index is the magnitude of the offset.
				index = -1 * index;
			}
			if (shopRod != null)
			{
				shopRod.ChangeRodSelectItem(index, false);
			}
		}
		else if (m_iTapIndex == 1)
		{
			index = (int)((scrollPos.x - 186f) / 372f);
			if (index < 0)
			{
				index = -1 * index;
			}
			if (shopLine != null)
			{
				shopLine.ChangeLineSelectItem(index, false);
			}
		}
		else if (m_iTapIndex == 2)
		{
			index = (int)((scrollPos.x - 210f) / 420f);
			if (index < 0)
			{
				index = -1 * index;
			}
			
			// Scroll-driven changes pass false, unlike the true passed on tab open and on refresh.
			shopLure.ChangeLureSelectItem(index, false);
		}
		else if (m_iTapIndex == 3)
		{
			index = (int)((scrollPos.x - 210f) / 420f);
			if (index < 0)
			{
				index = -1 * index;
			}
			
			shopReel.ChangeReelSelectItem(index, false);
		}
		else if (m_iTapIndex == 4)
		{
			index = (int)((scrollPos.x - 210f) / 420f);
			if (index < 0)
			{
				index = -1 * index;
			}
			
			shopPackage.ChangePackageSelectItem(index, false);
		}
	}



	/// <summary>
	/// Builds one ShopItemRod per rod in the player's inventory list, in list order, under grid 0.
	/// </summary>
	private void SetRodItem()
	{
		Player player = Player.Instance();
		int nRodCount = player.Inventory.GetRodListCount();
		for (int i = 0; i < nRodCount; i++ )
		{
			GameObject shopItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemRod");
			
			shopItem.transform.parent = Shop_Scroll_Grid[0].transform;
			shopItem.transform.localPosition = Vector3.zero;
			shopItem.transform.localScale = Vector3.one;
			
			shopItem.name = "item_";
			if (i < 10) {
				// Indices below 10 are zero-padded, so item_09 sorts before item_10 by name.
				shopItem.name += "0" + i;
			}
			else
			{
				shopItem.name += i;
			}
			
				// The rod model goes into the item's first child and takes the item's layer.
				Transform childObject = shopItem.transform.GetChild(0);
				int nRodID = (int)player.Inventory.GetRodDataFromIndex(i).id;
				RodData rodData = Player.Instance().Inventory.GetRodDataFromID(nRodID);
				GameObject rodModel = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rodData.abPrefabPath);
				rodModel.AddComponent<TempAniFramePause>();
				rodModel.transform.parent = childObject;
				rodModel.transform.localPosition = Vector3.zero;
				rodModel.transform.localScale = Vector3.one * 0.8f;
				rodModel.transform.localRotation = Quaternion.identity;
				NGUITools.SetLayer(rodModel, shopItem.layer);

			// If several rods match, the last one wins; if none match, the previous target value
			// is kept.
			if (nRodID == ShopInvenMgr.Instance.selectShopRodID)
			{
				m_iTargetRodIndex = i;
			}
		}


		
		// Called once, after all children are added, so the grid lays them out in a single pass.
		Shop_Scroll_Grid[0].GetComponent<UIGrid>().Reposition();

	}

	/// <summary>
	/// Follows the same pattern as SetRodItem, but builds ShopItemLine items under grid 1 from the
	/// player's line list.
	/// </summary>
	private void SetLineItem()
	{
		Inventory inventory = Player.Instance().Inventory;
		int nLineCount = inventory.GetLineListCount();
		for (int i = 0; i < nLineCount; i++ )
		{
			GameObject shopItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLine");
			
			shopItem.transform.parent = Shop_Scroll_Grid[1].transform;
			shopItem.transform.localPosition = Vector3.zero;
			shopItem.transform.localScale = Vector3.one;
			
			shopItem.name = "item_";
			if (i < 10) {
				shopItem.name += "0" + i;
			}
			else
			{
				shopItem.name += i;
			}
			
			Transform childObject = shopItem.transform.GetChild(0);
			int nLineID = (int)inventory.GetLineDataFromIndex(i).id;
			LineData lineData = Player.Instance().Inventory.GetLineDataFromID(nLineID);
			GameObject lineModel = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", lineData.abPrefabPath);
			lineModel.transform.parent = childObject;
			lineModel.transform.localPosition = Vector3.zero;
			lineModel.transform.localScale = Vector3.one;
			lineModel.transform.localRotation = Quaternion.identity;
			SetLayerRecursively(lineModel, shopItem.layer);

			//modle destory for performance
			Destroy (lineModel.GetComponent<Animation>());

			if (nLineID == ShopInvenMgr.Instance.selectShopLineID)
			{
				m_iTargetLineIndex = i;
			}
		}

		Shop_Scroll_Grid[1].GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Builds ShopItemLure items under grid 2, with placement corrections for some lure IDs.
	/// </summary>
	private void SetLureItem()
	{
		Inventory inventory = Player.Instance().Inventory;
		int nLureCount = inventory.GetLureListCount();

		int nLureID = 0;

		for (int i = 0; i < nLureCount; i++ )
		{

			GameObject shopItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLure");
			
			shopItem.transform.parent = Shop_Scroll_Grid[2].transform;
			shopItem.transform.localPosition = Vector3.zero;
			shopItem.transform.localScale = Vector3.one;
			
			shopItem.name = "item_";
			if (i < 10) {
				shopItem.name += "0" + i;
			}
			else
			{
				shopItem.name += i;
			}
			
				Transform childObject = shopItem.transform.GetChild(0);
				Vector3 posAdjust = childObject.localPosition;
					nLureID = (int)inventory.GetLureDataFromIndex(i).id;
				// Only the listed IDs move their holder child: +60 on x, +40 on x, or +150 on x
				// and +100 on y for 335. Every other lure keeps the prefab's position.
				if (nLureID == 301 || nLureID == 307 || nLureID == 312 || nLureID == 320 || nLureID == 326) {
					posAdjust.x += 60;
					childObject.localPosition = posAdjust;
				} else if(nLureID == 347 || nLureID == 348 || nLureID == 333 || nLureID == 336) {
					posAdjust.x += 40;
					childObject.localPosition = posAdjust;
				} else if(nLureID == 335)
				{
					posAdjust.x += 150;
					posAdjust.y += 100;
					childObject.localPosition = posAdjust;
				}

				LureData lureData = Player.Instance().Inventory.GetLureDataFromID(nLureID);
				GameObject lureModel = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", lureData.abPrefabPath);
				lureModel.transform.parent = childObject;
				lureModel.transform.localPosition = Vector3.zero;
				lureModel.transform.localScale = Vector3.one;
				lureModel.transform.localRotation = Quaternion.identity;
				SetLayerRecursively(lureModel, shopItem.layer);

			// Gravity is switched off first because Destroy only removes components at the end of
			// the frame.
			lureModel.GetComponent<Rigidbody>().useGravity = false;

			//modle destory for performance
			Destroy(lureModel.GetComponent<Rigidbody>());
			Destroy(lureModel.GetComponent<CapsuleCollider>());

			// Lure models with ID 337 or higher are expected to carry VFX_LureParticle; otherwise
			// GetComponent returns null here.
			if (nLureID >= 337) {
				lureModel.GetComponent<VFX_LureParticle>()._isBattle = false;
			}

			if (nLureID == ShopInvenMgr.Instance.selectShopLureID)
			{
				m_iTargetLureIndex = i;
			}
			
		}
		Shop_Scroll_Grid[2].GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Builds one ShopItemReel per child of mReelData. Models are instantiated from reel_pref_org
	/// by the same index, so that array needs at least as many entries.
	/// </summary>
	private void SetReelItem()
	{
		int nCount = RF2UI_Control.instance().mReelData.transform.childCount;
		for (int i = 0; i < nCount; i++ )
		{
			GameObject shopItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemReel");
			
			shopItem.transform.parent = Shop_Scroll_Grid[3].transform;
			shopItem.transform.localPosition = Vector3.zero;
			shopItem.transform.localScale = Vector3.one;
			
			shopItem.name = "item_";
			if (i < 10) {
				shopItem.name += "0" + i;
			}
			else
			{
				shopItem.name += i;
			}
			
			Transform childObject = shopItem.transform.GetChild(0);


			GameObject reelModel = Instantiate(RF2UI_Control.instance().reel_pref_org[i]) as GameObject;
			reelModel.transform.parent = childObject;
			reelModel.transform.localPosition = Vector3.zero;
			reelModel.transform.localScale = Vector3.one;
			reelModel.transform.localRotation = Quaternion.identity;
			SetLayerRecursively(reelModel, shopItem.layer);
		}

		m_iTargetReelIndex = SettingData.Instance().reelSkinType;

		Shop_Scroll_Grid[3].GetComponent<UIGrid>().Reposition();

	}

	/// <summary>
	/// Converts 0 to 255 channel values to Unity's 0 to 1 range, with alpha left at 1; for example,
	/// (255, 153, 0) becomes (1, 0.6, 0).
	/// </summary>
	private Color MakeColor(float r, float g, float b)
	{
		return new Color(r / 255f, g / 255f, b / 255f);
	}

	/// <summary>
	/// Builds one PackageItem per entry in ShopInvenMgr.packageList and picks the package to scroll
	/// to.
	/// </summary>
	private void SetPackageItem()
	{
		int nPackageCount = ShopInvenMgr.Instance.packageList.Count;

		Color[] boxColor = {MakeColor(0, 126, 201), 
							MakeColor(25, 154, 143), 
							MakeColor(25, 154, 47), 
							MakeColor(144, 199, 18), 
							MakeColor(255, 224, 0), 
							MakeColor(255, 153, 0), 
							MakeColor(154, 25, 25), 
							MakeColor(255, 0, 206), 
							};

		int nRodNewIndex = 0;
		int nLineNewIndex = 0;
		float centerBackPos = 0f;
		
		Player player = Player.Instance();
		for (int i = 0; i < nPackageCount; i++ )
		{ 
			GameObject shopItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "PackageItem");
			
			shopItem.transform.parent = Shop_Scroll_Grid[4].transform;
			// Each item is placed explicitly at x = 420 × i, which matches the 420 pitch used when
			// scrolling this tab.
			shopItem.transform.localPosition = new Vector3(centerBackPos, 0f, 0f);
			shopItem.transform.localScale = Vector3.one;
			
			shopItem.name = "item_";
			if (i < 10) {
				shopItem.name += "0" + i;
			}
			else
			{
				shopItem.name += i;
			}
			// Packages 0 to 7 get their own box colour, and every package from index 8 onward
			// reuses the eighth colour.
			if (i < 8)
			{
				shopItem.GetComponent<PackageItem>().InitBox(boxColor[i], ShopInvenMgr.Instance.packageList[i].sale);
			}
			else
			{
				shopItem.GetComponent<PackageItem>().InitBox(boxColor[7], ShopInvenMgr.Instance.packageList[i].sale);
			}
			
			centerBackPos += 420f;
			
			
			
			RodData rodData_Temp = Player.Instance().Inventory.GetRodDataFromID(ShopInvenMgr.Instance.packageList[i].rodID);
			RodData rodData_Equipped = player.GetEquippedRodData();
			// A package's rod counts as not better than the equipped one when its grade is lower,
			// or its grade is equal and its star is the same or lower. In that case the target
			// moves past it to i + 1. The line check below follows the same rule.
			if (rodData_Temp.RodGrade < rodData_Equipped.RodGrade ||
			    (rodData_Temp.RodGrade == rodData_Equipped.RodGrade &&
			     rodData_Temp.RodGradeStar <= rodData_Equipped.RodGradeStar))
			{
				nRodNewIndex = i+1;
			}
			
			LineData lineData_Temp = Player.Instance().Inventory.GetLineDataFromID(ShopInvenMgr.Instance.packageList[i].lineID);
			LineData lineData_Equipped = player.GetEquippedLineData();
			if (lineData_Temp.LineGrade < lineData_Equipped.LineGrade ||
			    (lineData_Temp.LineGrade == lineData_Equipped.LineGrade &&
			     lineData_Temp.LineGradeStar <= lineData_Equipped.LineGradeStar))
			{
				nLineNewIndex = i+1;
			}
			
			
		}
		
		// The target is the later of the two positions. For example, equipped rod grade 2 star 1
		// and package rods (1, x), (2, 1), (3, 0) give rod index 2; if the line index is 1, the
		// target is 2.
		m_iTargetPackageIndex = Mathf.Max(nRodNewIndex, nLineNewIndex);

		// When no package is better, i + 1 reaches the count, so the target is clamped to the last
		// package.
		if (m_iTargetPackageIndex >= nPackageCount)
		{
			m_iTargetPackageIndex = nPackageCount - 1;
		}
		
		
		Shop_Scroll_Grid[3].GetComponent<UIGrid>().Reposition();

	}

	/// <summary>
	/// Depth-first: sets the layer on obj and then on every descendant. A null obj returns without
	/// change.
	/// </summary>
	private void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
		{
			return;
		}
		
		obj.layer = newLayer;
		
		foreach (Transform child in obj.transform)
		{
			if (null == child)
			{
				continue;
			}
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}



	/// <summary>
	/// Polls once per end of frame until the current tab's panel has a SpringPanel, then points it
	/// at x = -pitch × target index. For example, lure target 3 gives x = -1260.
	/// </summary>
	private IEnumerator WaitAndPrintKind(float waitTime, int kind) {
		while (Panel_Scroll_View[m_iTapIndex].gameObject.GetComponent<SpringPanel>() as SpringPanel == null) 
		{
			yield return new WaitForEndOfFrame();
		}


		Vector3 targetPos = Panel_Scroll_View[m_iTapIndex].transform.localPosition;
		if (m_iTapIndex == 0)
		{
			targetPos.x = -372f * m_iTargetRodIndex;
		}
		else if (m_iTapIndex == 1)
		{
			targetPos.x = -372f * m_iTargetLineIndex;
		}
		else if (m_iTapIndex == 2)
		{
			targetPos.x = -420f * m_iTargetLureIndex;
		}
		else if (m_iTapIndex == 4)
		{
			targetPos.x = -420f * m_iTargetPackageIndex;
		}
		else
		{
			// This else branch handles tab 3, the reels.
			targetPos.x = -420f * m_iTargetReelIndex;
		}
		
		Panel_Scroll_View[m_iTapIndex].gameObject.GetComponent<SpringPanel>().target = targetPos;
		Panel_Scroll_View[m_iTapIndex].gameObject.GetComponent<SpringPanel>().enabled = true;

		// Runs straight after the spring is enabled, so the selection is computed from the panel's
		// position at that moment.
		ChangedScrollBarValue();

		// If help step 18 is complete, runs the special package check; otherwise starts that help
		// talk instead.
		if (HelpMgr.Instance().isCompleteHelp[18]) //checked
		{
			
			if (ShopInvenMgr.Instance.m_bIsCheckSpecialPackage != true)
			{
				// The flag is set before checking, so the special package check runs only once
				// until something clears the flag.
				ShopInvenMgr.Instance.m_bIsCheckSpecialPackage = true;
				SpecialPackageMgr.Instance().InitCheck();

				if (!SpecialPackageMgr.Instance().bIsCheck)
				{
					SpecialPackageMgr.Instance().CheckSpecialPackageList();
				}
				
			}
		}
		else
		{
			HelpMgr.Instance().StartTalk(18);//checked
		}
	}

	public void ResetImpossible()
	{
		// Hides all three overlays: the unlock rank, the purchase limit and the discount.
		goUnlockRank.SetActive(false);
		goImpossibleBuy.SetActive(false);
		goDiscount.SetActive(false);
	}

	public void SetUnlockLv(int unlockLv)
	{
		goUnlockRank.SetActive(true);
		// Shows unlockLv + 1, so an unlockLv of 4 is displayed as 5.
		labUnlockRankValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1) + " " + (unlockLv + 1);
	}

	public void SetAlreadyBuy()
	{
		// Uses white text with store entry 17 and shows only icon 0, which matches SetLimitBuy's
		// reason 0.
		labLimitBuy.text = "[FFFFFF]" + RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(17) + "[-]";
		goImpossibleBuy.SetActive(true);
		goImpossibleIcon[0].SetActive(true);
		goImpossibleIcon[1].SetActive(false);
		goImpossibleIcon[2].SetActive(false);
		goImpossibleIcon[3].SetActive(false);

	}
	public void SetLimitBuy(int reason)//0: already, 1: Level, 2: TackleBox, 3: Money
	{
		// The string key is 17 + 2 × reason: reason 1 uses 19, 2 uses 21 and 3 uses 23. The
		// [RRGGBB]…[-] tags colour the text. For reason 0 the label text is left unchanged.
		string oldLabel = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(17 + reason * 2);
		if (reason == 1)
		{
			labLimitBuy.text = "[FFE400]" + oldLabel + "[-]";
		}
		else if (reason == 2)
		{
			labLimitBuy.text = "[00D900]" + oldLabel + "[-]";
		}
		else if (reason == 3)
		{
			labLimitBuy.text = "[FFFFFF]" + oldLabel + "[-]";
		}

		// Shows only the icon matching reason; a reason outside 0 to 3 hides all four icons.
		for (int i = 0; i < 4; i++)
		{
			if (i == reason)
			{
				goImpossibleIcon[i].SetActive(true);
			}
			else
			{
				goImpossibleIcon[i].SetActive(false);
			}
		}

		goImpossibleBuy.SetActive(true);
	}

	public void SetDiscount(int dicountValue)
	{
		// Zero or a negative value hides the badge; 15 is shown as "15%".
		if (dicountValue > 0)
		{
			goDiscount.SetActive(true);
			labDiscountValue.text = dicountValue.ToString() + "%";
		}
		else
		{
			goDiscount.SetActive(false);
		}
	}
	////////////////////////////////////////

	public void GoRecharge()
	{
		// Turns off both shop cameras; BackFromRecharge turns them back on.
		Camera_Front.gameObject.SetActive(false);
		Camera_Item.gameObject.SetActive(false);
	}
	public void BackFromRecharge()
	{
		Camera_Front.gameObject.SetActive(true);
		Camera_Item.gameObject.SetActive(true);
	}

	/////////////////////////////////

	public int GetCurrentTab()
	{
		// Returns -1 before any tab has been chosen.
		return m_iTapIndex;
	}
}
