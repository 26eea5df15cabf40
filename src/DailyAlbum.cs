/*
 * Drives the daily fish-catch quest panel. CheckDailyAlbum asks the server for the current three
 * target fish, and OnCheckReturn stores them. When no quest exists, MakeDailyAlbumQuest rolls a
 * new set and OnMakeDailyReturn handles the reply. dailyAlbumQuest is the state every method reads
 * and writes: SetMissionInfo derives totals and button states from it, and checkResetTime counts
 * down to its resetTime while m_bIsCheckTime is set. isCheckDailyAlbum separates the first silent
 * load from later requests that update the visible panel.
 */
using System;
using System.Collections;
using UnityEngine;
using JsonFx.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using Analytics;

public class DailyAlbum : MonoBehaviour
{
	public UILabel labTitle;
	public UILabel labInfo;
	public UILabel labTimer;
	public UILabel labMissionTxt;
	public UILabel labMissionCount;
	public UILabel labCompletCount;

	public UILabel labFreeRenew;
	public UILabel labBucksRenew;
	public UILabel labPrice;
	public UILabel labRewardCount;

	public UISlider TimeSlider;

	public UISprite sprMissionIcon;

	public GameObject btnFreeRenew;
	public GameObject btnBucksRenew;
	public GameObject btnComplete;

	public GameObject AllClear;

	public GameObject doneTxtKr, doneTxtElse;

	public GameObject[] goRewardIcon;

	public int dailyAlbumCheckID;

	public GameObject backGround;
	public GameObject DailyAlbumPanel;

	public GameObject RedDot_lobby, RedDot_battle;
	
	/// <summary>
	/// Cached singleton: the first access searches the scene with FindObjectOfType and keeps the
	/// result. While no DailyAlbum exists it returns null and searches again on each access.
	/// </summary>
	private static DailyAlbum sInstance = null;
	public static DailyAlbum Instance
	{
		get
		{
			if ( sInstance == null)
			{
				sInstance = FindObjectOfType( typeof(DailyAlbum) ) as DailyAlbum;
			}
			
			return sInstance;
		}
	}

	public UIScrollView mScrollView;
	public UIGrid mGrid;
	public DailyAlbumData dailyAlbumQuest;
    /// <summary>
    /// False until the first successful reply. Until then replies only fill dailyAlbumQuest and
    /// show no reward or panel, errors go through PopupManager, and CheckDailyAlbum leaves the
    /// background hidden.
    /// </summary>
    public bool isCheckDailyAlbum = false;
    /// <summary>
    /// Enables the per-frame countdown in Update. It is set when the panel is shown or refreshed,
    /// and cleared on close or once the reset time passes.
    /// </summary>
    public bool m_bIsCheckTime = false;
	int m_iRewardCoinValue = 0;
	int rValueToken = 0;

	void Update() {
		if(m_bIsCheckTime) {
			checkResetTime();
		}
	}

    public void ChangeLang()
    {
		labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum( 0 );
		labInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum( 1 );
		labMissionTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum( 4 );

		labFreeRenew.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum( 2 );
		labBucksRenew.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyAlbum( 3 );
    }

    /// <summary>
    /// ShowPanel adds a fresh row per fish under mGrid each time it runs, so the grid is cleared
    /// here before the next open.
    /// </summary>
    public void ClosePanel()
	{	
		DailyAlbumPanel.SetActive(false);
        backGround.SetActive(false);
		GotchaResultUI.ClearChild(mGrid.transform);
        m_bIsCheckTime = false;
	}	
	
	/// <summary>
	/// Routes clicks by the clicked object's name, so renaming a button in the scene disconnects
	/// it. The renew and complete buttons lose their collider on click, which blocks a second
	/// request while one is pending.
	/// </summary>
	public void OnClickButton(GameObject go)
	{
		switch(go.name)
		{
		case "2_xBtn_popup":
			ClosePanel();
			break;
		case "10_FreeRenew_btn":
			btnFreeRenew.GetComponent<Collider>().enabled = false;
			MakeDailyAlbumQuest(0);
        	break;
		case "10_BucksRenew_btn":
			if(Player.Instance().Bucks > 10)
            {
				RF2UI_Control.instance().popup_control.SetPopupComplete(0);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(10122, RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(4,RF2UI_Popup_Control.PopupType.PB_YESNO);
            }
			break;
		case "14_btn_complete":
			// * Adbrix
            MonoSingleton<Adbrix>.Instance.AdbrixRetention("DailyFish_Complete");

			btnComplete.GetComponent<Collider>().enabled = false;
			MakeDailyAlbumQuest(1);
			break;
		}
	}
	
	/// <summary>
	/// Sends a renewal with sendComplete 0, so OnMakeDailyReturn applies the returned bucks and
	/// coins instead of showing a reward. Unlike MakeDailyAlbumQuest, it does not reroll dailyFish
	/// first.
	/// </summary>
	public void RenewBucks()
	{
		dailyAlbumQuest.sendComplete = 0;
		RF2UI_Control.instance().facebook_json.SetJsonData(6021, true, OnMakeDailyReturn);
	}

	/// <summary>
	/// Refreshes the existing rows in place, pairing row i with dailyFish[i]. The grid must not
	/// hold more rows than dailyFish has entries.
	/// </summary>
	public void RenewQuest()
	{
		int childCount = mGrid.transform.childCount;
		
		for( int i=0; i<childCount; i++)
		{
			GameObject inVarMissionItem = mGrid.transform.GetChild(i).gameObject;
			inVarMissionItem.GetComponent<DailyAlbumItem>().ChangeInfo( dailyAlbumQuest.dailyFish[i].fishID, dailyAlbumQuest.dailyFish[i].isCatch, dailyAlbumQuest.dailyFish[i].isCatchBefore );
		}
		
		SetMissionInfo();
        m_bIsCheckTime = true;
		checkResetTime();
	}
	
	public bool ShowCatchFish = false;

	/// <summary>
	/// Loads one DailyAlbumItem per daily fish from the asset bundle, then repositions the grid and
	/// scroll view before filling the labels and starting the countdown.
	/// </summary>
	public void ShowPanel()
	{
		ShowCatchFish = false;

		DailyAlbumPanel.SetActive(true);

		for(int i=0; i<dailyAlbumQuest.dailyFish.Length; i++) {
			GameObject goItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/Map_Fish/", "DailyAlbum_Item");
			goItem.transform.parent = mGrid.transform;
			goItem.transform.localScale = new Vector3(1,1,1);
			goItem.GetComponent<DailyAlbumItem>().SetInfo( dailyAlbumQuest.dailyFish[i].fishID, dailyAlbumQuest.dailyFish[i].isCatch, dailyAlbumQuest.dailyFish[i].isCatchBefore);
		}
		
		mGrid.Reposition();
		mScrollView.ResetPosition();
		
		SetMissionInfo();
        m_bIsCheckTime = true;
		checkResetTime();
	}

	/// <summary>
	/// Recomputes the reward totals from the current fish on each call. rType 900 adds to the coin
	/// total and 904 to the token total. Example: rewards (900,50), (904,2), (900,30) give 80 coins
	/// and 2 tokens, and the label shows 80.
	/// </summary>
	public void SetMissionInfo()
	{
		if(dailyAlbumQuest.isComplete)
			sprMissionIcon.spriteName = "mission_ico_com";
		else
			sprMissionIcon.spriteName = "mission_ico_not";

		dailyAlbumQuest.totalCoinValue = 0;
		dailyAlbumQuest.totalTokenValue = 0;

		for( int i=0; i<dailyAlbumQuest.dailyFish.Length; i++){
			if(dailyAlbumQuest.dailyFish[i].rType == 900)
				dailyAlbumQuest.totalCoinValue += dailyAlbumQuest.dailyFish[i].rValue;
			else if(dailyAlbumQuest.dailyFish[i].rType == 904)
				dailyAlbumQuest.totalTokenValue += dailyAlbumQuest.dailyFish[i].rValue;
		}

			goRewardIcon[0].SetActive(true);
			labRewardCount.text = dailyAlbumQuest.totalCoinValue.ToString();

		labMissionCount.text = "(" + dailyAlbumQuest.catchFishCount.ToString() + "/" + dailyAlbumQuest.dailyFish.Length.ToString() + ")";

		// endCount holds the completions left. At zero, the complete button gives way to the
		// all-clear mark, with the done text picked by whether AppLanguage is 0.
		if(dailyAlbumQuest.endCount == 0) {
			btnComplete.SetActive(false);
			AllClear.SetActive(true);
			if( GlobalData.AppLanguage == 0 ) {
				doneTxtKr.gameObject.SetActive(true);
				doneTxtElse.gameObject.SetActive(false);
			} else {
				doneTxtKr.gameObject.SetActive(false);
				doneTxtElse.gameObject.SetActive(true);
			}
		} else {
			// endCount 3 shows "(1/3)" and endCount 1 shows "(3/3)". The complete button is white
			// and clickable only when isComplete is set.
			labCompletCount.text = "(" + ((4 - dailyAlbumQuest.endCount).ToString()) + "/3)";
			btnComplete.SetActive(true);
			AllClear.SetActive(false);

			if(dailyAlbumQuest.isComplete)
			{
				btnComplete.GetComponent<Collider>().enabled = true;
				btnComplete.GetComponent<UISprite>().color = Color.white;
				btnComplete.GetComponent<UIButtonColor>().defaultColor = Color.white;
			}
			else
			{
				btnComplete.GetComponent<Collider>().enabled = false;
				btnComplete.GetComponent<UISprite>().color = Color.gray;
				btnComplete.GetComponent<UIButtonColor>().defaultColor = Color.gray;
			}
		}
	}

	/// <summary>
	/// resetTime is read as milliseconds since the Unix epoch in UTC. Once it has passed, the timer
	/// hides, only the free renew button shows, and polling stops.
	/// </summary>
	public void checkResetTime() {
		long endTime = dailyAlbumQuest.resetTime;
		TimeSpan Time = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
		long totalMilliseconds = (long)Time.TotalMilliseconds;
		long leftTime = endTime - totalMilliseconds;
		
		if(leftTime <= 0) {
			labTimer.gameObject.SetActive(false);
			TimeSlider.value = 0f;
			btnFreeRenew.SetActive(true);
			btnBucksRenew.SetActive(false);
            m_bIsCheckTime = false;
		} else {
			string sTime = string.Empty;
			int iMinutes = 0;
			int iSeconds = 0;

			if(leftTime >= 0) {
				TimeSpan ts = TimeSpan.FromMilliseconds(leftTime);
				iMinutes =  ts.Minutes;
				iSeconds =  ts.Seconds;
			}

			sTime = string.Format("{0:D2}:{1:D2}", iMinutes, iSeconds);

			// Free renewal opens once under 50 minutes remain. Example: 55 minutes left (3,300,000
			// ms) shows the bucks button and sets the slider to 3,300,000 / 3,600,000 ≈ 0.92.
			if(leftTime < (50 * 60 * 1000)) {
				btnFreeRenew.SetActive(true);
				btnBucksRenew.SetActive(false);
			} else {
				btnFreeRenew.SetActive(false);
				btnBucksRenew.SetActive(true);
			}

			labTimer.text = sTime;
            TimeSlider.value = ( leftTime / (float)(60 * 60 * 1000) );
			labTimer.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// A fid of 0 or more marks a caught-fish check (ShowCatchFish), which OnCheckReturn never
	/// answers by opening the panel. Passing -1 asks it to open the panel once data arrives.
	/// </summary>
	public void CheckDailyAlbum( int fid ) {
		if(isCheckDailyAlbum) {
			backGround.SetActive(true);
		}

		if(fid >= 0) {
			ShowCatchFish = true;
		} else {
			ShowCatchFish = false;
		}
		dailyAlbumCheckID = fid;
		waitPacket = true;
		RF2UI_Control.instance().facebook_json.SetJsonData(6022, false, OnCheckReturn);
	}

	/// <summary>
	/// Rolls three new target fish and sends them as request 6021. getReward becomes sendComplete:
	/// 1 from the complete button makes the reply show the reward popup.
	/// </summary>
	public void MakeDailyAlbumQuest(int getReward) {
		if(dailyAlbumQuest == null)
			dailyAlbumQuest = new DailyAlbumData();

		ArrayList mapList = new ArrayList();
		
		int mapCount = RF2UI_Control.instance().selectMapControl.MAX_STAGE;

		// Collects map codes: normal as i, hard as i + 100. Map 0 is always added in both, map 1
		// normal always, and later maps only when open. Example: with three maps, map 1 hard
		// closed and only map 2 normal open, the list is 0, 100, 1, 2.
		for(int i=0; i<mapCount; i++) {
			if(i < 1) {
				mapList.Add(i);
				mapList.Add(100 + i);
			} else if(i == 1) {
				mapList.Add(i);
				if(RF2UI_Control.instance().CheckOpenMap(i, 1)) {
					mapList.Add(i + 100);
				}
			} else {
				if(RF2UI_Control.instance().CheckOpenMap(i, (int)(Def.DIFFCULT_LEVEL.NORMAL))) {
					mapList.Add(i);
				}
				if(RF2UI_Control.instance().CheckOpenMap(i, (int)(Def.DIFFCULT_LEVEL.HARD))) {
					mapList.Add(i + 100);
				}
			}
		}
		
		int levelGrade = Player.Instance().Rank;
		
		// Ranks below 2 draw from rank 2's grade point.
		if(levelGrade < 2)
			levelGrade = 2;
		
		int gradePoint = Player.Instance().GetGradePoint( levelGrade );
		ArrayList mapFishList = GlobalData.Instance().GetFishListDailyAlbum( gradePoint );
		ArrayList randomFishList = new ArrayList();

		int tempFishCount = mapFishList.Count, tempFishID = 0, temp= 0;

		// Keeps each pool fish that appears in at least one collected map. The break stops at the
		// first match, so each fish is added once.
		for(int i=0; i<tempFishCount; i++) {
			tempFishID = (int)mapFishList[i];

			for(int j=0; j<mapList.Count; j++) {
				temp = (int)mapList[j];
				if(GlobalData.Instance().IsAppearFishInMap(tempFishID, temp)) {
					randomFishList.Add(tempFishID);
					break;
				}
			}
		}

		int selectIndex = 0;
		tempFishCount = 0;
		// Random.Range with ints excludes the upper bound, and removing each drawn entry keeps the
		// three fish distinct. The pool must hold at least three fish.
		for(int i=0; i<3; i++) {
			selectIndex = UnityEngine.Random.Range(0, randomFishList.Count);
			tempFishID = (int)randomFishList[selectIndex];
			FishData tempFish = GlobalData.Instance().GetFishDataOriginal( tempFishID );
			int rType = (int)tempFish.dailyRType;
			int rValue = (int)tempFish.dailyRValue;
			dailyAlbumQuest.dailyFish[i].SetFish( tempFishID, rType, rValue, 0, 0 );
			dailyAlbumQuest.dailyFish[i].fishLevel = (int)tempFish.level;
			randomFishList.RemoveAt(selectIndex);
		} 

		dailyAlbumQuest.catchFishCount = 0;
		dailyAlbumQuest.isComplete = false;
		SetRedDot();
		dailyAlbumQuest.sendComplete = getReward;
		RF2UI_Control.instance().facebook_json.SetJsonData(6021, true, OnMakeDailyReturn);
	}

	/// <summary>
	/// On ret 1 it stores the reset time, the remaining completions and the per-fish isCatchBefore
	/// flags, where any nonzero f_catch counts as true. ret 2 and 3 pass silently, and other codes
	/// show an error popup.
	/// </summary>
	public void OnMakeDailyReturn( string wwwdata )
	{
		Result_6021 inClass = JsonReader.Deserialize<Result_6021>( wwwdata );
		
		if( inClass.ret == 1)
		{
			Player tempPlayer = Player.Instance();
			
				tempPlayer.GetTempBucks = inClass.data.bucks;
				tempPlayer.GetTempCoins = inClass.data.SC;
				dailyAlbumQuest.resetTime = inClass.data.resetTime;
				dailyAlbumQuest.endCount = inClass.data.remainComCount;

				if(inClass.data.f_catch1 == 0) {
					dailyAlbumQuest.dailyFish[0].isCatchBefore = false;
				} else {
					dailyAlbumQuest.dailyFish[0].isCatchBefore = true;
				}
				
				if(inClass.data.f_catch2 == 0) {
					dailyAlbumQuest.dailyFish[1].isCatchBefore = false;
				} else {
					dailyAlbumQuest.dailyFish[1].isCatchBefore = true;
				}
				
				if(inClass.data.f_catch3 == 0) {
					dailyAlbumQuest.dailyFish[2].isCatchBefore = false;
				} else {
					dailyAlbumQuest.dailyFish[2].isCatchBefore = true;
				}

                if (isCheckDailyAlbum == false)
                {
                    isCheckDailyAlbum = true;
                }
                else
                {
                    if (DailyAlbumPanel.activeSelf == true)
                    {
                        // totalCoinValue still holds the sum for the set just completed, because
                        // RenewQuest recomputes it only after this popup is filled.
                        if (dailyAlbumQuest.sendComplete == 1)
                        {
                            RF2UI_Control.instance().popup_control.SetRewardPopupIcon(0);
                            RF2UI_Control.instance().popup_control.SetRewardPopup_Value(dailyAlbumQuest.totalCoinValue.ToString());
                            RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
                        }
                        else
                        {
                            tempPlayer.Bucks = inClass.data.bucks;
                            tempPlayer.Coins = inClass.data.SC;
                        }

                        RenewQuest();
                    }
                }
		} else if(inClass.ret != 2 && inClass.ret != 3) {
            if (isCheckDailyAlbum == false)
            {
                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
            }
		}

		// Undoes the click-time disable whatever the result. The complete button's collider is
		// left to SetMissionInfo.
		btnFreeRenew.GetComponent<Collider>().enabled = true;
		btnBucksRenew.GetComponent<Collider>().enabled = true;

	}

	/// <summary>
	/// ret 0 shows an error, ret 1 loads the three fish from album_list[0], and ret 2 means no
	/// quest exists, so a new one is rolled without a reward.
	/// </summary>
	public void OnCheckReturn( string wwwdata)
	{
		Result_6022 inClass = JsonReader.Deserialize<Result_6022>( wwwdata );

		if(inClass.ret == 0) {
            if (isCheckDailyAlbum == false)
            {
                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
            }
        } else if(inClass.ret == 1) {
			if(dailyAlbumQuest == null)
				dailyAlbumQuest = new DailyAlbumData();

			dailyAlbumQuest.dailyFish[0].SetFish(inClass.data.album_list[0].f_id1, inClass.data.album_list[0].f1_reType, inClass.data.album_list[0].f1_reValue, inClass.data.album_list[0].f_count1, inClass.data.album_list[0].f_catch1);
			FishData sdata0 = GlobalData.Instance().GetFishDataOriginal( inClass.data.album_list[0].f_id1 );
			dailyAlbumQuest.dailyFish[0].fishLevel = (int)sdata0.level;

			dailyAlbumQuest.dailyFish[1].SetFish(inClass.data.album_list[0].f_id2, inClass.data.album_list[0].f2_reType, inClass.data.album_list[0].f2_reValue, inClass.data.album_list[0].f_count2, inClass.data.album_list[0].f_catch2);
			FishData sdata1 = GlobalData.Instance().GetFishDataOriginal( inClass.data.album_list[0].f_id2 );
			dailyAlbumQuest.dailyFish[1].fishLevel = (int)sdata1.level;

			dailyAlbumQuest.dailyFish[2].SetFish(inClass.data.album_list[0].f_id3, inClass.data.album_list[0].f3_reType, inClass.data.album_list[0].f3_reValue, inClass.data.album_list[0].f_count3, inClass.data.album_list[0].f_catch3);
			FishData sdata2 = GlobalData.Instance().GetFishDataOriginal( inClass.data.album_list[0].f_id3 );
			dailyAlbumQuest.dailyFish[2].fishLevel = (int)sdata2.level;
			
			dailyAlbumQuest.resetTime = inClass.data.album_list[0].resetTimer;
			dailyAlbumQuest.endDay = inClass.data.album_list[0].endDay;
			dailyAlbumQuest.endCount = inClass.data.album_list[0].endCount;
			
			bool isMissionComplete = true;
			dailyAlbumQuest.catchFishCount = 0;
			
			// The mission counts as complete only when all three fish are caught.
			for(int i=0; i<3; i++) {
				if(!dailyAlbumQuest.dailyFish[i].isCatch)
					isMissionComplete = false;
				else
				    dailyAlbumQuest.catchFishCount++;
			}
			
			dailyAlbumQuest.isComplete = isMissionComplete;
			SetRedDot();

            // The first reply only marks the album as checked. Later ones open the panel only for
            // requests made with a negative id.
            if (isCheckDailyAlbum == false)
            {
                isCheckDailyAlbum = true;
            }
            else
            {
                if (dailyAlbumCheckID < 0)
                {
                    ShowPanel();
                }
            }
        } else if(inClass.ret == 2) {
			MakeDailyAlbumQuest(0);
		}
		
		// The background stays only when the panel is open for a panel request.
		if(ShowCatchFish || !DailyAlbumPanel.activeSelf)
			backGround.SetActive(false);

		waitPacket = false;
	}

	/// <summary>
	/// Players below rank 2 never match; otherwise this is true for an uncaught target fish.
	/// </summary>
	public bool isDailyFish( int fishID, int fishLevel ) {
		if(Player.Instance().Rank < 2)
			return false;
		
		for(int i=0; i<dailyAlbumQuest.dailyFish.Length; i++) {
			if(dailyAlbumQuest.dailyFish[i].fishID == fishID && !dailyAlbumQuest.dailyFish[i].isCatch)
				return true;
		}
		
		return false;
	}

	public void SetRedDot() {
		RedDot_lobby.SetActive(dailyAlbumQuest.isComplete);
		RedDot_battle.SetActive(dailyAlbumQuest.isComplete);
	}

	/// <summary>
	/// True from CheckDailyAlbum until OnCheckReturn runs. CheckBackKey and IsActive treat the
	/// album as busy meanwhile.
	/// </summary>
	[HideInInspector]
	public bool waitPacket = false;

	/// <summary>
	/// Returns true when the back key is consumed: swallowed while a reply is pending, or used to
	/// close the panel.
	/// </summary>
	public bool CheckBackKey()
	{
		if( waitPacket )
			return true;

		if(DailyAlbumPanel.activeSelf) {
			ClosePanel();
			return true;
		}

		return false;
	}

	public bool IsActive()
	{
		return ( waitPacket || DailyAlbumPanel.activeSelf );
	}

	/// <summary>
	/// On the battle result screen after a caught-fish check, this asks again with -1 so
	/// OnCheckReturn opens the panel. It returns whether it did.
	/// </summary>
	public bool CheckShowAlbum()
	{
		if(ShowCatchFish && GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle && StateManager.Instance() != null && StateManager.Instance().gameState == eState.state_Result) {
		    if (RF2UI_Control.instance().IsPossQeustCompletePop() == true)
            {
                CheckDailyAlbum(-1);
                return true;
            }
		}

		return false;
	}
} 
