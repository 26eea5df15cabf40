/*
 * Drives the lobby's popup control through its buttons and checks what each popup shows, which
 * answer reaches code polling the popup manager, and which store, effect, follow-up popup or
 * server request follows. Buttons are pressed by handing the general popup handler a new
 * GameObject named like the button. The engine loop is stepped or run for a span of time wherever
 * the outcome lands in later frames. Private state of the control and the store is read or set by
 * reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PopupTests : UiAreaTest
{
    /// <summary>
    /// The object passed in is new and empty apart from its name, such as 2_positive_btn or
    /// 2_negative_btn.
    /// </summary>
    static void Press(RF2UI_Control ui, string button)
    {
        ui.popup_control.OnClickGeneralPopup(new GameObject(button));
    }

    [Fact]
    public void AnOkMessageShowsItsTextAndItsAnswerReachesTheWaitingStepOnce()
    {
        RF2UI_Control ui = Lobby();
        PopupManager popups = PopupManager.Instance();
        Class_Popup_General_Panel general = ui.popup_control.Popup_General_Panel;

        // Message 12 opens the short window with only an OK button; the text it must show is entry
        // 13 of the Popup table, one above the message number.
        popups.ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 12);

        Assert.True(PopupShows(ui, Text("Popup", 13)));
        // Of the first three buttons only the third, the OK button, is expected visible.
        Assert.Equal(new[] { false, false, true }, general.btn_grp.Take(3).Select(b => b.activeSelf));
        EngineLoop.Step();
        // Before any press the answer is PR_NONE, so a step that polls keeps waiting.
        Assert.Equal((int)PopupWindowUI.PopupResult.PR_NONE, popups.CheckResult());
        Press(ui, "2_positive_btn");
        EngineLoop.Step();
        Assert.False(general.Root.activeSelf);
        Assert.Equal((int)PopupWindowUI.ButtonType.PB_OK, popups.CheckResult());
        // A second CheckResult gives -1: the answer is handed out once and then cleared.
        Assert.Equal(-1, popups.CheckResult());
    }

    /// <summary>
    /// Each row is a message number, the pressed button and the store tab expected to open.
    /// Messages 4, 71 and 27 answered with Yes open tabs 10, 14 and 11; -1 marks the No row, where
    /// no store opens and no 6015 request goes out.
    /// </summary>
    [Theory]
    [InlineData(4, "2_positive_btn", 10)]
    [InlineData(71, "2_positive_btn", 14)]
    [InlineData(27, "2_positive_btn", 11)]
    [InlineData(4, "2_negative_btn", -1)]
    public void YesToATooFewCurrencyQuestionOpensItsStore(int message, string button, int storeTab)
    {
        GameServer server = Server();
        RF2UI_Control ui = Lobby();
        RechargePurchase recharge = RechargePurchase.Instance;

        ui.popup_control.ShowGeneralPopup(message, RF2UI_Popup_Control.PopupType.PB_YESNO);
        // A yes/no popup shows the first two buttons and hides the OK one.
        Assert.Equal(new[] { true, true, false }, ui.popup_control.Popup_General_Panel.btn_grp.Take(3).Select(b => b.activeSelf));
        Press(ui, button);
        // Half a second of engine time lets the store open and send its request before the checks.
        EngineLoop.Run(0.5f);

        Assert.Equal(storeTab >= 0, recharge.IsActive);
        Assert.Equal(storeTab >= 0 ? 1 : 0, server.RequestsFor(6015).Count());
        if (storeTab >= 0)
        {
            // The open tab is private, so it is read by reflection from m_iOpenTabID.
            Assert.Equal(storeTab, typeof(RechargePurchase).GetField("m_iOpenTabID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(recharge));
        }
    }

    [Fact]
    public void TheOkOfAPurchaseFliesTheCoinsToTheCounterAndTheEffectEnds()
    {
        RF2UI_Control ui = Lobby();
        ui.Root_grp[0].SetActive(true);
        VFX_GetReward effect = Scene<VFX_GetReward>("VFX_GetReward_Coin");
        // Three coins, each with a renderer, are the targets that must fly to _EndPos at (5, 7,
        // 0).
        effect._Target = Objects(3, "coin");
        foreach (GameObject coin in effect._Target)
        {
            coin.AddComponent<MeshRenderer>();
        }
        effect._EndPos.position = new Vector3(5f, 7f, 0f);
        effect._SFXclip = new[] { Clip("SFX_Coin", 1f) };
        // The effect starts hidden, so finding it active after the press shows that OK switched it
        // on.
        effect.gameObject.SetActive(false);
        ui.popup_control.BuyGetEffect = new[] { effect };

        // Kind 0 picks the first entry of BuyGetEffect, the only one set here.
        ui.popup_control.SetBuyGetEffectKind(0);
        ui.popup_control.SetBuyKind(0);
        ui.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
        Press(ui, "2_positive_btn");

        Assert.True(effect.gameObject.activeSelf);
        // After 0.6 s every coin must sit exactly at the end position and be hidden; the effect
        // object itself must switch off within a further 2 s.
        EngineLoop.Run(0.6f);
        Assert.All(effect._Target, coin => Assert.Equal(new Vector3(5f, 7f, 0f), coin.transform.position));
        Assert.All(effect._Target, coin => Assert.False(coin.activeSelf));
        Assert.True(RunUntil(() => !effect.gameObject.activeSelf, 2f));
    }

    [Fact]
    public void TheRewardPopupShowsTheIconOfItsKindWithTheRewardSound()
    {
        RF2UI_Control ui = Lobby();
        RF2UI_Popup_Control popups = ui.popup_control;
        // A reward clip is put into the sound table so that IsPlaySnd has a sound it can report as
        // playing.
        SoundManager.Instance().soundClips[(int)SoundManager.eSoundIndex.Reward] = Clip("Reward");

        popups.SetRewardPopup_Value("1,000");
        popups.ShowRewardWindow(1);

        Assert.True(popups.IsPopupShow);
        // Kind 1 lights only the second of the first three icons.
        Assert.Equal(new[] { false, true, false }, popups.RewardPopup_Icon.Take(3).Select(i => i.activeSelf));
        Assert.Equal("1,000", popups.RewardPopup_Value.text);
        Assert.True(SoundManager.Instance().IsPlaySnd());
        popups.CloseRewardPopup();
        Assert.False(popups.IsPopupShow);
    }

    [Fact]
    public void RewardPopupLabelsAreFilledAFrameAfterItOpens()
    {
        Lobby();
        Popup_Reward reward = Scene<Popup_Reward>();

        // Right after the scene loads the labels are still empty; one engine step fills them from
        // the Reward and SpecialDaily7 tables.
        Assert.Equal("", reward.UI_FontText[0].text);
        EngineLoop.Step();

        Assert.Equal(Text("Reward", 0), reward.UI_FontText[0].text);
        Assert.Equal(Text("SpecialDaily7", 5), reward.UI_FontText[2].text);
    }

    /// <summary>
    /// Rows give the rank before, the new rank and whether the gotcha grade-up must show: 4 to 5
    /// reaches a new grade, while 24 to 25 and 5 to 6 do not.
    /// </summary>
    [Theory]
    [InlineData(4, 5, true)]
    [InlineData(24, 25, false)]
    [InlineData(5, 6, false)]
    public void ClosingTheRankUpShowsTheGotchaGradeUpOnlyWhenANewGradeIsReached(int before, int rank, bool gradeUp)
    {
        RF2UI_Control ui = Lobby();
        GotchaUpPopup gotchaUp = Scene<GotchaUpPopup>();
        gotchaUp.gameObject.SetActive(false);
        gotchaUp.beforeRank = before;
        ui.popup_control.popup_GotchaUp = gotchaUp;
        // Popup_Back starts on so the test can see whether closing leaves it on, with the grade-up
        // shown, or turns it off.
        ui.popup_control.Popup_Back.SetActive(true);
        RankUp_Panel rankUp = Scene<RankUp_Panel>();
        Player.Instance().rankMan.SetCurRank4001(rank, 0, 0);

        // The first message button is clicked by sending OnClick to its object.
        rankUp.btn_message[0].gameObject.SendMessage("OnClick");

        Assert.False(rankUp.Popup_RankUp_Panel.Root.activeSelf);
        Assert.Equal(gradeUp, gotchaUp.gameObject.activeSelf);
        Assert.Equal(gradeUp, ui.popup_control.Popup_Back.activeSelf);
        // Without a grade-up, beforeRank is moved to the new rank; with one, it still holds the
        // old rank.
        Assert.Equal(gradeUp ? before : rank, gotchaUp.beforeRank);
    }

    [Fact]
    public void ARankThatOpensAMapShowsItAfterTheRankUpAndItsCloseEndsThePopups()
    {
        RF2UI_Control ui = Lobby();
        GotchaUpPopup gotchaUp = Scene<GotchaUpPopup>();
        gotchaUp.gameObject.SetActive(false);
        gotchaUp.beforeRank = 5;
        ui.popup_control.popup_GotchaUp = gotchaUp;
        OpenMapPopup opened = Make<OpenMapPopup>();
        opened.objMapOpenWindow = new GameObject("window");
        opened.sprMapThumnail = Make<UISprite>();
        opened.labMapName = Label();
        opened.gameObject.SetActive(false);
        ui.popup_control.popup_OpenMap = opened;
        // Map index 2 is given a required rank of 6, the rank set below, so closing the rank-up
        // must open that map with its stage_02 thumbnail.
        ui.aRequireRank[2] = 6;
        ui.popup_control.Popup_Back.SetActive(true);
        RankUp_Panel rankUp = Scene<RankUp_Panel>();
        Player.Instance().rankMan.SetCurRank4001(6, 0, 0);

        rankUp.btn_message[0].gameObject.SendMessage("OnClick");

        Assert.True(opened.gameObject.activeSelf);
        Assert.Equal("stage_02", opened.sprMapThumnail.spriteName);
        Assert.True(ui.popup_control.Popup_Back.activeSelf);
        // Closing the map popup must also turn off the back panel, which stayed on while the map
        // popup showed.
        opened.OnClickClose();
        Assert.False(ui.popup_control.Popup_Back.activeSelf);
    }

    [Fact]
    public void TheExitQuestionIsHiddenByAnyButtonButYes()
    {
        Lobby();
        Popup_Message exit = Scene<Popup_Message>("Popup_Exit");

        // Only a negative button is tried; the exit popup must be hidden afterwards.
        exit.onClickExitPopup(new GameObject("2_negative_btn"));

        Assert.False(exit.gameObject.activeSelf);
    }

    /// <summary>
    /// localNum 1 and 2 must pick the Localize_01 and Localize_02 atlases.
    /// </summary>
    [Theory]
    [InlineData(1, "01")]
    [InlineData(2, "02")]
    public void LocalizedArtTakesTheAtlasOfItsNumber(int localNum, string atlas)
    {
        RF2UI_Control ui = Lobby();
        ui.popup_control.Localize_01_UI = Make<UIAtlas>("Localize_01");
        ui.popup_control.Localize_02_UI = Make<UIAtlas>("Localize_02");
        GameObject art = new GameObject("art");
        // The object is built inactive and activated only after localNum is set, so the
        // component's enable-time code sees the number.
        art.SetActive(false);
        art.AddComponent<UISprite>();
        art.AddComponent<csLocal2>().localNum = localNum;

        art.SetActive(true);

        Assert.Equal("Localize_" + atlas, art.GetComponent<UISprite>().atlas.name);
    }

    [Fact]
    public void NoToABucksPurchaseQuestionSendsNoPurchase()
    {
        GameServer server = Server();
        RF2UI_Control ui = Lobby();
        Player.Instance().Bucks = 100;

        // The bucks purchase must first ask a Purchase question; answering No must leave request
        // 6017 unsent.
        RechargePurchase.Instance.PurchaseItemByBucks(3, 11, 30);
        Assert.True(PopupShows(ui, Text("Purchase", "")));
        Press(ui, "2_negative_btn");
        EngineLoop.Run(0.5f);

        Assert.Empty(server.RequestsFor(6017));
    }

    /// <summary>
    /// Rows give the scene, btnKind and whether the collider must come back on: in the lobby kind 0
    /// does, in battle only kind 1 does.
    /// </summary>
    [Theory]
    [InlineData(GameMain.SceneNum.Lobby, 0, true)]
    [InlineData(GameMain.SceneNum.Battle, 0, false)]
    [InlineData(GameMain.SceneNum.Battle, 1, true)]
    public void APopupButtonComesBackAtFullSizeAndPressableWhenThePopupReopens(GameMain.SceneNum scene, int kind, bool pressable)
    {
        Lobby();
        // curScene is private, so it is set by reflection to pick the scene the component reacts
        // to.
        SetField(GameMain.Instance(), "curScene", scene);
        GameObject button = new GameObject("2_positive_btn");
        button.AddComponent<BoxCollider>();
        button.AddComponent<YesNoPopupBtnResetScale>().btnKind = kind;
        button.SetActive(false);
        // The button is left shrunk to 0.8 with its collider off, then reactivated so the reset
        // runs on enable.
        button.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        button.GetComponent<BoxCollider>().enabled = false;

        button.SetActive(true);

        Assert.Equal(Vector3.one, button.transform.localScale);
        Assert.Equal(pressable, button.GetComponent<BoxCollider>().enabled);
    }
}
