/*
 * On Awake, points every rank-up button at OnClickQuestRankUp on the popup control and registers
 * this panel's data object there.
 */
using UnityEngine;

public class RankUp_Panel : MonoBehaviour
{
	public Class_Popup_RankUp_Panel Popup_RankUp_Panel = null;
    
	public UIButtonMessage[] btn_message = null;

	void Awake()
	{	
		for (int i = 0; i < btn_message.Length; i++)
		{
			btn_message[i].target = RF2UI_Control.instance().popup_control.gameObject;
			btn_message[i].functionName = "OnClickQuestRankUp";
		}
		
		RF2UI_Control.instance().popup_control.Popup_RankUp_Panel = Popup_RankUp_Panel;
	}
}
