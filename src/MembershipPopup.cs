/*
 * Shows the membership screen in one of two views: buy offers for the 30 and 7 day plans, or the
 * remaining time and daily rewards of an active membership. OpenPopup caches the player, loads
 * localized texts through ChangeLang_Membership and picks the view from IsVIP. Update then
 * refreshes the countdown every frame and calls OpenPopup again when the membership runs out, or
 * when a non-member is not seeing the buy view. mPlayer is set in OpenPopup and cleared in
 * OnDisable, so Update relies on OpenPopup having run since the popup was last disabled.
 */
using UnityEngine;



public class MembershipPopup : MonoBehaviour
{
	public UILabel[] labLocalize	= null;

	public UILabel labBenefit30_0	= null;
	public UILabel labBenefit30_1	= null;
	public UILabel labBenefit30_2	= null;

	public UILabel labBenefit7_0	= null;
	public UILabel labBenefit7_1	= null;
	public UILabel labBenefit7_2	= null;

	public UILabel labPrice30		= null;
	public UILabel labPrice7		= null;

	public GameObject goAutoBattleInfo = null;
	public GameObject bottomInfo = null;

	public GameObject buyContents = null;
	public GameObject remainContents = null;

	public UILabel remainTitleLabel = null;
	public UILabel remainBucksDay = null;
	public UILabel remainBucksDayValue = null;
	public UILabel remainEnergyDayValue = null;
	public UILabel remainBucksDayInfo = null;
	public UILabel remainPeriod = null;
	public UILabel remainPeriodValue = null;
	public UILabel remainFreePeriod = null;
	public UILabel remainFreePeriodValue = null;

	/// <summary>
	/// Localized day, hour, minute and second suffixes, filled by ChangeLang_Membership and
	/// appended by GetTimeSpanString.
	/// </summary>
	private string strDD;
	private string strHH;
	private string strMM;
	private string strSS;

	private Player mPlayer;

	public void ChangeLang_Membership()
	{
		string membershipTitle = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(0);

		// Each array slot maps to a fixed text id, so the array needs at least nine labels.
		labLocalize[0].text = membershipTitle;
		labLocalize[1].text = membershipTitle;
		labLocalize[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(3);
		labLocalize[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(4);
		labLocalize[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(5);
		labLocalize[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(6);
		labLocalize[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(13);
		labLocalize[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(13);
		labLocalize[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(15);

		string bigState = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(1);
		string energyState = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(2);
		string fishState = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(14);

		// # becomes the plan length in days. For the fish text, @ also becomes the per-plan value:
		// 100 for 30 days and 50 for 7 days.
		labBenefit30_0.text = bigState.Replace ("#","30");
		labBenefit30_1.text = fishState.Replace ("#","30");
		labBenefit30_1.text = labBenefit30_1.text.Replace("@","100");
		labBenefit30_2.text = energyState.Replace ("#", "30");

		labBenefit7_0.text = bigState.Replace ("#","7");
		labBenefit7_1.text = fishState.Replace ("#","7");
		labBenefit7_1.text = labBenefit7_1.text.Replace("@","50");
		labBenefit7_2.text = energyState.Replace ("#", "7");

		remainTitleLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(7);
		remainBucksDay.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(8);
		remainPeriod.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(9);
		remainFreePeriod.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(10);
		remainBucksDayInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(11);

		strDD = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(0);
		strHH = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(1);
		strMM = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(2);
		strSS = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(3);
	}

	void OnDisable()
	{
		mPlayer = null;
	}


	private string GetTimeSpanString(System.TimeSpan time)
	{
		int days = time.Days;
		int hours = time.Hours;
		int minutes = time.Minutes;
		int seconds = time.Seconds;

		string timeRemainder = string.Empty;

		// The first nonzero unit picks the layout: days also show hours and minutes, hours show
		// minutes, and minutes show seconds. Every unit after the first is padded to two digits,
		// e.g. 1 day 2 h 5 min gives 1, strDD, 02, strHH, 05, strMM.
		if(days > 0)
		{
			timeRemainder = days.ToString () + strDD + " "
				+ string.Format ("{0:D2}", hours) + strHH + " "
				+ string.Format ("{0:D2}", minutes) + strMM;
		}
		else if(hours > 0)
		{
			timeRemainder = hours.ToString () + strHH + " "
				+ string.Format ("{0:D2}", minutes) + strMM ;
		}
		else if(minutes > 0)
		{
			timeRemainder = minutes.ToString () + strMM + " "
				+ string.Format ("{0:D2}", seconds) + strSS;
		}
		else
		{
			timeRemainder = seconds.ToString () + strSS;
		}

		return timeRemainder;
	}


	void Update()
	{
		// Remaining time is VipEndTime minus the current UTC milliseconds.
		if(mPlayer.IsVIP)
		{
			long currenttime = GotchaUI.UtcNowMilliseconds;
			long milliRemainder = mPlayer.VipEndTime - currenttime;

			if(milliRemainder > 0)
			{
				System.TimeSpan time = System.TimeSpan.FromMilliseconds(milliRemainder);
				remainPeriodValue.text = GetTimeSpanString (time);
			}
			else
			{
				// 60초 오차에 의해 타이머가 0에서 만료 될 수 있으므로
				RF2UI_Control.instance().MemberShipGrp.SetVip(false, 0, mPlayer.VipFreeEndTime);
				// Reopening rebuilds the view from the player's IsVIP state after SetVip has run.
				OpenPopup ();
			}
		}
		else if(!buyContents.activeSelf)
		{
			// A non-member whose buy view is hidden gets the popup rebuilt, so the view follows a
			// change in membership state.
			OpenPopup ();
		}
	}

	
	public void OpenPopup()
	{
		mPlayer = Player.Instance ();

		ChangeLang_Membership ();

		if(mPlayer.IsVIP)
		{
			buyContents.SetActive (false);
			bottomInfo.SetActive (false);
			remainContents.SetActive (true);
			// Daily rewards are shown as an amount times the remaining days, e.g. 100 x 12
			// followed by the day suffix.
			remainBucksDayValue.text = "100 x " + mPlayer.VipRemainDays + strDD;

			remainEnergyDayValue.text = mPlayer.VipEnergy.ToString () + " x " 
				+ mPlayer.VipRemainDays + strDD;

			// The free period is the span from VipEndTime to VipFreeEndTime; when that is zero or
			// negative, a dash is shown.
			long milliRemainder = mPlayer.VipFreeEndTime - mPlayer.VipEndTime;

			if(milliRemainder > 0)
			{
				System.TimeSpan time = System.TimeSpan.FromMilliseconds(milliRemainder);
				remainFreePeriodValue.text = GetTimeSpanString (time);
			}
			else
			{
				remainFreePeriodValue.text = "-";
			}


		}
		else
		{
			buyContents.SetActive (true);
			bottomInfo.SetActive (true);
			remainContents.SetActive (false);

			// Requests the store items before reading prices 5 and 6 for the 30 and 7 day labels.
			RechargePurchase.Instance.GetRequestItem ();

			labPrice30.text = RechargePurchase.Instance.GetCashPrice (5);
			labPrice7.text = RechargePurchase.Instance.GetCashPrice (6);
		}

		goAutoBattleInfo.SetActive(false);
		gameObject.SetActive(true);
	}

	public void ClosePopup()
	{
		// While the auto battle info is open, the first close hides only that layer and the popup
		// stays open. The notice queue advances in either case.
		if(goAutoBattleInfo.activeSelf)
		{
			goAutoBattleInfo.SetActive(false);
		}
		else
		{
			gameObject.SetActive(false);
		}

		// 공지 설정
		if(!NoticeMgr.Instance().bEndNotice)
			NoticeMgr.Instance().nextNotice();
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);

		// 공지 설정
		if(!NoticeMgr.Instance().bEndNotice)
			NoticeMgr.Instance().nextNotice();
	}

	public void OnClickBuy30()
	{
		RF2UI_Control.instance().BuyMembership(RechargePurchase.RECHARGE_ID.RECHARGE_ID_MEMBERSHIP_30);
	}

	public void OnClickBuy7()
	{
		RF2UI_Control.instance().BuyMembership(RechargePurchase.RECHARGE_ID.RECHARGE_ID_MEMBERSHIP_07);
	}

	public void OnClickAutoInfo()
	{
		goAutoBattleInfo.SetActive (true);
	}

	public void OnClickCloseInfo()
	{
		goAutoBattleInfo.SetActive (false);
	}



	public void ChangePopupAfterBuy ()
	{
		// After a purchase, the view is rebuilt from the player's current membership state.
		OpenPopup ();
	}
}//Class MembershipPopup
