/*
 * Shows server-supplied notices one at a time in a popup. setNotice fills NoticeList from parsed
 * JSON, and each nextNotice call advances m_iCurrentIndex, skipping notices hidden for today
 * unless a restart was requested. It then starts ShowNotice, which downloads the notice image into
 * a freshly loaded NoticeItem. Closing or the no-more-today toggle lead back to nextNotice.
 * Passing the last notice hides the panel, sets bEndNotice and asks HelpMgr to check the map help.
 * Per-notice hide dates are kept in EncryptedPlayerPrefs under "NI" plus the notice index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using System;

public class NoticeMgr : MonoBehaviour
{
	/// <summary>
	/// Set once the list has been run through; setNotice and ReStartNotice clear it.
	/// </summary>
	public bool bEndNotice = false;

    /// <summary>
    /// Count from the last setNotice, and position of the shown notice; -1 means before the first.
    /// </summary>
    public int m_iTotalCount;
    public int m_iCurrentIndex;

    public bool bIsLoadingNotice = false;

    public UIPanel NoticePopupPanel;
    public NoticeItem noticeItemPanel;

    public List<NoticeData> NoticeList = new List<NoticeData>();

    /// <summary>
    /// m_bIsShowNotice is true only while a notice image is on screen. m_bIsRestartNotice makes
    /// nextNotice show every notice, ignoring hide dates, until the list ends.
    /// </summary>
    private bool m_bIsShowNotice = false;
    private bool m_bIsRestartNotice = false;

    static NoticeMgr inst = null;

    /// <summary>
    /// Finds the scene's NoticeMgr on first use and caches it; returns null while none exists.
    /// </summary>
    static public NoticeMgr Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(NoticeMgr)) as NoticeMgr;
        }
        return inst;
    }

    /// <summary>
    /// With no notices, only a general popup is shown; otherwise the list is replayed from the
    /// start.
    /// </summary>
    public void ReStartNotice()
    {
        if(m_iTotalCount == 0)
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10121, RF2UI_Popup_Control.PopupType.PB_OK);
            return;
        }

        bEndNotice = false;
        m_iCurrentIndex = -1;
        m_bIsRestartNotice = true;
        nextNotice();
    }

	/// <summary>
	/// Empties the list, creating it if it is null; the counters are not reset here.
	/// </summary>
	public void clearList()
	{
		if( NoticeList == null)
		{
			NoticeList = new List<NoticeData>();
		}

		NoticeList.Clear ();
	}

	/// <summary>
	/// Appends one NoticeData per entry. Each dictionary needs all six keys, with numeric text
	/// where parsed, or the lookup or Parse throws.
	/// </summary>
	public void setNotice(List<object> listObj)
	{
		if (listObj != null) 
		{
			foreach( Dictionary<string, object> dic in listObj)
			{
				NoticeList.Add(new NoticeData(int.Parse(dic["nIndex"].ToString()), 
                    dic["bodyURL"].ToString(), 
                    int.Parse(dic["action"].ToString()), 
                    dic["redirectURL"].ToString(),
                    long.Parse(dic["stTime"].ToString()), 
                    long.Parse(dic["endTime"].ToString())));
                
			}

            bEndNotice = false;

			m_iTotalCount = NoticeList.Count;
			m_iCurrentIndex = -1;

			m_bIsShowNotice = false;
		}
		else
		{
			// A null list makes ReStartNotice report that there are no notices.
			m_iTotalCount = 0;
		}
	}

	/// <summary>
	/// Outside restart mode, a notice is shown only when its stored value is below today's date
	/// value. Example: a notice hidden today stores today's value, that value is not below itself,
	/// so the notice is skipped.
	/// </summary>
	public void nextNotice()
	{
        int nowDateInt = RF2Facebook_Json.nowDateToInt();
        int SettingDate = 0;
        int nIndex = 0;

        m_iCurrentIndex++;

        // RF2UI_Control.instance().noticeMgr.ReStartNotice(); 함수 호출 시에는 무조건 다시 띄워줘야 함 def#7344
        if (!m_bIsRestartNotice)
        {
            while (m_iCurrentIndex < m_iTotalCount)
            {
                nIndex = NoticeList[m_iCurrentIndex].nIndex;
                SettingDate = EncryptedPlayerPrefs.GetInt("NI" + nIndex, 0);
                if (SettingDate < nowDateInt)
                {
                    break;
                }
                ++m_iCurrentIndex;
            }
        }

		m_bIsShowNotice = false;

		// Past the end, the panel is hidden, the item destroyed, restart mode dropped and the map
		// help checked.
		if (m_iCurrentIndex >= m_iTotalCount) 
		{
			NoticePopupPanel.gameObject.SetActive(false);

			removeNoticeItem();
			bEndNotice = true;
            m_bIsRestartNotice = false;
            HelpMgr.Instance().CheckSelectMapHelp();
            return;
		}

		if (!NoticePopupPanel.gameObject.activeSelf) 
		{
			NoticePopupPanel.gameObject.SetActive (true);
		}

		StartCoroutine(ShowNotice());
		
	}

	void removeNoticeItem()
	{
		if (noticeItemPanel != null) 
		{
			Destroy(noticeItemPanel.gameObject);
			noticeItemPanel = null;
		}
	}

	/// <summary>
	/// Replaces the notice item with a new one from the asset bundle and downloads the notice
	/// image. On success it sets up the buttons, the no-more-today check, the period text and the
	/// scale-in tween. A failed download moves straight on to the next notice.
	/// </summary>
	IEnumerator ShowNotice()
	{
        bIsLoadingNotice = true;

		Support.StartIndicator ();

		removeNoticeItem ();
        
        if (noticeItemPanel == null)
        {
            noticeItemPanel = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "notice_item").GetComponent<NoticeItem>();
            noticeItemPanel.transform.parent = NoticePopupPanel.transform;
            noticeItemPanel.transform.localRotation = Quaternion.identity;
            // Scale starts at zero; the tween played below scales the item in.
            noticeItemPanel.transform.localScale = Vector3.zero;
        }

        // Escaped first, so spaces and similar characters in the URL are allowed.
        string url = System.Uri.EscapeUriString(NoticeList[m_iCurrentIndex].bodyURL);

        WWW www = new WWW(url);

        yield return www;
        if (www.error == null)
        {
            noticeItemPanel.mNoticeTexture.mainTexture = www.texture;
            noticeItemPanel.mNoticeTexture.gameObject.SetActive(true);

            noticeItemPanel.mNoticeTexture.width = 566;
            noticeItemPanel.mNoticeTexture.height = 900;

            // Notices with action 0, and any notice shown before the base tutorial ends, get
            // button mode 0; all others get mode 1.
            if (NoticeList[m_iCurrentIndex].action == 0 || !HelpMgr.Instance().IsEndBaseTutorial())
            {
                noticeItemPanel.SetButton(0, this.gameObject);
            }
            else
            {
                noticeItemPanel.SetButton(1, this.gameObject);
            }
            noticeItemPanel.SetNoMoreTodayCheck(NoticeList[m_iCurrentIndex].bIsNoMoreToday);

            string startDate = FPTimeZone.GetDate(NoticeList[m_iCurrentIndex].stTime);
            string endDate = FPTimeZone.GetDate(NoticeList[m_iCurrentIndex].endTime);
            noticeItemPanel.labTerm.text = startDate + " ~ " + endDate;

            // The no-more-today option is hidden when notices were replayed on request.
            if (m_bIsRestartNotice)
            {
                noticeItemPanel.goNoMore.SetActive(false);
            }

			if(!noticeItemPanel.Tween_scale_panel.gameObject.activeSelf)
			{
                noticeItemPanel.Tween_scale_panel.gameObject.SetActive(true);
			}

            noticeItemPanel.Tween_scale_panel.ResetToBeginning();
            noticeItemPanel.Tween_scale_panel.PlayForward();
            noticeItemPanel.mNoticeTexture.ResizeCollider();

            bIsLoadingNotice = false;
			Support.StopIndicator ();

			m_bIsShowNotice = true;
        }
        else
        {
			// nextNotice starts the next download, and this coroutine then finishes by disposing
			// of its own request.
			nextNotice();
			Support.StopIndicator ();
        }

        www.Dispose();
        www = null;
    }

	/// <summary>
	/// Removes the current item and moves on to the next notice.
	/// </summary>
	public void OnClickClose()
	{
		removeNoticeItem ();
		nextNotice ();
	}

	/// <summary>
	/// Runs the current notice's action. Example: action 7 opens store tab 7 - 5 = 2. Codes 2 and
	/// up hide the panel without calling nextNotice, so the sequence stops there. Codes above 10
	/// only hide the panel.
	/// </summary>
	public void OnClickNotice()
	{
		int action = NoticeList [m_iCurrentIndex].action;
		switch (action) 
		{
            case 0: //닫기
                OnClickClose();
                break;
            case 1:     //공지
				Support.ShowNoticeLinkPage(NoticeList[m_iCurrentIndex].redirectURL);
	            break;
	        case 2:     //buck 충전하기
	            NoticePopupPanel.gameObject.SetActive(false);
				removeNoticeItem();
				RF2UI_Control.instance().ShowRechargeBucks();
				break;
			case 3:     //장비 상점 이동
				NoticePopupPanel.gameObject.SetActive(false);
				removeNoticeItem();
				RF2UI_Control.instance().ShowStore (4); // 4는 장비
				break;
			case 4:		//vip
				NoticePopupPanel.gameObject.SetActive(false);
				removeNoticeItem();
				RechargePurchase.Instance.OpenRecharge(15);
				break;
			case 5: case 6: case 7: case 8: //낚시점
				NoticePopupPanel.gameObject.SetActive(false);
				removeNoticeItem();
				RF2UI_Control.instance().ShowStore(action - 5);
				break;
			case 9://뽑기
				NoticePopupPanel.gameObject.SetActive(false);
				removeNoticeItem();
				GotchaUI.OpenGotchaUI(false);
				break;
			case 10://구글마켓 이동
				NoticePopupPanel.gameObject.SetActive(false);
				removeNoticeItem();
				Application.OpenURL("market://details?id=com.example.app");
				break;
			default:
				if (action >= 2)
				{
					NoticePopupPanel.gameObject.SetActive(false);
					removeNoticeItem();
				}
				break;
		}
	}

	/// <summary>
	/// Toggles no-more-today for the current notice. Checking stores today's date value under "NI"
	/// plus the index, and unchecking stores 0; the popup then moves on.
	/// </summary>
	public void OnClickNoMorreToday()
	{
        bool toDay = !NoticeList[m_iCurrentIndex].bIsNoMoreToday;
        NoticeList[m_iCurrentIndex].bIsNoMoreToday = toDay;
        noticeItemPanel.SetNoMoreTodayCheck(NoticeList[m_iCurrentIndex].bIsNoMoreToday);

        int nIndex = NoticeList[m_iCurrentIndex].nIndex;

        if (NoticeList[m_iCurrentIndex].bIsNoMoreToday)
        {
            int nowDateInt = RF2Facebook_Json.nowDateToInt();
            EncryptedPlayerPrefs.SetInt("NI" + nIndex, nowDateInt);
        }
        else
        {
            EncryptedPlayerPrefs.SetInt("NI" + nIndex, 0);
        }

        OnClickClose();
	}

    /// <summary>
    /// While the panel is up the back key is always consumed. During loading it does nothing;
    /// otherwise it closes the current notice.
    /// </summary>
    public bool CheckBackKey()
    {
        if (NoticePopupPanel.gameObject.activeSelf)
        {
            // 로딩중이 아닐때 키 입력
            if (!m_bIsShowNotice)
            {
                return true;
            }

            OnClickClose();
            return true;
        }

        return false;
    }
}
