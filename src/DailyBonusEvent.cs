/*
 * Shows the daily attendance bonus panel from the cached result_Json_4012 reply. Each reward slot
 * gets its day and reward, days already taken are checked, and the current day is checked with an
 * animation and sound. These play once, until resetShowBonus clears the shown flag.
 * InitStartDailyBonusEvent wires the panel's button to RF2UI_Control, and ShowDailyBonus fills and
 * opens the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DailyBonusEvent : MonoBehaviour {
        
    public GameObject DailyBonus_Panel; 
    public UILabel lbDailyBonus; 
    public UILabel lowerMessage;
    public AttendItem[] attendItem = new AttendItem[25];
    public AudioSource getSound;
    public UIButtonMessage btnMessage;
    
	Result_4012 resultList;
    string monthText;
    bool bShowBonus = false;
    bool bPlaySound = false;
    
    readonly int TEXT_DAILY_BONUS = 12;
    readonly int TEXT_REWARD_SEND = 15;

    private void setDailyLabel(string objectName, string name)
    {
        DailyBonus_Panel.transform.FindChild(objectName).gameObject.GetComponent<UILabel>().text = name; 
    }

    private void showDailyPopUP(){

        string[] tmpText = RF2UI_Control.instance().m_UI_SystemFont.GetDailyText();

    	resultList = RF2UI_Control.instance().facebook_json.result_Json_4012;
     
	    int getDay = resultList.conCount;
        List<Result_4012.Result_4012_Data> rewardList = resultList.dailyReward;
        int cnt = rewardList.Count;
        
	    lbDailyBonus.text = tmpText[TEXT_DAILY_BONUS];
	    // The message uses the server's conCount, taken before the ret check below can raise
	    // getDay.
	    lowerMessage.text = tmpText[TEXT_REWARD_SEND].Replace("#", "" + getDay);  
	    // With ret 4, getDay becomes the reward count, so every slot is checked and the last one
	    // is treated as today.
	    if (resultList.ret == 4) 
	    {
	        getDay = cnt;
		}
		for (int i = 0; i < cnt; i++)
        {      
			int day = rewardList[i].rewardId;
	        int rewardkind = rewardList[i].rewardAmount;
	        
            if( attendItem[i] == null){
		       // Empty slots are looked up by child name: day1, day2 and so on.
		       attendItem[i] = transform.FindChild("day"+(i+1)).GetComponent<AttendItem>(); 
		    }
            attendItem[i].SetItem(i+1, day, rewardkind);
			// getDay is one-based: with getDay 3, slots 0 and 1 are checked, slot 2 is today, and
			// the rest stay unchecked. The animation and sound run only while bShowBonus is false,
			// and GlobalData stores the flag so reopening does not replay them.
			if ( i == getDay - 1)
	        {
	            if (!bShowBonus)
	            {
	                bPlaySound = true;
	                bShowBonus = true;
	                GlobalData.Instance().IsShowDailyBonusEvent = bShowBonus;
	                attendItem[i].CheckItem(true, true);
	            }
	            else
	            {
	                attendItem[i].CheckItem(true, false);
	            }
	        }
            else if (i < getDay - 1)
            {
                attendItem[i].CheckItem(true, false);
            }
            else
            {
                attendItem[i].CheckItem(false, false);
            }
	    }          
    }
        
    IEnumerator playSuccesAni()
    {
        yield return new WaitForSeconds(1.0f);
        //playAni
        DailyBonus_Panel.transform.FindChild("Sprite_complete").gameObject.SetActive(true);
    }    

    public void InitStartDailyBonusEvent()
    {
        bShowBonus = GlobalData.Instance().IsShowDailyBonusEvent;
        DailyBonus_Panel = this.gameObject;
        
        btnMessage.target = RF2UI_Control.instance().gameObject;
        btnMessage.functionName = "OnClickBTN";
    }

    public void resetShowBonus()
    {
        bShowBonus = false;
        GlobalData.Instance().IsShowDailyBonusEvent = bShowBonus;
        RF2UI_Control.instance().setShowDaily(false);
    }

    #region CallFromRF2UIControl

	public void ShowDailyBonus()
    {
        showDailyPopUP();

        DailyBonus_Panel.SetActive(true);
        
        if (bPlaySound)
        {
            getSound.volume = SettingData.Instance().soundVolume;
            getSound.Play();
        }
    }
    #endregion
}
