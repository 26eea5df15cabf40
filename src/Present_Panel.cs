/*
 * On Awake, points the present buttons at OnClickPresent on the popup control, registers the panel
 * data there and fills its three text labels and the OK label.
 */
using UnityEngine;

public class Present_Panel : MonoBehaviour
{
	public Class_Popup_Present_Panel Popup_Present_Panel = null;
   
	public UIButtonMessage[] btn_message = null;
	public UILabel Label_OK;


	private void Awake()
	{
		for (int i = 0; i < btn_message.Length; i++)
		{
			btn_message[i].target = RF2UI_Control.instance().popup_control.gameObject;
			btn_message[i].functionName = "OnClickPresent";
		}

		RF2UI_Control.instance().popup_control.Popup_Present_Panel = Popup_Present_Panel;
		

		string msg = RF2UI_Control.instance().popup_control.mPopupManager.GetPopupMessage(22);
		// Message 22, stored under key 23, must hold at least three newline-separated lines, one
		// per label; with fewer lines the indexing below throws.
		string[] texts = msg.Split('\n');
		
		Popup_Present_Panel.text_Label_1.text = texts[0];
		Popup_Present_Panel.text_Label_2.text = texts[1];
		Popup_Present_Panel.text_Label_3.text = texts[2];

		Label_OK.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_SellFish (4);
	}

	void Start()
	{

	}

}
