/*
 * Shows one inbox mail row: a localized title chosen by message type, a reward icon with an
 * optional name-and-grade caption, and the remaining time. The setters also copy the row's index
 * and reward into the attached InboxPindex. They point the receive button at a target that the
 * caller chooses, so the handler of that button can read the row's data from the same object.
 */
using System;
using UnityEngine;

public class MailItem : MonoBehaviour
{
	public UILabel labTitle;

	public UILabel labSub;

	public UILabel labExpire;

	public RewardIconMgr rewardMgr;

	public InboxPindex inboxPindex;

	public UIButtonMessage receiveButtonMsg;

	private void Start()
	{
	}

	/// <summary>
	/// Types 11 to 40 share one template, GetInBox(20), whose '#' is replaced by msgType minus 10;
	/// for type 15 the title is that template with "5". Types 1 to 10 map to keys 10 to 19, and
	/// types 51 to 56 map to keys 23 to 28 in a non-sequential order. Any other type leaves the
	/// title as it was.
	/// </summary>
	public void SetMessageType(int msgType)
	{
		if (msgType >= 11 && msgType <= 40)
		{
			string text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(20);
			text = text.Replace("#", (msgType - 10).ToString());
			this.labTitle.text = text;
		}
		else
		{
			switch (msgType)
			{
			case 1:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(10);
				break;
			case 2:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(11);
				break;
			case 3:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(12);
				break;
			case 4:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(13);
				break;
			case 5:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(14);
				break;
			case 6:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(15);
				break;
			case 7:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(16);
				break;
			case 8:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(17);
				break;
			case 9:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(18);
				break;
			case 10:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(19);
				break;
			case 51:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(23);
				break;
			case 52:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(25);
				break;
			case 53:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(26);
				break;
			case 54:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(24);
				break;
			case 55:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(27);
				break;
			case 56:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(28);
				break;
			}
		}
	}

	public void SetReward(int reward_id, int reward_value)
	{
		this.rewardMgr.SetIcon(reward_id, reward_value);
		// Only ids 100 to 399 get a caption: 100–199 read rod data, 200–299 line data and 300–399
		// lure data. The grade string is parsed as an int and used as an index into the E..SS
		// array, so it must be 0 to 6 or the lookup throws. A rod whose grade is "3" shows as
		// Name(B).
		if (reward_id >= 100 && reward_id < 400)
		{
			string text = string.Empty;
			int num = 0;
			string[] array = new string[]
			{
				"E",
				"D",
				"C",
				"B",
				"A",
				"S",
				"SS"
			};
			if (reward_id >= 100 && reward_id < 200)
			{
				text = RF2UI_Control.instance().m_UI_SystemFont.GetRodName(reward_id);
				num = int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetRodGrade(reward_id));
			}
			else if (reward_id >= 200 && reward_id < 300)
			{
				text = RF2UI_Control.instance().m_UI_SystemFont.GetLineName(reward_id);
				num = int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLineGrade(reward_id));
			}
			else if (reward_id >= 300 && reward_id < 400)
			{
				text = RF2UI_Control.instance().m_UI_SystemFont.GetLureName(reward_id);
				num = int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLureGrade(reward_id));
			}
			this.labSub.text = text + "(" + array[num] + ")";
			this.labSub.gameObject.SetActive(true);
		}
		else
		{
			// Other ids hide the caption, so a row that showed a caption earlier does not keep the
			// old name.
			this.labSub.gameObject.SetActive(false);
		}
		// The reward is kept on InboxPindex beside the row's pIndex.
		this.inboxPindex.rewardItemType = reward_id;
		this.inboxPindex.rewardItemAmount = reward_value;
	}

	/// <summary>
	/// GlobalData.getReminTime turns the expiry value into the displayed text; the format is
	/// decided there.
	/// </summary>
	public void SetExpireTime(long expTime)
	{
		this.labExpire.text = GlobalData.Instance().getReminTime(expTime);
	}

	public void SetPindex(long pIndex)
	{
		this.inboxPindex.pIndex = pIndex;
	}

	/// <summary>
	/// UIButtonMessage sends the message named fName to _target when the button is triggered.
	/// </summary>
	public void SetButtonTarget(GameObject _target, string fName)
	{
		this.receiveButtonMsg.target = _target;
		this.receiveButtonMsg.functionName = fName;
	}
}
