/*
 * Tests for the gacha screen. Each test builds the lobby and screen with Gacha(), which also
 * queues the canned 5016 sync reply, then opens the screen with Open(). Before tapping a button,
 * the test queues the draw reply with DrawReply or Reply. OnGotcha is driven with a GameObject
 * whose name picks the action. The tests then check the packets sent, the balances the Player
 * takes from the reply, the labels, the timers and the red dots. The shared gotcha field holds the
 * open GotchaUI between these steps.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The gacha screen: its sync (5016), the paid, free and bonus draws (5022, 5019) with the client's
/// own checks, the prize reveal, the free-draw timers and the gotcha red dot.
/// </summary>
public class GachaTests : StoreAreaTest
{
    /// <summary>
    /// Set by Open() in every test, and read by Collect() and the asserts.
    /// </summary>
    GotchaUI gotcha;

    /// <summary>
    /// The lobby with the gacha screen prefab (four panels, its result screen), the friend panel,
    /// the notices and the price table of the login (4008); the 5016 reply lists panels 3 and 1.
    /// </summary>
    void Gacha()
    {
        Lobby();
        FriendPanel();
        Make<NoticeMgr>().bEndNotice = true;
        ui.facebook_json.result_Json_4008 = new Result_4008();
        // This stored price of 50 is what the present-point price label shows when the screen
        // opens.
        ui.facebook_json.result_Json_4008.storeData.Add(new Result_4008.Result_4008_Data(1004004, 0, 50, 0));

        GameObject screen = Prefab("Assets/", "GotchaUI");
        GotchaUI template = screen.AddComponent<GotchaUI>();
        GameObject result = new GameObject("result");
        result.transform.parent = screen.transform;
        result.AddComponent<BoxCollider>();
        template.result = result.AddComponent<GotchaResultUI>();
        GameObject fx = new GameObject("fx");
        fx.transform.parent = screen.transform;
        template.result.rodUpgradeFX = new GameObject("rodUpgradeFX");
        template.result.rodUpgradeFX.transform.parent = fx.transform;
        template.result.starEffect = new GameObject("starEffect").AddComponent<EffectPlayer>();
        template.result.resultEffect = new GameObject("resultEffect").AddComponent<EffectPlayer>();
        template.result.starEffect.transform.parent = result.transform;
        template.result.resultEffect.transform.parent = result.transform;
        Wire(template.result, result);
        // The test layout expects four panels. The 5016 reply keeps only those it lists.
        template.trGotchaPanel = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            template.trGotchaPanel[i] = new GameObject("panel" + i).transform;
            template.trGotchaPanel[i].parent = screen.transform;
        }
        Wire(template, screen);
        // OnGotcha picks its action from the tapped object's name, so the free button needs its
        // own name to be told apart from the paid NormalGotchaBtn.
        template.normalGotchaFreeBtn.name = "NormalGotchaBtn_Free";
        ui.pref_GotchaUI = screen;

        // The first opening test checks these values on the labels. eCoin 500 and newEBucks 80 are
        // shown as they are, token 7 becomes the point label, and eBucks 30 shows as 150 on the
        // five-draw button. The screenList [3,1] puts panel index 2 on top and index 0 below it.
        Reply(5016, 1, "{\"token\":7,\"eCoin\":500,\"eBucks\":30,\"newEBucks\":80,\"a_type1\":3,\"a_type2\":6,\"n_type1\":0,\"n_type2\":4,"
            + "\"na_type1\":1,\"na_type2\":5,\"screenList\":[3,1]}");
    }

    GotchaUI Open()
    {
        // Opening sends 5016 at once, and the reply queued in Gacha() answers it. This is why
        // Gacha() must run first.
        GotchaUI.OpenGotchaUI(false);
        Assert.True(Answered(5016));
        gotcha = GotchaUI.Instance;
        return gotcha;
    }

    static string Prize(int id, int value)
    {
        // The asserts read the shown item name from the id, not from gacha_get_name.
        return "{\"gacha_get_id\":" + id + ",\"gacha_get_value\":" + value + ",\"gacha_get_name\":\"n(" + id + ")\",\"gacha_get_index\":0}";
    }

    void DrawReply(int code, long normalTime, long specialTime, params string[] prizes)
    {
        // t1000_time feeds the normal free-draw timer and t1001_time the special one. SC, bucks,
        // pPoint, gaPoint and token overwrite the player's coins, bucks, friend points, gauge
        // points and gacha points.
        Reply(code, 1, "{\"items\":[" + string.Join(",", prizes) + "],\"SC\":500,\"bucks\":40,\"pPoint\":12,\"t1000_time\":" + normalTime
            + ",\"t1001_time\":" + specialTime + ",\"gaPoint\":60,\"token\":8}");
    }

    /// <summary>
    /// One tap on the result once its box has opened (the animation's event).
    /// </summary>
    void Collect()
    {
        // Each collect moves on to the next prize. After the last prize the result screen closes.
        gotcha.result.EnableCollider();
        gotcha.result.SendMessage("OnClick");
    }

    [Fact]
    public void OpeningTheGachaAsksItsPricesAndShowsOnlyTheListedPanelsInOrder()
    {
        Gacha();
        ReddotManager.Instance.normalGotchaTime = 0;
        // 3,630,000 ms ahead is 1 h 0 m 30 s. The label drops the seconds, so it reads "1h0m".
        ReddotManager.Instance.specialGotchaTime = Now + 3600000L + 30000;

        Open();

        Assert.True(gotcha.window.activeSelf);
        Assert.Equal("500", gotcha.normalPriceLabel.text);
        Assert.Equal("150", gotcha.special5PriceLabel.text);
        Assert.Equal("50", gotcha.presentPointPriceLabel.text);
        Assert.Equal("80", gotcha.randomBoxPriceLabel.text);
        Assert.Equal("7", gotcha.gotchaPointLabel.text);
        // The panels follow screenList order. The first listed panel sits at y 0 and the next one
        // 330 lower. Unlisted panels are destroyed, so they compare equal to null.
        Assert.Equal(0f, gotcha.trGotchaPanel[2].localPosition.y);
        Assert.Equal(-330f, gotcha.trGotchaPanel[0].localPosition.y);
        Assert.True(gotcha.trGotchaPanel[1] == null);
        Assert.True(gotcha.trGotchaPanel[3] == null);
        Assert.True(gotcha.normalGotchaFreeBtn.activeSelf);
        Assert.False(gotcha.normalTimerRoot.activeSelf);
        Assert.False(gotcha.specialGotchaFreeBtn.activeSelf);
        Assert.True(gotcha.specialTimerRoot.activeSelf);
        Assert.Equal("1h0m", gotcha.specialTimer.text);
    }

    [Fact]
    public void ANormalDrawSends5022TakesTheServerBalancesAndRevealsEachPrizeInTurn()
    {
        Gacha();
        // The normal free draw is still waiting, so the button name is the paid one and the draw
        // is sent with free 0.
        ReddotManager.Instance.normalGotchaTime = Now + 60000;
        Player.Instance().Coins = 1000;
        Open();
        DrawReply(5022, Now + 3600000L + 30000, 0, Prize(900, 300), Prize(902, 5));

        gotcha.OnGotcha(new GameObject("NormalGotchaBtn"));

        Assert.True(Answered(5022));
        Assert.Contains("\"shopindex\":1004100", Sent(5022)[0]);
        Assert.Contains("\"free\":0", Sent(5022)[0]);
        Player player = Player.Instance();
        // Coins go from 1000 to the server's SC of 500. The client does not subtract a price
        // itself.
        Assert.Equal(500, (int)player.Coins);
        Assert.Equal(40, (int)player.Bucks);
        Assert.Equal(60, (int)player.GaPoint);
        Assert.Equal(8, (int)player.GotchaPoint);
        Assert.Equal(12, (int)player.FriendPoint);
        Assert.True(gotcha.normalTimerRoot.activeSelf);
        Assert.False(gotcha.normalGotchaFreeBtn.activeSelf);
        Assert.Equal("1h0m", gotcha.normalTimer.text);
        Assert.True(gotcha.result.gameObject.activeSelf);
        // With two prizes, the first is shown, then Collect() brings up the second, and the next
        // Collect() closes the screen and clears waitPacket.
        Assert.Equal("dicPlayerInfo14", gotcha.result.itemName.text);
        Assert.Equal("300", gotcha.result.itemCountLabel.text);

        Collect();
        Assert.True(gotcha.result.gameObject.activeSelf);
        Assert.Equal("dicPlayerInfo15", gotcha.result.itemName.text);
        Collect();
        Assert.False(gotcha.result.gameObject.activeSelf);
        Assert.False(gotcha.waitPacket);
    }

    [Fact]
    public void TheFirstTapWhileThePrizeBoxOpensOnlySkipsTheAnimation()
    {
        Gacha();
        Open();
        // The added 90-frame clip keeps the box animation playing after the draw, so the first tap
        // lands mid-animation.
        gotcha.result.boxAnimation.AddClip(new AnimationClip(), "Heavy_S", 0, 90);
        DrawReply(5022, Now + 3600000L, 0, Prize(902, 5));
        gotcha.OnGotcha(new GameObject("NormalGotchaBtn"));
        Assert.True(Answered(5022));
        Assert.True(gotcha.result.boxAnimation.isPlaying);
        // Energy is set just before the tap. It stays 10 afterwards, which shows that the skipping
        // tap gives out nothing.
        Player.Instance().Energy = 10;

        gotcha.result.SendMessage("OnClick");

        Assert.False(gotcha.result.boxAnimation.isPlaying);
        Assert.True(gotcha.result.gameObject.activeSelf);
        Assert.Equal(10, (int)Player.Instance().Energy);
        Collect();
        Assert.False(gotcha.result.gameObject.activeSelf);
    }

    [Fact]
    public void ARodPrizeJoinsTheInventoryAndItsUpgradeBarFillsAfterAShortPause()
    {
        Gacha();
        Catalogue();
        Open();
        // The name carries a "(S)" suffix and index 88. The inventory keeps 88 as the rod's
        // longIndex, and the label drops the suffix.
        DrawReply(5022, Now + 3600000L, 0, "{\"gacha_get_id\":100,\"gacha_get_value\":1,\"gacha_get_name\":\"Red rod(S)\",\"gacha_get_index\":88}");
        gotcha.OnGotcha(new GameObject("NormalGotchaBtn"));
        Assert.True(Answered(5022));

        Assert.True(Player.Instance().Inventory.IsExistRod(100));
        Assert.Equal(88L, (long)Player.Instance().Inventory.GetRodDataFromID(100).longIndex);
        Assert.Equal("Red rod", gotcha.result.equipName.text);
        Assert.Equal("1 / 2", gotcha.result.labCount.text);
        Assert.Equal(1, gotcha.result.rodSpot.childCount);

        // The bar starts at 0 with the collider off, so taps are ignored while it waits. After
        // half a second it shows the count of 1 of 2 as 0.5, and the collider turns back on.
        gotcha.result.EnableCollider();
        EngineLoop.Step();
        EngineLoop.Step();
        Assert.Equal(0f, gotcha.result.itemCountProgressBar.value);
        Assert.False(gotcha.result.GetComponent<Collider>().enabled);
        EngineLoop.Run(0.5f);
        Assert.Equal(0.5f, gotcha.result.itemCountProgressBar.value, 3);
        Assert.True(gotcha.result.GetComponent<Collider>().enabled);
        Assert.True(gotcha.result.goNewCong.activeSelf);
    }

    [Theory]
    [InlineData("NormalGotchaBtn", "msg 27")]
    [InlineData("SpecialGotchaBtn", "msg 4")]
    [InlineData("SpecialGotchaBtn5", "msg 4")]
    [InlineData("RandomBoxGotchaBtn", "msg 4")]
    [InlineData("GotchaPointGotchaBtn", "msg 10133")]
    [InlineData("PPGotchaBtn", "msg 61")]
    [InlineData("BonusGotchaBtn", "msg 10123")]
    public void ADrawThePlayerCannotPayForIsRefusedBeforeItIsSent(string button, string popup)
    {
        Gacha();
        // Both free timers are still running, so every button here is a paid draw, checked against
        // 100 coins, 10 bucks and 99 gauge points.
        ReddotManager.Instance.normalGotchaTime = Now + 60000;
        ReddotManager.Instance.specialGotchaTime = Now + 60000;
        Open();
        Player player = Player.Instance();
        player.Coins = 100;
        player.Bucks = 10;
        player.GaPoint = 99;

        gotcha.OnGotcha(new GameObject(button));
        // Running a second of engine time lets any delayed popup appear before Popup is read.
        EngineLoop.Run(1f);

        Assert.Equal(popup, Popup);
        Assert.Empty(Sent(5022));
        // A refusal sends neither packet and leaves waitPacket false, so the next tap still works.
        Assert.Empty(Sent(5019));
        Assert.False(gotcha.waitPacket);
    }

    [Fact]
    public void AFreeDrawWithNoAdReadyIsSentAsFreeAndFreesItsButtonAgain()
    {
        Gacha();
        ReddotManager.Instance.normalGotchaTime = 0;
        Open();
        DrawReply(5022, Now + 3600000L, 0, Prize(900, 100));
        // With no ad ready, the free draw goes straight to the server instead of waiting on an ad.
        Assert.False(Analytics.AdManager.Instance.GetIsReady(true));

        gotcha.OnGotcha(gotcha.normalGotchaFreeBtn);

        Assert.True(Answered(5022));
        Assert.Contains("\"shopindex\":1004100", Sent(5022)[0]);
        Assert.Contains("\"free\":1", Sent(5022)[0]);
        // The free button's collider is enabled again after the reply.
        Assert.True(gotcha.normalGotchaFreeBtn.GetComponent<Collider>().enabled);
        Assert.True(gotcha.result.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("NormalGotchaBtn10", "msg 27")]
    [InlineData("SpecialGotchaBtn5", "msg 5")]
    [InlineData("PPGotchaBtn", "msg 61")]
    [InlineData("GotchaPointGotchaBtn", "msg 10133")]
    public void ADrawTheServerFindsUnpaidShowsTheShortfallAndChangesNothing(string button, string popup)
    {
        Gacha();
        Open();
        // A result code of 2 stands for the server refusing payment. Each button maps to its own
        // shortfall popup, and the special five-draw shows "msg 5" here rather than the
        // client-side "msg 4".
        Reply(5022, 2);
        Player player = Player.Instance();
        player.Coins = 5000;
        player.Bucks = 500;
        player.FriendPoint = 500;
        player.GotchaPoint = 500;

        gotcha.OnGotcha(new GameObject(button));

        Assert.True(Answered(5022));
        Assert.Equal(popup, Popup);
        Assert.Equal(5000, (int)player.Coins);
        Assert.Equal(500, (int)player.Bucks);
        Assert.False(gotcha.result.gameObject.activeSelf);
    }

    [Fact]
    public void TheBackKeyClosesTheGachaAfterARefusedDraw()
    {
        Gacha();
        Open();
        // The reply with code 0 leaves no result screen open, so the back key goes to the gacha
        // itself.
        Reply(5022, 0);
        Player.Instance().Coins = 5000;

        gotcha.OnGotcha(new GameObject("NormalGotchaBtn10"));

        Assert.True(Answered(5022));
        Assert.True(gotcha.CheckBackKey());
        EngineLoop.Step();
        // The object is destroyed one step after CheckBackKey, so the Unity null check passes.
        Assert.True(gotcha == null);
    }

    [Fact]
    public void TheBonusDrawSpendsAFullGaugeThrough5019AndRevealsItsPrize()
    {
        Gacha();
        Open();
        // 150 points are enough for the bonus draw, which goes through 5019 only.
        Player.Instance().GaPoint = 150;
        DrawReply(5019, Now + 3600000L, Now + 3600000L, Prize(901, 20));

        gotcha.OnGotcha(new GameObject("BonusGotchaBtn"));

        Assert.True(Answered(5019));
        Assert.Empty(Sent(5022));
        // The gauge takes the reply's gaPoint of 60. That reads as 0 full boxes, a value of 0.6
        // and "60%", so a full gauge is 100 points.
        Assert.Equal(60, (int)Player.Instance().GaPoint);
        Assert.Equal("0", gotcha.labBonusCount.text);
        Assert.Equal(0.6f, gotcha.BonusGauge.value, 3);
        Assert.Equal("60%", gotcha.labBonusPercent.text);
        Assert.Equal("dicPlayerInfo13", gotcha.result.itemName.text);
    }

    [Theory]
    [InlineData(60000, 60000, 50, false)]
    [InlineData(-1000, 60000, 50, true)]
    [InlineData(60000, -1000, 50, true)]
    [InlineData(60000, 60000, 100, true)]
    public void ClosingTheGachaShowsTheRedDotWhileAFreeDrawOrABonusBoxWaits(long normalIn, long specialIn, int gaPoint, bool dot)
    {
        Gacha();
        GameObject[] dots = Objects(2, "gotchaRedDot");
        ReddotManager.Instance.gotchaRedDots = dots;
        Open();
        ReddotManager.Instance.normalGotchaTime = Now + normalIn;
        ReddotManager.Instance.specialGotchaTime = Now + specialIn;
        Player.Instance().GaPoint = gaPoint;
        // Hidden here so the assert can show that closing the screen turns it back on.
        ui.Root_grp[(int)RF2UI_Control.eRoot_grp.PlayerInfoRoot].SetActive(false);

        gotcha.OnGotcha(new GameObject("GotchaBackBtn"));
        EngineLoop.Step();

        Assert.True(GotchaUI.Instance == null);
        Assert.Equal(dot, dots[0].activeSelf);
        Assert.Equal(dot, dots[1].activeSelf);
        Assert.True(ui.Root_grp[(int)RF2UI_Control.eRoot_grp.PlayerInfoRoot].activeSelf);
    }
}
