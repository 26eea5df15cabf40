/*
 * Runs the map-selection panel: a lazily found singleton that lays out map entries, tracks which
 * map the scroll view has centered, shows the main-quest summary and starts fishing on the chosen
 * map and mode. SetSelectMapPage builds every entry, applies best users by spot and centers the
 * chosen map at the end of the frame; ChangedScrollBarValue turns scroll position back into a map
 * index. Go actions store the stage on the select-map control, clear the tournament flag and call
 * OnClickGoFishing with the area mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SelectMapPanel : MonoBehaviour 
{
    private static SelectMapPanel inst = null;

    /// <summary>
    /// Caches the first SelectMapPanel found in the scene; the result stays null while none exists,
    /// and the search repeats on later calls.
    /// </summary>
    public static SelectMapPanel Instance()
    {
        if (inst == null)
            inst = FindObjectOfType(typeof(SelectMapPanel)) as SelectMapPanel;
        return inst;
    }
    
    public SelectMapSetting_New[] map;
    public ParticleSystem MapChange_Particle;
	
	private Vector2 startPos;
	private float minSwipeDistX = 200f;
	private Vector2 dragAmount = new Vector2(0f, 0f);

    //해외판 퀘스트 요약부분 라벨들
    public UILabel labMainQuestTxt;
    public UILabel labQuestInfo;
    public GameObject btnQuestGo;
    public GameObject btnQuestOk;
    public UILabel labAllClearQuest;
    public GameObject goGoButtonDay;
    public GameObject FocusInfo;
    public GameObject FocusMainQuest;
    public GameObject FocusSubQuest;
    public GameObject FocusMoreQuest;

    //잠금 라벨들 (NormalLock, ExpertLock이 있었는데 통합됨)
    public GameObject goOpenDay;
    public GameObject goOpenNight;
    public GameObject goLockDay;
    public GameObject goLockNight;

    public UILabel labPriceDay;
    public UILabel labPriceNight;

    public UILabel labOpenLvDay;
    public UILabel labOpenLvNight;

    //Best User 관련
    public GameObject bestUserGrp;
    public UITexture bestUserPicture;
    public UILabel bestUserLV;
    public UILabel bestUserNickName;

    public Texture defaultTexture;
    private string m_strMapBestUserNick;

	
	//원격지 사용자 목록(All-sever-user-best)
	public List<BestUserData> bestUserList;

	#region scroll view
    public UIGrid mGrid;
    public UIScrollView scrollView;
    public SelectMapItem[] MapItem;

    public GameObject goPageFocus;

    /// <summary>
    /// Index of the centered map; ChangedScrollBarValue compares against it to act only when the
    /// centered map changes.
    /// </summary>
    private int m_iCurrnetMapIndex = 0;

    /// <summary>
    /// 0 until Google sign-in is pressed, then 1.
    /// </summary>
    private int gpgsProgress = 0;
	#endregion

	#region Set Position
	void Awake()
	{
        if (GlobalData.Instance().isFirstSelectMap)
        {
            GlobalData.Instance().isFirstSelectMap = false;
        }
	}

	void Start() 
	{
        // Quest text is filled first; best users come from the 4020 result, with an empty list
        // when that list is null so later loops see no entries.
        SetQuestInfoMapSelect();


        RF2Facebook_Json fjson = RF2UI_Control.instance().facebook_json;
        if (fjson.result_Json_4020.data.best_user_list == null)
        {
            Instance().bestUserList = new List<BestUserData>();
        }
        else
        {
            Instance().bestUserList = fjson.result_Json_4020.data.best_user_list;
        }
	}

    public void SetParent()
    {
        // Moves the panel under the PlayerInfoRoot group at local position (1,1,1), no rotation,
        // and PlayerInfoPoint's scale.
        this.transform.parent = RF2UI_Control.instance().Root_grp[(int)RF2UI_Control.eRoot_grp.PlayerInfoRoot].transform;
        this.transform.localPosition = Vector3.one;
        this.transform.localRotation = Quaternion.identity;
        this.transform.localScale = RF2UI_Control.instance().PlayerInfoPoint.transform.localScale;
    }
	#endregion
	
	#region Set Map
    public void SetSelectMapPage(int index, bool isEffect)
    {
        // An index at or past MAX_STAGE wraps to 0, so 10 becomes 0 with ten stages. SetMapInfo on
        // every entry hides best users and disables all buttons, so best users and the selection
        // must be applied after it.
        if (index >= RF2UI_Control.instance().selectMapControl.MAX_STAGE)
            index = 0;
        
        m_iCurrnetMapIndex = index;
        SetMapPage(m_iCurrnetMapIndex);

        for (int i = 0; i < MapItem.Length; ++i)
            MapItem[i].SetMapInfo(i);       // 낚시맵의 기본 정보들을 설정함

        // 베스트 유저 정보
        if (bestUserList != null)
        {
            int iSize = bestUserList.Count;
            for (int i = 0; i < iSize; ++i)
                MapItem[bestUserList[i].spot].SetBestUserInfo(bestUserList[i]);
        }


        MapItem[index].SetSelectMap(true);

        // Centering waits for the end of the frame through the coroutine.
        StartCoroutine(ChangeCenterMap(index));
    }

    IEnumerator ChangeCenterMap(int index)
    {
        yield return new WaitForEndOfFrame();
        mGrid.GetComponent<UICenterOnChild>().CenterOn(MapItem[index].transform);
    }


    private void SetMapOpen(int index)
    {
    }


    /// <summary>
    /// Counts the map's fish IDs, leaving out the trailing run of IDs of 700 or more; {101, 205,
    /// 701, 702} gives 2, and {701, 101, 702} also gives 2 because the scan stops at 101.
    /// </summary>
    private int GetTotalSpotFishCount(int mapID)
    {
        int[] arrFishIDs = null;
        int iRet = 0;

        switch (mapID)
        {
            case 0: arrFishIDs = GlobalData.mapFishID_Ex_1_all; break;

            case 1: arrFishIDs = GlobalData.mapFishID_Ex_2_all; break;

            case 2: arrFishIDs = GlobalData.mapFishID_Ex_3_all; break;

            case 3: arrFishIDs = GlobalData.mapFishID_Ex_4_all; break;

            case 4: arrFishIDs = GlobalData.mapFishID_Ex_5_all; break;

            case 5: arrFishIDs = GlobalData.mapFishID_Ex_6_all; break;

            case 6: arrFishIDs = GlobalData.mapFishID_Ex_7_all; break;

            case 7: arrFishIDs = GlobalData.mapFishID_Ex_8_all; break;

            case 8: arrFishIDs = GlobalData.mapFishID_Ex_9_all; break;

            case 9: arrFishIDs = GlobalData.mapFishID_Ex_10_all; break;
        }

        iRet = arrFishIDs.Length;
        for (int i = arrFishIDs.Length - 1; i >= 0; --i)
        {
            if (arrFishIDs[i] >= 700)
                iRet--;
            else
                break;
        }

        return iRet;
    }

    public void SetEndSpotQuest(int mapNum, bool isEnd)
    {
        int iCatchCount = RF2UI_Control.instance().spotAlbumQuestt_Mgr.GetCatchFishCount(mapNum);
        int iTotalCount = GetTotalSpotFishCount(mapNum);
        // The percent is truncated: 7 caught of 12 gives 58.33, stored as 58.
        int iCatchPercent = (int)(iCatchCount * 100.0f / iTotalCount);

        MapItem[mapNum].SetSpotInfo(isEnd, iCatchPercent);
    }


    public void OnClickGoNormal()
    {
        // The tournament flag is cleared before OnClickGoFishing in each go action here.
        RF2UI_Control.instance().m_bIsTournament = false;

        RF2UI_Control.instance().OnClickGoFishing((int)Player.eAreaMode.Normal);
    }

    public void OnClickGoExpert()
    {
        RF2UI_Control.instance().m_bIsTournament = false;

        RF2UI_Control.instance().OnClickGoFishing((int)Player.eAreaMode.Expert);
    }

    public void OnClickNextPage()
    {
        // True comes from the next-page button, false from the previous-page button.
        RF2UI_Control.instance().ChangeSelectMapPage(true);
    }

    public void OnClickPrePage()
    {
        RF2UI_Control.instance().ChangeSelectMapPage(false);
    }


    public void OnClickGameCenter(GameObject go)
    {
        // Dispatches on the clicked object's name; unknown names do nothing.
        switch (go.name)
        {
            case "22_achievement_btn":
                Support.ShowAchievment();
                break;

            case "22_leaderboard_btn":
                Support.ShowLeaderBoard(0);
                break;
        }
    }

    private void LoadingGPGS(int progress)
    {
        gpgsProgress = progress;
    }

    public void OnClickBTN_Google(GameObject go)
    {
        switch (go.name)
        {
            case "Google_SignInBTN":
                // Sign-in only moves gpgsProgress from 0 to 1; later presses do nothing.
                if (gpgsProgress == 0)
                {
                    LoadingGPGS(1);
                }
                break;

            case "Google_GameCenter_btn":
                // isLoadGooglePopup keeps the popup from opening twice; it is not reset here.
                if(RF2UI_Control.instance().isLoadGooglePopup == false)
                {
                    RF2UI_Control.instance().popup_control.ShowGooglePlayPopUp();
                    RF2UI_Control.instance().isLoadGooglePopup = true;
                }
                break;
        }
    }


    #endregion


    #region Quest

    public void OnclickQuestGo()
    {
		// Catch_Num quests ignore the quest map and use the last open map, going Normal on a day
		// map and Expert otherwise; gacha quests open the store; other quests with a map of 0 or
		// more go through goQuestMap, which gets the index first, and a negative map does nothing.
		int questMap = RF2UI_Control.instance().rankQuest_Mamanger.GetCurrentMainQuestMap();
        int detailQuest = RF2UI_Control.instance().rankQuest_Mamanger.GetCurrentMainQuestType();

        if (detailQuest == (int)RF2UI_Control.MainQuest_DetailQuest.Catch_Num)
        {
            questMap = RF2UI_Control.instance().lastOpenMap();

            RF2UI_Control.instance().m_bIsTournament = false;
            if (GlobalData.Instance().IsDayMode(questMap))
            {
                // setState gets the ID from GetMapIDNoneMode and whether the map is in day mode.
                RF2UI_Control.instance().selectMapControl.setState(GlobalData.Instance().GetMapIDNoneMode(questMap), true);
                RF2UI_Control.instance().OnClickGoFishing((int)Player.eAreaMode.Normal);
            }
            else
            {
                RF2UI_Control.instance().selectMapControl.setState(GlobalData.Instance().GetMapIDNoneMode(questMap), false);
                RF2UI_Control.instance().OnClickGoFishing((int)Player.eAreaMode.Expert);
            }
            
        }
        else if (detailQuest == (int)RF2UI_Control.MainQuest_DetailQuest.Open_Gacha || detailQuest == (int)RF2UI_Control.MainQuest_DetailQuest.Open_Gacha2)
        {
            RF2UI_Control.instance().ShowStoreQuest();
        }
        else if (questMap >= 0)
        {
            RF2UI_Control.instance().popup_control.m_iGoQuestMapIndex = questMap;
            RF2UI_Control.instance().popup_control.goQuestMap();
        }
    }

    public void OnclickQuestOk()
    {
        // The reward is read before RankQuestChange_Next moves the quest on.
        RF2UI_Control.instance().popup_control.SetRewardPopupIcon(RF2UI_Control.instance().rankQuest_Mamanger.GetRewardID());
        RF2UI_Control.instance().popup_control.SetRewardPopup_Value(RF2UI_Control.instance().rankQuest_Mamanger.GetRewardValue());
        RF2UI_Control.instance().rankQuest_Mamanger.RankQuestChange_Next();
    }

    public void OnclickQuestMore()
    {
        // Does nothing while RechargePurchase is active.
        if (RechargePurchase.Instance.IsActive)
            return;

        RF2UI_Control.instance().popup_control.ShowQuest_030_Window((int)RF2UI_Control.Eunm_QuestState.getQuest_state, 0, 0);
    }
    
    //맵 번호별 물고기 정보
    public void OnclickMapInfo()
    {
        RF2UI_Control.instance().blockPanel.SetActive(true);
        // Requests catch data for the stage held by the select-map control, behind the block
        // panel.
        RF2UI_Control.instance().facebook_json.ReqSpotAlbumCatchFish(RF2UI_Control.instance().selectMapControl.MapIndex);
    }


    /// <summary>
    /// Shows one of three states: all quests cleared shows only the clear label; a completed quest
    /// shows the OK button with red text; otherwise the Go button with white text, whose scale
    /// tween runs only once the select-map help is complete.
    /// </summary>
    public void SetQuestInfoMapSelect()
    {
        RF2UI_Control.instance().rankQuest_Mamanger.CheckRankQuest(false);

        labMainQuestTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetQuest(1);
        labQuestInfo.text = RF2UI_Control.instance().rankQuest_Mamanger.GetQuestObjective();

        if (RF2UI_Control.instance().rankQuest_Mamanger.GetCompleteEND())
        {
            labAllClearQuest.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("QuestAllClear");
            labAllClearQuest.gameObject.SetActive(true);
            btnQuestGo.SetActive(false);
            btnQuestOk.SetActive(false);
            labQuestInfo.gameObject.SetActive(false);
        }
        else
        {
            labAllClearQuest.gameObject.SetActive(false);
            labQuestInfo.gameObject.SetActive(true);


            if (RF2UI_Control.instance().rankQuest_Mamanger.IsComplete())
            {
                btnQuestGo.SetActive(false);
                btnQuestOk.SetActive(true);
                labQuestInfo.color = Color.red;
            }
            else
            {
                btnQuestGo.SetActive(true);
                btnQuestOk.SetActive(false);
                labQuestInfo.color = Color.white;
                if (!HelpMgr.Instance().isCompleteHelp[(int)HelpMgr.Help.selectMap])
                {
                    btnQuestGo.GetComponent<TweenScale>().enabled = false;
                }
                else
                {
                    btnQuestGo.GetComponent<TweenScale>().enabled = true;
                }
            }
        }
    }


    public void ShowFocusInfo(bool isShow)
    {
        FocusInfo.SetActive(isShow);
    }


    //해외판에서는 베스트 유저 리벤지 불가
    public void OnclicBestUserInfo()
    {
        RF2UI_Control.instance().popup_control.ShowFriendEquip(m_strMapBestUserNick);
    }
    #endregion


    #region 페이지 조정

    public void ChangedScrollBarValue()
    {    
        // 맵 포지션 값으로 페이지를 바꾸어 준다
        int iMapIndex = 0;
        // Map i is centered at y = 470 * i + 34 and matches within 200, so y = 520 picks map 1
        // (304 to 704). Windows are 400 wide on a 470 step, so a y in a gap, such as 250, matches
        // none and leaves the selection unchanged.
        Vector3 vBoardLocalPos = scrollView.transform.localPosition;
        float offset = (int)((vBoardLocalPos.y - 34f) / 470f);
        int iMapListLength = MapItem.Length;

        int i = 0;
        for (; i < iMapListLength; ++i)
        {
            float fMapCenterY = 470 * i + 34;

            if (vBoardLocalPos.y >= (fMapCenterY - 200f) &&
                vBoardLocalPos.y <= (fMapCenterY + 200f))
            {
                iMapIndex = i;
                break;
            }
        }

        if (i >= iMapListLength)
            return;

        // Only a changed index updates the selected entry's buttons and the page marker.
        if (m_iCurrnetMapIndex != iMapIndex)
        {
            m_iCurrnetMapIndex = iMapIndex;

            for (i = 0; i < iMapListLength; ++i)
                MapItem[i].SetSelectMap((i == iMapIndex));

            SetMapPage(m_iCurrnetMapIndex);
        }
    }


    private void SetMapPage(int index)
    {
        // Out-of-range indexes leave the marker in place; otherwise y = 118 - 20 * index, so index
        // 0 sits at 118 and index 9 at -62.
        if (index < 0 || index >= RF2UI_Control.instance().selectMapControl.MAX_STAGE)
            return;
    
        Vector3 vLocalPos = goPageFocus.transform.localPosition;
        vLocalPos.y = 118 - (20 * index);
        goPageFocus.transform.localPosition = vLocalPos;
    }



    public void GoDay(int index)
    {
        SetMapPage(index);

        // The DayMode enum value is passed as the mode number; GoNight passes NightMode and uses
        // the Expert area.
        RF2UI_Control.instance().selectMapControl.SetStage(index, (int)RF2UI_Control.eSelectMapMode.DayMode);
        RF2UI_Control.instance().m_bIsTournament = false;
        RF2UI_Control.instance().OnClickGoFishing((int)Player.eAreaMode.Normal);
    }

    public void GoNight(int index)
    {
        SetMapPage(index);

        RF2UI_Control.instance().selectMapControl.SetStage(index, (int)RF2UI_Control.eSelectMapMode.NightMode);
        RF2UI_Control.instance().m_bIsTournament = false;
        RF2UI_Control.instance().OnClickGoFishing((int)Player.eAreaMode.Expert);
    }
    #endregion
}
