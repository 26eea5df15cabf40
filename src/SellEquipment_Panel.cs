/*
 * Confirms selling equipment in one of three views. SetSellEquipment picks a single-item view for
 * rods and lines or a counter view for lures, and SetSellDone switches to the finished view.
 * m_iViewKind records which view is shown, so OnClickSellEquipment knows whether to send the sale,
 * complete it or cancel. After a sale is sent or completed, the view kind drops to SELL_NONE and
 * further confirm clicks do nothing.
 */
using UnityEngine;

public class SellEquipment_Panel : MonoBehaviour
{
	public GameObject tweenPanel = null;

	public UILabel[] Lab_Localize = null;
	public UILabel labSellPrice_RodLine = null;
	public UILabel labSellCount_Lure = null;
	public UILabel labSellPrice_Lure = null;
		
	public GameObject goSellRodLine;
	public GameObject goSellLure;
	public GameObject goSellDone;
	
	private int m_iTotalPrice;
	private int m_iTotalCount;
	private int m_iUnitPrice;
	private int m_iMaxCount;
	private int m_iSellType;

	private int m_iSellCount;

	private VIEW_KIND m_iViewKind;

	public enum VIEW_KIND
	{
		SELL_NONE,
		SELL_ROD_LINE,
		SELL_LURE,
		SELL_DONE
	};

	#region UI Message 처리
	void Awake()
	{
		Lab_Localize[0].text = string.Empty;
		Lab_Localize[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_SellFish(2);
		Lab_Localize[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_SellFish(2);
	}


	public void SetSellEquipment(int sellType, int sellID, int price, int maxCount)
	{
		m_iSellType = sellType;

		// Rods and lines always sell one item at the given price. Any other sell type sets no view
		// but still opens the panel.
		if(m_iSellType == (int)ShopInven.SELL_TYPE.ROD || m_iSellType == (int)ShopInven.SELL_TYPE.LINE)
		{
			m_iSellCount = 1;

			labSellPrice_RodLine.text = price.ToString();


			goSellRodLine.SetActive(true);
			goSellLure.SetActive(false);
			goSellDone.SetActive(false);

			m_iViewKind = VIEW_KIND.SELL_ROD_LINE;
		}
		else if(m_iSellType == (int)ShopInven.SELL_TYPE.LURE)
		{
			m_iSellCount = 0;

			m_iMaxCount = maxCount;

			m_iUnitPrice = price;

			// Starts at the first step of 50; if maxCount is below 50, that step is rejected and
			// the count stays 0.
			SetLureCount(50);

			goSellRodLine.SetActive(false);
			goSellLure.SetActive(true);
			goSellDone.SetActive(false);

			m_iViewKind = VIEW_KIND.SELL_LURE;
		}

		if (!tweenPanel.activeSelf) tweenPanel.SetActive(true);
	}

	private void SetLureCount(int addCount)
	{
		int newCount = m_iSellCount + addCount;

		// Counts move in steps of 50 between 1 and maxCount, and the price is charged per full 50;
		// e.g. unit price 10 and count 150 give a total of 30.
		if(newCount > 0 && newCount <= m_iMaxCount)
		{
			m_iSellCount = newCount;

			m_iTotalPrice = m_iUnitPrice * (m_iSellCount / 50);

			labSellCount_Lure.text = m_iSellCount.ToString();
			labSellPrice_Lure.text = m_iTotalPrice.ToString();
		}
	}

	public void SetSellDone()
	{
		goSellRodLine.SetActive(false);
		goSellLure.SetActive(false);
		goSellDone.SetActive(true);

		m_iViewKind = VIEW_KIND.SELL_DONE;

		if (!tweenPanel.activeSelf) tweenPanel.SetActive(true);
	}

	public void OnClickSellEquipment(GameObject go)
	{
		switch(go.name)
		{
		case "6_PlusButton" :
			SetLureCount(50);
			break;

		case "6_MinusButton" :
			SetLureCount(-50);
			break;

		case "3_positive_btn" :
			if(m_iViewKind == VIEW_KIND.SELL_DONE)
			{
				ShopInven.Instance.CompleteSell();
				m_iViewKind = VIEW_KIND.SELL_NONE;
			}
			else if(m_iViewKind == VIEW_KIND.SELL_ROD_LINE || m_iViewKind == VIEW_KIND.SELL_LURE)
			{
				ShopInven.Instance.SendSellItem(m_iSellCount);
				m_iViewKind = VIEW_KIND.SELL_NONE;
			}
			break;

		case "2_X_btn" :
			// Closing the finished view completes the sale, while closing any other view discards
			// the popup.
			if(m_iViewKind == VIEW_KIND.SELL_DONE)
			{
				ShopInven.Instance.CompleteSell();
			}
			else
			{
				ShopInven.Instance.DestorySellPopup();
			}
			break;
		}
	}
	#endregion
}
