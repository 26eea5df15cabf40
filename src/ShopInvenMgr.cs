/*
 * A scene singleton that opens and closes the shop and inventory panel and handles package buying.
 * Opening goes through two steps: ShowShop and ShowMyInven store the tab, block the UI and request
 * the sell ratio (5021), and OnReturnSellRatio then sorts the inventory and shows shopInven on
 * that tab. Package requests share their state through this object: Json_6016 and Json_6018 read
 * storeVer, eventFlag and buyPackageID from Instance, and SetPackageList refreshes those values. A
 * purchase runs BuyPackage, then PackagePurchaseOK, then repeated NextGetItemPackage calls.
 * shopInven is created asynchronously by LoadShopInven, and most methods dereference it without
 * checking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class ShopInvenMgr : MonoBehaviour
{
	public ShopInven shopInven;

	public int storeVer;

	public int eventFlag;

	public int buyPackageID;

	public List<PackageData> packageList = new List<PackageData>();

	/// <summary>
	/// Index into packageList of the package being bought. It is set only when the local bucks
	/// deduction succeeds.
	/// </summary>
	private int m_iBuyPackageIndex;

	/// <summary>
	/// Step counter for NextGetItemPackage: -1 before the first item, then 0 for the rod, 1 for the
	/// line, 2 for the lure, and 3 or more when finished.
	/// </summary>
	private int m_iGetPackageItem;

	private int m_iOpenShopTab;

	public bool ISCanNotCloseStore;

	public int selectShopRodID;

	public int selectShopLineID;

	public int selectShopLureID;

	public int buy_info_type;

	public long buy_info_rIndex;

	public float sellEquipmentRatio;

	public bool m_bIsCheckSpecialPackage;

	private Result_6018 buyPackageResult;

	private bool m_bShowSpecialPack;

	private static ShopInvenMgr sInstance = null;

	/// <summary>
	/// Found with FindObjectOfType on first access and then cached. It returns null when no
	/// ShopInvenMgr exists in the scene. Because Unity overloads == null, a destroyed instance
	/// triggers a fresh search.
	/// </summary>
	public static ShopInvenMgr Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = (UnityEngine.Object.FindObjectOfType(typeof(ShopInvenMgr)) as ShopInvenMgr);
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Reports false until LoadShopInvenAsync has assigned shopInven.
	/// </summary>
	public bool IsActive
	{
		get
		{
			if (shopInven == null)
			{
				return false;
			}
			return shopInven.gameObject.activeSelf;
		}
	}

	private void Awake()
	{
	}

	/// <summary>
	/// The shop does not open here. OnReturnSellRatio opens it on m_iOpenShopTab after the 5021
	/// reply, so the tab must be stored before the request goes out.
	/// </summary>
	public void ShowShop(int kind)
	{
		m_iOpenShopTab = kind;
		RF2UI_Control.instance().blockPanel.SetActive(true);
		RF2UI_Control.instance().facebook_json.SetJsonData(5021, true, OnReturnSellRatio);
	}

	/// <summary>
	/// kind 100 is a special value: it opens tab 0 and makes OnReturnSellRatio also show the
	/// special pack. The current equipment is copied into the selectShop IDs so the panel starts on
	/// the equipped items.
	/// </summary>
	public void ShowMyInven(int kind)
	{
		m_bShowSpecialPack = false;
		if (kind == 100)
		{
			kind = 0;
			m_bShowSpecialPack = true;
		}
		Inventory inventory = Player.Instance().Inventory;
		selectShopRodID = inventory.m_iEquipRodID;
		selectShopLineID = inventory.m_iEquipLineID;
		selectShopLureID = inventory.m_iEquipLureID;
		m_iOpenShopTab = kind;
		RF2UI_Control.instance().blockPanel.SetActive(true);
		RF2UI_Control.instance().facebook_json.SetJsonData(5021, true, OnReturnSellRatio);
	}

	/// <summary>
	/// This method and the three that follow are identical. Each refreshes the item panel only
	/// while the shop is visible, but always updates the battle scene skin. shopInven must already
	/// be assigned.
	/// </summary>
	public void ChangeCurrentRodInfo()
	{
		if (shopInven.gameObject.activeSelf)
		{
			shopInven.ReflashItemInfo();
		}
		RF2UI_Control.instance().ChangeBattleScene_ItemSkin();
	}

	public void ChangeCurrentLineInfo()
	{
		if (shopInven.gameObject.activeSelf)
		{
			shopInven.ReflashItemInfo();
		}
		RF2UI_Control.instance().ChangeBattleScene_ItemSkin();
	}

	public void ChangeCurrentLureInfo()
	{
		if (shopInven.gameObject.activeSelf)
		{
			shopInven.ReflashItemInfo();
		}
		RF2UI_Control.instance().ChangeBattleScene_ItemSkin();
	}

	public void ChangeCurrentReelInfo()
	{
		if (shopInven.gameObject.activeSelf)
		{
			shopInven.ReflashItemInfo();
		}
		RF2UI_Control.instance().ChangeBattleScene_ItemSkin();
	}

	public void GoRecharge()
	{
		if (shopInven.gameObject.activeSelf)
		{
			shopInven.GoRecharge();
		}
	}

	public void BackFromRecharge()
	{
		if (shopInven.gameObject.activeSelf)
		{
			shopInven.BackFromRecharge();
		}
	}

	/// <summary>
	/// Closing does nothing in three cases: while ISCanNotCloseStore is set, while a request holds
	/// the network lock, or when the open shop reports that it cannot close yet.
	/// </summary>
	public void CloseAll()
	{
		if (!ISCanNotCloseStore)
		{
			if (RF2UI_Control.instance().facebook_json.getNetworkLocks())
			{
				return;
			}
			if (shopInven.gameObject.activeSelf)
			{
				if (!shopInven.IsPossClose())
				{
					return;
				}
				shopInven.CloseShopInven();
			}
			RF2UI_Control.instance().CloseShopInven();
		}
	}

	public void SetTackleBoxPrice(int mIndex, int mSales, int mBucks)
	{
	}

	public void TackleBoxPurchaseOK_030()
	{
	}

	public void TackleBoxPurchaseOK()
	{
	}

	public void SetBuyInfo(int equip_type, long rIndex)
	{
		buy_info_type = equip_type;
		buy_info_rIndex = rIndex;
	}

	/// <summary>
	/// Blocks the UI, then yields one frame at a time until no request holds the network lock, and
	/// only then sends 6016. The request passes a null callback, unlike the 5021 request.
	/// </summary>
	private IEnumerator GetPackageList()
	{
		RF2UI_Control.instance().blockPanel.SetActive(true);
		RF2Facebook_Json json = RF2UI_Control.instance().facebook_json;
		while (json.getNetworkLocks())
		{
			yield return null;
		}
		json.SetJsonData(6016, false, null);
	}

	/// <summary>
	/// The shop's package tab opens once its list (6016) is back.
	/// </summary>
	public void ShowPackageTab()
	{
		StartCoroutine(GetPackageList());
	}

	/// <summary>
	/// The 6016 reply: the package store list that the shop's package tab shows, with the store
	/// version and event flag that the next list request and purchase (6018) send.
	/// </summary>
	public void SetPackageList(string wwwdata)
	{
		Result_6016 result = JsonReader.Deserialize<Result_6016>(wwwdata);
		// On any ret other than 1, the previous list, version and flag are kept, but the panel is
		// still unblocked and tab 4 is still shown.
		if (result.ret == 1)
		{
			packageList = result.data.packageStoreList;
			storeVer = result.data.storeVer;
			eventFlag = result.data.eventFlag;
		}
		RF2UI_Control.instance().blockPanel.SetActive(false);
		if (FishingShop.Instance != null)
		{
			FishingShop.Instance.ChangeShopTab(4);
			FishingShop.Instance.ReflashItemInfo();
		}
	}

	/// <summary>
	/// packageIndex must be a valid index into packageList. Bucks are deducted locally before the
	/// server confirms the purchase. If Change_Bucks reports failure, yes/no popup 4 is shown and
	/// nothing is sent.
	/// </summary>
	public void BuyPackage(int packageIndex)
	{
		int bucks = packageList[packageIndex].bucks;
		if (Player.Instance().Change_Bucks(-bucks))
		{
			m_iBuyPackageIndex = packageIndex;
			// Json_6018's constructor copies buyPackageID from Instance, so the ID must be set
			// before the 6018 request is sent.
			buyPackageID = packageList[m_iBuyPackageIndex].packageID;
			RF2UI_Control.instance().blockPanel.SetActive(true);
			RF2Facebook_Json sender = RF2UI_Control.instance().facebook_json;
			sender.SetJsonData(6018, false, null);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}

	public void PackagePurchaseOK(string wwwdata)
	{
		if (buyPackageResult != null)
		{
			buyPackageResult = null;
		}
		// The parsed reply is kept because NextGetItemPackage reads the granted items from it on
		// later calls.
		buyPackageResult = JsonReader.Deserialize<Result_6018>(wwwdata);
		RF2UI_Control.instance().blockPanel.SetActive(false);
		// ret 1 is success. ret 0 and ret 2 show popup 32. ret -1 shows popup 32 and reloads the
		// package list. Any other value only unblocks the UI.
		if (buyPackageResult.ret == 1)
		{
			Player player = Player.Instance();
			player.GetTempCoins = buyPackageResult.data.myCoin;
			player.GetTempBucks = buyPackageResult.data.myBucks;
			// Starting at -1 makes the first NextGetItemPackage call land on step 0, the rod.
			m_iGetPackageItem = -1;
			GoRecharge();
			NextGetItemPackage();
		}
		else if (buyPackageResult.ret == 0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if (buyPackageResult.ret == 2)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if (buyPackageResult.ret == -1)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			StartCoroutine(GetPackageList());
		}
	}

	/// <summary>
	/// Each call advances one step. Steps 0 to 2 show the rod, the line and the lure, with plus
	/// coins for the rod and line and the lure count for the lure. Any later call leaves the
	/// recharge view and shows popup 40. It needs buyPackageResult from a successful
	/// PackagePurchaseOK.
	/// </summary>
	public void NextGetItemPackage()
	{
		m_iGetPackageItem++;
		if (m_iGetPackageItem == 0)
		{
			int id = buyPackageResult.data.rod_id;
			long rIndex = buyPackageResult.data.rod_index;
			GetItemUI.Instance.GetItem(id, rIndex, buyPackageResult.data.plus_rod_coin, true);
		}
		else if (m_iGetPackageItem == 1)
		{
			int id2 = buyPackageResult.data.line_id;
			long rIndex2 = buyPackageResult.data.line_index;
			GetItemUI.Instance.GetItem(id2, rIndex2, buyPackageResult.data.plus_line_coin, true);
		}
		else if (m_iGetPackageItem == 2)
		{
			int id3 = buyPackageResult.data.lure_id;
			long rIndex3 = buyPackageResult.data.lure_index;
			int lure_count = buyPackageResult.data.lure_count;
			GetItemUI.Instance.GetItem(id3, rIndex3, lure_count, true);
		}
		else
		{
			BackFromRecharge();
			RF2UI_Control.instance().popup_control.SetEquipBuyType(0, 1);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	/// <summary>
	/// Any lure ID of 337 or higher is sold for bucks. The rod and line checks below each match a
	/// single ID.
	/// </summary>
	public bool IsBucksBuyLure(int lureID)
	{
		if (lureID >= 337)
		{
			return true;
		}
		return false;
	}

	public bool IsBucksBuyRod(int rodID)
	{
		if (rodID == 116)
		{
			return true;
		}
		return false;
	}

	public bool IsBucksBuyLine(int lineID)
	{
		if (lineID == 216)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The UI is unblocked whatever the result. On failure the shop stays closed. The ratio is a
	/// percentage; for example, 70 gives a sellEquipmentRatio of 0.7.
	/// </summary>
	private void OnReturnSellRatio(string wwwdata)
	{
		RF2UI_Control.instance().blockPanel.SetActive(false);
		Result_5021 result = JsonReader.Deserialize<Result_5021>(wwwdata);
		if (result.ret == 1)
		{
			sellEquipmentRatio = (float)result.data.ratio * 0.01f;
			if (!RF2UI_Control.instance().Root_grp[0].activeSelf)
			{
				RF2UI_Control.instance().Root_grp[0].SetActive(true);
			}
			RF2UI_Control.instance().SetOffBackground();
			Player player = Player.Instance();
			// Rods, lines and lures are sorted before the panel is shown and the tab is chosen, so
			// the tab lists come out in order.
			player.Inventory.SortRod();
			player.Inventory.SortLine();
			player.Inventory.SortLure();
			shopInven.SetRedDot();
			shopInven.gameObject.SetActive(true);
			shopInven.ChangeInvenTab(m_iOpenShopTab, true);
			if (m_bShowSpecialPack)
			{
				RF2UI_Control.instance().ShowSpecialPack(false);
			}
		}
	}

	/// <summary>
	/// Does nothing once shopInven is assigned. Until the coroutine finishes, shopInven stays null.
	/// </summary>
	public void LoadShopInven()
	{
		if (!(shopInven != null))
		{
			StartCoroutine(LoadShopInvenAsync());
		}
	}

	/// <summary>
	/// Waits for the asset bundle prefab, instantiates it under this object with zero local
	/// position and unit scale, and only then assigns shopInven.
	/// </summary>
	private IEnumerator LoadShopInvenAsync()
	{
		AssetBundleRequest request = AssetBundleMgr.LoadABPrefabAsync("Assets/AB_Prefab/prefabs/ShopItem/", "Shop_Inven_new");
		yield return request;
		GameObject result = UnityEngine.Object.Instantiate(request.asset) as GameObject;
		result.transform.parent = this.transform;
		result.transform.localPosition = Vector3.zero;
		result.transform.localScale = Vector3.one;
		shopInven = result.GetComponent<ShopInven>();
	}
}
