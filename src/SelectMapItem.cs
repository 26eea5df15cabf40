/*
 * Drives one map entry in the scrolling map list. SetMapInfo sets the name, shows the day and
 * night sides as open or locked, hides the best-user group and disables the buttons;
 * SelectMapPanel then fills best-user data and enables the centered entry with SetSelectMap(true).
 * Go clicks are routed back to SelectMapPanel by button name.
 */
using UnityEngine;


public class SelectMapItem : MonoBehaviour
{
    public GameObject goButtonDay;
	public GameObject goButtonNight;

	public GameObject goOpenDay;
	public GameObject goOpenNight;
	public GameObject goLockDay;
	public GameObject goLockNight;
	
	public UILabel labPriceDay;
	public UILabel labPriceNight;
	
	public UILabel labOpenLvDay;
	public UILabel labOpenLvNight;
	
	public GameObject bestUserGrp;
    public UITexture bestUserPicture;
    public UILabel bestUserLV;
    public UILabel bestUserNickName;
	
	public Texture defaultTexture;

    public SelectMapSetting_New mapSetting;
    
    public GameObject[] buttonEff;
    
    public GameObject mapInfoBtn;

    private string m_strMapBestUserNick;

    private int m_iIndex;

    public void SetMapInfo(int index)
    {
        mapSetting.SetMapName(index);
        // m_iIndex must be stored before SetMapOpen, which reads it for every lookup.
        m_iIndex = index;

        SetMapOpen();
        bestUserGrp.SetActive(false);
        SetSelectMap(false);
    }

    private void SetMapOpen()
    {
		// The store pack number is 1000800 plus the map index, and 100 more for night; index 3
		// gives 1000803 and 1000903.
		int dayPackNum = 1000800 + m_iIndex;
        int price = 0;
        Player player = Player.Instance();

		// A side is locked only when the player's rank is below the requirement and its open-state
		// entry is 0; either condition failing shows it open.
		if(player.Rank < RF2UI_Control.instance().aRequireRank[m_iIndex] 
		   && player.MapOpenState_Normal[m_iIndex] == 0)
        {
            goOpenDay.SetActive(false);
            goLockDay.SetActive(true);

            string strOpenLv = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Unlock_lv");
            // The # in the unlock text becomes the required rank plus one, so a requirement of 4
            // shows 5.
            strOpenLv = strOpenLv.Replace("#", (RF2UI_Control.instance().aRequireRank[m_iIndex]+1).ToString());
            labOpenLvDay.text = strOpenLv;

            // The label shows element 1 of the price array returned for the pack.
            price =  RF2UI_Control.instance().facebook_json.result_Json_4008.GetStoreInfo_Sales_Price(dayPackNum)[1];
            labPriceDay.text = price.ToString();
        } 
        else 
        {
            goOpenDay.SetActive(true);
            goLockDay.SetActive(false);
        }

		if(player.Rank < RF2UI_Control.instance().aRequireRankEx[m_iIndex] 
		   && player.MapOpenState_Ex[m_iIndex] == 0)
        {
            goOpenNight.SetActive(false);
            goLockNight.SetActive(true);

            string strOpenLv = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Unlock_lv");
            strOpenLv = strOpenLv.Replace("#", (RF2UI_Control.instance().aRequireRankEx[m_iIndex] + 1).ToString());
            labOpenLvNight.text = strOpenLv;

            dayPackNum += 100;
            price = RF2UI_Control.instance().facebook_json.result_Json_4008.GetStoreInfo_Sales_Price(dayPackNum)[1];
            labPriceNight.text = price.ToString();
        } 
        else 
        {
            goOpenNight.SetActive(true);
            goLockNight.SetActive(false);
        }
    }
	
	public void SetBestUserInfo(BestUserData bestUser)
	{
		if (bestUser == null)
        {
            bestUserGrp.SetActive(false);
            return;
		}

        m_strMapBestUserNick = bestUser.nickName;

        // The default texture is set first; SetUserProfile then receives the picture object
        // together with the social ID and type.
        bestUserPicture.mainTexture = defaultTexture;
        bestUserNickName.text = m_strMapBestUserNick;
	    
        bestUserLV.text = "LV " + bestUser.userLv.ToString();

        GlobalData.Instance().SetUserProfile(bestUser.socialID, bestUser.socialType, bestUserPicture.gameObject);

        bestUserGrp.SetActive(true);
    }

    /// <summary>
    /// Colliders and button effects follow isSelected, so only the selected entry takes clicks and
    /// shows effects.
    /// </summary>
    public void SetSelectMap(bool isSelected)
    {
		goButtonDay.GetComponent<Collider>().enabled = isSelected;
        goButtonNight.GetComponent<Collider>().enabled = isSelected;
        mapInfoBtn.GetComponent<Collider>().enabled = isSelected;

        for (int i = 0; i < buttonEff.Length; ++i)
            buttonEff[i].SetActive(isSelected);
    }

    public void OnClickGo(GameObject go)
    {
        // Only the two named buttons act; any other name is ignored.
        switch (go.name)
        {
            case "5_Go_btn_day":
                SelectMapPanel.Instance().GoDay(m_iIndex);
                break;

            case "7_Go_btn_night":
                SelectMapPanel.Instance().GoNight(m_iIndex);
                break;
        }
    }


    public void SetSpotInfo(bool isEndSpotQuest, int catchFishPercent)
    {
        if (isEndSpotQuest)
        {
            mapSetting.Dot_SpotAlbum.SetActive(true);
        }
        else
        {
            mapSetting.Dot_SpotAlbum.SetActive(false);
        }

        mapSetting.labCatchFishPercent.text = catchFishPercent + "%";
    }

    public void OnclickMapFishInfo()
    {
        // The block panel is shown before the catch-fish request for this map index is sent.
        RF2UI_Control.instance().blockPanel.SetActive(true);
        RF2UI_Control.instance().facebook_json.ReqSpotAlbumCatchFish(m_iIndex);
    }


    public void OnclicBestUserInfo()
    {
        RF2UI_Control.instance().popup_control.ShowFriendEquip(m_strMapBestUserNick);
    }
}
