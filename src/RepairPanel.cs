/*
 * Shows a repair cost and replays its scale tween from the start on each ShowPopup. The two answer
 * buttons pass false or true to ClickRepair on the popup control, and other button names are
 * ignored.
 */
using UnityEngine;

public class RepairPanel : MonoBehaviour
{
	public UILabel labCost;
	public TweenScale ts;

	void Start ()
	{
	
	}

	public void ShowPopup(int costValue)
	{
		labCost.text = "" + costValue;
		gameObject.SetActive(true);

		ts.ResetToBeginning();
		ts.PlayForward();
	}

	public void OnClickButton(GameObject go)
	{
		switch(go.name)
		{
		case "2_negative_btn":
			RF2UI_Control.instance().popup_control.ClickRepair(false);
			break;
		case "2_positive_btn":
			RF2UI_Control.instance().popup_control.ClickRepair(true);
			break;
		}
	}
}
