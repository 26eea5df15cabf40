/*
 * Tests the rank quest and map quest flow: quest tables are loaded, the lobby is logged in, and
 * server replies are canned by request code before a UI action runs. The checks cover which
 * requests reach the server, how quest text, counts and rewards show on the map list, quest
 * window, cards and preview, and where Go buttons take the player. QuestLobby must run first,
 * since it loads the tables the quest manager reads. Many checks take an engine step or RunUntil
 * because summaries and replies land in later frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestTests : MapAreaTest
{
    // Rank quests: 1001 catch 4 fish on night spot 2 (map 102) for 50 bucks, 1002 reach level 5
    // for 300 coins.
    const string CatchOnNightSpot2 = "1,1,50,3,102,4,0,0";
    const string ReachLevel5 = "2,0,300,1,5,0,0,0";

    /// <summary>
    /// The map quest tables: spot 0 by day has two quests (fish 1 x5 for 100 coins, fish 2 x3 for
    /// 200 bucks), spot 2 by night one (fish 7 x2).
    /// </summary>
    static void MapQuests()
    {
        // The _N table holds the spot 0 day quests and the _E table the spot 2 night quest, as the
        // summary above describes; each row is keyed by its quest ID.
        Table("Data/MapQuest_N/Data", "{\"10001\":[0,1,5,100,0,\"\",\"kr\",\"Catch fish 1\"],\"10002\":[0,2,3,200,1,\"\",\"kr\",\"Catch fish 2\"]}");
        Table("Data/MapQuest_E/Data", "{\"20001\":[2,7,2,50,0,\"\",\"kr\",\"Catch fish 7\"]}");
    }

    /// <summary>
    /// The canned quest-change reply gives 1000 coins (SC), 90 bucks and the chosen myLv; the tests
    /// see myLv as Player.Rank == myLv - 1.
    /// </summary>
    static string QuestReply(int myLv = 1)
    {
        return "{\"ret\":1,\"error\":0,\"data\":{\"SC\":1000,\"bucks\":90,\"myLv\":" + myLv + ",\"uExp\":0,\"nextExp\":100,\"totalExp\":0,"
            + "\"item408\":0,\"item409\":0,\"item410\":0,\"fPoint\":0,\"myEnergy\":20,\"myEnergyTime\":0}}";
    }

    /// <summary>
    /// The lobby with the map list (its quest summary starts with the next frame).
    /// </summary>
    SelectMapPanel QuestLobby(params string[] rankQuests)
    {
        // Rank quest rows take their IDs by position, so the first one passed is quest 1001 and is
        // the current main quest.
        RankQuests(rankQuests);
        MapQuests();
        Lobby();
        // The ## in a description is filled with the spot's name and mode, which gives Catch on
        // Bay (Night) in the list test.
        Texts("dicRankQuestDesc", "{\"1001\":\"Catch on ##\",\"1002\":\"Reach level\"}");
        Login();
        return MapPanel();
    }

    /// <summary>
    /// The quest window popup with its map quest card prefab (3_SubQuestItem).
    /// </summary>
    QuestWindow QuestWindowPopup()
    {
        GameObject root = popups.Popup_030_Queset_Panel.Root;
        QuestWindow window = root.AddComponent<QuestWindow>();
        window.labTxtMainQuest = Label();
        window.labTxtSubQuest = Label();
        window.labLvName = Label();
        window.labQuestDesc = Label();
        window.labLvNumber = Label();
        window.goRewarGrp = new GameObject("reward");
        window.goAllClearReward = new GameObject("allClearReward");
        window.goRewardIcons = Objects(2, "rewardIcon");
        window.labRewardCount = Label();
        window.goButtonGo = Button("go").GetComponent<UISprite>();
        window.goButtonDone = Button("done");
        window.goAllClearButton = new GameObject("allClear");
        window.mScrollView = new GameObject("scroll");
        window.mGrid = Make<UIGrid>();
        window._Go = new GameObject("_Go");
        window._Go.AddComponent<TweenScale>();

        // The card prefab is registered under its bundle path and name; the window fills mGrid
        // with cards from it, which Card then reads back by index.
        GameObject card = Prefab("Assets/AB_Prefab/prefabs/", "3_SubQuestItem");
        SubQuestItem item = card.AddComponent<SubQuestItem>();
        item.sprMode = Part<UISprite>(card);
        item.labMapName = Part<UILabel>(card);
        item.labQuestDesc = Part<UILabel>(card);
        item.labQuestNumber = Part<UILabel>(card);
        item.sprMaster = Part<UISprite>(card);
        item.goRewarGrp = Part(card, "reward");
        item.goAllClearReward = Part(card, "allClearReward");
        item.goRewardIcons = new[] { Part(card, "coin"), Part(card, "bucks") };
        item.labRewardCount = Part<UILabel>(card);
        item.goButtonGo = Part<UISprite>(card, "go");
        item.goButtonGo.gameObject.AddComponent<BoxCollider>();
        item.goButtonDone = Part(card, "done");
        item.goAllClearButton = Part(card, "allClear");
        return window;
    }

    SubQuestItem Card(QuestWindow window, int mapIndex, int mode)
    {
        // Cards sit two per spot, day then night, so spot 2 by night is child 2 * 2 + 1 = 5.
        return window.mGrid.transform.GetChild(mapIndex * 2 + mode).GetComponent<SubQuestItem>();
    }

    [Fact]
    public void QuestListReplyPutsTheRankAndMapQuestsWhereTheServerLeftThem()
    {
        QuestLobby(CatchOnNightSpot2, ReachLevel5);
        // The reply gives quest 1001 a count of 3 with a reward of 60, and puts spot 0 on its
        // second map quest, 10002, at 2 with a reward of 250.
        server.Replies[6019] = "{\"ret\":1,\"error\":0,\"data\":{\"questList\":["
            + "{\"questID\":1001,\"questCnt\":3,\"rewardID\":1,\"rewardCnt\":60},"
            + "{\"questID\":10002,\"questCnt\":2,\"rewardID\":0,\"rewardCnt\":250}]}}";

        ui.facebook_json.Game_GetQuestList();

        // The wait ends once exactly one 4017 request has gone out after the list reply.
        Assert.True(RunUntil(() => server.RequestsFor(4017).Count == 1));
        RankQuestManager quests = ui.rankQuest_Mamanger;
        Assert.Equal(1001, quests.GetCurrentMainQuestID());
        // The (3/4) is the reply's count of 3 over the target of 4 in the CatchOnNightSpot2 row.
        Assert.Equal("Catch on Bay (Night) (3/4)", quests.GetQuestObjective());
        Assert.Equal("60", quests.GetRewardValue());
        Player player = Player.Instance();
        // The arguments 7 and 3 pick the description and reward columns of the 10002 table row;
        // the row's reward of 200 gives way to the reply's 250.
        Assert.Equal("Catch fish 2", player.GetMapQuestData(0, 7, 0));
        Assert.Equal(" (2/3)", player.GetMapQuestFishState(0, 0));
        Assert.Equal("250", player.GetMapQuestData(0, 3, 0));
        Assert.Equal("2/2", player.GetMapQuestComplete(false, 0, true));
        Assert.Equal(0.5f, player.GetMapQuestComplete_Gauge(false, 0));
    }

    /// <summary>
    /// Quest 1001 at 3 of 4 shows Go and at 4 of 4 shows OK; 1003 has no row, so the summary shows
    /// all clear and hides the quest info.
    /// </summary>
    [Theory]
    [InlineData(1001, 3, true, false, false)]
    [InlineData(1001, 4, false, true, false)]
    [InlineData(1003, 0, false, false, true)]
    public void MapSelectQuestSummaryShowsGoOkOrAllClear(int questID, int count, bool go, bool ok, bool allClear)
    {
        SelectMapPanel panel = QuestLobby(CatchOnNightSpot2, ReachLevel5);
        ui.rankQuest_Mamanger.SetSyncParameter(questID, count, 1, 50);

        // The summary is drawn on the next frame, so one step is needed before the checks.
        EngineLoop.Step();

        Assert.Equal(go, panel.btnQuestGo.activeSelf);
        Assert.Equal(ok, panel.btnQuestOk.activeSelf);
        Assert.Equal(allClear, panel.labAllClearQuest.gameObject.activeSelf);
        Assert.Equal(!allClear, panel.labQuestInfo.gameObject.activeSelf);
    }

    /// <summary>
    /// Each pair of rows sets the fourth field of the quest row to the check under test (2, 3, 4, 5
    /// or 8) and flips one input: grade 3 counts where 2 does not, night mode 1 where day mode 0
    /// does not, a big fish where a normal one does not, 10.5 lbs where 10.4 does not, and fish 5
    /// where fish 6 does not. Map index 2 is spot 102 in every row.
    /// </summary>
    [Theory]
    [InlineData("1,1,50,2,102,3,2,0", 2, 1, 3, 1f, 5, false, 1)]
    [InlineData("1,1,50,2,102,3,2,0", 2, 1, 2, 1f, 5, false, 0)]
    [InlineData("1,1,50,3,102,4,0,0", 2, 1, 0, 1f, 5, false, 1)]
    [InlineData("1,1,50,3,102,4,0,0", 2, 0, 0, 1f, 5, false, 0)]
    [InlineData("1,1,50,4,102,5,2,0", 2, 1, 0, 1f, 5, true, 1)]
    [InlineData("1,1,50,4,102,5,2,0", 2, 1, 0, 1f, 5, false, 0)]
    [InlineData("1,1,50,5,102,10.5,2,0", 2, 1, 0, 10.5f, 5, false, 1)]
    [InlineData("1,1,50,5,102,10.5,2,0", 2, 1, 0, 10.4f, 5, false, 0)]
    [InlineData("1,1,50,8,102,5,2,0", 2, 1, 0, 1f, 5, false, 1)]
    [InlineData("1,1,50,8,102,5,2,0", 2, 1, 0, 1f, 6, false, 0)]
    public void CatchCountsTowardTheRankQuestOnlyWhenItMatchesTheQuest(string quest, int map, int mode, int grade, float lbs, int fishID, bool big, int reported)
    {
        QuestLobby(quest, ReachLevel5);
        EngineLoop.Step();
        RankQuestManager quests = ui.rankQuest_Mamanger;

        // All five checks run on every row, yet at most one 6020 report is expected, so checks of
        // other types must not count the catch.
        quests.QuestCheck_Type2(map, mode, grade);
        quests.QuestCheck_Type3(map, mode);
        quests.QuestCheck_Type4(map, mode, fishID, big);
        quests.QuestCheck_Type5(map, mode, lbs);
        quests.QuestCheck_Type8(map, mode, fishID);
        EngineLoop.Run(0.5f);

        Assert.Equal(reported, server.RequestsFor(6020).Count);
        if (reported > 0)
        {
            // A counted catch reports qCount 1 and qEnd 0, so the quest is not yet finished.
            Assert.Contains("\"qID\":1001,\"qCount\":1,\"qEnd\":0", server.RequestsFor(6020).Single());
        }
    }

    /// <summary>
    /// With myLv 5 the reply reaches the level of ReachLevel5; with 4 it falls one short.
    /// </summary>
    [Theory]
    [InlineData(4, false)]
    [InlineData(5, true)]
    public void LevelQuestIsDoneOnceTheServerSaysTheQuestLevelIsReached(int myLv, bool done)
    {
        // ReachLevel5 is passed first here, so it is the current main quest.
        SelectMapPanel panel = QuestLobby(ReachLevel5, CatchOnNightSpot2);
        EngineLoop.Step();
        server.Replies[6020] = QuestReply(myLv);

        // A catch on spot 0 by day reports its map quest step; the reply brings the new level.
        ui.facebook_json.Game_ChangeQuestInfo(0, 10001, 1, 0, 10001);

        // The reply's myLv shows up as Rank myLv - 1, so the wait ends once the reply has been
        // applied.
        Assert.True(RunUntil(() => Player.Instance().Rank == myLv - 1));
        Assert.Equal(done, ui.rankQuest_Mamanger.IsComplete());
        Assert.Equal(done, panel.btnQuestOk.activeSelf);
    }

    [Fact]
    public void QuestWindowDoneClaimsTheMainQuestAndShowsTheNextOne()
    {
        QuestLobby(CatchOnNightSpot2, ReachLevel5);
        // A count of 4 of 4 makes quest 1001 claimable, so the window must show Done.
        ui.rankQuest_Mamanger.SetSyncParameter(1001, 4, 1, 50);
        QuestWindow window = QuestWindowPopup();
        popups.ShowQuest_030_Window((int)RF2UI_Control.Eunm_QuestState.getQuest_state, 0, 0);
        Assert.True(window.goButtonDone.activeSelf);
        server.Replies[6020] = QuestReply();

        window.OnClickDone();

        Assert.True(RunUntil(() => popups.Popup_Reward_Panel.activeSelf));
        // The claim sends the full count with qEnd 1. The reward popup shows the 50 reward with
        // the second icon, and 1002 becomes current, reading level 1 of 5.
        Assert.Contains("\"qID\":1001,\"qCount\":4,\"qEnd\":1", server.RequestsFor(6020).Single());
        Assert.Equal("50", popups.RewardPopup_Value.text);
        Assert.True(popups.RewardPopup_Icon[1].activeSelf);
        Assert.Equal(1002, ui.rankQuest_Mamanger.GetCurrentMainQuestID());
        Assert.Equal("Reach level (1/5)", window.labQuestDesc.text);
        Assert.Equal(1000, (int)Player.Instance().Coins);
    }

    [Fact]
    public void MapQuestCardDoneClaimsItsRewardAndMovesTheSpotToItsNextQuest()
    {
        QuestLobby(CatchOnNightSpot2, ReachLevel5);
        // Map quest 10001 is set to 5 of its 5 fish, so its card for spot 0 by day shows Done.
        Player.Instance().SetMapQuestSyncValue(10001, 5, 0, 100);
        QuestWindow window = QuestWindowPopup();
        popups.ShowQuest_030_Window(0, 0, 0);
        SubQuestItem card = Card(window, 0, 0);
        Assert.True(card.goButtonDone.activeSelf);
        Assert.Equal("Catch fish 1 (5/5)", card.labQuestDesc.text);
        server.Replies[6020] = QuestReply();

        card.OnClickDone();

        Assert.True(RunUntil(() => popups.Popup_Reward_Panel.activeSelf));
        Assert.Contains("\"qID\":10001,\"qCount\":5,\"qEnd\":1", server.RequestsFor(6020).Single());
        Assert.Equal("100", popups.RewardPopup_Value.text);
        // After the claim the card moves on to 10002 at 0 of 3 and shows the second reward icon;
        // that row's fifth field is 1, where 10001's is 0.
        Assert.Equal("Catch fish 2 (0/3)", card.labQuestDesc.text);
        Assert.Equal("1/2", card.labQuestNumber.text);
        Assert.True(card.goRewardIcons[1].activeSelf);
        Assert.True(card.goButtonGo.gameObject.activeSelf);
    }

    [Fact]
    public void MapQuestCardGoOpensThePrepareWindowOfItsSpotAndMode()
    {
        QuestLobby(CatchOnNightSpot2, ReachLevel5);
        // Rank 6 is set before Go; the prepare window must then open on the card's own spot 2 in
        // mode 1.
        Player.Instance().rankMan.SetCurRank4001(6, 0, 0);
        PrepareWindow_New prepare = PrepareWindow();
        QuestWindow window = QuestWindowPopup();
        popups.ShowQuest_030_Window(0, 2, 1);
        SubQuestItem card = Card(window, 2, 1);
        Assert.Equal("Catch fish 7 (0/2)", card.labQuestDesc.text);

        card.OnClickGo();

        Assert.False(popups.Popup_030_Queset_Panel.Root.activeSelf);
        Assert.True(ui.Root_grp[(int)RF2UI_Control.eRoot_grp.PrepareRoot].activeSelf);
        Assert.Equal(2, ui.selectMapControl.MapIndex);
        Assert.Equal(1, ui.selectMapControl.CURR_MODE);
        Assert.Equal("Bay", prepare.labMapName.text);
        Assert.Equal("1/1", prepare.labSubQuestCount.text);
    }

    /// <summary>
    /// Rows give the current quest, the player's rank, and the spot and mode Go must open. The
    /// catch quest opens its own spot 2 by night, and the level quest at rank 4 opens map 3 by day.
    /// </summary>
    [Theory]
    [InlineData(CatchOnNightSpot2, 5, 2, 1)]
    [InlineData(ReachLevel5, 4, 3, 0)]
    public void MapSelectQuestGoOpensThePrepareWindowWhereTheQuestIsDone(string quest, int rank, int map, int mode)
    {
        SelectMapPanel panel = QuestLobby(quest, CatchOnNightSpot2);
        Player.Instance().rankMan.SetCurRank4001(rank, 0, 0);
        PrepareWindow();
        EngineLoop.Step();

        panel.OnclickQuestGo();

        Assert.True(ui.Root_grp[(int)RF2UI_Control.eRoot_grp.PrepareRoot].activeSelf);
        Assert.Equal(map, ui.selectMapControl.MapIndex);
        Assert.Equal(mode, ui.selectMapControl.CURR_MODE);
    }

    /// <summary>
    /// On spot 2 by night, the quest's own spot, no tip shows and the sub quest is fish 7 at 1 of
    /// 2; on spot 0 by day the tip names Bay (Night) and the sub quest is fish 1 at 2 of 5.
    /// </summary>
    [Theory]
    [InlineData(2, 1, null, "(C) Trout", "( 1 / 2 )")]
    [InlineData(0, 0, "Go to Bay (Night)", "(E) Carp", "( 2 / 5 )")]
    public void QuestPreviewShowsTheMainQuestTheSpotsQuestAndAWrongSpotWarning(int map, int mode, string tip, string subQuest, string subCount)
    {
        RankQuests(CatchOnNightSpot2);
        MapQuests();
        Lobby(FishRow(1, 0, 0) + "," + FishRow(7, 1, 2));
        Texts("dicQuest", "{\"1\":\"Main\",\"2\":\"Sub\",\"6\":\"Detail\",\"7\":\"Done\"}");
        Texts("txtSystemFontRoot", "{\"MainQuest_Info_3\":\"Catch fish\",\"QuestAllClear\":\"All clear\"}");
        Texts("dicTxtFish", "{\"1\":\"Carp\",\"7\":\"Trout\"}");
        // The third tip, Go to #, takes the spot name, which gives Go to Bay (Night).
        Texts("strQuestTip", "[\"grade #\",\"use pheromone\",\"Go to #\"]");
        ui.rankQuest_Mamanger.SetSyncParameter(1001, 3, 1, 50);
        Player.Instance().SetMapQuestSyncValue(20001, 1, 0, 50);
        Player.Instance().SetMapQuestSyncValue(10001, 2, 0, 100);
        QuestPreView preview = Make<QuestPreView>();
        preview.Complete = Objects(2, "complete");
        preview.Label_MainQuestInfo = new[] { Label(), Label(), Label() };
        preview.Label_SubQuestInfo = new[] { Label(), Label(), Label() };
        preview.Label_QuestTabName = new[] { Label(), Label() };
        preview.mainQuestBtn = Objects(2, "mainBtn");
        preview.subQuestBtn = Objects(2, "subBtn");
        preview.labelMainQuestBtn = new[] { Label(), Label() };
        preview.labelSubQuestBtn = new[] { Label(), Label() };
        preview.sprMainQuestModeCon = Make<UISprite>();
        preview.BTN_arrow_Sprite = Make<UIPlayTween>();
        preview.BTN_arrow_Sprite.gameObject.AddComponent<BoxCollider>();
        preview.HelpFocus = new GameObject("help");
        preview.questTip = new GameObject("tip");
        preview.questTip.SetActive(false);
        preview.sprAlert = Make<UISprite>();
        preview.sprTipBg = Make<UISprite>();
        preview.LabelTip = Label();
        // The preview gets one frame before its info is changed.
        EngineLoop.Step();

        preview.ChangeQuestInfo(map, mode);

        // The main quest part is the same for both rows: Bay, 3 of 4, and the moon icon of a night
        // quest.
        Assert.Equal("Bay", preview.Label_MainQuestInfo[0].text);
        Assert.Equal("( 3 / 4 )", preview.Label_MainQuestInfo[2].text);
        Assert.Equal("pico_moon_small", preview.sprMainQuestModeCon.spriteName);
        Assert.True(preview.mainQuestBtn[0].activeSelf);
        Assert.Equal(tip != null, preview.questTip.activeSelf);
        if (tip != null)
        {
            Assert.Equal(tip, preview.LabelTip.text);
        }
        Assert.Equal(subQuest, preview.Label_SubQuestInfo[0].text);
        Assert.Equal(subCount, preview.Label_SubQuestInfo[1].text);
        Assert.Equal("Detail", preview.labelMainQuestBtn[0].text);
    }
}
