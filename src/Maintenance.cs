/*
 * Shows server status notices and update prompts. FPTimeZone turns epoch milliseconds from the
 * server into local date strings using the device's current UTC offset. Maintenance fills its
 * panel through one of two entry points: Init picks texts and buttons from a result code, and
 * OpenUpdateNotice switches to the update view. Both hide the block panel and show the popup
 * backdrop. OnBtn dispatches clicks by object name, and m_bIsForceUpdate, set by the two entry
 * points, decides whether closing the update view quits the app.
 */
using UnityEngine;


public static class FPTimeZone
{


	public static System.DateTime GetLocalZoneDateTime(long milli)
	{
		// Counts from the Unix epoch in UTC, then shifts by the offset taken now rather than at
		// the target time; e.g. milli 0 with a +9:00 offset yields 1970-01-01 09:00.
		System.DateTime dt = new System.DateTime(1970,1,1,0,0,0,System.DateTimeKind.Utc);

		dt = dt.AddMilliseconds(milli);

		// 현재 시스템 타임존
		System.TimeZone zone = System.TimeZone.CurrentTimeZone;
		// 현재 시스템 타임존의 UTC 오프셋
		System.TimeSpan loc = zone.GetUtcOffset(System.DateTime.UtcNow);
		dt = dt.AddHours(loc.Hours);
		dt = dt.AddMinutes(loc.Minutes);
		return dt;
	}

	public static string GetDate(long ldate)
	{
		System.DateTime dt = GetLocalZoneDateTime (ldate);
		return dt.ToString("yyyy-MM-dd HH:mm");
	}
	public static string GetTime(long ltime)
	{
		System.DateTime dt = GetLocalZoneDateTime (ltime);
		return dt.ToString("HH:mm");
	}

}
	

public class Maintenance : MonoBehaviour
{

	public UILabel mTitle;
	public UILabel startDate;
	public UILabel endDate;
	public UILabel mContent;

	public string mURL;

	public UILabel goCafeBtnLabel;
	public UILabel goAskBtnLabel;

	public GameObject goUpdate = null;
	public GameObject goNoneUpdate = null;
	public UILabel labUpdate = null;

	private bool m_bIsForceUpdate = false;

	/// <summary>
	/// The clicked object's name selects the action, and a name not listed here does nothing.
	/// </summary>
	void OnBtn(GameObject go)
	{
		switch (go.name) {
		case "GoCafeBtn":
		{
			Application.OpenURL (mURL);
		}
			break;
		case "GoAsk":
		{
			Setting_Phone_Panel.SendAsk ();	
		}
			break;
		case "XBtn":
		{
			Application.Quit ();	
		}
			break;
		case "GoUpdate":
		{
			// 1차 컴마로 플레이스토어 연결 6/17
			Application.OpenURL ("market://details?id=com.norvemex.fishingrival");
		}
			break;
		case "XBtn_update":
		{
			// A forced update leaves no way back into the game. Otherwise the backdrop is hidden,
			// the update is cancelled and this popup object is destroyed.
			if(m_bIsForceUpdate)
			{
				Application.Quit ();
			}
			else
			{
                RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
				RF2UI_Control.instance().facebook_json.CancelUpdate();
				Destroy (gameObject);
			}
		}
			break;
		}
	}

	public void Init(Result_90 ret)
	{
		RF2UI_Control.instance().blockPanel.SetActive(false);
        RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);

		goUpdate.SetActive (false);
		goNoneUpdate.SetActive (true);

		mTitle.text = ret.data.server_msg;
		startDate.pivot = UIWidget.Pivot.Center;
		endDate.pivot = UIWidget.Pivot.Center;
		mContent.pivot = UIWidget.Pivot.Center;
		mURL = ret.data.URL;

		// Result 90 is maintenance, 80 a new event and 81 a blocked user. For any other code, only
		// the title, URL and pivots change, and the other labels keep their previous text.
		if (ret.ret == 90)
		{
			//MAINTENANCE = 90,
			mContent.text = RF2UI_Control.instance ().m_UI_SystemFont.GetLogin (17) + ":" + ret.data.server_long_msg;
			goAskBtnLabel.text = RF2UI_Control.instance ().m_UI_SystemFont.GetPopup_Setting (15);
			startDate.text = RF2UI_Control.instance ().m_UI_SystemFont.GetLogin (14) + ":" + FPTimeZone.GetDate (ret.data.start_time);
			endDate.text = RF2UI_Control.instance ().m_UI_SystemFont.GetLogin (15) + ":" + FPTimeZone.GetDate (ret.data.end_time);
			goAskBtnLabel.transform.parent.gameObject.SetActive (true);
			goCafeBtnLabel.transform.parent.gameObject.SetActive (false);
		}
		else if (ret.ret == 80)
		{
			//NEW_EVENT = 80,
			mContent.text = ret.data.server_long_msg;
			goCafeBtnLabel.text = RF2UI_Control.instance ().m_UI_SystemFont.GetPopup_Setting (16);
			startDate.text = RF2UI_Control.instance ().m_UI_SystemFont.GetLogin (14) + ":" + FPTimeZone.GetDate (ret.data.start_time);
			endDate.text = RF2UI_Control.instance ().m_UI_SystemFont.GetLogin (15) + ":" + FPTimeZone.GetDate (ret.data.end_time);
			goAskBtnLabel.transform.parent.gameObject.SetActive (false);
			goCafeBtnLabel.transform.parent.gameObject.SetActive (true);
		}
		else if (ret.ret == 81)
		{
			//사용자 차단시 
			mContent.text = ret.data.server_long_msg;
			goAskBtnLabel.text = RF2UI_Control.instance ().m_UI_SystemFont.GetPopup_Setting (15);
			startDate.text = "";
			endDate.text = "";
			goAskBtnLabel.transform.parent.gameObject.SetActive (true);
			goCafeBtnLabel.transform.parent.gameObject.SetActive (false);
		}

		// Init always shows the notice view, so a forced flag left by an earlier OpenUpdateNotice
		// is cleared here.
		m_bIsForceUpdate = false;
	}

	public void OpenUpdateNotice(bool isForceUpdate)
	{
		RF2UI_Control.instance().blockPanel.SetActive(false);
        RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);

        goNoneUpdate.SetActive (false);
		goUpdate.SetActive (true);
		m_bIsForceUpdate = isForceUpdate;

		string tempStr = string.Empty;

		if (m_bIsForceUpdate)
		{
			tempStr = PopupManager.Instance().GetPopupMessage(24);
			// The forced message holds a #.#.# placeholder, which is replaced with the server
			// version formatted as text.
			tempStr = tempStr.Replace("#.#.#", Setting_Phone_Panel.VersionIntToString(GlobalData.Instance().ServerVersion));
		}
		else
		{
			tempStr = PopupManager.Instance().GetPopupMessage(25);
		}

		labUpdate.text = tempStr;
	}

}//class Maintenance
