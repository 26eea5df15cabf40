/*
 * Popup item for a special package that wires its three buttons to a target object by method name
 * and shows the cash price in two labels.
 */
using UnityEngine;

public class SpecialPackageItem : MonoBehaviour
{
	public TweenScale Tween_scale_panel;
	public UITexture mTexture;
	public UIButtonMessage[] btn_message;
	public UILabel[] mLabelButton;
	public UILabel labPrice;
	public UILabel labPrice_org;
	public GameObject goNoMoreCheck;

	public void InitItem(GameObject _target)
	{
		mLabelButton[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Close");
		mLabelButton[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Nomore");

		btn_message[0].target = _target;
		btn_message[1].target = _target;
		btn_message[2].target = _target;

		btn_message[0].functionName = "OnClickClose";
		btn_message[1].functionName = "OnClickNoMoreToday";
		btn_message[2].functionName = "OnClickBuy";

		// The request item is fetched before GetCashPrice(7) reads the price, and both labels get
		// the same string.
		RechargePurchase.Instance.GetRequestItem();
		string	strPrice = RechargePurchase.Instance.GetCashPrice(7);
		labPrice.text = strPrice;
		labPrice_org.text = strPrice;
	}

	public void SetNoMoreTodayCheck(bool isCheck)
	{
		goNoMoreCheck.SetActive(isCheck);
	}
}
