/*
 * Singleton that opens the item result panel over a background window. On close, it hands off to
 * the next pending item, from the shop or from the special package manager, depending on how it
 * was opened.
 */
using UnityEngine;

public class GetItemUI : MonoBehaviour 
{
	public GameObject bgWindow;

	public GetItemResult result;
	private static GetItemUI instance;
	private bool m_bIsBuyPackage;
	
	public static GetItemUI Instance{ get{return instance;}}

	void Awake()
	{
		instance = this;
		bgWindow.SetActive(false);
		result.CloseResult();

	}
	
	public void GetItem(int itemID, long lIndex, int itemCount, bool isBuyPackage)
	{
		m_bIsBuyPackage = isBuyPackage;

		bgWindow.SetActive(true);
		result.OpenResult(itemID, lIndex, itemCount);
	}

	public void CloseGetItem()
	{
		result.CloseResult();
		bgWindow.SetActive(false);

		if(m_bIsBuyPackage == true)
		{
			ShopInvenMgr.Instance.NextGetItemPackage();
		}
		else
		{
			if( SpecialPackageMgr.Instance().IsGetAfterBuy() == true)
			{
				SpecialPackageMgr.Instance().GetPackageItem();
			}
		}

	}


	/// <summary>
	/// Consumes the back key while the result is visible, closing the panel only once its button is
	/// showing; otherwise it returns false so other handlers can process the key.
	/// </summary>
	public bool CheckBackKey()
	{
		if(result.gameObject.activeSelf == true)
		{
			if(result.goButton.activeSelf == true)
				CloseGetItem();

			return true;
		}
		else
		{
			return false;
		}
	}


}
