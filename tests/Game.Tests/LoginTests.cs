using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LoginTests : BootSceneTest
{
    const string NoNickname = "{\"userindex\":0,\"nickName\":\"0\",\"userLv\":0,\"bucks\":0,\"SC\":0,\"lastCon\":\"\"}";
    const string Account = "{\"userindex\":77,\"nickName\":\"Angler7\",\"userLv\":5,\"bucks\":30,\"SC\":1200,\"lastCon\":\"\"}";
    const string BadWords = "{\"version\":1,\"WordList\":[{\"word\":\"Shark\"},{\"word\":\"eel\"}]}";

    static string Profile(int syncData)
    {
        long now = GotchaUI.UtcNowMilliseconds;
        return "{\"userindex\":77,\"nickName\":\"Angler7\",\"userLv\":5,\"userExp\":10,\"nextExp\":100,\"totalExp\":500,\"SC\":1200," +
            "\"energy\":25,\"energyTime\":" + now + ",\"gauge\":75,\"coin\":30,\"fishTank\":2,\"tempUpgrade\":0,\"fPoint\":9,\"gaPoint\":3," +
            "\"token\":4,\"fishid\":\"\",\"fishwe\":\"\",\"syncData\":" + syncData + ",\"vipUse\":1,\"vipEndTime\":" + (now + 86400000L) +
            ",\"vipFreeEndTime\":0,\"remainDay\":1,\"vipMax\":30,\"item408\":2,\"item409\":0,\"item410\":0,\"item411\":0,\"item412\":0," +
            "\"item413\":0,\"item414\":0,\"item415\":0,\"item416\":0,\"item417\":0,\"item418\":0,\"best_user_list\":[]}";
    }

    /// <summary>
    /// The title scene once the bundles are in: the UI root with the managers the login reaches
    /// (rival league, daily bonus and album, notices, help, sound, shop), GameMain and the login
    /// screen, the server chain done (step 1) and the game service answered.
    /// </summary>
    FaceBookID_Login_NGUI LoginScene()
    {
        Make<GameMain>();
        Make<SoundManager>();
        Make<RivalManager>().IsInitRival = true;
        Make<DailyBonusEvent>();
        Make<DailyAlbum>().isCheckDailyAlbum = true;
        HelpMgr help = Make<HelpMgr>();
        help.isCompleteHelp = new bool[30];
        Make<NoticeMgr>().NoticePopupPanel = Hidden("NoticePopupPanel").AddComponent<UIPanel>();
        Make<ShopInvenMgr>();
        Asset("Assets/AB_Prefab/prefabs/ShopItem/Shop_Inven_new.prefab").AddComponent<ShopInven>();
        Ui();
        FaceBookID_Login_NGUI login = LoginScreen();
        GlobalData.Instance().ServerStateStep = 0;
        MonoSingleton<SocialMgr>.Instance.bFinishConnectGPGS = true;
        return login;
    }

    static void Click(FaceBookID_Login_NGUI login, string button)
    {
        login.OnClickBtn_Login(new GameObject(button));
    }

    [Fact]
    public void GuestButtonAsksForANicknameThenLoadsThePlayerAndSavesTheLogin()
    {
        GameServer server = Server();
        server.Replies[4021] = Reply(1, NoNickname);
        server.Replies[2001] = Reply(1, BadWords);
        server.Replies[4022] = Reply(1, Profile(6));
        FaceBookID_Login_NGUI login = LoginScene();
        GlobalData.Instance().login_SocialType = -2;

        Click(login, "Guest_Btn");

        Assert.True(RunUntil(() => login.nickInputPopup.activeSelf));
        Assert.Contains("\"facebookid\":\"-1\"", server.RequestsFor(4021).Single());
        Assert.True(login.Login_Popup.activeSelf);
        Assert.False(login.Login_Btn_grp.activeSelf);

        login.nickInput.value = "Angler7";
        Click(login, "NickRegistBtn");

        Assert.True(RunUntil(() => GlobalData.Instance().UserIndexID == 77));
        string sent = server.RequestsFor(4022).Single();
        Assert.Contains("\"nickName\":\"Angler7\"", sent);
        Assert.Contains("\"socialType\":-1", sent);
        Player player = Player.Instance();
        Assert.Equal(4, player.Rank);
        // The rank the first rank-up of the session compares with.
        Assert.Equal(4, RF2UI_Control.instance().popup_control.popup_GotchaUp.beforeRank);
        Assert.Equal(1200, (int)player.Coins);
        Assert.Equal(30, (int)player.Bucks);
        Assert.Equal(25, (int)player.Energy);
        Assert.Equal(0.75f, (float)player.SetTheHookBarValue, 3);
        Assert.Equal(9, (int)player.FriendPoint);
        Assert.True(player.IsVIP);
        Assert.Equal(100, player.VipEnergy);
        Assert.Equal("Angler7", GameMain.Instance().NICKNAME);
        Assert.False(login.nickInputPopup.activeSelf || login.Login_Popup.activeSelf);
        Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("LOGIN_TYPE", -2));
        Assert.Equal("-1", EncryptedPlayerPrefs.GetString("LOGIN_ACCOUNT", ""));
        Assert.True(RunUntil(() => server.RequestsFor(5017).Count == 1));
    }

    [Fact]
    public void AGuestLoginTheServerRefusesBringsTheLoginButtonsBack()
    {
        GameServer server = Server();
        server.Replies[4021] = Reply(0);
        FaceBookID_Login_NGUI login = LoginScene();

        Click(login, "Guest_Btn");

        Assert.True(RunUntil(() => login.Login_Btn_grp.activeSelf));
        Assert.Single(server.RequestsFor(4021));
        Assert.Empty(server.RequestsFor(4022));
    }

    [Fact]
    public void SavedGuestLoginSkipsTheButtonsAndOpensMapSelectOnceMapsHelpAndNoticesArrive()
    {
        GameServer server = Server();
        server.Replies[4023] = Reply(1, "{\"socialType\":-1,\"socialID\":\"-1\",\"userid\":\"-1\"}");
        server.Replies[4021] = Reply(1, Account);
        server.Replies[4022] = Reply(1, Profile(6));
        server.Replies[5017] = Reply(1, "{\"map_list\":[{\"mapIndex\":0,\"opened\":0},{\"mapIndex\":2,\"opened\":1},{\"mapIndex\":103,\"opened\":0}]}");
        server.Replies[4013] = Reply(1, "{\"helpList\":[0,0,0,0,0,0,0,0,1,0]}");
        server.Replies[2040] = Reply(1, "{\"notice\":[]}");
        FaceBookID_Login_NGUI login = LoginScene();
        RF2UI_Control ui = RF2UI_Control.instance();
        ui.aRequireRank[0] = 4;
        ui.aRequireRankEx[3] = 9;
        GlobalData.Instance().login_SocialType = -1;
        GlobalData.Instance().SaveLoginInfo();

        GlobalData.Instance().ServerStateStep = 1;

        Assert.True(RunUntil(() => GameMain.Instance().CurrentScene == GameMain.SceneNum.MapSelect, 10f));
        Assert.Contains("\"socialType\":-1", server.RequestsFor(4023).Single());
        Assert.Contains("\"facebookid\":\"-1\"", server.RequestsFor(4021).Single());
        Assert.Empty(server.RequestsFor(2001));
        Assert.False(login.Login_Btn_grp.activeSelf);
        Player player = Player.Instance();
        Assert.Equal(new[] { 1, 0, 1 }, player.MapOpenState_Normal.Take(3));
        Assert.Equal(0, player.MapOpenState_Ex[3]);
        Assert.Equal(new[] { true, true, false }, HelpMgr.Instance().isCompleteHelp.Skip(7).Take(3));
        Assert.NotNull(ui.facebook_json.result_Json_2040);
        Assert.False(ui.blockPanel.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithoutAUsableSavedLoginTheLoginButtonsShow(bool savedButUnknownToServer)
    {
        GameServer server = Server();
        server.Replies[4023] = Reply(0);
        FaceBookID_Login_NGUI login = LoginScene();
        if (savedButUnknownToServer)
        {
            GlobalData.Instance().login_SocialType = -1;
            GlobalData.Instance().SaveLoginInfo();
        }
        RF2UI_Control.instance().blockPanel.SetActive(true);

        GlobalData.Instance().ServerStateStep = 1;

        Assert.True(RunUntil(() => GlobalData.Instance().ServerStateStep == 13));
        Assert.True(login.Login_Btn_grp.activeSelf);
        Assert.False(RF2UI_Control.instance().blockPanel.activeSelf);
        Assert.Equal(-2, GlobalData.Instance().login_SocialType);
        Assert.Equal(savedButUnknownToServer ? 1 : 0, server.RequestsFor(4023).Count);
        Assert.Empty(server.RequestsFor(4021));
    }

    [Theory]
    [InlineData("", "enter a name")]
    [InlineData("a", "2 to 10 letters")]
    [InlineData("abcdefghijk", "2 to 10 letters")]
    [InlineData("ab_c", "letters and digits only")]
    [InlineData("BigShark9", "not allowed")]
    [InlineData("Eelis", "not allowed")]
    [InlineData("가나", null)]
    [InlineData("Angler7", null)]
    public void NicknameMustBe2To10LettersOrDigitsWithoutABadWord(string nickname, string error)
    {
        FaceBookID_Login_NGUI login = LoginScene();
        login.OnBadWordList(Reply(1, BadWords));
        Assert.True(login.nickInputPopup.activeSelf);
        login.nickInput.value = nickname;

        Assert.Equal(error != null, login.IsBadWord(nickname));

        Assert.Equal(error != null, login.nickErrorMsg.gameObject.activeSelf);
        if (error != null)
        {
            Assert.Equal(error, login.nickErrorMsg.text);
            Assert.True(RunUntil(() => !login.nickErrorMsg.gameObject.activeSelf, 2f));
        }
    }

    [Fact]
    public void TakenNicknameKeepsTheNicknamePopupOpenWithItsError()
    {
        GameServer server = Server();
        server.Replies[4021] = Reply(1, NoNickname);
        server.Replies[2001] = Reply(1, BadWords);
        server.Replies[4022] = Reply(2);
        FaceBookID_Login_NGUI login = LoginScene();
        GlobalData.Instance().UserIndexID = -1;
        Click(login, "Guest_Btn");
        Assert.True(RunUntil(() => login.nickInputPopup.activeSelf));
        login.nickInput.value = "Angler7";

        Click(login, "NickRegistBtn");

        Assert.True(RunUntil(() => login.nickErrorMsg.gameObject.activeSelf));
        Assert.Equal("taken", login.nickErrorMsg.text);
        Assert.True(login.nickInputPopup.activeSelf);
        Assert.False(RF2UI_Control.instance().blockPanel.activeSelf);
        Assert.Equal(-1, GlobalData.Instance().UserIndexID);
        Assert.Empty(server.RequestsFor(5017));
    }

    /// <summary>The account popup of the lobby, opened by a guest.</summary>
    static AccountMgr AccountPopup(out GameObject go)
    {
        GlobalData.Instance().login_SocialType = -1;
        GlobalData.Instance().SaveLoginInfo();
        AccountMgr account = Inactive<AccountMgr>(out go);
        account.labInfoUp = Label();
        account.labInfoDown = Label();
        account.labClose = Label();
        account.goWaitBlock = new GameObject("goWaitBlock");
        account.GoogleLoginBtn = new GameObject("GoogleLoginBtn");
        account.GameCenterLoginBtn = new GameObject("GameCenterLoginBtn");
        account.OpnePopup();
        return account;
    }

    [Fact]
    public void ANewLinkIsSavedAndClosesTheAccountPopupOnceItsMessageIsConfirmed()
    {
        GameServer server = Server();
        server.Replies[4024] = Reply(1);
        RF2UI_Control ui = Ui();
        ui.firend_Manager.goBtnConnectAccount = new GameObject("goBtnConnectAccount");
        AccountMgr account = AccountPopup(out GameObject go);
        ui.popup_control.popup_AccountMgr = account;

        // The step a finished Google sign-in takes (no service signs in on this machine).
        typeof(AccountMgr).GetMethod("SendChangeToGoogle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(account, null);
        Assert.True(RunUntil(() => PopupShows(ui, "linked")));
        ui.popup_control.OnClickGeneralPopup(new GameObject("2_positive_btn"));

        Assert.Contains("\"socialType\":2", server.RequestsFor(4024).Single());
        Assert.False(go.activeSelf);
        Assert.Equal(2, EncryptedPlayerPrefs.GetInt("LOGIN_TYPE", -2));
        Assert.False(ui.firend_Manager.goBtnConnectAccount.activeSelf);
    }

    [Theory]
    [InlineData("GooglePlus_Btn")]
    [InlineData("FaceBook_Btn")]
    public void LinkingTheAccountWithoutASignedInServiceDropsTheWaitAndKeepsTheGuestLogin(string button)
    {
        GameServer server = Server();
        Ui();
        AccountMgr account = AccountPopup(out GameObject go);
        Assert.True(go.activeSelf);
        Assert.Equal("text23", account.labInfoUp.text);

        account.OnClickBtn(new GameObject(button));
        EngineLoop.Run(0.5f);

        Assert.False(account.goWaitBlock.activeSelf);
        Assert.True(go.activeSelf);
        Assert.Empty(server.RequestsFor(4024));
        Assert.Equal(-1, GlobalData.Instance().login_SocialType);
        Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("LOGIN_TYPE", -2));
        Assert.False(GlobalData.Instance().bLaunchFacebook);
    }
}
