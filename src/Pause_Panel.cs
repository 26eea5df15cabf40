/*
 * On Awake, points every pause button at OnClickQuestInfo on the popup control and registers this
 * panel's data object there. It also fills the two localized labels and, when at least two coin
 * and bucks labels exist, shows the player's current coins and bucks.
 */
using UnityEngine;

public class Pause_Panel : MonoBehaviour
{
	public Class_Popup_Pause_Panel Popup_Pause_Panel = null;
    
	public UIButtonMessage[] btn_message = null;
	public UILabel[] UI_FontText;

	void Awake()
	{	
		// Each button's target and function are overwritten here, replacing whatever the scene
		// set.
		for (int i = 0; i < btn_message.Length; i++)
		{
			btn_message[i].target = RF2UI_Control.instance().popup_control.gameObject;
			btn_message[i].functionName = "OnClickQuestInfo";
		}

		RF2UI_Control.instance().popup_control.Popup_Pause_Panel = Popup_Pause_Panel;

		UI_FontText[0].text =  RF2UI_Control.instance ().m_UI_SystemFont.GetBattle_Pause (0);
		UI_FontText[1].text =  RF2UI_Control.instance ().m_UI_SystemFont.GetBattle_Pause (1);

        // Coin, Bucks
        if (Popup_Pause_Panel.CoinBucks_Label != null && Popup_Pause_Panel.CoinBucks_Label.Length > 1)
        {
            Player Player = Player.Instance();
            Popup_Pause_Panel.CoinBucks_Label[0].text = Player.Coins.ToString();
            Popup_Pause_Panel.CoinBucks_Label[1].text = Player.Bucks.ToString();
        }
	}
}
