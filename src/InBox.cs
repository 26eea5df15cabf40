/*
 * Fills the inbox panel's NGUI labels with text for the current language, taken from the shared
 * UI_SystemFont held by RF2UI_Control. It keeps no state beyond the label array, so it can be
 * rerun after every language change.
 */
using UnityEngine;

public class InBox : MonoBehaviour
{
	public UILabel[] UI_FontText;

	/// <summary>
	/// Needs at least 15 entries in UI_FontText and needs UI_SystemFont to have already loaded its
	/// root text and Inbox section, because each getter indexes those dictionaries and throws on a
	/// missing key. Labels 0 and 8 show the same gift text, and labels 9 and 10 show the same mail
	/// text.
	/// </summary>
	public void ChangeLange_InBox()
	{
		this.UI_FontText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Gift();
		this.UI_FontText[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Gift();
		this.UI_FontText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(1);
		this.UI_FontText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(4);
		this.UI_FontText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(5);
		this.UI_FontText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(6);
		this.UI_FontText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(7);
		this.UI_FontText[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(8);
		this.UI_FontText[9].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Mail();
		this.UI_FontText[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Mail();
		this.UI_FontText[11].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Mailwillbe();
		this.UI_FontText[12].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Youcurrently();
		this.UI_FontText[13].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(0);
        this.UI_FontText[14].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey( "ReceiveAll" );
	}
}
