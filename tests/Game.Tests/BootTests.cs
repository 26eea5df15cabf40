/*
 * Builds the boot and login scene objects the way the scenes wire them, then drives them through
 * the engine loop to check scene changes, the title's bundle check and download, the request
 * transport, the server bootstrap chain, notices, membership and grade rules. BootSceneTest holds
 * the builders. Each test registers assets under resource paths in EngineLoop.Content and sets
 * GameServer replies keyed by request code. It builds components inactive so their fields are set
 * before Awake, then activates them and steps or runs the loop. Assertions read
 * EngineLoop.SceneLog, the requests the server received, the UI state and what was written to the
 * console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The objects the boot and login scenes hold, built the way the scenes wire them, for BootTests
/// and LoginTests.
/// </summary>
public abstract class BootSceneTest : GameTest
{
    /// <summary>
    /// Holder for every prefab that Asset registers. It stays null until the first Asset call, and
    /// each test instance gets its own.
    /// </summary>
    private GameObject assets;

    /// <summary>
    /// xUnit makes a new instance for each test, so this resets shared static state every time.
    /// Language 1 is the one en-US maps to in the title test, and it is the one the texts Ui
    /// registers under En paths serve. The fresh bundle keeps AssetBundleMgr from holding one left
    /// by an earlier test.
    /// </summary>
    protected BootSceneTest()
    {
        GlobalData.AppLanguage = 1;
        GlobalData.BuildServerKind = 0;
        AssetBundleMgr.bundle = new AssetBundle();
    }

    /// <summary>
    /// Takes the result code first, so a test can write Reply(1, data) or just Reply(0), and passes
    /// both on to the overload that takes the data first. Data defaults to an empty JSON object.
    /// </summary>
    protected static string Reply(int ret, string data = "{}")
    {
        return Reply(data, ret);
    }

    /// <summary>Adds T to a new object while it is inactive, so the scene's fields can be set before Awake.</summary>
    protected static T Inactive<T>(out GameObject go, string name = null) where T : Component
    {
        go = new GameObject(name ?? typeof(T).Name);
        // Deactivating before AddComponent matters: a component added to an inactive object gets
        // no Awake until that object is activated.
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A prefab in the bundle (or Resources) under path: kept below an inactive holder, as an asset
    /// is outside the scene, so only its copies wake.
    /// </summary>
    protected GameObject Asset(string path)
    {
        if (assets == null)
        {
            // The holder is made on first use only, so all of a test's prefabs share one parent.
            assets = Hidden("assets");
        }
        // The object is named after the file without its extension, so
        // "Assets/AB_Prefab/prefabs/ShopItem/Shop_Inven_new.prefab" gives "Shop_Inven_new".
        GameObject go = new GameObject(Path.GetFileNameWithoutExtension(path));
        go.transform.parent = assets.transform;
        // The object is registered under the full path, so a load of that exact path returns it.
        // Registering the same path twice replaces the first entry.
        EngineLoop.Content[path] = go;
        return go;
    }

    protected static Dictionary<string, object> Texts(params string[] keys)
    {
        // Each key maps to "text" plus the key, so key "19" reads back as "text19". The login test
        // expects exactly that in loginInfo.
        return keys.ToDictionary(k => k, k => (object)("text" + k));
    }

    /// <summary>
    /// The UI root of the first scene: GlobalData, the popups with their texts, the text tables,
    /// the friend panel (the replies reach the UI through it), the membership widget and
    /// RF2UI_Control with its network client.
    /// </summary>
    protected RF2UI_Control Ui()
    {
        // Popup texts are keyed by message number + 1.
        EngineLoop.Content["Data/Popup/En"] = new TextAsset(
            "{\"25\":\"update to #.#.# now\",\"26\":\"an update is out\",\"32\":\"network error\",\"86\":\"server closed\",\"10127\":\"linked\"}");
        // TimeFormat supplies the day, hour, minute and second units the membership countdown
        // prints, as in "3d 00h 00m". The map, rank and equipment lists are empty.
        EngineLoop.Content["Data/SourceText/En"] = new TextAsset(
            "{\"MapName\":[],\"RankName\":[],\"EquipTxt\":[],\"TimeFormat\":[\"d\",\"h\",\"m\",\"s\"]," +
            "\"InputNick\":\"enter a name\",\"ErrorNick\":\"2 to 10 letters\",\"SpecialNick\":\"letters and digits only\"," +
            "\"BadNick\":\"not allowed\",\"DuplicateNick\":\"taken\"}");
        Make<GlobalData>();

        // The popup control gets a manager and a general panel whose root starts hidden. Tests
        // take that root turning active as the sign that a popup opened.
        RF2UI_Popup_Control popup = Make<RF2UI_Popup_Control>();
        popup.mPopupManager = Make<PopupManager>();
        Class_Popup_General_Panel general = popup.Popup_General_Panel;
        general.Root = Hidden("Popup_General");
        general.Tween_scale_panel = general.Root.AddComponent<TweenScale>();
        general.text_Label = Label("text");
        general.text_Label_Center = Label("center");
        general.text_Label2 = Label("text2");
        general.text_Label2_EA = Label("ea");
        // Three button objects, whose individual activity the refused-check test reads through the
        // title's own PopupBtn array.
        general.btn_grp = Objects(3, "btn");
        GameObject popupRoot = new GameObject("PopupRoot");
        popup.PopupPoint = new GameObject("PopupPoint");
        popup.PopupPoint.transform.parent = popupRoot.transform;
        // Popup_Back starts hidden. The update-notice test expects it to turn active behind the
        // maintenance popup.
        popup.Popup_Back = Hidden("Popup_Back");
        popup.popup_GotchaUp = Hidden("GotchaUpPopup").AddComponent<GotchaUpPopup>();

        // The UI text table: every section RF2UI_Control's start loads, empty but the ones read here.
        Dictionary<string, object> font = Texts("Notice_Close", "Notice_Nomore", "Notice_Go");
        // This loop must run before the three sections below are filled. Run after them, it would
        // reset those sections to empty dictionaries.
        foreach (string section in FontSections)
        {
            font[section] = new Dictionary<string, object>();
        }
        // Login keys 17 and 19 are read back in the tests as "text17" (the maintenance content
        // prefix) and "text19" (the login info).
        font["Login"] = Texts("12", "13", "14", "15", "17", "18", "19", "20", "23");
        font["Setting"] = Texts("15", "16");
        font["Membership"] = Texts("16", "17");
        // The whole table, top-level notice keys included, is serialized into one TextAsset at the
        // path the font store loads.
        EngineLoop.Content["Data/UI_SystemFont/En"] = new TextAsset(System.Text.Json.JsonSerializer.Serialize(font));
        // No gear: the login reads none, and this text store loads no name tables.
        foreach (string gear in new[] { "Rod", "Line", "Lure" })
        {
            // Each gear table is an empty JSON object.
            EngineLoop.Content["Data/ItemData/" + gear] = new TextAsset("{}");
        }
        Make<UI_SystemFont>();
        Make<SourceTextData>();

        FriendEvent friends = Make<FriendEvent>();
        friends.m_Friendship_Points = new[] { Label("points") };
        // RF2UI_Control shares the friend panel's GameObject, so the two are activated and found
        // together.
        RF2UI_Control ui = friends.gameObject.AddComponent<RF2UI_Control>();
        // Sixteen root groups, the same count the hub test passes to Wire.
        ui.Root_grp = Objects(16, "Root_grp");
        ui.blockPanel = Hidden("blockPanel");
        ui.Root_Menu_Sub_SelectMap = Hidden("Root_Menu_Sub_SelectMap");
        ui.mReelData = new GameObject("mReelData");
        // Made after the root, so its start finds the texts loaded.
        MemberShipMgr membership = Make<MemberShipMgr>();
        membership.sprMembershipBtn = new GameObject("sprMembershipBtn");
        membership.sprMebershipRemain = new GameObject("sprMebershipRemain").AddComponent<UISprite>();
        membership.labRemainTime = Label("labRemainTime");
        membership.labNoMemberTxt = Label();
        membership.labTapTxt = Label();
        // The UI reaches the membership widget through this field, and the membership test reads
        // it back from the returned RF2UI_Control.
        ui.MemberShipGrp = membership;
        // The first frame runs the starts that load the texts.
        EngineLoop.Step();
        return ui;
    }

    /// <summary>
    /// Section names copied into each new text table as empty dictionaries. The array itself is
    /// never changed, so one static list serves every test.
    /// </summary>
    static readonly string[] FontSections =
    {
        "Message", "Store", "Membership", "Setting", "SellFish", "SelectMap", "Battle", "Result", "Quest",
        "PlayerInfo", "Prepare", "FishTank", "Inbox", "invite", "FacebookFriends", "FishingFriends", "AddFriends",
        "FriendshipPoint", "Tournament", "SpotAlbumQuest", "SpecialDaily7", "Login", "Champ", "DailyAlbum",
        "Aquarium", "RivalLeague", "RainbowPoint"
    };

    /// <summary>The login screen of the title scene, with the settings object it reads at Awake.</summary>
    protected static FaceBookID_Login_NGUI LoginScreen()
    {
        Make<SettingData>();
        // Built inactive so every field below is wired before the login's Awake runs. The
        // activation at the end triggers it.
        FaceBookID_Login_NGUI login = Inactive<FaceBookID_Login_NGUI>(out GameObject go);
        go.AddComponent<AudioSource>();
        login.Login_Btn_grp = new GameObject("Login_Btn_grp");
        login.Login_Popup = new GameObject("Login_Popup");
        login.Login_tween = login.Login_Popup.AddComponent<TweenScale>();
        login.Login_text = Label("Login_text");
        login.GoogleLoginBtn = new GameObject("GoogleLoginBtn");
        login.GameCenterLoginBtn = new GameObject("GameCenterLoginBtn");
        login.keepGuestPopup = new GameObject("keepGuestPopup");
        login.nickInputPopup = new GameObject("nickInputPopup");
        login.nickInput = new GameObject("nickInput").AddComponent<UIInput>();
        login.nickErrorMsg = Label("nickErrorMsg");
        login.nickDesc = Label();
        login.loginInfo = Label();
        login.guestLoginLabel = Label();
        login.plzNickInputLabel = Label();
        go.SetActive(true);
        return login;
    }

    /// <summary>What the game logged (Debug.Log goes to the console) while the action ran.</summary>
    protected static string Logged(Action action)
    {
        // The current writer is kept so it can be put back, since Console.SetOut changes output
        // for the whole process.
        TextWriter before = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so an action that throws still leaves later code writing to the
            // original console.
            Console.SetOut(before);
        }
        return log.ToString();
    }
}

public class BootTests : BootSceneTest
{
    /// <summary>
    /// SceneLog is a list of entries, so this needs an entry equal to line, not one that merely
    /// contains it.
    /// </summary>
    static bool Logs(string line)
    {
        return EngineLoop.SceneLog.Contains(line);
    }

    // ---- GameMain: scene changes ----

    [Fact]
    public void BootLoadsLogoAndTitleThenLoginOpensMapSelectAndDropsThem()
    {
        Ui();
        GameMain main = Make<GameMain>();
        // Making GameMain loads the logo and title scenes additively at once, in that order,
        // before any loop step.
        Assert.Equal(new[] { "LoadScene logo Additive", "LoadScene TitleScene Additive" }, EngineLoop.SceneLog);

        main.ChangeScene(GameMain.SceneNum.MapSelect);

        // Going from the title to map select shows no loading screen. The title is unloaded later,
        // within one second of loop time.
        Assert.Null(GameObject.Find("LoadingScreen"));
        Assert.True(RunUntil(() => Logs("UnloadScene TitleScene"), 1f));
        Assert.Contains("LoadSceneAsync SceneMapSelect_New Additive", EngineLoop.SceneLog);
        Assert.Contains("UnloadScene logo", EngineLoop.SceneLog);
        Assert.Equal(GameMain.SceneNum.MapSelect, main.CurrentScene);
    }

    [Fact]
    public void BattleLoadsItsMapSceneAndLeavingItUnloadsThemBehindTheLoadingScreen()
    {
        RF2UI_Control ui = Ui();
        GameMain main = Make<GameMain>();
        main.ChangeScene(GameMain.SceneNum.MapSelect);
        EngineLoop.Run(0.5f);
        // The battle's map scene name is built from these two values: map 3 and mode 1 give
        // "Scene_Map3_1".
        main.SelectMap = 3;
        main.SelectMode = 1;
        // The block panel is switched on here so the test can check that entering battle hides it.
        ui.blockPanel.SetActive(true);

        main.ChangeScene(GameMain.SceneNum.Battle);

        Assert.NotNull(GameObject.Find("LoadingScreen"));
        Assert.False(ui.blockPanel.activeSelf);
        Assert.True(RunUntil(() => GameObject.Find("LoadingScreen") == null, 1f));
        int map = EngineLoop.SceneLog.IndexOf("LoadSceneAsync Scene_Map3_1 Additive");
        // The map scene's load must be logged before the battle scene's load.
        Assert.True(map >= 0 && EngineLoop.SceneLog.IndexOf("LoadSceneAsync SceneBattle Additive") > map);

        // The log is cleared so the leaving sequence can be compared as an exact list: map unload,
        // battle unload, then map select load.
        EngineLoop.SceneLog.Clear();
        main.ChangeScene(GameMain.SceneNum.MapSelect);
        EngineLoop.Run(0.5f);
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        Assert.True(RunUntil(() => GameObject.Find("LoadingScreen") == null, 2f));
        Assert.Equal(new[] { "UnloadScene Scene_Map3_1", "UnloadScene SceneBattle", "LoadSceneAsync SceneMapSelect_New Additive" }, EngineLoop.SceneLog);
    }

    [Fact]
    public void BackToTitleKeepsTheLoadingScreenThreeSeconds()
    {
        Ui();
        GameMain main = Make<GameMain>();
        main.ChangeScene(GameMain.SceneNum.MapSelect);
        EngineLoop.Run(0.5f);

        main.ChangeScene(GameMain.SceneNum.Title);
        // After 2.5 s the loading screen must still be up, and it must be gone within the
        // following second, so it stays for about three seconds.
        EngineLoop.Run(2.5f);

        Assert.Contains("LoadSceneAsync maintitle", EngineLoop.SceneLog);
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        Assert.True(RunUntil(() => GameObject.Find("LoadingScreen") == null, 1f));
    }

    [Fact]
    public void TheLogoFadesOutAndLoadsTheTitle()
    {
        csLogoPlayer logo = Inactive<csLogoPlayer>(out GameObject go);
        logo.m_SpriteLogo = new GameObject("logo").AddComponent<UISprite>();
        logo.m_SprFadeOut = new GameObject("fade").AddComponent<UISprite>();
        go.SetActive(true);

        // The logo loads scene 1 by build index within five seconds and leaves the fade-out sprite
        // fully opaque.
        Assert.True(RunUntil(() => Logs("LoadScene 1"), 5f));
        Assert.Equal(1f, logo.m_SprFadeOut.alpha);
    }

    // ---- title ----

    const string TitleTexts = "{\"check_version\":\"checking\",\"0\":\"download {0} MB?\",\"1\":\"use mobile data?\",\"2\":\"network error\"," +
        "\"downloading\":\"downloading\",\"LoadingStr_0\":\"l0\",\"LoadingStr_1\":\"l1\",\"LoadingStr_2\":\"l2\",\"LoadingStr_3\":\"l3\"," +
        "\"LoadingStr_4\":\"l4\",\"LoadingStr_5\":\"l5\"}";

    /// <summary>
    /// The sizes are 3 × 1048576 and 1 × 1048576 bytes. Together they make the 4 MB that fills
    /// "{0}" in text "0", giving "download 4 MB?".
    /// </summary>
    const string TwoBundles = "{\"asset_list\":[{\"assetVer\":3,\"fileID\":1,\"size\":3145728,\"URL\":\"http://127.0.0.1:13000/9001\"}," +
        "{\"assetVer\":3,\"fileID\":2,\"size\":1048576,\"URL\":\"http://127.0.0.1:13000/9002\"}]}";

    /// <summary>The title scene's Title object with its inspector fields, and the title texts of every language (else the shipped ones).</summary>
    static Title TitleScreen(bool ownTexts = true)
    {
        // With ownTexts false nothing is registered, so the title reads the text files shipped in
        // Resources.
        foreach (string lang in ownTexts ? GlobalData.langStrPath : new string[0])
        {
            EngineLoop.Content["Data/Title/" + lang] = new TextAsset(TitleTexts);
        }
        Title title = Inactive<Title>(out GameObject go);
        go.AddComponent<AudioSource>();
        title.TitleAni = Hidden("TitleAni");
        // TitleAni gets a parent so the Korean test can check that the terms popup is placed under
        // that same parent.
        title.TitleAni.transform.parent = new GameObject("TitleRoot").transform;
        title.OpeningAni = Hidden("OpeningAni");
        title.labVer = Label("labVer");
        title.labVer.gameObject.SetActive(false);
        title.progressBar = new GameObject("progressBar");
        title.sprProgress = new GameObject("sprProgress").AddComponent<UISprite>();
        title.sprProgressLight = new GameObject("sprProgressLight").AddComponent<UISprite>();
        title.labProgress = Label("labProgress");
        title.PopupPanel = Hidden("PopupPanel");
        title.PopupMsg = Label("PopupMsg");
        title.PopupBtn = Objects(3, "PopupBtn");
        title.Localize_01_UI = new GameObject("atlas").AddComponent<UIAtlas>();
        // Ten empty atlas slots.
        title.Localize_01_grp = new UIAtlas[10];
        title.audioClip = new[] { new AudioClip(), new AudioClip() };
        go.SetActive(true);
        return title;
    }

    static void ServerIpsForBuildKinds()
    {
        // Build kinds 0 to 2 each get their own address, and Str_Server_Ip is set to empty. The
        // constructor has set the build kind to 0.
        GlobalData.SERVER_IP[0] = "127.0.0.1";
        GlobalData.SERVER_IP[1] = "127.0.0.2";
        GlobalData.SERVER_IP[2] = "127.0.0.3";
        GlobalData.Str_Server_Ip = string.Empty;
    }

    /// <summary>
    /// The title once its animation is over: its bundle check (2081) reaches the game server and
    /// the reply opens the title's popup.
    /// </summary>
    static Title TitleAnswered(GameServer server, string reply)
    {
        // The reply must be in place before the title is built, because the title sends its check
        // on its own once the animation ends.
        server.Replies[2081] = reply;
        Title title = TitleScreen();
        Assert.True(RunUntil(() => title.PopupPanel.activeSelf, 10f));
        // The title sends the check exactly once.
        Assert.Single(server.RequestsFor(2081));
        return title;
    }

    [Fact]
    public void BundleListReplyAsksToDownloadThenDownloadsWithConsentAndStartsTheLogin()
    {
        ServerIpsForBuildKinds();
        GameServer server = Server();
        // The bundle bodies are keyed by the codes that end the two URLs in TwoBundles.
        server.Replies[9001] = "bundle";
        server.Replies[9002] = "scenes";
        Ui();
        LoginScreen();
        Make<ShopInvenMgr>();
        // The shop prefab is registered so that, after loading, ShopInvenMgr finds a ShopInven to
        // keep.
        Asset("Assets/AB_Prefab/prefabs/ShopItem/Shop_Inven_new.prefab").AddComponent<ShopInven>();
        Title title = TitleAnswered(server, Reply(1, TwoBundles));

        Assert.Equal("Ver 1.0.0 (D43)", title.labVer.text);
        Assert.True(title.PopupPanel.activeSelf);
        Assert.Equal("download 4 MB?", title.PopupMsg.text);
        // Nothing is downloaded before the player consents.
        Assert.Empty(server.RequestsFor(9001));

        // OnClickPopup acts on the clicked object's name, so an object named like the popup's yes
        // button stands in for the click.
        title.OnClickPopup(new GameObject("2_yes_btn"));

        Assert.True(RunUntil(() => server.RequestsFor(2050).Count == 1, 10f));
        // The first listed URL becomes the asset bundle and the second the scene bundle.
        Assert.Equal("http://127.0.0.1:13000/9001", AssetBundleMgr.bundle.name);
        Assert.Equal("http://127.0.0.1:13000/9002", AssetBundleMgr.sceneBundle.name);
        Assert.Contains("LoadSceneAsync MainScene Additive", EngineLoop.SceneLog);
        Assert.NotNull(ShopInvenMgr.Instance.shopInven);
        // A finished first start is saved as 1 in FIRST_START.
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("FIRST_START", 0));
    }

    [Fact]
    public void AFailedBundleDownloadShowsTheNetworkPopupInsteadOfLoading()
    {
        ServerIpsForBuildKinds();
        GameServer server = Server();
        Ui();
        LoginScreen();
        Title title = TitleAnswered(server, Reply(1, TwoBundles));

        title.OnClickPopup(new GameObject("2_yes_btn"));

        // With no reply set for 9001 the first download fails. The test waits for that single
        // request and the popup reopening.
        Assert.True(RunUntil(() => server.RequestsFor(9001).Count == 1 && title.PopupPanel.activeSelf, 10f));
        Assert.True(title.PopupBtn[2].activeSelf);
        // The second bundle is never requested, so downloading stops at the first failure and the
        // main scene is not loaded.
        Assert.Empty(server.RequestsFor(9002));
        Assert.DoesNotContain("LoadSceneAsync MainScene Additive", EngineLoop.SceneLog);
    }

    [Fact]
    public void KoreanFirstRunSavesTheTermsAgreementOnceBothAreTicked()
    {
        // Language 0 in prefs is the Korean case from the culture theory, and it makes the title
        // open the terms popup from the TermNPolicy prefab.
        EncryptedPlayerPrefs.SetInt("APPLanguage", 0);
        TermPolicy prefab = Asset("TermNPolicy").AddComponent<TermPolicy>();
        prefab.term = Label("term");
        prefab.policy = Label("policy");
        prefab.goBlock = Hidden("goBlock");
        prefab.goBlock.transform.parent = prefab.transform;
        Title title = TitleScreen();

        Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(TermPolicy)) != null, 5f));
        TermPolicy terms = (TermPolicy)UnityEngine.Object.FindObjectOfType(typeof(TermPolicy));
        Assert.Same(title.TitleAni.transform.parent, terms.transform.parent);
        // The toggles are added here with the popup's handlers as their onChange, the way the
        // scene's toggles would call them.
        UIToggle policy = terms.gameObject.AddComponent<UIToggle>();
        policy.onChange.Add(new EventDelegate(terms.OnTogglePolicy));
        UIToggle term = terms.gameObject.AddComponent<UIToggle>();
        term.onChange.Add(new EventDelegate(terms.OnToggleTerm));

        // One agreement alone keeps goBlock hidden and saves nothing.
        policy.value = true;
        Assert.False(terms.goBlock.activeSelf);
        Assert.Equal(0, EncryptedPlayerPrefs.GetInt("AgreeTerm", 0));
        term.value = true;

        Assert.True(terms.goBlock.activeSelf);
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("AgreeTerm", 0));
        // A destroyed Unity object compares equal to null, so this waits up to two seconds for the
        // terms popup to be destroyed.
        Assert.True(RunUntil(() => terms == null, 2f));
        // Put back, since the title switched the shared language to 0.
        GlobalData.AppLanguage = 1;
    }

    [Theory]
    [InlineData("ko-KR", 0)]
    [InlineData("en-US", 1)]
    [InlineData("cs-CZ", 1)]
    [InlineData("zh-TW", 3)]
    [InlineData("ja-JP", 4)]
    [InlineData("pt-BR", 8)]
    [InlineData("ru-RU", 9)]
    [InlineData("it-IT", 1)]
    public void TitlePicksTheAppLanguageFromTheSystemLanguageOnce(string culture, int language)
    {
        System.Globalization.CultureInfo before = System.Globalization.CultureInfo.CurrentUICulture;
        // The title reads the system language from CurrentUICulture, so it is swapped for the test
        // and restored in finally, along with the shared language, even when the title throws.
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo(culture);
        int picked;
        try
        {
            TitleScreen();
            // One step runs the start that picks the language. Cultures without a table of their
            // own, such as cs-CZ and it-IT, get 1.
            EngineLoop.Step();
            picked = GlobalData.AppLanguage;
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentUICulture = before;
            GlobalData.AppLanguage = 1;
        }

        Assert.Equal(language, picked);
        // The chosen language is also saved in prefs under APPLanguage.
        Assert.Equal(language, EncryptedPlayerPrefs.GetInt("APPLanguage", -1));
    }

    [Fact]
    public void RefusedBundleCheckOffersOnlyOkAndOkQuits()
    {
        Title title = TitleAnswered(Server(), Reply(0));

        Assert.True(title.PopupPanel.activeSelf);
        Assert.Equal("network error", title.PopupMsg.text);
        // After a refused check only the third button, OK, is shown.
        Assert.Equal(new[] { false, false, true }, title.PopupBtn.Select(b => b.activeSelf));

        // Application.Quit is written to the console as "[Application] Quit", which Logged
        // captures.
        Assert.Contains("[Application] Quit", Logged(() => title.OnClickPopup(new GameObject("2_ok_btn"))));
        Assert.False(title.PopupPanel.activeSelf);
    }

    [Theory]
    [InlineData(0, "2_no_btn", true, false)]
    [InlineData(1, "2_yes_btn", false, true)]
    [InlineData(1, "2_no_btn", true, false)]
    public void DownloadPopupAnswersQuitOrDownload(int kind, string button, bool quits, bool downloads)
    {
        GameServer server = Server();
        server.Replies[9001] = "bundle";
        server.Replies[9002] = "scenes";
        Title title = TitleAnswered(server, Reply(1, TwoBundles));
        // ShowPopup replaces the download popup with kind 0 or 1. In the rows, kind 0's no button
        // and kind 1's no button quit, while kind 1's yes button downloads.
        title.ShowPopup(kind);

        string log = Logged(() =>
        {
            title.OnClickPopup(new GameObject(button));
            // One second of loop time lets a download request go out.
            EngineLoop.Run(1f);
        });

        Assert.Equal(quits, log.Contains("[Application] Quit"));
        Assert.Equal(downloads, server.RequestsFor(9001).Count == 1);
    }

    [Fact]
    public void TheHubAndTheTitleReadTheShippedTablesInEachLanguageChosen()
    {
        // Every shipped .txt table except FishLocation.txt must parse as a JSON object with
        // MiniJSON.
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "*.txt", SearchOption.AllDirectories)
            .Where(f => Path.GetFileName(f) != "FishLocation.txt"))
        {
            Assert.IsType<Dictionary<string, object>>(Facebook.MiniJSON.Json.Deserialize(File.ReadAllText(file)));
        }
        Make<GlobalData>().fishLocation = Resources.Load("Data/FishLocation") as TextAsset;
        RF2UI_Popup_Control popup = LobbyPopupsAndTexts();
        Scene<RivalManager>();
        Scene<HelpMgr>();
        RF2UI_Control ui = Scene<FriendEvent>().gameObject.AddComponent<RF2UI_Control>();
        Wire(ui, ui.gameObject, 16);
        EngineLoop.Step();

        // Each pass switches the language, then checks a popup text, a rod name, a place name and
        // the title's progress text built from the shipped tables.
        foreach (int lang in new[] { 9, 1 })
        {
            ui.ChangeLanuage(lang);
            popup.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
            Title title = TitleScreen(false);

            Assert.True(PopupShows(ui, "Network error. Please try again."));
            Assert.Equal("Carbon Rod", ui.m_UI_SystemFont.GetRodName(101));
            Assert.Equal("Lake (Expert)", GlobalData.Instance().GetFishAppearPlacesName(501));
            Assert.True(RunUntil(() => title.labProgress.text == "Checking the version...", 5f));
        }
    }

    // ---- request transport ----

    [Fact]
    public void LockedRequestGoesOutReleasesTheLockAndItsReplyReachesHandlerThenCallback()
    {
        GameServer server = Server();
        server.Replies[2050] = Reply(1, "{\"serverIP\":\"127.0.0.1\"}");
        RF2UI_Control ui = Ui();
        RF2Facebook_Json json = ui.facebook_json;
        string received = null;
        bool handledFirst = false;

        // The callback records whether result_Json_2050 was already set when it ran, which shows
        // the reply handler runs before the callback.
        json.SetJsonData(2050, true, reply => { received = reply; handledFirst = json.result_Json_2050 != null; });
        Assert.True(json.getNetworkLocks());
        // Sent while the lock is held, so this request never goes out.
        json.SetJsonData(2001, false);

        Assert.True(RunUntil(() => received != null));
        Assert.True(handledFirst);
        Assert.False(json.getNetworkLocks());
        Assert.Contains("\"serverIP\":\"127.0.0.1\"", received);
        // Every request carries the game version in its body.
        Assert.Contains("\"gamever\":" + RF2Facebook_Json.gamever, server.RequestsFor(2050).Single());
        Assert.Empty(server.RequestsFor(2001));
        // The 2050 reply leads on to a 2010 request, sent once.
        Assert.True(RunUntil(() => server.RequestsFor(2010).Count == 1));
    }

    [Fact]
    public void FailedRequestReleasesTheLockAndShowsTheServerErrorPopup()
    {
        GameServer server = Server();
        RF2UI_Control ui = Ui();
        bool called = false;

        // No reply is set for 2050, so the request fails.
        ui.facebook_json.SetJsonData(2050, true, reply => called = true);

        Assert.True(RunUntil(() => ui.popup_control.Popup_General_Panel.Root.activeSelf));
        Assert.True(PopupShows(ui, "network error"));
        Assert.False(ui.facebook_json.getNetworkLocks());
        Assert.False(called);
        // A failed request is sent once with no retry, and its callback is never called.
        Assert.Single(server.RequestsFor(2050));
    }

    // ---- the server bootstrap chain ----

    const string Access = "{\"adStatus\":1,\"access\":1,\"fbStatus\":0,\"curServerVer\":100}";

    /// <summary>
    /// One successful reply for each step of the chain, in the order the chain asks: 2050, 2010,
    /// 2020, then 7100.
    /// </summary>
    static void ChainReplies(GameServer server)
    {
        server.Replies[2050] = Reply(1, "{\"serverIP\":\"127.0.0.1\"}");
        server.Replies[2010] = Reply(1, Access);
        server.Replies[2020] = Reply(1, "{\"adStatus\":1,\"freeBucks\":5,\"adTime\":60}");
        // The single tournament in this list has tIndex 7, which the login test reads back from
        // CurrentTournament.
        server.Replies[7100] = Reply(1, "{\"list\":[{\"tIndex\":7,\"tMap\":2,\"tFish\":31,\"tType\":0,\"tStTime\":0,\"tEndTime\":100}]}");
    }

    [Fact]
    public void StartLoginRunsTheServerChainUpToTheLoginStep()
    {
        GameServer server = Server();
        ChainReplies(server);
        RF2UI_Control ui = Ui();
        GlobalData.Instance().ServerStateStep = 0;
        FaceBookID_Login_NGUI login = LoginScreen();

        login.StartLogin();

        Assert.True(ui.blockPanel.activeSelf);
        // "text19" is Login key 19, written by Texts.
        Assert.Equal("text19", login.loginInfo.text);
        Assert.True(RunUntil(() => GlobalData.Instance().ServerStateStep == 1));
        // Each code of the chain is requested exactly once.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { 2050, 2010, 2020, 7100 }.Select(c => server.RequestsFor(c).Count));
        Assert.Equal(7, ui.CurrentTournament.tIndex);
        Assert.Equal(1, GlobalData.Instance().ShareON);
        // freeBucks 5 and adTime 60 from the 2020 reply end up in the ad manager.
        Assert.Equal(5, Analytics.AdManager.Instance.ADRewardValue);
        Assert.Equal(60, Analytics.AdManager.Instance.adTime);
    }

    [Theory]
    [InlineData(2050, 0, "network error")]
    [InlineData(2010, 0, "server closed")]
    [InlineData(2010, 98, "network error")]
    [InlineData(2020, 0, "server closed")]
    public void AFailedStepOfTheChainShowsItsPopupAndStopsThere(int code, int ret, string popup)
    {
        GameServer server = Server();
        ChainReplies(server);
        // Only the step under test gets a failing reply. The rows show that ret 0 from 2050, or 98
        // from 2010, gives the network text, while ret 0 from 2010 or 2020 gives the closed-server
        // text.
        server.Replies[code] = Reply(ret);
        RF2UI_Control ui = Ui();
        GlobalData.Instance().ServerStateStep = 0;

        ui.facebook_json.GetServerStateAndAd();

        Assert.True(RunUntil(() => ui.popup_control.Popup_General_Panel.Root.activeSelf));
        EngineLoop.Run(0.5f);
        Assert.True(PopupShows(ui, popup));
        // The chain stops at the failing step: the tournament list is never asked for and the step
        // stays at 0.
        Assert.Empty(server.RequestsFor(7100));
        Assert.Equal(0, GlobalData.Instance().ServerStateStep);
    }

    /// <summary>The maintenance / update popup prefab with the children its fields point at.</summary>
    GameObject MaintenancePrefab()
    {
        GameObject prefab = Asset("Assets/AB_Prefab/Popup2/Maintainance_Popup.prefab");
        Maintenance m = prefab.AddComponent<Maintenance>();
        Func<string, GameObject> child = name =>
        {
            GameObject go = new GameObject(name);
            go.transform.parent = prefab.transform;
            return go;
        };
        m.goUpdate = child("goUpdate");
        m.goNoneUpdate = child("goNoneUpdate");
        m.labUpdate = child("labUpdate").AddComponent<UILabel>();
        m.mTitle = child("mTitle").AddComponent<UILabel>();
        m.startDate = child("startDate").AddComponent<UILabel>();
        m.endDate = child("endDate").AddComponent<UILabel>();
        m.mContent = child("mContent").AddComponent<UILabel>();
        // The button labels sit under objects named GoCafeBtn and GoAsk, so a test reaches each
        // button's activity through its label's parent.
        m.goCafeBtnLabel = new GameObject("cafeLabel").AddComponent<UILabel>();
        m.goCafeBtnLabel.transform.parent = child("GoCafeBtn").transform;
        m.goAskBtnLabel = new GameObject("askLabel").AddComponent<UILabel>();
        m.goAskBtnLabel.transform.parent = child("GoAsk").transform;
        return prefab;
    }

    static Maintenance[] Popups()
    {
        // Unity returns only active objects here, so the prefab under the inactive holder is not
        // counted, only its copies.
        return UnityEngine.Object.FindObjectsOfType<Maintenance>();
    }

    [Theory]
    [InlineData(0, 105, "update to 1.0.5 now", true)]
    [InlineData(1, 101, "an update is out", false)]
    public void UpdateNoticeBlocksTheChainAndOnlyTheOptionalOneCanBeClosed(int access, int serverVer, string text, bool forced)
    {
        GameServer server = Server();
        ChainReplies(server);
        // Access 0 with server version 105 is the forced update, and its text fills "#.#.#" with
        // 1.0.5. Access 1 with 101 is the optional notice.
        server.Replies[2010] = Reply(1, "{\"adStatus\":1,\"access\":" + access + ",\"fbStatus\":0,\"curServerVer\":" + serverVer + "}");
        MaintenancePrefab();
        RF2UI_Control ui = Ui();
        GlobalData.Instance().ServerStateStep = 0;

        ui.facebook_json.GetServerStateAndAd();

        Assert.True(RunUntil(() => Popups().Length == 1));
        Maintenance popup = Popups()[0];
        Assert.Equal(text, popup.labUpdate.text);
        Assert.True(popup.goUpdate.activeSelf && !popup.goNoneUpdate.activeSelf);
        Assert.True(ui.popup_control.Popup_Back.activeSelf);
        // While the notice is up the chain does not go on to 2020.
        Assert.Empty(server.RequestsFor(2020));

        string log = Logged(() =>
        {
            // The update button is pressed by its object name through SendMessage.
            popup.SendMessage("OnBtn", new GameObject("XBtn_update"));
            RunUntil(() => GlobalData.Instance().ServerStateStep == 1, 1f);
        });

        Assert.Equal(forced, log.Contains("[Application] Quit"));
        Assert.Equal(forced ? 0 : 1, GlobalData.Instance().ServerStateStep);
        // A forced update quits and keeps the popup with the step at 0. The optional one is
        // destroyed, so it compares equal to null, and the chain resumes to step 1.
        Assert.Equal(forced, popup != null);
    }

    [Theory]
    [InlineData(90, "text17:back at 9", true)]
    [InlineData(80, "back at 9", false)]
    [InlineData(81, "back at 9", true)]
    public void MaintenanceEventAndBlockRepliesOpenOneNoticePopup(int ret, string content, bool askButton)
    {
        GameServer server = Server();
        // The same maintenance data for each ret. 90 prefixes the content with "text17:", 81
        // leaves the start date empty, and 90 and 81 show the ask button instead of the cafe
        // button.
        server.Replies[2050] = "{\"ret\":" + ret + ",\"error\":0,\"data\":{\"start_time\":0,\"end_time\":3600000," +
            "\"server_msg\":\"Maintenance\",\"server_long_msg\":\"back at 9\",\"URL\":\"http://cafe.example/\"}}";
        MaintenancePrefab();
        RF2UI_Control ui = Ui();
        ui.blockPanel.SetActive(true);

        ui.facebook_json.GetServerStateAndAd();
        Assert.True(RunUntil(() => Popups().Length == 1));
        // A second call with the popup still open must not open another one.
        ui.facebook_json.GetServerStateAndAd();
        RunUntil(() => server.RequestsFor(2050).Count == 2);
        EngineLoop.Run(0.3f);

        Maintenance popup = Assert.Single(Popups());
        Assert.Equal("Maintenance", popup.mTitle.text);
        Assert.Equal(content, popup.mContent.text);
        Assert.Equal(askButton, popup.goAskBtnLabel.transform.parent.gameObject.activeSelf);
        Assert.Equal(!askButton, popup.goCafeBtnLabel.transform.parent.gameObject.activeSelf);
        Assert.Equal(ret == 81, popup.startDate.text == "");
        Assert.False(ui.blockPanel.activeSelf);
        // The cafe button opens the reply's URL, which is logged as an OpenURL line.
        Assert.Contains("[Application] OpenURL http://cafe.example/", Logged(() => popup.SendMessage("OnBtn", new GameObject("GoCafeBtn"))));
    }

    // ---- notices ----

    NoticeMgr Notices()
    {
        HelpMgr help = Make<HelpMgr>();
        // All thirty help steps are marked complete and the map-select help is hidden.
        help.isCompleteHelp = Enumerable.Repeat(true, 30).ToArray();
        help.HideSelectMapHelp = true;
        NoticeMgr notices = Make<NoticeMgr>();
        notices.NoticePopupPanel = Hidden("NoticePopupPanel").AddComponent<UIPanel>();

        GameObject prefab = Asset("Assets/AB_Prefab/prefabs/notice_item.prefab");
        NoticeItem item = prefab.AddComponent<NoticeItem>();
        Func<string, GameObject> child = name =>
        {
            GameObject go = new GameObject(name);
            go.transform.parent = prefab.transform;
            return go;
        };
        item.Tween_scale_panel = child("Tween").AddComponent<TweenScale>();
        item.mNoticeTexture = child("texture").AddComponent<UITexture>();
        item.mNoticeTexture.gameObject.AddComponent<BoxCollider>();
        // The picture starts hidden. Tests take it turning active as the sign that a notice's body
        // has loaded.
        item.mNoticeTexture.gameObject.SetActive(false);
        item.btn_message = Enumerable.Range(0, 5).Select(n => child("btn" + n).AddComponent<UIButtonMessage>()).ToArray();
        item.Btn_Grp = new[] { child("grp0"), child("grp1") };
        item.mLabelButton = Enumerable.Range(0, 4).Select(n => child("lab" + n).AddComponent<UILabel>()).ToArray();
        item.labTerm = child("labTerm").AddComponent<UILabel>();
        item.goNoMore = child("goNoMore");
        item.goCheck = child("goCheck");
        return notices;
    }

    static string Notice(int index, int code)
    {
        // The body URL ends in code, so the server's reply for that code is the body. The notice
        // runs from 0 to 86400000 ms, one day.
        return "{\"nIndex\":" + index + ",\"bodyURL\":\"http://127.0.0.1:13000/" + code + "\",\"action\":1,\"redirectURL\":\"http://n.example/" + index +
            "\",\"stTime\":0,\"endTime\":86400000}";
    }

    [Fact]
    public void NoticesSkipThoseHiddenTodayAndNoMoreTodayHidesTheShownOne()
    {
        GameServer server = Server();
        // Notices 11 and 12 share body 9003, which has a reply. Notice 13 uses 9004, which has
        // none.
        server.Replies[2040] = Reply(1, "{\"notice\":[" + Notice(11, 9003) + "," + Notice(12, 9003) + "," + Notice(13, 9004) + "]}");
        server.Replies[9003] = "picture";
        int today = RF2Facebook_Json.nowDateToInt();
        // Notice 11 is marked hidden today, so the first one shown is at index 1, notice 12.
        EncryptedPlayerPrefs.SetInt("NI11", today);
        RF2UI_Control ui = Ui();
        NoticeMgr notices = Notices();
        ui.facebook_json.SetJsonData(2040);
        // The count still includes the notice hidden today.
        Assert.True(RunUntil(() => notices.m_iTotalCount == 3));

        notices.nextNotice();

        Assert.True(RunUntil(() => notices.noticeItemPanel != null && notices.noticeItemPanel.mNoticeTexture.gameObject.activeSelf));
        Assert.Equal(1, notices.m_iCurrentIndex);
        Assert.True(notices.NoticePopupPanel.gameObject.activeSelf);
        // The fourth button is wired to the manager's no-more-today handler.
        Assert.Equal("OnClickNoMorreToday", notices.noticeItemPanel.btn_message[3].functionName);
        Assert.Same(notices.gameObject, notices.noticeItemPanel.btn_message[3].target);
        notices.OnClickNotice();
        // Clicking the notice itself leaves the panel open.
        Assert.True(notices.NoticePopupPanel.gameObject.activeSelf);

        notices.OnClickNoMorreToday();

        // No more today saves today's date under "NI" plus the notice index.
        Assert.Equal(today, EncryptedPlayerPrefs.GetInt("NI12", 0));
        Assert.True(RunUntil(() => notices.bEndNotice));
        Assert.False(notices.NoticePopupPanel.gameObject.activeSelf);
        // Two body requests in all, split between the two codes.
        Assert.Equal(2, server.RequestsFor(9004).Count + server.RequestsFor(9003).Count);

        notices.ReStartNotice();

        Assert.True(RunUntil(() => notices.noticeItemPanel != null && notices.noticeItemPanel.mNoticeTexture.gameObject.activeSelf));
        // After a restart the notices start again at index 0 with the no-more mark off.
        Assert.Equal(0, notices.m_iCurrentIndex);
        Assert.False(notices.noticeItemPanel.goNoMore.activeSelf);
    }

    // ---- membership ----

    [Theory]
    [InlineData(90.5, -1.0, true, true, "1h 30m")]
    [InlineData(60.0, 3 * 1440.0 + 0.5, true, true, "3d 00h 00m")]
    [InlineData(-1.0, 120.5, false, true, "2h 00m")]
    [InlineData(-1.0, -1.0, false, false, null)]
    public void MembershipCountsDownToTheLaterEndAndEndsLocally(double paidMinutes, double freeMinutes, bool vip, bool anyVip, string shown)
    {
        RF2UI_Control ui = Ui();
        long now = GotchaUI.UtcNowMilliseconds;
        MemberShipMgr membership = ui.MemberShipGrp;

        // Ends are given as now plus minutes. A paid 90.5 minutes shows "1h 30m", and the extra
        // half minute keeps the minute count from falling to 29 as time passes. With paid at 60
        // and free at three days plus half a minute, the later free end is shown as "3d 00h 00m".
        membership.SetVip(paidMinutes > 0, now + (long)(paidMinutes * 60000), now + (long)(freeMinutes * 60000));
        // Two steps let the widget apply the state and then print the remaining time.
        EngineLoop.Step();
        EngineLoop.Step();

        Assert.Equal(vip && paidMinutes > 0, Player.Instance().IsVIP);
        // IsVIP needs a paid end, while IsTotalVIP needs either end. With both in the past, the
        // button shows and the countdown hides.
        Assert.Equal(anyVip, Player.Instance().IsTotalVIP);
        Assert.Equal(anyVip, membership.sprMebershipRemain.gameObject.activeSelf);
        Assert.Equal(!anyVip, membership.sprMembershipBtn.activeSelf);
        if (shown != null)
        {
            Assert.Equal(shown, membership.labRemainTime.text);
        }
    }

    // ---- GlobalData rules ----

    [Theory]
    [InlineData(44f, 3, 1)]
    [InlineData(45f, 3, 2)]
    [InlineData(79f, 3, 2)]
    [InlineData(80f, 3, 3)]
    [InlineData(114f, 3, 3)]
    [InlineData(115f, 3, 4)]
    [InlineData(150f, 3, 5)]
    [InlineData(10f, 1, 0)]
    [InlineData(200f, 6, 6)]
    public void GradeMovesWithTheSizeAgainstTheBaseSizeWithinEToSS(float size, int baseGrade, int grade)
    {
        GlobalData data = Make<GlobalData>();

        // With base size 100 and base grade 3, sizes 80 to 114 keep grade 3, 45 to 79 give 2, 115
        // give 4, 150 give 5 and below 45 give 1. In the rows, base 1 at size 10 goes down to 0
        // and base 6 at size 200 stays 6.
        Assert.Equal(grade, data.GetGrade(size, 100f, baseGrade));
    }
}
