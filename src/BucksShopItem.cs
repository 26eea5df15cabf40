/*
 * Fills one shop entry widget from a BucksShopData record and sends its buy clicks onward. SetInfo
 * must run before the other two methods, because it stores the name, tab, product ID and price
 * that SetTodayRemain and OnClickBuy read later. Cash products take their displayed price from
 * RechargePurchase.Instance.GetCashPrice, while bucks products show payAmount. RechargePurchase
 * calls SetTodayRemain on every child of its energy tab to lock or unlock the buttons.
 */
using UnityEngine;

public class BucksShopItem : MonoBehaviour {
	public UILabel labName;
	public UILabel labBonusValue;
	public UILabel labBonusPercentValue;
	public UILabel labBonusText;
	public UILabel labPriceCash;
	public UILabel labPriceBucks;
	public UILabel labEventOrgBonusPercentValue;
	public UILabel labEventBonusValue;
	public UILabel labEventPercentValue;
	public UILabel labOffEventBucksValue;
	public UILabel labTodayRemain;
	public UISprite sprIcon;
	
	// banner
	public GameObject goBonusGrp;
	public GameObject goBonusInner;
	
	public GameObject goEventGrp;
	
	public GameObject goButtonBucks;
	public GameObject goButtonCash;
	
	public GameObject goOffEvent;
	
	public GameObject goHitCash;
	public GameObject goHitBucks;

	string m_sName;
	/// <summary>
	/// Tab 3 is the only tab for which SetTodayRemain shows a remaining count.
	/// </summary>
	int m_iTabID;
	int m_iProductID;
	int m_iPrice;
	public void SetInfo(BucksShopData data) {
		m_sName = data.productName;
		m_iTabID = data.tabID ;
		m_iProductID = data.productID ;

		string strText = string.Empty;
		string unitText = string.Empty;
		// For getSortID 0, 1 or 7 the label shows the amount received. Any other sort shows
		// productName instead.
		if( data.getSortID == 0 ){
			strText = data.getAmount.ToString() + " " + unitText;
		} else if( data.getSortID == 1 ){
			strText = data.getAmount.ToString() + " " + unitText;
		} else if( data.getSortID == 7 ){
			strText = data.getAmount.ToString() + " " + unitText;
		} else {
			strText = data.productName;
		}	
		
		labName.text = strText;
		
		sprIcon.spriteName = "bshop_icon_" + data.iconID;
		sprIcon.MakePixelPerfect();
		
		// The event group takes priority over the plain bonus group, and it shows the event and
		// bonus values summed. For example, event 10 plus bonus 5 shows "15%", and amounts of 100
		// plus 50 show "+150".
		if( data.eventPercent > 0){
			labEventOrgBonusPercentValue.text = data.bonusPercent.ToString() + "%";
			labEventPercentValue.text = (data.eventPercent + data.bonusPercent).ToString() + "%";
			labEventBonusValue.text = "+" + (data.eventAmount + data.bonusAmount).ToString() + " " + unitText;

			goBonusGrp.SetActive(false);
			goEventGrp.SetActive(true);
		}else if( data.bonusPercent > 0) {
			labBonusValue.text = "+" + data.bonusAmount.ToString() + " " + unitText;
			labBonusPercentValue.text = data.bonusPercent.ToString() + "%";
			labBonusText.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(28);
			goBonusInner.SetActive( true );
			goBonusGrp.SetActive(true);
			goEventGrp.SetActive(false);
		} else {
			goBonusGrp.SetActive(false);			
			goEventGrp.SetActive(false);
		}
		
		if(data.paySortID == -1) {
			// Product IDs start at 1 and the cash price table starts at 0, so product 1 reads
			// index 0.
			int inappIndex = data.productID - 1;
			labPriceCash.text = RechargePurchase.Instance.GetCashPrice(inappIndex);
			goButtonCash.SetActive(true);
			goButtonBucks.SetActive(false);
			
			if( data.hit == 1 ){
				goHitCash.SetActive(true);
			} else {
				goHitCash.SetActive(false);
			}
			m_iPrice = data.payAmount;
		} else if(data.paySortID == 1){
			labPriceBucks.text = data.payAmount.ToString();
			// A positive eventPayAmount becomes the price that is charged. labPriceBucks keeps
			// showing the regular payAmount, and the event price goes to labOffEventBucksValue.
			if( data.eventPayAmount > 0 ){
				labOffEventBucksValue.text = data.eventPayAmount.ToString();
				goOffEvent.SetActive(true);
				m_iPrice = data.eventPayAmount;
			} else {
				goOffEvent.SetActive(false);
				m_iPrice = data.payAmount;
			}
			goButtonCash.SetActive(false);
			goButtonBucks.SetActive(true);
			
			if( data.hit == 1 ){
				goHitBucks.SetActive(true);
			} else {
				goHitBucks.SetActive(false);
			}
		}
	}

	public void SetTodayRemain( int remainCount ){
		if( m_iTabID != 3 ){
			labTodayRemain.gameObject.SetActive(false);
		} else {
		
			if( m_iTabID == 3 && labTodayRemain != null ){
				// Negative counts are clamped to 0, and the "#" in the localized text is replaced
				// with the count. For example, with a max of 5 and 5 already bought, the count is
				// 0 and both buttons lose their colliders and fade to half alpha.
				if( remainCount <= 0 ){
					remainCount = 0;
				}
				string tempStr = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(29);
				tempStr = tempStr.Replace("#", remainCount.ToString());
				labTodayRemain.text = tempStr;
				
				if( remainCount == 0 ){
					goButtonBucks.GetComponent<Collider>().enabled = false;
					goButtonCash.GetComponent<Collider>().enabled = false;
					goButtonBucks.GetComponent<UISprite>().alpha = 0.5f;
					goButtonCash.GetComponent<UISprite>().alpha = 0.5f;
				} else {
					goButtonBucks.GetComponent<Collider>().enabled = true;
					goButtonCash.GetComponent<Collider>().enabled = true;
					goButtonBucks.GetComponent<UISprite>().alpha = 1f;
					goButtonCash.GetComponent<UISprite>().alpha = 1f;
				}
			}
		}
	}

	public void OnClickBuy(GameObject go){
		// The button is picked by its GameObject name, and any other name does nothing. The bucks
		// route lets PurchaseItemByBucks deduct the price and ask for confirmation.
		switch(go.name){
		case "220_btn_cash":
			RF2UI_Control.instance().BuyBucks(m_iProductID , m_iTabID , m_iPrice, m_sName);
	        break;
	    case "220_btn_bucks": //비싯 버튼 클릭 !!
			RechargePurchase.Instance.PurchaseItemByBucks( m_iProductID , m_iTabID , m_iPrice );
	        break;
		}
	}
	
	
}
