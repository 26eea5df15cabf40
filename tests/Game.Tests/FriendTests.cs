/*
 * Builds a lobby scene for the social screens and drives its inbox, gift and friend flows end to
 * end, checking both the requests sent and the UI state. SocialTest.Lobby sets this up: it
 * registers a GameServer whose Replies map request codes to canned answers, writes every language
 * table into EngineLoop.Content, creates the global singletons and RivalManager, then adds
 * RF2UI_Control beside FriendEvent and steps one frame before init. FriendTests adds the row
 * prefabs the panels clone through Inbox or Friends, sets a reply for each request code, presses a
 * button or calls the network client, then waits with RunUntil. It then checks the requests
 * recorded per code and the resulting labels, balances and panel states. A reply must be in
 * Replies before the call that sends its request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby the social screens live in (friends, mail, tournaments, rival league, championship):
/// RF2UI_Control with its network client, popups, text tables and the panels it refreshes, and the
/// game server stand-in. Shared by FriendTests, TournamentTests and RivalTests.
/// </summary>
public abstract class SocialTest : GameTest
{
    /// <summary>
    /// User index given to GlobalData.UserIndexID; a friend entry built with this index is the
    /// player's own row, which the friend count leaves out.
    /// </summary>
    protected const int Me = 7;
    protected const string MyNick = "me";

    /// <summary>
    /// Set by Lobby; tests fill its Replies by request code and read RequestsFor to see what was
    /// sent.
    /// </summary>
    protected GameServer server;
    /// <summary>
    /// The lobby controller Lobby builds; tests reach the friend manager, popup control and network
    /// client through it.
    /// </summary>
    protected RF2UI_Control ui;

    protected SocialTest()
    {
        // Set before any lobby object exists, so the text stores pick their tables at the first
        // frame; TextTables only writes the En paths.
        GlobalData.AppLanguage = 1;
        // Gives the bundle manager a fresh bundle before any lobby object is made.
        AssetBundleMgr.bundle = new AssetBundle();
    }

    /// <summary>Text of a table entry: its section and key, e.g. "Inbox3"; popup message n is "Popup" + n.</summary>
    protected static string Text(string section, object key)
    {
        // Same rule as the tables TextTables writes, so tests compute expected defaults with it:
        // Text("Popup", 88) is "Popup88" and Text("Inbox", 12) is "Inbox12".
        return section + key;
    }

    /// <summary>
    /// The language tables the lobby reads: UI texts (every section keys 0..59, some replaced by
    /// `texts`, given as "Section.key"), popup messages, source texts, tips, languages, a fish.
    /// </summary>
    protected static void TextTables(Dictionary<string, string> texts = null)
    {
        // A null argument becomes an empty map so the TryGetValue lookups below need no null
        // check.
        texts = texts ?? new Dictionary<string, string>();
        // Each of these sections gets keys "0" to "59", so any UI text index below 60 in them
        // resolves.
        string[] sections =
        {
            "AddFriends", "Aquarium", "Battle", "Champ", "Daily", "DailyAlbum", "FacebookFriends", "FishTank",
            "FishingFriends", "FriendshipPoint", "Inbox", "Login", "Membership", "Message", "PlayerInfo", "Prepare",
            "Quest", "RainbowPoint", "RankUp", "Result", "Reward", "RivalLeague", "SelectMap", "SellFish", "Setting",
            "SpecialDaily7", "SpotAlbumQuest", "Store", "Tournament", "invite"
        };
        // Top-level keys whose value is the key itself, which is why tests expect labels reading
        // "SendAll" and "ReceiveAll".
        string[] keys =
        {
            "DailyMissionText", "DailyMissionTitle", "Inbox_Gift", "Inbox_Mail", "Inbox_MailYoucurrently",
            "Inbox_Mailwillbe", "Repair", "Setting_Lang", "Tip", "IconName_6", "SendAll", "ReceiveAll"
        };
        // The JSON is built by hand as
        // {"AddFriends":{"0":"AddFriends0",...},...,"Repair":"Repair",...}; each section ends with
        // a comma, which is valid only because the keys list always follows.
        StringBuilder root = new StringBuilder("{");
        foreach (string s in sections)
        {
            // An override is looked up as "Section.key", e.g. "Inbox.3" replaces the value stored
            // under Inbox key "3".
            root.Append(Json(s) + ":{" + string.Join(",", Enumerable.Range(0, 60).Select(k =>
                Json(k.ToString()) + ":" + Json(texts.TryGetValue(s + "." + k, out string t) ? t : Text(s, k)))) + "},");
        }
        root.Append(string.Join(",", keys.Select(k => Json(k) + ":" + Json(k))) + "}");
        // Written to EngineLoop.Content under the asset path the font text store loads from.
        EngineLoop.Content["Data/UI_SystemFont/En"] = new TextAsset(root.ToString());

        // Message n is stored under key n + 1, so message 88 sits under "89", while its override
        // is still named "Popup.88". Numbers 0 to 130 are covered, plus the five higher messages
        // listed.
        EngineLoop.Content["Data/Popup/En"] = new TextAsset("{" + string.Join(",", Enumerable.Range(0, 131).Concat(new[] { 10116, 10117, 10118, 10119, 10125 })
            .Select(n => Json((n + 1).ToString()) + ":" + Json(texts.TryGetValue("Popup." + n, out string t) ? t : Text("Popup", n)))) + "}");
        // TimeFormat holds "Time0" to "Time3"; a reward icon with a time count appends one of
        // these, giving "30Time2".
        EngineLoop.Content["Data/SourceText/En"] = new TextAsset("{\"MapName\":" + List("MapName", 20) + ",\"TimeFormat\":"
            + List("Time", 4) + ",\"RankName\":" + List("RankName", 41) + ",\"EquipTxt\":" + List("Equip", 10) + ",\"Alarm\":\"alarm\",\"Alarm_Contest\":\"alarm\",\"Alarm_Gacha\":\"alarm\"}");
        // Tip lists of fixed lengths, filled with Text defaults the same way as the other lists.
        EngineLoop.Content["Data/Tip/En"] = new TextAsset("{\"Normal\":" + List("Tip", 64) + ",\"Name\":" + List("TipName", 12)
            + ",\"Text\":" + List("TipText", 12) + ",\"QuestTip\":" + List("QuestTip", 4) + "}");
        // Ten language entries, each of the form "LangTxt0" or "LangName0".
        EngineLoop.Content["Data/Lang"] = new TextAsset("{\"LanguageTxt\":" + List("LangTxt", 10) + ",\"LanguageName\":" + List("LangName", 10) + "}");
        // Name for fish 105, the only fish entry, matching the fish table row below.
        EngineLoop.Content["Data/FishName/En"] = new TextAsset("{\"105\":\"Bass\"}");
        // Fish 105: grade 3 (B); the columns the fish table loader reads.
        EngineLoop.Content["Data/ItemData/Fish"] = new TextAsset("{\"105\":[5,3,1,1,1,60,1,1,1,1,1,\"bass\",0,0,0,1,1,1,0,0,0,0,0,0,1,1,1,0,0]}");
    }

    /// <summary>
    /// Quotes and newlines are escaped, so an override such as "one\ntwo\nthree" reaches the table
    /// as one multi-line value.
    /// </summary>
    static string Json(string s)
    {
        return "\"" + s.Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
    }

    /// <summary>
    /// List("Tip", 3) gives ["Tip0","Tip1","Tip2"].
    /// </summary>
    static string List(string name, int count)
    {
        return "[" + string.Join(",", Enumerable.Range(0, count).Select(k => Json(Text(name, k)))) + "]";
    }

    /// <summary>A child object of the given path ("a/b/c") under parent, made as needed.</summary>
    protected static GameObject Node(GameObject parent, string path)
    {
        // Walks one segment at a time, reusing an existing child or making it. A second call with
        // the same path returns the same object, so prefab parts can be looked up again by path.
        foreach (string part in path.Split('/'))
        {
            // FindChild searches direct children only, which is why the path is split and walked
            // level by level.
            Transform found = parent.transform.FindChild(part);
            if (found == null)
            {
                GameObject go = new GameObject(part);
                go.transform.parent = parent.transform;
                found = go.transform;
            }
            parent = found.gameObject;
        }
        return parent;
    }

    /// <summary>A tap on a button: its UIButtonMessage or other OnClick handler runs.</summary>
    protected static void Click(GameObject button)
    {
        // DontRequireReceiver keeps a tap on an object without any OnClick handler from raising an
        // error.
        button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The lobby's UI root: GlobalData, GameMain, the popup control with its general popup, the
    /// text stores with their tables, the panels a language change refreshes, FriendEvent and
    /// RF2UI_Control with its network client, and the server stand-in. Texts load at the first frame.
    /// </summary>
    protected RF2UI_Control Lobby(Dictionary<string, string> texts = null)
    {
        // Server and text tables come before any component: the text stores load them at the first
        // frame, stepped below.
        server = Server();
        TextTables(texts);
        GlobalData global = Make<GlobalData>();
        // The friend list tells the player's own row apart by this index.
        global.UserIndexID = Me;
        // Friend entries tests build with MyNick and Me stand for the player.
        Make<GameMain>().NICKNAME = MyNick;
        Make<SettingData>();
        Make<SoundManager>();

        LobbyPopupsAndTexts();
        // Made inactive so the audio source, wired fields and the 20-slot clip array are in place
        // before the component's Awake and OnEnable run on activation.
        GameObject rivalGo = new GameObject("RivalManager");
        rivalGo.SetActive(false);
        rivalGo.AddComponent<AudioSource>();
        RivalManager rival = rivalGo.AddComponent<RivalManager>();
        Wire(rival, rivalGo);
        rival.audioClip = new AudioClip[20];
        rivalGo.SetActive(true);

        GameObject uiRoot = new GameObject("UI Root");
        // Child FriendEvent's scene needs under UI Root; Node makes it if missing.
        Node(uiRoot, "Inbox_Panel_Point");
        FriendEvent friends = Scene<FriendEvent>(null, uiRoot);
        // RF2UI_Control shares the FriendEvent object, and Wire fills its 16 fields from that
        // object.
        ui = friends.gameObject.AddComponent<RF2UI_Control>();
        Wire(ui, ui.gameObject, 16);
        // One frame runs here; the doc comment above notes that texts load at the first frame, so
        // init runs with the tables already read.
        EngineLoop.Step();
        // As GameMain does on each scene change: the screen groups start closed.
        ui.init();
        return ui;
    }

    /// <summary>The general popup is up with message n (its text from Data/Popup).</summary>
    protected bool PopupShows(int n)
    {
        // Valid only for messages left at their default text; a test that overrides a message
        // checks the final string through the overload below.
        return PopupShows(Text("Popup", n));
    }

    /// <summary>
    /// Checks against the exact text, used when an override replaces a placeholder, e.g. "Gift sent
    /// to @" expected with the friend's nickname.
    /// </summary>
    protected bool PopupShows(string text)
    {
        return PopupShows(ui, text);
    }
}

public class FriendTests : SocialTest
{
    /// <summary>
    /// Read once per class; tests use it as a friend's sendtime to mean "gifted today" and expect
    /// it as the "today" field of gift requests.
    /// </summary>
    static readonly int Today = RF2Facebook_Json.nowDateToInt();

    [Fact]
    public void TheInboxButtonOpensTheMailTabWithARowPerMail()
    {
        // Mail(55, 3, 1, 20) is mail index 55, type 3 (titled Inbox text 12), reward kind 1 and
        // amount 20, which the reward label shows as "20".
        Inbox();
        server.Replies[4010] = Reply("{\"0\":" + Mail(55, 3, 1, 20) + "}");

        // The panel button handler chooses the panel by the object's name, so a bare GameObject
        // with that name is enough.
        ui.firend_Manager.OnClick_BTN_Panel(new GameObject("197_inbox_btn"));

        // The row appears only once the 4010 reply has been applied, hence the wait rather than a
        // single step.
        Assert.True(RunUntil(() => MailRows().Length == 1));
        MailItem mail = MailRows()[0];
        Assert.Equal(Text("Inbox", 12), mail.labTitle.text);
        Assert.Equal("20", mail.rewardMgr.labRewardCount.text);
        Assert.Equal(55, mail.inboxPindex.pIndex);
        Assert.True(ui.firend_Manager.Inbox_Mail_Panel.activeSelf);
        Assert.False(ui.firend_Manager.Inbox_Gift_Panel.activeSelf);
        // One mail is enough to light the mail dot.
        Assert.True(ui.firend_Manager.go_dot_mail.activeSelf);
        // UI text 14 of the inbox reads the top-level "ReceiveAll" entry, whose value is its own
        // key.
        Assert.Equal("ReceiveAll", ui.firend_Manager.Inbox_Panel.GetComponent<InBox>().UI_FontText[14].text);
    }

    [Fact]
    public void ClaimingAMailSendsItsIndexCreditsTheCoinsAndReloadsTheList()
    {
        Inbox();
        // Reward kind 900 is credited to coins: 100 at the start plus 20 gives the 120 checked
        // below.
        server.Replies[4010] = Reply("{\"0\":" + Mail(55, 3, 900, 20) + "}");
        server.Replies[4025] = Reply("{}");
        Player.Instance().Coins = 100;
        ui.firend_Manager.OnClick_BTN_Panel(new GameObject("197_inbox_btn"));
        Assert.True(RunUntil(() => MailRows().Length == 1));
        // Clicking the row's receive button sends 4025 with the mail's index.
        GameObject receive = MailRows()[0].inboxPindex.gameObject;

        Click(receive);

        // The receive button's collider is off right after the tap, before any reply arrives.
        Assert.False(receive.GetComponent<Collider>().enabled);
        // A second 4010 request shows the mail list was asked for again after the claim.
        Assert.True(RunUntil(() => server.RequestsFor(4010).Count == 2));
        Assert.Contains("\"mailIndex\":55", server.RequestsFor(4025).Single());
        // Success shows popup 88 with PlayerInfo text 14 and the amount as "x 20".
        Assert.True(PopupShows(88));
        Assert.Equal(Text("PlayerInfo", 14), ui.popup_control.Popup_General_Panel.text_Label2.text);
        Assert.Equal("x 20", ui.popup_control.Popup_General_Panel.text_Label2_EA.text);
        Assert.Equal(120, (int)Player.Instance().Coins);
    }

    /// <summary>
    /// Return code 2 shows message 86 and 3 shows 87; in both cases the list is still reloaded.
    /// </summary>
    [Theory]
    [InlineData(2, 86)]
    [InlineData(3, 87)]
    public void AMailTheServerRefusesShowsWhyAndReloadsTheList(int ret, int message)
    {
        Inbox();
        server.Replies[4025] = Reply("{}", ret);
        server.Replies[4010] = Reply("{}");

        // Called on the network client directly: mail index 55, reward kind 900, amount 20.
        ui.facebook_json.GetInboxMail(55, 900, 20);

        Assert.True(RunUntil(() => server.RequestsFor(4010).Count == 1));
        Assert.True(PopupShows(message));
    }

    [Fact]
    public void TheGiftTabListsGiftsByIndexWithTheirCountAndReceiveAll()
    {
        // Inbox text 3 becomes "# gifts"; the count label then reads "2 gifts", so # is replaced
        // by the number of listed rows, not by getCount.
        Inbox(new Dictionary<string, string> { { "Inbox.3", "# gifts" } });
        // getCount 12 drives the gauge (0.4 below). The rows are listed by ascending pIndex, so
        // index 4 comes first even though it is second in the reply.
        server.Replies[3005] = Reply("{\"getCount\":12,\"0\":" + Gift(9, "ann") + ",\"1\":" + Gift(4, "bob") + "}");
        OpenInbox();

        // Pressing the inactive gift tab's button opens it and sends 3005.
        Click(Node(ui.firend_Manager.Inbox_Panel, "Base_page_grp/185_0_Inbox_deActive"));

        Assert.True(RunUntil(() => ui.firend_Manager.grid_InBox_Receive.transform.childCount == 2));
        Transform first = ui.firend_Manager.grid_InBox_Receive.transform.GetChild(0);
        // Gift rows are filled by child name, matching the labels InboxPrefabs gives the gift
        // prefab.
        Assert.Equal("bob", first.FindChild("220_Name_Label").GetComponent<UILabel>().text);
        Assert.Equal(4, first.FindChild("BTN_Receive_back").GetComponent<InboxPindex>().pIndex);
        Assert.Equal("2 gifts", ui.firend_Manager.Inbox_Count.text);
        Assert.Equal(0.4f, ui.firend_Manager.Inbox_gauge_bar.value, 3);
        Assert.True(Node(ui.firend_Manager.Inbox_Panel, "05_Inbox_page_grp/ReceiveAll").activeSelf);
        Assert.True(ui.firend_Manager.Inbox_Gift_Panel.activeSelf);
    }

    [Fact]
    public void ReceivingAGiftSetsTheBalancesFromTheReplyAndReloadsTheGifts()
    {
        Inbox();
        server.Replies[3005] = Reply("{\"getCount\":1,\"0\":" + Gift(4, "bob") + "}");
        // Balances are taken as given: SC becomes Coins (300), coin becomes Bucks (25) and energy
        // becomes Energy (14).
        server.Replies[3006] = Reply("{\"getItem\":1,\"getCount\":2,\"SC\":300,\"energy\":14,\"coin\":25}");
        OpenInbox();
        Click(Node(ui.firend_Manager.Inbox_Panel, "Base_page_grp/185_0_Inbox_deActive"));
        Assert.True(RunUntil(() => ui.firend_Manager.grid_InBox_Receive.transform.childCount == 1));

        Click(ui.firend_Manager.grid_InBox_Receive.transform.GetChild(0).FindChild("BTN_Receive_back").gameObject);

        // The gift list is asked for a second time after the gift is received.
        Assert.True(RunUntil(() => server.RequestsFor(3005).Count == 2));
        Assert.Contains("\"pIndex\":4", server.RequestsFor(3006).Single());
        Assert.Equal(300, (int)Player.Instance().Coins);
        Assert.Equal(25, (int)Player.Instance().Bucks);
        Assert.Equal(14, (int)Player.Instance().Energy);
        Assert.True(PopupShows(88));
    }

    [Fact]
    public void ReceiveAllSetsTheBalancesFromTheReplyAndReloadsTheGifts()
    {
        Inbox();
        server.Replies[3005] = Reply("{\"getCount\":1,\"0\":" + Gift(4, "bob") + "}");
        // Receive-all uses the same fields as a single gift: SC 500 to Coins, coin 40 to Bucks,
        // energy 20 to Energy.
        server.Replies[3014] = Reply("{\"coin\":40,\"SC\":500,\"energy\":20}");
        OpenInbox();
        Click(Node(ui.firend_Manager.Inbox_Panel, "Base_page_grp/185_0_Inbox_deActive"));
        Assert.True(RunUntil(() => ui.firend_Manager.grid_InBox_Receive.transform.childCount == 1));

        // The receive-all button lives under 05_Inbox_page_grp/ReceiveAll, which the gift tab
        // makes active.
        Click(Node(ui.firend_Manager.Inbox_Panel, "05_Inbox_page_grp/ReceiveAll/181_ReceiveAll"));

        Assert.True(RunUntil(() => server.RequestsFor(3005).Count == 2));
        Assert.Equal(500, (int)Player.Instance().Coins);
        Assert.Equal(40, (int)Player.Instance().Bucks);
        Assert.Equal(20, (int)Player.Instance().Energy);
        Assert.True(PopupShows(88));
    }

    /// <summary>
    /// Return code -2 shows message 80 and 0 shows 32.
    /// </summary>
    [Theory]
    [InlineData(-2, 80)]
    [InlineData(0, 32)]
    public void AGiftTheServerRefusesShowsWhy(int ret, int message)
    {
        Inbox();
        server.Replies[3006] = Reply("{}", ret);

        ui.facebook_json.Friend_GetGift(4);

        Assert.True(RunUntil(() => PopupShows(message)));
        // Unlike a refused mail, a refused gift does not reload the gift list.
        Assert.Empty(server.RequestsFor(3005));
    }

    [Fact]
    public void TheCloseButtonClosesTheInbox()
    {
        Inbox();
        OpenInbox();
        GameObject panel = ui.firend_Manager.Inbox_Panel;

        // The close button destroys the inbox panel. Unity's overloaded == reports a destroyed
        // object as null only after the frame step that follows.
        Click(Node(panel, "Base_page_grp/181_xBtn"));
        EngineLoop.Step();

        Assert.True(panel == null);
        // With the panel gone, the back key finds no inbox to close.
        Assert.True(ui.firend_Manager.CheckBackKeyInBox() == false);
    }

    /// <summary>
    /// Any mail or gift count lights the mail dot; only invites light the friend dot; all zeros
    /// leave both off.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0, true, false)]
    [InlineData(0, 0, 2, true, false)]
    [InlineData(0, 3, 0, false, true)]
    [InlineData(0, 0, 0, false, false)]
    public void TheMailDotCountsMailAndGiftsAndTheFriendDotCountsInvites(int mail, int invites, int gifts, bool mailDot, bool friendDot)
    {
        Lobby();

        ui.firend_Manager.SetMessageCount(mail, invites, gifts);

        Assert.Equal(mailDot, ui.firend_Manager.go_dot_mail.activeSelf);
        Assert.Equal(friendDot, ui.firend_Manager.go_dot_friend.activeSelf);
    }

    [Fact]
    public void TheFriendButtonListsFriendsByLevelAndCountsThemWithoutThePlayer()
    {
        Friends();
        // Sorted by level, then total exp, both descending: (9, 30), (9, 10), then the player at
        // (5, 0). The count "2 / 50" leaves the player out, and the player's rank reads 3.
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + ",\"2\":" + Friend(21, "bob", 9, 30) + "}");

        ui.firend_Manager.OnClick_BTN_Panel(new GameObject("197_friend_btn"));

        Assert.True(RunUntil(() => FriendRows().Length == 3));
        Assert.Equal(new[] { "bob", "ann", MyNick }, FriendRows().Select(r => r.nickName.text));
        Assert.Equal("1", FriendRows()[0].rank.text);
        // The player's row is tinted with myInfoColor to set it apart.
        Assert.Equal(Friend_Panel.Instance.myInfoColor, FriendRows()[2].GetComponent<UISprite>().color);
        Assert.Equal("2 / 50", Friend_Panel.Instance.friendCount[0].text);
        Assert.Equal("3", Friend_Panel.Instance.myInfo.rank.text);
        Assert.True(Friend_Panel.Instance.mainWindow.activeSelf);
        Assert.Equal("SendAll", Friend_Panel.Instance.UI_FontText[29].text);
    }

    [Fact]
    public void TheBackKeyClosesTheFriendWindowAndDropsItsRows()
    {
        Friends();
        // Back key: it returns true when it closed the window, and false on the next call once
        // nothing is open.
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));

        Assert.True(ui.firend_Manager.CheckBackKeyFriendPanel());
        EngineLoop.Step();

        Assert.False(Friend_Panel.Instance.mainWindow.activeSelf);
        // Closing also removes the list rows, not just hiding the window.
        Assert.Empty(FriendRows());
        Assert.False(ui.firend_Manager.CheckBackKeyFriendPanel());
    }

    /// <summary>
    /// Send-all is offered only when a friend takes gifts (message 1) and was not gifted today; the
    /// enabled and disabled buttons always show opposite states.
    /// </summary>
    [Theory]
    [InlineData(1, false, true)]
    [InlineData(0, false, false)]
    [InlineData(1, true, false)]
    public void SendToAllIsOfferedWhileAFriendTakesGiftsAndHasNoneToday(int message, bool sentToday, bool offered)
    {
        Friends();
        // A sendtime equal to Today marks that friend as already gifted today.
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10, message, sentToday ? Today : 0) + "}");

        Friend_Panel.Instance.OpenFriendPanel();

        Assert.True(RunUntil(() => FriendRows().Length == 2));
        Assert.Equal(offered, Friend_Panel.Instance.myInfo.sendAllPresentBtn.activeSelf);
        Assert.Equal(!offered, Friend_Panel.Instance.myInfo.sendAllPresentDisable.activeSelf);
    }

    [Fact]
    public void SendingAGiftToAFriendAddsTheFriendshipPointsAndMarksItSentToday()
    {
        // The @ in message 64 is replaced by the friend's nickname.
        Friends(new Dictionary<string, string> { { "Popup.64", "Gift sent to @" } });
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        // fPoint 15 becomes the player's FriendPoint and the point label.
        server.Replies[3003] = Reply("{\"fPoint\":15,\"sendCount\":1}");
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));
        FriendID ann = FriendRows()[0];

        // FriendID.OnBtn dispatches on the pressed object's name; "SendPresentBtn" sends 3003 with
        // the friend's index and Today.
        ann.OnBtn(new GameObject("SendPresentBtn"));

        // btnState[0] turning on is the row's sent-today state, set once the reply is handled.
        Assert.True(RunUntil(() => ann.btnState[0].activeSelf));
        Assert.Contains("\"fuserIndex\":20", server.RequestsFor(3003).Single());
        Assert.Contains("\"today\":" + Today, server.RequestsFor(3003).Single());
        Assert.Equal(15, (int)Player.Instance().FriendPoint);
        Assert.Equal("15", Friend_Panel.Instance.presentPoint[0].text);
        Assert.True(PopupShows("Gift sent to ann"));
        // With the only friend now gifted, send-all is no longer offered.
        Assert.False(Friend_Panel.Instance.myInfo.sendAllPresentBtn.activeSelf);
    }

    [Fact]
    public void AFriendAlreadyGiftedTodayGetsNoSecondGift()
    {
        Friends();
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10, 1, Today) + "}");
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));

        FriendRows()[0].OnBtn(new GameObject("SendPresentBtn"));
        // Nothing is awaited because no request should go out; a fixed run of 0.3 s gives the
        // popup time to show.
        EngineLoop.Run(0.3f);

        Assert.True(PopupShows(65));
        Assert.Empty(server.RequestsFor(3003));
    }

    /// <summary>
    /// Return codes map to messages: 0 to 32, 2 to 65, 3 to 66, 4 to 10119 and -1 to 67.
    /// </summary>
    [Theory]
    [InlineData(0, 32)]
    [InlineData(2, 65)]
    [InlineData(3, 66)]
    [InlineData(4, 10119)]
    [InlineData(-1, 67)]
    public void AGiftTheServerRefusesToSendShowsWhy(int ret, int message)
    {
        Friends();
        // The target friend is set by hand, since no row was pressed before the request is sent.
        Friend_Panel.Instance.ADDREQUEST_USERINDEX = 20;
        server.Replies[3003] = Reply("{}", ret);

        // SetJsonData sends the request with this code straight away.
        ui.facebook_json.SetJsonData(3003, true);

        Assert.True(RunUntil(() => PopupShows(message)));
    }

    [Fact]
    public void SendToAllAddsThePointsAndReloadsTheList()
    {
        Friends();
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        // fPoint 40 sets FriendPoint and the label; the list is reloaded (a second 3002), popup
        // 10125 shows, and the send-all collider is turned back on.
        server.Replies[3013] = Reply("{\"fPoint\":40,\"sendCount\":1,\"fPointNow\":40,\"sendCountNow\":1}");
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));

        Friend_Panel.Instance.SendAllPresent();

        Assert.True(RunUntil(() => server.RequestsFor(3002).Count == 2));
        Assert.Contains("\"today\":" + Today, server.RequestsFor(3013).Single());
        Assert.Equal(40, (int)Player.Instance().FriendPoint);
        Assert.Equal("40", Friend_Panel.Instance.presentPoint[0].text);
        Assert.True(PopupShows(10125));
        Assert.True(Friend_Panel.Instance.myInfo.sendAllPresentBtn.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void DeletingAFriendForgetsItsPictureAndReloadsTheList()
    {
        Friends();
        // fuserid 42 with soType 1; the row's picture is cached as "f_42", and the delete must
        // drop that entry.
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10, 1, 0, 42, 1) + "}");
        server.Replies[3010] = Reply("{\"gamefriendCount\":0}");
        FriendID.AddFriendPics("f_42", new Texture2D(1, 1));
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));

        // "FriendDeleteBtn" sends 3010 with the friend's index and then reloads the list.
        FriendRows()[0].OnBtn(new GameObject("FriendDeleteBtn"));

        Assert.True(RunUntil(() => server.RequestsFor(3002).Count == 2));
        Assert.Contains("\"fuserIndex\":20", server.RequestsFor(3010).Single());
        Assert.Null(FriendID.GetFriendPics("f_42"));
    }

    [Fact]
    public void TheGiftSwitchTurnsReceivingGiftsOff()
    {
        Friends();
        // The list holds only the player, so the test waits on the player's nickname rather than
        // on a row count.
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + "}");
        server.Replies[4007] = Reply("{}");
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => Friend_Panel.Instance.myInfo.nickName.text == MyNick));
        Assert.True(Friend_Panel.Instance.myInfo.presentOnBtn.activeSelf);

        Friend_Panel.Instance.myInfo.OnBtn(new GameObject("PresentStateOnBtn"));

        // Switching off sends 4007 with msg 0 and sets the stored 4020 result to 0, which flips
        // the on and off buttons.
        Assert.True(RunUntil(() => ui.facebook_json.result_Json_4020.data.message == 0));
        Assert.Contains("\"msg\":0", server.RequestsFor(4007).Single());
        Assert.True(Friend_Panel.Instance.myInfo.presentOffBtn.activeSelf);
        Assert.False(Friend_Panel.Instance.myInfo.presentOnBtn.activeSelf);
    }

    [Fact]
    public void TheAddFriendTabShowsRecommendationsAndRequests()
    {
        Friends();
        server.Replies[3007] = Reply("{\"0\":" + Friend(30, "cat", 3, 0) + ",\"1\":" + Friend(31, "dan", 8, 0) + "}");
        // Request entries carry the friend's id as "friendid" instead of "fuserid", hence the
        // Replace.
        server.Replies[3011] = Reply("{\"0\":" + Friend(32, "eve", 4, 0).Replace("\"fuserid\"", "\"friendid\"") + "}");

        // Opening the add-friend tab sends 3007 with nickname "0" for recommendations, then 3011
        // for requests.
        Friend_Panel.Instance.OnBtn(new GameObject("185_3_AddFriend_deActive"));

        Assert.True(RunUntil(() => Friend_Panel.Instance.addRequestGrid.transform.childCount == 1));
        Assert.Contains("\"nickname\":\"0\"", server.RequestsFor(3007).Single());
        FriendID[] recommended = Friend_Panel.Instance.recommandListItems;
        // Recommendations are listed by level descending (8 before 3); the third slot has no entry
        // and is hidden.
        Assert.Equal(new[] { "dan", "cat" }, recommended.Take(2).Select(r => r.nickName.text));
        Assert.False(recommended[2].gameObject.activeSelf);
        Assert.Equal("eve", Friend_Panel.Instance.addRequestGrid.transform.GetChild(0).GetComponent<FriendID>().nickName.text);
        Assert.False(Friend_Panel.Instance.noRequest.activeSelf);
        Assert.True(Friend_Panel.Instance.friendTabs[2].activeSelf);
        // A pending request lights the friend dot and hides the no-request label.
        Assert.True(ui.firend_Manager.go_dot_friend.activeSelf);
    }

    [Fact]
    public void SearchingAFriendSendsTheNameAndAnEmptyAnswerSaysNoneFound()
    {
        Friends();
        // An empty search reply shows popup 94 and no 3011 request follows.
        server.Replies[3007] = Reply("{}");
        Friend_Panel.Instance.findFriendName.value = "zed";

        Friend_Panel.Instance.OnBtn(new GameObject("FriendSearchBtn"));

        Assert.True(RunUntil(() => PopupShows(94)));
        Assert.Contains("\"nickname\":\"zed\"", server.RequestsFor(3007).Single());
        Assert.Empty(server.RequestsFor(3011));
    }

    [Fact]
    public void ASearchWithoutANameSendsNothing()
    {
        Friends();
        // An empty name sends no search request at all.
        Friend_Panel.Instance.findFriendName.value = "";

        Friend_Panel.Instance.OnBtn(new GameObject("FriendSearchBtn"));
        EngineLoop.Run(0.3f);

        Assert.Empty(server.RequestsFor(3007));
    }

    [Fact]
    public void AFriendRequestToARecommendationWaitsForTheAnswer()
    {
        Friends(new Dictionary<string, string> { { "Popup.69", "Asked @" } });
        server.Replies[3007] = Reply("{\"0\":" + Friend(30, "cat", 3, 0) + "}");
        // Return code -1 for the request list leaves it empty, so the no-request label shows.
        server.Replies[3011] = Reply("{}", -1);
        server.Replies[3008] = Reply("{}");
        Friend_Panel.Instance.OnBtn(new GameObject("185_3_AddFriend_deActive"));
        FriendID cat = Friend_Panel.Instance.recommandListItems[0];
        Assert.True(RunUntil(() => cat.nickName.text == "cat"));

        cat.OnBtn(new GameObject("SendAddRequestBtn"));

        // After the 3008 reply the row switches from its request button to its waiting state.
        Assert.True(RunUntil(() => cat.addRequestWait.activeSelf));
        Assert.Contains("\"fuserIndex\":30", server.RequestsFor(3008).Single());
        Assert.False(cat.addRequest.activeSelf);
        Assert.True(PopupShows("Asked cat"));
        Assert.True(Friend_Panel.Instance.noRequest.activeSelf);
    }

    [Fact]
    public void RefreshingRecommendationsForgetsStrangersPicturesAndAsksForNewOnes()
    {
        Friends();
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        // The recommendation with fuserid 55 is not a friend; the one with fuserid 56 matches a
        // row already in the friend list.
        server.Replies[3007] = Reply("{\"0\":" + Friend(30, "cat", 3, 0, 1, 0, 55, 1) + ",\"1\":" + Friend(20, "ann", 9, 10, 1, 0, 56, 1) + "}");
        server.Replies[3011] = Reply("{}", -1);
        FriendID.AddFriendPics("f_55", new Texture2D(1, 1));
        FriendID.AddFriendPics("f_56", new Texture2D(1, 1));
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));
        Friend_Panel.Instance.OnBtn(new GameObject("185_3_AddFriend_deActive"));
        Assert.True(RunUntil(() => server.RequestsFor(3011).Count == 1));

        // Refresh drops cached pictures of recommended players who are not friends (f_55 goes,
        // f_56 stays), then sends 3007 with nickname "0" and 3011 again.
        Friend_Panel.Instance.OnBtn(new GameObject("RecommandRefreshBtn"));

        Assert.True(RunUntil(() => server.RequestsFor(3011).Count == 2));
        Assert.Contains("\"nickname\":\"0\"", server.RequestsFor(3007)[1]);
        Assert.Null(FriendID.GetFriendPics("f_55"));
        Assert.NotNull(FriendID.GetFriendPics("f_56"));
    }

    /// <summary>
    /// Accept sends type 1 and reject type 2; only accepting sets bResetGameFriend.
    /// </summary>
    [Theory]
    [InlineData("AcceptAddRequest", 1)]
    [InlineData("RejectAddRequest", 2)]
    public void AnsweringARequestSendsTheChoiceAndReloadsTheRequests(string button, int type)
    {
        Friends();
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        server.Replies[3007] = Reply("{\"0\":" + Friend(30, "cat", 3, 0) + "}");
        server.Replies[3011] = Reply("{\"0\":" + Friend(32, "eve", 4, 0).Replace("\"fuserid\"", "\"friendid\"") + "}");
        server.Replies[3009] = Reply("{\"gamefriendCount\":2}");
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));
        Friend_Panel.Instance.OnBtn(new GameObject("185_3_AddFriend_deActive"));
        Assert.True(RunUntil(() => Friend_Panel.Instance.addRequestGrid.transform.childCount == 1));

        Friend_Panel.Instance.addRequestGrid.transform.GetChild(0).GetComponent<FriendID>().OnBtn(new GameObject(button));

        Assert.True(RunUntil(() => server.RequestsFor(3011).Count == 2));
        Assert.Contains("\"fuserIndex\":32", server.RequestsFor(3009).Single());
        Assert.Contains("\"type\":" + type, server.RequestsFor(3009).Single());
        Assert.Equal(type == 1, Friend_Panel.Instance.bResetGameFriend);
    }

    [Fact]
    public void TheFacebookTabAsksToLogInWhenNotLoggedIn()
    {
        Friends();
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));

        // Without a login the Facebook tab shows needFacebookLogin, hides send-all and sends no
        // 3001.
        Friend_Panel.Instance.OnBtn(new GameObject("185_1_FacebookFriend_deActive"));
        EngineLoop.Run(0.3f);

        Assert.True(Friend_Panel.Instance.needFacebookLogin.activeSelf);
        Assert.True(Friend_Panel.Instance.friendTabs[1].activeSelf);
        Assert.False(Friend_Panel.Instance.myInfo.sendAllPresentBtn.activeSelf);
        Assert.Empty(server.RequestsFor(3001));
    }

    [Fact]
    public void TheFacebookTabListsTheFacebookFriendsWithThePlayersRankAmongThem()
    {
        Friends();
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        // Sorted by level descending (12, 5, 3), the player comes second, so the player's rank
        // reads 2.
        server.Replies[3001] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(40, "bob", 12, 0) + ",\"2\":" + Friend(41, "dee", 3, 0) + "}");
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));
        Friend_Panel.Instance.OnBtn(new GameObject("185_1_FacebookFriend_deActive"));

        // What the tab asks once signed in to Facebook; the sign-in stand-in never signs in.
        ui.facebook_json.SetJsonData(3001, true);

        Assert.True(RunUntil(() => FriendRows().Length == 3));
        Assert.Equal(new[] { "bob", MyNick, "dee" }, FriendRows().Select(row => row.nickName.text));
        // Rows built from the 3001 reply are all marked as Facebook friends.
        Assert.All(FriendRows(), row => Assert.Equal(Friend_Type.FacebookFriend, row.friendType));
        Assert.Equal("2", Friend_Panel.Instance.myInfo.rank.text);
        Assert.False(Friend_Panel.Instance.needFacebookLogin.activeSelf);
    }

    [Fact]
    public void AFriendsNameShowsTheGearTheFriendFishesWith()
    {
        Friends();
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        // The gear popup sends 7304 with the friend's nickname and builds its labels from the ids
        // in this reply, using the gear tables GearPopup loads.
        server.Replies[7304] = Reply("{\"userLv\":9,\"rodID\":101,\"rodLv\":2,\"lineID\":201,\"lineLv\":1,\"lureID\":301,\"reelID\":802}");
        Friend_Equip equip = GearPopup();
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));

        FriendRows()[0].OnClickEquipInfo();

        Assert.True(RunUntil(() => equip.goPopup.activeSelf));
        Assert.Contains("\"nickName\":\"ann\"", server.RequestsFor(7304).Single());
        Assert.Equal("[92EE41FF]ann[-]  LV 9", equip.Label_UserNickName.text);
        Assert.Equal("Carbon Rod  [FFF180FF]LV2[-]", equip.Label_RodName.text);
        Assert.Equal("grade_c", equip.sprRodGrade.spriteName);
        Assert.Equal("Spoon", equip.Label_LureName.text);
        Assert.Equal("Power Reel", equip.Label_ReelName.text);
        // For reel 802 only reel group 2 of the five is shown.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 5).Where(i => equip.reel_grp[i].activeSelf));
        // The lure model is placed as one child under trf_Lure_Point.
        Assert.Equal(1, equip.trf_Lure_Point.childCount);

        // The first back key closes the popup and its object; the second finds nothing open.
        Assert.True(equip.checkBackKey());
        Assert.False(equip.gameObject.activeSelf);
        Assert.False(equip.checkBackKey());
    }

    [Fact]
    public void AFriendsGearTheServerCannotGiveClosesTheGearScreen()
    {
        Friends();
        server.Replies[3002] = Reply("{\"0\":" + Friend(Me, MyNick, 5, 0) + ",\"1\":" + Friend(20, "ann", 9, 10) + "}");
        // Return code 0 closes the gear screen without showing it.
        server.Replies[7304] = Reply("{}", 0);
        Friend_Equip equip = GearPopup();
        Friend_Panel.Instance.OpenFriendPanel();
        Assert.True(RunUntil(() => FriendRows().Length == 2));

        FriendRows()[0].OnClickEquipInfo();

        Assert.True(RunUntil(() => server.RequestsFor(7304).Count == 1 && !equip.gameObject.activeSelf));
        Assert.False(equip.goPopup.activeSelf);
        Assert.False(equip.checkBackKey());
    }

    [Fact]
    public void TheHeartButtonShowsTheFriendshipPointsAndTheBackKeyClosesThem()
    {
        Lobby();
        Make<ShopInvenMgr>();
        GameObject points = ui.firend_Manager.Friend_Panel_Popup[0];
        // Hidden first so the assertion shows the heart button opened it.
        points.SetActive(false);

        ui.firend_Manager.OnClick_BTN_Panel(new GameObject("197_heard_btn"));

        Assert.True(points.activeSelf);
        // Returns true when it hid the popup, and false once it is already hidden.
        Assert.True(ui.firend_Manager.CheckBackKeyFriendshipPoints_Popup());
        Assert.False(points.activeSelf);
        Assert.False(ui.firend_Manager.CheckBackKeyFriendshipPoints_Popup());
    }

    [Fact]
    public void ThePresentPopupShowsTheThreeLinesOfItsMessageAndClosesOnItsButton()
    {
        // Message 22 with two line breaks fills the three labels in order, one line each.
        Lobby(new Dictionary<string, string> { { "Popup.22", "one\ntwo\nthree" } });
        GameObject go = new GameObject("Present_Panel");
        go.SetActive(false);
        Present_Panel present = go.AddComponent<Present_Panel>();
        // Wired while inactive, so its one field is set before its start-up code runs.
        Wire(present, go, 1);
        go.SetActive(true);

        Click(present.btn_message[0].gameObject);

        Class_Popup_Present_Panel shown = ui.popup_control.Popup_Present_Panel;
        // The popup control holds the same popup instance that Present_Panel uses.
        Assert.Same(present.Popup_Present_Panel, shown);
        Assert.Equal(new[] { "one", "two", "three" }, new[] { shown.text_Label_1.text, shown.text_Label_2.text, shown.text_Label_3.text });
        // Pressing the message button leaves the popup root inactive.
        Assert.False(shown.Root.activeSelf);
    }

    [Fact]
    public void TheScrollThumbFollowsItsParentsCollider()
    {
        GameObject bar = new GameObject("bar");
        BoxCollider box = bar.AddComponent<BoxCollider>();
        // A collider 120 high centred at y -30; after one frame the thumb takes that height and
        // sits at that centre.
        box.size = new Vector3(10, 120, 0);
        box.center = new Vector3(0, -30, 0);
        GameObject thumb = new GameObject("thumb");
        thumb.transform.parent = bar.transform;
        UISprite sprite = thumb.AddComponent<UISprite>();
        thumb.AddComponent<Friend_ScrollBtn>();

        EngineLoop.Step();

        Assert.Equal(120, sprite.height);
        Assert.Equal(new Vector3(0, -30, 0), thumb.transform.localPosition);
    }

    /// <summary>
    /// Id 215 shows icon_200 and 900 icon_900 with the count alone; 300 shows icon_300 with
    /// TimeFormat entry 2 appended to the count, giving "30Time2".
    /// </summary>
    [Theory]
    [InlineData(215, 5, "icon_200", "5")]
    [InlineData(900, 7, "icon_900", "7")]
    [InlineData(300, 30, "icon_300", "30Time2")]
    public void ARewardIconShowsTheIconOfItsKindAndTheCount(int id, int count, string icon, string label)
    {
        Lobby();
        GameObject go = new GameObject("reward");
        RewardIconMgr reward = go.AddComponent<RewardIconMgr>();
        // Icons are made first so they are children 0 to 3, which the assertion reads by index;
        // the count label follows as child 4.
        foreach (string name in new[] { "icon_100", "icon_200", "icon_300", "icon_900" })
        {
            Node(go, name);
        }
        reward.labRewardCount = Node(go, "count").AddComponent<UILabel>();

        reward.SetIcon(id, count);

        Assert.Equal(new[] { icon }, Enumerable.Range(0, 4).Select(i => go.transform.GetChild(i).gameObject).Where(g => g.activeSelf).Select(g => g.name));
        Assert.Equal(label, reward.labRewardCount.text);
    }

    /// <summary>
    /// Type 1 is titled Inbox text 10, 52 text 25, 54 text 24; type 13 uses text 20 ("Event #")
    /// with # replaced by 3.
    /// </summary>
    [Theory]
    [InlineData(1, "Inbox10")]
    [InlineData(13, "Event 3")]
    [InlineData(52, "Inbox25")]
    [InlineData(54, "Inbox24")]
    public void AMailsTitleComesFromItsType(int type, string title)
    {
        Inbox(new Dictionary<string, string> { { "Inbox.20", "Event #" } });
        // A clone of the mail row prefab, so the test does not change the prefab itself.
        MailItem mail = UnityEngine.Object.Instantiate(ui.firend_Manager.pref_InBox_Mail).GetComponent<MailItem>();

        mail.SetMessageType(type);

        Assert.Equal(title, mail.labTitle.text);
    }

    [Fact]
    public void AMailedRodShowsItsNameAndGrade()
    {
        Inbox();
        // Rod 105 with name "Reed" and grade "3"; the reload on the next line makes the text store
        // read this table.
        EngineLoop.Content["Data/RodName/En"] = new TextAsset("{\"105\":[\"Reed\",\"3\",\"1\"]}");
        ui.m_UI_SystemFont.ChangeLangeUIFontText();
        MailItem mail = UnityEngine.Object.Instantiate(ui.firend_Manager.pref_InBox_Mail).GetComponent<MailItem>();

        mail.SetReward(105, 1);

        // Grade 3 is shown as "(B)", the same grade the fish table comment gives.
        Assert.Equal("Reed(B)", mail.labSub.text);
        Assert.True(mail.labSub.gameObject.activeSelf);
        Assert.Equal(105, mail.inboxPindex.rewardItemType);
    }

    // --- scene ---

    void Inbox(Dictionary<string, string> texts = null)
    {
        // The mail list defaults to an empty reply so opening the inbox always gets an answer.
        Lobby(texts);
        server.Replies[4010] = Reply("{}");
        // Picture keys are "f_" plus an id (fuserid 42 is cached as f_42), and Gift and Friend
        // default their ids to 0, so rows built with defaults find this entry.
        FriendID.AddFriendPics("f_0", new Texture2D(1, 1));
        InboxPrefabs();
    }

    void OpenInbox()
    {
        ui.firend_Manager.OnClick_BTN_Panel(new GameObject("197_inbox_btn"));
        // Returns once the first 4010 request has been sent.
        Assert.True(RunUntil(() => server.RequestsFor(4010).Count == 1));
    }

    MailItem[] MailRows()
    {
        Transform grid = ui.firend_Manager.grid_InBox_Mail.transform;
        // Rows in grid child order, each read through its MailItem.
        return Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<MailItem>()).ToArray();
    }

    static string Mail(long index, int type, int reward, int amount)
    {
        // Mail fields as the mail list reply carries them; expTime is always 0 here.
        return "{\"mailIndex\":" + index + ",\"messageType\":" + type + ",\"rewardItemType\":" + reward + ",\"rewardItemAmount\":" + amount + ",\"expTime\":0}";
    }

    static string Gift(long index, string sender)
    {
        // Gift entry with its pIndex and sender nickname; social fields are left at zero or empty.
        return "{\"pIndex\":" + index + ",\"sender\":\"" + sender + "\",\"socialID\":0,\"endTime\":0,\"socialID2\":\"\",\"socialType\":0}";
    }

    /// <summary>
    /// The inbox panel prefab with the children FriendEvent binds by name, and the mail and gift
    /// row prefabs.
    /// </summary>
    void InboxPrefabs()
    {
        // Prefab registers the object under this folder and name; Wire fills the panel's 15
        // fields.
        GameObject panel = Prefab("Assets/AB_Prefab/UI/", "Inbox_Panel");
        InBox inbox = panel.AddComponent<InBox>();
        Wire(inbox, panel, 15);
        // These buttons get UIButtonMessage so Click reaches their OnClick handlers.
        foreach (string button in new[] { "Base_page_grp/181_xBtn", "Base_page_grp/185_0_Inbox_deActive", "Base_page_grp/185_1_Mail_deActive", "05_Inbox_page_grp/ReceiveAll/181_ReceiveAll" })
        {
            Node(panel, button).AddComponent<UIButtonMessage>();
        }
        Node(panel, "05_Inbox_page_grp/190_0_Inbox_tab").AddComponent<UILabel>();
        Node(panel, "05_Inbox_page_grp/250_gauge_frame").AddComponent<UISlider>();
        Node(panel, "05_Inbox_page_grp/Scroll View/Grid").AddComponent<UIGrid>();
        Node(panel, "05_Inbox_page_grp/Empty_inbox_Label");
        Node(panel, "06_Mail_page_grp/2_ScrollGrp/2_InnerWindow/Scroll View/Grid").AddComponent<UIGrid>();
        Node(panel, "06_Mail_page_grp/Empty_inbox_mail_Label");

        // The mail row prefab: its receive button carries InboxPindex, a UIButtonMessage and a
        // collider, which the claim test checks is disabled after a tap.
        GameObject mail = Prefab("rows/", "Mail");
        MailItem item = mail.AddComponent<MailItem>();
        Wire(item, mail);
        item.inboxPindex = Node(mail, "BTN_Receive_back_mail").AddComponent<InboxPindex>();
        item.receiveButtonMsg = item.inboxPindex.gameObject.AddComponent<UIButtonMessage>();
        item.inboxPindex.gameObject.AddComponent<BoxCollider>();
        item.rewardMgr = Node(mail, "Reward").AddComponent<RewardIconMgr>();
        Wire(item.rewardMgr, item.rewardMgr.gameObject);
        ui.firend_Manager.pref_InBox_Mail = mail;

        // The gift row prefab: the three labels, picture and receive button are found by these
        // names when rows are filled.
        GameObject gift = Prefab("rows/", "Gift");
        foreach (string label in new[] { "220_LV_Label", "220_Name_Label", "220_XP_Label" })
        {
            Node(gift, label).AddComponent<UILabel>();
        }
        Node(gift, "225_friend_picture").AddComponent<UITexture>();
        // The receive button holds both the click handler and the InboxPindex whose pIndex tests
        // read.
        Node(gift, "BTN_Receive_back").AddComponent<UIButtonMessage>().gameObject.AddComponent<InboxPindex>();
        ui.firend_Manager.pref_InBox_Receive = gift;
    }

    /// <summary>
    /// The lobby with the friend window's rows: the player's own row, the list row prefab, three
    /// recommendation slots and the request row prefab; the player takes gifts (4020 message 1).
    /// </summary>
    void Friends(Dictionary<string, string> texts = null)
    {
        Lobby(texts);
        FriendID.AddFriendPics("f_0", new Texture2D(1, 1));
        // The stored 4020 result starts at message 1, so the player takes gifts; the gift switch
        // test turns it to 0.
        ui.facebook_json.result_Json_4020 = new Result_4020 { ret = 1, data = new Result_4020.Result_4020_Data { message = 1 } };
        Friend_Panel panel = Friend_Panel.Instance;
        // The player's own row, made under the panel so its fields are wired at once.
        panel.myInfo = Row(panel.gameObject, "MyInfo", Friend_Type.Myinfo);
        // List rows are cloned from this template placed under a registered holder prefab.
        panel.friendDraggablePanel.TemplatePrefab = Row(Prefab("Assets/AB_Prefab/prefabs/", "holder"), "FishingFriendItem", Friend_Type.GameFriend).gameObject;
        // Exactly three recommendation slots; fewer results leave the remaining slots hidden.
        panel.recommandListItems = Enumerable.Range(0, 3).Select(i => Row(panel.gameObject, "Recommand" + i, Friend_Type.RecommandFriend)).ToArray();
        // Request rows are cloned from this prefab into addRequestGrid.
        panel.addRequestPrefab = Row(Prefab("rows/", "holder"), "AddRequest", Friend_Type.RecommandFriend).gameObject;
    }

    /// <summary>
    /// The gear popup with five reels, on the shipped gear tables, and the models of rod 101 and
    /// lure 301 under the names that those tables give them.
    /// </summary>
    Friend_Equip GearPopup()
    {
        // Reset gives the inventory its gear tables; their abPrefabPath values name the rod and
        // lure model prefabs made next.
        Player.Instance().Inventory.Reset();
        Prefab("Assets/AB_Prefab/Rod_prefab/", Player.Instance().Inventory.GetRodDataFromID(101).abPrefabPath).AddComponent<Animation>();
        GameObject lure = Prefab("Assets/AB_Prefab/Lure_prefab/", Player.Instance().Inventory.GetLureDataFromID(301).abPrefabPath);
        lure.AddComponent<Rigidbody>();
        lure.AddComponent<CapsuleCollider>();

        // Made inactive and wired with five fields before it is handed to the popup control.
        GameObject go = new GameObject("Friend_Equip");
        go.SetActive(false);
        Friend_Equip equip = go.AddComponent<Friend_Equip>();
        Wire(equip, go, 5);
        ui.popup_control.popup_FriendEquip = equip;
        return equip;
    }

    /// <summary>
    /// A friend row with its sprite; Wire fills FriendID's four fields from the object before the
    /// type is set.
    /// </summary>
    static FriendID Row(GameObject parent, string name, Friend_Type type)
    {
        GameObject go = Node(parent, name);
        go.AddComponent<UISprite>();
        FriendID row = go.AddComponent<FriendID>();
        Wire(row, go, 4);
        row.friendType = type;
        // The send-all button gets a collider, which the send-all test expects to be enabled again
        // afterwards.
        row.sendAllPresentBtn.AddComponent<BoxCollider>();
        return row;
    }

    FriendID[] FriendRows()
    {
        // Rows are the children of the draggable panel, in display order.
        Transform list = Friend_Panel.Instance.friendDraggablePanel.transform;
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<FriendID>()).ToArray();
    }

    /// <summary>
    /// Defaults describe a friend who takes gifts (message 1), was not gifted today (sendtime 0),
    /// and has fuserid 0 and soType 0.
    /// </summary>
    static string Friend(int index, string nick, int lv, int exp, int message = 1, int sendtime = 0, long fuserid = 0, int soType = 0)
    {
        return "{\"nickName\":\"" + nick + "\",\"userLv\":" + lv + ",\"totalExp\":" + exp + ",\"message\":" + message + ",\"fuserid\":" + fuserid
            + ",\"fuserIndex\":" + index + ",\"sendtime\":" + sendtime + ",\"requestFriend\":0,\"lastPacketTime\":0,\"so_userid\":\"-1\",\"soType\":" + soType + "}";
    }
}
