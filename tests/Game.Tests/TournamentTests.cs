/*
 * Drives the lobby's tournament screen and championship popup through scripted server replies
 * keyed by request code, then checks the widgets, the requests sent and the popups that follow.
 * Each test first builds its scene with Tournaments, Championship or Lobby, which install default
 * replies that the test may override before anything is opened. OpenTournaments and
 * OpenChampionship wait, through RunUntil, for their request chains to settle, and only then are
 * rows read with Rows<T>. Tour, Ranker, Prize and Champ build the JSON rows the replies carry,
 * with Tour converting local clock times to UTC so that the displayed times match the local ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tournaments (7100-7107: schedule, results, entry, rankings, prizes) and the championship
/// rankings (7301-7303).
/// </summary>
public class TournamentTests : SocialTest
{
    // Tournament 1 is over (local 00:00~00:00), tournament 2 runs all day (00:00~23:59); both on
    // map 3 with fish 105 (grade B). Result 9 is a finished big-fish tournament.
    static readonly string Schedule = Reply("{\"list\":[" + Tour(2, 0, 0, 2359) + "," + Tour(1, 0, 0, 0) + "]}");
    /// <summary>
    /// Tournament 9 has type 1, the type the big-fish tests expect in kilograms; its local times
    /// 01:00~02:00 go through Tour like the schedule's.
    /// </summary>
    static readonly string Results = Reply("{\"list\":[" + Tour(9, 1, 100, 200) + "]}");
    /// <summary>
    /// One reply serves both 7105 requests; rank 4 and score 12.5 in slot 0 surface as myRanking 4
    /// on the schedule and as "4th" and "12.50 KG" on the result row.
    /// </summary>
    static readonly string MyRanks = Reply("{\"myRank0\":4,\"myScore0\":12.5,\"myRank1\":0,\"myScore1\":0}");

    [Fact]
    public void TheTournamentScreenListsTheScheduleByIndexAndOnlyTheRunningOneCanBeEntered()
    {
        Tournaments();

        OpenTournaments();

        // Schedule sends tournament 2 before tournament 1, yet row 0 shows the finished tournament
        // 1, so rows follow the index rather than the reply order.
        TournamentItem[] rows = Rows<TournamentItem>(ui.tournamentMgr.mGridSchedule);
        Assert.Equal(2, rows.Length);
        Assert.Equal("00:00~00:00", rows[0].labCloseTimeValue.text);
        // Reads the BoxCollider that Tournaments adds to each button; a disabled collider is how a
        // row blocks entry to the finished tournament.
        Assert.False(rows[0].goButton[0].GetComponent<Collider>().enabled);
        Assert.False(rows[0].sprIconNow.gameObject.activeSelf);
        Assert.Equal("00:00~23:59", rows[1].labOpenTimeValue.text);
        Assert.True(rows[1].goButton[0].GetComponent<Collider>().enabled);
        Assert.True(rows[1].sprIconNow.gameObject.activeSelf);
        Assert.Equal(Text("Tournament", 5), rows[1].labTournamentTitle.text);
        Assert.Equal("Bass", rows[1].labTargetFishName.text);
        Assert.Equal(Text("MapName", 3), rows[1].labPlaceValue.text);
        // Maps each 7105 request to the type it carries so that the order check ignores its other
        // fields: type 0 must be asked for before type 1.
        Assert.Equal(new[] { "\"type\":0", "\"type\":1" }, server.RequestsFor(7105).Select(r => r.Contains("\"type\":0") ? "\"type\":0" : "\"type\":1"));
        Assert.Equal(4, ui.TournamentList[0].myRanking);
        Assert.False(ui.blockPanel.activeSelf);
        Assert.True(ui.tournamentMgr.deActive_result.activeSelf);
        Assert.Equal(Text("Tournament", 12), ui.tournamentMgr.labEmptySchedule.text);
        // On the schedule tab, showing the target fish turns the fish camera on; the result-tab
        // test expects the same call to leave it off.
        ui.tournamentMgr.ViewTargetFish(true);
        Assert.True(ui.tournamentMgr.fishCamera.gameObject.activeSelf);
    }

    [Fact]
    public void WithNoTournamentScheduledTheScreenGoesOnToTheResults()
    {
        Tournaments();
        // Overrides the default schedule reply that Tournaments installed, so the screen receives
        // an empty list.
        server.Replies[7200] = Reply("{\"list\":[]}");

        ui.ShowTournament();

        // With nothing scheduled, the screen root still opens and the results request 7106 is
        // still sent exactly once.
        Assert.True(RunUntil(() => ui.Root_grp[13].activeSelf && server.RequestsFor(7106).Count == 1));
        Assert.Empty(ui.TournamentList);
    }

    [Fact]
    public void TheResultTabShowsMyRankAndBigFishRecord()
    {
        Tournaments();
        OpenTournaments();

        // Tabs are chosen by the clicked object's name, so a bare GameObject carrying the result
        // tab's name is enough to switch tabs.
        ui.tournamentMgr.OnClickTournament(new GameObject("2_Result_deActive"));

        TournamentResultItem row = Rows<TournamentResultItem>(ui.tournamentMgr.mGridResult).Single();
        Assert.True(ui.tournamentMgr.resultGrp.activeSelf);
        // Rank text comes from the "@th" template set in Tournaments, with the rank put in place
        // of @; score 12.5 shows with two decimals and a KG suffix.
        Assert.Equal("4th", row.labMyRankingValue.text);
        Assert.Equal("12.50 KG", row.labMyRecordValue.text);
        Assert.Equal(Text("Tournament", 6), row.labTournamentTitle.text);
        Assert.False(row.labNoRanking.gameObject.activeSelf);
        ui.tournamentMgr.ViewTargetFish(true);
        Assert.False(ui.tournamentMgr.fishCamera.gameObject.activeSelf);
    }

    [Fact]
    public void EnteringTheRunningTournamentSendsItsMapAndTakesTheEnergyFromTheReply()
    {
        Tournaments();
        // getEnergy 2 lands in m_iGetEnergyTournament, and myEnergy 18 becomes the player's
        // energy.
        server.Replies[7101] = Reply("{\"getEnergy\":2,\"myEnergy\":18}");
        OpenTournaments();

        Rows<TournamentItem>(ui.tournamentMgr.mGridSchedule)[1].OnclickButton(new GameObject("10_BTN_GoFishing"));

        // Energy changes when the 7101 reply is handled, so waiting for 18 also waits for the
        // entry round trip.
        Assert.True(RunUntil(() => (int)Player.Instance().Energy == 18));
        Assert.Contains("\"mapNum\":3", server.RequestsFor(7101).Single());
        Assert.True(ui.m_bIsTournament);
        // Map 3 comes from the tMap field that every Tour row carries; it is both sent as mapNum
        // and selected here.
        Assert.Equal(3, ui.selectMapControl.MapIndex);
        Assert.Equal(2, ui.m_iGetEnergyTournament);
        Assert.False(ui.tournamentMgr.gameObject.activeSelf);
        Assert.True(ui.Root_grp[(int)RF2UI_Control.eRoot_grp.PrepareRoot].activeSelf);
    }

    [Fact]
    public void ATournamentOnAMapNotYetOpenIsNotEntered()
    {
        Tournaments();
        OpenTournaments();
        // A required rank for map 3, together with an open state of 0, keeps the map closed; entry
        // stops at popup 96 before any 7101 request.
        ui.aRequireRankEx[3] = 10;
        Player.Instance().MapOpenState_Ex[3] = 0;

        Rows<TournamentItem>(ui.tournamentMgr.mGridSchedule)[1].OnclickButton(new GameObject("10_BTN_GoFishing"));
        // Advances a fixed span instead of polling, because the check is that a request never
        // appears.
        EngineLoop.Run(0.3f);

        Assert.True(PopupShows(96));
        Assert.Empty(server.RequestsFor(7101));
    }

    [Fact]
    public void AnEntryTheServerRefusesIsShown()
    {
        Tournaments();
        // An empty body with 0 as Reply's second argument is the refused entry this test expects
        // to raise popup 96.
        server.Replies[7101] = Reply("{}", 0);
        // Entry is driven straight through OnClickGoFishing, so the current tournament and the
        // tournament flag are set by hand instead of through the screen.
        ui.CurrentTournament = new TournamentData(2, 3, 105, 0, 0, 2359, false);

        ui.m_bIsTournament = true;
        ui.OnClickGoFishing(1);

        Assert.True(RunUntil(() => PopupShows(96)));
        // A refused entry must not move on to the prepare root.
        Assert.False(ui.Root_grp[(int)RF2UI_Control.eRoot_grp.PrepareRoot].activeSelf);
    }

    [Fact]
    public void TheRankingButtonShowsTheTournamentsRankingWithTheLeaderCrowned()
    {
        Tournaments();
        // My own row is the second entry; the popup's own labels come from myRank and myScore, not
        // from the list.
        server.Replies[7104] = Reply("{\"myRank\":2,\"myScore\":88,\"list\":[" + Ranker("ann", 90) + "," + Ranker(MyNick, 88) + "]}");
        OpenTournaments();

        Rows<TournamentItem>(ui.tournamentMgr.mGridSchedule)[1].OnclickButton(new GameObject("10_BTN_ranking"));

        TournamentRankingPopup popup = ui.popup_control.popup_TournamentRanking;
        // Waiting on the child count makes sure both rankers have been placed before the rows are
        // read.
        Assert.True(RunUntil(() => popup.mScrollView.transform.childCount == 2));
        Assert.Contains("\"mapNum\":3", server.RequestsFor(7104).Single());
        Assert.Contains("\"type\":0", server.RequestsFor(7104).Single());
        TournamentRakingItem[] rows = Rows<TournamentRakingItem>(popup.mScrollView.transform);
        // Ranker JSON has no rank field, so 1 and 2 are produced on the client; only the leader's
        // row shows the crown.
        Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.labRank.text));
        Assert.Equal(new[] { "90", "88" }, rows.Select(r => r.labScore.text));
        Assert.True(rows[0].goCrown.activeSelf);
        Assert.False(rows[1].goCrown.activeSelf);
        // The "@th" template is applied as it stands, so rank 2 reads "2th".
        Assert.Equal("2th", popup.labRanking.text);
        Assert.Equal("88", popup.labRecord.text);
        Assert.True(popup.gameObject.activeSelf);
    }

    [Fact]
    public void AFailedFirstRankingShowsTheRankingEmpty()
    {
        Tournaments();
        // A failed first ranking reply still opens the popup, with both the list label and the
        // my-rank label showing their empty texts.
        server.Replies[7104] = Reply("{}", 0);
        OpenTournaments();

        Rows<TournamentItem>(ui.tournamentMgr.mGridSchedule)[1].OnclickButton(new GameObject("10_BTN_ranking"));

        TournamentRankingPopup popup = ui.popup_control.popup_TournamentRanking;
        Assert.True(RunUntil(() => popup.gameObject.activeSelf));
        Assert.True(popup.labEmptyRanking.gameObject.activeSelf);
        Assert.True(popup.labNoMyRank.gameObject.activeSelf);
    }

    [Fact]
    public void AFinishedBigFishTournamentsRankingIsInKilograms()
    {
        Tournaments();
        // With myRank 0, the popup hides my rank group and shows the no-rank label instead.
        server.Replies[7104] = Reply("{\"myRank\":0,\"myScore\":0,\"list\":[" + Ranker("ann", 3.5f) + "]}");
        OpenTournaments();
        // Switches to the result tab so that row 0 of mGridResult is tournament 9, the type 1
        // result.
        ui.tournamentMgr.TabResult();

        Rows<TournamentResultItem>(ui.tournamentMgr.mGridResult)[0].OnclickButton(new GameObject("10_BTN_ranking"));

        TournamentRankingPopup popup = ui.popup_control.popup_TournamentRanking;
        Assert.True(RunUntil(() => popup.mScrollView.transform.childCount == 1));
        // A finished type 1 tournament asks for its ranking with type 1, and its score of 3.5
        // shows as "3.50 KG".
        Assert.Contains("\"type\":1", server.RequestsFor(7104).Single());
        Assert.Equal("3.50 KG", Rows<TournamentRakingItem>(popup.mScrollView.transform)[0].labScore.text);
        Assert.False(popup.goMyRankGrp.activeSelf);
        Assert.True(popup.labNoMyRank.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false, 7103)]
    [InlineData(true, 7107)]
    public void ThePrizeButtonShowsThePrizeTiersAndTheDefaultPrize(bool finished, int code)
    {
        Tournaments();
        // Tiers end at ranks 1, 3 and 10, and the rank 0 entry is the default prize.
        server.Replies[code] = Reply("{\"list\":[" + Prize(1, 100) + "," + Prize(3, 50) + "," + Prize(10, 20) + "," + Prize(0, 5) + "]}");
        OpenTournaments();

        if (finished)
        {
            ui.tournamentMgr.TabResult();
            Rows<TournamentResultItem>(ui.tournamentMgr.mGridResult)[0].OnclickButton(new GameObject("10_BTN_reward"));
        }
        else
        {
            Rows<TournamentItem>(ui.tournamentMgr.mGridSchedule)[1].OnclickButton(new GameObject("10_BTN_reward"));
        }

        TournamentPrizePopup popup = ui.popup_control.popup_TournamentPrize;
        // Waits on the default prize label, whose "X 5" comes from the rank 0 entry's reward of 5.
        Assert.True(RunUntil(() => popup.labDefaultPrizeCount.text == "X 5"));
        Assert.Contains("\"mapNum\":3", server.RequestsFor(code).Single());
        // Each tier starts one past the end of the previous tier: rank 1 alone, then 2 ~ 3 up to
        // rank 3, then 4 ~ 10 up to rank 10.
        Assert.Equal(new[] { "1", "2 ~ 3", "4 ~ 10" }, popup.prizeItem.Take(3).Select(p => p.labRanking.text));
        Assert.Equal("X 50", popup.prizeItem[1].labPrizeCount.text);
        // Four prize items exist but only three ranked tiers arrive, so the fourth stays hidden.
        Assert.False(popup.prizeItem[3].gameObject.activeSelf);
        Assert.True(popup.gameObject.activeSelf);
    }

    [Fact]
    public void TheCloseButtonClosesTheScreenWithItsRankingPopupAndDropsTheRows()
    {
        Tournaments();
        // An empty ranking is enough to open the popup that the close button is then expected to
        // take down.
        server.Replies[7104] = Reply("{\"myRank\":0,\"myScore\":0,\"list\":[]}");
        OpenTournaments();
        Rows<TournamentItem>(ui.tournamentMgr.mGridSchedule)[1].OnclickButton(new GameObject("10_BTN_ranking"));
        Assert.True(RunUntil(() => ui.popup_control.popup_TournamentRanking.gameObject.activeSelf));

        // The close button is found by name; one Step lets the close finish before the popup, the
        // screen and the grid are checked.
        ui.tournamentMgr.OnClickTournament(new GameObject("10_xBtn_tournament"));
        EngineLoop.Step();

        Assert.False(ui.popup_control.popup_TournamentRanking.gameObject.activeSelf);
        Assert.False(ui.tournamentMgr.gameObject.activeSelf);
        Assert.Equal(0, ui.tournamentMgr.mGridSchedule.childCount);
    }

    [Theory]
    [InlineData(5, 0, false, false)]
    [InlineData(5, 5, false, false)]
    [InlineData(5, 8, true, false)]
    [InlineData(5, 3, false, true)]
    public void MyTournamentRecordShowsMyRankAndWhetherItRoseOrFell(int rank, int before, bool up, bool down)
    {
        Tournaments();
        // The record reads CurrentTournament directly, so it is set here without opening the
        // screen.
        ui.CurrentTournament = new TournamentData(2, 3, 105, 0, 0, 2359, false) { myRanking = rank, myScore = 77.9f };
        Player.Instance().BeforeTournamentRanking = before;
        TournamentMyRecord record = Scene<TournamentMyRecord>();

        record.showInfo();

        Assert.Equal("5th", record.labRanking.text);
        // Score 77.9 is cut to 77, not rounded to 78.
        Assert.Equal("77", record.labRecord.text);
        Assert.Equal(up, record.rank_up_arrow.activeSelf);
        Assert.Equal(down, record.rank_down_arrow.activeSelf);
    }

    // --- championship ---

    [Fact]
    public void TheChampionshipOpensOnTheWeeklyRankingWithSharedRanksForEqualScores()
    {
        Championship();
        // Two rankers tie at 90, and my nick is the second of them.
        server.Replies[7301] = Reply("{\"myRank\":1,\"myScore\":90,\"endTime\":0,\"times\":3,\"list\":["
            + Champ("ann", 90) + "," + Champ(MyNick, 90) + "," + Champ("bob", 70) + "]}");

        ChampionShipPopup popup = OpenChampionship(3);
        Assert.Contains("\"type\":0", server.RequestsFor(7301).Single());
        ChanpionRankItem[] rows = Rows<ChanpionRankItem>(popup.mDraggablePanel.transform);
        // Equal scores share a rank and the next rank skips: 90, 90, 70 give 1, 1, 3, and the
        // trophy follows the rank, so rank 3 gets champs_tro2.
        Assert.Equal(new[] { "1", "1", "3" }, rows.Select(r => r.labRanking.text));
        Assert.Equal(new[] { "champs_tro0", "champs_tro0", "champs_tro2" }, rows.Select(r => r.sprTrophy.spriteName));
        // My own row, the second one, is told apart by its name colour.
        Assert.NotEqual(rows[1].labNickName.color, rows[0].labNickName.color);
        Assert.Equal("1", popup.labMyRanking.text);
        Assert.Equal("90", popup.labMyScore.text);
        Assert.True(popup.goWeeklyActive.activeSelf);
        Assert.True(popup.goLastWeekDeactive.activeSelf);
    }

    [Fact]
    public void TheLastWeekTabAsksForLastWeeksRanking()
    {
        Championship();
        server.Replies[7301] = Reply("{\"myRank\":0,\"myScore\":0,\"endTime\":0,\"times\":3,\"list\":[" + Champ("ann", 90) + "]}");
        ChampionShipPopup popup = OpenChampionship(1);

        popup.OnClickButton(new GameObject("3_LastWeek_Deactive"));

        // Switching tabs sends a second 7301, now with type 1, and flips the weekly and last-week
        // markers.
        Assert.True(RunUntil(() => server.RequestsFor(7301).Count == 2 && popup.goLastWeekActive.activeSelf && !popup.goWeeklyActive.activeSelf));
        Assert.Contains("\"type\":1", server.RequestsFor(7301)[1]);
        Assert.False(popup.labMyRanking.gameObject.activeSelf);
        Assert.True(popup.localLabel[10].gameObject.activeSelf);
    }

    [Fact]
    public void AnEmptyHallOfFameSaysSo()
    {
        // The hall-of-fame text is a format string; only its fixed start is checked, since the
        // test does not fix what fills {0}.
        Championship(new Dictionary<string, string> { { "Champ.6", "None yet, {0} left" } });
        server.Replies[7301] = Reply("{\"myRank\":0,\"myScore\":0,\"endTime\":0,\"times\":1,\"list\":[" + Champ("ann", 90) + "]}");
        server.Replies[7302] = Reply("{\"myRank\":0,\"myPoint\":0,\"list\":[]}");
        ChampionShipPopup popup = OpenChampionship(1);

        popup.OnClickButton(new GameObject("3_HOF_Deactive"));

        // Waits until the empty text has been written, which needs the 7302 reply.
        Assert.True(RunUntil(() => popup.labNoHof.text.Length > 0));
        Assert.True(popup.goHofActive.activeSelf);
        Assert.False(popup.goWeeklyActive.activeSelf);
        Assert.True(popup.labNoHof.gameObject.activeSelf);
        Assert.StartsWith("None yet, ", popup.labNoHof.text);
        Assert.Equal(0, popup.mDraggablePanel.transform.childCount);
        Assert.False(popup.goLastWeekDeactive.activeSelf);
    }

    [Fact]
    public void TheChampionshipClosesOnlyOnceTheTabItAskedForHasArrived()
    {
        Championship();
        server.Replies[7301] = Reply("{\"myRank\":0,\"myScore\":0,\"endTime\":0,\"times\":1,\"list\":[" + Champ("ann", 90) + "]}");
        server.Replies[7302] = Reply("{\"myRank\":0,\"myPoint\":0,\"list\":[]}");
        ChampionShipPopup popup = OpenChampionship(1);

        popup.OnClickButton(new GameObject("3_HOF_Deactive"));
        // A close clicked while the hall-of-fame reply is still pending has no effect: after a
        // Step the popup still exists.
        popup.OnClickButton(new GameObject("10_xBtn_popup"));
        EngineLoop.Step();

        // Unity's overloaded == makes a destroyed component compare equal to null, which is how
        // these checks tell whether the popup was destroyed.
        Assert.True(popup != null);
        // Once the requested tab has arrived, the same close button destroys the popup.
        Assert.True(RunUntil(() => popup.goHofActive.activeSelf));
        popup.OnClickButton(new GameObject("10_xBtn_popup"));
        EngineLoop.Step();
        Assert.True(popup == null);
    }

    [Fact]
    public void TheBackKeyClosesTheChampionshipInfoFirstThenThePopup()
    {
        Championship();
        server.Replies[7301] = Reply("{\"myRank\":0,\"myScore\":0,\"endTime\":0,\"times\":1,\"list\":[" + Champ("ann", 90) + "]}");
        ChampionShipPopup popup = OpenChampionship(1);
        popup.OnClickButton(new GameObject("10_Info_btn"));
        Assert.True(popup.goInfo.activeSelf);

        // CheckBackKey returns true both times, first closing the info panel and then the popup.
        Assert.True(popup.CheckBackKey());
        Assert.False(popup.goInfo.activeSelf);
        Assert.True(popup.CheckBackKey());
        EngineLoop.Step();

        Assert.True(popup == null);
    }

    [Fact]
    public void AChampionshipTheServerCannotGiveClosesWithTheServerError()
    {
        Championship();
        server.Replies[7301] = Reply("{}", 0);

        ChampionShipPopup.OpenChampionShip();
        ChampionShipPopup popup = ChampionShipPopup.Instance;

        // A failed 7301 shows the server error popup 32, and the popup is gone after one more
        // step.
        Assert.True(RunUntil(() => PopupShows(32)));
        EngineLoop.Step();
        Assert.True(popup == null);
    }

    [Fact]
    public void TheLoadingScreenShowsOneOfLastWeeksTopRankers()
    {
        Lobby();
        server.Replies[7303] = Reply("{\"list\":[" + Champ("ann", 90) + "," + Champ("bob", 90) + "," + Champ("cat", 80) + "]}");
        // Fetches last week's top rankers through 7303 into ui.champsTopRanker before the tip
        // exists.
        ui.facebook_json.GetChampTopRankerList();
        Assert.True(RunUntil(() => ui.champsTopRanker != null));
        GameObject go = new GameObject("LoadingTip");
        // The object stays inactive while the tip is added and wired, so Unity delays the tip's
        // Awake and OnEnable until SetActive(true), when every reference is in place.
        go.SetActive(false);
        LoadingTip tip = go.AddComponent<LoadingTip>();
        Wire(tip, go, 3);
        tip.Item_Icon = Objects(12, "Item_Icon");
        ChanpionRankItem champ = tip.Tip_Group[2].AddComponent<ChanpionRankItem>();
        Wire(champ, tip.Tip_Group[2]);
        go.SetActive(true);

        EngineLoop.Step();

        // Ranks are derived here as in the championship list: 90, 90, 80 give 1, 1, 3.
        Assert.Equal(new[] { 1, 1, 3 }, ui.champsTopRanker.data.list.Select(c => c.ranking));
        Assert.True(tip.Tip_Group[2].activeSelf);
        // The test does not pin which ranker is shown, only that it is one of the three.
        Assert.Contains(champ.labNickName.text, new[] { "ann", "bob", "cat" });
        Assert.Equal(Text("Champ", 4), tip.labLastWeekChamps.text);
    }

    [Theory]
    [InlineData(3, "champs_tro2", true)]
    [InlineData(10, "champs_tro3", true)]
    [InlineData(20, "champs_tro4", true)]
    [InlineData(21, "", false)]
    public void ARankersTrophyFollowsTheRank(int rank, string trophy, bool shown)
    {
        Lobby();
        ChanpionRankItem row = Scene<ChanpionRankItem>();

        // SetInfo is called on a bare scene row, with no server reply involved.
        row.SetInfo(new ChampsRankData { ranking = rank, nickName = "ann", country = "KOR" }, 1);

        Assert.Equal(shown, row.sprTrophy.gameObject.activeSelf);
        if (shown)
        {
            Assert.Equal(trophy, row.sprTrophy.spriteName);
        }
    }

    // --- scene ---

    /// <summary>
    /// The lobby with the tournament screen's row prefabs, the map choice, and the ranking and
    /// prize popups; "RivalLeague2" (rank text) is "@th".
    /// </summary>
    void Tournaments()
    {
        // Rank labels are filled from "RivalLeague.2", set to "@th" so that ranks read as 4th or
        // 2th.
        Lobby(new Dictionary<string, string> { { "RivalLeague.2", "@th" } });
        // Default replies for the schedule, my ranks and the results; tests replace entries before
        // opening the screen.
        server.Replies[7200] = Schedule;
        server.Replies[7105] = MyRanks;
        server.Replies[7106] = Results;
        ui.selectMapControl = Scene<SelectMapControl_New>();
        // A real Camera on a fishCamera node, starting inactive, lets tests check whether the
        // target fish view turned it on.
        ui.tournamentMgr.fishCamera = Node(ui.tournamentMgr.gameObject, "fishCamera").AddComponent<Camera>();
        ui.tournamentMgr.fishCamera.gameObject.SetActive(false);

        GameObject item = Prefab("Assets/AB_Prefab/prefabs/Tournament/", "Tournament_Item");
        Wire(item.AddComponent<TournamentItem>(), item, 3);
        // Each button gets a BoxCollider so the screen has a collider to enable or disable for the
        // running check.
        foreach (UISprite button in item.GetComponent<TournamentItem>().goButton)
        {
            button.gameObject.AddComponent<BoxCollider>();
        }
        GameObject fish = Prefab("Assets/AB_Prefab/Fish_prefab/", "bass");
        Node(fish, "body").AddComponent<Rigidbody>();
        GameObject result = Prefab("Assets/AB_Prefab/prefabs/Tournament/", "Tournament_Result_Item");
        Wire(result.AddComponent<TournamentResultItem>(), result);

        TournamentRankingPopup ranking = Scene<TournamentRankingPopup>();
        GameObject rankRow = Prefab("rows/", "RankRow");
        Wire(rankRow.AddComponent<TournamentRakingItem>(), rankRow);
        // Ranking rows are built from this TemplatePrefab; the popup starts inactive so tests can
        // see it open.
        ranking.mScrollView.TemplatePrefab = rankRow;
        ranking.gameObject.SetActive(false);
        ui.popup_control.popup_TournamentRanking = ranking;

        TournamentPrizePopup prize = Scene<TournamentPrizePopup>();
        // Four prize items, one more than the tiers the prize test sends, so the hidden state of
        // the spare can be checked.
        prize.prizeItem = Enumerable.Range(0, 4).Select(i => Scene<TournamentPrizeItm>("Prize" + i, prize.gameObject)).ToArray();
        prize.gameObject.SetActive(false);
        ui.popup_control.popup_TournamentPrize = prize;
    }

    /// <summary>The tournament screen as its button and the 7200 chain (7105, 7106, 7105) open it.</summary>
    void OpenTournaments()
    {
        ui.ShowTournament();
        // Two 7105 requests mean the whole chain has gone out; the following Step gives the rows
        // from the last reply a frame to appear.
        Assert.True(RunUntil(() => ui.Root_grp[13].activeSelf && server.RequestsFor(7105).Count == 2));
        EngineLoop.Step();
    }

    /// <summary>The lobby with the championship popup and row prefabs.</summary>
    void Championship(Dictionary<string, string> texts = null)
    {
        Lobby(texts);
        GameObject popup = Prefab("Assets/AB_Prefab/Popup2/", "ChampionShipPopup");
        Wire(popup.AddComponent<ChampionShipPopup>(), popup, 11);
        GameObject row = Prefab("Assets/AB_Prefab/prefabs/", "ChampionShipItem");
        Wire(row.AddComponent<ChanpionRankItem>(), row);
    }

    /// <summary>The popup as its opener makes it, once the weekly reply has filled its rows.</summary>
    ChampionShipPopup OpenChampionship(int rows)
    {
        ChampionShipPopup.OpenChampionShip();
        // Waits for the single weekly request and the expected row count, so callers read a filled
        // list.
        Assert.True(RunUntil(() => server.RequestsFor(7301).Count == 1 && ChampionShipPopup.Instance.mDraggablePanel.transform.childCount == rows));
        return ChampionShipPopup.Instance;
    }

    static T[] Rows<T>(Transform list) where T : Component
    {
        // Children without a T component are skipped, so the result keeps the sibling order of the
        // matching rows only.
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<T>()).Where(c => c != null).ToArray();
    }

    /// <summary>A tournament row as the server sends it, its times given in local HHMM.</summary>
    static string Tour(int index, int type, int start, int end)
    {
        // Every row uses map 3 and fish 105; only the index, type and times vary.
        return "{\"tIndex\":" + index + ",\"tMap\":3,\"tFish\":105,\"tType\":" + type + ",\"tStTime\":" + Utc(start) + ",\"tEndTime\":" + Utc(end) + "}";
    }

    static int Utc(int local)
    {
        // Local minutes minus the current local UTC offset: with an offset of +540, local 2359
        // gives 1439 − 540 = 899 minutes.
        int minutes = (local / 100) * 60 + local % 100 - (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
        // C# % keeps the sign of the dividend, so adding 1440 and taking % again folds negatives
        // into 0..1439: local 0000 at +540 gives −540, then 900.
        minutes = ((minutes % 1440) + 1440) % 1440;
        // Back to HHMM form: 899 becomes 1459 and 900 becomes 1500.
        return (minutes / 60) * 100 + minutes % 60;
    }

    static string Ranker(string name, float score)
    {
        // Invariant culture keeps a dot as the decimal separator, so 3.5 stays valid JSON under
        // any locale.
        return "{\"userName\":\"" + name + "\",\"userLv\":5,\"score\":" + score.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"country\":\"KOR\"}";
    }

    static string Prize(int rank, int reward)
    {
        // rRank is the last rank of a tier, and 0 marks the default prize; rewardId is the same in
        // every row.
        return "{\"rRank\":" + rank + ",\"rewardId\":900,\"rReward\":" + reward + "}";
    }

    static string Champ(string nick, int score)
    {
        // Champ rows carry no rank field; the client derives ranks from the scores, as the tie
        // tests show.
        return "{\"nickName\":\"" + nick + "\",\"userLv\":5,\"score\":" + score + ",\"country\":\"KOR\",\"userid\":0,\"so_userid\":\"\",\"soType\":0}";
    }
}
