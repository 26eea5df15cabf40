/*
 * On Awake, points the sell-fish buttons at OnClickSellFish on the popup control, registers the
 * panel data there and fills each assigned label with sell-fish text i, so label order must match
 * the text ids.
 */
using UnityEngine;

public class SellFish_Panel : MonoBehaviour
{
	public Class_Popup_SellFish_Panel Popup_SellFish_Panel = null;
   
	public UIButtonMessage[] btn_message = null;
	public UILabel[] UI_FontText;
	
	void Awake()
	{	
		for (int i = 0; i < btn_message.Length; i++)
		{
			btn_message[i].target = RF2UI_Control.instance().popup_control.gameObject;
			btn_message[i].functionName = "OnClickSellFish";
		}
		
		RF2UI_Control.instance().popup_control.Popup_SellFish_Panel = Popup_SellFish_Panel;
		
		for (int i = 0; i < UI_FontText.Length; i++)
		{
			if(UI_FontText[i] != null)
			{
				UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_SellFish(i);
			}
		}
	}
	
	void Start()
	{
		
	}
	
}
