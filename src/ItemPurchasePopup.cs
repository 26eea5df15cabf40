/*
 * Runs a quantity picker for buying one chosen item kind with bucks. ShowPopup sets the icon and
 * unit price, resets the count and then starts it at one through CheckCount. The plus and minus
 * handlers also go through CheckCount, which keeps m_iItemCount and m_iPrice in step and refreshes
 * the labels. OnClickPurchase sends the chosen count and hides the popup, and ShowPopup must run
 * again to re-enable the buy button.
 */
using UnityEngine;

public class ItemPurchasePopup : MonoBehaviour
{
	public UILabel labTitle 				= null;
	public UILabel labInfo		 			= null;
	public UILabel labCountValue10 			= null;
	public UILabel labCountValue1 			= null;
	public UILabel labPrice					= null;

	public GameObject[] goItemIcon			= null;
	public GameObject goBuyButton			= null;
	public GameObject goMask				= null;
	
	private int m_iItemKind					= 0;
	private int m_iItemCount				= 0;
	private int m_iPricePerOne				= 0;
	private int m_iPrice					= 0;

	public GameObject goIconNormal			= null;
	public GameObject goIconSpecial			= null;

	public TweenScale Tween_scale_panel = null;



	private void SetCountLabel()
	{
		// Splits the count across two digit labels, e.g. 37 shows 3 and 7; a count of 123 would
		// put 12 in the tens label.
		int value10 = m_iItemCount / 10;
		int value1 = m_iItemCount % 10;

		labCountValue10.text = value10.ToString();
		labCountValue1.text = value1.ToString();
		labPrice.text = m_iPrice.ToString ();
	}

	public void ShowPopup(int itemKind, int price)
	{
		m_iItemKind = itemKind;

		// While tutorial talk 9 is playing, the unit price is forced to zero and the mask is
		// shown.
		if(HelpMgr.Instance().CheckPlayingTalk(9) == true)
		{
			price = 0;
			goMask.SetActive(true);
		}
		else
		{
			goMask.SetActive(false);
		}

		m_iPricePerOne = price;
		m_iItemCount = 0;

		labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip (9);
		labInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip (30);

		for(int i = 0; i < goItemIcon.Length; ++i)
		{
			if(i == itemKind)
			{
				goItemIcon[i].SetActive(true);
			}
			else
			{
				goItemIcon[i].SetActive(false);
			}
		}
		// Kinds 0 to 2 use the normal frame and higher kinds the special one.
		if (itemKind < 3)
		{
			goIconNormal.SetActive(true);
			goIconSpecial.SetActive(false);
		}
		else 
		{
			goIconNormal.SetActive(false);
			goIconSpecial.SetActive(true);
		}

		// The count was reset to 0 above, so this step sets it to one unit at the unit price.
		CheckCount(1);
		gameObject.SetActive(true);
		if (!Tween_scale_panel.gameObject.activeSelf) Tween_scale_panel.gameObject.SetActive(true);
		Tween_scale_panel.ResetToBeginning();
		Tween_scale_panel.PlayForward();

		// Re-enables the collider that OnClickPurchase turns off, so each opening allows one
		// purchase click.
		goBuyButton.GetComponent<Collider>().enabled = true;
	}

	public void OnClickPurchase()
	{
		goBuyButton.GetComponent<Collider>().enabled = false;

		if(HelpMgr.Instance().CheckPlayingTalk(9) == true)
		{
			//튜토리얼에 있는 조합 미끼의 경우  
			RF2UI_Control.instance().facebook_json.Equip_Buy_Coin_Enegry_Item(2, 1000706, m_iItemCount);
		}
		else
		{
			RF2UI_Control.instance().facebook_json.Equip_Buy_Coin_Enegry_Item(2, RF2UI_Control.instance().GetPrepareItemNindex(m_iItemKind), m_iItemCount);
		}
		gameObject.SetActive(false);
	}

	public void CheckCount(int amount)
	{
		// 유저는 구매 가능한 개수를 지정할 수 있지만
		// 재화가 남아서 비례해서 구매할 수 있더라고 만땅이 아니면 구매 못하도록 한다

		int tempCount = m_iItemCount + amount;
		int tempPrice = tempCount * m_iPricePerOne;

		// A new count is kept only when it stays above zero and Change_Bucks(-tempPrice) returns
		// true; otherwise count, price and labels stay unchanged. E.g. unit price 5, count 3 and
		// amount 10 give tempCount 13 and tempPrice 65. Going from 1 by -1 gives 0, which is
		// rejected, so the count never drops below one.
		if(tempCount > 0 && Player.Instance().Change_Bucks(-tempPrice))
		{
			m_iItemCount = tempCount;
			m_iPrice = tempPrice;
			SetCountLabel();
		}
	}

	public void OnClickPlus10()
	{
		CheckCount(10);
	}

	public void OnClickPlus1()
	{
		CheckCount(1);
	}

	public void OnClickMinus10()
	{
		CheckCount(-10);
	}

	public void OnClickMinus1()
	{
		CheckCount(-1);
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	public bool CheckBackKey()
	{
		// Returns true when an open popup was closed, so the caller knows the back key was
		// handled.
		if(gameObject.activeSelf)
		{
			gameObject.SetActive(false);
			return true;
		}
		return false;
	}

}//class ItemPurchasePopup
