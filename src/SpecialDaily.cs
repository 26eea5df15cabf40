/*
 * Shows a single-instance attendance popup with one SpecialDailyItem per day and a reward popup
 * for the current day. Awake registers the static instance, fills the localized texts and names
 * items 0 to 6 by their index. The current day, fw_day from result_Json_4012, chooses which item
 * OpenRewardPopup copies into rewardPopup. aniDone links this class to its items: the current
 * day's item clears it when its animation starts, and OpenRewardPopup sets it, so the back key is
 * held back until then.
 */
using UnityEngine;

public class SpecialDaily : MonoBehaviour 
{
    public SpecialDailyItem[] items;
    public SpecialDailyItem rewardPopup;

    public UILabel popupTitle;
    public UILabel rewardPopupTitle;
    public UILabel info;
    public UILabel checkYourMailbox;
    public UILabel[] confirmBtnLabels;    

    [HideInInspector]
    public bool aniDone;

    static SpecialDaily instance;    
    public static SpecialDaily Instance { get { return instance; } }
    
    void Awake()
    {
        // The last Awake wins, and OnDestroy resets the field to null;
        // SpecialDailyItem.EnableChecker reads it, so it must be set before any item is enabled.
        instance = this;
        aniDone = false;

        info.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(2);
        popupTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(3);
        rewardPopupTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(4);
        
        checkYourMailbox.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(5);
        for (int i = 0; i < confirmBtnLabels.Length; i++)
        {
            confirmBtnLabels[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(6);
        }

        string item_name = string.Empty;
        // item_name is not reset on each pass, so an item past index 6 keeps the name given to
        // index 6; index 1 fills "3" into its format string.
        for (int i = 0; i < items.Length; i++)
        {
            if (0 == i)
            {
                item_name = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(15);
            }
            else if (1 == i)
            {
                item_name = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(419), "3");
            }
            else if (2 == i)
            {
                item_name = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(14);
            }
            else if (3 == i)
            {
                item_name = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(13);
            }
            else if (4 == i)
            {
                item_name = RF2UI_Control.instance().m_UI_SystemFont.GetRodName(109);
            }
            else if (5 == i)
            {
                item_name = RF2UI_Control.instance().m_UI_SystemFont.GetLineName(209);
            }
            else if (6 == i)
            {
                item_name = RF2UI_Control.instance().m_UI_SystemFont.GetLureName(343);
            }
            items[i].rewardName.text = item_name;
        }
    }

    void OnDestroy()
    {
        instance = null;
    }
    
    public void OpenRewardPopup()
    {
        // fw_day counts from 1, so day 1 shows items[0]; a value of 0 or above items.Length
        // throws.
        rewardPopup.SetSpecialDailyItem(items[RF2UI_Control.instance().facebook_json.result_Json_4012.fw_day - 1]);
        rewardPopup.gameObject.SetActive(true);
        // Once the reward popup has opened, the back key can close the whole window.
        aniDone = true;
    }
    
    public void CloseRewardPopup()
    {
        rewardPopup.gameObject.SetActive(false);
    }
        
    /// <summary>
    /// Always reports the key as handled: it first closes an open reward popup, then ignores the
    /// key while aniDone is false, and otherwise destroys the window.
    /// </summary>
    public bool OnBackKey()
    {
        if (NGUITools.GetActive(rewardPopup.gameObject))
        {
            CloseRewardPopup();
            return true;
        }
        
        if (!aniDone) { return true;  }

        NGUITools.Destroy(gameObject);
        return true;
    }
    
    /// <summary>
    /// Chooses the action by the clicked object's name; any other name does nothing.
    /// </summary>
    void OnBtn(GameObject btn)
    {
        switch (btn.name)
        {
            // 리워드팝업 닫기.
            case "PopupXBtn":
                CloseRewardPopup();
                break;
                // 출석(확인체크)완료. Special Daily 닫기.
            case "ConfirmBtn":
                NGUITools.Destroy(gameObject);
                break;
        }
    }
}
