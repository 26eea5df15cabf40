/*
 * Shows one day slot of the attendance window, or serves as the reward popup that copies such a
 * slot. Awake sets the day label and the count label once, from the days and count fields.
 * OnEnable runs every time the slot is shown and compares days with the current fw_day. Past days
 * are dimmed, the current day plays its tweens and clears SpecialDaily's aniDone, and later days
 * hide the tween object. A slot with days 0 skips both the label and this comparison.
 */
using UnityEngine;

public class SpecialDailyItem : MonoBehaviour 
{
    public int days;    
    public int count;

    public UILabel dayLabel;    
    public UISprite rewardIcon;
    public UILabel rewardCount;
    public UILabel rewardName;    

    public TweenAlpha alphaTweener;
    public TweenScale scaleTweener;
           
    void Awake()
    {
        if (0 != days)
        {
            dayLabel.text = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(1), days);
        }

        // A count of 0 hides the count label; a null rewardCount is tolerated either way.
        if (0 == count) 
        {
            if (null != rewardCount)
            {
                rewardCount.gameObject.SetActive(false);
            }
        }
        else
        {
            if (null != rewardCount)
            {
                rewardCount.gameObject.SetActive(true);
                rewardCount.text = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(0), count);
            }
        }
    }
    
    void OnEnable()
    {
        // Enable 될때마다 새로고침.
        if (0 != days)
        {
            int crntDay = RF2UI_Control.instance().facebook_json.result_Json_4012.fw_day;
            // With fw_day 3, days 1 and 2 are dimmed, day 3 animates, and day 4 and later hide the
            // tween object.
            if (days < crntDay)
            {
                SetAlreadyChecker();
            }
            else if (days == crntDay)
            {
                EnableChecker();
            }            
            else
            {
                if (null != alphaTweener)
                {
                    alphaTweener.gameObject.SetActive(false);
                }
            }
        }        
    }
            
    /// <summary>
    /// The count is copied as well, so a nonzero count appends the source's count text; the source
    /// must then have a rewardCount.
    /// </summary>
    public void SetSpecialDailyItem(SpecialDailyItem iteminfo)
    {
        dayLabel.text = iteminfo.dayLabel.text;
        rewardIcon.spriteName = iteminfo.rewardIcon.spriteName;
        rewardIcon.width = iteminfo.rewardIcon.width;
        rewardIcon.height = iteminfo.rewardIcon.height;
        count = iteminfo.count;

        if (0 == count)
	    {		 
            rewardName.text = iteminfo.rewardName.text;
	    }
	    else
	    {
            rewardName.text = iteminfo.rewardName.text + " " + iteminfo.rewardCount.text;
	    }
    }
    
    void EnableChecker()
    {
        alphaTweener.gameObject.SetActive(true);
        alphaTweener.PlayForward();
        scaleTweener.PlayForward();
        // Keeps the back key from closing the window while this animation runs.
        SpecialDaily.Instance.aniDone = false;
    }
    
    void SetAlreadyChecker()
    {
        rewardIcon.color = Color.black;
        dayLabel.alpha = 0.5f;
        rewardName.alpha = 0.5f;
        if (null != rewardCount)
        {
            rewardCount.alpha = 0.5f;
        }
        
        // Removes the finish callbacks, so a past day's tween object is shown without any finish
        // callback running.
        scaleTweener.onFinished.Clear();
        
        alphaTweener.gameObject.SetActive(true);
    }
}
