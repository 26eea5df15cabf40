using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby UI the main scene holds (RF2UI_Control with its popups, text tables and the panels a
/// language change refreshes), built for SettingsTests, PopupTests and UiTests.
/// </summary>
public abstract class UiAreaTest : GameTest
{
    // Text sections of Data/UI_SystemFont (getJsonObject) and its plain keys.
    static readonly string[] FontSections =
    {
        "AddFriends", "Aquarium", "Battle", "Champ", "Daily", "DailyAlbum", "FacebookFriends", "FishTank",
        "FishingFriends", "FriendshipPoint", "Inbox", "Login", "Membership", "Message", "PlayerInfo", "Prepare",
        "Quest", "RainbowPoint", "RankUp", "Result", "Reward", "RivalLeague", "SelectMap", "SellFish", "Setting",
        "SpotAlbumQuest", "Store", "Tournament", "invite", "SpecialDaily7"
    };
    /// <summary>
    /// Keys stored at the top level of the font table with no numeric suffix; each maps to
    /// Text(key, "", lang), for example "Title" to "Title.En" in language 1.
    /// </summary>
    static readonly string[] FontKeys =
    {
        "DailyMissionText", "DailyMissionTitle", "Inbox_Gift", "Inbox_Mail", "Inbox_MailYoucurrently",
        "Inbox_Mailwillbe", "Repair", "Setting_Lang", "Tip", "FreeCost", "IconName_0", "IconName_6", "IconName_9",
        "MainQuest_Map_All", "MainQuest_Map_Shop", "Notice_Close", "Notice_Go", "Notice_Nomore", "QuestAllClear", "RareFishInfo",
        "ReceiveAll", "SendAll", "Unlock_lv", "Title"
    };

    protected UiAreaTest()
    {
        // GlobalData.AppLanguage is static, so each test instance resets it to 1, the language
        // Text uses by default; a test that needs another language sets it before calling Lobby.
        GlobalData.AppLanguage = 1;
    }

    /// <summary>Text of a generated table entry: section, key and language, e.g. "Setting3.En".</summary>
    protected static string Text(string section, object key, int lang = 1)
    {
        // A key of "" gives a plain entry such as "Tip.En", while an int key gives an indexed one
        // such as "Popup32.En".
        return section + key + "." + GlobalData.langStrPath[lang];
    }

    /// <summary>
    /// Builds a JSON object with consecutive numeric keys starting at from; Section("Popup", 1, 1,
    /// 2) gives {"1":"Popup1.En","2":"Popup2.En"}.
    /// </summary>
    static string Section(string name, int lang, int from, int count)
    {
        return "{" + string.Join(",", Enumerable.Range(from, count).Select(k => "\"" + k + "\":\"" + Text(name, k, lang) + "\"")) + "}";
    }

    /// <summary>
    /// Builds a JSON array indexed from 0, so element k holds Text(name, k, lang); Text("RankName",
    /// 7) is element 7 of the RankName list.
    /// </summary>
    static string List(string name, int lang, int count)
    {
        return "[" + string.Join(",", Enumerable.Range(0, count).Select(k => "\"" + Text(name, k, lang) + "\"")) + "]";
    }

    /// <summary>
    /// The language tables the game reads through FileIO/Resources: UI texts, popup messages
    /// (Data/Popup keys are message number + 1), source texts, tips and the language list.
    /// </summary>
    protected static void TextTables(int lang)
    {
        // Language folder name that each per-language resource path ends with.
        string l = GlobalData.langStrPath[lang];
        StringBuilder root = new StringBuilder("{");
        // Every section gets keys 0 to 59 followed by a trailing comma, which the plain-key list
        // appended next relies on before the closing brace.
        foreach (string s in FontSections)
        {
            root.Append("\"" + s + "\":" + Section(s, lang, 0, 60) + ",");
        }
        root.Append(string.Join(",", FontKeys.Select(k => "\"" + k + "\":\"" + Text(k, "", lang) + "\"")) + "}");
        EngineLoop.Content["Data/UI_SystemFont/" + l] = new TextAsset(root.ToString());

        // TrimEnd drops the closing brace of keys 1 to 130 so that four high message numbers can
        // be appended. Each is stored one above its number, so message 10110 sits under "10111".
        string popup = Section("Popup", lang, 1, 130).TrimEnd('}') + ","
            + string.Join(",", new[] { 10110, 10111, 10122, 10127 }.Select(n => "\"" + (n + 1) + "\":\"" + Text("Popup", n + 1, lang) + "\"")) + "}";
        EngineLoop.Content["Data/Popup/" + l] = new TextAsset(popup);

        // Source texts hold fixed-length arrays, for example 8 map names and 41 rank names, plus a
        // single Purchase string.
        EngineLoop.Content["Data/SourceText/" + l] = new TextAsset("{\"MapName\":" + List("MapName", lang, 8)
            + ",\"TimeFormat\":" + List("Time", lang, 4) + ",\"RankName\":" + List("RankName", lang, 41)
            + ",\"EquipTxt\":" + List("Equip", lang, 10) + ",\"Purchase\":\"" + Text("Purchase", "", lang) + "\",\"Mode_Normal\":\"\"}");
        EngineLoop.Content["Data/Tip/" + l] = new TextAsset("{\"Normal\":" + List("Tip", lang, 64) + ",\"Name\":" + List("TipName", lang, 12)
            + ",\"Text\":" + List("TipText", lang, 12) + ",\"QuestTip\":" + List("QuestTip", lang, 4) + "}");
        // The language list has no language folder and is always filled with language-1 texts for
        // 10 languages.
        EngineLoop.Content["Data/Lang"] = new TextAsset("{\"LanguageTxt\":" + List("LangTxt", 1, 10) + ",\"LanguageName\":" + List("LangName", 1, 10) + "}");
    }

    /// <summary>
    /// A prefab: an active object under an inactive holder, so it wakes only when instantiated.
    /// </summary>
    protected static T Prefab<T>(string name = null) where T : Component
    {
        // Unity does not wake components on an object whose parent is inactive, so the component's
        // startup runs only in an instantiated clone.
        GameObject holder = new GameObject("prefabs");
        holder.SetActive(false);
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.transform.parent = holder.transform;
        T c = go.AddComponent<T>();
        Wire(c, go);
        return c;
    }

    /// <summary>
    /// The lobby's UI root: GlobalData, GameMain, the popup control with the general and reward
    /// popups, PopupManager, the text stores with their tables loaded in the app language, the
    /// panels a language change refreshes, and RF2UI_Control with its network client.
    /// </summary>
    protected RF2UI_Control Lobby()
    {
        // Tables are written first in the current AppLanguage, which is why the language must be
        // set before Lobby is called.
        TextTables(GlobalData.AppLanguage);
        Make<GlobalData>();
        Make<GameMain>();
        Make<SettingData>();
        Make<SoundManager>();
        // Reads the Adbrix singleton's Instance; ToString only turns that read into a statement.
        MonoSingleton<Analytics.Adbrix>.Instance.ToString();

        // The reward popup starts hidden, the state the tests expect.
        LobbyPopupsAndTexts().Popup_Reward_Panel.SetActive(false);
        Scene<RivalManager>();
        Scene<SpecialPackageMgr>();

        FriendEvent friends = Scene<FriendEvent>();
        // RF2UI_Control shares its GameObject with the FriendEvent.
        RF2UI_Control ui = friends.gameObject.AddComponent<RF2UI_Control>();
        Wire(ui, ui.gameObject, 16);
        // One frame lets the new UI run its startup before the test touches it.
        EngineLoop.Step();
        return ui;
    }

    /// <summary>A sound asset of that name and length.</summary>
    protected static AudioClip Clip(string name, float seconds = 2f)
    {
        AudioClip clip = new AudioClip { name = name };
        // GetSetMethod(true) also returns a non-public setter, which lets the clip report the
        // requested length.
        typeof(AudioClip).GetProperty("length").GetSetMethod(true).Invoke(clip, new object[] { seconds });
        return clip;
    }
}

/// <summary>
/// Lobby-level UI tests, each built on the object graph that Lobby returns.
/// </summary>
public class UiTests : UiAreaTest
{
    /// <summary>
    /// Language 4 shows the title whatever isHideEtc is, while language 5 with isHideEtc set leaves
    /// the label empty.
    /// </summary>
    [Theory]
    [InlineData(4, false, true)]
    [InlineData(4, true, true)]
    [InlineData(5, true, false)]
    public void LobbyLabelsShowTheirTextInTheAppLanguageOnceTheLobbyStarts(int lang, bool hideEtc, bool shown)
    {
        GlobalData.AppLanguage = lang;
        Lobby();
        MyLocalize localize = Make<MyLocalize>();
        UILabel label = localize.gameObject.AddComponent<UILabel>();
        localize.keyValue = "Title";
        localize.isHideEtc = hideEtc;

        EngineLoop.Step();

        // The expected text is "Title" + "." + the language folder, exactly the value TextTables
        // stored.
        Assert.Equal(shown ? Text("Title", "", lang) : "", label.text);
    }

    [Fact]
    public void TheTopBarShowsTheBalancesLevelTrophyAndNickname()
    {
        Lobby();
        GameMain.Instance().NICKNAME = "Angler";
        Player player = Player.Instance();
        player.Coins = 1500;
        player.Bucks = 40;
        player.Energy = 30;
        player.MaxEnergy = 30;
        player.NextExp = 100;
        player.HotTimeEndTime = 0;
        // Rank 23 with 50 of 100 experience should show as "Lv 24", a half-full slider and only
        // trophy 4.
        player.rankMan.SetCurRank4001(23, 50, 500);
        PlayerInfoUI bar = Scene<PlayerInfoUI>();

        EngineLoop.Step();
        // The balance changes after the first frame, so the later assert proves the bar updates on
        // later frames and not just at start.
        player.Coins = 1200;
        EngineLoop.Step();

        Assert.Equal("1200", bar.lb_Coin.text);
        Assert.Equal("40", bar.lb_Bucks.text);
        Assert.Equal("Lv 24", bar.lb_playerLv.text);
        Assert.Equal("Angler", bar.lb_UserNickName.text);
        Assert.Equal(0.5f, bar.Player_Exp_Slider.value);
        Assert.Equal(new[] { 4 }, Enumerable.Range(0, 8).Where(i => bar.Trophy_grp[i].activeSelf));
        Assert.False(bar.GoHotTime.activeSelf);
    }

    /// <summary>
    /// EnergyTime lies 125500 past the server time and shows as "02:05". At the maximum the timer
    /// reads "MAX", and above it the count is capped at "30/30" with the surplus, such as "+ 2", in
    /// the timer slot.
    /// </summary>
    [Theory]
    [InlineData(12, "12/30", "02:05")]
    [InlineData(30, "30/30", "MAX")]
    [InlineData(32, "30/30", "+ 2")]
    public void TheEnergyBarShowsTheRefillTimeBelowTheMaximumAndTheSurplusAboveIt(int energy, string count, string timer)
    {
        RF2UI_Control ui = Lobby();
        ui.selectMapControl = Make<SelectMapControl_New>();
        // Spend code 2 selects spendEnergy[2], which the bar shows as "-5".
        ui.selectMapControl.SpendEnergyCode = 2;
        ui.spendEnergy[2] = 5;
        Player player = Player.Instance();
        player.Energy = energy;
        player.MaxEnergy = 30;
        player.EnergyTimeServer = 1000000;
        player.EnergyDeltaTime = 0;
        player.EnergyTime = 1000000 + 125500;
        InfoEnergyBar bar = Scene<InfoEnergyBar>();

        EngineLoop.Step();

        Assert.Equal(count, bar.lb_ticketCount.text);
        Assert.Equal(timer, bar.lb_ticketTimer.text);
        Assert.Equal("-5", bar.lb_spendEnergyValue.text);
    }

    [Fact]
    public void TheMoneyBarFollowsTheBalances()
    {
        Lobby();
        Player player = Player.Instance();
        player.Coins = 10;
        player.Bucks = 3;
        // Energy 31 against a maximum of 30 gives "30/30" with "+ 1" as the surplus.
        player.Energy = 31;
        player.MaxEnergy = 30;
        InfoMoneyBar bar = Scene<InfoMoneyBar>();
        EngineLoop.Step();

        player.Coins = 700;
        player.Bucks = 9;
        EngineLoop.Step();

        Assert.Equal("700", bar.lb_Coin.text);
        Assert.Equal("9", bar.lb_Bucks.text);
        Assert.Equal("30/30", bar.lb_ticketCount.text);
        Assert.Equal("+ 1", bar.lb_ticketTimer.text);
    }

    [Fact]
    public void TheTopBarsPlusButtonOpensTheEnergyStoreOnceLoadingHasEnded()
    {
        GameServer server = Server();
        RF2UI_Control ui = Lobby();
        PlayerInfoUI bar = Scene<PlayerInfoUI>();
        bar.mUIControl = ui;
        // While loading has not ended, the click must neither open the store nor send a request. A
        // single 6015 request at the end shows that only the second click acted.
        GameMain.Instance().LoadingEnd = false;

        bar.OnClickButton(new GameObject("166_Plus_btn_ticket"));
        EngineLoop.Run(0.3f);
        Assert.False(RechargePurchase.Instance.IsActive);
        GameMain.Instance().LoadingEnd = true;
        bar.OnClickButton(new GameObject("166_Plus_btn_ticket"));
        EngineLoop.Run(0.3f);

        Assert.True(RechargePurchase.Instance.IsActive);
        Assert.Single(server.RequestsFor(6015));
    }

    [Fact]
    public void ThePlayerInfoShowsTheEquippedGearWithTheLureBonusesAndCloses()
    {
        // Item rows for the equipped rod, line and lure, with the names the info panel reads from
        // the English name tables.
        EngineLoop.Content["Data/ItemData/Rod"] = new TextAsset("{\"101\":[1,0,0,100,0,20,35,2,\"rod\",150]}");
        EngineLoop.Content["Data/ItemData/Line"] = new TextAsset("{\"201\":[1,0,0,100,0,20,18,1,\"line\",10,30,42.7,1,150]}");
        EngineLoop.Content["Data/ItemData/Lure"] = new TextAsset("{\"301\":[1,0,0,100,0,1,50,4,0,0,0,0,0,\"lure\",1,2,3,4,5,6,7,8,9,10,\"d\",0,0,0,0,1]}");
        EngineLoop.Content["Data/RodName/En"] = new TextAsset("{\"101\":[\"Rod\",\"0\",\"1\"]}");
        EngineLoop.Content["Data/LineName/En"] = new TextAsset("{\"201\":[\"Line\",\"0\",\"1\"]}");
        EngineLoop.Content["Data/LureName/En"] = new TextAsset("{\"301\":[\"Lure\",\"0\",\"1\"]}");
        RF2UI_Control ui = Lobby();
        Player player = Player.Instance();
        player.Inventory.Reset();
        player.Inventory.EquipRodByID(101);
        player.Inventory.EquipLineByID(201);
        player.Inventory.EquipLureByID(301);
        player.PlusLimit = 3;
        player.rankMan.SetCurRank4001(7, 30, 300);
        player.NextExp = 60;
        // Built with Prefab so that the panel's startup runs only in the clone the click creates.
        ui.pref_PlayerInfo = Prefab<PlyaerInfo_Panel2>("PlayerInfo").gameObject;
        ui.UI_Root_prefab_Popup = new GameObject("UI Root_prefab_Popup");
        PlayerInfoUI bar = Scene<PlayerInfoUI>();
        bar.mUIControl = ui;

        bar.OnClickButton(new GameObject("167_info_btn"));
        PlyaerInfo_Panel2 info = UnityEngine.Object.FindObjectOfType(typeof(PlyaerInfo_Panel2)) as PlyaerInfo_Panel2;

        // Stats show the base value, then a coloured bonus on the next line; the line row's 42.7
        // appears as 42.
        Assert.Equal("35\n[7DF7FF](+4)[-]", info.playerSTR.text);
        Assert.Equal("18", info.playerTEN.text);
        Assert.Equal("42\n[7DF7FF](+3)[-]", info.playerLength.text);
        // Experience 30 from the rank call over NextExp 60.
        Assert.Equal("30/60", info.EXP_Value.text);
        Assert.Equal(Text("RankName", 7), info.Rank_Label.text);
        Assert.True(info.Trophy_grp[1].activeSelf);
        info.PlayerInfoBtnClick(new GameObject("2_xBtn_PlayerInfo"));
        EngineLoop.Step();
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // checks that the close button destroyed the panel.
        Assert.True(info == null);
    }

    [Fact]
    public void TheEtcMenuOpensAndClosesAndKeepsTheSettingsShutDuringAPurchase()
    {
        RF2UI_Control ui = Lobby();
        // Instantiate names a copy with a "(Clone)" suffix, which the final Find looks for.
        ui.popup_control.popupPrefabs = new[] { new GameObject("Popup_Setting") };
        EtcButton2 etc = Scene<EtcButton2>();
        Assert.False(etc.goButtons.activeSelf);

        etc.OnClickEtc(new GameObject("197_etc_btn"));
        Assert.True(etc.goButtons.activeSelf && etc.goMask.activeSelf);
        etc.OnClickMask();
        Assert.False(etc.goButtons.activeSelf || etc.goMask.activeSelf);
        // With the recharge panel open, the options button must not create the settings popup.
        RechargePurchase.Instance.Recharge_Panel.SetActive(true);
        etc.OnClickEtc(new GameObject("147_Option_btn"));

        Assert.Null(GameObject.Find("Popup_Setting(Clone)"));
    }

    [Theory]
    [InlineData(1f, true)]
    [InlineData(0.5f, false)]
    public void AFullTankOffersSellAllInPlaceOfItsBar(float tank, bool sellAll)
    {
        RF2UI_Control ui = Lobby();
        ResultFPandPT result = ui.m_UI_SystemFont.mResultFPandPT;
        GameObject sellAllButton = new GameObject("AllSellBtn");
        // The sell-all label is moved under a fresh AllSellBtn object, so that object's active
        // flag shows what CheckAllSellBtn did to the label's parent.
        result.allSellLabel.transform.parent = sellAllButton.transform;
        ui.BattleResult_grp.Tank_ProgressBar.value = tank;

        result.CheckAllSellBtn();

        // A tank value of 1 shows sell-all and hides the bar, while 0.5 does the reverse.
        Assert.Equal(sellAll, sellAllButton.activeSelf);
        Assert.Equal(!sellAll, ui.BattleResult_grp.Tank_ProgressBar.gameObject.activeSelf);
    }

    [Fact]
    public void TheResultPanelHidesItsWidgetsWhileTheStoreIsOpen()
    {
        RF2UI_Control ui = Lobby();
        ResultFPandPT result = ui.m_UI_SystemFont.mResultFPandPT;
        Player.Instance().Coins = 77;
        AquariumUI aquarium = Scene<AquariumUI>();
        aquarium.goAquariumPanel.SetActive(false);
        aquarium.mAquaDetail = Scene<AquaDetail>();
        aquarium.mAquaDetail.gameObject.SetActive(false);
        result.gameObject.SetActive(true);
        // The result widgets should stay hidden while the store is open and return with the coin
        // balance once it closes.
        RechargePurchase.Instance.Recharge_Panel.SetActive(true);

        EngineLoop.Step();
        Assert.All(result.EnableObj, o => Assert.False(o.activeSelf));
        RechargePurchase.Instance.Recharge_Panel.SetActive(false);
        EngineLoop.Step();

        Assert.All(result.EnableObj, o => Assert.True(o.activeSelf));
        Assert.Equal("77", result.mValue_Coins_Bucks[0].text);
    }

    /// <summary>The help dialogue with its text table: "topic_index" lines and the speaker's name.</summary>
    HelpMgr Help(params bool[] complete)
    {
        // 24 topics with 10 lines each, keyed "topic_line" with the text "talk topic_line".
        EngineLoop.Content["Data/Help/En"] = new TextAsset("{\"char_name\":\"Captain\","
            + string.Join(",", Enumerable.Range(0, 24).SelectMany(t => Enumerable.Range(0, 10).Select(i => "\"" + t + "_" + i + "\":\"talk " + t + "_" + i + "\""))) + "}");
        HelpMgr help = Scene<HelpMgr>();
        help.isCompleteHelp = new bool[24];
        // Given flags are copied from index 0; the rest stay false.
        complete.CopyTo(help.isCompleteHelp, 0);
        help.goWelcome.SetActive(false);
        help.goTalk.SetActive(false);
        help.Help_Panel.SetActive(false);
        return help;
    }

    [Fact]
    public void TheWelcomeTalkRunsLineByLineAndLeadsIntoTheMapSelectTalk()
    {
        HelpMgr help = Help();
        Lobby();

        help.StartTalk(0);
        Assert.Equal("talk 0_0", help.labTextValueWelcome.text);
        Assert.Equal("Captain", help.labNameWelcome.text);
        help.OnClickTalk();
        Assert.Equal("talk 0_1", help.labTextValueWelcome.text);
        help.OnClickTalk();

        Assert.True(help.isCompleteHelp[0]);
        Assert.True(help.CheckPlayingTalk(1));
        Assert.True(help.goTalk.activeSelf);
        Assert.False(help.goWelcome.activeSelf);
        Assert.Equal("talk 1_0", help.labTextValueTalk.text);
    }

    /// <summary>Plays a talk to its last line.</summary>
    static void TalkThrough(HelpMgr help, int topic, int lines)
    {
        help.StartTalk(topic);
        for (int i = 1; i < lines; i++)
        {
            help.OnClickTalk();
        }
        help.OnClickTalk();
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void AHelpTalkPastTheTutorialEndsOnceTheServerHasRecordedIt(int ret, bool recorded)
    {
        GameServer server = Server();
        // Reply to request 4014; ret 1 is taken as recorded and ret 0 as not.
        server.Replies[4014] = "{\"ret\":" + ret + ",\"error\":0,\"data\":{}}";
        // Flags 0 to 8 mark the tutorial done, so topic 17 may run.
        HelpMgr help = Help(new bool[9] { true, true, true, true, true, true, true, true, true });
        RF2UI_Control ui = Lobby();

        TalkThrough(help, 17, 3);
        Assert.True(RunUntil(() => server.RequestsFor(4014).Any()));
        // The request carries the topic plus one, so topic 17 is sent as helpNum 18.
        Assert.Contains("\"helpNum\":18", server.RequestsFor(4014).Single());
        EngineLoop.Run(0.5f);

        Assert.Equal(recorded, help.isCompleteHelp[17]);
        Assert.Equal(!recorded, help.Help_Panel.activeSelf);
        // When the server does not record the talk, the panel stays open and popup message 32
        // shows.
        Assert.Equal(!recorded, PopupShows(ui, Text("Popup", 32)));
    }

    /// <summary>
    /// Topic 9 waits for flag 8, while topic 8 itself starts either way.
    /// </summary>
    [Theory]
    [InlineData(9, false, false)]
    [InlineData(8, false, true)]
    [InlineData(9, true, true)]
    public void TalksPastTheTutorialWaitUntilTheTutorialIsDone(int topic, bool tutorialDone, bool starts)
    {
        HelpMgr help = Help();
        help.isCompleteHelp[8] = tutorialDone;
        Lobby();

        help.StartTalk(topic);

        Assert.Equal(starts, help.CheckPlayingTalk(topic));
        Assert.Equal(starts, help.Help_Panel.activeSelf);
    }

    [Fact]
    public void AFinishedTalkDoesNotStartAgain()
    {
        HelpMgr help = Help();
        Lobby();
        TalkThrough(help, 2, 3);
        Assert.True(help.isCompleteHelp[2]);

        // A second start of a completed topic leaves the panel closed.
        help.StartTalk(2);

        Assert.False(help.Help_Panel.activeSelf);
    }

    /// <summary>
    /// With flags set below completeUpTo, the first pending talk is 0, 1 or 17, and none once 18
    /// flags are set. Topics 9 to 16 are passed over at rank 3.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    [InlineData(9, 17)]
    [InlineData(18, -1)]
    public void TheMapSelectStartsTheFirstPendingTalkOnceNoticesAndPackagesAreDone(int completeUpTo, int expected)
    {
        HelpMgr help = Help();
        for (int i = 0; i < completeUpTo; i++)
        {
            help.isCompleteHelp[i] = true;
        }
        Lobby();
        Player.Instance().rankMan.SetCurRank4001(3, 0, 0);
        NoticeMgr notices = Scene<NoticeMgr>();
        SpecialPackageMgr.Instance().bIsEndView = true;

        // Notices have not ended yet, so this first check must not start a talk.
        help.CheckSelectMapHelp();
        Assert.False(help.IsPlayingTalk());
        notices.bEndNotice = true;
        help.CheckSelectMapHelp();

        Assert.Equal(expected >= 0, help.IsPlayingTalk());
        if (expected >= 0)
        {
            Assert.True(help.CheckPlayingTalk(expected));
        }
    }

    /// <summary>
    /// Five points raise the bar by 0.05: 0.5 becomes 0.55, while 0.98 is capped at 1 and marks the
    /// gauge full.
    /// </summary>
    [Theory]
    [InlineData(0.5f, 5, 0.55f, false)]
    [InlineData(0.98f, 5, 1f, true)]
    public void HookSetPointsFlyIntoTheFeverGaugeAndTheEffectEnds(float before, int points, float after, bool full)
    {
        RF2UI_Control ui = Lobby();
        FeverGauge gauge = Scene<FeverGauge>();
        UISlider slider = gauge.gameObject.AddComponent<UISlider>();
        slider.value = before;
        gauge.duration = 0.1f;
        ui.TensionGague_grp.FeverGauge = gauge;
        ui.TensionGague_grp.FeverGaugeFullGrp = Scene<VFX_SetTheHook_GaugeFull>();
        ui.TensionGague_grp.FeverGaugeFullGrp.gameObject.SetActive(false);
        VFX_SetTheHook_GaugeGet effect = Scene<VFX_SetTheHook_GaugeGet>();
        // The point labels are placed under the effect and its gauge object with these names;
        // label is the one whose text the test reads.
        GameObject labelPos = new GameObject("GetPoint_Label_pos");
        labelPos.transform.parent = effect.transform;
        UILabel label = new GameObject("GetPoint_Label").AddComponent<UILabel>();
        label.transform.parent = labelPos.transform;
        new GameObject("GetPoint_Gauge_Label").AddComponent<UILabel>().transform.parent = effect.GetPointGauge.transform;
        Player.Instance().SetTheHookBarValue = before;

        effect.ShowGetPointEffect(points, new GameObject("HookPoint").transform);
        Assert.Equal("+" + points, label.text);
        EngineLoop.Run(0.6f);

        Assert.Equal(after, (float)Player.Instance().SetTheHookBarValue, 4);
        Assert.Equal(after, slider.value, 4);
        Assert.Equal(full, ui.TensionGague_grp.FeverGaugeFullGrp._isFull);
        // The effect hides itself within a further second.
        Assert.True(RunUntil(() => !effect.gameObject.activeSelf, 1f));
    }

    [Fact]
    public void TheSwipeBannerSlidesInAndOutThenHidesItself()
    {
        Lobby();
        iTween_TXT_Swipe_ani banner = Scene<iTween_TXT_Swipe_ani>();
        // An empty clip array, so the banner has no sounds to play.
        banner._SFXclip = new AudioClip[0];
        GameObject text = banner._TransformTarget[0];
        banner.gameObject.SetActive(false);

        banner.gameObject.SetActive(true);
        EngineLoop.Run(0.6f);
        // After 0.6 s the text has slid in to x = 0; after another 0.6 s it rests at -750 and the
        // banner is inactive.
        Assert.Equal(0f, text.transform.localPosition.x, 3);
        EngineLoop.Run(0.6f);

        Assert.False(banner.gameObject.activeSelf);
        Assert.Equal(-750f, text.transform.localPosition.x);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void AnEffectSoundPlaysAfterItsDelayUnlessCancelled(bool cancel, bool played)
    {
        Lobby();
        SoundManager sounds = SoundManager.Instance();
        sounds.soundClips[(int)SoundManager.eSoundIndex.BoxBounce] = Clip("BoxBounce");
        EffectPlayer player = Scene<EffectPlayer>();
        player.playClip = SoundManager.eSoundIndex.BoxBounce;
        player.delay = 0.5f;

        // With a 0.5 s delay nothing plays at 0.3 s; by 0.7 s the clip plays unless Cancel was set
        // in between.
        player.Play();
        EngineLoop.Run(0.3f);
        Assert.DoesNotContain(sounds.GetComponents<AudioSource>(), s => s.isPlaying);
        player.Cancel = cancel;
        EngineLoop.Run(0.4f);

        Assert.Equal(played, sounds.GetComponents<AudioSource>().Any(s => s.isPlaying));
    }

    [Theory]
    [InlineData(250, 1000)]
    [InlineData(2, 1000)]
    [InlineData(5, 100)]
    public void TheGamesChancesComeUpAtTheirOdds(int count, int total)
    {
        const int draws = 200000;
        int hits = Enumerable.Range(0, draws).Count(_ => ExtRandom<int>.Chance(count, total));

        // Five standard deviations either side: a fair draw misses it about once in two million
        // runs, while one count more or less on the small odds (3 or 1 in 1000, 6 or 4 in 100)
        // still falls outside.
        double odds = count / (double)total;
        // For 2 in 1000: odds 0.002, spread 5·sqrt(0.002·0.998/200000) ≈ 0.0005, so the range is
        // 0.0015 to 0.0025.
        double spread = 5 * Math.Sqrt(odds * (1 - odds) / draws);
        Assert.InRange(hits / (double)draws, odds - spread, odds + spread);
    }

    [Fact]
    public void ChoiceAndNextCoverEveryValueEvenly()
    {
        // Each of 4 choices expects 25000 of 100000 draws, and each of 100 rolls expects 1000; a
        // roll outside 0 to 99 would throw on the array index.
        int[] picks = new int[4];
        int[] rolls = new int[100];
        for (int i = 0; i < 100000; i++)
        {
            picks[ExtRandom<int>.Choice(new[] { 0, 1, 2, 3 })]++;
            rolls[WellRandom.Well512.Next(0, 100)]++;
        }

        Assert.All(picks, n => Assert.InRange(n, 23000, 27000));
        Assert.All(rolls, n => Assert.InRange(n, 700, 1300));
    }

    [Fact]
    public void TheBackKeyClosesTheScreenOnTopAndWithNothingOpenAsksToQuit()
    {
        RF2UI_Control ui = Lobby();
        // The back key is tested in the map-select scene, set through the private curScene field.
        SetField(GameMain.Instance(), "curScene", GameMain.SceneNum.MapSelect);
        // The lobby's popups and screens, closed as the scene holds them.
        RF2UI_Popup_Control popups = ui.popup_control;
        ui.itemPurchasePopup = Hidden("ItemPurchasePopup").AddComponent<ItemPurchasePopup>();
        popups.popup_AccountMgr = Hidden("AccountMgr").AddComponent<AccountMgr>();
        popups.popup_FriendEquip = Hidden("Friend_Equip").AddComponent<Friend_Equip>();
        popups.popup_TournamentPrize = Hidden("TournamentPrize").AddComponent<TournamentPrizePopup>();
        popups.popup_TournamentRanking = Hidden("TournamentRanking").AddComponent<TournamentRankingPopup>();
        popups.Popup_googlePlay.Root.SetActive(false);
        popups.Popup_030_Queset_Panel.Root.SetActive(false);
        Make<NoticeMgr>().NoticePopupPanel = Hidden("NoticePopupPanel").AddComponent<UIPanel>();
        Make<DailyAlbum>().DailyAlbumPanel = Hidden("DailyAlbumPanel");
        SpecialPackageMgr.Instance().PackagePopupPanel.gameObject.SetActive(false);
        ui.rival_Manager.rivalBattleWinLose = Hidden("WinLose").AddComponent<RivalBattlFinalResult>();
        // The fish tank root is held before ReOpenFishTank opens it, and ShowFriendPointPopup then
        // puts the friend popup on top.
        GameObject tank = ui.Root_grp[(int)RF2UI_Control.eRoot_grp.FishTankRoot];
        ui.ReOpenFishTank();
        ui.ShowFriendPointPopup();

        // The first Escape closes only the friend popup and leaves the tank open, and the second
        // closes the tank. The third, with nothing open, shows quit message 82.
        EngineLoop.ReleaseKey(KeyCode.Escape);
        EngineLoop.Step();
        Assert.False(ui.firend_Manager.Friend_Panel_Popup[0].activeSelf);
        Assert.True(tank.activeSelf);
        EngineLoop.ReleaseKey(KeyCode.Escape);
        EngineLoop.Step();
        Assert.False(tank.activeSelf);
        Assert.False(popups.Popup_General_Panel.Root.activeSelf);
        EngineLoop.ReleaseKey(KeyCode.Escape);
        EngineLoop.Step();

        Assert.True(PopupShows(ui, Text("Popup", 82)));
    }

    [Fact]
    public void AchievementCountersSavedAreLoadedBackAtTheNextLogin()
    {
        GameCenterData.fishingCount = 12;
        GameCenterData.trashCanCount = 3;
        GameCenterData.rivalTopCount = 7;
        FileIO.Instance().AchivementSave();
        // Counters are zeroed after saving, so matching values after the load must come from
        // storage.
        GameCenterData.fishingCount = 0;
        GameCenterData.trashCanCount = 0;
        GameCenterData.rivalTopCount = 0;

        FileIO.Instance().AchivementLoad();

        Assert.Equal(new[] { 12, 3, 7 }, new[] { GameCenterData.fishingCount, GameCenterData.trashCanCount, GameCenterData.rivalTopCount });
    }
}
