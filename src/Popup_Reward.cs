/*
 * Fills the reward labels one frame after the popup is enabled: OnEnable sets a flag, and the next
 * Update clears it and writes the texts. Slot 2 gets a special daily text and every other slot
 * gets reward text i, skipping unassigned labels.
 */
using UnityEngine;

public class Popup_Reward : MonoBehaviour
{
	public UILabel[] UI_FontText;

	private bool bOnEnable = false;

	private void Update () 
    {
		if(bOnEnable == true)
		{
			//1프레임 동안 기다려준다 - uilabel scife 체  이론 ( 임시 대책 )
			bOnEnable = false;

			for (int i = 0; i < UI_FontText.Length; i++)
			{
				if(UI_FontText[i] != null)
				{
					if(i == 2) {
						UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(5);
					}
					else {
						UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Reward (i);
					}
				}
			}
		}
	}

	private void OnEnable()
	{
		bOnEnable = true;
	}
}
