/*
 * Exercises the fish album, its ranking popup, the daily album, the daily missions and the special
 * attendance board through the game's own handlers against a scripted server. Each test stores
 * reply JSON in server.Replies under a packet number and triggers a click or check. It then waits
 * with RunUntil or steps EngineLoop, and reads labels, active flags and the requests captured by
 * server.RequestsFor. Setup helpers (AlbumLobby, DailyLobby, DailyMissions, SpecialDailyPrefab)
 * run before the action, because they install the text tables, fish models and prefabs the panels
 * are built from. OpenAlbum then sets the album quest reply before clicking the album button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AlbumTests : MapAreaTest
{
    // The fish of the shipped table; these live at 0 (spot 0 by day and spot 1 by night), 1 (spot 1
    // by day) and the rare 501 and 520 (anywhere).
    const string Habitats = "0,0,101\n1,1\n501,99\n520,99";

    /// <summary>
    /// Runs before OpenAlbum. The text entries below hold only the keys the assertions read, so a
    /// new assertion on another text needs its key added here.
    /// </summary>
    void AlbumLobby()
    {
        RankQuests("1,0,100,1,5,0,0,0");
        Lobby(null, Habitats);
        // The shipped fish names and album texts, as the text store loads them.
        SetField(font, "dicTxtFish", FileIO.Instance().loadJsonData("Data/FishName/"));
        SetField(font, "dicFishTank", FileIO.Instance().loadJsonData("Data/UI_SystemFont/")["FishTank"]);
        Texts("dicTournament", "{\"4\":\"Ranking\",\"7\":\"My rank\",\"11\":\"No ranking\"}");
        Texts("dicRival", "{\"2\":\"No. @\"}");
        // Key 18 is the text the rare fish test expects in the first habitat label of 501 and 520,
        // whose habitat rows hold 99.
        Texts("dicPlayerInfo", "{\"18\":\"Anywhere\"}");
        // One model per fish listed in Habitats, so the FishPoint model can be checked for any of
        // them.
        FishModels(new[] { 0, 1, 501, 520 });
    }

    /// <summary>
    /// The album panel prefab (pref_FishAlbum) with its list row template.
    /// </summary>
    void AlbumPrefab()
    {
        // The row template: the album's list ends with one child per fish (120), each carrying
        // these parts. The tests check icon 0 for fish 0 and icon 3 for fish 501.
        GameObject row = Prefab("Assets/Test/", "AlbumItem");
        AlbumItem item = row.AddComponent<AlbumItem>();
        item.sprBg = Part<UISprite>(row);
        item.GoIcons = Enumerable.Range(0, 6).Select(i => Part(row, "icon" + i)).ToArray();
        item.labFishName = Part<UILabel>(row);
        item.labFishCount = Part<UILabel>(row);

        GameObject album = Prefab("Assets/Test/", "FishAlbum");
        FishAlbum_Panel panel = album.AddComponent<FishAlbum_Panel>();
        panel.labFishName = Part<UILabel>(album);
        panel.labPageValue = Part<UILabel>(album);
        panel.labMission = Part<UILabel>(album);
        panel.btnReward = Part<UISprite>(album, "reward");
        panel.btnReward.gameObject.AddComponent<BoxCollider>();
        panel.btnReward.gameObject.AddComponent<UIButtonColor>();
        panel.goRewardIcons = new[] { Part(album, "coin"), Part(album, "bucks") };
        panel.labRewardValue = Part<UILabel>(album);
        panel.labBestTxt = Part<UILabel>(album);
        panel.labGradeTxt = Part<UILabel>(album);
        panel.labWeightTxt = Part<UILabel>(album);
        panel.labWeightValue = Part<UILabel>(album);
        panel.labHabitatTxt = Part<UILabel>(album);
        panel.labHabitatValue = new[] { Part<UILabel>(album), Part<UILabel>(album) };
        panel.labListTxt = Part<UILabel>(album);
        panel.sprGrade = Part<UISprite>(album);
        panel.goRareIcon = Part<UISprite>(album, "rare").gameObject;
        panel.goBigIcon = Part(album, "big");
        panel.FishPoint = Part(album, "FishPoint");
        // Builds the FishPoint/pivot/model chain that the tests reach through
        // FishPoint.transform.GetChild(0).GetChild(0); the returned object is not kept.
        Part(Part(panel.FishPoint, "pivot"), "model");
        panel.mScrollView = Part<UIDraggablePanel2>(album);
        panel.mScrollView.TemplatePrefab = row;
        panel.goRanking = Part(album, "ranking");
        panel.goMyRanking = Part(album, "myRanking");
        panel.labRankingTxt = Part<UILabel>(album);
        panel.labMyRanking = Part<UILabel>(album);
        // OpenAlbum calls this before its click, so the album button finds its prefab in place.
        ui.pref_FishAlbum = album;
    }

    /// <summary>
    /// AlbumQuest(0, 10, 25, 0, 500, 1) gives
    /// {"fId":0,"fName":"","fGoal":10,"f_count":25,"rewardId":0,"rewardValue":500,"get_reward":1};
    /// gotReward is the count of rewards already taken.
    /// </summary>
    static string AlbumQuest(long fishID, int goal, int count, int rewardId, int rewardValue, int gotReward)
    {
        return "{\"fId\":" + fishID + ",\"fName\":\"\",\"fGoal\":" + goal + ",\"f_count\":" + count + ",\"rewardId\":" + rewardId
            + ",\"rewardValue\":" + rewardValue + ",\"get_reward\":" + gotReward + "}";
    }

    /// <summary>
    /// The album with a quest for every fish: 0 caught 25 times (goal 10, its reward taken once),
    /// 1 caught 3 of 5, 501 none of 2, 520 one of 2; the others none of 5.
    /// </summary>
    FishAlbum_Panel OpenAlbum()
    {
        AlbumPrefab();
        // Every fish of the table starts with goal 5, none caught and reward 100. Keys are the
        // ids, so the four lines below replace entries rather than add them; ToDictionary throws
        // if the table repeats an id.
        Dictionary<long, string> quests = GlobalData.Instance().fishObjectList2.ToDictionary(f => (long)f.id, f => AlbumQuest(f.id, 5, 0, 0, 100, 0));
        quests[0] = AlbumQuest(0, 10, 25, 0, 500, 1);
        quests[1] = AlbumQuest(1, 5, 3, 0, 100, 0);
        quests[501] = AlbumQuest(501, 2, 0, 1, 20, 0);
        quests[520] = AlbumQuest(520, 2, 1, 1, 20, 0);
        server.Replies[4015] = "{\"ret\":1,\"error\":0,\"data\":{\"f_list\":[" + string.Join(",", quests.Values) + "]}}";
        // The click is simulated with a new object bearing the album button's name.
        ui.OnClickBTN(new GameObject("197_album_btn"));
        // The wait's result is ignored, so a failed open returns null and only the caller's
        // assertions notice.
        RunUntil(() => FishAlbum_Panel.Instance != null);
        return FishAlbum_Panel.Instance;
    }

    AlbumItem Row(FishAlbum_Panel album, int index)
    {
        // Rows are the scroll view's children in fish table order, so a row index is the fish's
        // Page.
        return album.mScrollView.transform.GetChild(index).GetComponent<AlbumItem>();
    }

    /// <summary>The album's page of the fish: its place in the fish table.</summary>
    static int Page(int fishID)
    {
        // FindIndex gives -1 for a fish not in the table, which would make Row throw. Page(501) is
        // 89 and Page(520) is 108, matching the pages 90/120 and 109/120 expected below.
        return System.Array.FindIndex(GlobalData.Instance().fishObjectList2, f => f.id == fishID);
    }

    [Fact]
    public void AlbumButtonLoadsTheAlbumQuestsAndOpensTheAlbumAtTheFirstFish()
    {
        AlbumLobby();

        FishAlbum_Panel album = OpenAlbum();

        Assert.NotNull(album);
        Assert.False(ui.Root_Menu_Sub_SelectMap.activeSelf);
        // One row per fish in the shipped table, which the page label below also gives as 120.
        Assert.Equal(120, album.mScrollView.transform.childCount);
        // Fish 0 was set to goal 10 with one reward taken, and its row shows 25 of 20. The goals
        // expected here and in the claim test fit the base goal times one more than the rewards
        // taken: 10 × 2 = 20 now, 10 × 3 = 30 after the claim.
        Assert.Equal("25 / 20", Row(album, 0).labFishCount.text);
        Assert.True(Row(album, 0).GoIcons[0].activeSelf);
        // No reward taken on 501, so its goal of 2 shows unchanged.
        Assert.Equal("0 / 2", Row(album, Page(501)).labFishCount.text);
        Assert.True(Row(album, Page(501)).GoIcons[3].activeSelf);
        Assert.Equal("Fish 0", album.labFishName.text);
        // The page label is the fish's table index plus one.
        Assert.Equal("1/120", album.labPageValue.text);
        Assert.Equal("Catch 25 of 20", album.labMission.text);
        // 25 caught against a goal of 20 makes the reward claimable, so its button takes clicks.
        Assert.True(album.btnReward.GetComponent<Collider>().enabled);
        Assert.Equal("500", album.labRewardValue.text);
        // The habitat row 0,0,101 holds two entries, and each fills one label.
        Assert.Equal("Lake (Day)", album.labHabitatValue[0].text);
        Assert.Equal("River (Night)", album.labHabitatValue[1].text);
        // Fish 0 was caught, so the model under FishPoint/pivot is expected to look caught.
        Assert.True(LooksCaught(album.FishPoint.transform.GetChild(0).GetChild(0)));
        // Opening the album also sends a ranking request (6006) for the fish shown, and that
        // request names fish 0.
        Assert.True(RunUntil(() => server.RequestsFor(6006).Count == 1));
        Assert.Contains("\"fishid\":0", server.RequestsFor(6006).Single());
    }

    /// <summary>
    /// Page 90 and 109 are the fish's indexes plus one. 501 has no kept catch, so its best is 0.00
    /// lbs; 520's 7.75 comes from the 6002 reply set below.
    /// </summary>
    [Theory]
    [InlineData(501, "90/120", false, "0.00 lbs")]
    [InlineData(520, "109/120", true, "7.75 lbs")]
    public void SelectingARareFishShowsItsBestSizeItsSilhouetteUntilCaughtAndAGreyedReward(int fishID, string page, bool caught, string best)
    {
        AlbumLobby();
        // The server's record of the kept catches, which the login asks for: 520 at 7.75 lbs.
        server.Replies[6002] = "{\"ret\":1,\"error\":0,\"data\":{\"0\":{\"fishid\":520,\"fishrecord\":\"7.75\"}}}";
        // Sends the kept-catches request (6002) whose reply is set just above.
        ui.facebook_json.Game_GetFishAlbumList();
        // The reply is kept once the game goes on to ask for the gear list (5002).
        Assert.True(RunUntil(() => server.RequestsFor(5002).Count == 1));
        FishAlbum_Panel album = OpenAlbum();

        // Selects by table index; one engine step runs before the labels are read.
        album.SelectItem(Page(fishID));
        EngineLoop.Step();

        Assert.Equal(page, album.labPageValue.text);
        Assert.Equal(best, album.labWeightValue.text);
        Assert.True(album.goRareIcon.activeSelf);
        Assert.Equal("con_rare", album.goRareIcon.GetComponent<UISprite>().spriteName);
        // Neither rare fish reaches its goal of 2 (501 has 0, 520 has 1), so the reward button
        // takes no clicks.
        Assert.False(album.btnReward.GetComponent<Collider>().enabled);
        Assert.Equal("Anywhere", album.labHabitatValue[0].text);
        Assert.Equal(caught, LooksCaught(album.FishPoint.transform.GetChild(0).GetChild(0)));
        // The selected fish's row background is expected to turn white.
        Assert.Equal(Color.white, Row(album, Page(fishID)).sprBg.color);
    }

    [Fact]
    public void AlbumRewardClaimPaysAndRaisesTheFishsGoal()
    {
        AlbumLobby();
        FishAlbum_Panel album = OpenAlbum();
        // The claim reply reports two rewards now taken on fish 0.
        server.Replies[4016] = "{\"ret\":1,\"error\":0,\"data\":{\"get_count\":2}}";

        // Claims the reward of the fish shown on opening, fish 0, which has 25 of 20.
        album.OnClickReward();

        Assert.True(RunUntil(() => popups.Popup_Reward_Panel.activeSelf));
        Assert.Contains("\"fid\":0", server.RequestsFor(4016).Single());
        // The amount paid is fish 0's rewardValue of 500.
        Assert.Equal("500", popups.RewardPopup_Value.text);
        // The goal moves to 30 (base 10 × (2 + 1)), so 25 caught no longer reaches it and the
        // button turns off.
        Assert.Equal(30, Player.Instance().AlbumQuestInfo.getQuestDataFromID(0).fGoal);
        Assert.Equal("Catch 25 of 30", album.labMission.text);
        Assert.False(album.btnReward.GetComponent<Collider>().enabled);
        Assert.Equal("25 / 30", Row(album, 0).labFishCount.text);
        // No other quest has reached its goal (fish 1 has 3 of 5, 520 has 1 of 2, the rest 0), so
        // the album's dot goes out.
        Assert.False(friends.go_dot_album.activeSelf);
    }

    /// <summary>
    /// Cases: with seven entries and the player seventh, five top rows show plus the player's own
    /// row in slot 5. With three entries and the player second, inside the top rows, no extra row
    /// shows though the my-ranking line does. With no entries, only the no-ranking label shows.
    /// </summary>
    [Theory]
    [InlineData(7, 6, true, 5)]
    [InlineData(3, 1, false, 3)]
    [InlineData(0, -1, false, 0)]
    public void RankingButtonShowsTheTopFiveAndMyRowBelowThem(int entries, int myIndex, bool myRow, int topRows)
    {
        AlbumLobby();
        // Matches the nickName "Me" the reply gives at myIndex.
        GameMain.Instance().NICKNAME = "Me";
        // Entry i is user 100 + i with record 30 - i. So U0 leads with 30, and the player at index
        // 6 has the seventh best record.
        server.Replies[6006] = "{\"ret\":1,\"error\":0,\"data\":{" + string.Join(",", Enumerable.Range(0, entries).Select(i =>
            "\"" + i + "\":{\"userid\":" + (100 + i) + ",\"nickName\":\"" + (i == myIndex ? "Me" : "U" + i) + "\",\"fishrecord\":" + (30 - i) + ",\"so_userid\":\"-1\",\"soType\":0}")) + "}}";
        for (int i = 0; i < entries; i++)
        {
            // A profile picture for every entry, keyed by f_ and the user id.
            FriendID.AddFriendPics("f_" + (100 + i), new Texture2D(64, 64));
        }
        GameObject popup = Prefab("Assets/AB_Prefab/Popup2/", "AlbumRank");
        AlbumRankPopup rank = popup.AddComponent<AlbumRankPopup>();
        rank.UI_FontText = new[] { Part<UILabel>(popup) };
        rank.labNoRanking = Part<UILabel>(popup);
        // Six slots: the first five take the top rows, slot 5 the player's own row.
        rank.rankingItem = Enumerable.Range(0, 6).Select(i =>
        {
            AlbumRankingItem slot = Part<AlbumRankingItem>(popup, "slot" + i);
            slot.labRank = Part<UILabel>(slot.gameObject);
            slot.labUserName = Part<UILabel>(slot.gameObject);
            slot.labRecord = Part<UILabel>(slot.gameObject);
            slot.sprCrown = Part<UISprite>(slot.gameObject);
            slot.texProfile = Part<UITexture>(slot.gameObject);
            return slot;
        }).ToArray();
        FishAlbum_Panel album = OpenAlbum();
        // Waits for the ranking group to show after the ranking request the album sends on
        // opening.
        RunUntil(() => album.goRanking.activeSelf);

        album.OnClickRanking();

        AlbumRankPopup shown = album.rankingPopupScript;
        Assert.Equal(myIndex >= 0, album.goMyRanking.activeSelf);
        Assert.Equal(entries == 0, shown.labNoRanking.gameObject.activeSelf);
        Assert.Equal(topRows, shown.rankingItem.Take(5).Count(r => r.gameObject.activeSelf));
        Assert.Equal(myRow, shown.rankingItem[5].gameObject.activeSelf);
        if (myRow)
        {
            // The expected line joins dicTournament key 7 ("My rank") and dicRival key 2 ("No. @")
            // with 7 in place of the @.
            Assert.Equal("My rank No. 7", album.labMyRanking.text);
            Assert.Equal("7", shown.rankingItem[5].labRank.text);
            Assert.Equal("Me", shown.rankingItem[5].labUserName.text);
        }
        if (topRows > 0)
        {
            Assert.Equal("U0", shown.rankingItem[0].labUserName.text);
            // U0's record of 30 is shown with two decimals and the unit.
            Assert.Equal("30.00 lbs", shown.rankingItem[0].labRecord.text);
            Assert.True(shown.rankingItem[0].sprCrown.gameObject.activeSelf);
        }
    }

    // Daily album fish: 10, 11 and 12 of grade E by day on spot 0, 13 of grade E only by night on
    // spot 5 (locked at the start), 14 of grade D. Rewards: 900 (coins) 100 and 904 (tokens) 7.
    static readonly string DailyFish = FishRow(10, 0, 0, 900, 100) + "," + FishRow(11, 1, 0, 900, 100) + "," + FishRow(12, 2, 0, 904, 7)
        + "," + FishRow(13, 3, 0) + "," + FishRow(14, 4, 1);
    /// <summary>
    /// As in Habitats, a value over 100 marks a night spot: 105 is spot 5 by night, which the Go
    /// test expects to open as map 5 in mode 1.
    /// </summary>
    const string DailyHabitats = "10,0\n11,0,101\n12,97\n13,105\n14,0";

    /// <summary>
    /// shippedFish swaps the five made-up fish for the shipped habitat table; the names and models
    /// below still cover only fish 10 to 14.
    /// </summary>
    DailyAlbum DailyLobby(bool shippedFish = false)
    {
        RankQuests("1,0,100,1,5,0,0,0");
        if (shippedFish)
        {
            // Load returns null if the table file is absent, and then .text throws.
            Lobby(null, (Resources.Load("Data/FishLocation") as TextAsset).text);
        }
        else
        {
            Lobby(DailyFish, DailyHabitats);
        }
        Texts("dicTxtFish", "{\"10\":\"Roach\",\"11\":\"Perch\",\"12\":\"Bream\",\"13\":\"Eel\",\"14\":\"Trout\"}");
        FishModels(new[] { 10, 11, 12, 13, 14 });
        Login();
        MapPanel();

        GameObject card = Prefab("Assets/AB_Prefab/prefabs/Map_Fish/", "DailyAlbum_Item");
        DailyAlbumItem item = card.AddComponent<DailyAlbumItem>();
        item.labFishName = Part<UILabel>(card);
        item.sprGradeLow = Part<UISprite>(card);
        item.sprGradeHigh = Part<UISprite>(card);
        item.sprDash = Part<UISprite>(card);
        item.sprRareIcon = Part<UISprite>(card);
        // The button is made on its own and then parented under the card, so it lies inside the
        // card prefab.
        item.btnGo = Button("go");
        item.btnGo.transform.parent = card.transform;
        item.goClear = Part(card, "clear");
        item.doneTxtKr = Part(card, "kr");
        item.doneTxtElse = Part(card, "else");
        item.FishPoint = Part(card, "FishPoint").transform;

        DailyAlbum album = Make<DailyAlbum>();
        album.labTitle = Label();
        album.labInfo = Label();
        album.labTimer = Label();
        album.labMissionTxt = Label();
        album.labMissionCount = Label();
        album.labCompletCount = Label();
        album.labFreeRenew = Label();
        album.labBucksRenew = Label();
        album.labPrice = Label();
        album.labRewardCount = Label();
        album.TimeSlider = Make<UISlider>();
        album.sprMissionIcon = Make<UISprite>();
        album.btnFreeRenew = Button("10_FreeRenew_btn");
        album.btnBucksRenew = Button("10_BucksRenew_btn");
        album.btnComplete = Button("14_btn_complete");
        album.AllClear = new GameObject("AllClear");
        album.doneTxtKr = new GameObject("kr");
        album.doneTxtElse = new GameObject("else");
        album.goRewardIcon = Objects(2, "rewardIcon");
        album.backGround = new GameObject("backGround");
        album.DailyAlbumPanel = new GameObject("DailyAlbumPanel");
        album.DailyAlbumPanel.SetActive(false);
        album.RedDot_lobby = new GameObject("RedDot_lobby");
        album.RedDot_battle = new GameObject("RedDot_battle");
        album.mScrollView = Make<UIScrollView>();
        album.mGrid = Part<UIGrid>(album.mScrollView.gameObject);
        // The login's check has been answered.
        album.isCheckDailyAlbum = true;
        return album;
    }

    static long Now()
    {
        // Milliseconds since 1970 in UTC, the unit of the resetTimer and resetTime fields built
        // below.
        return (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
    }

    /// <summary>
    /// The server's daily album: fish 10 (caught), 11 and 12 (caught with caughtOthers), reset
    /// after the given minutes.
    /// </summary>
    static string DailyCheckReply(double minutesLeft, int caughtOthers = 0)
    {
        // minutesLeft 55.5 puts resetTimer 3,330,000 ms after now, while -1 puts it a minute in
        // the past. The coin rewards 100 and 150 (type 900) add up to the 250 the tests expect;
        // the 7 of type 904 is not counted in it.
        return "{\"ret\":1,\"error\":0,\"data\":{\"album_list\":[{\"f_id1\":10,\"f_count1\":1,\"f_id2\":11,\"f_count2\":" + caughtOthers + ",\"f_id3\":12,\"f_count3\":" + caughtOthers + ","
            + "\"resetTimer\":" + (Now() + (long)(minutesLeft * 60000)) + ",\"endDay\":0,\"endCount\":3,"
            + "\"f1_reType\":900,\"f1_reValue\":100,\"f2_reType\":900,\"f2_reValue\":150,\"f3_reType\":904,\"f3_reValue\":7,"
            + "\"f_catch1\":1,\"f_catch2\":0,\"f_catch3\":0}]}}";
    }

    /// <summary>
    /// A fresh album: bucks and SC are the balances the tests then expect, the reset is an hour
    /// ahead, 2 completions remain and no fish is caught.
    /// </summary>
    static string DailyMakeReply(int bucks)
    {
        return "{\"ret\":1,\"error\":0,\"data\":{\"bucks\":" + bucks + ",\"SC\":500,\"resetTime\":" + (Now() + 3600000)
            + ",\"remainComCount\":2,\"f_catch1\":0,\"f_catch2\":0,\"f_catch3\":0}}";
    }

    /// <summary>
    /// The cases put the switch from free to paid renewal somewhere between 45.5 and 55.5 minutes
    /// left, and a reset time already past hides the timer.
    /// </summary>
    [Theory]
    [InlineData(55.5, true, "55:")]
    [InlineData(45.5, false, "45:")]
    [InlineData(-1, false, null)]
    public void DailyAlbumButtonShowsTodaysThreeFishAndTheRenewalTheTimeLeftAllows(double minutesLeft, bool paidRenewal, string timer)
    {
        DailyAlbum album = DailyLobby();
        server.Replies[6022] = DailyCheckReply(minutesLeft);

        album.CheckDailyAlbum(-1);

        Assert.True(RunUntil(() => album.DailyAlbumPanel.activeSelf));
        // Three cards, one per f_id in the reply.
        Assert.Equal(3, album.mGrid.transform.childCount);
        DailyAlbumItem[] cards = album.mGrid.gameObject.GetComponentsInChildren<DailyAlbumItem>(true);
        Assert.Equal("Roach", cards[0].labFishName.text);
        // Fish 10 has f_count1 1, so its card shows cleared while fish 11's keeps its Go button.
        Assert.True(cards[0].goClear.activeSelf);
        Assert.True(cards[1].btnGo.activeSelf);
        Assert.Equal("(1/3)", album.labMissionCount.text);
        // 250 is the coin rewards 100 + 150.
        Assert.Equal("250", album.labRewardCount.text);
        Assert.Equal("(1/3)", album.labCompletCount.text);
        // Fish 11 and 12 are uncaught (caughtOthers 0), so Complete takes no clicks.
        Assert.False(album.btnComplete.GetComponent<Collider>().enabled);
        Assert.Equal(paidRenewal, album.btnBucksRenew.activeSelf);
        Assert.Equal(!paidRenewal, album.btnFreeRenew.activeSelf);
        Assert.Equal(timer != null, album.labTimer.gameObject.activeSelf);
        if (timer != null)
        {
            Assert.StartsWith(timer, album.labTimer.text);
        }
    }

    [Fact]
    public void ADailyAlbumCheckTheServerRefusesLiftsTheBackgroundItRaised()
    {
        DailyAlbum album = DailyLobby();
        // ret 0 is a refusal.
        server.Replies[6022] = "{\"ret\":0,\"error\":0,\"data\":{}}";

        album.CheckDailyAlbum(-1);
        // The background is up as soon as the check is sent, before any reply.
        Assert.True(album.backGround.activeSelf);

        // waitPacket drops once the refused reply has been handled.
        Assert.True(RunUntil(() => !album.waitPacket));
        Assert.False(album.backGround.activeSelf);
        Assert.False(album.DailyAlbumPanel.activeSelf);
    }

    [Fact]
    public void WithoutADailyAlbumTheGameDrawsThreeFishOfOpenSpotsAndTheirRewards()
    {
        // A new account on the shipped fish table: grade E fish 0 (anywhere), 7 and 64 live in
        // the spots open from the start.
        DailyAlbum album = DailyLobby(shippedFish: true);
        // Clears the flag DailyLobby sets, so the test can wait for the check to set it again.
        album.isCheckDailyAlbum = false;
        // ret 2: the server has no album, and the game is expected to send one of its own (6021).
        server.Replies[6022] = "{\"ret\":2,\"error\":0,\"data\":{}}";
        server.Replies[6021] = DailyMakeReply(30);

        album.CheckDailyAlbum(-1);

        Assert.True(RunUntil(() => album.isCheckDailyAlbum));
        string request = server.RequestsFor(6021).Single();
        // Reads fid1 to fid3 out of the request JSON. The test sorts them, so only which three
        // fish were drawn is checked, not their slots.
        int[] fish = new[] { "fid1", "fid2", "fid3" }.Select(f => int.Parse(System.Text.RegularExpressions.Regex.Match(request, "\"" + f + "\":(\\d+)").Groups[1].Value)).ToArray();
        Assert.Equal(new[] { 0, 7, 64 }, fish.OrderBy(f => f).ToArray());
        Assert.Contains("\"complete\":0", request);
        // Slot numbers start at 1: fish 64 at index 0 would be f1.
        int slot64 = System.Array.IndexOf(fish, 64) + 1;
        Assert.Contains("\"f" + slot64 + "RewardType\":900,\"f" + slot64 + "RewardValue\":150", request);
        // endCount takes the reply's remainComCount of 2.
        Assert.Equal(2, album.dailyAlbumQuest.endCount);
        Assert.False(album.DailyAlbumPanel.activeSelf);
    }

    [Theory]
    [InlineData(11, true)]
    [InlineData(10, false)]
    public void PaidRenewalAsksFirstAndNeedsMoreThanTenBucks(int bucks, bool asks)
    {
        DailyAlbum album = DailyLobby();
        server.Replies[6022] = DailyCheckReply(55.5);
        server.Replies[6021] = DailyMakeReply(1);
        album.CheckDailyAlbum(-1);
        RunUntil(() => album.DailyAlbumPanel.activeSelf);
        Player.Instance().Bucks = bucks;

        album.OnClickButton(album.btnBucksRenew);

        // 11 bucks gets the confirmation msg 10122; 10 gets msg 4 and no request.
        Assert.Equal(asks ? "msg 10122" : "msg 4", popups.Popup_General_Panel.text_Label.text);
        if (asks)
        {
            popups.SetPopup_KeyPressEvent("2_positive_btn");
            // The balance then comes from the renewal reply's bucks of 1.
            Assert.True(RunUntil(() => (int)Player.Instance().Bucks == 1));
            Assert.Contains("\"fid1\":10", server.RequestsFor(6021).Single());
            Assert.Contains("\"complete\":0", server.RequestsFor(6021).Single());
            // (2/3) follows the renewal reply's remainComCount of 2, against (1/3) before.
            Assert.Equal("(2/3)", album.labCompletCount.text);
        }
        else
        {
            // Half a second of engine time for any request to go out before checking that none
            // did.
            EngineLoop.Run(0.5f);
            Assert.Empty(server.RequestsFor(6021));
        }
    }

    [Fact]
    public void CompletedDailyAlbumPaysItsCoinsAndStartsNewFish()
    {
        DailyAlbum album = DailyLobby();
        // caughtOthers 1 marks 11 and 12 caught as well, so all three fish are done.
        server.Replies[6022] = DailyCheckReply(30, 1);
        album.CheckDailyAlbum(-1);
        RunUntil(() => album.DailyAlbumPanel.activeSelf);
        Assert.True(album.btnComplete.GetComponent<Collider>().enabled);
        Assert.True(album.RedDot_lobby.activeSelf);
        // The completion reply sets coins to 500 and starts new uncaught fish.
        server.Replies[6021] = DailyMakeReply(5);

        album.OnClickButton(album.btnComplete);

        Assert.True(RunUntil(() => popups.Popup_Reward_Panel.activeSelf));
        Assert.Contains("\"complete\":1", server.RequestsFor(6021).Single());
        // Paid 250, the coin rewards 100 + 150.
        Assert.Equal("250", popups.RewardPopup_Value.text);
        // The new album's fish start uncaught, hence (0/3).
        Assert.Equal("(0/3)", album.labMissionCount.text);
        Assert.False(album.RedDot_lobby.activeSelf);
        Assert.Equal(500, (int)Player.Instance().Coins);
    }

    /// <summary>
    /// Fish 11 (spot 0 by day) and 12 open map 0 in mode 0 at rank 0. Fish 13 lives only on spot 5
    /// by night, and rank 11 opens it there as map 5 in mode 1.
    /// </summary>
    [Theory]
    [InlineData(11, 0, 0, 0)]
    [InlineData(12, 0, 0, 0)]
    [InlineData(13, 11, 5, 1)]
    public void DailyFishGoButtonOpensThePrepareWindowOfAnOpenSpotWhereItLives(int fishID, int rank, int map, int mode)
    {
        DailyAlbum album = DailyLobby();
        Player.Instance().rankMan.SetCurRank4001(rank, 0, 0);
        PrepareWindow();
        // Puts the tested fish in the second card.
        server.Replies[6022] = DailyCheckReply(30).Replace("\"f_id2\":11", "\"f_id2\":" + fishID);
        album.CheckDailyAlbum(-1);
        RunUntil(() => album.DailyAlbumPanel.activeSelf);
        DailyAlbumItem card = album.mGrid.gameObject.GetComponentsInChildren<DailyAlbumItem>(true)[1];

        card.OnClickGo();

        Assert.True(ui.Root_grp[(int)RF2UI_Control.eRoot_grp.PrepareRoot].activeSelf);
        Assert.Equal(map, ui.selectMapControl.MapIndex);
        Assert.Equal(mode, ui.selectMapControl.CURR_MODE);
    }

    [Fact]
    public void DailyFishGoButtonOfALockedSpotTellsThePlayer()
    {
        DailyAlbum album = DailyLobby();
        PrepareWindow();
        // Fish 13 at the lobby's starting rank, where spot 5 is still locked.
        server.Replies[6022] = DailyCheckReply(30).Replace("\"f_id2\":11", "\"f_id2\":13");
        album.CheckDailyAlbum(-1);
        RunUntil(() => album.DailyAlbumPanel.activeSelf);
        DailyAlbumItem card = album.mGrid.gameObject.GetComponentsInChildren<DailyAlbumItem>(true)[1];

        card.OnClickGo();

        // msg 96 tells the player, and the prepare window stays closed.
        Assert.Equal("msg 96", popups.Popup_General_Panel.text_Label.text);
        Assert.False(ui.Root_grp[(int)RF2UI_Control.eRoot_grp.PrepareRoot].activeSelf);
    }

    /// <summary>
    /// The daily missions (Data/DailyQuest/Data, one row per mission 20000..20007: -, reward kind,
    /// reward value, quest type, target) and their panel. Mission 0 pays 300 coins for one
    /// catch, mission 1 five bucks, mission 2 wants 10, mission 7 counts the others claimed (7).
    /// </summary>
    DailyMissionEvent DailyMissions()
    {
        // Default row for mission i: kind 0, value 100, quest type i + 1, target 10. Rows 0, 1 and
        // 7 are then overwritten.
        string[] rows = Enumerable.Range(0, 8).Select(i => "\"" + (20000 + i) + "\":[0,0,100," + (i + 1) + ",10]").ToArray();
        rows[0] = "\"20000\":[0,0,300,1,1]";
        rows[1] = "\"20001\":[0,1,5,2,3]";
        rows[7] = "\"20007\":[0,7,10,8,7]";
        Table("Data/DailyQuest/Data", "{" + string.Join(",", rows) + "}");
        DailyMissionEvent missions = Make<DailyMissionEvent>();
        missions.DailyMission_Panel = new GameObject("DailyMission_Panel");
        missions.DailyMission_Panel.SetActive(false);
        missions.Label_DailyMission = Label();
        missions.Label_everyday = Label();
        missions.mSlider = Make<UISlider>();
        missions.missionItem = Enumerable.Range(0, 8).Select(i =>
        {
            DailyMissionItem item = Make<DailyMissionItem>("mission" + i);
            item.go_btn_receive_grp = new GameObject("receive");
            item.go_btn_notComplte_grp = new GameObject("notComplete");
            item.go_btn_complete_grp = new GameObject("complete");
            item.label_progress_value = Label();
            item.Label_Reward_value = Label();
            item.Label_Mission = Label();
            item.go_reward_grp = new GameObject("reward");
            item.go_reward_complete_grp = new GameObject("rewardComplete");
            item.sprStarIcon = Make<UISprite>();
            item.doneTxtKr = new GameObject("kr");
            item.doneTxtElse = new GameObject("else");
            item.rewardIcon = Objects(8, "icon");
            return item;
        }).ToArray();
        ui.mDailyMissionEvent = missions;
        // Lets the new objects run one frame before the tests use them.
        EngineLoop.Step();
        return missions;
    }

    static string MissionListReply(int progress1, int progress3, int claimedAll)
    {
        // progress1 is mission 0's count, progress3 mission 2's, and claimedAll the all-missions
        // count. Mission 1 always stands at 3 with its reward taken.
        return "{\"ret\":1,\"error\":0,\"data\":{\"mProgress1\":" + progress1 + ",\"getReward1\":0,\"mProgress2\":3,\"getReward2\":1,"
            + "\"mProgress3\":" + progress3 + ",\"getReward3\":0,\"mProgress4\":0,\"getReward4\":0,\"mProgress5\":0,\"getReward5\":0,"
            + "\"mProgress6\":0,\"getReward6\":0,\"mProgress7\":0,\"getReward7\":0,\"allChallengeProgress\":" + claimedAll + ",\"getRewardAll\":0}}";
    }

    static string QuestReply()
    {
        return "{\"ret\":1,\"error\":0,\"data\":{\"SC\":1000,\"bucks\":90,\"myLv\":1,\"uExp\":0,\"nextExp\":100,\"totalExp\":0,"
            + "\"item408\":0,\"item409\":0,\"item410\":0,\"fPoint\":0,\"myEnergy\":20,\"myEnergyTime\":0}}";
    }

    [Fact]
    public void DailyMissionClaimPaysItsRewardAndCountsTowardTheAllMissionsGoal()
    {
        RankQuests("1,1,50,3,102,4,0,0");
        Lobby();
        DailyMissionEvent missions = DailyMissions();
        // Mission 0 at 1 of its target 1, and one mission already counted toward 20007.
        server.Replies[6012] = MissionListReply(1, 0, 1);
        ui.facebook_json.GetDailyMissionList();
        Assert.True(RunUntil(() => missions.CheckExistDailyMissionComplete()));
        Assert.True(ui.goDailyMissionNew.activeSelf);
        missions.ShowDailyMission();
        // Mission 0 is claimable, mission 1 (3 of 3, taken) is done, and mission 2 (0 of 10) is
        // not done.
        Assert.True(missions.missionItem[0].go_btn_receive_grp.activeSelf);
        Assert.True(missions.missionItem[1].go_btn_complete_grp.activeSelf);
        Assert.True(missions.missionItem[2].go_btn_notComplte_grp.activeSelf);
        Assert.Equal("(1/1)", missions.missionItem[0].label_progress_value.text);
        server.Replies[6020] = QuestReply();

        // The trailing 0 in the button name picks mission 0.
        missions.OnClickDailyMission(new GameObject("14_btn_complete_0"));

        // Two reports go out: the claim of 20000, then the all-missions count 20007 rising from 1
        // to 2, shown as (2/7).
        Assert.True(RunUntil(() => server.RequestsFor(6020).Count == 2 && popups.Popup_Reward_Panel.activeSelf));
        Assert.Contains("\"qID\":20000,\"qCount\":1,\"qEnd\":1", server.RequestsFor(6020)[0]);
        Assert.Contains("\"qID\":20007,\"qCount\":1,\"qEnd\":0", server.RequestsFor(6020)[1]);
        // Paid 300, mission 0's reward value, with the first reward icon shown.
        Assert.Equal("300", popups.RewardPopup_Value.text);
        Assert.True(popups.RewardPopup_Icon[0].activeSelf);
        Assert.True(missions.missionItem[0].go_btn_complete_grp.activeSelf);
        Assert.Equal("(2/7)", missions.missionItem[7].label_progress_value.text);
        Assert.False(ui.goDailyMissionNew.activeSelf);
    }

    /// <summary>
    /// Mission 20002 (target 10) starts at progress. One catch takes 9 to 10 and readies it, while
    /// 5 to 6 does not. With isCompleteHelp[8] unset, nothing is reported and the mission stays not
    /// ready.
    /// </summary>
    [Theory]
    [InlineData(9, true, true)]
    [InlineData(5, true, false)]
    [InlineData(9, false, false)]
    public void CatchReportsDailyMissionProgressAfterTheTutorialAndReadiesItAtItsTarget(int progress, bool tutorialDone, bool ready)
    {
        RankQuests("1,1,50,3,102,4,0,0");
        Lobby();
        DailyMissionEvent missions = DailyMissions();
        server.Replies[6012] = MissionListReply(0, progress, 0);
        ui.facebook_json.GetDailyMissionList();
        // Waits until the table's reward is shown and the list was asked for once, then runs the
        // engine a further 0.3 s before the catch.
        RunUntil(() => missions.missionItem[0].Label_Reward_value.text == "300" && server.RequestsFor(6012).Count == 1);
        EngineLoop.Run(0.3f);
        HelpMgr.Instance().isCompleteHelp[8] = tutorialDone;
        server.Replies[6020] = QuestReply();

        missions.CheckDailyMission(2);
        EngineLoop.Run(0.5f);

        // A 6020 report goes out only when isCompleteHelp[8] is set.
        Assert.Equal(tutorialDone ? 1 : 0, server.RequestsFor(6020).Count);
        if (tutorialDone)
        {
            Assert.Contains("\"qID\":20002,\"qCount\":1,\"qEnd\":0", server.RequestsFor(6020).Single());
        }
        Assert.Equal(ready, ui.goDailyMissionNew.activeSelf);
        Assert.Equal(ready, missions.CheckExistDailyMissionComplete());
    }

    /// <summary>
    /// The special attendance board prefab (Popup2/SpecialDailyPopup) with three day cells and
    /// the reward popup copy.
    /// </summary>
    void SpecialDailyPrefab()
    {
        // Key 0 "x{0}" and key 1 "Day {0}" give counts and day labels. The expected "Bait x3 x3"
        // is the consumable name with count 3, followed by key 0 with 3.
        Texts("dicPopupSpecialDaily", "{\"0\":\"x{0}\",\"1\":\"Day {0}\",\"2\":\"info\",\"3\":\"title\",\"4\":\"Today's gift\",\"5\":\"mailbox\",\"6\":\"OK\"}");
        Texts("dicPlayerInfo", "{\"14\":\"Coins\",\"15\":\"Bucks\"}");
        Texts("dicTxtConsumeName", "{\"419\":\"Bait x{0}\"}");
        GameObject popup = Prefab("Assets/AB_Prefab/Popup2/", "SpecialDailyPopup");
        SpecialDaily board = popup.AddComponent<SpecialDaily>();
        board.popupTitle = Part<UILabel>(popup);
        board.rewardPopupTitle = Part<UILabel>(popup);
        board.info = Part<UILabel>(popup);
        board.checkYourMailbox = Part<UILabel>(popup);
        board.confirmBtnLabels = new[] { Part<UILabel>(popup) };
        // Builds one cell with its parts; the day's sprite name lets the test see which cell's
        // icon the reward popup took.
        SpecialDailyItem DayCell(int day, int count)
        {
            SpecialDailyItem cell = Part<SpecialDailyItem>(popup, "day" + day);
            cell.days = day;
            cell.count = count;
            cell.dayLabel = Part<UILabel>(cell.gameObject);
            cell.rewardIcon = Part<UISprite>(cell.gameObject);
            cell.rewardIcon.spriteName = "icon_day" + day;
            cell.rewardCount = Part<UILabel>(cell.gameObject);
            cell.rewardName = Part<UILabel>(cell.gameObject);
            cell.alphaTweener = Part<TweenAlpha>(cell.gameObject);
            cell.alphaTweener.gameObject.AddComponent<UISprite>();
            cell.scaleTweener = cell.gameObject.AddComponent<TweenScale>();
            return cell;
        }
        // Days 1 to 3 paying 500, 3 and 0. The reward popup is a cell of its own, hidden until
        // opened.
        board.items = new[] { DayCell(1, 500), DayCell(2, 3), DayCell(3, 0) };
        board.rewardPopup = DayCell(0, 0);
        board.rewardPopup.gameObject.SetActive(false);
    }

    [Fact]
    public void SpecialAttendanceBoardComesBeforeTheDailyBonusAndShowsTodaysGift()
    {
        RankQuests("1,0,100,1,5,0,0,0");
        Lobby();
        Login();
        DailyBonusEvent bonus = AttendanceBoard();
        SpecialDailyPrefab();
        // fw_day 2 with fw_flag 1 in the lobby reply. The expectations show day 1's icon blacked
        // out and day 2's not.
        LobbyScreen("\"fw_day\":2,\"fw_flag\":1");

        Assert.True(RunUntil(() => SpecialDaily.Instance != null));
        SpecialDaily board = SpecialDaily.Instance;
        EngineLoop.Run(0.5f);
        // The daily bonus stays hidden while the board is up and is expected to appear only after
        // the board's confirm.
        Assert.False(bonus.gameObject.activeSelf);
        Assert.Equal("Day 1", board.items[0].dayLabel.text);
        Assert.Equal(Color.black, board.items[0].rewardIcon.color);
        Assert.Equal("Bait x3", board.items[1].rewardName.text);
        Assert.NotEqual(Color.black, board.items[1].rewardIcon.color);

        board.OpenRewardPopup();

        Assert.True(board.rewardPopup.gameObject.activeSelf);
        Assert.Equal("Day 2", board.rewardPopup.dayLabel.text);
        Assert.Equal("icon_day2", board.rewardPopup.rewardIcon.spriteName);
        // "Bait x3" is the name with count 3, then "x3" comes from key 0.
        Assert.Equal("Bait x3 x3", board.rewardPopup.rewardName.text);
        // Confirms through OnBtn with an object named ConfirmBtn, after which the bonus board is
        // expected to show.
        board.gameObject.SendMessage("OnBtn", new GameObject("ConfirmBtn"));
        Assert.True(RunUntil(() => bonus.gameObject.activeSelf));
    }
}
