using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Owns the popups laid over the screens: the general message popup (text by number from
/// PopupManager, OK or YES/NO buttons), the reward popup, the quest window and the smaller
/// panels. A YES/NO answer goes back to whoever asked: PopupManager's result for popups it
/// opened, the asking screen's OnYes/OnPopupYes/OnClickPopup, or the step the message number
/// stands for.
/// </summary>
public class RF2UI_Popup_Control : MonoBehaviour
{
    public enum PopupType
    {
        PB_OK,
        PB_YESNO,
    }

    public PopupManager mPopupManager;

    /// <summary>
    /// Popups made at run time are placed under PopupPoint's parent, at PopupPoint's transform.
    /// </summary>
    public GameObject PopupPoint;
    /// <summary>
    /// Dimmed backdrop that blocks the screen behind a popup.
    /// </summary>
    public GameObject Popup_Back;
    public UISprite Popup_Back_Sprite;

    public UIAtlas Localize_01_UI;
    public UIAtlas Localize_02_UI;

    public Class_Popup_General_Panel Popup_General_Panel = new Class_Popup_General_Panel();
    public Class_Popup_Upgrade_Panel Popup_Upgrade_Panel = new Class_Popup_Upgrade_Panel();
    public Class_Popup_030_Queset_Panel Popup_030_Queset_Panel = new Class_Popup_030_Queset_Panel();
    public Class_Popup_googlePlay Popup_googlePlay = new Class_Popup_googlePlay();
    public Class_Popup_GotchaPoint_Panel Popup_GotchaPoint_Panel = new Class_Popup_GotchaPoint_Panel();

    // These four are registered by their panels (SellFish_Panel, Pause_Panel, Present_Panel,
    // RankUp_Panel) when those wake, so they stay null until then.
    public Class_Popup_SellFish_Panel Popup_SellFish_Panel;
    public Class_Popup_Pause_Panel Popup_Pause_Panel;
    public Class_Popup_Present_Panel Popup_Present_Panel;
    public Class_Popup_RankUp_Panel Popup_RankUp_Panel;

    /// <summary>
    /// Reward popup: one icon per reward kind (0 coins, 1 bucks, 7 energy, ...) and the amount.
    /// </summary>
    public GameObject Popup_Reward_Panel;
    public GameObject[] RewardPopup_Icon;
    public UILabel RewardPopup_Value;

    public Friend_Equip popup_FriendEquip;
    public TournamentPrizePopup popup_TournamentPrize;
    public TournamentRankingPopup popup_TournamentRanking;
    public MembershipPopup popup_Membership;
    public AccountMgr popup_AccountMgr;
    public GotchaUpPopup popup_GotchaUp;
    public OpenMapPopup popup_OpenMap;
    public RepairPanel popup_Repair;

    /// <summary>
    /// Prefabs of the popups made on demand, indexed by POPUP_KIND.
    /// </summary>
    public GameObject[] popupPrefabs;

    /// <summary>
    /// Effects played when a purchase popup is confirmed, indexed by
    /// RF2UI_Control.BuyGetEffectKind.
    /// </summary>
    public VFX_GetReward[] BuyGetEffect;

    /// <summary>
    /// Quest notices that came while the quest window was closed; CheckBackKeyQuest_030 shows them
    /// one by one.
    /// </summary>
    public List<Class_QuestShowLIst> showQuestList;

    /// <summary>
    /// State of the battle's failed step (cSystemFailed): 0 waiting, 1 idle, 2 and 7 check the
    /// lure, 3 and 5 open the store, 4 done.
    /// </summary>
    public int m_iPopupState;
    /// <summary>
    /// Why the battle was lost: 1 the line snapped, 2 the fish got away.
    /// </summary>
    public int m_iPopupState_Battle;

    public int pause_show_state;
    public bool pause_end;

    /// <summary>
    /// Map id (mode in the hundreds) that goQuestMap goes fishing at.
    /// </summary>
    public int m_iGoQuestMapIndex;

    /// <summary>
    /// The lure lost in the last failed battle and its inventory index, for its recovery (5010).
    /// </summary>
    public LureData LostLure;
    public long LostLureIndex;

    // General popup: the message number shown (-1 for a text given by the caller) and its buttons.
    int m_iGeneralPopupNum = -1;
    PopupType m_eGeneralPopupType;

    // Set before a popup whose answer finishes something: 0 daily album renewal, 1 upgrade, 3
    // repair.
    int m_iPopupComplete = -1;
    int m_iBuyGetEffectKind = -1;
    int m_iBuyKind = -1;
    int m_iEquipBuyType = -1;

    int m_iRepairRodID;
    int m_iRepairLineID;
    int m_iRepairCost;
    int m_iRepairKind;
    int m_iSellFishKind;

    MapFishInfo m_MapFishInfo;
    Dictionary<int, GameObject> madePopups = new Dictionary<int, GameObject>();

    #region General popup
    public void ShowGeneralPopup(int msgNum, PopupType type)
    {
        OpenGeneralPopup(type, mPopupManager.GetPopupMessage(msgNum), 0);
        m_iGeneralPopupNum = msgNum;
    }

    public void ShowGeneralPopup(PopupType type, string msg)
    {
        ShowGeneralPopup(type, msg, 0);
    }

    /// <summary>
    /// Shows a text the caller made. labelKind 0 writes it on the normal label, any other value
    /// on the centred one.
    /// </summary>
    public void ShowGeneralPopup(PopupType type, string msg, int labelKind)
    {
        OpenGeneralPopup(type, msg, labelKind);
        m_iGeneralPopupNum = -1;
    }

    /// <summary>
    /// A mail reward message: rewardType below 0 shows the message alone, otherwise the reward's
    /// name and amount under it. A currency claimed from the mail (900 coins, 901 bucks, 902
    /// energy, 903 friendship points) is credited here, as the gotcha result does.
    /// </summary>
    public void ShowGeneralPopup_Mail(int msgNum, PopupType type, int rewardType, int amount)
    {
        ShowGeneralPopup(msgNum, type);
        if (rewardType >= 0)
        {
            ShowRewardLine(rewardType, "x " + amount);
        }
        Player player = Player.Instance();
        if (rewardType == 900) player.Coins += amount;
        else if (rewardType == 901) player.Bucks += amount;
        else if (rewardType == 902) player.Energy += amount;
        else if (rewardType == 903) RF2UI_Control.instance().firend_Manager.SetFriendship_Point((int)player.FriendPoint + amount);
    }

    /// <summary>
    /// A gift taken from the inbox: the mail message with the kind of the gift.
    /// </summary>
    public void ShowGeneralPopup_Inbox(int getItem)
    {
        ShowGeneralPopup(88, PopupType.PB_OK);
        ShowRewardLine(getItem, string.Empty);
    }

    public void ShowGeneralPopup_Request(string nickName)
    {
        ShowGeneralPopup(PopupType.PB_OK, mPopupManager.GetPopupMessage(69).Replace("@", nickName));
    }

    public void ShowSendGiftSuccessPopup(string nickName)
    {
        ShowGeneralPopup(PopupType.PB_OK, mPopupManager.GetPopupMessage(64).Replace("@", nickName));
    }

    void OpenGeneralPopup(PopupType type, string msg, int labelKind)
    {
        Class_Popup_General_Panel panel = Popup_General_Panel;
        m_eGeneralPopupType = type;

        panel.text_Label.gameObject.SetActive(labelKind == 0);
        panel.text_Label_Center.gameObject.SetActive(labelKind != 0);
        if (labelKind == 0)
        {
            panel.text_Label.text = msg;
        }
        else
        {
            panel.text_Label_Center.text = msg;
        }
        panel.text_Label2.gameObject.SetActive(false);
        panel.text_Label2_EA.gameObject.SetActive(false);

        // btn_grp[0] and [1] are YES and NO, btn_grp[2] the single OK.
        panel.btn_grp[0].SetActive(type == PopupType.PB_YESNO);
        panel.btn_grp[1].SetActive(type == PopupType.PB_YESNO);
        panel.btn_grp[2].SetActive(type == PopupType.PB_OK);

        // The gotcha points an upgrade earns are shown on the popup that follows the upgrade.
        if (panel.goPlusRpoint != null)
        {
            bool showPoint = m_iPopupComplete == 1 && panel.mIPlusRpoint > 0;
            panel.goPlusRpoint.SetActive(showPoint);
            if (showPoint)
            {
                panel.labPlusRPoint.text = "+" + panel.mIPlusRpoint;
            }
        }

        panel.Root.SetActive(true);
        panel.Tween_scale_panel.ResetToBeginning();
        panel.Tween_scale_panel.PlayForward();
    }

    void ShowRewardLine(int rewardType, string countText)
    {
        UI_SystemFont font = RF2UI_Control.instance().m_UI_SystemFont;
        string name;
        if (rewardType == 900)
            name = font.GetCoins();
        else if (rewardType == 901)
            name = font.GetBucks();
        else if (rewardType == 902)
            name = font.GetEnergy();
        else
            name = font.GetItem();

        Popup_General_Panel.text_Label2.text = name;
        Popup_General_Panel.text_Label2.gameObject.SetActive(true);
        Popup_General_Panel.text_Label2_EA.text = countText;
        Popup_General_Panel.text_Label2_EA.gameObject.SetActive(countText.Length > 0);
    }

    /// <summary>
    /// Button target of the general popup's buttons.
    /// </summary>
    public void OnClickGeneralPopup(GameObject btn)
    {
        SetPopup_KeyPressEvent(btn.name);
    }

    /// <summary>
    /// Presses the general popup's button of that name: "2_positive_btn" is YES (or the single
    /// OK), "2_negative_btn" is NO.
    /// </summary>
    public void SetPopup_KeyPressEvent(string btnName)
    {
        if (!Popup_General_Panel.Root.activeSelf)
            return;

        bool bYes = btnName == "2_positive_btn";
        Popup_General_Panel.Root.SetActive(false);

        // A popup that PopupManager opened is answered through its result: an OK popup with its
        // button type PB_OK (what cSystemIdle waits for), a YES/NO popup with PR_YES or PR_NO.
        if (mPopupManager.Enabled)
        {
            if (m_eGeneralPopupType == PopupType.PB_OK)
                mPopupManager.result = (int)PopupWindowUI.ButtonType.PB_OK;
            else
                mPopupManager.result = bYes ? (int)PopupWindowUI.PopupResult.PR_YES : (int)PopupWindowUI.PopupResult.PR_NO;
        }

        if (m_iGeneralPopupNum < 0)
            AnswerTextPopup(bYes);
        else
            AnswerNumberPopup(m_iGeneralPopupNum, bYes);

        if (m_eGeneralPopupType == PopupType.PB_OK)
            FinishPurchase();

        m_iPopupComplete = -1;

        // The lost fight's message or offer (cSystemFailed's popup states 1 and 4) was closed.
        if (m_iPopupState > 0 && StateManager.Instance() != null && StateManager.Instance().gameState == eState.state_Failed)
            StateManager.Instance().ChangeState(eState.state_Idle);
    }

    /// <summary>
    /// Texts come from four screens: a YES/NO from the rival battle's stop question or the bucks
    /// purchase confirmation, an OK from the upgrade result of the gotcha or get-item screen.
    /// </summary>
    void AnswerTextPopup(bool bYes)
    {
        if (m_eGeneralPopupType == PopupType.PB_YESNO)
        {
            if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
                BattleUI.Instance().rivalBattleUI.OnClickPopup(bYes);
            else
                RechargePurchase.Instance.OnYes(bYes);
        }
        else if (GotchaUI.Instance != null && NGUITools.GetActive(GotchaUI.Instance.result.gameObject))
        {
            GotchaUI.Instance.result.OnYes(true);
        }
        else if (GetItemUI.Instance != null && NGUITools.GetActive(GetItemUI.Instance.result.gameObject))
        {
            GetItemUI.Instance.result.OnYes(true);
        }
    }

    /// <summary>
    /// What a numbered YES/NO question asks for: 4 too few bucks, 27 and the inventory's
    /// need-coins too few coins, 71 too little energy, 9 and 28 a broken rod or line, 10122 a
    /// paid daily album renewal, 10126 a new account link and 10127 replacing the account (both
    /// answered by the account popup), 70 a Facebook login, 81 quitting.
    /// </summary>
    void AnswerNumberPopup(int msgNum, bool bYes)
    {
        RF2UI_Control ui = RF2UI_Control.instance();

        if (msgNum == 10126 || msgNum == 10127)
        {
            popup_AccountMgr.OnPopupYes(bYes);
            return;
        }
        if (!bYes || m_eGeneralPopupType != PopupType.PB_YESNO)
            return;

        if (msgNum == 4)
            ui.ShowRechargeBucks();
        else if (msgNum == 27 || msgNum == (int)EN_TEXT_TABLE.ETT_PAGE_INVENTORY_NEED_COINS)
            ui.ShowRechargeCoin();
        else if (msgNum == 71)
            ui.ShowRechargeEnergy();
        else if (msgNum == 9 || msgNum == 28)
            ui.ShowStore(0);
        else if (msgNum == 10122 && m_iPopupComplete == 0)
            DailyAlbum.Instance.RenewBucks();
        else if (msgNum == 70)
            Support.LoginFacebookInGame();
        else if (msgNum == 81)
            Application.Quit();
        else if (msgNum == 96)
            ui.BuyMap();    // a locked map offered for bucks
    }

    /// <summary>
    /// After the OK of a purchase message: the effect of what was bought, the refreshed shop item
    /// and the reward sound.
    /// </summary>
    void FinishPurchase()
    {
        if (m_iBuyGetEffectKind >= 0 && m_iBuyGetEffectKind < BuyGetEffect.Length)
        {
            BuyGetEffect[m_iBuyGetEffectKind].ShowEffect(PopupPoint.transform.position);
        }

        if (m_iEquipBuyType >= 0 && ShopInvenMgr.Instance != null)
        {
            switch (m_iEquipBuyType)
            {
            case 0:
                ShopInvenMgr.Instance.ChangeCurrentRodInfo();
                break;
            case 1:
                ShopInvenMgr.Instance.ChangeCurrentLineInfo();
                break;
            case 2:
                ShopInvenMgr.Instance.ChangeCurrentLureInfo();
                break;
            case 3:
                ShopInvenMgr.Instance.ChangeCurrentReelInfo();
                break;
            }
            if (FishingShop.Instance != null)
            {
                FishingShop.Instance.ReflashItemInfo();
            }
        }

        if (m_iBuyKind >= 0)
        {
            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
        }

        m_iBuyGetEffectKind = -1;
        m_iEquipBuyType = -1;
        m_iBuyKind = -1;
    }

    public void SetPopupComplete(int kind)
    {
        m_iPopupComplete = kind;
    }

    /// <summary>
    /// Gotcha points the selected gear's next upgrade earns, shown on the upgrade's popup.
    /// </summary>
    public void SetPlusGotchaPointByUpgrade(int point)
    {
        Popup_General_Panel.mIPlusRpoint = point;
    }

    public void SetBuyGetEffectKind(int kind)
    {
        m_iBuyGetEffectKind = kind;
    }

    /// <summary>
    /// Marks the next OK message as closing a purchase; kind is what was paid with (0 coins, 1
    /// bucks).
    /// </summary>
    public void SetBuyKind(int kind)
    {
        m_iBuyKind = kind;
    }

    /// <summary>
    /// equipType 0 rod, 1 line, 2 lure, 3 reel: its shop view is refreshed after the purchase
    /// message; buyType is the currency paid.
    /// </summary>
    public void SetEquipBuyType(int equipType, int buyType)
    {
        m_iEquipBuyType = equipType;
        SetBuyKind(buyType);
    }
    #endregion

    #region Reward popup
    public bool IsPopupShow
    {
        get { return Popup_Reward_Panel.activeSelf; }
    }

    public void SetRewardPopupIcon(int kind)
    {
        for (int i = 0; i < RewardPopup_Icon.Length; i++)
        {
            RewardPopup_Icon[i].SetActive(i == kind);
        }
    }

    public void SetRewardPopup_Value(string value)
    {
        RewardPopup_Value.text = value;
    }

    /// <summary>
    /// Opens the reward popup with the icon and value set before; bShowValue false shows the
    /// icon alone.
    /// </summary>
    public void ShowRewardPopup(bool bShowValue)
    {
        RewardPopup_Value.gameObject.SetActive(bShowValue);
        Popup_Reward_Panel.SetActive(true);
        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
    }

    /// <summary>
    /// The battle's reward step: the reward popup with the icon of that kind.
    /// </summary>
    public void ShowRewardWindow(int kind)
    {
        SetRewardPopupIcon(kind);
        ShowRewardPopup(true);
    }

    /// <summary>
    /// Button target of the reward popup.
    /// </summary>
    public void CloseRewardPopup()
    {
        Popup_Reward_Panel.SetActive(false);
    }

    public void ShowGetFreeBucksPopup(int bucks)
    {
        SetRewardPopupIcon(1);
        SetRewardPopup_Value(bucks.ToString());
        ShowRewardPopup(true);
    }
    #endregion

    #region Quest window
    /// <summary>
    /// showKind 1 shows the main quest, 0 a map's quests and 2 a map quest that was cleared; a map
    /// quest row is selected (two rows per map, day then night).
    /// </summary>
    public void ShowQuest_030_Window(int showKind, int mapIndex, int mapMode)
    {
        int selectedItem = (showKind == 1) ? -1 : mapIndex * 2 + mapMode;
        Popup_030_Queset_Panel.Root.GetComponent<QuestWindow>().ShowQuestWindow(mapIndex, mapMode, selectedItem);
    }

    /// <summary>
    /// Closes the quest window and then shows the next queued quest notice, if any. Returns
    /// whether the window was open.
    /// </summary>
    public bool CheckBackKeyQuest_030()
    {
        if (!Popup_030_Queset_Panel.Root.activeSelf)
            return false;

        Popup_030_Queset_Panel.Root.SetActive(false);

        if (showQuestList != null && showQuestList.Count > 0)
        {
            Class_QuestShowLIst next = showQuestList[0];
            showQuestList.RemoveAt(0);
            ShowQuest_030_Window(next.showKind, next.m_mapIndex, next.m_mapMode);
        }
        return true;
    }

    public void ClickGoMainQuest(bool isGoShop)
    {
        Popup_030_Queset_Panel.Root.SetActive(false);

        if (isGoShop)
        {
            RF2UI_Control.instance().ShowStoreQuest();
        }
        else
        {
            m_iGoQuestMapIndex = RF2UI_Control.instance().rankQuest_Mamanger.GetCurrentMainQuestMap();
            goQuestMap();
        }
    }

    public void ClickGoMapQuest(int mapIndex, int mapMode)
    {
        Popup_030_Queset_Panel.Root.SetActive(false);

        m_iGoQuestMapIndex = GlobalData.Instance().GetMapID(mapIndex, mapMode);
        goQuestMap();
    }

    /// <summary>
    /// Goes fishing at m_iGoQuestMapIndex, in the mode its id holds.
    /// </summary>
    public void goQuestMap()
    {
        RF2UI_Control ui = RF2UI_Control.instance();
        bool bDay = GlobalData.Instance().IsDayMode(m_iGoQuestMapIndex);

        ui.m_bIsTournament = false;
        ui.selectMapControl.setState(GlobalData.Instance().GetMapIDNoneMode(m_iGoQuestMapIndex), bDay);
        ui.OnClickGoFishing(bDay ? (int)Player.eAreaMode.Normal : (int)Player.eAreaMode.Expert);
    }

    /// <summary>
    /// Claims the main quest's reward; the reply (6020) opens the reward popup set here.
    /// </summary>
    public void ReceiveMainQuest()
    {
        RankQuestManager quest = RF2UI_Control.instance().rankQuest_Mamanger;
        SetRewardPopupIcon(quest.GetRewardID());
        SetRewardPopup_Value(quest.GetRewardValue());
        quest.RankQuestChange_Next();
    }

    /// <summary>
    /// Claims the reward of the map's current quest (6020 with qEnd 1, qType mode × 100 + map).
    /// </summary>
    public void ReceiveMapQuest(int mapIndex, int mapMode)
    {
        Player player = Player.Instance();
        SetRewardPopupIcon(player.GetMapQuesRewardKind(mapIndex, mapMode));
        SetRewardPopup_Value(player.GetMapQuestData(mapIndex, 3, mapMode));

        int questID = GetMapQuestID(mapIndex, mapMode);
        int questCount = int.Parse(player.GetMapQuestData(mapIndex, 2, mapMode));
        RF2UI_Control.instance().facebook_json.Game_ChangeQuestInfo(mapMode * 100 + mapIndex, questID, questCount, 1, questID);
    }

    /// <summary>
    /// The map quest tables are keyed by quest id; the current quest is the row with the map
    /// index, fish and catch count (columns 0 to 2) that Player reports.
    /// </summary>
    public int GetMapQuestID(int mapIndex, int mapMode)
    {
        Player player = Player.Instance();
        Dictionary<string, object> table = FileIO.Instance().loadJsonDataTxt(mapMode == 0 ? "Data/MapQuest_N/Data" : "Data/MapQuest_E/Data");
        foreach (KeyValuePair<string, object> pair in table)
        {
            List<object> row = pair.Value as List<object>;
            if (row[0].ToString() == player.GetMapQuestData(mapIndex, 0, mapMode)
                && row[1].ToString() == player.GetMapQuestData(mapIndex, 1, mapMode)
                && row[2].ToString() == player.GetMapQuestData(mapIndex, 2, mapMode))
            {
                return int.Parse(pair.Key);
            }
        }
        return -1;
    }
    #endregion

    #region Spot album
    public void ShowSpotAlbum(int mapIndex)
    {
        GameObject go = NGUITools.AddChild(PopupPoint.transform.parent.gameObject,
            AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/Map_Fish/", "MapFishInfo"));
        m_MapFishInfo = go.GetComponent<MapFishInfo>();
        m_MapFishInfo.InitItem(mapIndex);
    }

    /// <summary>
    /// The spot album's quest moved on; the open album shows the new mission.
    /// </summary>
    public void ChangeSpotAlbumQuest()
    {
        if (m_MapFishInfo != null)
        {
            m_MapFishInfo.SetMissionInfo();
        }
    }
    #endregion

    #region Battle pause and sell fish
    /// <summary>
    /// Opens the pause panel; pause_show_state 0 lets the next update play its opening tween.
    /// </summary>
    public void ShowQuestInfoWindow_Pause(int state)
    {
        pause_show_state = state;
        pause_end = false;

        Player player = Player.Instance();
        Popup_Pause_Panel.CoinBucks_Label[0].text = player.Coins.ToString();
        Popup_Pause_Panel.CoinBucks_Label[1].text = player.Bucks.ToString();
        Popup_Pause_Panel.Root.SetActive(true);
    }

    /// <summary>
    /// Runs every frame of the pause: plays the opening tween once, and ends the pause when
    /// pause_end is set (the equipment change made during the pause was saved).
    /// </summary>
    public void ShowQuestInfoWindow_Pause_Update()
    {
        if (pause_show_state == 0)
        {
            pause_show_state = 1;
            Popup_Pause_Panel.Tween_scale_panel.ResetToBeginning();
            Popup_Pause_Panel.Tween_scale_panel.PlayForward();
        }

        if (pause_end)
        {
            pause_end = false;
            Popup_Pause_Panel.Root.SetActive(false);
            StateManager.Instance().ChangePrevState();
        }
    }

    /// <summary>
    /// Pause panel buttons: positive goes on with the battle, negative gives it up.
    /// </summary>
    public void OnClickQuestInfo(GameObject btn)
    {
        Popup_Pause_Panel.Root.SetActive(false);

        if (btn.name == "2_positive_btn")
            StateManager.Instance().ChangePrevState();
        else if (btn.name == "2_negative_btn")
            StateManager.Instance().ChangeState(eState.state_Idle);
    }

    /// <summary>
    /// kind 0 asks whether to go back to the harbour.
    /// </summary>
    public void ShowSellFish(int kind)
    {
        m_iSellFishKind = kind;
        Popup_SellFish_Panel.Root.SetActive(true);
        Popup_SellFish_Panel.Tween_scale_panel.ResetToBeginning();
        Popup_SellFish_Panel.Tween_scale_panel.PlayForward();
    }

    public void OnClickSellFish(GameObject btn)
    {
        Popup_SellFish_Panel.Root.SetActive(false);

        if (btn.name == "2_positive_btn" && m_iSellFishKind == 0)
        {
            // Asked by the result screen's sell-all (JustSellFish): the tank's fish are sold on the way back.
            if (BattleUI.Instance().JustSellFish)
                RF2UI_Control.instance().SellAllFish();
            BattleUI.Instance().BattleUI_BackBTN();
        }
        else
        {
            BattleUI.Instance().JustSellFish = false;
            BattleUI.Instance().BackClick = true;
        }
    }

    public void OnClickPresent(GameObject btn)
    {
        Popup_Present_Panel.Root.SetActive(false);
    }
    #endregion

    #region Rank up and map open
    /// <summary>
    /// Rank-up panel closed: the gotcha grade popup follows when the rank reached a new gotcha
    /// tier, and its close calls AfterRankUp.
    /// </summary>
    public void OnClickQuestRankUp(GameObject btn)
    {
        Popup_RankUp_Panel.Root.SetActive(false);

        popup_GotchaUp.currentRank = Player.Instance().Rank;
        if (popup_GotchaUp.IsGotchaUp())
            popup_GotchaUp.ShowPopup();
        else
            AfterRankUp();
    }

    /// <summary>
    /// End of the rank-up popups: the rank is kept as the one the next rank-up compares with, and
    /// a map that the new rank opens is shown (its close calls CloseOpenMapPopup).
    /// </summary>
    public void AfterRankUp()
    {
        int rank = Player.Instance().Rank;
        int map = System.Array.FindIndex(RF2UI_Control.instance().aRequireRank, r => r > popup_GotchaUp.beforeRank && r <= rank);
        popup_GotchaUp.beforeRank = rank;
        if (map >= 0)
        {
            popup_OpenMap.ShowPopup(true, map);
            return;
        }
        Popup_Back.SetActive(false);
    }

    /// <summary>
    /// A map bought in the shop; mapID has its mode in the hundreds.
    /// </summary>
    public void ShowBuyMapOpen(int mapID)
    {
        popup_OpenMap.ShowPopup(false, mapID);
    }

    /// <summary>
    /// The map opened by a rank-up was shown; the select map shows it open.
    /// </summary>
    public void CloseOpenMapPopup()
    {
        Popup_Back.SetActive(false);
        RF2UI_Control.instance().RefreshSelectMap();
    }

    public void Close_UpgradePopup()
    {
        Popup_Upgrade_Panel.Root.SetActive(false);
        Popup_Back.SetActive(false);
    }
    #endregion

    #region Repair
    /// <summary>
    /// Rod and line to repair together, paid with coin coins.
    /// </summary>
    public void SetAllRepairValue_Coin(int rodID, int lineID, int coin)
    {
        m_iRepairRodID = rodID;
        m_iRepairLineID = lineID;
        m_iRepairCost = coin;
    }

    /// <summary>
    /// kind 0 repairs the rod, 1 the line, 99 both.
    /// </summary>
    public void ShowRepairPopup(int kind, int cost)
    {
        m_iRepairKind = kind;
        popup_Repair.ShowPopup(cost);
    }

    /// <summary>
    /// YES sends the repair (5009); a side left at -1 is not repaired.
    /// </summary>
    public void ClickRepair(bool bYes)
    {
        popup_Repair.gameObject.SetActive(false);
        if (!bYes)
            return;

        if (!Player.Instance().Change_Coins_Check(-m_iRepairCost))
        {
            ShowGeneralPopup(27, PopupType.PB_YESNO);
            return;
        }

        RF2Facebook_Json json = RF2UI_Control.instance().facebook_json;
        json.m_iEquip_Rid = (m_iRepairKind == 1) ? -1 : m_iRepairRodID;
        json.m_iEquip_Lid = (m_iRepairKind == 0) ? -1 : m_iRepairLineID;
        json.m_Equip_coin_bucks_type_i = 0;
        Support.StartIndicator();
        json.SetJsonData(5009, false);
    }
    #endregion

    #region Other popups
    public void ShowFriendEquip(string nickName)
    {
        popup_FriendEquip.ShowUserEquip(nickName);
    }

    public void ShowTournamentReward()
    {
        popup_TournamentPrize.ShowPopup();
    }

    public void ShowTournamentRanking()
    {
        popup_TournamentRanking.ShowPopup();
    }

    /// <summary>
    /// Closes an open tournament prize or ranking popup; returns whether one was open.
    /// </summary>
    public bool CheckBackKeyTournament()
    {
        bool closed = false;
        if (popup_TournamentRanking.gameObject.activeSelf)
        {
            popup_TournamentRanking.gameObject.SetActive(false);
            closed = true;
        }
        if (popup_TournamentPrize.gameObject.activeSelf)
        {
            popup_TournamentPrize.gameObject.SetActive(false);
            closed = true;
        }
        return closed;
    }

    public void OpenMembershipPopup()
    {
        popup_Membership.OpenPopup();
    }

    public void ShowAccountMgrPopup()
    {
        popup_AccountMgr.OpnePopup();
    }

    public void ShowGotchaPointPopup()
    {
        UI_SystemFont font = RF2UI_Control.instance().m_UI_SystemFont;
        Class_Popup_GotchaPoint_Panel panel = Popup_GotchaPoint_Panel;

        panel.labPointInfo.text = font.GetRainbowPoint(0);
        panel.labHowTxt.text = font.GetRainbowPoint(1);
        panel.labHow.text = font.GetRainbowPoint(2);
        panel.labPointTxt.text = font.GetRainbowPoint(3);
        panel.labPointVaule.text = Player.Instance().GotchaPoint.ToString();
        panel.Root.SetActive(true);
    }

    public void ShowGooglePlayPopUp()
    {
        Popup_googlePlay.Root.SetActive(true);
    }

    /// <summary>
    /// Closes the Google Play popup if it is open; returns whether it was.
    /// </summary>
    public bool CheckGooglePopupBackKey()
    {
        if (!Popup_googlePlay.Root.activeSelf)
            return false;

        Popup_googlePlay.Root.SetActive(false);
        return true;
    }

    public void ShowSetting()
    {
        ShowMadePopup((int)POPUP_KIND.SETTING);
    }

    /// <summary>
    /// The setting popup, when open, shows the login or logout button of the current account.
    /// </summary>
    public void ChangeSettingLoginBtn()
    {
        GameObject setting;
        if (madePopups.TryGetValue((int)POPUP_KIND.SETTING, out setting))
        {
            setting.GetComponent<Setting_Phone_Panel>().SetLoginInOutBtn();
        }
    }

    /// <summary>
    /// Signs out of Facebook and goes back to the login choice.
    /// </summary>
    public void OnFacebookLogout()
    {
        FB.LogOut();
        Support.LoginFacebookInGame();
    }

    void ShowMadePopup(int kind)
    {
        if (madePopups.ContainsKey(kind))
            return;

        GameObject go = NGUITools.AddChild(PopupPoint.transform.parent.gameObject, popupPrefabs[kind]);
        go.transform.localPosition = PopupPoint.transform.localPosition;
        madePopups[kind] = go;
    }

    public void DestoryPopup(int kind)
    {
        GameObject go;
        if (madePopups.TryGetValue(kind, out go))
        {
            madePopups.Remove(kind);
            Destroy(go);
        }
    }
    #endregion
}
