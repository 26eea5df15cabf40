/*
 * Drives the gear shop, the inventory screen and their popups through the methods their buttons
 * call. Replies are queued per request code in server.Replies, and the bodies sent are read back
 * through server.RequestsFor. Lobby assembles the scene for each test from tables, singletons,
 * font sections, the popup control, RF2UI_Control and the inventory prefab, then resets the
 * player. Screen and Fill set components up as a scene holds them. Tests then call Owned, act,
 * wait for replies and check request fields, Player and Inventory state and the general popup's
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The gear shop and the inventory screen: opening them (5021), buying (5004/5006/6018), equipping
/// (5003), repairing (5000/5009), upgrading (5001) and selling (5020), each from the screen's
/// button to the server stand-in and back into Player/Inventory.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Set by Lobby; each test queues replies here before the action that sends the request.
    /// </summary>
    private GameServer server;
    /// <summary>
    /// The lobby's UI control, created by Lobby on the FriendEvent object; the buy and popup calls
    /// in the tests go through it.
    /// </summary>
    private RF2UI_Control ui;
    /// <summary>
    /// The shop and inventory manager; its shopInven is set only once the prefab load that Lobby
    /// waits for has finished.
    /// </summary>
    private ShopInvenMgr mgr;

    /// <summary>
    /// Swaps single quotes for double quotes so JSON can be written inline without escapes; as a
    /// result, no text value here can hold an apostrophe.
    /// </summary>
    private static string J(string s)
    {
        return s.Replace('\'', '"');
    }

    /// <summary>
    /// Hides GameTest.Table so every table literal in this class is quote-converted before it is
    /// stored.
    /// </summary>
    private static new void Table(string path, string json)
    {
        GameTest.Table(path, J(json));
    }

    /// <summary>
    /// Builds a section whose keys 0 to count-1 map to the prefix plus the key: Keys("p", 3) gives
    /// {'0':'p0','1':'p1','2':'p2'}, so a label reading "s18" shows Store entry 18.
    /// </summary>
    private static string Keys(string prefix, int count)
    {
        return "{" + string.Join(",", Enumerable.Range(0, count).Select(i => "'" + i + "':'" + prefix + i + "'")) + "}";
    }

    /// <summary>
    /// Wraps reply fields in the success envelope: Ok("'ratio':50") becomes
    /// {"ret":1,"error":0,"data":{"ratio":50}}.
    /// </summary>
    private static string Ok(string data)
    {
        return J("{'ret':1,'error':0,'data':{" + data + "}}");
    }

    /// <summary>
    /// Follows Player.Instance(), so it always reads the inventory of the player that Lobby resets.
    /// </summary>
    private static Inventory Inven
    {
        get { return Player.Instance().Inventory; }
    }

    // ------------------------------------------------------------------ scene

    /// <summary>
    /// Gives every unset public part (GameObject, Transform, engine or NGUI component, arrays of
    /// them) of a screen an object of its own under parent, as the scene's inspector would. Widgets
    /// get a collider and a stopped TweenAlpha, plain objects a sprite, a collider and a panel.
    /// </summary>
    private static void Fill(object target, Transform parent)
    {
        // Only public instance fields are visited; private fields keep whatever the component sets
        // itself.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            object value = f.GetValue(target);
            // A null or empty array of parts gets 20 entries named after the field plus the index,
            // such as goDisplay0 to goDisplay19, so tests can index any slot up to 19.
            if (t.IsArray && IsPart(t.GetElementType()) && (value == null || ((Array)value).Length == 0))
            {
                Array parts = Array.CreateInstance(t.GetElementType(), 20);
                for (int i = 0; i < parts.Length; i++)
                {
                    parts.SetValue(Part(t.GetElementType(), f.Name + i, parent), i);
                }
                f.SetValue(target, parts);
            }
            else if (IsPart(t) && (value == null || (value is UnityEngine.Object o && o == null)))
            {
                f.SetValue(target, Part(t, f.Name, parent));
            }
            else if (t == typeof(AudioClip) && value == null)
            {
                f.SetValue(target, new AudioClip());
            }
            else if (t.IsClass && t.Assembly == typeof(Player).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(t)
                && (value != null || Attribute.IsDefined(t, typeof(SerializableAttribute))))
            {
                if (value == null)
                {
                    value = Activator.CreateInstance(t);
                    f.SetValue(target, value);
                }
                Fill(value, parent);
            }
        }
    }

    private static bool IsPart(Type t)
    {
        // A part is either a GameObject or a concrete component type from the same assembly as
        // GameObject; the game's own components are left for the test to add.
        return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly == typeof(GameObject).Assembly);
    }

    private static object Part(Type t, string name, Transform parent)
    {
        // Each part gets its own child object under parent, so no two parts share an object.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        if (t == typeof(GameObject))
        {
            // A plain GameObject part gets a sprite, a collider and a panel.
            go.AddComponent<UISprite>();
            go.AddComponent<BoxCollider>();
            go.AddComponent<UIPanel>();
            return go;
        }
        if (t == typeof(Transform))
        {
            return go.transform;
        }
        // A tweener part is given a UISprite on its object before the tween itself is added.
        if (typeof(UITweener).IsAssignableFrom(t))
        {
            go.AddComponent<UISprite>();
        }
        Component c = go.AddComponent(t);
        // Each widget part also gets a collider and a disabled TweenAlpha; the tests read a
        // button's state from its collider's enabled flag.
        if (c is UIWidget)
        {
            go.AddComponent<BoxCollider>();
            go.AddComponent<TweenAlpha>().enabled = false;
        }
        return c;
    }

    /// <summary>
    /// A screen component made the way a scene holds it: its fields set before it wakes.
    /// </summary>
    private static T Screen<T>(GameObject go) where T : MonoBehaviour
    {
        // The object stays inactive while the component is added and filled, so its Awake and
        // OnEnable see the filled fields. The earlier active state is then restored, so an object
        // that starts hidden stays hidden.
        bool active = go.activeSelf;
        go.SetActive(false);
        T screen = go.AddComponent<T>();
        Fill(screen, go.transform);
        go.SetActive(active);
        return screen;
    }

    private static T Screen<T>() where T : MonoBehaviour
    {
        // Uses a new object named after the type.
        return Screen<T>(new GameObject(typeof(T).Name));
    }

    /// <summary>
    /// The lobby scene's managers with the item catalogue: rods 100 (coins 100) and 101 (coins
    /// 1000, bucks 50), rod 116 (bucks only), lines 200 and 216 (bucks, rank 5), lures 300 and 337 (bucks), reels 800 and 801;
    /// with shippedGear the rods and lines are those of the shipped tables.
    /// </summary>
    private void Lobby(bool shippedGear = false)
    {
        server = Server();
        GlobalData.AppLanguage = 1;
        AssetBundleMgr.bundle = new AssetBundle();

        // Display names shared by the rod, line and lure name tables; the first entry of each row
        // is the item's name, such as "Rod B" for 101.
        string names = "{'100':['Rod A','0','3.5'],'101':['Rod B','3','2'],'116':['Rod C','0','1'],'200':['Line','0','1'],'216':['Line S','1','2.5'],'300':['Lure','0','1'],'337':['Lure X','0','1']}";
        // With shippedGear these rod and line tables are not written, so the shipped ones are
        // read.
        if (!shippedGear)
        {
            Table("Data/ItemData/Rod", "{'100':[0,0,0,100,0,20,10,2,'r',150],'101':[1,3,0,1000,50,20,20,5,'r',150],'116':[2,0,0,0,70,20,30,5,'r',150]}");
            Table("Data/ItemData/Line", "{'200':[0,0,0,100,0,20,10,2,'l',1,2,30,1,300],'216':[1,5,0,0,40,20,16,2,'l',1,2,45,1,300]}");
            Table("Data/RodName/En", names);
            Table("Data/LineName/En", names);
        }
        // Lures 300 and 337 share one row; tests that need them to differ edit the loaded
        // LureData.
        string lure = "[0,0,0,10,0,0,0,0,0,0,0,0,0,'u',0,0,0,50,100,100,100,100,100,100,'d',0,0,0,0,1]";
        Table("Data/ItemData/Lure", "{'300':" + lure + ",'337':" + lure + "}");
        Table("Data/ItemData/Item", "{'408':[0,'i',0,0,0,'null'],'409':[1,'i',0,0,0,'null'],'410':[2,'i',0,0,0,'null']}");
        Table("Data/LureName/En", names);
        Table("Data/ReelName/En", "{'800':'Reel 0','801':'Reel 1'}");
        Table("Data/Tip/En", "{'Normal':[],'Name':[],'Text':[],'QuestTip':[]}");
        // Sections built by Keys read back as their prefix and index: FishTank entry 1 is "f1" and
        // SellFish entry 2 is "h2".
        Table("Data/UI_SystemFont/En", "{'Store':" + Keys("s", 60) + ",'FishTank':" + Keys("f", 5) + ",'Message':" + Keys("g", 5)
            + ",'SellFish':" + Keys("h", 8) + ",'Battle':" + Keys("b", 8) + ",'PlayerInfo':" + Keys("p", 8) + ",'Repair':'Repair','IconName_0':'i0','IconName_9':'i9'}");
        Table("Data/SourceText/En", "{'MapName':[],'TimeFormat':[],'RankName':[],'EquipTxt':['e0','e1'],'STR':'STR','TEN':'TEN','GaeCount':'x{0}',"
            + "'SetTheHookTime':'t','IncreasedChanceOfSetTheHook':'c','IncreasedReelPerformance':'r','ItemGet':'g','Ft':'ft','Purchase':'buy'}");
        // Popup texts sit under key n+1 with the value "m"+n, so a general popup reading "m27"
        // came from key 28.
        Table("Data/Popup/En", "{" + string.Join(",", new[] { 4, 12, 27, 29, 31, 32, 36, 40, 10106, 10128 }.Select(n => "'" + (n + 1) + "':'m" + n + "'")) + "}");
        Table("Data/RankQuest/Data", "{'1001':[1,0,0,1,0,0,0,0]}");
        // Model prefabs named after the r, l and u strings in the rod, line and lure rows, each
        // renamed with a 0_ prefix.
        foreach (string model in new[] { "Rod_prefab/r", "Fishline_prefab/l", "Lure_prefab/u" })
        {
            GameObject prefab = Prefab("Assets/AB_Prefab/" + model.Split('/')[0] + "/", model.Split('/')[1], typeof(Rigidbody), typeof(CapsuleCollider));
            prefab.name = "0_" + prefab.name;
        }

        Make<GlobalData>();
        Make<GameMain>();
        Make<SettingData>();
        Make<RankQuestManager>();
        // All 30 help flags start false; the help test marks entry 8 done.
        Screen<HelpMgr>().isCompleteHelp = new bool[30];
        Make<DailyMissionEvent>().missionItem = new DailyMissionItem[0];
        SourceTextData source = Make<SourceTextData>();
        source.changeSourceTextData();
        // The full language load needs every panel of the UI; the shop's sections go through the
        // font's own loaders.
        UI_SystemFont font = Make<UI_SystemFont>();
        // The font's private root is set to the loaded UI_SystemFont directory before any section
        // loader runs.
        SetField(font, "txtSystemFontRoot", FileIO.Instance().loadJsonData("Data/UI_SystemFont/"));
        foreach (string load in new[] { "ChangeLang_Store_Equip", "ChangeLang_FishTank", "ChangeLang_Message", "ChangeLang_SellFish", "ChangeLang_PlayerInfo", "ChangeLang_Pause", "ChangeItemName" })
        {
            // The loaders are private, so they are found by name; a renamed loader makes GetMethod
            // return null and the Invoke throw.
            typeof(UI_SystemFont).GetMethod(load, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(font, null);
        }
        PopupManager popups = Make<PopupManager>();
        RF2UI_Popup_Control popup = Screen<RF2UI_Popup_Control>();
        popup.mPopupManager = popups;
        // The repair popup is built into the popup control and starts hidden; the repair-all tests
        // check that it opens and closes.
        popup.popup_Repair = Screen<RepairPanel>();
        popup.popup_Repair.gameObject.SetActive(false);
        popup.PopupPoint.transform.parent = new GameObject("UI Root_prefab_Popup").transform;

        FriendEvent friends = Make<FriendEvent>();
        // RF2UI_Control shares the FriendEvent object, and Fill then gives each of its unset parts
        // its own child.
        ui = friends.gameObject.AddComponent<RF2UI_Control>();
        Fill(ui, ui.transform);
        ui.mReelData = new GameObject("mReelData");
        // Two reel entries under mReelData, each with bucks set to 30.
        for (int i = 0; i < 2; i++)
        {
            ReelData reel = new GameObject("reel" + i).AddComponent<ReelData>();
            reel.bucks = 30;
            reel.transform.parent = ui.mReelData.transform;
        }
        // Three buff icon views; the item purchase test reads the count shown on the third.
        ui.BuffIconView_Grp = Enumerable.Range(0, 3).Select(i => new RF2UI_Control.BuffIconView { Root = new GameObject("buff"), goOn = new GameObject("on"), labCount = Make<UILabel>() }).ToArray();

        // The inventory screen is a bundle prefab (saved hidden) that the login loads into the manager.
        mgr = Make<ShopInvenMgr>();
        GameObject invenPrefab = Prefab("Assets/AB_Prefab/prefabs/ShopItem/", "Shop_Inven_new");
        // The prefab is hidden before Screen, so Screen restores it hidden.
        invenPrefab.SetActive(false);
        ShopInven inven = Screen<ShopInven>(invenPrefab);
        // Fill has already made the goDisplay entries, and slots 0 to 3 get the rod, line, lure
        // and reel views.
        Screen<InvenRod>(inven.goDisplay[0]);
        Screen<InvenLine>(inven.goDisplay[1]);
        Screen<InvenLure>(inven.goDisplay[2]);
        Screen<InvenReel>(inven.goDisplay[3]);
        inven.VFX_rod_repair = Screen<VFX_Repair>(Child(invenPrefab, "VFX_rod_repair")).gameObject;
        inven.VFX_line_repair = Screen<VFX_Repair>(Child(invenPrefab, "VFX_line_repair")).gameObject;
        inven.VFX_rod_upgrade = UpgradeEffect(invenPrefab, "VFX_rod_upgrade");
        inven.VFX_line_upgrade = UpgradeEffect(invenPrefab, "VFX_line_upgrade");
        foreach (GameObject grid in inven.Inven_Scroll_Grid)
        {
            grid.AddComponent<UIGrid>();
        }
        mgr.LoadShopInven();

        Player player = Player.Instance();
        // Reset clears the player first; then the test sets 1000 coins, 100 bucks, no gotcha
        // points, an owned-reel mask of 0 and rank 0.
        player.Reset();
        player.Coins = 1000;
        player.Bucks = 100;
        player.GotchaPoint = 0;
        player.MaxReelType = 0;
        player.rankMan.SetCurRank4001(0, 0, 0);
        SettingData.Instance().reelSkinType = 0;
        // LoadShopInven completes over later frames; the wait ends once the manager holds the
        // instance, which must be parented under it.
        Assert.True(RunUntil(() => mgr.shopInven != null));
        Assert.Same(mgr.transform, mgr.shopInven.transform.parent);
    }

    /// <summary>
    /// Builds an upgrade effect the way Screen does: hidden while VFX_Upgrade, its uv child with a
    /// MeshRenderer and its parts are set, then shown. Unlike Screen, it always ends active.
    /// </summary>
    private static GameObject UpgradeEffect(GameObject parent, string name)
    {
        GameObject upgrade = Child(parent, name);
        upgrade.SetActive(false);
        VFX_Upgrade vfx = upgrade.AddComponent<VFX_Upgrade>();
        vfx._UVgeo = Child(upgrade, "uv");
        vfx._UVgeo.AddComponent<MeshRenderer>();
        Fill(vfx, upgrade.transform);
        upgrade.SetActive(true);
        return upgrade;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The player owns rod 100 (worn to 12 of 20), line 200, 60 of lure 300 and reel 800, all
    /// equipped.
    /// </summary>
    private void Owned()
    {
        // Item indexes 1 to 4 are the ones the equip replies in these tests echo back as rodIndex,
        // lineIndex, lureIndex and reelIndex.
        Inven.SetRodData(100, 1L, 0, 12f, 0);
        Inven.SetLineData(200, 2L, 0, 20f, 0);
        Inven.SetLureData(300, 3L, 60);
        Inven.SetReelData(800, 4L);
        Inven.EquipDefalult();
    }

    private string Popup
    {
        // Returns the general popup's text while its root is active and null otherwise, so a check
        // for a given text fails when no popup is up.
        get { return ui.popup_control.Popup_General_Panel.Root.activeSelf ? ui.popup_control.Popup_General_Panel.text_Label.text : null; }
    }

    /// <summary>
    /// Opens the inventory on a tab as the lobby's equipment slot does, through the sell ratio
    /// request.
    /// </summary>
    private ShopInven OpenInven(int tab, int ratio = 50)
    {
        // The 5021 reply is queued before the request goes out; the ratio is a percentage, so 70
        // becomes a sellEquipmentRatio of 0.7.
        server.Replies[5021] = Ok("'ratio':" + ratio);
        mgr.ShowMyInven(tab);
        // Waits until the manager reports itself active, which happens after the ratio reply is
        // handled.
        Assert.True(RunUntil(() => mgr.IsActive));
        return mgr.shopInven;
    }

    private static string Field(string request, string name)
    {
        // Request bodies are JSON, and ToString turns numbers into text, so fields compare as "0"
        // or "101"; an absent field throws from the dictionary.
        Dictionary<string, object> body = Facebook.MiniJSON.Json.Deserialize(request) as Dictionary<string, object>;
        return body[name].ToString();
    }

    // ------------------------------------------------------------------ open

    [Fact]
    public void InventoryOpensOnTheAskedTabOnceTheSellRatioIsBack()
    {
        Lobby();
        Owned();

        ShopInven inven = OpenInven(0, ratio: 70);

        // Exactly one ratio request is sent per opening.
        Assert.Single(server.RequestsFor(5021));
        Assert.Equal(0.7f, mgr.sellEquipmentRatio, 3);
        Assert.True(inven.goDisplay[0].activeSelf);
        Assert.False(inven.goDisplay[1].activeSelf);
        Assert.False(ui.blockPanel.activeSelf);
        InvenRod rod = inven.goDisplay[0].GetComponent<InvenRod>();
        Assert.Equal(100, (int)rod.getSelectRod().id);
        Assert.Equal("Rod A", rod.labRodName.text);
        // Rod 100, worn to 12 of 20, costs 60, matching the 150, 12, 20 case in the repair-cost
        // theory: 150 × 8 / 20 = 60.
        Assert.Equal(60, rod.getRepairCost());
        Assert.Equal("60", rod.labRepairPriceValue.text);
    }
    // ------------------------------------------------------------------ buy

    private FishingShop OpenShopRods()
    {
        // Shop rod item prefab with a sprite and a child named root.
        Prefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemRod").AddComponent<UISprite>();
        new GameObject("root").transform.parent = ((GameObject)EngineLoop.Content["Assets/AB_Prefab/prefabs/ShopItem/ShopItemRod.prefab"]).transform;
        FishingShop shop = Screen<FishingShop>();
        // Grids get a UIGrid and scroll panels a UIScrollView by hand, as Fill does not add them.
        foreach (GameObject grid in shop.Shop_Scroll_Grid)
        {
            grid.AddComponent<UIGrid>();
        }
        foreach (UIPanel panel in shop.Panel_Scroll_View)
        {
            panel.gameObject.AddComponent<UIScrollView>();
        }
        Screen<ShopRod>(shop.goDisplay[0]);
        // Tab 0 is rods.
        shop.ChangeShopTab(0);
        return shop;
    }

    [Fact]
    public void OpeningAShopTabSpringsItsListToTheChosenItemAndStartsTheShopsHelpTalk()
    {
        Lobby();
        Owned();
        HelpMgr help = HelpMgr.Instance();
        // With help entry 8 marked complete, opening the shop starts talk 18.
        help.isCompleteHelp[8] = true;
        help.ChangeLang();
        // Rod 101 is the chosen item; the list springs to x -372, one 372-wide slot along, because
        // rod 101 is second.
        mgr.selectShopRodID = 101;

        FishingShop shop = OpenShopRods();

        Assert.True(help.CheckPlayingTalk(18));
        Assert.True(help.Help_Panel.activeSelf);
        Assert.Equal("Tutorial 19, step 1.", help.labTextValueTalk.text);
        Assert.True(RunUntil(() => shop.Panel_Scroll_View[0].transform.localPosition.x == -372f));
    }

    [Fact]
    public void BuyingARodInTheShopOwnsAndEquipsItFromTheReplyAndStoresTheLoadout()
    {
        Lobby();
        Owned();
        // Rank 3 is set so that rod 101 can be bought.
        Player.Instance().rankMan.SetCurRank4001(3, 0, 0);
        // The buy reply gives the new item index 555, which the follow-up equip request must
        // carry.
        server.Replies[5004] = Ok("'rIndex':555,'rCount':1,'SC':0,'bucks':100");
        server.Replies[5003] = Ok("'rodIndex':555,'lineIndex':2,'lureIndex':3,'reelIndex':4");
        FishingShop shop = OpenShopRods();
        ShopRod shopRod = shop.goDisplay[0].GetComponent<ShopRod>();

        // Moving the scroll view to -372 and reporting the change selects the second rod, 101.
        shop.Panel_Scroll_View[0].transform.localPosition = new Vector3(-372f, 0f, 0f);
        shop.ChangedScrollBarValue();
        Assert.Equal(101, (int)shopRod.getSelectRod().id);
        Assert.True(shopRod.Btn_Purchase_Coin.GetComponent<Collider>().enabled);
        // One grid child per rod in the table.
        Assert.Equal(3, shop.Shop_Scroll_Grid[0].transform.childCount);
        shop.OnClickBuy();

        // A purchase is followed by an equip request, so the wait is on 5003; the short run then
        // lets that reply land.
        Assert.True(RunUntil(() => server.RequestsFor(5003).Count == 1));
        EngineLoop.Run(0.2f);
        string buy = server.RequestsFor(5004).Single();
        // type 0 marks a rod, and btype 0 is the coin payment; coins end at the reply's SC of 0.
        Assert.Equal("0", Field(buy, "type"));
        Assert.Equal("101", Field(buy, "rID"));
        Assert.Equal("0", Field(buy, "btype"));
        Assert.Equal("1000101", Field(buy, "shopindex"));
        Assert.True(Inven.IsExistRod(101));
        Assert.Equal(0, Inven.GetRodCurCountByID(101));
        Assert.Equal(101, (int)Inven.GetEquipRodData().id);
        Assert.Equal(0, (int)Player.Instance().Coins);
        Assert.Equal("m10106", Popup);
        Assert.Equal("555", Field(server.RequestsFor(5003).Single(), "rIndex"));
        Assert.True(shopRod.goPurchase.activeSelf);
        Make<SoundManager>();

        // Confirming the done popup hides the purchase group and shows the can't-buy mark for the
        // rod now owned.
        ui.popup_control.OnClickGeneralPopup(new GameObject("2_positive_btn"));

        Assert.False(shopRod.goPurchase.activeSelf);
        Assert.True(shop.goImpossibleBuy.activeSelf);
    }

    [Fact]
    public void ShopGearAboveThePlayersRankShowsItsUnlockLevelAndPriceAndCannotBeBought()
    {
        // The shipped tables hold more rods, and the player stays at rank 0.
        Lobby(shippedGear: true);
        Owned();
        FishingShop shop = OpenShopRods();
        ShopRod shopRod = shop.goDisplay[0].GetComponent<ShopRod>();

        shop.Panel_Scroll_View[0].transform.localPosition = new Vector3(-372f, 0f, 0f);
        shop.ChangedScrollBarValue();

        // For a rod above the player's rank, the buy collider is off and the unlock rank shows as
        // FishTank entry 1 followed by the level.
        Assert.False(shopRod.Btn_Purchase_Coin.GetComponent<Collider>().enabled);
        Assert.True(shop.goUnlockRank.activeSelf);
        Assert.Equal("f1 4", shop.labUnlockRankValue.text);
        Assert.Equal("[00D900]+10[-]", shopRod.labCompareValue.text);

        // The top rod and line are sold for coins: at their coin price.
        shop.Panel_Scroll_View[0].transform.localPosition = new Vector3(-744f, 0f, 0f);
        shop.ChangedScrollBarValue();
        Assert.True(shopRod.Btn_Purchase_Coin.activeSelf);
        Assert.Equal("5000", shopRod.labCostCoin.text);
        Assert.Equal("f1 11", shop.labUnlockRankValue.text);
        // A line item prefab and view are added, then tab 1 is scrolled to its third line, which
        // is also priced at 5000 coins.
        new GameObject("root").transform.parent = Prefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemLine").transform;
        ShopLine shopLine = Screen<ShopLine>(shop.goDisplay[1]);
        shop.ChangeShopTab(1);
        shop.Panel_Scroll_View[1].transform.localPosition = new Vector3(-744f, 0f, 0f);
        shop.ChangedScrollBarValue();
        Assert.True(shopLine.Btn_Purchase_Coin.activeSelf);
        Assert.Equal("5000", shopLine.labCostCoin.text);
    }

    /// <summary>
    /// Calls the UI control's buy for the item's data; every test passes 0 as the second argument.
    /// </summary>
    private void Buy(string kind, int id)
    {
        if (kind == "rod") ui.BuyRod(Inven.GetRodDataFromID(id), 0);
        else if (kind == "lure") ui.BuyLure(Inven.GetLureDataFromID(id), 0);
        else ui.BuyReel(Inven.GetReelDataFromID(id), 0);
    }

    [Theory]
    [InlineData("rod", 101, "0", "1000101")]
    [InlineData("rod", 116, "1", "1000116")]
    [InlineData("lure", 337, "1", "1000337")]
    [InlineData("reel", 801, "1", "1000401")]
    public void PurchasesPayInTheCurrencyTheItemIsSoldFor(string kind, int id, string buyType, string shopIndex)
    {
        // btype is 1 for the items sold for bucks and 0 for rod 101's coins; the shop index is
        // 1000000 plus the id for rods and lures, but 1000401 for reel 801.
        Lobby();
        Owned();

        Buy(kind, id);

        Assert.True(RunUntil(() => server.RequestsFor(5004).Count == 1));
        string buy = server.RequestsFor(5004).Single();
        Assert.Equal(id.ToString(), Field(buy, "rID"));
        Assert.Equal(buyType, Field(buy, "btype"));
        Assert.Equal(shopIndex, Field(buy, "shopindex"));
    }

    [Theory]
    [InlineData("rod", 101, 999, 100, "m27")]
    [InlineData("rod", 116, 1000, 69, "m4")]
    public void PurchasesTheBalanceCannotCoverAskToRechargeInstead(string kind, int id, int coins, int bucks, string popup)
    {
        Lobby();
        Owned();
        // 999 coins fall short of rod 101 and 69 bucks fall short of rod 116. The popup asks to
        // recharge, nothing is sent and neither balance moves.
        Player.Instance().Coins = coins;
        Player.Instance().Bucks = bucks;

        Buy(kind, id);
        EngineLoop.Run(0.5f);

        Assert.Equal(popup, Popup);
        Assert.Empty(server.RequestsFor(5004));
        Assert.Equal(coins, (int)Player.Instance().Coins);
        Assert.Equal(bucks, (int)Player.Instance().Bucks);
    }

    [Fact]
    public void BoughtLuresAddOnlyWhatTheServersNewTotalIsAbove()
    {
        Lobby();
        Owned();
        // The server reports a new total of 75 and SC 990; the lure count ends at 75 from 60, and
        // coins take the reply's 990.
        server.Replies[5004] = Ok("'rIndex':9,'rCount':75,'SC':990,'bucks':100");

        Buy("lure", 300);

        Assert.True(RunUntil(() => server.RequestsFor(5003).Count == 1));
        Assert.Equal(75, Inven.GetRemainLureCount(300));
        Assert.Equal(300, Inven.m_iEquipLureID);
        Assert.Equal(990, (int)Player.Instance().Coins);
    }

    [Fact]
    public void BoughtReelSetsItsOwnedBitAndBecomesTheReelSkin()
    {
        Lobby();
        Owned();
        // After the reply, the owned-reel mask becomes 1, reel 801 is both the skin and the
        // equipped reel, and bucks take the reply's 70.
        server.Replies[5004] = Ok("'rIndex':21,'rCount':1,'SC':1000,'bucks':70");

        Buy("reel", 801);

        Assert.True(RunUntil(() => server.RequestsFor(5003).Count == 1));
        Assert.Equal(1, Player.Instance().MaxReelType);
        Assert.Equal(1, SettingData.Instance().reelSkinType);
        Assert.True(Inven.IsExistReel(801));
        Assert.Equal(801, Inven.GetEquipReelData().id);
        Assert.Equal(70, (int)Player.Instance().Bucks);
    }
    // ------------------------------------------------------------------ inventory: equip, repair, upgrade, sell

    /// <summary>
    /// The inventory prefab holds one slot per rod, named item_NN_ID, which the screen lines up
    /// with the inventory list when it opens.
    /// </summary>
    private void RodSlots()
    {
        // Slots named item_0N_ID; the sell test expects one slot fewer after rod 101 is sold.
        int[] ids = { 100, 101, 116 };
        for (int i = 0; i < ids.Length; i++)
        {
            new GameObject("item_0" + i + "_" + ids[i]).transform.parent = mgr.shopInven.Inven_Scroll_Grid[0].transform;
        }
    }

    private static void Select(ShopInven inven, int tab, int index)
    {
        // Rod and line slots are 372 wide and lure and reel slots 420; x is minus the width times
        // the index, so reel index 1 sits at -420.
        inven.Panel_Scroll_View[tab].transform.localPosition = new Vector3(tab < 2 ? -372f * index : -420f * index, 0f, 0f);
        inven.ChangedScrollBarValue();
    }

    [Fact]
    public void EquippingARodInTheInventorySendsItsItemIndexAndShowsItEquipped()
    {
        Lobby();
        Owned();
        // Rod 101, item index 7, is owned but not equipped, so its equip group shows.
        Inven.SetRodData(101, 7L, 0, 20f, 0);
        server.Replies[5003] = Ok("'rodIndex':7,'lineIndex':2,'lureIndex':3,'reelIndex':4");
        ShopInven inven = OpenInven(0);
        InvenRod invenRod = inven.goDisplay[0].GetComponent<InvenRod>();
        Select(inven, 0, 1);
        Assert.True(invenRod.goEquipGrp.activeSelf);

        inven.OnclickEquipRod();

        Assert.True(RunUntil(() => server.RequestsFor(5003).Count == 1));
        EngineLoop.Run(0.2f);
        string equip = server.RequestsFor(5003).Single();
        // type 0 marks a rod, and rIndex carries item index 7, not the id.
        Assert.Equal("0", Field(equip, "type"));
        Assert.Equal("7", Field(equip, "rIndex"));
        Assert.Equal(101, (int)Inven.GetEquipRodData().id);
        Assert.True(invenRod.goEquippedGrp.activeSelf);
        Assert.False(invenRod.goEquipGrp.activeSelf);
    }

    [Fact]
    public void RepairingARodPlaysTheEffectThenRestoresItFromTheServersReply()
    {
        Lobby();
        Owned();
        server.Replies[5000] = Ok("'SC':940,'coin':100");
        ShopInven inven = OpenInven(0);
        InvenRod invenRod = inven.goDisplay[0].GetComponent<InvenRod>();

        // The effect plays and the store refuses to close once repair starts; both end when the
        // reply restores full durability.
        inven.OnclickRepairRod();
        Assert.True(inven.VFX_rod_repair.activeSelf);
        Assert.True(mgr.ISCanNotCloseStore);

        Assert.True(RunUntil(() => Inven.GetRodDataFromID(100).CurDuration == 20f));
        string repair = server.RequestsFor(5000).Single();
        Assert.Equal("0", Field(repair, "type"));
        Assert.Equal("100", Field(repair, "id"));
        Assert.Equal("0", Field(repair, "rtype"));
        Assert.False(inven.VFX_rod_repair.activeSelf);
        Assert.False(mgr.ISCanNotCloseStore);
        // Coins take the reply's SC of 940.
        Assert.Equal(940, (int)Player.Instance().Coins);
        Assert.Equal("m12", Popup);
        Assert.Equal(0, invenRod.getRepairCost());
    }

    [Theory]
    [InlineData(12f, 59, "m27")]
    [InlineData(20f, 1000, "m29")]
    public void RepairIsRefusedWithoutTheCoinsOrWithNothingToRepair(float durability, int coins, string popup)
    {
        Lobby();
        Owned();
        // 59 coins fall short of the 60 repair cost (m27); at 20 of 20 nothing is worn (m29). The
        // 2.5 seconds give any delayed request or effect time to show.
        Inven.GetRodDataFromID(100).CurDuration = durability;
        Player.Instance().Coins = coins;
        ShopInven inven = OpenInven(0);

        inven.OnclickRepairRod();
        EngineLoop.Run(2.5f);

        Assert.Equal(popup, Popup);
        Assert.False(inven.VFX_rod_repair.activeSelf);
        Assert.Empty(server.RequestsFor(5000));
    }

    [Fact]
    public void UpgradingARodSpendsASpareAndRaisesItsLevelAndPowerFromTheReply()
    {
        Lobby();
        Owned();
        // Rod 100 is unworn with one spare, so the upgrade button is live; the cost of 10 is a
        // tenth of the 100-coin price at level 0.
        Inven.SetRodData(100, 1L, 0, 20f, 1);
        // curCount 0 in the reply leaves no spare, which turns the upgrade collider off, and token
        // 10 becomes the gotcha points.
        server.Replies[5001] = Ok("'SC':990,'coin':100,'curCount':0,'getToken':10,'token':10");
        ShopInven inven = OpenInven(0);
        InvenRod invenRod = inven.goDisplay[0].GetComponent<InvenRod>();
        Assert.Equal(10, invenRod.getUpgradeCost());
        Assert.True(invenRod.upgradeBtn.GetComponent<Collider>().enabled);

        inven.OnClickUpgradeRod();

        Assert.True(RunUntil(() => Inven.GetRodDataFromID(100).UpgradeLevel == 1));
        string upgrade = server.RequestsFor(5001).Single();
        Assert.Equal("0", Field(upgrade, "type"));
        Assert.Equal("100", Field(upgrade, "id"));
        RodData rod = Inven.GetRodDataFromID(100);
        Assert.Equal(12, (int)rod.power);
        Assert.Equal(0, rod.CurCount);
        Assert.Equal(10, (int)Player.Instance().GotchaPoint);
        Assert.Equal(990, (int)Player.Instance().Coins);
        Assert.Equal("m36", Popup);
        Assert.False(invenRod.upgradeBtn.GetComponent<Collider>().enabled);
    }

    [Theory]
    [InlineData(1000, 0, 100)]
    [InlineData(1000, 3, 400)]
    [InlineData(1000, 4, 1000)]
    [InlineData(999, 4, 999)]
    public void UpgradePriceIsATenthOfThePricePerLevelPlusHalfFromTheFifth(int coins, int level, int price)
    {
        // 1000 at level 0 costs 100. At level 3 it is 100 × 4 = 400, and at level 4 it is 100 × 5
        // plus half of 1000, giving 1000. 999 at level 4 gives 999, so neither the tenth nor the
        // half is rounded down.
        Lobby();

        Assert.Equal(price, mgr.shopInven.GetUpgradePrice(coins, level));
    }

    [Theory]
    [InlineData(300f, 7.2f, 10f, 90)]
    [InlineData(150f, 12f, 20f, 60)]
    [InlineData(150f, 20f, 20f, 0)]
    public void RepairCostChargesEachStartedPointOfLostDurability(float fullPrice, float durability, float max, int cost)
    {
        Lobby();
        // A started point is charged whole: 300 over 10 with 7.2 left loses 2.8, charged as 3
        // points at 30 each = 90. 150 over 20 at 12 is 8 × 7.5 = 60, and full durability costs 0.
        RodData rod = new RodData { repairMaxPrice = fullPrice, CurDuration = durability, CurMaxDuration = max };
        LineData line = new LineData { repairMaxPrice = fullPrice, CurDuration = durability, CurMaxDuration = max };

        // The UI control's rod and line costs and the inventory's price must agree on every case.
        Assert.Equal(cost, ui.GetRodRepairCost(rod)[0]);
        Assert.Equal(cost, ui.GetLineRepairCost(line)[0]);
        Assert.Equal(cost, mgr.shopInven.GetRepairPrice(fullPrice, durability, max));
    }

    private SellEquipment_Panel SellPanelPrefab()
    {
        // Sell popup prefab under Popup2, made with a UIPanel and filled by Screen.
        GameObject prefab = Prefab("Assets/AB_Prefab/Popup2/", "SellEquipment", typeof(UIPanel));
        return Screen<SellEquipment_Panel>(prefab);
    }

    private static GameObject Button(string name)
    {
        return new GameObject(name);
    }

    [Fact]
    public void SellingAnUpgradedRodRefundsPriceAndUpgradesAtTheRatioAndTakesItOut()
    {
        Lobby();
        Owned();
        // Rod 101 at item index 7, upgraded twice, with full durability.
        Inven.SetRodData(101, 7L, 2, 20f, 0);
        server.Replies[5020] = Ok("'rCount':0,'SC':1650");
        SellPanelPrefab();
        RodSlots();
        ShopInven inven = OpenInven(0, ratio: 50);
        Select(inven, 0, 1);

        inven.OnClickSellRod();
        SellEquipment_Panel panel = UnityEngine.Object.FindObjectOfType<SellEquipment_Panel>();
        // At ratio 50 the refund fits (1000 price + 100 + 200 for the two upgrades) × 0.5 = 650.
        Assert.Equal("650", panel.labSellPrice_RodLine.text);
        panel.OnClickSellEquipment(Button("3_positive_btn"));
        // The inventory cannot close while the sale is pending.
        Assert.False(inven.IsPossClose());

        Assert.True(RunUntil(() => panel.goSellDone.activeSelf));
        string sell = server.RequestsFor(5020).Single();
        Assert.Equal("0", Field(sell, "type"));
        Assert.Equal("101", Field(sell, "rID"));
        // Rods sell one at a time, so scount is 1.
        Assert.Equal("1", Field(sell, "scount"));
        Assert.Equal(1650, (int)Player.Instance().Coins);

        // Confirming the done popup removes rod 101 from the inventory and its slot from the grid,
        // and rod 100 stays equipped.
        panel.OnClickSellEquipment(Button("3_positive_btn"));

        Assert.Null(Inven.GetRodDataFromID(101));
        Assert.Equal(2, inven.Inven_Scroll_Grid[0].transform.childCount);
        Assert.Equal(100, (int)Inven.GetEquipRodData().id);
        Assert.True(inven.IsPossClose());
    }

    [Fact]
    public void LuresSellInBlocksOfFiftyAndKeepTheCountTheServerLeaves()
    {
        Lobby();
        Owned();
        server.Replies[5020] = Ok("'rCount':10,'SC':1005");
        SellPanelPrefab();
        ShopInven inven = OpenInven(2, ratio: 50);
        Assert.Equal(300, (int)inven.goDisplay[2].GetComponent<InvenLure>().getSelectLure().id);

        inven.OnClickSellLure();
        SellEquipment_Panel panel = UnityEngine.Object.FindObjectOfType<SellEquipment_Panel>();
        // The plus button raises the lure count to a block of 50, with a sale price of 5.
        panel.OnClickSellEquipment(Button("6_PlusButton"));
        Assert.Equal("50", panel.labSellCount_Lure.text);
        Assert.Equal("5", panel.labSellPrice_Lure.text);
        panel.OnClickSellEquipment(Button("3_positive_btn"));

        Assert.True(RunUntil(() => panel.goSellDone.activeSelf));
        Assert.Equal("50", Field(server.RequestsFor(5020).Single(), "scount"));
        // The server leaves 10 of the 60, and the inventory takes that count.
        Assert.Equal(10, Inven.GetRemainLureCount(300));
        panel.OnClickSellEquipment(Button("2_X_btn"));

        // With 10 left, under one block of 50, opening the sale again shows m10128 instead.
        inven.OnClickSellLure();
        Assert.Equal("m10128", Popup);
    }
    // ------------------------------------------------------------------ reel equip and skin

    private static ReelSkin ReelSkinOnScreen()
    {
        // Builds a reel skin with Reel and Handle groups, each holding Idle and Flick sets of five
        // children; the tests expect the Idle child whose index is the skin type to be the one
        // shown.
        GameObject go = new GameObject("ReelSkin");
        go.SetActive(false);
        ReelSkin skin = go.AddComponent<ReelSkin>();
        skin.reelObject_grp = new GameObject[2];
        string[] parts = { "Reel", "Handle" };
        for (int g = 0; g < 2; g++)
        {
            skin.reelObject_grp[g] = new GameObject(parts[g]);
            skin.reelObject_grp[g].transform.parent = go.transform;
            foreach (string state in new[] { "_Idle", "_Flick" })
            {
                GameObject set = new GameObject(parts[g] + state);
                set.transform.parent = skin.reelObject_grp[g].transform;
                for (int i = 0; i < 5; i++)
                {
                    new GameObject(parts[g] + "_0" + i).transform.parent = set.transform;
                }
            }
        }
        go.SetActive(true);
        return skin;
    }

    [Fact]
    public void EquippingAReelKeepsItAsTheReelSkinAndTheReplyReskinsTheReel()
    {
        Lobby();
        Owned();
        Inven.SetReelData(801, 21L);
        server.Replies[5003] = Ok("'rodIndex':1,'lineIndex':2,'lureIndex':3,'reelIndex':21");
        ReelSkin skin = ReelSkinOnScreen();
        Transform idle = skin.reelObject_grp[0].transform.FindChild("Reel_Idle");
        Assert.True(idle.GetChild(0).gameObject.activeSelf);
        ShopInven inven = OpenInven(3);
        // Reel slot index 1 is reel 801.
        Select(inven, 3, 1);

        inven.OnclickEquipReel();

        Assert.True(RunUntil(() => Inven.GetEquipReelData().id == 801 && server.RequestsFor(5003).Count == 1));
        EngineLoop.Run(0.2f);
        // type 3 marks a reel, and rIndex is its item index 21.
        Assert.Equal("3", Field(server.RequestsFor(5003).Single(), "type"));
        Assert.Equal("21", Field(server.RequestsFor(5003).Single(), "rIndex"));
        Assert.Equal(1, SettingData.Instance().reelSkinType);
        Assert.Equal(1, skin.skinType);
        // The reply reskins the Reel_Idle set from child 0 to child 1.
        Assert.True(idle.GetChild(1).gameObject.activeSelf);
        Assert.False(idle.GetChild(0).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(0, 1, false)]
    [InlineData(1, 1, true)]
    [InlineData(0, 0, true)]
    public void ShopReelsCountAsOwnedByTheirBitInTheOwnedReelMask(int ownedMask, int index, bool owned)
    {
        Lobby();
        Owned();
        // Mask 0 leaves reel index 1 buyable, mask 1 makes it owned, and reel index 0 counts as
        // owned even with mask 0.
        Player.Instance().MaxReelType = ownedMask;
        Prefab("Assets/AB_Prefab/prefabs/ShopItem/", "ShopItemReel");
        new GameObject("root").transform.parent = ((GameObject)EngineLoop.Content["Assets/AB_Prefab/prefabs/ShopItem/ShopItemReel.prefab"]).transform;
        FishingShop shop = Screen<FishingShop>();
        foreach (GameObject grid in shop.Shop_Scroll_Grid)
        {
            grid.AddComponent<UIGrid>();
        }
        ShopReel shopReel = Screen<ShopReel>(shop.goDisplay[3]);
        shop.ChangeShopTab(3);

        shop.Panel_Scroll_View[3].transform.localPosition = new Vector3(-420f * index, 0f, 0f);
        shop.ChangedScrollBarValue();

        Assert.Equal(800 + index, shopReel.getSelectReel().id);
        Assert.Equal(owned, shopReel.goImpossible.activeSelf);
        Assert.Equal(!owned, shopReel.goPurchase.activeSelf);
    }

    // ------------------------------------------------------------------ close

    [Fact]
    public void InventoryClosesOnlyOnceNoEffectHoldsItAndTheSellPopupIsClosed()
    {
        Lobby();
        Owned();
        SellPanelPrefab();
        ShopInven inven = OpenInven(0);
        inven.Panel_Scroll_View[0].gameObject.AddComponent<UIScrollView>();
        inven.OnClickSellRod();
        // With this flag set, close is refused and the sell popup stays open.
        mgr.ISCanNotCloseStore = true;

        inven.OnClickClose();
        Assert.True(mgr.IsActive);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<SellEquipment_Panel>());

        mgr.ISCanNotCloseStore = false;
        // With the flag cleared, the first close only shuts the sell popup, which is gone after a
        // frame; the manager closes on the next press.
        inven.OnClickClose();
        EngineLoop.Step();
        Assert.True(mgr.IsActive);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SellEquipment_Panel>());

        inven.OnClickClose();
        Assert.False(mgr.IsActive);
    }

    // ------------------------------------------------------------------ all repair (equipment window)

    private EquipmentWindow Window()
    {
        EquipmentWindow window = Screen<EquipmentWindow>();
        // Each model point already holds an object, and a frame lets the window start.
        new GameObject("old rod").transform.parent = window.trf_Rod_Point;
        new GameObject("old line").transform.parent = window.trf_Line_Point;
        window.BTN_arrow_Sprite.gameObject.AddComponent<BoxCollider>();
        EngineLoop.Step();
        return window;
    }

    [Fact]
    public void RepairAllPaysForRodAndLineTogetherAndRestoresBoth()
    {
        Lobby();
        Owned();
        Inven.GetLineDataFromID(200).CurDuration = 15f;
        server.Replies[5009] = Ok("'SC':790,'coin':100");
        EquipmentWindow window = Window();
        // Repair all charges 98 for the rod at 12 of 20 and the line at 15 of 20 together.
        Assert.Equal("98", window.Label_Coin_Cost.text);

        window.OnClickBTN_AllRepair(Button("220_2_0_orange_btn"));
        RepairPanel repair = ui.popup_control.popup_Repair;
        Assert.True(repair.gameObject.activeSelf);
        Assert.Equal("98", repair.labCost.text);
        // The repair popup shows the same cost, and its positive button sends 5009 with both ids.
        repair.OnClickButton(Button("2_positive_btn"));

        Assert.True(RunUntil(() => Inven.GetLineDataFromID(200).CurDuration == 20f));
        string request = server.RequestsFor(5009).Single();
        Assert.Equal("100", Field(request, "rid"));
        Assert.Equal("200", Field(request, "lid"));
        Assert.Equal("0", Field(request, "rtype"));
        Assert.Equal(20f, Inven.GetRodDataFromID(100).CurDuration);
        Assert.Equal(790, (int)Player.Instance().Coins);
        Assert.Equal("m12", Popup);
        Assert.False(repair.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(12f, 59, "m27")]
    [InlineData(20f, 1000, "m29")]
    public void RepairAllIsRefusedWithoutTheCoinsOrWithNothingWorn(float rodDurability, int coins, string popup)
    {
        Lobby();
        Owned();
        // 59 coins fall short of the joint cost (m27); with the rod at 20 and the line left at 20
        // by Owned, nothing is worn (m29).
        Inven.GetRodDataFromID(100).CurDuration = rodDurability;
        Player.Instance().Coins = coins;
        EquipmentWindow window = Window();

        window.OnClickBTN_AllRepair(Button("220_2_0_blue_btn"));
        EngineLoop.Run(0.5f);

        Assert.Equal(popup, Popup);
        Assert.False(ui.popup_control.popup_Repair.gameObject.activeSelf);
        Assert.Empty(server.RequestsFor(5009));
    }

    // ------------------------------------------------------------------ packages and items

    [Fact]
    public void BuyingAPackageWithBucksSendsItsIdThenHandsOutRodLineAndLuresInTurn()
    {
        Lobby();
        Owned();
        server.Replies[6018] = Ok("'myBucks':40,'myCoin':1000,'rod_id':101,'rod_index':31,'line_id':200,'line_index':32,'lure_id':300,'lure_index':33,'lure_count':20,'plus_rod_coin':1,'plus_line_coin':1");
        GameObject getItemGo = new GameObject("GetItemUI");
        // Kept hidden until its result view is attached, so GetItemUI wakes with it.
        getItemGo.SetActive(false);
        GetItemUI getItem = Screen<GetItemUI>(getItemGo);
        getItem.result = Screen<GetItemResult>(new GameObject("GetItemResult"));
        getItem.result.gameObject.AddComponent<BoxCollider>();
        getItemGo.SetActive(true);
        // Package 7 costs 60 bucks, and storeVer 3 must go out with the request.
        mgr.packageList.Add(new PackageData { packageID = 7, rodID = 101, lineID = 200, lureID = 300, bucks = 60 });
        mgr.storeVer = 3;

        mgr.BuyPackage(0);

        Assert.True(RunUntil(() => getItem.bgWindow.activeSelf));
        string buy = server.RequestsFor(6018).Single();
        Assert.Equal("7", Field(buy, "packageID"));
        Assert.Equal("3", Field(buy, "storeVer"));
        Assert.Equal(40, (int)Player.Instance().Bucks);
        Assert.True(Inven.IsExistRod(101));
        Assert.Equal(31L, (long)Inven.GetRodDataFromID(101).longIndex);
        Assert.Equal("Rod B", getItem.result.equipName.text);

        // Each OK shows the next item: the rod, then the line, then the lures (60 + 20 = 80); the
        // last OK closes the window with m40.
        getItem.result.OnClickOK();
        Assert.Equal("Line", getItem.result.equipName.text);
        getItem.result.OnClickOK();
        Assert.Equal(80, Inven.GetRemainLureCount(300));
        getItem.result.OnClickOK();
        Assert.False(getItem.bgWindow.activeSelf);
        Assert.Equal("m40", Popup);
    }

    [Fact]
    public void PackagesTheBucksCannotCoverAskToRechargeInstead()
    {
        Lobby();
        Owned();
        // 101 bucks against the player's 100 gives m4, no 6018 request and unchanged bucks.
        mgr.packageList.Add(new PackageData { packageID = 7, rodID = 101, bucks = 101 });

        mgr.BuyPackage(0);
        EngineLoop.Run(0.5f);

        Assert.Equal("m4", Popup);
        Assert.Empty(server.RequestsFor(6018));
        Assert.Equal(100, (int)Player.Instance().Bucks);
    }

    [Fact]
    public void ItemPurchaseCountsOnlyAsFarAsTheBucksReachThenBuysTheChosenCount()
    {
        Lobby();
        Owned();
        Player.Instance().Bucks = 25;
        Player.Instance().Energy = 30;
        server.Replies[5006] = Ok("'SC':1000,'energy':30,'bucks':5,'itemAmounts':[2,0,0]");
        ItemPurchasePopup popup = Screen<ItemPurchasePopup>();

        popup.ShowPopup(0, 10);
        // Plus 1, plus 10 and minus 10 end at 2, what 25 bucks cover at 10 each, for a shown price
        // of 20.
        popup.OnClickPlus1();
        popup.OnClickPlus10();
        popup.OnClickMinus10();
        Assert.Equal("2", popup.labCountValue1.text);
        Assert.Equal("20", popup.labPrice.text);
        popup.OnClickPurchase();

        // itemAmounts [2,0,0] gives item 408 a count of 2, which the third buff icon shows; bucks
        // take the reply's 5.
        Assert.True(RunUntil(() => Inven.GetItemCountFromID(408) == 2));
        string buy = server.RequestsFor(5006).Single();
        Assert.Equal("2", Field(buy, "type"));
        Assert.Equal("1000700", Field(buy, "shopindex"));
        Assert.Equal("2", Field(buy, "bcount"));
        Assert.Equal(5, (int)Player.Instance().Bucks);
        Assert.Equal("2", ui.BuffIconView_Grp[2].labCount.text);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(100, -100, true)]
    [InlineData(100, -101, false)]
    [InlineData(0, 5, true)]
    public void BalanceChecksOnlyTellWhetherTheBalanceStaysAtZeroOrMore(int balance, int delta, bool enough)
    {
        // Only Player is used. Both checks report whether balance + delta stays at 0 or above and
        // leave the balance unchanged: 100 - 100 passes, 100 - 101 fails and 0 + 5 passes.
        Player player = Player.Instance();
        player.Coins = balance;
        player.Bucks = balance;

        Assert.Equal(enough, player.Change_Coins_Check(delta));
        Assert.Equal(enough, player.Change_Bucks(delta));
        Assert.Equal(balance, (int)player.Coins);
        Assert.Equal(balance, (int)player.Bucks);
    }

    [Fact]
    public void SellFishPanelSendsItsButtonsToThePopupControl()
    {
        Lobby();
        GameObject go = new GameObject("SellFish");
        // The object is hidden while fields are set so the panel wakes with them; UI_FontText
        // holds a null entry at index 1.
        go.SetActive(false);
        SellFish_Panel panel = go.AddComponent<SellFish_Panel>();
        panel.Popup_SellFish_Panel = new Class_Popup_SellFish_Panel();
        panel.btn_message = new[] { go.AddComponent<UIButtonMessage>() };
        panel.UI_FontText = new[] { Make<UILabel>(), null, Make<UILabel>() };

        go.SetActive(true);

        // On waking, the button message targets the popup control's OnClickSellFish, the panel's
        // class is handed to the popup control, and label 2 reads SellFish entry 2.
        Assert.Same(ui.popup_control.gameObject, panel.btn_message[0].target);
        Assert.Equal("OnClickSellFish", panel.btn_message[0].functionName);
        Assert.Same(panel.Popup_SellFish_Panel, ui.popup_control.Popup_SellFish_Panel);
        Assert.Equal("h2", panel.UI_FontText[2].text);
    }
    [Fact]
    public void UpgradingALineToLevelTenCountsTowardTheLevelTenLineAchievement()
    {
        Lobby();
        Owned();
        Inven.SetLineData(200, 2L, 8, 20f, 9);
        server.Replies[5001] = Ok("'SC':860,'coin':100,'curCount':0,'getToken':10,'token':10");
        // The counters are read first so that only this upgrade's change is checked: lines rise by
        // one and rods stay the same.
        int rods = GameCenterData.lv10RodCount;
        int lines = GameCenterData.lv10LineCount;
        ShopInven inven = OpenInven(1);
        Assert.Equal(140, inven.goDisplay[1].GetComponent<InvenLine>().getUpgradeCost());

        inven.OnClickUpgradeLine();

        Assert.True(RunUntil(() => Inven.GetLineDataFromID(200).UpgradeLevel == 9));
        Assert.Equal("1", Field(server.RequestsFor(5001).Single(), "type"));
        Assert.Equal(28f, (float)Inven.GetLineDataFromID(200).tension);
        Assert.Equal(lines + 1, GameCenterData.lv10LineCount);
        Assert.Equal(rods, GameCenterData.lv10RodCount);
    }
    [Fact]
    public void PackageTabShowsTheListItAsksForWithTheNamesOfItsItemsAndKeepsTheStoreVersionForThePurchase()
    {
        Lobby();
        Owned();
        // The list reply carries store version 5 and event flag 1, which the later purchase must
        // send back.
        server.Replies[6016] = Ok("'packageStoreList':[{'packageID':7,'packageName':'Starter','rodID':101,'lineID':200,'lureID':300,'lureCount':20,'bucks':60,'sale':10}],'storeVer':5,'eventFlag':1");
        string path = "Assets/AB_Prefab/prefabs/ShopItem/";
        // Package item, inner list and one inner item prefab per kind, for the tab to build from.
        Screen<PackageItem>(Prefab(path, "PackageItem"));
        GameObject inner = Prefab(path, "PackageInner", typeof(UIScrollView));
        Screen<PackageInner>(inner).mGrid = Child(inner, "grid").AddComponent<UIGrid>();
        foreach (string kind in new[] { "Rod", "Line", "Lure" })
        {
            Screen<PackageInnerItem>(Prefab(path, "PackageInner_Item_" + kind + "_New"));
        }
        FishingShop shop = Screen<FishingShop>();
        foreach (GameObject grid in shop.Shop_Scroll_Grid)
        {
            grid.AddComponent<UIGrid>();
        }
        ShopPackage package = Screen<ShopPackage>(shop.goDisplay[4]);

        // The side tab is clicked by name, and its list request carries storeVer 0.
        shop.OnClickSideTab(new GameObject("185_4_Tacklebox_deActive"));

        Assert.True(RunUntil(() => package.labPackageName.text == "Starter"));
        Assert.Equal("0", Field(server.RequestsFor(6016).Single(), "storeVer"));
        Assert.Equal("60", package.labPrice.text);
        // A sale of 10 shows as 10%.
        Assert.Equal("10%", package.labDiscountValue.text);
        Assert.Equal(1, shop.Shop_Scroll_Grid[4].transform.childCount);
        PackageInnerItem[] items = package.goInner.GetComponentsInChildren<PackageInnerItem>();
        Assert.Equal(3, items.Length);
        Assert.Equal("Rod B", items[0].Rod_grp.labName.text);
        Assert.Equal("Line", items[1].Line_grp.labName.text);
        Assert.Equal("Lure", items[2].Lure_grp.labName.text);
        Assert.Equal("X 20", items[2].Lure_grp.labCount.text);
        // The list went stale: the purchase is refused (-1) and the open tab shows the list asked again.
        server.Replies[6018] = J("{'ret':-1,'error':0,'data':null}");
        server.Replies[6016] = Ok("'packageStoreList':[{'packageID':7,'packageName':'Starter','rodID':101,'lineID':200,'lureID':300,'lureCount':20,'bucks':70,'sale':0}],'storeVer':6,'eventFlag':1");
        shop.OnClickBuy();
        Assert.True(RunUntil(() => server.RequestsFor(6018).Count == 1));
        // The refused purchase still carried version 5 and flag 1 from the first list.
        Assert.Equal("5", Field(server.RequestsFor(6018)[0], "storeVer"));
        Assert.Equal("1", Field(server.RequestsFor(6018)[0], "eventFlag"));
        // The second list brings version 6, price 70 and no sale, so the discount group hides.
        Assert.True(RunUntil(() => server.RequestsFor(6016).Count == 2 && mgr.storeVer == 6));
        Assert.Equal("70", package.labPrice.text);
        Assert.False(package.goDiscount.activeSelf);
    }
    [Theory]
    [InlineData(0, 0)]
    [InlineData(2, 0)]
    [InlineData(-1, 1)]
    public void RefusedPackagePurchaseShowsTheFailureAndAStaleListIsAskedForAgain(int ret, int listRequests)
    {
        Lobby();
        Owned();
        // ret 0 and 2 only show m32, while ret -1 also asks for the list again with the event flag
        // 2 set below; bucks and inventory stay as they were.
        server.Replies[6018] = J("{'ret':" + ret + ",'error':0,'data':null}");
        mgr.packageList.Add(new PackageData { packageID = 7, rodID = 101, bucks = 60 });
        mgr.eventFlag = 2;

        mgr.BuyPackage(0);
        Assert.True(RunUntil(() => Popup == "m32"));
        EngineLoop.Run(0.5f);

        Assert.Equal(listRequests, server.RequestsFor(6016).Count);
        // When no list request went out, the flag check is skipped.
        Assert.True(listRequests == 0 || Field(server.RequestsFor(6016)[0], "eventFlag") == "2");
        Assert.Equal(100, (int)Player.Instance().Bucks);
        Assert.False(Inven.IsExistRod(101));
    }

    [Fact]
    public void AStalePackageListIsReplacedByTheServersListAndTheShopUnblocks()
    {
        Lobby();
        Owned();
        server.Replies[6018] = J("{'ret':-1,'error':0,'data':null}");
        // The new list holds only package 8, at version 2.
        server.Replies[6016] = J("{'ret':1,'error':0,'data':{'packageStoreList':[{'packageID':8,'rodID':101,'bucks':50}],'storeVer':2,'eventFlag':0}}");
        mgr.packageList.Add(new PackageData { packageID = 7, rodID = 101, bucks = 60 });

        mgr.BuyPackage(0);

        Assert.True(RunUntil(() => mgr.packageList.Count == 1 && mgr.packageList[0].packageID == 8));
        // The block panel is down once the new list is in.
        Assert.False(RF2UI_Control.instance().blockPanel.activeSelf);
    }

    // ------------------------------------------------------------------ line and lure panels

    private FishingShop OpenShopTab(int tab, string item)
    {
        // Item prefab with a root child; tab 1 gets a ShopLine view and any other tab a ShopLure.
        new GameObject("root").transform.parent = Prefab("Assets/AB_Prefab/prefabs/ShopItem/", item).transform;
        FishingShop shop = Screen<FishingShop>();
        foreach (GameObject grid in shop.Shop_Scroll_Grid)
        {
            grid.AddComponent<UIGrid>();
        }
        if (tab == 1) Screen<ShopLine>(shop.goDisplay[1]);
        else Screen<ShopLure>(shop.goDisplay[2]);
        shop.ChangeShopTab(tab);
        return shop;
    }

    [Fact]
    public void ShopLinePanelShowsGradeTensionDiffSnapDistanceAndTheBuyStateOfTheLine()
    {
        Lobby();
        Owned();
        FishingShop shop = OpenShopTab(1, "ShopItemLine");
        ShopLine line = shop.goDisplay[1].GetComponent<ShopLine>();
        // On opening, the first line shows the cannot-buy group with Store entry 18 as the limit
        // text.
        Assert.True(line.goImpossible.activeSelf);
        Assert.Equal("s18", line.labLimitBuy.text);

        shop.Panel_Scroll_View[1].transform.localPosition = new Vector3(-372f, 0f, 0f);
        shop.ChangedScrollBarValue();

        Assert.Equal(216, (int)line.getSelectLine().id);
        Assert.Equal("2/2", line.labItemIndex.text);
        Assert.Equal("grade_d", line.sprGrade.spriteName);
        Assert.Equal(new[] { true, true, true, false, false }, line.sprStar.Take(5).Select(s => s.gameObject.activeSelf));
        // Three stars show, the third as a half star.
        Assert.Equal("shop_star_half", line.sprStar[2].spriteName);
        Assert.Equal("[00D900]+6[-]", line.labCompareValue.text);
        Assert.Equal("25", line.labDur.text);
        // Distance 45 is zero-padded to three digits before the ft text.
        Assert.Equal("045 ft", line.labMaxDistance.text);
        Assert.Equal("40", line.labCostBucks.text);
        Assert.True(line.goPurchase.activeSelf && line.Btn_Purchase_Bucks.activeSelf);
        Assert.False(line.Btn_Purchase_Coin.activeSelf);
        Assert.False(line.Btn_Purchase_Bucks.GetComponent<Collider>().enabled);
        Assert.Equal("f1 6", shop.labUnlockRankValue.text);
    }

    [Fact]
    public void ShopLurePanelShowsTheCatchableGradesOwnedCountFirstBonusAndPriceButton()
    {
        Lobby();
        Owned();
        // The lure model prefab is given a VFX_LureParticle built by Screen.
        Screen<VFX_LureParticle>((GameObject)EngineLoop.Content["Assets/AB_Prefab/Lure_prefab/u.prefab"]);
        LureData bucksLure = Inven.GetLureDataFromID(337);
        // Lure 337's loaded data is edited: a 0.25 reel bonus shows as r +25%, and rank 5 shows as
        // unlock level 6.
        bucksLure.reelPerfPlus = 0.25f;
        bucksLure.powerPlus = 3;
        bucksLure.rank = 5;
        FishingShop shop = OpenShopTab(2, "ShopItemLure");
        ShopLure lure = shop.goDisplay[2].GetComponent<ShopLure>();
        Assert.Equal("60", lure.labOwnedValue.text);
        // Lure 300 has no bonus, so Store entry 32 shows instead.
        Assert.Equal("s32", lure.labBonusValue.text);
        Assert.True(lure.Btn_Purchase.gameObject.activeSelf);

        shop.Panel_Scroll_View[2].transform.localPosition = new Vector3(-420f, 0f, 0f);
        shop.ChangedScrollBarValue();

        Assert.Equal(337, (int)lure.getSelectLure().id);
        Assert.Equal(new[] { true, false }, lure.sprStar.Take(2).Select(s => s.gameObject.activeSelf));
        Assert.Equal("grade_e", lure.sprMinGrade.spriteName);
        Assert.Equal("grade_d", lure.sprMaxGrade.spriteName);
        Assert.Equal("50%)", lure.labMaxRatio.text);
        // The owned count is 0 because none of lure 337 is held.
        Assert.Equal("0", lure.labOwnedValue.text);
        Assert.Equal("r +25%", lure.labBonusValue.text);
        Assert.True(lure.Btn_PurchaseBucks.gameObject.activeSelf);
        Assert.False(lure.Btn_Purchase.gameObject.activeSelf);
        Assert.False(lure.Btn_PurchaseBucks.GetComponent<Collider>().enabled);
        Assert.Equal("f1 6", shop.labUnlockRankValue.text);
    }
}
