/*
 * Fills one map's album panel. InitItem selects the map's current quest, reads the catch count,
 * builds one grid entry per listed fish, fills the name and count labels, then calls
 * SetMissionInfo. SetMissionInfo turns the quest goal and catch count into one of three states
 * (cleared, ready to claim, or in progress) and sets the reward, done button and mission text to
 * match. OnClickDone sends the claim for the current quest index, and ClickClose destroys the
 * panel. The methods after InitItem depend on the quest it selected and the counts it stored.
 */
using UnityEngine;

public class MapFishInfo : MonoBehaviour
{ 
	public UILabel labMapName;
    public UILabel labFishCount;
    public UILabel labRareInfo;
    public GameObject GoRewards;
    public GameObject[] GoRewardIcons;
    public UILabel labRewardCount;
    public GameObject GoRewardCrown;
    public UISprite GoDoneButton;
    public GameObject GoClear;
    public GameObject doneTxtKr;
    public GameObject doneTxtElse;
    public UILabel labMission;
    

    private int m_iMapIndex;
    private bool m_bIsCompleted;
    private bool m_bIsReadyDone;
    private int m_iRewardKind;
    private int m_iRewardCount;
    private int m_iCatchCount;
    private int m_iTotalFishCount;

    public UIGrid mGrid;
    public UIScrollView mScrollView;
    
    public void InitItem(int mapIndex)
    {
        int[] fishList = null;
        m_iMapIndex = mapIndex;

        // SetCurrentQuest must run first, because GetCatchFishCount here and GetCurrentQuest in
        // SetMissionInfo both read the quest it selects.
        RF2UI_Control.instance().spotAlbumQuestt_Mgr.SetCurrentQuest(m_iMapIndex);
        m_iCatchCount = RF2UI_Control.instance().spotAlbumQuestt_Mgr.GetCatchFishCount();

        // Only indices 0 through 9 assign a list. These are the same hidden-map lists that
        // MapSetting.GetExmapFishID_grp returns.
        if (m_iMapIndex == 0)
            fishList = GlobalData.mapFishID_Ex_1_all;
        else if (m_iMapIndex == 1)
            fishList = GlobalData.mapFishID_Ex_2_all;
        else if (m_iMapIndex == 2)
            fishList = GlobalData.mapFishID_Ex_3_all;
        else if (m_iMapIndex == 3)
            fishList = GlobalData.mapFishID_Ex_4_all;
        else if (m_iMapIndex == 4)
            fishList = GlobalData.mapFishID_Ex_5_all;
        else if (m_iMapIndex == 5)
            fishList = GlobalData.mapFishID_Ex_6_all;
        else if (m_iMapIndex == 6)
            fishList = GlobalData.mapFishID_Ex_7_all;
        else if (m_iMapIndex == 7)
            fishList = GlobalData.mapFishID_Ex_8_all;
        else if (m_iMapIndex == 8)
            fishList = GlobalData.mapFishID_Ex_9_all;
        else if (m_iMapIndex == 9)
            fishList = GlobalData.mapFishID_Ex_10_all;

        m_iTotalFishCount = fishList.Length;
        // Walks back from the end and drops trailing ids of 700 or more from the count, stopping
        // at the first lower id. For example, [101, 205, 510, 701, 702] gives 3. The grid loop
        // below shows only the first m_iTotalFishCount entries, so the dropped ids are never
        // displayed.
        for (int i = fishList.Length - 1; i >= 0; i--)
        {
            if (fishList[i] >= 700)
                m_iTotalFishCount--;
            else
                break;
        }

        for (int i = 0; i < m_iTotalFishCount; ++i)
        {                   
            GameObject item = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/Map_Fish/", "MapFish_Item");
            item.transform.parent = mGrid.transform;
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            // Each item gets the id and whether it has been caught; the caught flag picks the
            // model's material in MapFishItem.loadFish.
            item.GetComponent<MapFishItem>().SetInfo(fishList[i], RF2UI_Control.instance().spotAlbumQuestt_Mgr.isCatchFish(fishList[i]));
        }
        // Reposition lays out the newly parented items, and the scroll view is then reset to its
        // starting position over the new content.
        mGrid.Reposition();
        mScrollView.ResetPosition();
        
        labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(m_iMapIndex);
        // Shows catches over listable fish, e.g. "4 / 30".
        labFishCount.text = m_iCatchCount.ToString() + " / " + m_iTotalFishCount.ToString();
        labRareInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("RareFishInfo");

        SetMissionInfo();
    }

    public void SetMissionInfo()
    {
        SpotAlbumQuestData currentQuest = RF2UI_Control.instance().spotAlbumQuestt_Mgr.GetCurrentQuest();
        int totalQuestCount = currentQuest.qGoal;
        m_iRewardKind = currentQuest.rewardID;
        m_iRewardCount = currentQuest.rewardValue;
        m_bIsCompleted = false;
        m_bIsReadyDone = false;

        // A goal of 0 marks the quest as cleared. Otherwise, reaching the goal only makes the
        // reward claimable. The cleared state shows no reward and no button.
        if (totalQuestCount == 0)
        {
            m_bIsCompleted = true;
        }
        else if (m_iCatchCount >= totalQuestCount)
        {
            m_bIsCompleted = false;
            m_bIsReadyDone = true;
        }

        string StrMissionTxt = string.Empty;

        if (!m_bIsCompleted)
        {
            GoRewards.SetActive(true);
            GoDoneButton.gameObject.SetActive(true);
            GoRewardCrown.SetActive(false);
            GoClear.SetActive(false);
            // In the ready state the button is white and clickable. Otherwise it is greyed and its
            // collider is off, so it ignores taps. UIButtonColor's defaultColor is set as well, so
            // its hover and press tints return to the same colour.
            if (m_bIsReadyDone)
            {
                GoDoneButton.GetComponent<UIButtonColor>().defaultColor = Color.white;
                GoDoneButton.GetComponent<Collider>().enabled = true;
                GoDoneButton.color = Color.white;
            }
            else
            {
                GoDoneButton.GetComponent<UIButtonColor>().defaultColor = Color.gray;
                GoDoneButton.GetComponent<Collider>().enabled = false;
                GoDoneButton.color = Color.gray;
            }
            // Only the icon at index rewardID is shown; a rewardID outside the array hides all of
            // them.
            for (int i = 0; i < GoRewardIcons.Length; i++)
            {
                if (i == m_iRewardKind)
                    GoRewardIcons[i].SetActive(true);
                else
                    GoRewardIcons[i].SetActive(false);
            }
            labRewardCount.text = m_iRewardCount.ToString();


            // A goal below the full fish count uses template 0 with "#" replaced by the goal. For
            // example, a goal of 10 out of 30 with 4 caught gives the template text followed by "
            // (4 / 10)". A goal that covers every fish uses template 1 with no substitution.
            if (totalQuestCount < m_iTotalFishCount)
            {
                StrMissionTxt = RF2UI_Control.instance().m_UI_SystemFont.GetLang_SpotAlbumQuest(0) + " (" + m_iCatchCount.ToString() + " / " + totalQuestCount.ToString() + ")";
				StrMissionTxt = StrMissionTxt.Replace("#", totalQuestCount.ToString());
            }
            else
            {
				StrMissionTxt = RF2UI_Control.instance().m_UI_SystemFont.GetLang_SpotAlbumQuest(1) + " (" + m_iCatchCount.ToString() + " / " + totalQuestCount.ToString() + ")";
            }
        }
        else
        {
            GoRewards.SetActive(false);
            GoDoneButton.gameObject.SetActive(false);
            GoRewardCrown.SetActive(true);
            GoClear.SetActive(true);

            // Language 0 shows doneTxtKr, and any other value shows doneTxtElse.
            bool bIsKrLang = (GlobalData.AppLanguage == 0) ? true : false;

            doneTxtKr.SetActive(bIsKrLang);
            doneTxtElse.SetActive(!bIsKrLang);

			StrMissionTxt = RF2UI_Control.instance().m_UI_SystemFont.GetLang_SpotAlbumQuest(2);
			// The cleared text puts the map name in place of "#".
			StrMissionTxt = StrMissionTxt.Replace("#", RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(m_iMapIndex));
        }
        labMission.text = StrMissionTxt;
    }

    public void OnClickDone()
    {
        // Disabling the collider first blocks repeated taps while the claim is sent. It is turned
        // back on only when SetMissionInfo finds the quest ready again.
        GoDoneButton.GetComponent<Collider>().enabled = false;
        RF2UI_Control.instance().facebook_json.SendSpotAlbumDone(RF2UI_Control.instance().spotAlbumQuestt_Mgr.GetCurrentQuestIndex());
    }

    public void ClickClose()
    {
        // Destroys the whole panel object, not only this component.
        Destroy(this.gameObject);
    }
}
