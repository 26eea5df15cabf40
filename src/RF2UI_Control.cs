using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's UI hub on the first scene's UI root: it holds the screen groups (map select, prepare,
/// battle gauges, result, fish tank), the shared managers the screens reach through it, and the
/// small Show/Close/Buy steps that tie them to RF2Facebook_Json requests.
/// </summary>
public class RF2UI_Control : MonoBehaviour
{
    public enum eSelectMapMode
    {
        DayMode = 0,
        NightMode = 1,
    }

    /// <summary>
    /// Indexes of Root_grp.
    /// </summary>
    public enum eRoot_grp
    {
        PlayerInfoRoot = 0,
        PrepareRoot = 8,
        FishTankRoot = 11,
        BattleResultRoot = 12,
    }

    /// <summary>
    /// Index of the purchase effect RF2UI_Popup_Control plays (its BuyGetEffect array).
    /// </summary>
    public enum BuyGetEffectKind
    {
        BGE_BUCKS = 0,
        BGE_COIN = 1,
        BGE_ENERGY = 2,
    }

    /// <summary>
    /// Entries of the "TimeFormat" list in SourceTextData.
    /// </summary>
    public enum TimeName
    {
        TN_MINUTE = 2,
    }

    /// <summary>
    /// showKind of RF2UI_Popup_Control.ShowQuest_030_Window.
    /// </summary>
    public enum Eunm_QuestState
    {
        getQuest_state = 1,
    }

    /// <summary>
    /// Main quest types (RankQuestManager Quest_Type) that have no map of their own.
    /// </summary>
    public enum MainQuest_DetailQuest
    {
        Catch_Num = 1,
        Open_Gacha = 6,
        Open_Gacha2 = 7,
    }

    /// <summary>
    /// One item buff icon of the battle screen: 0 peromon (409), 1 lucky item (410), 2 reel item (408).
    /// </summary>
    [Serializable]
    public class BuffIconView
    {
        public GameObject Root;
        public GameObject goOn;
        public UILabel labCount;

        public void Show(bool bShow, bool bOn)
        {
            Root.SetActive(bShow);
            goOn.SetActive(bOn);
        }

        public void SetCount(int count)
        {
            labCount.text = count.ToString();
        }
    }

    const int TOURNAMENT_ALARM_ID = 1;
    const int GOTCHA_ALARM_ID = 2;

    static RF2UI_Control inst = null;

    // Managers and panels the screens reach through this hub.
    public RF2Facebook_Json facebook_json;
    public RF2UI_Popup_Control popup_control;
    public UI_SystemFont m_UI_SystemFont;
    public SourceTextData m_SourceTextData;
    public DailyMissionEvent mDailyMissionEvent;
    public DailyBonusEvent dailyBonusEvent;
    public RivalManager rival_Manager;
    public SelectMapControl_New selectMapControl;
    public RankQuestManager rankQuest_Mamanger;
    public SpotAlbumQuestMgr spotAlbumQuestt_Mgr;
    public FriendEvent firend_Manager;
    public TournamentMgr tournamentMgr;
    public MemberShipMgr MemberShipGrp;
    public ItemPurchasePopup itemPurchasePopup;

    // Screen groups.
    public GameObject[] Root_grp;
    public GameObject Root_Menu_Sub_SelectMap;
    public GameObject Root_Battle_Pause_Btn;
    public GameObject UI_Root_prefab_Popup;
    public GameObject PlayerInfoPoint;
    public GameObject blockPanel;
    public GameObject Back_Btn_battle;
    public GameObject VFX_GetReward_Coin;
    public GameObject VFX_Lift_BackLight;
    public GameObject FishPrf;
    public GameObject mReelData;
    public GameObject[] reel_pref_org;
    public GameObject[] Buff_Middle_grp;
    public BuffIconView[] BuffIconView_Grp;
    public Class_TensionGauge_grp TensionGague_grp;
    public Class_BattleResult_grp BattleResult_grp;
    public Class_FishTank_grp FishTank_grp;
    public Class_Prepare_grp Prepare_grp;
    public GameObject SetTheHook_grp;
    public GameObject Success_grp;
    public GameObject Swipe_grp;
    public GameObject goDailyMissionNew;
    public GameObject goCommunityBtn;
    public Texture Facebook_notImage;

    // Panels made on demand.
    public GameObject pref_GotchaUI;
    public GameObject pref_FishAlbum;
    public GameObject pref_PlayerInfo;

    // Game data the server and the scene fill in.
    public int[] aRequireRank = new int[10];
    public int[] aRequireRankEx = new int[10];
    public int[] spendEnergy = new int[10];
    public List<TournamentData> TournamentList = new List<TournamentData>();
    public List<TournamentData> TournamentResultList = new List<TournamentData>();
    public List<TournamentPrizeData> TournamentPrizeList = new List<TournamentPrizeData>();
    public TournamentData CurrentTournament;
    public TournamentRankData TournamentRanking = new TournamentRankData();
    public List<AlbumRankingData> AlbumRankingList;
    public List<Result_6006.Result_6006_Data> result_RankList_friend;
    public List<Result_6006.Result_6006_Data> result_RankList_rival;
    public Result_7303 champsTopRanker;

    // State shared with the battle systems and the screens.
    public bool m_bIsTournament;
    public int m_iGetEnergyTournament;
    public int m_iBattle_Result_index;
    public bool m_bIdleZoomOut;
    public bool bResultEnd;
    public bool NoUIBattle;
    public bool IsSetting;
    public bool m_bBlockCheck;
    public bool bShowSpecialDailyPopup;
    public bool isLoadGooglePopup;
    public bool bCheck_Energy;
    public bool makeFishInstance;

    long m_lFaceBookUserID = -1;
    string m_strUserFirstName = string.Empty;
    string m_strFriendsID = string.Empty;
    bool m_bShowDaily;
    int m_iSelectMapMode;
    GameObject m_goPlayerInfo;
    int[][] m_aRechargeSales = new int[4][];
    int[][] m_aRechargePrice = new int[4][];
    int[] m_aItemOrder = new int[20];

    public static RF2UI_Control instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(RF2UI_Control)) as RF2UI_Control;
        }
        return inst;
    }

    /// <summary>
    /// Links the managers that live beside this root, so callers can use them from the first frame.
    /// The network client is pure code, so it is added here when the scene has none.
    /// </summary>
    void Awake()
    {
        inst = this;
        if (facebook_json == null) facebook_json = GetComponent<RF2Facebook_Json>();
        facebook_json = Find(facebook_json);
        if (facebook_json == null) facebook_json = gameObject.AddComponent<RF2Facebook_Json>();
        popup_control = Find(popup_control);
        m_UI_SystemFont = Find(m_UI_SystemFont);
        m_SourceTextData = Find(m_SourceTextData);
        mDailyMissionEvent = Find(mDailyMissionEvent);
        dailyBonusEvent = Find(dailyBonusEvent);
        rival_Manager = Find(rival_Manager);
        selectMapControl = Find(selectMapControl);
        rankQuest_Mamanger = Find(rankQuest_Mamanger);
        spotAlbumQuestt_Mgr = Find(spotAlbumQuestt_Mgr);
        firend_Manager = Find(firend_Manager);
        tournamentMgr = Find(tournamentMgr);
        MemberShipGrp = Find(MemberShipGrp);
        if (firend_Manager != null)
        {
            firend_Manager.mRF2UI_Control = this;
            if (facebook_json != null && facebook_json.mFriendEvent == null)
                facebook_json.mFriendEvent = firend_Manager;
        }
        for (int i = 0; i < m_aRechargePrice.Length; i++)
        {
            m_aRechargeSales[i] = new int[20];
            m_aRechargePrice[i] = new int[20];
        }
    }

    /// <summary>
    /// Loads the texts in the app language chosen on the title screen; the labels wait for it
    /// (UI_SystemFont.bLoadEnd).
    /// </summary>
    void Start()
    {
        LoadTexts();
    }

    /// <summary>
    /// The device back key after the login (the login screen reads it itself), as the login does
    /// for its popups: an open message is answered (OK, or NO), else the screen on top closes,
    /// and with nothing open the game asks to quit (81).
    /// </summary>
    void Update()
    {
        if (!Input.GetKeyUp(KeyCode.Escape) || GameMain.Instance().CurrentScene <= GameMain.SceneNum.Login)
            return;

        RF2UI_Popup_Control popups = popup_control;
        if (popups.Popup_General_Panel.Root.activeSelf)
        {
            popups.SetPopup_KeyPressEvent(popups.Popup_General_Panel.btn_grp[2].activeSelf ? "2_positive_btn" : "2_negative_btn");
            return;
        }
        Setting_Phone_Panel setting = FindObjectOfType(typeof(Setting_Phone_Panel)) as Setting_Phone_Panel;
        bool closed = popups.CheckGooglePopupBackKey()
            || itemPurchasePopup.CheckBackKey()
            || popups.popup_AccountMgr.CheckBackKey()
            || (setting != null && setting.CheckBackKey())
            || popups.popup_FriendEquip.checkBackKey()
            || popups.CheckBackKeyTournament()
            || popups.CheckBackKeyQuest_030()
            || firend_Manager.CheckBackKeyFriendshipPoints_Popup()
            || firend_Manager.CheckBackKeyInBox()
            || firend_Manager.CheckBackKeyFriendPanel()
            || NoticeMgr.Instance().CheckBackKey()
            || SpecialPackageMgr.Instance().CheckBackKey()
            || (GetItemUI.Instance != null && GetItemUI.Instance.CheckBackKey())
            || (GotchaUI.Instance != null && GotchaUI.Instance.CheckBackKey())
            || (ChampionShipPopup.Instance != null && ChampionShipPopup.Instance.CheckBackKey())
            || (AquariumUI.Instance != null && AquariumUI.Instance.CheckBackKey())
            || DailyAlbum.Instance.CheckBackKey()
            || (RivalPopup.Instance != null && RivalPopup.Instance.checkBackKey())
            || rival_Manager.CheckBackKey()
            || (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle && BattleUI.Instance().rivalBattleUI.CheckBackKey())
            || CheckBackKeyFishAlbum()
            || CheckBackKeyFishTank();
        if (!closed)
            popups.ShowGeneralPopup(81, RF2UI_Popup_Control.PopupType.PB_YESNO);
    }

    /// <summary>
    /// The UI texts and the help dialogue's lines in the app language.
    /// </summary>
    void LoadTexts()
    {
        m_UI_SystemFont.ChangeLangeUIFontText();
        if (HelpMgr.Instance() != null)
            HelpMgr.Instance().ChangeLang();
    }

    void OnDestroy()
    {
        inst = null;
    }

    static T Find<T>(T current) where T : Component
    {
        return current != null ? current : FindObjectOfType(typeof(T)) as T;
    }

    /// <summary>
    /// Called by GameMain on every scene change: closes the screen groups and clears the per-screen state.
    /// </summary>
    public void init()
    {
        for (int i = 0; i < Root_grp.Length; i++)
        {
            if (i != (int)eRoot_grp.PlayerInfoRoot && Root_grp[i] != null)
                Root_grp[i].SetActive(false);
        }
        blockPanel.SetActive(false);
        m_iBattle_Result_index = 0;
        bResultEnd = false;
        makeFishInstance = false;
    }

    #region Account
    public long GetFaceBookUserID_Long
    {
        get { return m_lFaceBookUserID; }
    }

    public string GetUserFirstName
    {
        get { return m_strUserFirstName; }
    }

    /// <summary>
    /// Facebook ids of the friends, comma separated, as request 3001 sends them.
    /// </summary>
    public string GetFaceBookFriendsID_str_grp
    {
        get { return m_strFriendsID; }
    }

    public void SetUserFirstName(string firstName)
    {
        m_strUserFirstName = firstName;
    }

    /// <summary>
    /// "-1" (or any non-number) means no Facebook account.
    /// </summary>
    public void SetFaceBookUserID_Long(string id)
    {
        if (!long.TryParse(id, out m_lFaceBookUserID))
            m_lFaceBookUserID = -1;
    }

    /// <summary>
    /// Takes the "friends.data" list of the Facebook "me" reply; null clears it.
    /// </summary>
    public void SetFaceBookFriendsID_Long(List<object> friends)
    {
        List<string> ids = new List<string>();
        if (friends != null)
        {
            foreach (object friend in friends)
            {
                Dictionary<string, object> dic = friend as Dictionary<string, object>;
                if (dic != null && dic.ContainsKey("id"))
                    ids.Add(dic["id"].ToString());
            }
        }
        m_strFriendsID = string.Join(",", ids.ToArray());
    }

    /// <summary>
    /// Loads the player's own Facebook picture into FriendID's picture cache.
    /// </summary>
    public void GetFaceBookFriendsTextureMy()
    {
        if (m_lFaceBookUserID > 0 && FriendID.GetFriendPics("f_" + m_lFaceBookUserID) == null)
            StartCoroutine(LoadMyPicture(m_lFaceBookUserID));
    }

    IEnumerator LoadMyPicture(long id)
    {
        using (WWW www = new WWW("https://graph.facebook.com/" + id + "/picture"))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error) && www.texture != null)
                FriendID.AddFriendPics("f_" + id, www.texture);
        }
    }
    #endregion

    #region Logs
    public void SendLogItemMgr(string eventName, int itemIndex, int count)
    {
        Analytics.Adbrix.Instance.AdbrixRetention(eventName, itemIndex + "_" + count);
    }

    public void SendLogQuestComplete(string eventName, int questID)
    {
        Analytics.Adbrix.Instance.AdbrixRetention(eventName, questID.ToString());
    }
    #endregion

    #region Lobby and screens
    /// <summary>
    /// Hides what is behind a full-screen window: the battle view in battle, the map menu elsewhere.
    /// </summary>
    public void SetOffBackground()
    {
        if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
            BattleUI.Instance().setOffBattleScene();
        else
            Root_Menu_Sub_SelectMap.SetActive(false);
    }

    void SetOnBackground()
    {
        if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
            BattleUI.Instance().setOnBattleScene();
        else
            Root_Menu_Sub_SelectMap.SetActive(true);
    }

    /// <summary>
    /// The top bar (player info, coins, bucks, energy).
    /// </summary>
    public void ShowUpUI(bool bShow)
    {
        Root_grp[(int)eRoot_grp.PlayerInfoRoot].SetActive(bShow);
    }

    public void ShowSelectMap()
    {
        ShowUpUI(true);
        Root_Menu_Sub_SelectMap.SetActive(true);
        SelectMapPanel.Instance().SetSelectMapPage(selectMapControl.MapIndex, false);
    }

    public void RefreshSelectMap()
    {
        if (SelectMapPanel.Instance() != null)
            SelectMapPanel.Instance().SetSelectMapPage(selectMapControl.MapIndex, false);
    }

    public void ChangeSelectMapPage(bool bNext)
    {
        if (bNext)
            selectMapControl.NextStage();
        else
            selectMapControl.PrevStage();
        SelectMapPanel.Instance().SetSelectMapPage(selectMapControl.MapIndex, true);
    }

    public void SetSelectMapMode(int mode)
    {
        m_iSelectMapMode = mode;
    }

    /// <summary>
    /// Button target of the lobby buttons and of the panels that send their clicks here.
    /// </summary>
    public void OnClickBTN(GameObject go)
    {
        if (Prepare_grp != null && go == Prepare_grp.go_btn_gofishing)
        {
            GoFishing();
        }
        else if (Prepare_grp != null && go == Prepare_grp.go_btn_gofishing_rival)
        {
            rival_Manager.StartRivalBattle();
        }
        else if (go.name == "197_album_btn")
        {
            facebook_json.ReqAlbumQuest();
        }
        else if (go.name == "Keep_btn" || go == BattleResult_grp.Btn_Share || go.name == "Close_btn" || go.transform == BattleResult_grp.TrReleaseBtn)
        {
            // The result screen's choices, as cSystemResult reads them: 1 keep, 2 photo, 3 close, 4 release.
            m_iBattle_Result_index = go.name == "Keep_btn" ? 1 : go == BattleResult_grp.Btn_Share ? 2 : go.name == "Close_btn" ? 3 : 4;
        }
        else if (go == BattleResult_grp.TapFriendRankDeActive || go == BattleResult_grp.TapRivalRankDeActive)
        {
            ShowResultRank(go == BattleResult_grp.TapFriendRankDeActive);
        }
        else if (AquariumUI.Instance != null && AquariumUI.Instance.IsActive())
        {
            AquariumUI.Instance.OnClickAquarium(go);
        }
        else if (dailyBonusEvent != null && dailyBonusEvent.DailyBonus_Panel != null && dailyBonusEvent.DailyBonus_Panel.activeSelf)
        {
            dailyBonusEvent.DailyBonus_Panel.SetActive(false);
        }
    }

    public void ShowPlayerInfo()
    {
        if (m_goPlayerInfo == null)
            m_goPlayerInfo = NGUITools.AddChild(UI_Root_prefab_Popup, pref_PlayerInfo);
    }

    public void ClosePlayerInfo()
    {
        if (m_goPlayerInfo != null)
            Destroy(m_goPlayerInfo);
        m_goPlayerInfo = null;
    }

    public void ShowRechargeBucks()
    {
        RechargePurchase.Instance.OpenRecharge(10);
    }

    public void ShowRechargeCoin()
    {
        RechargePurchase.Instance.OpenRecharge(11);
    }

    public void ShowRechargeEnergy()
    {
        RechargePurchase.Instance.OpenRecharge(14);
    }

    /// <summary>
    /// Opens the gear shop on tab kind; the shop shows once its sell ratio (5021) is back.
    /// </summary>
    public void ShowStore(int kind)
    {
        ShopInvenMgr.Instance.ShowShop(kind);
    }

    /// <summary>
    /// Main quests with no map (gear, strength) are done in the shop.
    /// </summary>
    public void ShowStoreQuest()
    {
        ShowStore(0);
    }

    public void CloseShopInven()
    {
        SetOnBackground();
    }

    public void ShowSpecialPack(bool bShow)
    {
        if (bShow)
            SpecialPackageMgr.Instance().CheckSpecialPackageList();
        else
            SpecialPackageMgr.Instance().ClosePopup();
    }

    public void ShowFriendPointPopup()
    {
        firend_Manager.Friend_Panel_Popup[0].SetActive(true);
    }

    public void ShowDailyBonus()
    {
        dailyBonusEvent.ShowDailyBonus();
    }

    public void setShowDaily(bool bShow)
    {
        m_bShowDaily = bShow;
    }

    public bool getShowDaily()
    {
        return m_bShowDaily;
    }

    public void resetShowDailyBonus()
    {
        dailyBonusEvent.resetShowBonus();
    }

    /// <summary>
    /// The daily mission button's dot shows while a mission reward waits to be claimed.
    /// </summary>
    public void SetMissionButton()
    {
        goDailyMissionNew.SetActive(mDailyMissionEvent.CheckExistDailyMissionComplete());
    }

    /// <summary>
    /// A quest complete popup may open only while no other popup is showing.
    /// </summary>
    public bool IsPossQeustCompletePop()
    {
        return !popup_control.Popup_General_Panel.Root.activeSelf
            && !popup_control.Popup_030_Queset_Panel.Root.activeSelf
            && !popup_control.IsPopupShow;
    }

    public bool getIsPossShowRivalResult()
    {
        return rival_Manager.IsCheckResult() && IsPossQeustCompletePop();
    }

    public void SetCommnuityBtn(bool bShow)
    {
        goCommunityBtn.SetActive(bShow);
    }

    public void GoCommunity()
    {
        Setting_Phone_Panel.SendAsk();
    }

    public void ChangeLanuage(int lang)
    {
        GlobalData.AppLanguage = lang;
        EncryptedPlayerPrefs.SetInt("APPLanguage", lang);
        LoadTexts();
    }

    /// <summary>
    /// True when nothing covers the battle field, so touches go to the fishing.
    /// </summary>
    public bool IsEnableEzguiTouchEvent()
    {
        return !blockPanel.activeSelf
            && !popup_control.Popup_General_Panel.Root.activeSelf
            && !popup_control.IsPopupShow
            && !ShopInvenMgr.Instance.IsActive
            && !RechargePurchase.Instance.IsActive
            && GotchaUI.Instance == null;
    }
    #endregion

    #region Maps and fishing
    /// <summary>
    /// A map is open once the rank reaches its requirement or it was bought; mode 0 day, 1 night.
    /// </summary>
    public bool CheckOpenMap(int mapIndex, int mode)
    {
        int[] openState = (mode == 0) ? Player.Instance().MapOpenState_Normal : Player.Instance().MapOpenState_Ex;
        int[] requireRank = (mode == 0) ? aRequireRank : aRequireRankEx;
        if (mapIndex < 0 || mapIndex >= openState.Length)
            return false;
        return Player.Instance().Rank >= requireRank[mapIndex] || openState[mapIndex] != 0;
    }

    /// <summary>
    /// Like CheckOpenMap, but a locked map is offered for bucks at its shop price (1000800 + map,
    /// 100 more at night); YES buys it (BuyMap).
    /// </summary>
    public bool CheckOpenTournamentMap(int mapIndex, int mode)
    {
        if (CheckOpenMap(mapIndex, mode))
            return true;
        facebook_json.m_Equip_shopIndex = 1000800 + mode * 100 + mapIndex;
        popup_control.ShowGeneralPopup(96, RF2UI_Popup_Control.PopupType.PB_YESNO);
        return false;
    }

    /// <summary>
    /// YES of the locked map's offer: the map is bought (5018) when the bucks cover the price that
    /// its lock shows (4008).
    /// </summary>
    public void BuyMap()
    {
        int price = facebook_json.result_Json_4008.GetStoreInfo_Sales_Price(facebook_json.m_Equip_shopIndex)[1];
        if (!Player.Instance().Change_Bucks(-price))
        {
            popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return;
        }
        facebook_json.SetJsonData(5018, false);
    }

    /// <summary>
    /// Map id (mode in the hundreds) of the open map with the highest rank requirement.
    /// </summary>
    public int lastOpenMap()
    {
        int mapID = 0;
        int bestRank = -1;
        for (int mode = 0; mode < 2; mode++)
        {
            int[] requireRank = (mode == 0) ? aRequireRank : aRequireRankEx;
            for (int i = 0; i < selectMapControl.MAX_STAGE; i++)
            {
                if (CheckOpenMap(i, mode) && requireRank[i] > bestRank)
                {
                    bestRank = requireRank[i];
                    mapID = GlobalData.Instance().GetMapID(i, mode);
                }
            }
        }
        return mapID;
    }

    public void goDailyAlbumMap(int mapIndex, int mode)
    {
        m_bIsTournament = false;
        selectMapControl.setState(mapIndex, mode == 0);
        OnClickGoFishing(mode);
    }

    /// <summary>
    /// Go button of a map (areaMode 0 day, 1 night) or of a tournament: a tournament is entered
    /// first (7101, answered in EnterTournament), a map opens the prepare window.
    /// </summary>
    public void OnClickGoFishing(int areaMode)
    {
        if (m_bIsTournament)
        {
            facebook_json.ReqEnterTournament(CurrentTournament.tMap);
            return;
        }
        if (!CheckOpenTournamentMap(selectMapControl.MapIndex, areaMode))
            return;
        ShowPrepare(areaMode);
    }

    /// <summary>
    /// Opens (or refreshes, after a quest step) the prepare window for the chosen map or rival battle.
    /// </summary>
    public void ShowPrepare(int kind)
    {
        bool isRival = rival_Manager.IsRivalBattle;
        Root_grp[(int)eRoot_grp.PrepareRoot].SetActive(true);
        Prepare_grp.go_btn_gofishing.SetActive(!isRival);
        Prepare_grp.go_btn_gofishing_rival.SetActive(isRival);
        Prepare_grp.m_PrepareWindow.ShowPrepareWindow();
        // After the quest talk (8) the tutorial goes on with the bait lesson on a map's window.
        if (!isRival)
            HelpMgr.Instance().StartTalk(9);
    }

    /// <summary>
    /// Go button of the prepare window: needs the energy of the chosen fishing, then loads the map.
    /// </summary>
    void GoFishing()
    {
        if ((int)Player.Instance().Energy < spendEnergy[selectMapControl.SpendEnergyCode])
        {
            popup_control.ShowGeneralPopup(71, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return;
        }
        ChangeSelectMapToBattleMap_030();
    }

    /// <summary>
    /// Loads the battle scene of the chosen map and mode.
    /// </summary>
    public void ChangeSelectMapToBattleMap_030()
    {
        GameMain.Instance().SelectMap = selectMapControl.MapIndex;
        GameMain.Instance().SelectMode = selectMapControl.CURR_MODE;
        Root_grp[(int)eRoot_grp.PrepareRoot].SetActive(false);
        GameMain.Instance().ChangeScene(GameMain.SceneNum.Battle);
    }

    /// <summary>
    /// An opponent was picked in the rival popup: the prepare window opens in rival mode.
    /// </summary>
    public void GoRivalBattle()
    {
        rival_Manager.IsRivalBattle = true;
        ShowPrepare(0);
    }

    /// <summary>
    /// Answer of the rival battle start (7405); 1 means the battle map is loading.
    /// </summary>
    public void RivalBattleEnterDone(int ret)
    {
        if (ret != 1)
        {
            rival_Manager.IsRivalBattle = false;
            popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
        }
    }
    #endregion

    #region Tournament
    /// <summary>
    /// Tournament button: the list is asked again (7200); its chain (7105, 7106) opens the screen.
    /// </summary>
    public void ShowTournament()
    {
        blockPanel.SetActive(true);
        facebook_json.SetJsonData(7200, false);
    }

    /// <summary>
    /// Marks the tournaments that are running now (times are local HHMM).
    /// </summary>
    public void CheckTournamentTime()
    {
        int now = int.Parse(DateTime.Now.ToString("HHmm"));
        foreach (TournamentData data in TournamentList)
            data.tIsOpen = now >= data.tStTime && now < data.tEndTime;
    }

    /// <summary>
    /// Answer of 7101: on success the energy is updated and the tournament map's prepare window opens.
    /// </summary>
    public void EnterTournament(int ret, int getEnergy, int myEnergy)
    {
        if (ret != 1)
        {
            popup_control.ShowGeneralPopup(96, RF2UI_Popup_Control.PopupType.PB_OK);
            return;
        }
        m_iGetEnergyTournament = getEnergy;
        Player.Instance().Energy = myEnergy;
        ShowPrepare(selectMapControl.CURR_MODE);
    }

    /// <summary>
    /// Alarm for the next tournament that starts later today.
    /// </summary>
    public void SetTournamentAlram()
    {
        DateTime now = DateTime.Now;
        int nowMinute = now.Hour * 60 + now.Minute;
        int next = -1;
        foreach (TournamentData data in TournamentList)
        {
            int start = (data.tStTime / 100) * 60 + data.tStTime % 100;
            if (start > nowMinute && (next < 0 || start < next))
                next = start;
        }
        if (next > 0)
            Support.setAlarm(TOURNAMENT_ALARM_ID, (next - nowMinute) * 60, m_SourceTextData.GetTournamentAlarmMsg());
    }

    public void CancelTournamentAlram()
    {
        Support.cancelAlarm(TOURNAMENT_ALARM_ID);
    }

    /// <summary>
    /// Alarm for the next free gotcha draw.
    /// </summary>
    public void SetGotchaAlram()
    {
        long next = Math.Min(ReddotManager.Instance.normalGotchaTime, ReddotManager.Instance.specialGotchaTime);
        long seconds = (next - GotchaUI.UtcNowMilliseconds) / 1000;
        if (seconds > 0)
            Support.setAlarm(GOTCHA_ALARM_ID, (int)seconds, m_SourceTextData.GetGotchaAlarmMsg());
    }

    public void CancelGotchaAlram()
    {
        Support.cancelAlarm(GOTCHA_ALARM_ID);
    }
    #endregion

    #region Gotcha, aquarium, album
    public void LoadGotcha()
    {
        if (GotchaUI.Instance == null)
            NGUITools.AddChild(UI_Root_prefab_Popup, pref_GotchaUI);
    }

    public void LoadGotchaByMail(int gotchaNumber, GotchaResultInner pack)
    {
        LoadGotcha();
        GotchaUI.Instance.OpenResultByMail(gotchaNumber, pack);
    }

    /// <summary>
    /// The gotcha or aquarium screen closed: the screen behind it comes back.
    /// </summary>
    public void BackFromGotchaAqua()
    {
        if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
        {
            Root_grp[(int)eRoot_grp.PlayerInfoRoot].SetActive(false);
            BattleUI.Instance().CloseGotcha();
        }
        else
        {
            Root_grp[(int)eRoot_grp.PlayerInfoRoot].SetActive(true);
            Root_Menu_Sub_SelectMap.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the fish album at page index; the album quests (4015) are loaded by then.
    /// </summary>
    public void ShowFishAlbum(int index)
    {
        if (FishAlbum_Panel.Instance == null)
            NGUITools.AddChild(UI_Root_prefab_Popup, pref_FishAlbum);
        SetOffBackground();
        FishAlbum_Panel.Instance.InitFishAlbum();
        if (index > 0)
            FishAlbum_Panel.Instance.SelectItem(index);
    }

    public bool CheckBackKeyFishAlbum()
    {
        if (FishAlbum_Panel.Instance == null)
            return false;
        Destroy(FishAlbum_Panel.Instance.gameObject);
        SetOnBackground();
        return true;
    }

    /// <summary>
    /// Asks the album ranking of one fish (6006); the reply calls SetFishAlbumRank.
    /// </summary>
    public void SendFishAlbumRank(int fishID, float maxSize)
    {
        facebook_json.m_FishID = fishID;
        facebook_json.m_Fish_Lbs = maxSize;
        facebook_json.m_bResult_Rank = false;
        facebook_json.SetJsonData(6006, false);
    }

    public void SetFishAlbumRank()
    {
        if (FishAlbum_Panel.Instance != null)
            FishAlbum_Panel.Instance.SetFishRankInfo();
    }

    /// <summary>
    /// A ranking reply without entries (null) leaves the album without ranking.
    /// </summary>
    public void SetFishAlbumRank(List<AlbumRankingData> rankList)
    {
        AlbumRankingList = rankList;
        SetFishAlbumRank();
    }

    /// <summary>
    /// Reply of 4016: the album quest's reward was taken; the reward popup and the album follow.
    /// </summary>
    public void RewardAlbumQuest(int fishID, int getCount, int itemIndex)
    {
        AlbumQuest albumQuest = Player.Instance().AlbumQuestInfo;
        AlbumQuestData data = albumQuest.getQuestDataFromID(fishID);
        popup_control.SetRewardPopupIcon(data.rewardId);
        popup_control.SetRewardPopup_Value(data.rewardValue.ToString());
        popup_control.ShowRewardPopup(true);
        albumQuest.SetRewardGetCount(fishID, getCount);
        if (FishAlbum_Panel.Instance != null)
        {
            FishAlbum_Panel.Instance.GetReward(fishID, itemIndex);
            FishAlbum_Panel.Instance.CheckIsExistComplete();
        }
    }
    #endregion

    #region Fish tank
    public void SetBattleResultFishTankInfo()
    {
        FishTank tank = Player.Instance().FishTanks;
        BattleResult_grp.Tank_ProgressBar.value = (float)tank.GetFishCount() / tank.MaxFishCount;
        BattleResult_grp.Capacity_Value.text = tank.GetFishCount() + "/" + tank.MaxFishCount;
        BattleResult_grp.Level_Value.text = (tank.Level + 1).ToString();
        BattleResult_grp.goMaxLevel.SetActive(tank.Level >= tank.MaxLevel);
        BattleResult_grp.goUpgrade.SetActive(tank.Level < tank.MaxLevel);
        BattleResult_grp.goTankFull.SetActive(tank.GetFishCount() >= tank.MaxFishCount);
        m_UI_SystemFont.mResultFPandPT.CheckAllSellBtn();
    }

    public void SetPlayerFishTankInfo()
    {
        FishTank tank = Player.Instance().FishTanks;
        FishTank_grp.ProgressBar.value = (float)tank.GetFishCount() / tank.MaxFishCount;
        FishTank_grp.Gauge_value.text = tank.GetFishCount() + "/" + tank.MaxFishCount;
        FishTank_grp.Level_Value.text = (tank.Level + 1).ToString();
        FishTank_grp.Capacity_Value.text = tank.MaxFishCount.ToString();
        FishTank_grp.goMaxUpgrade.SetActive(tank.Level >= tank.MaxLevel);
        FishTank_grp.goUpgradeInfo.SetActive(tank.Level < tank.MaxLevel);
        if (tank.Level < tank.MaxLevel)
            FishTank_grp.Upgrade_Bucks_Value.text = tank.GetUpgradeCost().ToString();
    }

    /// <summary>
    /// Upgrade button of the tank screen: the upgrade popup with the next upgrade's bucks price.
    /// </summary>
    public void ShowFishTankUpgrade()
    {
        Class_Popup_Upgrade_Panel panel = popup_control.Popup_Upgrade_Panel;
        panel.Bucks_Sprite_gob.SetActive(true);
        panel.Coins_Sprite_gob.SetActive(false);
        panel.Bucks_value.text = Player.Instance().FishTanks.GetUpgradeCost().ToString();
        panel.Root.SetActive(true);
        popup_control.Popup_Back.SetActive(true);
    }

    /// <summary>
    /// OK of the upgrade popup: the next permanent upgrade (1001000 + level) is bought (5008) when
    /// the bucks cover it; the reply raises the tank and plays the popup's effect.
    /// </summary>
    public void BuyFishTankUpgrade()
    {
        FishTank tank = Player.Instance().FishTanks;
        if (!Player.Instance().Change_Bucks(-tank.GetUpgradeCost()))
        {
            popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return;
        }
        facebook_json.m_Equip_shopIndex = 1001000 + tank.Level;
        facebook_json.SetJsonData(5008, false);
    }

    public void CloseFishTankToAqua()
    {
        FishTank_grp.goToAqua.SetActive(false);
    }

    public bool CheckBackKeyFishTank()
    {
        GameObject root = Root_grp[(int)eRoot_grp.FishTankRoot];
        if (!root.activeSelf)
            return false;
        root.SetActive(false);
        return true;
    }

    public void ReOpenFishTank()
    {
        Root_grp[(int)eRoot_grp.FishTankRoot].SetActive(true);
        SetPlayerFishTankInfo();
    }

    /// <summary>
    /// Request 9002 body: the last fish put in the tank goes to the aquarium.
    /// </summary>
    public Json_9002 GetAddAquaPacket()
    {
        FishTank tank = Player.Instance().FishTanks;
        int position = tank.GetFishCount() - 1;
        FishData fish = tank.GetFishDataFromIndex(position);
        Json_9002 packet = new Json_9002();
        packet.f_id = (int)fish.id;
        packet.f_grade = GlobalData.Instance().GetGrade(fish.Size, fish.baseSize, fish.level);
        packet.f_base_price = (int)(fish.priceRatio * fish.Size);
        packet.f_base_we = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:f2}", fish.Size);
        packet.fishtank_position = position;
        return packet;
    }

    /// <summary>
    /// Sell-all (6005): the coins of the tank's fish, each priced as the battle log prices a catch.
    /// </summary>
    public void SellAllFish()
    {
        FishTank tank = Player.Instance().FishTanks;
        int coins = 0;
        for (int i = 0; i < tank.GetFishCount(); i++)
        {
            FishData fish = tank.GetFishDataFromIndex(i);
            coins += Mathf.RoundToInt((float)fish.priceRatio * fish.Size * GlobalData.Instance().TStoreRatio) * ((int)fish.id < 500 ? 1 : 2);
        }
        facebook_json.mGame_FishSell_Coin = coins;
        facebook_json.SetJsonData(6005, false);
    }

    /// <summary>
    /// Request 9008 body: the last fish put in the tank is sold.
    /// </summary>
    public Json_9008 GetSellFishPacket()
    {
        FishTank tank = Player.Instance().FishTanks;
        int position = tank.GetFishCount() - 1;
        FishData fish = tank.GetFishDataFromIndex(position);
        Json_9008 packet = new Json_9008();
        packet.f_id = (int)fish.id;
        packet.f_base_we = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:f2}", fish.Size);
        packet.fishtank_position = position;
        return packet;
    }
    #endregion

    #region Shop and purchases
    /// <summary>
    /// Shop prices from the 4008 table: kind 1 coins, 2 items, 3 energy.
    /// </summary>
    public void SetRecharge_Bucks(int kind, int index, int sales, int price)
    {
        m_aRechargeSales[kind][index] = sales;
        m_aRechargePrice[kind][index] = price;
    }

    public void SetRecharge_Item_OrderIndex(int index, int order)
    {
        m_aItemOrder[index] = order;
    }

    public int GetPrepareItemBucks(int kind)
    {
        return m_aRechargePrice[2][kind];
    }

    /// <summary>
    /// Shop index of a prepare item: 1000700 (408), 1000701 (409), 1000702 (410); the quick items
    /// (kinds 3, 4) 1003000 and 1003001.
    /// </summary>
    public int GetPrepareItemNindex(int kind)
    {
        return kind < 3 ? 1000700 + kind : 1003000 + kind - 3;
    }

    public string Get_Consumables_Info(int itemID)
    {
        return m_UI_SystemFont.GetConsumInfo(itemID);
    }

    /// <summary>
    /// Buy button of the prepare window: the count popup for the focused item (0..2 items, 3..4 quick
    /// items) when the bucks cover one, else the question whether to recharge (4).
    /// </summary>
    public void Purchase_PrepareItem(int focusIndex)
    {
        int price;
        if (focusIndex < 3)
            price = GetPrepareItemBucks(focusIndex);
        else if (focusIndex == 3)
            price = Player.Instance().QuickItemPrice417;
        else
            price = Player.Instance().QuickItemPrice418;
        // The bait lesson's item is free (ItemPurchasePopup).
        if (!HelpMgr.Instance().CheckPlayingTalk(9) && !Player.Instance().Change_Bucks(-price))
        {
            popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return;
        }
        itemPurchasePopup.ShowPopup(focusIndex, price);
    }

    public int[] GetRodRepairCost(RodData rod)
    {
        return new int[] { GetRepairCost(rod.repairMaxPrice, rod.CurDuration, rod.CurMaxDuration) };
    }

    public int[] GetLineRepairCost(LineData line)
    {
        return new int[] { GetRepairCost(line.repairMaxPrice, line.CurDuration, line.CurMaxDuration) };
    }

    /// <summary>
    /// Same rule as the inventory: each started point of lost durability costs its share of a full repair.
    /// </summary>
    int GetRepairCost(float repairMaxPrice, float cur, float max)
    {
        if (cur >= max)
            return 0;
        return Mathf.CeilToInt(repairMaxPrice * (Mathf.CeilToInt(max - cur) / max));
    }

    public void BuyRod(RodData rod, int selectIndex)
    {
        BuyEquip(0, rod.id, rod.coins, rod.bucks, ShopInvenMgr.Instance.IsBucksBuyRod(rod.id), rod.id + 1000000);
    }

    public void BuyLine(LineData line, int selectIndex)
    {
        BuyEquip(1, line.id, line.coins, line.bucks, ShopInvenMgr.Instance.IsBucksBuyLine(line.id), line.id + 1000000);
    }

    public void BuyLure(LureData lure, int selectIndex)
    {
        BuyEquip(2, lure.id, lure.coins, lure.bucks, ShopInvenMgr.Instance.IsBucksBuyLure(lure.id), lure.id + 1000000);
    }

    public void BuyReel(ReelData reel, int selectIndex)
    {
        BuyEquip(3, reel.id, 0, reel.bucks, true, reel.id - 800 + 1000400);
    }

    /// <summary>
    /// Sends the equipment purchase (5004) when the balance covers the price; the reply adds and equips it.
    /// </summary>
    void BuyEquip(int type, int id, int coins, int bucks, bool byBucks, int shopIndex)
    {
        Player player = Player.Instance();
        int price = byBucks ? bucks : coins;
        bool enough = byBucks ? (int)player.Bucks >= price : player.Change_Coins_Check(-price);
        if (!enough)
        {
            popup_control.ShowGeneralPopup(byBucks ? 4 : 27, RF2UI_Popup_Control.PopupType.PB_YESNO);
            return;
        }
        facebook_json.m_Equip_type_i = type;
        facebook_json.m_Equip_id_i = id;
        facebook_json.m_Equip_buyType = byBucks ? 1 : 0;
        facebook_json.m_Equip_buyCount = 1;
        facebook_json.m_Equip_shopIndex = shopIndex;
        Support.StartIndicator();
        facebook_json.SetJsonData(5004, false);
    }

    /// <summary>
    /// Real-money product: handed to the platform store, whose completion sends 8001/8002.
    /// </summary>
    public void BuyBucks(int productID, int tabID, int price, string productName)
    {
        RechargePurchase purchase = RechargePurchase.Instance;
        purchase.miBuyProductID = productID;
        purchase.miBuyTabID = tabID;
        purchase.miBuyPrice = price;
        purchase.msBuyName = productName;
        Support.PurchaseItem(productID);
    }

    public void BuyMembership(RechargePurchase.RECHARGE_ID rechargeID)
    {
        BucksShopData data = RechargePurchase.Instance.GetMembershipData(rechargeID == RechargePurchase.RECHARGE_ID.RECHARGE_ID_MEMBERSHIP_30 ? 0 : 1);
        BuyBucks(data.productID, data.tabID, data.payAmount, data.productName);
    }

    /// <summary>
    /// Special package: handed to the platform store (completion sends 8004/8005); the popup's buy
    /// button is released again once the store has it.
    /// </summary>
    public void BuySpecialPackage(int packageIndex, int price)
    {
        RechargePurchase purchase = RechargePurchase.Instance;
        purchase.miBuyProductID = packageIndex;
        purchase.miBuyPrice = price;
        purchase.msBuyName = "specialpack_" + packageIndex;
        Support.PurchaseItem(packageIndex);
        SpecialPackageMgr.Instance().EndBuy();
    }

    /// <summary>
    /// Refreshes the rod, lure and reel models of the battle scene after an equipment change.
    /// </summary>
    public void ChangeBattleScene_ItemSkin()
    {
        if (GameMain.Instance().CurrentScene != GameMain.SceneNum.Battle)
            return;
        RodManager.Instance().ChangeRod();
        LureManager.Instance().ChangeLure();
        ReelSkin reelSkin = FindObjectOfType(typeof(ReelSkin)) as ReelSkin;
        if (reelSkin != null)
        {
            reelSkin.skinType = SettingData.Instance().reelSkinType;
            reelSkin.SetNomalSkin();
        }
        BattleUI.Instance().EquipmentWindow_grp.ChangeData();
    }

    /// <summary>
    /// Bonus of the equipped reel: 2 flick action, 3 flick time, 4 reel speed.
    /// </summary>
    public float GetReelPlus(int kind)
    {
        ReelData reel = Player.Instance().Inventory.GetEquipReelData();
        if (reel == null)
            return 0f;
        switch (kind)
        {
            case 2: return reel.flickActionPlus;
            case 3: return reel.flickTimePlus;
            case 4: return reel.reelPerfPlus;
        }
        return 0f;
    }

    public void SetItemSlotCount()
    {
        Prepare_grp.m_PrepareWindow.UpdateItemCount();
    }
    #endregion

    #region Battle gauges
    Transform ReelRoot()
    {
        return BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel");
    }

    void SetBattlePhase(bool showMeter, bool showGauge)
    {
        TensionGague_grp.Meter_grp.SetActive(showMeter);
        TensionGague_grp.Tension_gauge.gameObject.SetActive(showGauge);
        TensionGague_grp.Lable_Fish_HP.gameObject.SetActive(showGauge);
    }

    /// <summary>
    /// Idle: no meter, no gauge.
    /// </summary>
    public void ShowBattleBase()
    {
        SetBattlePhase(false, false);
        TensionGague_grp.Tension_warning.SetActive(false);
        TensionGague_grp.Tansion_redCircel.SetActive(false);
    }

    public void ShowBattleCast()
    {
        SetBattlePhase(true, false);
    }

    public void ShowBattleLure()
    {
        SetBattlePhase(true, false);
        TensionGague_grp.Lable_Ft.gameObject.SetActive(true);
    }

    public void ShowBattleGauge()
    {
        SetBattlePhase(false, true);
        TensionGague_grp.Lable_Ft.gameObject.SetActive(true);
    }

    public void ShowMeterFt(bool bShow)
    {
        TensionGague_grp.Meter_grp.SetActive(bShow);
    }

    public void SetLineFeet(int feet)
    {
        TensionGague_grp.Lable_Ft.text = feet + " " + m_SourceTextData.GetFt();
    }

    public void SetLineFeetMeter(int feet)
    {
        TensionGague_grp.Label_Meter_Ft.text = feet.ToString();
    }

    /// <summary>
    /// value is the tension over the player's maximum; 1 or more warns that the line is about to snap.
    /// </summary>
    public void SetTensionValue(float value, bool fastReel = false)
    {
        TensionGague_grp.Tension_gauge.fillAmount = Mathf.Clamp01(value);
        TensionGague_grp.Tension_warning.SetActive(value >= 1f);
        TensionGague_grp.Tansion_redCircel.SetActive(fastReel);
    }

    /// <summary>
    /// Guard prompt: 0 none, 1 the fish starts its guard (block it), 2 the fish guards.
    /// </summary>
    public void SetTensionBarGuard(int guardState)
    {
        if (guardState == 0)
        {
            TensionGague_grp.crazyIndicator.HideCrazy();
            BattleUI.Instance().BlockCrazy_indicator.SetActive(false);
        }
        else if (guardState == 1)
        {
            TensionGague_grp.crazyIndicator.StartCrazy();
        }
        else
        {
            TensionGague_grp.crazyIndicator.goCrazy.SetActive(true);
        }
    }

    /// <summary>
    /// Fish state marker: 0 calm, 1 pulling, 2 raging.
    /// </summary>
    public void SetFishStateBlueRed(int state)
    {
        for (int i = 0; i < TensionGague_grp.SprIndicateFish.Length; i++)
            TensionGague_grp.SprIndicateFish[i].gameObject.SetActive(i == state);
    }

    /// <summary>
    /// Grade badge of the hooked fish; 99 (an item) shows none.
    /// </summary>
    public void SetTensionFishGrade(int grade)
    {
        for (int i = 0; i < TensionGague_grp.FishGarde_grp.Length; i++)
            TensionGague_grp.FishGarde_grp[i].SetActive(i == grade);
    }

    /// <summary>
    /// Shows the hooked fish (showType 1, model objName) or item (0) on the gauge.
    /// </summary>
    public void ShowOnGaugeFish(int showType, string objName, int fishID)
    {
        TensionGague_grp.Lable_FishName.gameObject.SetActive(true);
        FishPrf.SetActive(true);
        if (showType == 1)
        {
            FishData fish = GameData.Instance().fishData;
            SetTensionFishGrade(GlobalData.Instance().GetGrade(fish.Size, fish.baseSize, fish.level));
            if (!makeFishInstance)
            {
                GameObject model = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", GlobalData.Instance().GetFishLoadPathFromID(fishID).prefabPath);
                model.name = objName;
                model.transform.parent = FishPrf.transform;
                model.transform.localPosition = Vector3.zero;
                makeFishInstance = true;
            }
        }
    }

    public void ShowOffGaugeFish()
    {
        TensionGague_grp.Lable_FishName.gameObject.SetActive(false);
        FishPrf.SetActive(false);
    }

    public void ViewTentionHelpFocus(bool bShow)
    {
        TensionGague_grp.HelpFocus.SetActive(bShow);
    }

    public void ShowOffSetTheHookSlider()
    {
        GameObject slider = ReelRoot().FindChild("SetTheHook_Slider").gameObject;
        slider.SetActive(false);
        slider.GetComponent<BattleSliderEvent>().ShowOFFSetTheHook();
    }

    /// <summary>
    /// The full set-the-hook gauge was spent by the drag: the power mode starts with its animation.
    /// </summary>
    public void ShowFever()
    {
        Player.Instance().SetTheHookBarValue = 0f;
        TensionGague_grp.FeverGauge.SetValue(0f);
        SetTheHook_grp.SetActive(true);
        FlickActionManager.Instance().SetFlickActionNew();
        FlickActionManager.Instance().FlickActionStart();
        ReelRoot().FindChild("Reel_Panel").GetComponent<VFX_ReelFlickAction>().SetFlickVagentte(true);
        facebook_json.BattleLogUsePowerup();
    }

    /// <summary>
    /// End of the set-the-hook animation: the power mode's timer runs from here.
    /// </summary>
    public void ShowFlickAction()
    {
        SetTheHook_grp.SetActive(false);
        FlickActionManager.Instance().bFlickAction_Before = false;
        ReelRoot().FindChild("Reel_Panel").GetComponent<VFX_ReelFlickAction>().SetFlick(true);
        TensionGague_grp.Meter_grp.GetComponent<VFX_MeterFlickAction>()._isFlick = true;
        if (Player.Instance().UseOneLuckyItem)
            Buff_Middle_grp[2].SetActive(true);
    }

    public void ShowOFF_FlickAction()
    {
        VFX_ReelFlickAction reelFlick = ReelRoot().FindChild("Reel_Panel").GetComponent<VFX_ReelFlickAction>();
        reelFlick.SetFlickVagentte(false);
        reelFlick.SetFlick(false);
        TensionGague_grp.Meter_grp.GetComponent<VFX_MeterFlickAction>()._isFlickEnd = true;
    }

    public void InitMeterFlickAction()
    {
        TensionGague_grp.Meter_grp.GetComponent<VFX_MeterFlickAction>().InitMeter();
        ReelRoot().FindChild("Reel_Panel").GetComponent<VFX_ReelFlickAction>().InitReelFlickAction();
    }

    /// <summary>
    /// Brings the set-the-hook gauge back after the power mode or the battle.
    /// </summary>
    public void RestoreSetTheHook()
    {
        SetTheHook_grp.SetActive(false);
        TensionGague_grp.FeverDrag.SetActive(false);
        TensionGague_grp.FeverGauge.gameObject.SetActive(true);
        TensionGague_grp.FeverGauge.SetValue(Player.Instance().SetTheHookBarValue);
    }

    /// <summary>
    /// Item buff icons: kind -1 refreshes all three, bShow false hides them.
    /// </summary>
    public void SetBuffIcon(int kind, bool bShow = true)
    {
        for (int i = 0; i < BuffIconView_Grp.Length; i++)
        {
            if (kind >= 0 && i != kind)
                continue;
            ItemData item = Player.Instance().Inventory.GetItemDataFromID(BuffItemID(i));
            BuffIconView_Grp[i].SetCount(item != null ? item.Quantity : 0);
            BuffIconView_Grp[i].Show(bShow, IsBuffOn(i));
        }
    }

    static int BuffItemID(int icon)
    {
        return icon == 0 ? 409 : (icon == 1 ? 410 : 408);
    }

    static bool IsBuffOn(int icon)
    {
        Player player = Player.Instance();
        return icon == 0 ? player.UsePeromon : (icon == 1 ? player.UseLuckyItem : player.UseReelItem);
    }

    public void ShowSwipeNew()
    {
        Swipe_grp.SetActive(true);
    }

    public void ShowSuccessNew()
    {
        Success_grp.SetActive(true);
    }

    /// <summary>
    /// Records the lost lure for its recovery and asks the server to recover it (5010).
    /// </summary>
    public void ShowConsumable_AutoReleaseHook()
    {
        LureData lure = Player.Instance().GetEquippedLureData();
        popup_control.LostLure = lure;
        popup_control.LostLureIndex = lure.longIndex;
        facebook_json.SendRecoverLure();
    }
    #endregion

    #region Battle result
    /// <summary>
    /// Catch of a fish: the values of the catch result (sent after the battle log) and the battle log.
    /// </summary>
    public void CheckNextExp_Fish()
    {
        GameData gameData = GameData.Instance();
        FishData fish = gameData.fishData;
        SetCatchResult((int)fish.id, gameData.FishSize, (int)fish.level, (fish.baseSize < fish.Size) ? 1 : 0);

        // What the catch hands on: the daily album, the rank quests and the map quest of this map.
        int fishID = (int)fish.id, map = gameData.mapIndex, mode = gameData.mapMode;
        if (DailyAlbum.Instance.isDailyFish(fishID, (int)fish.level))
            DailyAlbum.Instance.CheckDailyAlbum(fishID);
        rankQuest_Mamanger.QuestCheck_Type2(map, mode, (int)fish.level);
        rankQuest_Mamanger.QuestCheck_Type3(map, mode);
        rankQuest_Mamanger.QuestCheck_Type4(map, mode, fishID, fish.baseSize < fish.Size);
        rankQuest_Mamanger.QuestCheck_Type5(map, mode, gameData.FishSize);
        rankQuest_Mamanger.QuestCheck_Type8(map, mode, fishID);
        Player player = Player.Instance();
        if (player.GetMapQuestData(map, 1, mode) == fishID.ToString() && !player.CheckMapQuestMax(map, mode) && !player.GetMapQuestFishState_Clear(map, mode))
        {
            int[] caught = (mode == 0) ? player.MapQuest_FishEA_Normal : player.MapQuest_FishEA_Ex;
            int questID = popup_control.GetMapQuestID(map, mode);
            facebook_json.Game_ChangeQuestInfo(mode * 100 + map, questID, ++caught[map], 0, questID);
        }
    }

    public void CheckNextExp_Item(int fishID)
    {
        SetCatchResult(fishID, 0f, 0, 0);
    }

    void SetCatchResult(int fishID, float lbs, int grade, int isBigFish)
    {
        RF2Facebook_Json json = facebook_json;
        int exp = GameData.Instance().ExpPoint;
        json.mGame_GetCoin = 0;
        json.mGame_GetBuck = 0;
        json.mGame_FishID = fishID;
        json.mGame_FishLbs = lbs;
        json.mGame_GetExp = exp;
        json.mGame_Get408 = 0;
        json.mGame_Get409 = 0;
        json.mGame_Get410 = 0;
        json.mGame_FishGrade = grade;
        json.mGame_ISBigFish = isBigFish;
        json.m_Fish_Lbs = lbs;
        json.BattleLogSetResult(1, 0, 0, fishID, lbs, exp, 0, 0, 0);
    }

    /// <summary>
    /// Result panel of a caught item (fish ids 900 and up).
    /// </summary>
    public void CreateItemResultPanel()
    {
        BattleResult_grp.Result_Panel_grp[0].SetActive(false);
        BattleResult_grp.Result_Panel_grp[1].SetActive(true);
        BattleResult_grp.CatchItem_Label.text = GameData.Instance().fishData.Fishname;
    }

    public void RemoveITWeen(GameObject go)
    {
        iTween.Stop(go);
    }

    /// <summary>
    /// Fills and opens the result screen, and asks the friend/rival rankings of the fish (6006, 6024).
    /// </summary>
    public void ShowBattleResult()
    {
        GameData gameData = GameData.Instance();
        FishData fish = gameData.fishData;
        Player player = Player.Instance();
        bool isItem = (int)fish.id >= 900;

        bResultEnd = false;
        Root_grp[(int)eRoot_grp.BattleResultRoot].SetActive(true);
        BattleResult_grp.FrontPanel.SetActive(true);
        BattleResult_grp.Result_Panel_grp[0].SetActive(!isItem);
        BattleResult_grp.Result_Panel_grp[1].SetActive(isItem);
        BattleResult_grp.Exp_Bar_Slider.value = player.CurExp / player.NextExp;
        BattleResult_grp.Exp_Lv.text = (player.Rank + 1).ToString();
        if (isItem)
            return;

        float best = player.FishTanks.GetBesFishSize((int)fish.index);
        int grade = GlobalData.Instance().GetGrade(gameData.FishSize, fish.baseSize, fish.level);
        BattleResult_grp.FishName_Label.text = fish.Fishname;
        BattleResult_grp.Weight_value.text = string.Format("{0:f2}", gameData.FishSize);
        BattleResult_grp.Weight_lbs_label.text = m_SourceTextData.GetLbs();
        BattleResult_grp.BestWeight_value.text = string.Format("{0:f2}", Mathf.Max(best, gameData.FishSize));
        BattleResult_grp.NewRecord_icon.SetActive(gameData.FishSize > best);
        for (int i = 0; i < BattleResult_grp.Grade_grp.Length; i++)
            BattleResult_grp.Grade_grp[i].SetActive(i == grade);
        SetBattleResultFishTankInfo();

        facebook_json.m_FishID = (int)fish.id;
        facebook_json.m_Fish_Lbs = gameData.FishSize;
        facebook_json.m_bResult_Rank = true;
        facebook_json.SetJsonData(6006, false);
        DailyAlbum.Instance.CheckShowAlbum();
    }

    /// <summary>
    /// The friend (bFriend) or rival ranking of the result screen.
    /// </summary>
    public void ShowResultRank(bool bFriend)
    {
        BattleResult_grp.TapFriendRankActive.SetActive(bFriend);
        BattleResult_grp.TapFriendRankDeActive.SetActive(!bFriend);
        BattleResult_grp.TapRivalRankActive.SetActive(!bFriend);
        BattleResult_grp.TapRivalRankDeActive.SetActive(bFriend);
        facebook_json.SetFishRankInfo(BattleResult_grp.HighScore_grp, bFriend ? result_RankList_friend : result_RankList_rival);
    }

    /// <summary>
    /// Keep button: the fish goes into the tank (6007) when there is room; a full tank shows its notice.
    /// </summary>
    public bool CheckFishTank()
    {
        FishTank tank = Player.Instance().FishTanks;
        FishData fish = GameData.Instance().fishData;
        if (tank.GetFishCount() >= tank.MaxFishCount)
        {
            BattleResult_grp.goTankFull.SetActive(true);
            return false;
        }
        tank.AddFishDataTemp(fish);
        facebook_json.Game_FishTank_IN(fish.id.ToString(), string.Format("{0:f2}", fish.Size));
        SetBattleResultFishTankInfo();
        return true;
    }

    /// <summary>
    /// Shows the experience the catch gave, then ends the result (kind 0 kept, 1 photo, 2 released).
    /// </summary>
    public void ShowResultGetExp(int kind)
    {
        Player player = Player.Instance();
        BattleResult_grp.Exp_Value.text = "+" + facebook_json.mGame_GetExp;
        BattleResult_grp.Exp_Bar_Slider.value = player.CurExp / player.NextExp;
        BattleResult_grp.Exp_Lv.text = (player.Rank + 1).ToString();
        StartCoroutine(EndResultAfter(1f));
    }

    IEnumerator EndResultAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        bResultEnd = true;
    }

    public void ShowBattleResult_End()
    {
        Root_grp[(int)eRoot_grp.BattleResultRoot].SetActive(false);
        for (int i = 0; i < BattleResult_grp.Result_Panel_grp.Length; i++)
            BattleResult_grp.Result_Panel_grp[i].SetActive(false);
        BattleResult_grp.goTankFull.SetActive(false);
        Success_grp.SetActive(false);
        bResultEnd = false;
        Player player = Player.Instance();
        if (player.IsLevelUp)
        {
            // The catch's reply raised the rank: the rank-up panel shows the new level and energy.
            player.IsLevelUp = false;
            popup_control.Popup_RankUp_Panel.RankLV_Label.text = (player.Rank + 1).ToString();
            popup_control.Popup_RankUp_Panel.labEnergyValue.text = player.Energy.ToString();
            popup_control.Popup_Back.SetActive(true);
            popup_control.Popup_RankUp_Panel.Root.SetActive(true);
        }
    }

    /// <summary>
    /// A rival round's catch: the round ends after a short pause.
    /// </summary>
    public void ShowRivalBattleResult()
    {
        bResultEnd = false;
        Success_grp.SetActive(false);
        StartCoroutine(EndResultAfter(1f));
    }
    #endregion
}
