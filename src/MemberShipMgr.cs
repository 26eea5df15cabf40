/*
 * Shows membership state: a join button for non-members, or a live remaining-time label for
 * members. SetVip stores the paid and free end times on Player and derives IsFreeVIP from the
 * current UTC milliseconds. Update recomputes the remaining time each frame while IsTotalVIP
 * holds. When paid time runs out, CheckTime downgrades the player to free-only; when both run out,
 * it clears membership. Both changes go through SetVip so the view switches.
 */
using UnityEngine;

public class MemberShipMgr : MonoBehaviour {

	public GameObject sprMembershipBtn;
    public UISprite sprMebershipRemain;
    public UILabel labRemainTime;
    public UILabel labNoMemberTxt;
	public UILabel labTapTxt;

	string strDD;
	string strHH;
	string strMM;
	string strSS;

    public bool SetAutoOn;  // 자동맴버십 할인가 적용을 위한 프로퍼티

	public void ChangeLang()
	{
		// Caches the unit suffixes for days, hours, minutes and seconds used by
		// SetRemainTimeLabel. Call this again after a language change.
		strDD = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(0);
		strHH = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(1);
		strMM = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(2);
		strSS = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(3);

		labNoMemberTxt.text	= RF2UI_Control.instance().m_UI_SystemFont.GetMembership(16);
		labTapTxt.text		= RF2UI_Control.instance().m_UI_SystemFont.GetMembership(17);
	}

    void Start()
    {
		ChangeLang();
    }

    void Update()
    {
        if (Player.Instance().IsTotalVIP)
            CheckTime();
    }

    public void ShowMembership(bool isShow)
    {
        this.gameObject.SetActive(isShow);
        SetViewObj();
    }

    private void SetViewObj()
    {
        if (Player.Instance().IsTotalVIP)
        {
            sprMembershipBtn.gameObject.SetActive(false);
            sprMebershipRemain.gameObject.SetActive(true);
            CheckTime();
        }
        else
        {
            sprMembershipBtn.gameObject.SetActive(true);
            sprMebershipRemain.gameObject.SetActive(false);
        }
    }

    public void SetVip(bool isMember, long endTime, long freeEndTime)
    {
        Player player = Player.Instance();
        player.IsVIP = isMember;
        player.VipEndTime = endTime;
        player.VipFreeEndTime = freeEndTime;
        // Free membership counts as active only while its end time lies in the future.
        player.IsFreeVIP = freeEndTime - GotchaUI.UtcNowMilliseconds > 0;
        SetViewObj();
    }

    private void CheckTime()
    {
        Player player = Player.Instance();
        long currentTime = GotchaUI.UtcNowMilliseconds;
        long paidRemain = player.VipEndTime - currentTime;
        long freeRemain = player.VipFreeEndTime - currentTime;

        // When paid time is left and free time ends later, the display runs to the free end. For
        // example, a paid end at now+10h and a free end at now+15h shows 15h.
        if (paidRemain >= 0)
        {
            if (player.VipFreeEndTime > player.VipEndTime)
            {// 유료 남은기간 + 무료 남은 기간 : 무료 시간 + 유료 시간 하다가 무료시간 소진 시 free만
                paidRemain += player.VipFreeEndTime - player.VipEndTime;
            }
            SetRemainTimeLabel(paidRemain);
        }
        else
        {
            if (freeRemain > 0)
            {// 무료 남은 기간만
                SetRemainTimeLabel(freeRemain);
                // Paid time has lapsed but IsVIP is still set, so it is cleared once while the
                // free end time is kept.
                if (player.IsVIP)
                {// 유료 만료, 아직 무료시간 남음 -> 무료맴버십이 화면에 보이도록 변경
                    SetVip(false, 0, player.VipFreeEndTime);
                }
            }
            else
            {// 모두 만료
                SetVip(false, 0, 0);
            }
        }
    }

    private void SetRemainTimeLabel(long milli)
    {
        System.TimeSpan ts = System.TimeSpan.FromMilliseconds(milli);
        int days = ts.Days;
        int hours = ts.Hours;
        int minutes = ts.Minutes;
        int seconds = ts.Seconds;

		string time = string.Empty;

		// Only the two largest units are shown. For example, 90,061,000 ms (1d 1h 1m 1s) becomes
		// "1" + day suffix + " 01" + hour suffix + " 01" + minute suffix, dropping the seconds.
		// Under a minute only seconds appear, and zero shows as "0" seconds.
		if( days > 0) {
			time = days.ToString() + strDD + string.Format(" {0:D2}", hours) + strHH + string.Format(" {0:D2}", minutes) + strMM;
		}
		else if( hours > 0 ) {
			time = hours.ToString() + strHH + string.Format(" {0:D2}", minutes) + strMM;
		}
		else if ( minutes > 0 ) {
			time = minutes.ToString() + strMM + string.Format(" {0:D2}", seconds) + strSS;
		}
		else {
			time = seconds.ToString() + strSS;
		}

		labRemainTime.text = time;
    }
}
