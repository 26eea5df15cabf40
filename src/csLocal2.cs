/*
 * Chooses this sprite's localized atlas in Awake: localNum 1 picks Localize_01_UI and any other
 * value picks Localize_02_UI, but only when RF2UI_Control exists.
 */
using UnityEngine;

public class csLocal2 : MonoBehaviour
{
	public int localNum;

	private void Awake()
	{
		if (RF2UI_Control.instance() != null)
		{
			if (this.localNum == 1)
			{
				base.GetComponent<UISprite>().atlas = RF2UI_Control.instance().popup_control.Localize_01_UI;
			}
			else
			{
				base.GetComponent<UISprite>().atlas = RF2UI_Control.instance().popup_control.Localize_02_UI;
			}
		}
	}
}
