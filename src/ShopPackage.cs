/*
 * Shows one entry of ShopInvenMgr.packageList in the package tab: name, 1-based position, bucks
 * price and a discount badge when sale is positive. It also instantiates a PackageInner prefab
 * under FishingShop to list the package's contents. Only one inner object exists at a time,
 * because DestroyInner removes the previous one before a new one is created.
 */
using UnityEngine;

public class ShopPackage : MonoBehaviour
{
	public UILabel[] labLocaliizeText;

	public UILabel labPackageName;

	public UILabel labItemIndex;

	public UILabel labPrice;

	public UILabel labDiscountValue;

	public GameObject goDiscount;

	private int m_iSelectedIndex;

	public UISprite Btn_Purchase;

	private PackageData selectedPackageData;

	public GameObject goInner;

	private void Awake()
	{
		ChangeLang_ShopPackage();
	}

	public void ChangeLang_ShopPackage()
	{
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(16);
	}

	public void ChangePackageSelectItem(int idx, bool force_change)
	{
		if (m_iSelectedIndex == idx && !force_change)
		{
			return;
		}
		// An index past the end of the list is ignored, and the previous selection and inner
		// object stay as they were.
		if (idx >= ShopInvenMgr.Instance.packageList.Count)
		{
			return;
		}
		FishingShop.Instance.ResetImpossible();
		m_iSelectedIndex = idx;
		selectedPackageData = ShopInvenMgr.Instance.packageList[m_iSelectedIndex];
		labPrice.text = selectedPackageData.bucks.ToString();
		labPackageName.text = selectedPackageData.packageName;
		labItemIndex.text = m_iSelectedIndex + 1 + "/" + ShopInvenMgr.Instance.packageList.Count;
		if (selectedPackageData.sale > 0)
		{
			goDiscount.SetActive(true);
			labDiscountValue.text = selectedPackageData.sale + "%";
		}
		else
		{
			goDiscount.SetActive(false);
		}
		// The old contents object is destroyed first so that repeated selections do not stack
		// copies.
		DestroyInner();
		goInner = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "PackageInner");
		goInner.transform.parent = FishingShop.Instance.transform;
		// The inner object is placed 1500 units below FishingShop's origin in local space, with
		// unit scale and no rotation.
		goInner.transform.localPosition = new Vector3(0f, -1500f, 0f);
		goInner.transform.localScale = Vector3.one;
		goInner.transform.localRotation = Quaternion.identity;
		goInner.GetComponent<PackageInner>().SetInnerItem(ShopInvenMgr.Instance.packageList[idx]);
	}

	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}

	/// <summary>
	/// Safe to call repeatedly: after destroying the object it clears goInner, so later calls do
	/// nothing.
	/// </summary>
	public void DestroyInner()
	{
		if (goInner != null)
		{
			UnityEngine.Object.Destroy(goInner.gameObject);
			goInner = null;
		}
	}
}
