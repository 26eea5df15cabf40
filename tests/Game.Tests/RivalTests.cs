/*
 * Exercises the rival league end to end: the lobby widget, the ranking popup, the season result
 * sequence, challenges, battles and the player's record, all driven through RivalManager,
 * RivalPopup, RivalBattleUI and RivalBattlFinalResult. Each case first builds a scene with Rival()
 * or Battle(), sets canned server replies keyed by message number, then drives buttons by
 * GameObject name. Assertions poll with RunUntil while the engine loop processes replies. Results
 * are read from widget state such as active flags, label text and sprite names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rival league: the lobby widget (2070, 7404), the rival popup (7401 ranking, 7403 season
/// result, 7410 last battles, rules and rewards), challenges (7405), the result of a battle (7408,
/// 7407 retry, 7409 view) and the player's record.
/// </summary>
public class RivalTests : SocialTest
{
    /// <summary>
    /// End time in epoch milliseconds, far past any current clock, so windows and seasons given
    /// this value stay open for the whole test.
    /// </summary>
    const long Never = 9000000000000;

    // Leagues end at groups 5, 10 and 20; league 0 pays 100 bucks to rank 1 and 500 coins to ranks 2-3.
    static readonly string Rewards = Reply("{\"groupIDX\":[5,10,20],\"0\":[" + Reward(1, 1, 901, 100) + "," + Reward(2, 3, 900, 500) + "],\"1\":["
        + Reward(1, 1, 901, 50) + "],\"2\":[" + Reward(1, 1, 900, 10) + "]}");

    [Fact]
    public void TheLobbyShowsMyRankAndLeagueOnceTheRewardTableAndCountsArrive()
    {
        // Rival() must come first: it builds the scene and waits until the 7404 reward table has
        // set IsInitRival.
        Rival();
        // The counts reply carries the rival fields the widget reads: group 7, rank 5, and an end
        // time that never comes.
        server.Replies[2070] = Reply("{\"mailCount\":1,\"fInviteCount\":0,\"fMessageCount\":0,\"end_hot_time\":0,\"hot_time_energy\":0,\"original_energy\":0,"
            + "\"rare_fish_ratio\":0,\"spot_fish\":[],\"rivalGroup\":7,\"rivalRank\":5,\"rivalPoint\":30,\"rivalResult\":0,\"rivalTimes\":1,\"rivalEndTime\":" + Never + "}");

        // Asking for message counts is what sends 2070, so the widget updates only once that reply
        // is handled.
        ui.facebook_json.CheckMessageCount();

        RivalManager rival = ui.rival_Manager;
        // The widget appears only after the reply is processed, so the test polls instead of
        // asserting at once.
        Assert.True(RunUntil(() => rival.goRivalInfo.activeSelf));
        // Rank 5 is put into the "@th" template that Rival() installs, giving "5th".
        Assert.Equal("5th", rival.labMyRank.text);
        Assert.Equal("ico_rival_g1", rival.sprLeagueIcon.spriteName);
        Assert.False(rival.goRivalNotYet.activeSelf);
        Assert.True(ui.firend_Manager.go_dot_mail.activeSelf);
        // A league, a known rank and an open season together make battles possible.
        Assert.True(rival.IsRivalTime());
    }

    /// <summary>
    /// Group 0 means no league, and rank -1 means the rank is still being counted; any other pair
    /// shows the player's league.
    /// </summary>
    [Theory]
    [InlineData(0, 5, "goRivalNotYet")]
    [InlineData(7, -1, "goRivalWait")]
    [InlineData(7, 5, "goRivalInfo")]
    public void TheLobbyWidgetShowsNoLeagueCountingOrMyLeague(int group, int rank, string shown)
    {
        Rival();
        RivalManager rival = ui.rival_Manager;

        // The arguments follow the same order as OpenRanking and Battle: group, rank, points,
        // result, times, end time.
        rival.UpdateRivalGroupInfo(group, rank, 30, 0, 1, Never);

        // Reads the three widget roots by field name through reflection, which works only while
        // they are public fields; exactly the expected one must be active.
        Assert.Equal(new[] { shown }, new[] { "goRivalNotYet", "goRivalWait", "goRivalInfo" }
            .Where(n => ((GameObject)typeof(RivalManager).GetField(n).GetValue(rival)).activeSelf));
        // IsRivalTime is true only in the third case, where the widget shows a league.
        Assert.Equal(group != 0 && rank != -1, rival.IsRivalTime());
    }

    [Fact]
    public void NoBattleStartsInTheLastSecondsOfTheSeason()
    {
        Rival();
        // Milliseconds since the Unix epoch, the unit that end times use throughout.
        long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;

        // A season ending 3 seconds from now already counts as closed for starting a battle.
        ui.rival_Manager.UpdateRivalGroupInfo(3, 5, 30, 0, 1, now + 3000);

        Assert.False(ui.rival_Manager.IsRivalTime());
    }

    [Fact]
    public void TheRivalButtonShowsTheLeagueRankingWithRewardsAndTheBattleEachRowOffers()
    {
        Rival();

        // Both challenge windows end at Never, so every row offers its battle buttons.
        OpenRanking(Ranking(Never, Never));

        RivalRankItem[] rows = Rows();
        // Ranks come from position and score: the four players tied at 0 points all share rank 3.
        Assert.Equal(new[] { "1", "2", "3", "3", "3", "3" }, rows.Select(r => r.labRanking.text));
        // Rank 1 gets reward 901 with count 100 from league 0 of the reward table; the icon shows
        // it is bucks.
        Assert.Equal("X 100", rows[0].labRewardCount.text);
        Assert.True(rows[0].rewardIconBucks.activeSelf);
        Assert.Equal("X 500", rows[1].labRewardCount.text);
        Assert.True(rows[1].rewardIconCoins.activeSelf);
        // The third row (bob, rank 3) shows no reward count.
        Assert.False(rows[2].labRewardCount.gameObject.activeSelf);
        // Per row, using Button's codes: ann can be challenged (0), my own row has no button (-1),
        // bob's challenge is sent (2), cat's can be accepted (1), dan's result can be viewed (3),
        // and eve's is done (4).
        Assert.Equal(new[] { 0, -1, 2, 1, 3, 4 }, rows.Select(Button));
        Assert.True(rows[5].goEndBattleWin.activeSelf);
        // My own row is marked by a nickname colour other than white.
        Assert.NotEqual(Color.white, rows[1].labNickName.color);
        Assert.Equal(MyNick, ui.rival_Manager.battleResultMyInfo.nickName);
        Assert.Equal("2", RivalPopup.Instance.currentRankGrp.labMyRanking.text);
        Assert.Equal("30 P", RivalPopup.Instance.currentRankGrp.labMyScore.text);
        // The energy cost of a battle comes from battleUseEnergy in the 7401 reply.
        Assert.Equal(3, ui.rival_Manager.battleUseEnergy);
    }

    [Fact]
    public void OutsideTheBattleWindowsNoChallengeCanBeMadeOrAnswered()
    {
        Rival();

        OpenRanking(Ranking(1, 1));

        // With both windows over at time 1, ann's challenge and cat's accept buttons disappear,
        // while sent, view-result and done rows keep theirs.
        Assert.Equal(new[] { -1, -1, 2, -1, 3, 4 }, Rows().Select(Button));
    }

    [Fact]
    public void TheWorldTabRanksEveryoneByPositionWithoutBattles()
    {
        Rival();
        OpenRanking(Ranking(Never, Never));

        // The button name selects the world tab, which lists total_list instead of the league
        // list.
        RivalPopup.Instance.OnClickButton(new GameObject("3_deActiveWorld"));

        RivalRankItem[] rows = Rows();
        // total_list holds zed and me, ranked 1 and 2 by position.
        Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.labRanking.text));
        Assert.Equal(new[] { -1, -1 }, rows.Select(Button));
        // myTotalRank from the reply is shown as my rank here, not the league rank 2.
        Assert.Equal("9", RivalPopup.Instance.currentRankGrp.labMyRanking.text);
        Assert.True(RivalPopup.Instance.currentRankGrp.goWorldTapActive.activeSelf);
    }

    [Fact]
    public void TheInfoButtonShowsLastSeasonAndClosingItReturnsToTheRanking()
    {
        Rival();
        OpenRanking(Ranking(Never, Never));
        RivalPopup popup = RivalPopup.Instance;

        // The info button opens the description panel over the ranking.
        popup.OnClickButton(new GameObject("10_Info_btn"));

        Assert.True(popup.goRivalDesc.activeSelf);
        // lastTotalRank 4 and lastScore 70 from the 7401 reply make up this text.
        Assert.Equal("4th (70 P)", popup.descGrp.labLastRank.text);
        Assert.Equal("ico_rival_g0", popup.descGrp.sprLeagueIcon.spriteName);
        Assert.True(popup.descGrp.goLastInfo.activeSelf);
        // Closing the panel needs an engine step before its root is seen inactive.
        popup.OnClickButton(new GameObject("10_xBtn_popup"));
        EngineLoop.Step();
        Assert.False(popup.goRivalDesc.activeSelf);
        // Unity's overloaded null check treats destroyed objects as null, so this confirms that
        // only the panel closed and the popup survived.
        Assert.True(popup != null);
    }

    [Theory]
    [InlineData(-1000, 1)]
    [InlineData(600000, 0)]
    public void AtTheSeasonsEndTheLobbyAsksOnceForTheNewStanding(long endsIn, int requests)
    {
        Rival();
        // An empty reply with return code 0, so the test counts requests without the standing
        // changing.
        server.Replies[2070] = Reply("{}", 0);
        long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;

        // The first case ended a second ago; the second ends in ten minutes.
        ui.rival_Manager.UpdateRivalGroupInfo(3, 2, 30, 0, 1, now + endsIn);
        // Waits at most one second for a request; in the second case none comes, and the wait
        // simply times out.
        RunUntil(() => server.RequestsFor(2070).Count > 0, 1f);
        // Half a second more would reveal a repeated request; a season already over must still ask
        // only once.
        EngineLoop.Run(0.5f);

        Assert.Equal(requests, server.RequestsFor(2070).Count);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(0, false)]
    public void ARankingTheServerIsStillCountingSaysSoAndAFailureClosesThePopup(int ret, bool shown)
    {
        Rival();
        // Return code 2 is the "still counting" reply; 0 is a failure.
        server.Replies[7401] = Reply("{}", ret);
        ui.rival_Manager.UpdateRivalGroupInfo(3, 2, 30, 0, 1, Never);

        // The rival button sends 7401 when the player has a league (group 3 here).
        ui.rival_Manager.OnClickRival(new GameObject("164_Rival_btn"));
        RivalPopup popup = RivalPopup.Instance;
        // A single request proves the click asked once before the reply is judged.
        Assert.True(RunUntil(() => server.RequestsFor(7401).Count == 1));
        // Gives the reply time to be handled, so a failure has closed the popup before the check.
        EngineLoop.Run(0.3f);

        // A failed reply leaves a destroyed popup, which Unity's null check reports as null.
        Assert.Equal(shown, popup != null);
        if (shown)
        {
            Assert.True(popup.goWaitResult.activeSelf);
            Assert.Equal(Text("RivalLeague", 12), popup.waitResultGrp.labWaitResultTxt.text);
        }
    }

    [Fact]
    public void WithoutALeagueTheRivalButtonShowsTheRulesAndTheRewardTable()
    {
        // The "@" in this text takes the league's group count, giving "5 groups".
        Rival(new Dictionary<string, string> { { "RivalLeague.15", "@ groups" } });
        ui.rival_Manager.UpdateRivalGroupInfo(0, 0, 0, 0, 1, Never);

        ui.rival_Manager.OnClickRival(new GameObject("164_Rival_btn"));

        RivalPopup popup = RivalPopup.Instance;
        RivalRewardItem[] rows = Rows<RivalRewardItem>(popup.descGrp.mDraggablePanel.transform);
        // Three league header rows plus four reward rows (two in league 0, one each in leagues 1
        // and 2).
        Assert.Equal(7, rows.Length);
        // League 0 covers overall ranks 1 to 100.
        Assert.Equal(Text("RivalLeague", 16) + "  1th ~ 100th", rows[0].labLeagueRank.text);
        // League 0 ends at group 5, so its header reads "5 groups".
        Assert.Equal(Text("RivalLeague", 6) + "  5 groups", rows[0].labLeagueName.text);
        Assert.Equal("1th", rows[1].labRank.text);
        Assert.True(rows[1].rewardIconBucks.activeSelf);
        Assert.Equal("2th ~ 3th", rows[2].labRank.text);
        Assert.Equal("X 500", rows[2].labRewardCount.text);
        // The last league has no upper rank, so its range is left open after 201.
        Assert.Equal(Text("RivalLeague", 16) + "  201th ~", rows[5].labLeagueRank.text);
        Assert.True(popup.descGrp.goLastInfoNoExist.activeSelf);
        Assert.True(popup.goRivalDesc.activeSelf);
    }

    [Fact]
    public void TheSeasonResultShowsMyTrophyAndRewardThenTheLastBattlesThenTheLeagueChange()
    {
        Rival();
        server.Replies[7403] = Reply("{\"list\":[" + Ranker("ann", 50) + "," + Ranker(MyNick, 30) + "," + Ranker("bob", 0) + "],\"myRank\":2,\"myScore\":30,"
            + "\"rivalGroup\":3,\"myTotalRank\":9,\"newRivalGroup\":7,\"rewardID\":901,\"rewardCount\":100,\"lastLeague\":0}");
        server.Replies[7410] = Reply("{\"my_info\":{\"winCount\":3,\"loseCount\":1,\"drawCount\":2,\"getToken\":40,\"getRivalPoint\":120}}");

        ui.rival_Manager.ShowResult();
        RivalPopup popup = RivalPopup.Instance;
        // The result list gets one row per ranker in the reply, three here.
        Assert.True(RunUntil(() => popup.ResultGrp.mDraggablePanel.transform.childCount == 3));
        // Rank 2 maps to trophy index 1, so rank 1 would be "champs_tro0" as in the versus intro.
        Assert.Equal("champs_tro1", popup.ResultGrp.sprTrophy.spriteName);
        Assert.Equal("+100", popup.ResultGrp.labRewardCount.text);
        Assert.True(popup.ResultGrp.rewardIconBucks.activeSelf);
        Assert.Equal("ico_rival_g0", popup.ResultGrp.sprLeagueIcon.spriteName);
        // The fireworks start only after the board is shown, so the test polls for them.
        Assert.True(RunUntil(() => popup.ResultGrp.goParticle[0].activeSelf));
        // Once shown, the result no longer needs checking.
        Assert.False(ui.rival_Manager.IsCheckResult());

        // The first OK moves from the season result to the last-battles page filled from 7410.
        popup.OnClickButton(new GameObject("10_Ok_Btn"));
        Assert.True(RunUntil(() => popup.lastBattleGrp.Root.activeSelf));
        // Labels read win, draw, lose, rival points and tokens, which matches winCount 3,
        // drawCount 2, loseCount 1, getRivalPoint 120 and getToken 40.
        Assert.Equal(new[] { "3", "2", "1", "120", "40" }, new[] { popup.lastBattleGrp.labWinCount, popup.lastBattleGrp.labDrawCount,
            popup.lastBattleGrp.labLoseCount, popup.lastBattleGrp.labRivalPoint, popup.lastBattleGrp.labGotchaPoint }.Select(l => l.text));

        // The second OK shows the move from league 0 (text 6) to league 1 (text 7).
        popup.OnClickButton(new GameObject("10_Ok_Btn"));
        Assert.True(popup.goLeagueChange.activeSelf);
        Assert.Equal(Text("RivalLeague", 6), popup.leagueChangeGrp.labLeagueNameBefore.text);
        Assert.Equal(Text("RivalLeague", 7), popup.leagueChangeGrp.labLeagueNameCurrent.text);

        // The third OK closes the popup, which is destroyed after one engine step.
        popup.OnClickButton(new GameObject("10_Ok_Btn"));
        EngineLoop.Step();
        // Unity's null check reports the destroyed popup as null.
        Assert.True(popup == null);
    }

    [Fact]
    public void ASeasonWithoutMyLeagueGoesStraightToTodaysLeague()
    {
        Rival();
        // rivalGroup 0 means no league last season, so the sequence skips the result and last
        // battles pages.
        server.Replies[7403] = Reply("{\"list\":[],\"myRank\":0,\"myScore\":0,\"rivalGroup\":0,\"myTotalRank\":0,\"newRivalGroup\":12,\"rewardID\":0,\"rewardCount\":0,\"lastLeague\":0}");

        ui.rival_Manager.ShowResult();
        RivalPopup popup = RivalPopup.Instance;

        // The icon stays unset until the reply is handled, so a non-null sprite name marks the
        // panel as filled.
        Assert.True(RunUntil(() => popup.toadyLeagueGrp.sprLeagueIcon.spriteName != null));
        // newRivalGroup 12 falls in league 2, so the icon is g2 and the name is text 8.
        Assert.Equal("ico_rival_g2", popup.toadyLeagueGrp.sprLeagueIcon.spriteName);
        Assert.True(popup.goTodayLeague.activeSelf);
        Assert.False(popup.goRivalResult.activeSelf);
        Assert.Equal(Text("RivalLeague", 8), popup.toadyLeagueGrp.labLeagueName.text);
    }

    [Fact]
    public void ChallengingARivalStartsTheBattleWithTheServersFishOnTheBattleMap()
    {
        Rival();
        OpenRanking(Ranking(Never, Never));
        // fishList arrives as a comma-separated string; other_battle is 1 in this reply.
        server.Replies[7405] = Reply("{\"battleIndex\":77,\"other_battle\":1,\"fishList\":\"105,106\",\"useEnergy\":3,\"myEnergy\":10,"
            + "\"my_user_info\":{\"nickName\":\"me\"},\"b_user_info\":{\"nickName\":\"ann\"},\"b_user_battle_log\":[]}");

        // Row 0 is ann; choosing her hides the popup and shows the rival go-fishing button on the
        // prepare window.
        Rows()[0].OnClickBattle(new GameObject("227_Battle_btn"));
        Assert.False(RivalPopup.Instance.popupRoot.activeSelf);
        Assert.True(ui.Prepare_grp.go_btn_gofishing_rival.activeSelf);
        ui.OnClickBTN(ui.Prepare_grp.go_btn_gofishing_rival);

        // Going fishing sends 7405 and switches to the battle scene on success.
        Assert.True(RunUntil(() => GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle));
        Assert.Contains("\"bUserNick\":\"ann\"", server.RequestsFor(7405).Single());
        RivalManager rival = ui.rival_Manager;
        Assert.True(rival.IsRivalBattle);
        // The fish string "105,106" is parsed into IDs, and the first one is the first fish of the
        // battle.
        Assert.Equal(new[] { 105, 106 }, rival.currentBattlFishList);
        Assert.Equal(105, rival.GetRivalBattleFishID());
        // false gives the opponent's data (ann, rank 1) and true gives mine (rank 2).
        Assert.Equal(1, rival.GetBattleUserInfo(false).ranking);
        Assert.Equal(2, rival.GetBattleUserInfo(true).ranking);
        Assert.True(rival.GetBattleUserInfo(false).bExistLog);
        Assert.Equal(77, rival.GetRivalBattleIndex());
    }

    [Fact]
    public void AChallengeTheServerRefusesLeavesRivalMode()
    {
        Rival();
        OpenRanking(Ranking(Never, Never));
        // Return code 0 refuses the challenge.
        server.Replies[7405] = Reply("{}", 0);
        Rows()[0].OnClickBattle(new GameObject("227_Battle_btn"));

        // Calls the same start as the go-fishing button, without the prepare window.
        ui.rival_Manager.StartRivalBattle();

        // The refusal shows popup 32, rival mode ends, and the scene never switches to battle.
        Assert.True(RunUntil(() => PopupShows(32)));
        Assert.False(ui.rival_Manager.IsRivalBattle);
        Assert.NotEqual(GameMain.SceneNum.Battle, GameMain.Instance().CurrentScene);
    }

    [Fact]
    public void SendingTheBattleResultShowsTheWinBoardAndClosingItGoesBackToTheRivalPopup()
    {
        RivalBattleUI battle = Battle();
        // result 1 is a win; myCount and myTime are 0 here, so the board's round and time come
        // from the battle's own values set in Battle().
        server.Replies[7408] = Reply("{\"viewResult\":1,\"result\":1,\"getPoint\":12,\"myRivalPoint\":42,\"myToken\":5,\"myGetToken\":2,\"myCount\":0,\"myTime\":0,"
            + "\"otherGetPoint\":3,\"otherRivalPoint\":20,\"otherCount\":2,\"otherTime\":90000,\"otherGetToken\":1}");
        // Closing the board reopens the rival popup, which asks for the ranking again.
        server.Replies[7401] = Ranking(Never, Never);
        battle.ShowResult();

        // Sends 7408 with this battle's index, opponent, fish count and time.
        battle.OnClickSendResult();

        RivalBattlFinalResult board = ui.rival_Manager.rivalBattleWinLose;
        Assert.True(RunUntil(() => board.win_grp.Root.activeSelf));
        string sent = server.RequestsFor(7408).Single();
        Assert.Contains("\"battleIndex\":77", sent);
        Assert.Contains("\"bUserNick\":\"ann\"", sent);
        // Battle() set currentBattleLastRound to 3; the zero-based round plus one gives 4 fish.
        Assert.Contains("\"fishCount\":4", sent);
        // currentBattleLastTime 95000 ms is sent as is and shown as 1:35.
        Assert.Contains("\"battleTime\":95000", sent);
        // The same 4 rounds and 95000 ms as the request; otherCount 2 gives "ROUND 2" for ann.
        Assert.Equal("ROUND 4", board.win_grp.labMyRound.text);
        Assert.Equal("1:35", board.win_grp.labMyTime.text);
        Assert.Equal("ROUND 2", board.win_grp.labOtherRound.text);
        Assert.Equal("+ 12P", board.win_grp.labWinGetPoint.text);
        Assert.Equal("ann", board.win_grp.otherInfo.labNickName.text);
        Assert.False(battle.result_grp.Root.activeSelf);

        // While the wing animation runs, the back key is consumed but the board stays open.
        board.StartWingAni();
        Assert.True(board.CheckBackKey());
        Assert.True(board.gameObject.activeSelf);
        // Once the win effect is active, the next back key closes the board.
        Assert.True(RunUntil(() => board.win_grp.goWinEff.activeSelf));
        // Closing returns to map select, ends rival mode, and reopens the popup on the 7401
        // ranking set above.
        Assert.True(board.CheckBackKey());
        Assert.False(board.gameObject.activeSelf);
        Assert.Equal(GameMain.SceneNum.MapSelect, GameMain.Instance().CurrentScene);
        Assert.False(ui.rival_Manager.IsRivalBattle);
        Assert.True(RunUntil(() => RivalPopup.Instance != null && Rows().Length == 6));
    }

    [Fact]
    public void TheFirstRoundPlaysTheVersusIntroThenTheRoundBannerWithTheRoundsFish()
    {
        RivalBattleUI battle = Battle();

        // Round 1 starts with the versus intro, since the battle has not yet shown it.
        battle.StartRound();

        Assert.True(battle.VS_Grp.Root.activeSelf);
        Assert.Equal("ann", battle.VS_Grp.other_labNickName.text);
        Assert.Equal("champs_tro0", battle.VS_Grp.other_sprTrophy.spriteName);
        Assert.Equal("2", battle.VS_Grp.my_labRanking.text);
        // The intro lasts under 3.6 seconds; the round banner with number 1 follows it.
        EngineLoop.Run(3.6f);
        Assert.False(battle.VS_Grp.Root.activeSelf);
        Assert.True(battle.round_Grp.Root.activeSelf);
        Assert.Equal("1", battle.round_Grp.labRoundNum.text);
        // Marks the intro as seen for this battle.
        Assert.True(ui.rival_Manager.currentBattleViewVS);
        // The banner takes under 1.3 seconds, then the in-battle header shows round 1 with the
        // first fish from fishList (105).
        EngineLoop.Run(1.3f);
        Assert.True(battle.bRoundAniEnd);
        Assert.False(battle.round_Grp.Root.activeSelf);
        Assert.Equal("ROUND 1", battle.inBattleRound_Grp.labRound.text);
        Assert.Equal("Bass", battle.inBattleRound_Grp.labFishName.text);
        Assert.Equal("grade_b", battle.inBattleRound_Grp.sprFishGrade.spriteName);
        Assert.Equal("ann", battle.inBattleRound_Grp.labOtherNickName.text);
    }

    [Fact]
    public void AfterTheTwelfthRoundTheBattleFinishes()
    {
        RivalBattleUI battle = Battle();
        // Round counter 11 is zero-based, so this is the twelfth round.
        ui.rival_Manager.currentBattle_Round = 11;

        // EndRound advances the counter to 12, and StartRound then finishes the battle instead of
        // showing another banner.
        battle.EndRound();
        battle.StartRound();

        Assert.Equal(12, ui.rival_Manager.currentBattle_Round);
        Assert.Equal(eState.state_FinishRivalBattle, StateManager.Instance().gameState);
        Assert.False(battle.round_Grp.Root.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheBackKeyPausesTheBattleAndAsksWhetherToEndIt(bool end)
    {
        RivalBattleUI battle = Battle();
        // Battle() leaves the state paused, so the battle state is set here for the back key to
        // pause it.
        StateManager.Instance().ChangeState(eState.state_Battle);

        // The back key is handled: the battle pauses and asks with text 26 whether to end.
        Assert.True(battle.CheckBackKey());
        Assert.Equal(eState.state_Pause, StateManager.Instance().gameState);
        Assert.True(PopupShows(Text("RivalLeague", 26)));
        // true ends the battle and shows the result while still paused; false resumes
        // state_Battle.
        battle.OnClickPopup(end);

        Assert.Equal(end, battle.result_grp.Root.activeSelf);
        Assert.Equal(end ? eState.state_Pause : eState.state_Battle, StateManager.Instance().gameState);
    }

    [Fact]
    public void ARetryCostsTheBucksTheServerSaysAndStartsTheRoundsAgain()
    {
        RivalBattleUI battle = Battle();
        // The server reports the player's bucks after paying, so the balance becomes 30 instead of
        // being reduced here.
        server.Replies[7407] = Reply("{\"bucks\":30}");
        Player.Instance().Bucks = 80;
        battle.ShowResult();
        Assert.True(battle.result_grp.goReTryButton.GetComponent<Collider>().enabled);

        battle.OnClickRetry();

        // The balance changes only once the 7407 reply is handled.
        Assert.True(RunUntil(() => (int)Player.Instance().Bucks == 30));
        Assert.Contains("\"battleIndex\":77", server.RequestsFor(7407).Single());
        // The retry counter rises to 1, which blocks a second retry (see the next test).
        Assert.Equal(1, ui.rival_Manager.currentBattleRetryCount);
        // Rounds restart from zero, and last round -1 means none has been played yet.
        Assert.Equal(0, ui.rival_Manager.currentBattle_Round);
        Assert.Equal(-1, ui.rival_Manager.currentBattleLastRound);
        Assert.False(battle.result_grp.Root.activeSelf);
        Assert.Equal(eState.state_Idle, StateManager.Instance().gameState);
    }

    [Theory]
    [InlineData(80, 0, true)]
    [InlineData(49, 0, false)]
    [InlineData(80, 1, false)]
    public void ARetryIsOfferedOnceAndOnlyWithFiftyBucks(int bucks, int retries, bool offered)
    {
        RivalBattleUI battle = Battle();
        // Cases: 80 bucks with no retry yet is offered; 49 bucks is below the 50 needed; a second
        // retry is never offered.
        Player.Instance().Bucks = bucks;
        ui.rival_Manager.currentBattleRetryCount = retries;

        battle.ShowResult();

        // The offer is enabled through the retry button's collider and shown with its timer.
        Assert.Equal(offered, battle.result_grp.goReTryButton.GetComponent<Collider>().enabled);
        Assert.Equal(offered, battle.result_grp.goRetryTimer.activeSelf);
        // Fish count and time come from Battle()'s round 3 and 95000 ms whether or not a retry is
        // offered.
        Assert.Equal("4", battle.result_grp.labFishCount.text);
        Assert.Equal("1:35", battle.result_grp.labTimeValue.text);
    }

    [Fact]
    public void TheRetryOfferEndsAfterItsCountdown()
    {
        RivalBattleUI battle = Battle();
        Player.Instance().Bucks = 80;
        battle.ShowResult();

        // After 10.5 seconds the offer is still open.
        EngineLoop.Run(10.5f);
        Assert.True(battle.result_grp.goReTryButton.GetComponent<Collider>().enabled);
        // By 11.5 seconds the countdown has ended, and the button and timer turn off.
        EngineLoop.Run(1f);

        Assert.False(battle.result_grp.goReTryButton.GetComponent<Collider>().enabled);
        Assert.False(battle.result_grp.goRetryTimer.activeSelf);
        // A click after the offer ends sends no 7407 request.
        battle.OnClickRetry();
        EngineLoop.Run(0.3f);
        Assert.Empty(server.RequestsFor(7407));
    }

    [Fact]
    public void ViewingAFinishedBattleShowsItsResultAndMarksTheRowWithIt()
    {
        Rival();
        OpenRanking(Ranking(Never, Never));
        // result 0 is a loss; otherCount 5 gives dan's "ROUND 5".
        server.Replies[7409] = Reply("{\"viewResult\":1,\"result\":0,\"getPoint\":1,\"myRivalPoint\":31,\"myToken\":5,\"myGetToken\":0,\"myCount\":3,\"myTime\":60000,"
            + "\"otherGetPoint\":12,\"otherRivalPoint\":20,\"otherCount\":5,\"otherTime\":90000,\"otherGetToken\":2}");
        // Row 4 is dan, whose battle both sides played and whose result is still unseen.
        RivalRankItem dan = Rows()[4];

        // The view-result button sends 7409 with the battle index from dan's attack entry (13).
        dan.OnClickBattle(new GameObject("227_BattleResult_btn"));

        RivalBattlFinalResult board = ui.rival_Manager.rivalBattleWinLose;
        Assert.True(RunUntil(() => board.win_grp.Root.activeSelf));
        Assert.Contains("\"battleIndex\":13", server.RequestsFor(7409).Single());
        Assert.Contains("\"bUserNick\":\"dan\"", server.RequestsFor(7409).Single());
        Assert.Equal(MyNick, board.win_grp.myInfo.labNickName.text);
        Assert.Equal("dan", board.win_grp.otherInfo.labNickName.text);
        Assert.Equal("ROUND 5", board.win_grp.labOtherRound.text);

        // Even a loss is shown on win_grp, and the lose effect then closes it.
        board.StartLoseEff();
        board.CloseWin();

        Assert.False(board.gameObject.activeSelf);
        // After viewing, dan's row shows the loss and changes from button 3 (view) to button 4
        // (done).
        Assert.True(dan.goEndBattleLose.activeSelf);
        Assert.True(dan.BattleBtn[4].activeSelf);
        Assert.False(dan.BattleBtn[3].activeSelf);
    }

    [Fact]
    public void AResultTheServerCannotGiveIsShown()
    {
        Rival();
        OpenRanking(Ranking(Never, Never));
        // Return code 0: the server cannot give the result.
        server.Replies[7409] = Reply("{}", 0);

        // The request fails, popup 32 shows, and no board is opened.
        Rows()[4].OnClickBattle(new GameObject("227_BattleResult_btn"));

        Assert.True(RunUntil(() => PopupShows(32)));
        Assert.False(ui.rival_Manager.rivalBattleWinLose.win_grp.Root.activeSelf);
    }

    [Theory]
    [InlineData(5, 5, false, false)]
    [InlineData(4, 6, true, false)]
    [InlineData(6, 4, false, true)]
    public void MyRivalRecordShowsMyRankAndWhetherItRoseOrFell(int rank, int before, bool up, bool down)
    {
        Rival();
        // The rank before is set first, so that UpdatePoint can compare the new rank with it.
        ui.rival_Manager.UpdateRivalGroupInfo(7, before, 30, 0, 1, Never);
        // Ranks go up when the number falls: 4 after 6 shows the up arrow, 6 after 4 the down
        // arrow, and 5 after 5 neither.
        ui.rival_Manager.UpdatePoint(rank, 42, 12);
        RivalMyRecord record = Scene<RivalMyRecord>();

        record.showInfo();

        Assert.Equal(rank + "th", record.labRanking.text);
        Assert.Equal("42", record.labRecord.text);
        Assert.Equal("ico_rival_g1", record.sprLeagueIcon.spriteName);
        // Group 7 stays in league 1 (icon g1); only the arrows depend on the case.
        Assert.Equal(up, record.rank_up_arrow.activeSelf);
        Assert.Equal(down, record.rank_down_arrow.activeSelf);
    }

    // --- scene ---

    /// <summary>
    /// The lobby with the rival popup and row prefabs, the win board, the map choice and the
    /// prepare window; the reward table (7404) is loaded. "RivalLeague2" (rank text) is "@th".
    /// </summary>
    void Rival(Dictionary<string, string> texts = null)
    {
        // The caller's dictionary is used and gets the rank template added.
        texts = texts ?? new Dictionary<string, string>();
        // Every rank label is built from this "@th" template; "th" is used even for 1 and 2, as in
        // "1th".
        texts["RivalLeague.2"] = "@th";
        Lobby(texts);
        // Canned replies for messages 4000 and 6012 that the lobby flows use.
        server.Replies[4000] = Reply("{\"energy\":12,\"energytime\":0,\"curTime\":0,\"e_charge_time\":480,\"energy_list\":[]}");
        server.Replies[6012] = Reply("{}");
        // The map choice and album quest managers are put in place for the lobby's battle flow.
        ui.selectMapControl = Scene<SelectMapControl_New>();
        ui.spotAlbumQuestt_Mgr = Scene<SpotAlbumQuestMgr>();

        PrepareWindow_New prepare = Scene<PrepareWindow_New>();
        prepare.ItemSlot = new[] { Node(prepare.gameObject, "slot").AddComponent<PrepareItem>() };
        ui.Prepare_grp.m_PrepareWindow = prepare;

        RivalBattlFinalResult board = Scene<RivalBattlFinalResult>();
        // Twelve fish-count lights per side on the win board, each with a sprite and disabled
        // alpha and scale tweens.
        board.win_grp.myFishCount = Lights(board.gameObject, "my");
        board.win_grp.otherFishCount = Lights(board.gameObject, "other");
        foreach (UISprite wing in board.win_grp.sprWingLeft.Concat(board.win_grp.sprWingRight))
        {
            // Each wing sprite is moved under its own node named after it.
            wing.transform.parent = Node(board.gameObject, "wing_" + wing.name).transform;
        }
        // The board starts hidden, so tests can wait for win_grp to become active.
        board.win_grp.Root.SetActive(false);
        ui.rival_Manager.rivalBattleWinLose = board;

        // Builds the rival popup from its prefab path and wires its fields.
        GameObject popup = Prefab("Assets/AB_Prefab/Popup2/", "RivalPopup");
        RivalPopup rp = popup.AddComponent<RivalPopup>();
        Wire(rp, popup, 5);
        foreach (GameObject particle in rp.ResultGrp.goParticle)
        {
            // Each firework gets a particle system and an audio source with a clip, and starts
            // inactive, so the result test can wait for it to turn on.
            Particle_firework firework = particle.AddComponent<Particle_firework>();
            firework._Particle = particle.AddComponent<ParticleSystem>();
            firework._AudioSource = particle.AddComponent<AudioSource>();
            firework._AudioSource.clip = new AudioClip();
            particle.SetActive(false);
        }
        // The reward list shares the description panel, so reward rows land where the rules test
        // reads them.
        rp.mDraggablePanelReward = rp.descGrp.mDraggablePanel;
        // The description panel starts closed; the info button and the no-league flow open it.
        rp.goRivalDesc.SetActive(false);

        GameObject row = Prefab("Assets/AB_Prefab/prefabs/", "RivalRankItem");
        // The ranking row and reward row prefabs that the popup fills its lists with.
        Wire(row.AddComponent<RivalRankItem>(), row, 5);
        GameObject reward = Prefab("Assets/AB_Prefab/prefabs/", "RivalRewardItem");
        Wire(reward.AddComponent<RivalRewardItem>(), reward);

        // The reward table must load before any league or reward text can be built.
        server.Replies[7404] = Rewards;
        // Requests 7404 and blocks until the manager reports that the rival data is ready.
        ui.rival_Manager.RequestRewardData();
        Assert.True(RunUntil(() => ui.rival_Manager.IsInitRival));
    }

    static FishCuontLight[] Lights(GameObject parent, string name)
    {
        // Returns twelve lights, in order, named with the side prefix and their index.
        return Enumerable.Range(0, 12).Select(i =>
        {
            GameObject go = Node(parent, name + "Light" + i);
            go.AddComponent<UISprite>();
            go.AddComponent<TweenAlpha>().enabled = false;
            go.AddComponent<TweenScale>().enabled = false;
            return new FishCuontLight { go = go };
        }).ToArray();
    }

    /// <summary>In league 3 at rank 2, the rival button opens the popup on the 7401 ranking.</summary>
    void OpenRanking(string ranking)
    {
        server.Replies[7401] = ranking;
        // Group 3 at rank 2 with a season that never ends, so the rival button goes to the
        // ranking.
        ui.rival_Manager.UpdateRivalGroupInfo(3, 2, 30, 0, 1, Never);
        ui.rival_Manager.OnClickRival(new GameObject("164_Rival_btn"));
        // The popup is ready once its list holds the six rows of the reply.
        Assert.True(RunUntil(() => RivalPopup.Instance != null && Rows().Length == 6));
    }

    /// <summary>
    /// A battle on the battle scene against ann (rank 1, battle 77) after four catches, the last at
    /// 1:35, with its result screen and the lobby's rival popup behind it.
    /// </summary>
    RivalBattleUI Battle()
    {
        Rival();
        // Supplies the fish data the battle reads its fish from.
        GlobalData.Instance().fishTemplet = Make<FishData>();
        // A single fish (105), and other_battle is 0 in this reply.
        server.Replies[7405] = Reply("{\"battleIndex\":77,\"other_battle\":0,\"fishList\":\"105\",\"useEnergy\":3,\"myEnergy\":10,"
            + "\"my_user_info\":{\"nickName\":\"me\"},\"b_user_info\":{\"nickName\":\"ann\"},\"b_user_battle_log\":[]}");
        RivalManager rival = ui.rival_Manager;
        rival.UpdateRivalGroupInfo(3, 2, 30, 0, 1, Never);
        // My data and the opponent's data for the result board; true is me and false is the
        // opponent.
        rival.SetBattleResultUserInfo(true, new RivalRankData { nickName = MyNick, country = "KOR" });
        rival.SetBattleResultUserInfo(false, new RivalRankData { nickName = "ann", country = "KOR" });
        // Targets ann; StartRivalBattle then sends 7405 and switches to the battle scene.
        rival.GoRivalBattle("ann", 2, 1);
        rival.StartRivalBattle();
        Assert.True(RunUntil(() => GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle));
        // Round 3 and 95000 ms stand for four catches with the last at 1:35, the values the result
        // tests check.
        rival.currentBattleLastRound = 3;
        rival.currentBattleLastTime = 95000;

        // Components are added while the object is inactive, so Unity runs Awake only on
        // activation, after wiring.
        GameObject go = new GameObject("BattleUI");
        go.SetActive(false);
        BattleUI battleUI = go.AddComponent<BattleUI>();
        Wire(battleUI, go);
        battleUI.Swpie_prf.AddComponent<MeshRenderer>();
        battleUI.BGM_Battle = go.AddComponent<AudioSource>();
        battleUI.BGM_Result = go.AddComponent<AudioSource>();
        // The battle UI stays disabled, so it gets no OnEnable or Update calls and the tests call
        // its methods directly.
        battleUI.enabled = false;
        RivalBattleUI battle = Scene<RivalBattleUI>();
        // Colliders let the tests read whether the retry and send buttons are enabled.
        battle.result_grp.goReTryButton.gameObject.AddComponent<BoxCollider>();
        battle.result_grp.goSendButton.AddComponent<BoxCollider>();
        // All battle panels start hidden, so each test can check which one a call turns on.
        foreach (GameObject root in new[] { battle.result_grp.Root, battle.VS_Grp.Root, battle.round_Grp.Root, battle.succ_grp.Root, battle.inBattleRound_Grp.Root })
        {
            root.SetActive(false);
        }
        battleUI.rivalBattleUI = battle;
        // Activating the object now runs Awake on the wired components.
        go.SetActive(true);
        // A disabled state manager keeps its state fixed until tests change it; it starts paused.
        StateManager states = Make<StateManager>();
        states.enabled = false;
        states.ChangeState(eState.state_Pause);
        return battle;
    }

    RivalRankItem[] Rows()
    {
        // The rows of the league or world list currently in the popup.
        return Rows<RivalRankItem>(RivalPopup.Instance.currentRankGrp.mDraggablePanel.transform);
    }

    static T[] Rows<T>(Transform list) where T : Component
    {
        // Children without the component are skipped, so the result holds only rows of type T, in
        // list order.
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<T>()).Where(c => c != null).ToArray();
    }

    /// <summary>The one battle button a row shows (0 challenge, 1 accept, 2 sent, 3 view result, 4 done), or -1.</summary>
    static int Button(RivalRankItem row)
    {
        // Collects the indices of the five battle buttons that are active.
        int[] shown = Enumerable.Range(0, 5).Where(i => row.BattleBtn[i].activeSelf).ToArray();
        // -1 when none is shown and -2 when more than one is, so an index is returned only when
        // exactly one button shows.
        return shown.Length == 1 ? shown[0] : shown.Length == 0 ? -1 : -2;
    }

    /// <summary>
    /// League 3's ranking: ann 50, me 30, then bob (I challenged), cat (challenged me), dan (both,
    /// result not seen) and eve (both, I won) at 0; the challenge and answer windows end at the
    /// given times.
    /// </summary>
    static string Ranking(long requestEnd, long receiveEnd)
    {
        // bob, dan and eve appear in my attack list, and cat, dan and eve in the other list; eve's
        // winFlag 1 and viewResult 1 make her row "won, seen". Window 1 is the challenge window
        // and window 2 the answer window.
        return Reply("{\"list\":[" + string.Join(",", new[] { Ranker("ann", 50), Ranker(MyNick, 30), Ranker("bob", 0), Ranker("cat", 0), Ranker("dan", 0), Ranker("eve", 0) })
            + "],\"total_list\":[" + Ranker("zed", 900) + "," + Ranker(MyNick, 30) + "],\"times\":1,\"endTime\":" + Never + ",\"myRank\":2,\"myScore\":30,\"rivalGroup\":3,"
            + "\"myTotalRank\":9,\"lastTotalRank\":4,\"lastScore\":70,\"battleUseEnergy\":3,"
            + "\"my_att_user_list\":[" + Attack("bob", 11, 0, 0) + "," + Attack("dan", 13, 0, 0) + "," + Attack("eve", 14, 1, 1) + "],"
            + "\"other_att_user_list\":[" + Attack("cat", 12, 0, 0) + "," + Attack("dan", 13, 0, 0) + "," + Attack("eve", 14, 1, 1) + "],"
            + "\"battle_time_list\":[{\"bIndex\":1,\"stTime\":0,\"endTime\":" + requestEnd + "},{\"bIndex\":2,\"stTime\":0,\"endTime\":" + receiveEnd + "}]}");
    }

    static string Ranker(string nick, int score)
    {
        // Every ranker has the same country, level and ids; only the name and score differ.
        return "{\"nickName\":\"" + nick + "\",\"country\":\"KOR\",\"userLv\":5,\"userid\":0,\"so_userid\":\"\",\"soType\":0,\"score\":" + score + "}";
    }

    static string Attack(string nick, long index, int winFlag, int viewResult)
    {
        // One challenge entry: the opponent, the battle index used by 7408 and 7409 requests, a
        // win flag and whether the result was seen.
        return "{\"nickName\":\"" + nick + "\",\"battleIndex\":" + index + ",\"winFlag\":" + winFlag + ",\"viewResult\":" + viewResult + "}";
    }

    static string Reward(int start, int end, int id, int count)
    {
        // One reward range from stRank to endRank inclusive, with the reward ID and count.
        return "{\"stRank\":" + start + ",\"endRank\":" + end + ",\"rewardID\":" + id + ",\"rewardCount\":" + count + "}";
    }
}
