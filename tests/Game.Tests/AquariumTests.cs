/*
 * Tests drive the aquarium screen and the fish tank through queued server replies, then check the
 * UI state, the request bodies sent and the player's balances. Each test first builds its scene
 * with Aquarium() or Lobby(), queues each reply with Reply before the action that sends the
 * request, and confirms the round trip with Answered and Sent. Slot builds one aquarium entry,
 * Grown and Growing are shorthands for it, and Info wraps entries into the aquarium info body that
 * Open feeds to 9001. All times are millisecond offsets from Now, so a slot's growth and gift
 * state depends on where each time falls relative to Now.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The aquarium (9001 open and background sync, 9003 instant finish, 9004 gift, 9005 sale, 9006
/// slot, 9007 lock, 9009 visit), its slot cards, detail panel, swimming fish and red dot, and the
/// fish tank (keeping a catch 6007, upgrades 5008, the tank sale body 9008, the move to the
/// aquarium).
/// </summary>
public class AquariumTests : StoreAreaTest
{
    /// <summary>
    /// The aquarium screen built by Aquarium() for each test; Open, Card and the assertions all
    /// read it.
    /// </summary>
    AquariumUI aqua;

    /// <summary>
    /// The lobby with the aquarium screen, its detail panel, the slot card, swimming fish and coin
    /// effect prefabs, and the two fish of the fish table (5 "bass", 39 "clione").
    /// </summary>
    void Aquarium()
    {
        // Both fish rows are needed so the bass (5) used by Grown and the clione (39) used by
        // Growing resolve to names and models.
        Lobby(FishRow(5, "bass") + "," + FishRow(39, "clione"));
        FishModel("bass");
        FishModel("clione");

        GameObject card = Prefab("Assets/AB_Prefab/prefabs/", "Aquarium_Item");
        // Grid cards are made from this prefab, so each one carries the AquariumItem fields that
        // Card and the assertions read.
        Wire(card.AddComponent<AquariumItem>(), card, 3);
        Prefab("Assets/AB_Prefab/Aqua/", "AquaFish").AddComponent<AquariumFish>();
        GameObject coin = Prefab("Assets/AB_Prefab/prefabs/", "VFX_GetCoinEff");
        VFX_GetCoin effect = coin.AddComponent<VFX_GetCoin>();
        Wire(effect, coin, 3);
        effect._SFXclip = new AudioClip();

        // The screen stays asleep until its detail panel, AquaMgr and wired fields are set, and
        // Wake at the end starts it with all of them in place.
        aqua = Asleep<AquariumUI>();
        GameObject detailPanel = new GameObject("detailPanel");
        aqua.mAquaDetail = Asleep<AquaDetail>();
        aqua.mAquaDetail.transform.parent = detailPanel.transform;
        Wire(aqua.mAquaDetail, aqua.mAquaDetail.gameObject, 3);
        aqua.aquaMgr = Asleep<AquaMgr>();
        Wire(aqua, aqua.gameObject, 3);
        // The panel starts hidden so tests can see Open show it and the back and close paths hide
        // it again.
        aqua.goAquariumPanel.SetActive(false);
        Wake(aqua);
    }

    /// <summary>
    /// Builds one aqua_list entry with growth from start to end and three gift times b1 to b3;
    /// bReward counts the gifts taken and fLock marks a locked fish. The card theory shows that
    /// reaching b1 offers the coin gift and reaching b2 the bucks gift. f_grow_price 450 is the
    /// price the detail sale shows, and b1_value 200 is the claimed gift reward.
    /// </summary>
    static string Slot(int position, int fishID, long start, long end, long b1, long b2, long b3, int bReward = 0, int fLock = 0, int growType = 0)
    {
        // The base weight goes out as the string "3.2", and the detail shows it unchanged as "3.2
        // lbs", even under de-DE.
        return "{\"position\":" + position + ",\"f_id\":" + fishID + ",\"f_grade\":2,\"f_base_we\":\"3.2\",\"f_grow_type\":" + growType
            + ",\"f_base_price\":100,\"f_grow_price\":450,\"start_time\":" + start + ",\"end_time\":" + end
            + ",\"b1_type\":900,\"b1_value\":200,\"b1_time\":" + b1 + ",\"b2_type\":901,\"b2_value\":3,\"b2_time\":" + b2
            + ",\"b3_type\":900,\"b3_value\":500,\"b3_time\":" + b3 + ",\"b_reward\":" + bReward + ",\"f_lock\":" + fLock + "}";
    }

    /// <summary>
    /// A fully grown bass, unlocked unless said otherwise.
    /// </summary>
    static string Grown(int position, int fLock = 0, int growType = 0)
    {
        // Ten hours back puts start, all three gift times and the end (t + 4000) in the past, so
        // the fish is fully grown and every period is over.
        long t = Now - 10 * 3600000L;
        return Slot(position, 5, t, t + 4000, t + 1000, t + 2000, t + 3000, 0, fLock, growType);
    }

    /// <summary>
    /// A clione growing for another hour whose first gift time has passed.
    /// </summary>
    static string Growing(int position, int bReward = 0)
    {
        long t = Now;
        // Growth ends an hour from now; b1 passed a minute ago while b2 and b3 are 30 and 40
        // minutes away, so only the first gift is due: open with bReward 0, already taken with 1.
        return Slot(position, 39, t - 3600000L, t + 3600000L, t - 60000, t + 1800000L, t + 2400000L, bReward);
    }

    static string Info(int aquaMax, int aquaLimit, params string[] slots)
    {
        // Each position from 1 to aquaLimit costs position * 10 bucks, so Info(3, 5) prices slot 4
        // at 40 and slot 5 at 50. The grade 2 end_bucks of 15 is the instant finish price shown on
        // a growing card.
        return "{\"aquaMax\":" + aquaMax + ",\"aquaLimit\":" + aquaLimit + ",\"aqua_extension_price_list\":["
            + string.Join(",", Enumerable.Range(1, aquaLimit).Select(p => "{\"position\":" + p + ",\"bucks\":" + (p * 10) + "}"))
            + "],\"energy_list\":[{\"f_grade\":2,\"g1_time\":0,\"g2_time\":0,\"g2_energy\":0,\"end_bucks\":15}],\"aqua_list\":[" + string.Join(",", slots) + "]}";
    }

    /// <summary>
    /// Opens the player's own aquarium: a grown bass in slot 1, slot 2 empty, a growing clione in
    /// slot 3, of 3 open slots out of 5.
    /// </summary>
    void Open(string info = null)
    {
        // The reply is queued before OpenAquarium so the 9001 request it sends is answered, and
        // Answered confirms it was.
        Reply(9001, 1, info ?? Info(3, 5, Grown(1), Growing(3)));
        aqua.OpenAquarium(0);
        Assert.True(Answered(9001));
    }

    AquariumItem Card(int position)
    {
        // Cards are grid children in slot order, so the 1-based position maps to child index
        // position - 1.
        return aqua.mGrid.transform.GetChild(position - 1).GetComponent<AquariumItem>();
    }

    static GameObject Button(string name)
    {
        // The handlers pick their action from the clicked object's name. The collider lets the
        // sale tests see the button disabled and enabled again.
        GameObject go = new GameObject(name);
        go.AddComponent<BoxCollider>();
        return go;
    }

    [Fact]
    public void OpeningTheAquariumShowsACardPerOpenSlotOneToBuyAndASwimmingFishPerFish()
    {
        Aquarium();

        Open();

        Assert.True(aqua.goAquariumPanel.activeSelf);
        Assert.True(aqua.aquaCamera.enabled);
        // Two fish (slots 1 and 3) in three open slots.
        Assert.Equal("2 / 3", aqua.labFishCount.text);
        // Three open slots plus one card to buy slot 4; slot 5 gets no card until slot 4 is
        // bought.
        Assert.Equal(4, aqua.mGrid.transform.childCount);
        Assert.True(Card(1).goFront.activeSelf);
        Assert.True(Card(1).infish_DoneBtn.activeSelf);
        Assert.False(Card(1).infish_QuickDoneBtn.activeSelf);
        Assert.True(Card(2).goEmpty.activeSelf);
        Assert.True(Card(3).infish_QuickDoneBtn.activeSelf);
        // The instant finish price is the end_bucks of the fish's grade from energy_list.
        Assert.Equal("15", Card(3).infish_labQuickDoneVaule.text);
        Assert.Equal("Clione", Card(3).infish_labFishName.text);
        Assert.Equal(1, Card(3).FishPoint.transform.childCount);
        Assert.True(Card(4).goNotOpen.activeSelf);
        // Slot 4 costs 4 * 10 bucks from the extension price list.
        Assert.Equal("40", Card(4).noopne_labPrice.text);
        Assert.True(aqua.aquaMgr.gameObject.activeSelf);
        // One swimming fish for each fish in the aquarium, so the empty slot adds none.
        Assert.Equal(2, aqua.aquaMgr.transform.childCount);
    }

    /// <summary>
    /// period is how many of b1, b2, b3 and the end time have passed, and bReward how many gifts
    /// were already taken; box is the 1-based gift box expected to show, 0 for none.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false, false, 0)]
    [InlineData(1, 0, true, false, 1)]
    [InlineData(2, 1, false, true, 2)]
    [InlineData(2, 2, false, false, 0)]
    [InlineData(4, 0, false, false, 0)]
    public void ACardOffersOnlyTheGiftOfThePeriodReachedAndNotYetTaken(int period, int bReward, bool coinGift, bool bucksGift, int box)
    {
        Aquarium();
        long t = Now;
        // All four times start in the future, and the first period of them are moved into the past
        // a minute apart; for period 2, b1 = t - 120000 and b2 = t - 60000.
        long[] times = { t + 60000, t + 120000, t + 180000, t + 240000 };
        for (int i = 0; i < period; i++)
        {
            times[i] = t - 60000 * (period - i);
        }
        // Growth starts a day back, so only the rewritten times decide which periods have been
        // reached.
        Open(Info(1, 1, Slot(1, 5, t - 86400000L, times[3], times[0], times[1], times[2], bReward)));

        AquariumItem card = Card(1);
        Assert.Equal(coinGift, card.infish_GiftCoin.activeSelf);
        Assert.Equal(bucksGift, card.infish_GiftBucks.activeSelf);
        Assert.Equal(box == 0, card.inFish_GiftDeActive.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            // Exactly one gift box shows, the one at index box - 1, and none when box is 0.
            Assert.Equal(i == box - 1, card.infish_GiftBox[i].activeSelf);
        }
    }

    [Fact]
    public void SellingAGrownFishFromItsCardFliesTheCoinsKeepsTheBalanceAndEmptiesTheSlot()
    {
        Aquarium();
        Open();
        Reply(9005, 1, "{\"SC\":2500}");
        GameObject sell = Button("11_DoneBtn");

        // Slot 1 holds the grown bass, so its card can sell.
        Card(1).OnClickBtn(sell);

        // The sell button is switched off right away; the failed sale test expects it switched
        // back on.
        Assert.False(sell.GetComponent<Collider>().enabled);
        Assert.True(Answered(9005));
        Assert.Contains("\"position\":1", Sent(9005)[0]);
        Assert.Equal("1 / 3", aqua.labFishCount.text);
        Assert.Equal(1, aqua.aquaMgr.transform.childCount);
        // The coin effect is spawned beside the reward coin target, under that target's parent.
        VFX_GetCoin effect = ui.VFX_GetReward_Coin.transform.parent.GetComponentInChildren<VFX_GetCoin>();
        Assert.NotNull(effect);
        Assert.Equal("+2500", effect.labCoin.text);
        // Coins start at 0 and end at the server's SC of 2500, so the reply's SC becomes the
        // balance.
        Assert.Equal(2500, (int)Player.Instance().Coins);
        // The slot shows as empty only after the coin effect has run and been destroyed.
        EngineLoop.Run(1.2f);
        Assert.True(Card(1).goEmpty.activeSelf);
        Assert.True(effect == null);
    }

    [Fact]
    public void AFailedSaleKeepsTheFishAndFreesTheSellButton()
    {
        Aquarium();
        Open();
        Reply(9005, 0);
        GameObject sell = Button("11_DoneBtn");

        Card(1).OnClickBtn(sell);

        Assert.True(Answered(9005));
        // A failed sale shows message 32 and changes neither the card nor the count.
        Assert.Equal("msg 32", Popup);
        Assert.True(sell.GetComponent<Collider>().enabled);
        Assert.Equal("2 / 3", aqua.labFishCount.text);
        Assert.True(Card(1).goFront.activeSelf);
    }

    [Theory]
    [InlineData(20, true)]
    [InlineData(10, false)]
    public void AnInstantFinishIsAskedOnlyWithTheBucksForItAndCompletesTheFish(int bucks, bool sent)
    {
        Aquarium();
        Open();
        Reply(9003, 1, "{\"bucks\":5}");
        Player.Instance().Bucks = bucks;

        // Card 3 is the growing clione, the only card with an instant finish.
        Card(3).OnClickBtn(Button("11_QuickBtn"));
        EngineLoop.Run(1f);

        Assert.Equal(sent ? 1 : 0, Sent(9003).Count);
        Assert.Equal(sent ? 5 : bucks, (int)Player.Instance().Bucks);
        Assert.Equal(sent, Card(3).infish_DoneBtn.activeSelf);
        Assert.Equal(!sent, Card(3).infish_QuickDoneBtn.activeSelf);
        Assert.Equal(sent ? null : "msg 4", Popup);
    }

    [Fact]
    public void ClaimingAGiftShowsItsRewardAndTakesTheServerBalances()
    {
        Aquarium();
        Open();
        // The reply's b_reward of 1 marks the first gift as taken, and its SC and bucks become the
        // balances.
        Reply(9004, 1, "{\"b_reward\":1,\"bucks\":100,\"SC\":3000}");

        Card(3).OnClickBtn(Button("13_Gift_Coin_btn"));

        Assert.True(Answered(9004));
        Assert.Contains("\"position\":3", Sent(9004)[0]);
        Assert.Equal(3000, (int)Player.Instance().Coins);
        Assert.Equal(100, (int)Player.Instance().Bucks);
        Assert.True(popups.Popup_Reward_Panel.activeSelf);
        Assert.True(popups.RewardPopup_Icon[0].activeSelf);
        // 200 is the slot's b1_value, the reward of the first gift.
        Assert.Equal("200", popups.RewardPopup_Value.text);
        Assert.False(Card(3).infish_GiftBox[0].activeSelf);
        // With the only due gift taken, the card falls back to its no-gift state.
        Assert.True(Card(3).inFish_GiftDeActive.activeSelf);
    }

    [Theory]
    [InlineData(100, true)]
    [InlineData(30, false)]
    public void BuyingASlotOpensItAndOffersTheNextOne(int bucks, bool sent)
    {
        Aquarium();
        Open();
        Reply(9006, 1, "{\"bucks\":60}");
        Player.Instance().Bucks = bucks;

        Card(4).OnClickBtn(Button("11_AddSlotBtn"));
        EngineLoop.Run(1f);

        Assert.Equal(sent ? 1 : 0, Sent(9006).Count);
        Assert.Equal(sent, Card(4).goEmpty.activeSelf);
        // Buying slot 4 turns it into an empty open slot and adds a card to buy slot 5.
        Assert.Equal(sent ? 5 : 4, aqua.mGrid.transform.childCount);
        if (sent)
        {
            Assert.Contains("\"position\":4", Sent(9006)[0]);
            Assert.Equal(60, (int)Player.Instance().Bucks);
            Assert.True(Card(5).goNotOpen.activeSelf);
            // Slot 5's price is 5 * 10 from the same price list.
            Assert.Equal("50", Card(5).noopne_labPrice.text);
            Assert.Equal("2 / 4", aqua.labFishCount.text);
        }
        else
        {
            Assert.Equal("msg 4", Popup);
        }
    }

    [Fact]
    public void LockingAGrownFishTakesTheServerStateAndHidesItsSale()
    {
        Aquarium();
        Open();
        // The card sends the new lock state and then takes the f_lock value from the reply.
        Reply(9007, 1, "{\"f_lock\":1}");

        Card(1).OnClickBtn(Button("11_UnLockBtn"));

        Assert.True(Answered(9007));
        Assert.Contains("\"f_lock\":1", Sent(9007)[0]);
        Assert.Contains("\"position\":1", Sent(9007)[0]);
        // Index 1 of the lock buttons is the locked look and index 0 the unlocked one.
        Assert.True(Card(1).inFish_LockBtn[1].activeSelf);
        Assert.False(Card(1).inFish_LockBtn[0].activeSelf);
        // A locked fish offers no sale.
        Assert.False(Card(1).infish_DoneBtn.activeSelf);
    }

    [Theory]
    [InlineData(0, "en-US", "4.80 lbs")]
    [InlineData(1, "en-US", "6.40 lbs")]
    [InlineData(1, "de-DE", "6,40 lbs")]
    public void TheDetailShowsTheMostTheFishCanWeighAndClosesBackToTheGrid(int growType, string culture, string maxWeight)
    {
        Aquarium();
        Open(Info(1, 1, Grown(1, 0, growType)));

        System.Globalization.CultureInfo before = System.Globalization.CultureInfo.CurrentCulture;
        // The culture is changed only around the click and restored in finally, so a failing click
        // cannot leave it changed for later tests.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(culture);
        try
        {
            Card(1).OnClickBtn(Button("11_DetailBtn"));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = before;
        }

        Assert.True(aqua.mAquaDetail.gameObject.activeSelf);
        Assert.False(aqua.goAquariumPanel.activeSelf);
        Assert.Equal(maxWeight, aqua.mAquaDetail.labWeightMaxValue.text);
        // The base weight is the server string unchanged, so it reads "3.2 lbs" even under de-DE.
        Assert.Equal("3.2 lbs", aqua.mAquaDetail.labWeightBaseValue.text);
        Assert.True(aqua.mAquaDetail.DoneBtn.activeSelf);
        Assert.Equal(1, aqua.mAquaDetail.FishPoint.transform.childCount);

        // The back button closes the detail and shows the grid panel again.
        aqua.mAquaDetail.OnClickDetail(Button("3_DetailBackBtn"));

        Assert.False(aqua.mAquaDetail.gameObject.activeSelf);
        Assert.True(aqua.goAquariumPanel.activeSelf);
    }

    [Fact]
    public void SellingFromTheDetailShowsTheFishPriceAndTakesTheServerCoins()
    {
        Aquarium();
        Open();
        Reply(9005, 1, "{\"SC\":7000}");
        // Opens the detail of the grown bass in slot 1.
        Card(1).OnClickBtn(Button("11_DetailBtn"));

        aqua.mAquaDetail.OnClickDetail(Button("11_SellBtn"));

        Assert.True(Answered(9005));
        Assert.Equal(7000, (int)Player.Instance().Coins);
        Assert.True(popups.Popup_Reward_Panel.activeSelf);
        // The reward popup shows the fish's f_grow_price, while the coin balance comes from the
        // reply's SC.
        Assert.Equal("450", popups.RewardPopup_Value.text);
        Assert.False(aqua.mAquaDetail.gameObject.activeSelf);
        Assert.True(aqua.goAquariumPanel.activeSelf);
        Assert.True(Card(1).goEmpty.activeSelf);
        Assert.Equal("1 / 3", aqua.labFishCount.text);
    }

    [Fact]
    public void VisitingAnotherAquariumShowsOnlyItsOpenSlotsWithoutSaleOrLockAndReloadsOursOnClose()
    {
        Aquarium();
        FriendPanel();
        // Setting bEnd4008 makes the lobby load our own aquarium through 9001, as the red dot
        // tests show, so that reply is queued first and the loop runs to take it.
        ui.facebook_json.bEnd4008 = true;
        Reply(9001, 1, Info(1, 5, Growing(1)));
        EngineLoop.Run(0.5f);
        // The visited aquarium has two open slots, so it gets two cards and no card to buy a slot.
        Reply(9009, 1, Info(2, 5, Grown(1), Growing(2)));

        aqua.OpenUserAquarium("Rival");

        Assert.True(Answered(9009));
        Assert.Contains("\"user_nick\":\"Rival\"", Sent(9009)[0]);
        Assert.Equal("Rival", aqua.labLocalize[0].text);
        Assert.Equal(2, aqua.mGrid.transform.childCount);
        // A visitor sees neither sale, lock, instant finish nor gift on the other player's fish.
        Assert.False(Card(1).infish_DoneBtn.activeSelf);
        Assert.False(Card(1).inFish_LockBtn[0].activeSelf);
        Assert.False(Card(2).infish_QuickDoneBtn.activeSelf);
        Assert.False(Card(2).infish_GiftBox[0].activeSelf);

        aqua.OnClickAquarium(new GameObject("AquariumBackBtn"));

        // Closing loads our aquarium a second time; the 9001 reply queued at the start answers it
        // again, so aquaMax is back to our 1.
        Assert.True(Answered(9001, 2));
        Assert.False(aqua.goAquariumPanel.activeSelf);
        Assert.Equal(1, aqua.aquaInfoData.data.aquaMax);
        // The screen stays closed after the reload, so no swimming fish are made.
        Assert.Equal(0, aqua.aquaMgr.transform.childCount);
    }

    [Theory]
    [InlineData("grown", true)]
    [InlineData("grownLocked", false)]
    [InlineData("gift", true)]
    [InlineData("giftTaken", false)]
    [InlineData("young", false)]
    public void TheAquariumRedDotShowsWhileAFishCanBeSoldOrAGiftTaken(string fish, bool dot)
    {
        Aquarium();
        long t = Now;
        // grown can be sold, grownLocked cannot, gift has its first gift due, giftTaken has it
        // already claimed, and young has neither a finished fish nor a gift due, since its first
        // gift is a minute ahead.
        string slot = fish == "grown" ? Grown(1) : fish == "grownLocked" ? Grown(1, 1)
            : fish == "young" ? Slot(1, 5, t - 1000, t + 3600000L, t + 60000, t + 120000, t + 180000)
            : Growing(1, fish == "gift" ? 0 : 1);
        Reply(9001, 1, Info(2, 5, slot));
        // Both dots start opposite to the expected value, so the check must have set them.
        aqua.aquaBtnRedDot.SetActive(!dot);
        aqua.aquaBtnRedDotBattle.SetActive(!dot);

        // Setting this flag is what starts the 9001 load and the red dot check.
        ui.facebook_json.bEnd4008 = true;

        Assert.True(Answered(9001));
        Assert.Equal(dot, aqua.aquaBtnRedDot.activeSelf);
        Assert.Equal(dot, aqua.aquaBtnRedDotBattle.activeSelf);
        // The red dot check loads the data without opening the screen.
        Assert.False(aqua.goAquariumPanel.activeSelf);
    }

    [Fact]
    public void TheRedDotCheckerLooksAgainEveryMinute()
    {
        Aquarium();
        ui.facebook_json.bEnd4008 = true;
        // Growth ends in an hour and the first gift is a minute ahead, so the first check finds
        // nothing to show.
        Reply(9001, 1, Info(2, 5, Slot(1, 5, Now - 1000, Now + 3600000L, Now + 60000, Now + 120000, Now + 180000)));
        Answered(9001);
        Make<AquaRedDotChecker>();
        Assert.False(aqua.aquaBtnRedDot.activeSelf);

        // The loaded data is edited in place to make the fish grown, with no new server reply.
        aqua.aquaInfoData.data.aqua_list[0].end_time = Now - 1;
        EngineLoop.Run(58f);
        // 58 seconds after the first check it has not looked again, and by 61 seconds it has.
        Assert.False(aqua.aquaBtnRedDot.activeSelf);
        EngineLoop.Run(3f);
        Assert.True(aqua.aquaBtnRedDot.activeSelf);
    }

    [Fact]
    public void ATankFishSwimsTowardANewRandomSpotEveryThreeSeconds()
    {
        Aquarium();
        Open(Info(1, 1, Grown(1)));
        AquariumFish fish = aqua.aquaMgr.GetComponentInChildren<AquariumFish>();
        // One step lets the fish pick its first target before the start point is taken.
        EngineLoop.Step();
        Vector3 target = fish.target.position;
        Vector3 start = fish.transform.position;

        EngineLoop.Run(2.5f);
        Assert.Equal(target, fish.target.position);
        // After 2.5 seconds the fish has moved between 2 and 2.6 units toward a target that has
        // not changed.
        Assert.InRange(Vector3.Distance(start, fish.transform.position), 2f, 2.6f);
        EngineLoop.Run(0.6f);
        // By 3.1 seconds a new target has been chosen, within 2.2 of the centre in x and 4.8 in y.
        Assert.NotEqual(target, fish.target.position);
        Assert.InRange(Mathf.Abs(fish.target.position.x), 0f, 2.2f);
        Assert.InRange(Mathf.Abs(fish.target.position.y), 0f, 4.8f);
    }

    /// <summary>
    /// The fish of the last catch (GameData's battle fish): a bass of 3.25 lbs.
    /// </summary>
    static FishData Catch()
    {
        // FishData and GameData share one object named GameData, where the catch is read from. Id
        // 5 matches the bass row, and Size 3.25 is the weight sent as fishwe.
        GameObject go = new GameObject("GameData");
        FishData fish = go.AddComponent<FishData>();
        fish.id = 5;
        fish.index = 5;
        fish.baseSize = 10f;
        fish.priceRatio = 2f;
        fish.Size = 3.25f;
        go.AddComponent<GameData>();
        return fish;
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(10, false)]
    public void KeepingACatchPutsItInTheTankWhileThereIsRoom(int inTank, bool kept)
    {
        Lobby();
        FishData fish = Catch();
        for (int i = 0; i < inTank; i++)
        {
            // The same catch is loaded over and over just to fill the tank.
            Player.Instance().FishTanks.LaodFishData(fish);
        }
        Reply(6007, 1, "{\"fishid\":\"5\",\"fishwe\":\"3.25\"}");

        // CheckFishTank returns whether there was room, and the 6007 request is counted after the
        // loop has run.
        Assert.Equal(kept, ui.CheckFishTank());
        EngineLoop.Run(1f);

        Assert.Equal(kept ? inTank + 1 : inTank, Player.Instance().FishTanks.GetFishCount());
        Assert.Equal(kept ? 1 : 0, Sent(6007).Count);
        Assert.Equal(!kept, ui.BattleResult_grp.goTankFull.activeSelf);
        if (kept)
        {
            Assert.Contains("\"fishid\":\"5\"", Sent(6007)[0]);
            Assert.Contains("\"fishwe\":\"3.25\"", Sent(6007)[0]);
            Assert.Equal("4/10", ui.BattleResult_grp.Capacity_Value.text);
            // The kept catch becomes the best size recorded for fish 5.
            Assert.Equal(3.25f, Player.Instance().FishTanks.GetBesFishSize(5));
        }
    }

    [Theory]
    [InlineData(9, false)]
    [InlineData(10, true)]
    public void TheTankFullAlertShowsOnceTheTankHoldsItsCapacity(int inTank, bool full)
    {
        Lobby();
        FishData fish = Catch();
        for (int i = 0; i < inTank; i++)
        {
            Player.Instance().FishTanks.LaodFishData(fish);
        }
        CheckFishTankFull check = Asleep<CheckFishTankFull>();
        check.goFullAlert = new GameObject("goFullAlert");

        Wake(check);

        // The alert shows once the count reaches the capacity of 10, and not at 9.
        Assert.Equal(full, check.goFullAlert.activeSelf);
    }

    [Fact]
    public void TheTanksUpgradeButtonOffersTheNextUpgradeAtItsPriceAndBuyingItRaisesTheTank()
    {
        Lobby();
        Reply(5008, 1, "{\"fishTank\":2,\"tempUpgrade\":0,\"SC\":100,\"bucks\":5}");
        Wire(popups.Popup_Upgrade_Panel, new GameObject("Popup_Upgrade"));
        GameObject effect = popups.Popup_Upgrade_Panel.Upgade_ani;
        effect.SetActive(false);
        iTween_FishTankUpgrade upgrade = effect.AddComponent<iTween_FishTankUpgrade>();
        upgrade._AlphaTarget = new[] { Make<UISprite>().gameObject };
        upgrade._TransformTarget = Objects(2, "tank");
        upgrade._SFXclip = new[] { new AudioClip() };
        FishTank tank = Player.Instance().FishTanks;
        // Level 0 costs 30 bucks and level 1 costs 60; 35 bucks are enough for the first upgrade.
        tank.SetUpgradeCost(0, 30);
        tank.SetUpgradeCost(1, 60);
        Player.Instance().Bucks = 35;
        ui.ReOpenFishTank();
        Assert.Equal("30", ui.FishTank_grp.Upgrade_Bucks_Value.text);

        ui.ShowFishTankUpgrade();
        Assert.True(popups.Popup_Upgrade_Panel.Root.activeSelf);
        Assert.Equal("30", popups.Popup_Upgrade_Panel.Bucks_value.text);
        ui.BuyFishTankUpgrade();

        Assert.True(Answered(5008));
        Assert.Contains("\"shopindex\":1001000", Sent(5008)[0]);
        // One upgrade raises the capacity from 10 to 15, and the level label shows level 1 as "2".
        Assert.Equal(1, tank.Level);
        Assert.Equal(15, tank.MaxFishCount);
        // Coins and bucks are taken from the reply's SC and bucks.
        Assert.Equal(100, (int)Player.Instance().Coins);
        Assert.Equal(5, (int)Player.Instance().Bucks);
        Assert.Equal("2", ui.FishTank_grp.Level_Value.text);
        Assert.Equal("15", ui.FishTank_grp.Capacity_Value.text);
        // After the upgrade the button offers the next one at its level 1 price.
        Assert.Equal("60", ui.FishTank_grp.Upgrade_Bucks_Value.text);
        Assert.True(effect.activeSelf);
        EngineLoop.Run(1.5f);
        // The upgrade effect hides itself again within 1.5 seconds.
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void ATemporaryTankExtensionKeepsTheCatchAndSendsItToTheTank()
    {
        Lobby();
        Catch();
        Reply(5008, 1, "{\"fishTank\":1,\"tempUpgrade\":1,\"SC\":100,\"bucks\":5}");
        Reply(6007, 1, "{\"fishid\":\"5\",\"fishwe\":\"3.25\"}");

        ui.facebook_json.m_Equip_shopIndex = 1002000;
        // A 5008 reply with tempUpgrade 1 makes the game keep the last catch right away, so 6007
        // is sent in the same flow and message 7 shows.
        ui.facebook_json.SetJsonData(5008, false);

        Assert.True(Answered(5008));
        Assert.True(Answered(6007));
        Assert.Equal(1, Player.Instance().FishTanks.GetFishCount());
        Assert.Equal(1, Player.Instance().TempUpgrade);
        Assert.Equal("msg 7", Popup);
    }

    [Fact]
    public void ATankSaleNamesTheLastFishPutInTheTank()
    {
        Lobby();
        FishData fish = Catch();
        // The FishData is changed between the two loads, and the sale body names the second fish:
        // id 39, weight formatted with two decimals as 1.50, and tank position 1, which counts
        // from 0.
        Player.Instance().FishTanks.LaodFishData(fish);
        fish.id = 39;
        fish.Size = 1.5f;
        Player.Instance().FishTanks.LaodFishData(fish);
        Reply(9008, 1);

        ui.facebook_json.SetJsonData(9008, false);

        Assert.True(Answered(9008));
        Assert.Contains("\"f_id\":39", Sent(9008)[0]);
        Assert.Contains("\"f_base_we\":\"1.50\"", Sent(9008)[0]);
        Assert.Contains("\"fishtank_position\":1", Sent(9008)[0]);
    }

    [Theory]
    [InlineData(3, 5, 2, false, false)]
    [InlineData(3, 5, 3, true, false)]
    [InlineData(5, 5, 5, false, true)]
    public void TheTankToAquariumPanelOffersASlotOnlyWhenTheAquariumIsFullButCanGrow(int aquaMax, int aquaLimit, int fish, bool offer, bool full)
    {
        Aquarium();
        ui.facebook_json.bEnd4008 = true;
        Reply(9001, 1, Info(aquaMax, aquaLimit, Enumerable.Range(1, fish).Select(p => Grown(p)).ToArray()));
        Answered(9001);
        GameObject goToAqua = Hidden("goToAqua");
        FishTankToAquaPanel panel = goToAqua.AddComponent<FishTankToAquaPanel>();
        panel.labMessage = Make<UILabel>();
        panel.goOpenSlotBtn = new GameObject("goOpenSlotBtn");
        panel.goFull = new GameObject("goFull");

        // Showing the panel is what runs its check against the loaded aquarium.
        goToAqua.SetActive(true);

        Assert.Equal(offer, panel.goOpenSlotBtn.activeSelf);
        Assert.Equal(full, panel.goFull.activeSelf);
        Assert.Equal(offer ? "msg 129" : string.Empty, panel.labMessage.text);
    }

    /// <summary>
    /// The tank's to-aquarium panel, opened.
    /// </summary>
    FishTankToAquaPanel ToAquaPanel()
    {
        // The object is made inactive before the component is added and then made active again, so
        // the panel's check runs only after its fields are set.
        ui.FishTank_grp.goToAqua.SetActive(false);
        FishTankToAquaPanel panel = ui.FishTank_grp.goToAqua.AddComponent<FishTankToAquaPanel>();
        panel.labMessage = Make<UILabel>();
        panel.goOpenSlotBtn = new GameObject("goOpenSlotBtn");
        panel.goFull = new GameObject("goFull");
        ui.FishTank_grp.goToAqua.SetActive(true);
        return panel;
    }

    [Fact]
    public void BuyingASlotFromTheTankPanelOpensItThere()
    {
        Aquarium();
        ui.facebook_json.bEnd4008 = true;
        // Two grown fish fill both open slots out of five, so the panel offers a slot.
        Reply(9001, 1, Info(2, 5, Grown(1), Grown(2)));
        Answered(9001);
        Reply(9006, 1, "{\"bucks\":70}");
        Player.Instance().Bucks = 100;
        FishTankToAquaPanel panel = ToAquaPanel();
        Assert.True(panel.goOpenSlotBtn.activeSelf);

        panel.OnClickOpenSlot();

        Assert.True(Answered(9006));
        // The bought slot is position 3, the one after the two open ones, and the balance becomes
        // the reply's 70 bucks.
        Assert.Contains("\"position\":3", Sent(9006)[0]);
        Assert.Equal(70, (int)Player.Instance().Bucks);
        Assert.Equal(3, aqua.GetCurrentSlotCount());
        Assert.False(panel.goOpenSlotBtn.activeSelf);
        // The aquarium screen was never opened, so buying from the tank makes no grid cards.
        Assert.Equal(0, aqua.mGrid.transform.childCount);
    }

    [Fact]
    public void MovingTheTanksFishToTheAquariumPutsItThereAndTakesItOutOfTheTank()
    {
        Aquarium();
        ui.facebook_json.bEnd4008 = true;
        Reply(9001, 1, Info(2, 5, Grown(1)));
        Answered(9001);
        Player.Instance().FishTanks.LaodFishData(Catch());
        // The move reply's aqua_list carries only the new slot 2 entry, and it is added after slot
        // 1.
        Reply(9002, 1, "{\"energy\":25,\"aqua_list\":[" + Growing(2) + "]}");
        ui.ReOpenFishTank();
        FishTankToAquaPanel panel = ToAquaPanel();

        panel.OnClickMove();

        Assert.True(Answered(9002));
        Assert.Contains("\"f_id\":5", Sent(9002)[0]);
        Assert.Contains("\"f_base_we\":\"3.25\"", Sent(9002)[0]);
        // The tank's only fish is at position 0 of the tank.
        Assert.Contains("\"fishtank_position\":0", Sent(9002)[0]);
        Assert.Equal(new[] { 1, 2 }, aqua.aquaInfoData.data.aqua_list.Select(f => f.position));
        Assert.Equal(0, Player.Instance().FishTanks.GetFishCount());
        Assert.Equal(25, (int)Player.Instance().Energy);
        // The tank is emptied, the gauge shows 0 of its 10 places, and the panel closes.
        Assert.Equal("0/10", ui.FishTank_grp.Gauge_value.text);
        Assert.False(ui.FishTank_grp.goToAqua.activeSelf);
    }
}
