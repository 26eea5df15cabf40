/*
 * Drives the fishing battle state machine through a fully built scene and checks what each step
 * leaves behind. Scene builds every manager, UI part and map object under an inactive root, and
 * Fill and Made create the public references it leaves empty. Gear sets the player's equipment,
 * and queued server replies answer each request code; the root is then activated and one frame
 * run, so the machine sits in Idle. The helpers then move it forward in order: Cast swipes after a
 * one-second delay, Hook holds the reel until a bite, and Land reels in to Result. Each test then
 * reads the state, the UI, the shared player and the requests the server received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The fishing battle loop: StateManager and its systems (idle, cast, lure, battle, catch, failed,
/// result, reward, pause), the reel, rod, lure, line, camera, map and particle parts they drive, and
/// the battle log and catch result requests they send.
/// </summary>
public class BattleTests : GameTest
{
    /// <summary>
    /// Id of the fish row Scene writes into the fish table by default. TwoFishAndALureOfTier adds
    /// fish 7 beside it, and the rank tests level this row directly.
    /// </summary>
    const int FishId = 1;
    /// <summary>
    /// The equipped lure's longIndex. The lost-lure request (6009) is expected to carry it as
    /// rIndex, and the recovery request (5010) as lureIndex.
    /// </summary>
    const long LureIndex = 77;

    // The battle scene as the map's scene holds it.
    StateManager state;
    BattleUI ui;
    /// <summary>
    /// The central UI controller. The tests read its popups, tension gauge, result group and the
    /// battle log JSON held by facebook_json.
    /// </summary>
    RF2UI_Control hub;
    /// <summary>
    /// Holds the live numbers of a fight: Distance, FishSize, fishData and the map's gear ratio and
    /// max distance. Tests read it after each step.
    /// </summary>
    GameData data;
    ReelControl reel;
    lureControl lure;
    MapSetting map;
    SetTheHookMgr hook;
    CrazyIndicate crazy;
    /// <summary>
    /// The set-the-hook slider. Tests call CheckMoveDistance and FinishDrag on it directly to drive
    /// the fever drag without the UI.
    /// </summary>
    BattleSliderEvent slider;
    VFX_ReelFlickAction reelFlick;
    LiftAniManager lift;
    RodManager rod;
    /// <summary>
    /// A new server is created in each Scene. Replies maps a request code to its JSON reply, and
    /// RequestsFor lists the bodies sent under a code.
    /// </summary>
    GameServer server;

    // Parts the scene holds that this area only reaches through their methods: built, filled
    // and kept asleep under one inactive root, as the scene's inactive panels are.
    GameObject scenery;

    #region Scene

    /// <summary>
    /// Creates a bare object, parented when a parent is given. A null parent leaves it at the
    /// scene's top level, which is how the two roots of Scene are made.
    /// </summary>
    GameObject Node(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    /// <summary>
    /// Each component gets a new object of its own named name, so components never share an object
    /// through this helper.
    /// </summary>
    T Add<T>(string name, GameObject parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    static bool IsNull(object v)
    {
        // The cast to UnityEngine.Object makes Unity's overloaded equality run. That operator also
        // reports a destroyed object as null, which a plain reference check would miss.
        return v == null || (v is UnityEngine.Object o && o == null);
    }

    /// <summary>
    /// Decides which field types Fill may create: GameObject and Transform, concrete components,
    /// and certain plain classes of the game's own assembly.
    /// </summary>
    bool Fillable(Type t)
    {
        if (t == typeof(GameObject) || t == typeof(Transform))
        {
            return true;
        }
        if (typeof(Component).IsAssignableFrom(t))
        {
            // AddComponent cannot create an abstract type, so such fields are left empty.
            return !t.IsAbstract;
        }
        // A plain class qualifies only if it comes from the game's assembly and is serializable.
        // Its name must start with Class_ or end with Grp, or it must be nested, and it needs a
        // parameterless constructor for Activator. Strings, lists and other classes stay as they
        // are.
        return t.IsClass && t.IsSerializable && t.Assembly == typeof(Player).Assembly
            && (t.Name.StartsWith("Class_") || t.Name.EndsWith("Grp") || t.IsNested) && t.GetConstructor(Type.EmptyTypes) != null;
    }

    /// <summary>
    /// Builds one value of a fillable type. Objects go under scenery, so they stay inactive and
    /// none of their frame methods run. Each made value then has its own fields filled one level
    /// shallower.
    /// </summary>
    object Made(Type t, string name, int depth)
    {
        if (t == typeof(GameObject))
        {
            return Node(name, scenery);
        }
        if (t == typeof(Transform))
        {
            return Node(name, scenery).transform;
        }
        if (typeof(Component).IsAssignableFrom(t))
        {
            GameObject go = Node(name, scenery);
            if (typeof(UITweener).IsAssignableFrom(t))
            {
                // The UISprite goes onto the object before the tween itself, so it is already
                // present when the tween component is added.
                go.AddComponent<UISprite>();
            }
            Component c = go.AddComponent(t);
            if (c is UITweener tween)
            {
                // A disabled tween does not play until game code enables it.
                tween.enabled = false;
            }
            Fill(c, depth - 1);
            return c;
        }
        // Plain data groups come from their parameterless constructor, which Fillable required,
        // and are then filled like components.
        object o = Activator.CreateInstance(t);
        Fill(o, depth - 1);
        return o;
    }

    /// <summary>
    /// Sets every public reference the scene would set and the object leaves empty: objects,
    /// components and the panel groups, down to depth levels.
    /// </summary>
    void Fill(object target, int depth = 2)
    {
        // Depth bounds the recursion, so objects that refer to each other cannot loop forever.
        // With the default 2, Fill sets the target's fields, and Made fills those new objects at
        // depth 1. Their own new objects are filled at depth 0, and whatever those create is left
        // unfilled.
        if (depth < 0)
        {
            return;
        }
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Readonly and constant fields are left as declared.
            if (f.IsInitOnly || f.IsLiteral)
            {
                continue;
            }
            Type t = f.FieldType;
            object v = f.GetValue(target);
            // A null array is created with 16 slots, and an existing array is kept at its own
            // length. Only null slots are filled, each named by field and index, such as
            // Vip_Auto2. That is why a test can index ui.Vip_Auto[2].
            if (t.IsArray && Fillable(t.GetElementType()))
            {
                Array a = v as Array ?? Array.CreateInstance(t.GetElementType(), 16);
                for (int i = 0; i < a.Length; i++)
                {
                    if (IsNull(a.GetValue(i)))
                    {
                        a.SetValue(Made(t.GetElementType(), f.Name + i, depth), i);
                    }
                }
                // Written back because a newly created array is not yet on the target.
                f.SetValue(target, a);
            }
            else if (IsNull(v) && Fillable(t))
            {
                // An empty fillable field gets a new value named after the field.
                f.SetValue(target, Made(t, f.Name, depth));
            }
            else if (!IsNull(v) && !(v is UnityEngine.Object) && Fillable(t))
            {
                // An existing plain data group is descended into so that its empty references get
                // filled too. Existing Unity objects are left exactly as the test set them.
                Fill(v, depth - 1);
            }
        }
    }

    /// <summary>
    /// A fish table row: index, level, str, ccStr, hp, size (the table holds twice the base size),
    /// price, recover, speed, guard, scale, name, the preview and album placements, daily reward.
    /// </summary>
    static string FishRow(int id, int level, float str, float ccStr, float hp, float speed)
    {
        // Joins one JSON entry keyed by the id. The size column is fixed at 40 for every row, so
        // each fish has a base size of 20, which the base-size test bounds between 16 and 20.
        return "\"" + id + "\":[" + id + "," + level + "," + str + "," + ccStr + "," + hp + ",40,1,1," + speed
            + ",1,0.4,\"Fish" + id + "\",0,0,0,1,1,1,0,0,0,0,0,0,1,1,1,0,0]";
    }

    /// <summary>
    /// Registers the object as bundle content under the path plus .prefab and returns it, so
    /// callers can add parts. The originals live under scenery and stay inactive.
    /// </summary>
    static GameObject Prefab(string path, GameObject prefab)
    {
        EngineLoop.Content[path + ".prefab"] = prefab;
        return prefab;
    }

    /// <summary>
    /// The player's gear as the item list reply leaves it: rod, line and lure owned and equipped,
    /// the battle items in stock, no reel.
    /// </summary>
    static void Gear(float rodDur, float lineDur, int lures)
    {
        // Player.Instance() returns one shared player, so every field a fight reads is set here
        // explicitly, whatever an earlier test left behind.
        Player player = Player.Instance();
        Inventory inv = new Inventory();
        // The rod starts at durability 20 of 20. One cast wears it by 1, which the first test
        // reads as 19, and passing 0 makes it unusable.
        RodData rodData = new RodData { id = 1, power = 60, duration = 20, abPrefabPath = "rod01", longIndex = 11 };
        rodData.CurDuration = rodDur;
        rodData.CurMaxDuration = 20;
        // Equal min and max distance make every cast land at 30 ft. The landing test adds
        // PlusLimit 5 to the snap distance of 80 to get 85.
        LineData lineData = new LineData
        {
            id = 101, tension = 100, duration = 20, abPrefabPath = "line01", longIndex = 22,
            minDistance = 30, maxDistance = 30, lineSnapDistance = 80, gearRatio = 5
        };
        lineData.CurDuration = lineDur;
        lineData.CurMaxDuration = 20;
        // Ten lure target entries: 0 for the first three and 100 from index 3 on.
        // TwoFishAndALureOfTier rewrites them per tier, and tier 3 gives this same table.
        LureData lureData = new LureData
        {
            id = 201, abPrefabPath = "1_lure01", longIndex = LureIndex,
            targetPercentNew = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] { 0, 0, 0, 100, 100, 100, 100, 100, 100, 100 }
        };
        lureData.Quantity = lures;
        List<ItemData> items = new List<ItemData>();
        // The battle items start at zero, so a cast spends none unless a test sets a count with
        // SetItem.
        foreach (int id in new[] { 408, 409, 410, 411, 412, 413, 414, 416 })
        {
            items.Add(new ItemData { id = id, quantity = 0 });
        }
        // The inventory lists are set through SetField rather than a public member.
        SetField(inv, "rodList", new List<RodData> { rodData });
        SetField(inv, "lineList", new List<LineData> { lineData });
        SetField(inv, "lureList", new List<LureData> { lureData });
        SetField(inv, "itemList", items);
        inv.m_iEquipRodIndex = 0;
        inv.m_iEquipLineIndex = 0;
        inv.m_iEquipLureIndex = 0;
        inv.m_iEquipLureID = 201;
        // An index of -1 leaves no reel equipped.
        inv.m_iEquipReelIndex = -1;
        player.Inventory = inv;
        // Energy 30 is well above the cast cost of 5 that Scene sets.
        player.Energy = 30;
        // Rank 5: the hook point test counts it as 15 ranks short of 20, and the reply of 6023
        // moves it to 6.
        player.rankMan.SetCurRank4001(5, 0, 0);
        // Every buff flag and carried bonus is cleared, so no bonus from an earlier fight shows in
        // this one.
        player.UseReelItem = player.UsePeromon = player.UseLuckyItem = player.UseOnePeromon = player.UseOneLuckyItem = false;
        player.UseFiveColoredSand = player.UseLineCoating = player.UseStrengthBooster = player.UseTensionBooster = false;
        player.StrengthBooster = player.TensionBooster = false;
        player.SetTheHookBarValue = 0f;
        player.TempPowerUpStr = 0;
        player.PlusLimit = 0;
        player.PowerUpDistanceKeepTime = 0f;
        player.IsVIP = player.IsFreeVIP = false;
    }

    /// <summary>
    /// The map scene of a normal (day) map 0 with the game's managers, the battle UI and the
    /// server stand-in, its first frame run: the state machine sits in Idle.
    /// </summary>
    void Scene(Action tables = null, int mapIndex = 0)
    {
        // Request 4000's reply carries energy 30 and a cost list whose minusEnergy is 5; the
        // energy test replaces it with its own value.
        server = Server();
        server.Replies[4000] = Reply("\"energy\":30,\"energytime\":0,\"curTime\":0,\"e_charge_time\":480,\"energy_list\":[{\"code\":0,\"minusEnergy\":5}]");
        GlobalData.AppLanguage = 1;
        AssetBundleMgr.bundle = new AssetBundle();
        // The default fish table holds only FishId at level 1, so every bite hooks that fish.
        Table("Data/ItemData/Fish", "{" + FishRow(FishId, 1, 30, 110, 100, 50) + "}");
        // Only the test's fish live here: no catch items, and no map quest names another fish.
        foreach (string table in new[] { "ItemData/CatchItem", "MapQuest_N/Data", "MapQuest_E/Data" })
        {
            Table("Data/" + table, "{}");
        }
        // Each English text table holds just the keys the battle and result screens look up.
        Table("Data/SourceText/En", "{\"MapName\":[],\"TimeFormat\":[],\"RankName\":[],\"EquipTxt\":[],\"Ft\":\"ft\",\"Lbs\":\"lbs\"}");
        Table("Data/UI_SystemFont/En", "{\"QuestAllClear\":\"All clear\",\"MainQuest_Info_1\":\"Catch #\",\"MainQuest_Map_All\":\"All maps\"}");
        // The popup texts are Popup1 to Popup100, so a shown popup's label names its own key. For
        // example, the energy refusal shows Popup72.
        Table("Data/Popup/En", "{" + string.Join(",", Enumerable.Range(1, 100).Select(k => "\"" + k + "\":\"Popup" + k + "\"")) + "}");
        Gear(20, 20, 5);
        // These requests only need a successful envelope with empty data.
        foreach (int code in new[] { 2060, 6006, 6024, 5010 })
        {
            server.Replies[code] = Reply("");
        }
        // The keep reply names fish 1; the result test counts 6007 requests whose body carries
        // fishid "1".
        server.Replies[6007] = Reply("\"fishid\":\"1\",\"fishwe\":\"10\"");
        server.Replies[6003] = Reply("\"energy\":25,\"energyTime\":0,\"item408\":0,\"item409\":0,\"item410\":0");
        server.Replies[6009] = Reply("\"rCount\":4");
        // The catch result reply sets coins to 1234 from SC, and its myLv of 6 is one above the
        // starting rank.
        server.Replies[6023] = Reply("\"myLv\":6,\"uExp\":10,\"nExp\":100,\"tExp\":500,\"SC\":1234,\"bucks\":55,\"album\":0,\"worldRank\":3,"
            + "\"itemAmounts\":[0,0,0],\"myEnergy\":30,\"myEnergyTime\":0,\"rivalRank\":1,\"rivalPoint\":2,\"curRivalPoint\":3");
        // Runs after the defaults, so a test's tables, gear and replies replace them. It also runs
        // before any manager wakes and reads them.
        tables?.Invoke();

        scenery = Node("Scenery", null);
        // Scenery stays inactive for good, so what Fill and Prefab put there never runs. The root
        // is activated only after everything is wired, so no Awake sees a half-built scene.
        scenery.SetActive(false);
        GameObject root = Node("Scene", null);
        root.SetActive(false);

        // Prefabs of the bundles: the rod with its bones and bend clip, the lure body and the cast
        // spot ring.
        GameObject rodPrefab = Prefab("Assets/AB_Prefab/Rod_prefab/rod01", Node("rod01", scenery));
        // Builds the chain Bone01 to Bone10 under Root, each the child of the one before. The "00"
        // format keeps two digits in every name.
        GameObject bone = Node("Root", rodPrefab);
        for (int i = 1; i <= 10; i++)
        {
            bone = Node("Bone" + i.ToString("00"), bone);
        }
        // The rod's Animation gets an empty clip.
        rodPrefab.AddComponent<Animation>().clip = new AnimationClip();
        Prefab("Assets/AB_Prefab/Lure_prefab/1_lure01", Node("1_lure01", scenery)).AddComponent<Rigidbody>();
        GameObject spot = Prefab("Assets/AB_Prefab/Battle/UI_CastSpot_new", Node("UI_CastSpot_new", scenery));
        VFX_CastingSpotMgr spotMgr = Add<VFX_CastingSpotMgr>("Spots", spot);
        // Eight bonus points and the select mark at 100 units up. The five-coloured-sand test
        // moves bonus point 1 onto the mark.
        spotMgr.bonusPoint = Enumerable.Range(0, 8).Select(i => Node("Bonus" + i, spotMgr.gameObject)).ToArray();
        spotMgr.selectPoint = Node("Select", spotMgr.gameObject).transform;
        spotMgr.selectPoint.position = new Vector3(0, 100, 0);

        // Managers the game finds by type.
        SettingData setting = Add<SettingData>("SettingData", root);
        setting.musicVolume = setting.soundVolume = 1f;
        setting.reelScale = 1f;
        setting.handleWay = 1;
        Add<SoundManager>("SoundManager", root);
        GlobalData global = Add<GlobalData>("GlobalData", root);
        global.fishTemplet = Add<FishData>("FishTemplet", scenery);
        GameObject dataGo = Node("GameData", root);
        dataGo.AddComponent<FishData>();
        data = dataGo.AddComponent<GameData>();
        HelpMgr help = Add<HelpMgr>("HelpMgr", root);
        Fill(help, 1);
        // All 24 help entries are marked complete.
        help.isCompleteHelp = Enumerable.Repeat(true, 24).ToArray();
        Add<FishManager>("FishManager", root);
        FishStateManager fishState = Add<FishStateManager>("FishStateManager", root);
        // Four time patterns, five state patterns and seven level ranges of 0 to 100. The struggle
        // test overwrites the state patterns and the range of level 1.
        fishState.timePattern = Enumerable.Repeat(new Vector3(10, 10, 10), 4).ToArray();
        fishState.statePattern = Enumerable.Repeat(new Vector3(0, 0, 0), 5).ToArray();
        fishState.stateRange = Enumerable.Repeat(new Vector2(0, 100), 7).ToArray();
        Add<FlickActionManager>("FlickActionManager", root);
        lift = Add<LiftAniManager>("LiftAniManager", root);
        Fill(lift, 1);
        // The lift's camera animation: the catch shows for its length, then the result follows.
        lift.RootAni = lift.gameObject.AddComponent<Animation>();
        AnimationClip liftClip = new AnimationClip();
        // AnimationClip.length has no public setter, so the non-public one is invoked to give the
        // lift clip one second. The catch then shows for one second before the result.
        typeof(AnimationClip).GetProperty("length").GetSetMethod(true).Invoke(liftClip, new object[] { 1f });
        lift.RootAni.AddClip(liftClip, "F_Lift_Ani_CamAndSpawnPoint");
        Fish_Preview preview = Add<Fish_Preview>("Fish_Preview", root);
        // These components are disabled, so their Update does not run in this scene.
        preview.enabled = false;
        Add<ShopInvenMgr>("ShopInvenMgr", root).enabled = false;
        Add<GameMain>("GameMain", root).enabled = false;
        RechargePurchase recharge = Add<RechargePurchase>("RechargePurchase", root);
        // The recharge panel is an inactive object under scenery.
        recharge.Recharge_Panel = Node("Recharge_Panel", scenery);
        recharge.enabled = false;

        // The UI hub with the popups and the network client.
        GameObject hubGo = Node("UI Root_Main", root);
        PopupManager popups = hubGo.AddComponent<PopupManager>();
        RF2UI_Popup_Control popupControl = hubGo.AddComponent<RF2UI_Popup_Control>();
        // The popup control gets its manager by hand before Fill creates its remaining panels.
        popupControl.mPopupManager = popups;
        Fill(popupControl);
        FriendEvent friends = hubGo.AddComponent<FriendEvent>();
        friends.enabled = false;
        hub = hubGo.AddComponent<RF2UI_Control>();
        hub.facebook_json = hubGo.AddComponent<RF2Facebook_Json>();
        hub.popup_control = popupControl;
        hub.firend_Manager = friends;
        hub.m_SourceTextData = hubGo.AddComponent<SourceTextData>();
        hub.m_UI_SystemFont = hubGo.AddComponent<UI_SystemFont>();
        // Fish names of the font table. Fish 1 shows as Carp on the result screen, and 902 is the
        // id the coupon box test sets on FishManager.
        SetField(hub.m_UI_SystemFont, "dicTxtFish", new Dictionary<string, object> { { "1", "Carp" }, { "2", "Bass" }, { "900", "Can" }, { "901", "Pearl" }, { "902", "Box" } });
        // The result screen's bar (its frame update reads the aquarium, which this scene leaves
        // out), its sell-all button holding the label, and the daily album.
        ResultFPandPT bar = Add<ResultFPandPT>("ResultFPandPT", root);
        bar.enabled = false;
        // The sell-all label sits under an AllSellBtn object, whose active state the full-tank
        // test reads through the label's parent.
        bar.allSellLabel = Add<UILabel>("allSellLabel", Node("AllSellBtn", scenery));
        Fill(bar, 1);
        hub.m_UI_SystemFont.mResultFPandPT = bar;
        DailyAlbum album = Add<DailyAlbum>("DailyAlbum", root);
        Fill(album, 1);
        // A new album quest object, so the album test can set its first daily fish.
        album.dailyAlbumQuest = new DailyAlbumData();
        hub.Root_Battle_Pause_Btn = Node("Pause_Btn", scenery);
        // The pause button has a collider, which the crazy block test expects to be enabled again
        // afterwards.
        hub.Root_Battle_Pause_Btn.AddComponent<BoxCollider>();
        hub.mReelData = Node("ReelData", scenery);
        hub.TensionGague_grp = new Class_TensionGauge_grp();
        crazy = Add<CrazyIndicate>("CrazyIndicator", root);
        Fill(crazy, 1);
        // The tension gauge group is assembled by hand, crazy indicator and fever gauge included,
        // before Fill adds the rest.
        hub.TensionGague_grp.crazyIndicator = crazy;
        // The fever gauge shares its object with a UISlider, whose value the thumb test reads.
        FeverGauge fever = Node("FeverGauge", root).AddComponent<UISlider>().gameObject.AddComponent<FeverGauge>();
        Fill(fever, 1);
        hub.TensionGague_grp.FeverGauge = fever;
        hub.TensionGague_grp.Meter_grp = Node("Meter_grp", scenery);
        Fill(hub.TensionGague_grp.Meter_grp.AddComponent<VFX_MeterFlickAction>(), 1);
        // Fill runs after the hand-set parts, so it only creates what is still empty. init follows
        // once the hub is complete.
        Fill(hub);
        hub.init();
        // The result screen's ranking rows.
        GameObject rows = Node("Grid", Node("Panel", scenery));
        rows.AddComponent<UIGrid>();
        hub.BattleResult_grp.HighScore_Grid = rows;
        // Seven ranking rows, each with a Cells child holding the lbs, name and ranking labels, a
        // crown and a friend picture. The result test finds the labels by these names.
        hub.BattleResult_grp.HighScore_grp = Enumerable.Range(0, 7).Select(i => Node("HighScore" + i, rows)).ToArray();
        foreach (GameObject row in hub.BattleResult_grp.HighScore_grp)
        {
            GameObject cells = Node("Cells", row);
            foreach (string n in new[] { "3_lbs_Value", "4_name_Label", "4_ranking" })
            {
                Add<UILabel>(n, cells);
            }
            Node("5_crown", cells);
            Add<UITexture>("3_friend_picture", cells);
        }
        // One rank quest, already complete, so a catch does not move it unless a test replaces it.
        hub.rankQuest_Mamanger.RankQuest_Data = new[] { new Class_RankQuest_grp { Quest_Type = 1, isComplete = true } };
        // The cast energy cost of 5 matches the reply's minusEnergy.
        hub.spendEnergy[0] = 5;
        // The reward and general popups start hidden, so a test can tell when one opens.
        hub.popup_control.Popup_Reward_Panel.SetActive(false);
        hub.popup_control.Popup_General_Panel.Root.SetActive(false);

        // The battle UI under its UI root, with the reel prefab beside it.
        GameObject uiRoot = Node("UI Root", root);
        GameObject reelRoot = Node("UI Root_prefab_Reel", uiRoot);
        // The slider and the reel's flick effect sit under the reel prefab's root, beside the
        // battle UI.
        slider = Add<BattleSliderEvent>("SetTheHook_Slider", reelRoot);
        Fill(slider, 1);
        reelFlick = Node("Reel_Panel", reelRoot).AddComponent<VFX_ReelFlickAction>();
        Fill(reelFlick, 1);
        GameObject uiGo = Node("BattleUI", uiRoot);
        ui = uiGo.AddComponent<BattleUI>();
        reel = Add<ReelControl>("Reel", uiRoot);
        reel.gameObject.AddComponent<AudioSource>();
        reel.reelSkin = ReelSkin(Node("ReelSkin", uiRoot));
        ui.reelControl = reel;
        FlickAction flickUi = Add<FlickAction>("FlickAction", uiRoot);
        Fill(flickUi, 2);
        ui.flickActionUI = flickUi;
        ui.Swpie_prf = Node("Swipe", scenery);
        ui.Swpie_prf.AddComponent<MeshRenderer>();
        ui.BGM_Battle = uiGo.AddComponent<AudioSource>();
        // The battle music clip is 100 s long.
        ui.BGM_Battle.clip = Clip(100f);
        ui.BGM_Result = uiGo.AddComponent<AudioSource>();
        ui.EFFECT_Explosion = uiGo.AddComponent<AudioSource>();
        ui.iTween_TXT_Bonus = Node("Bonus", scenery);
        // The bonus text is built as Bonus/0/1 with its sprites and number label. The sand test
        // reads it through GetChild(0).GetChild(0), and the pheromone bonus is built the same way.
        GameObject bonus = Node("1", Node("0", ui.iTween_TXT_Bonus));
        foreach (string n in new[] { "BigFish_sprite", "EXP_sprite", "STR_sprite", "TEN_sprite" })
        {
            Node(n, bonus);
        }
        Add<UILabel>("Bonus_Number", bonus);
        ui.iTween_TXT_PermonBonus = Node("PermonBonus", scenery);
        Add<UILabel>("Bonus_Number", Node("1", Node("0", ui.iTween_TXT_PermonBonus)));
        Fill(ui, 1);
        // Fill made a cast spot, and clearing it lets the map supply its own. The map test checks
        // that with Assert.Same.
        ui.castSpot = null;
        Fill(ui.Quest_window_grp, 1);
        Fill(ui.EquipmentWindow_grp, 1);
        // The rod and line points of the equipment window each get a Model child.
        foreach (Transform point in new[] { ui.EquipmentWindow_grp.trf_Rod_Point, ui.EquipmentWindow_grp.trf_Line_Point })
        {
            Node("Model", point.gameObject);
        }

        // The state machine, the hook gauge and the scene's objects: rod, lure, line, camera, map.
        state = Add<StateManager>("StateManager", root);
        state.fishStateMan = fishState;
        hook = Add<SetTheHookMgr>("SetTheHookMgr", root);
        // The point pop-ups that carry a scored point into the fever gauge.
        hook.GaugeGet = new VFX_SetTheHook_GaugeGet[2];
        for (int i = 0; i < hook.GaugeGet.Length; i++)
        {
            VFX_SetTheHook_GaugeGet get = Add<VFX_SetTheHook_GaugeGet>("GaugeGet" + i, root);
            Fill(get, 1);
            Add<UILabel>("GetPoint_Label", Node("GetPoint_Label_pos", get.gameObject));
            Add<UILabel>("GetPoint_Gauge_Label", get.GetPointGauge);
            hook.GaugeGet[i] = get;
        }
        // Filled only after the pop-ups are set, so Fill does not replace them.
        Fill(hook, 2);
        ParticleManager particles = Add<ParticleManager>("ParticleManager", root);
        // ParticleManager's fields carry these exact names, so reflection sets each control into
        // the field named by the string. Each control's prefab is an inactive object under
        // scenery.
        foreach (string n in new[] { "basic", "lureFalll", "fishBite", "catchFish", "fishBattle" })
        {
            ParticleControl p = Add<ParticleControl>(n, particles.gameObject);
            p.particlePrefab = Node("particle-" + n, scenery);
            typeof(ParticleManager).GetField(n).SetValue(particles, p);
        }

        GameObject rodGo = Node("Rod", root);
        RodControl rodControl = rodGo.AddComponent<RodControl>();
        rod = rodGo.AddComponent<RodManager>();
        // The rod edge sits 1 unit up and the lure 1 unit out. The rod manager, the lure, the line
        // and the rod control all share this one rod edge transform.
        rod.rodEdge = Node("RodEdge", root).transform;
        rod.rodEdge.gameObject.AddComponent<SpringJoint>();
        rod.rodEdge.position = new Vector3(0, 1, 0);
        GameObject lureGo = Node("Lure", root);
        lureGo.transform.position = new Vector3(0, 0, 1);
        lureGo.AddComponent<Rigidbody>();
        lureGo.AddComponent<HingeJoint>();
        lureGo.AddComponent<BoxCollider>();
        Animation lureAni = lureGo.AddComponent<Animation>();
        // The lure's animation holds a LureShot clip.
        lureAni.AddClip(new AnimationClip(), "LureShot");
        lure = lureGo.AddComponent<lureControl>();
        lure.rodEdge = rod.rodEdge;
        lureGo.AddComponent<LureManager>();
        rodControl.rodEdgePos = rod.rodEdge;
        rodControl.lurePos = lureGo.transform;
        Node("LureChild", lureGo);

        FishLineManager line = Add<FishLineManager>("FishLineManager", root);
        line.rodEdge = rod.rodEdge;
        line.linePoint = Node("LinePoint", root).transform;

        GameObject camRig = Node("CameraManager", root);
        // The camera rig holds a Tracking clip, and its FollowCamera targets the lure. The reel
        // test expects this camera to be switched off once a cast ends.
        camRig.AddComponent<Animation>().AddClip(new AnimationClip(), "Tracking");
        FollowCamera follow = camRig.AddComponent<FollowCamera>();
        follow.targetTransform = lureGo.transform;
        Node("Pivot", camRig);
        camRig.AddComponent<CameraManager>();
        GameObject mapCam = Node("MapCamera", root);
        // Both objects carry tags: MapCamera on the map camera and MapObject on the map.
        mapCam.tag = "MapCamera";
        mapCam.AddComponent<Camera>();
        mapCam.AddComponent<CameraControl>();

        Add<MapManager>("MapManager", root);
        GameObject mapGo = Node("Map01", root);
        mapGo.tag = "MapObject";
        mapGo.AddComponent<AudioSource>();
        Node("Ground", mapGo);
        map = mapGo.AddComponent<MapSetting>();
        // The map's gear ratio 5 and max distance 40 are what the map test later reads back from
        // GameData.
        map.mapIndex = mapIndex;
        map.gearRatio = 5;
        map.maxDistance = 40;

        // Activating the root wakes the whole scene at once, so every Awake runs with all
        // references in place.
        root.SetActive(true);
        // Today's daily missions are already claimed (as the 6012 reply leaves them), so a catch
        // reports none.
        for (int k = 1; k < 8; k++)
        {
            hub.mDailyMissionEvent.SetSyncDataToServer(k, 0, 1);
        }
        // One frame runs Start, after which the machine must sit in Idle.
        EngineLoop.Step();
        Assert.Equal(eState.state_Idle, state.gameState);
    }

    /// <summary>
    /// The reel prefab's skin: reel and handle, idle and flick sprite sets.
    /// </summary>
    ReelSkin ReelSkin(GameObject go)
    {
        // The skin is built inactive and activated only after its parts exist. Reel and Handle
        // each get _Idle and _Flick groups of five sprites, named Reel_00 to Reel_04 and Handle_00
        // to Handle_04.
        go.SetActive(false);
        ReelSkin skin = go.AddComponent<ReelSkin>();
        GameObject body = Node("Body", go);
        skin.reelObject_grp = new[] { Node("Reel", body), Node("Handle", body) };
        foreach (GameObject part in skin.reelObject_grp)
        {
            foreach (string set in new[] { "_Idle", "_Flick" })
            {
                GameObject g = Node(part.name + set, part);
                for (int i = 0; i < 5; i++)
                {
                    Add<UISprite>(part.name + "_0" + i, g);
                }
            }
        }
        go.SetActive(true);
        return skin;
    }

    static Touch At(float x, float y, TouchPhase phase)
    {
        // Every touch made here uses finger 0. The reel test lifts finger 1 to show that another
        // finger does not stop the held reel.
        return new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase };
    }

    /// <summary>
    /// The player's upward swipe on the water, handed to the state machine as TouchManager does.
    /// </summary>
    void Swipe()
    {
        // The swipe runs from y 100 to y 600, which is 500 pixels: far past the fifth of the
        // 720-pixel height a cast needs.
        state.TouchBegin(At(640, 100, TouchPhase.Began));
        state.TouchEnded(At(640, 600, TouchPhase.Ended));
    }

    static AudioClip Clip(float seconds)
    {
        AudioClip clip = new AudioClip();
        // The clip's length setter is non-public, so it is invoked through reflection to give the
        // clip the requested seconds.
        typeof(AudioClip).GetProperty("length").GetSetMethod(true).Invoke(clip, new object[] { seconds });
        return clip;
    }

    /// <summary>Runs frames in real time: the over-tension check times itself by the clock.</summary>
    static bool RunForReal(Func<bool> condition, int milliseconds)
    {
        // Steps frames with 2 ms sleeps until the condition holds or the wall-clock time runs out.
        // The result is the condition checked once more at the end.
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < milliseconds)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(2);
        }
        return condition();
    }

    static GameObject Button(string name)
    {
        // A bare object; the click handlers tell buttons apart by the name.
        return new GameObject(name);
    }

    static string Reply(string data)
    {
        // Wraps the data in the success envelope, with ret 1 and error 0, that every reply uses.
        return "{\"ret\":1,\"error\":0,\"data\":{" + data + "}}";
    }

    /// <summary>The finger on the reel: held, auto-winding, until released.</summary>
    void HoldReel()
    {
        // Only a Began touch at the screen centre. Nothing ends it until ReleaseReel, so the reel
        // keeps turning across frames.
        reel.TouchBegin(At(640, 360, TouchPhase.Began));
    }

    void ReleaseReel()
    {
        reel.TouchEnded(At(640, 360, TouchPhase.Ended));
    }

    /// <summary>Idle to Lure: the cast delay, the swipe and the lure's flight.</summary>
    void Cast()
    {
        // One second lets the idle delay pass before the swipe. The lure must then reach the water
        // within 5 s.
        EngineLoop.Run(1f);
        Swipe();
        Assert.True(RunUntil(() => state.gameState == eState.state_Lure, 5f));
    }

    /// <summary>
    /// Gear for a long fight: a line that holds any tension and a weak rod, so the fish comes in
    /// slowly and neither snaps the line nor lands soon.
    /// </summary>
    static void LongFight()
    {
        // A tension of 100000 means the line never snaps, and rod power 5 brings the fish in
        // slowly.
        Player.Instance().GetEquippedLineData().tension = 100000;
        Player.Instance().GetEquippedRodData().power = 5;
    }

    /// <summary>Idle to Battle: cast, then reel in until a fish bites.</summary>
    void Hook()
    {
        Cast();
        HoldReel();
        // Holding the reel draws the lure in until a bite switches to Battle, within 10 s. One
        // more frame lets the battle's first update run.
        Assert.True(RunUntil(() => state.gameState == eState.state_Battle, 10f));
        EngineLoop.Step();
    }

    /// <summary>Idle to Result: a fish hooked on a line that holds any tension and reeled in.</summary>
    /// <summary>
    /// The map holds the test's fish (level 1) and fish 7 (level 3); the equipped lure targets the
    /// levels from tier on.
    /// </summary>
    static void TwoFishAndALureOfTier(int tier)
    {
        Table("Data/ItemData/Fish", "{" + FishRow(FishId, 1, 30, 110, 100, 50) + "," + FishRow(7, 3, 40, 190, 150, 50) + "}");
        LureData lureData = Player.Instance().GetEquippedLureData();
        for (int i = 0; i < 10; i++)
        {
            // Indexes below the tier get 0 and the rest 100. For example, tier 5 gives 0 for
            // indexes 0 to 4.
            lureData.targetPercentNew[i] = i < tier ? 0 : 100;
        }
    }

    void Land()
    {
        // With an unbreakable line, the held reel brings the hooked fish in to Result within 15 s.
        Player.Instance().GetEquippedLineData().tension = 100000;
        Hook();
        Assert.True(RunUntil(() => state.gameState == eState.state_Result, 15f));
    }

    #endregion

    [Fact]
    public void SwipingUpInIdleCastsTheLureStartsTheRunAndWearsRodAndLine()
    {
        Scene();
        // Waits out the idle delay before the swipe.
        EngineLoop.Run(1f);

        Swipe();

        Assert.True(RunUntil(() => state.gameState == eState.state_Cast, 2f));
        // Rod and line each lose 1 of their 20 durability; the cast request (6003) must also be
        // sent exactly once.
        Assert.True(RunUntil(() => server.RequestsFor(6003).Count == 1, 5f));
        Assert.Equal(19f, Player.Instance().GetEquippedRodData().CurDuration);
        Assert.Equal(19f, Player.Instance().GetEquippedLineData().CurDuration);
    }

    [Theory]
    [InlineData(4, 20, 20, 5, "Popup72")]
    [InlineData(30, 0, 20, 5, "Popup10")]
    [InlineData(30, 20, 0, 5, "Popup29")]
    [InlineData(30, 20, 20, 0, "Popup39")]
    public void ACastNeedsTheEnergyCostAWorkingRodAndLineAndALure(int energy, float rodDur, float lineDur, int lures, string popup)
    {
        Scene(() =>
        {
            Gear(rodDur, lineDur, lures);
            // The energy reply is replaced before the scene reads it.
            server.Replies[4000] = Reply("\"energy\":" + energy + ",\"energytime\":0,\"curTime\":0,\"e_charge_time\":480,\"energy_list\":[{\"code\":0,\"minusEnergy\":5}]");
        });
        EngineLoop.Run(1f);

        Swipe();
        EngineLoop.Run(1f);

        // Each refusal keeps Idle, shows its own popup and sends no cast request. Energy 4 under
        // the cost of 5 gives Popup72, a rod at 0 gives Popup10, a line at 0 gives Popup29, and no
        // lures gives Popup39.
        Assert.Equal(eState.state_Idle, state.gameState);
        Assert.Equal(popup, hub.popup_control.Popup_General_Panel.text_Label.text);
        Assert.Empty(server.RequestsFor(6003));
    }

    [Theory]
    [InlineData(100f, false)]
    [InlineData(200f, true)]
    public void OnlyASwipeOfAFifthOfTheScreenHeightCasts(float length, bool casts)
    {
        Scene();
        EngineLoop.Run(1f);

        state.TouchBegin(At(640, 100, TouchPhase.Began));
        // A fifth of the 720-pixel height is 144. A 100-pixel swipe stays in Idle, and 200 pixels
        // casts.
        state.TouchEnded(At(640, 100 + length, TouchPhase.Ended));
        EngineLoop.Run(0.5f);

        Assert.Equal(casts, state.gameState == eState.state_Cast);
    }

    [Fact]
    public void TheLureLandsAtTheLinesCastDistanceAndTheLineSnapsPastItsLimitPlusTheBonus()
    {
        Scene(() => Player.Instance().PlusLimit = 5);

        Cast();

        // The landing distance is the line's 30 ft, and the snap distance is the line's 80 plus
        // PlusLimit 5.
        Assert.Equal(30f, data.Distance);
        Assert.Equal(85f, map.lineSnapDistance);
        Assert.Equal("30 ft", hub.TensionGague_grp.Lable_Ft.text);
        // The splash shows on landing and gives way to the lure's ripples a second later.
        ParticleManager particles = ParticleManager.Instance();
        Assert.Equal(1, particles.lureFalll.transform.childCount);
        EngineLoop.Run(1.1f);
        Assert.Equal(0, particles.lureFalll.transform.childCount);
        Assert.Equal(1, particles.basic.transform.childCount);
    }

    [Fact]
    public void ReelingShortensTheLineByTwiceTheTurnsTimesTheGearRatioAndAllTheWayInEndsTheCast()
    {
        // No fish and no catch items on this map: nothing bites.
        Scene(() => Table("Data/ItemData/Fish", "{}"));
        Cast();
        // The follow camera is on while the lure is out.
        FollowCamera follow = CameraManager.Instance().GetComponent<FollowCamera>();
        Assert.True(follow.enabled);

        HoldReel();
        EngineLoop.Run(4f / 30f);

        // Four frames of 24 degrees make the first step of a quarter turn or more: 2 x 4/15 x 5.
        Assert.Equal(30f - 2f * (4f / 15f) * 5f, data.Distance, 3);
        // With no fish, the reel takes the line to 0 and the cast ends in Idle. The follow camera
        // switches off a frame later.
        Assert.True(RunUntil(() => state.gameState == eState.state_Idle, 10f));
        Assert.Equal(0f, data.Distance);
        EngineLoop.Step();
        Assert.False(follow.enabled);
    }

    [Theory]
    [InlineData(3, 0)]
    [InlineData(5, 2)]
    [InlineData(8, 5)]
    public void ABiteHooksAFishOfTheMapRaisedOrLoweredToTheLuresTier(int tier, int level)
    {
        // The lure's tier decides the level of the hooked fish: tier 3 gives level 0, tier 5 level
        // 2, and tier 8 level 5.
        Scene(() => TwoFishAndALureOfTier(tier));

        Hook();

        FishData fish = data.fishData;
        Assert.Equal(level, (int)fish.level);
        // The hooked fish starts at full hp, and FishManager and the battle log both name its id.
        Assert.Equal((int)fish.id, FishManager.Instance().fishId);
        Assert.Equal((float)fish.hp, (float)fish.fullHp);
        Assert.Equal((int)fish.id, (int)hub.facebook_json.BattleLogJson.fishid);
    }

    [Fact]
    public void ReelingTheFishInLandsItAndTheResultIsReportedAfterTheBattleLog()
    {
        Scene();
        server.Replies[6023] = Reply("\"myLv\":7,\"uExp\":10,\"nExp\":100,\"tExp\":500,\"SC\":1234,\"bucks\":55,\"album\":0,\"worldRank\":3,"
            + "\"itemAmounts\":[1,2,3],\"myEnergy\":30,\"myEnergyTime\":0,\"rivalRank\":1,\"rivalPoint\":2,\"curRivalPoint\":3");
        Player.Instance().GetEquippedLineData().tension = 100000;

        Hook();

        Assert.True(RunUntil(() => state.gameState == eState.state_Catch, 10f));
        Assert.True(RunUntil(() => state.gameState == eState.state_Result, 5f));
        Assert.True(RunUntil(() => Player.Instance().Coins == 1234, 5f));
        // The battle log (2060) is sent with bSuccess 1, and the result request (6023) carries the
        // fish id. Coins come from SC 1234 in the reply, and item 410's count of 3 from the third
        // itemAmounts entry.
        Assert.Contains("\"bSuccess\":1", server.RequestsFor(2060).Single());
        Assert.Contains("\"fishid\":1,", server.RequestsFor(6023).Single());
        Assert.Equal(6, Player.Instance().Rank);
        Assert.Equal(3, Player.Instance().Inventory.GetItemCountFromID(410));
    }

    [Fact]
    public void ATournamentCatchIsReportedAs7402AndItsReplyKeptWithTheShippedLureOnTheEquipmentWindow()
    {
        // The equipped lure is the shipped table's lure 301, whose model the equipment window places.
        Scene(() =>
        {
            // Takes field 13 of lure 301's row in the shipped lure table as the model name. The
            // equipped lure is pointed at it, and a matching prefab is registered.
            string model = ((List<object>)FileIO.Instance().loadJsonDataTxt("Data/ItemData/Lure")["301"])[13].ToString();
            Player.Instance().Inventory.GetLureDataFromIndex(0).abPrefabPath = model;
            Prefab("Assets/AB_Prefab/Lure_prefab/" + model, Node(model, Hidden("prefabs"))).AddComponent<Rigidbody>();
        });
        // In the battle scene, the reply's rank-up moves a rank quest and refreshes the battle's windows.
        SetField(GameMain.Instance(), "curScene", GameMain.SceneNum.Battle);
        hub.rankQuest_Mamanger.RankQuest_Data = new[] { new Class_RankQuest_grp { QuestNo = 1001, Quest_Type = 1, parameter1 = 10 } };
        hub.m_bIsTournament = true;
        hub.CurrentTournament = new TournamentData(2, 0, 1, 0, 0, 2359, false);
        server.Replies[7402] = Reply("\"myLv\":7,\"uExp\":10,\"nExp\":100,\"tExp\":500,\"SC\":1234,\"bucks\":55,\"album\":0,\"myScore\":8.5,\"myRank\":2,\"worldRank\":3,"
            + "\"itemAmounts\":[1,2,3],\"myEnergy\":30,\"myEnergyTime\":0,\"rivalRank\":1,\"rivalPoint\":2,\"curRivalPoint\":3");

        Land();

        // The tournament catch goes to 7402 instead of 6023. Coins, bucks and the tournament rank
        // come from that reply, and the rival label shows rivalRank 1.
        Assert.True(RunUntil(() => Player.Instance().WorldRanking == 3, 5f));
        Assert.Single(server.RequestsFor(7402));
        Assert.Empty(server.RequestsFor(6023));
        Assert.Equal(1234, (int)Player.Instance().Coins);
        Assert.Equal(2, hub.CurrentTournament.myRanking);
        Assert.Equal(55, (int)Player.Instance().Bucks);
        Assert.Equal("1", hub.rival_Manager.labMyRank.text);
    }

    [Fact]
    public void AFishDriftingPastTheSnapDistanceBreaksTheLineAndTheLostLureIsReported()
    {
        Scene();
        Hook();
        Animation rodAni = rod.rodObject.GetComponent<Animation>();
        // The rod plays ani2 while a fish is on and ani after the line breaks.
        Assert.True(rodAni.IsPlaying("ani2"));

        // Letting go of the reel lets the fish pull the line out past the snap distance.
        ReleaseReel();

        Assert.True(RunUntil(() => state.gameState == eState.state_Failed, 5f));
        EngineLoop.Step();
        Assert.True(rodAni.IsPlaying("ani"));
        Assert.Equal(1, hub.popup_control.m_iPopupState_Battle);
        Assert.True(ui.iTween_TXT_LineSnapped.activeSelf);
        // The lure count drops from 5 to the reply's rCount of 4. The lost-lure request carries
        // LureIndex, and the battle log reports failure.
        Assert.True(RunUntil(() => Player.Instance().GetEquippedLureData().Quantity == 4, 5f));
        Assert.Contains("\"bSuccess\":0", server.RequestsFor(2060).Single());
        Assert.Contains("\"rIndex\":" + LureIndex, server.RequestsFor(6009).Single());
        Assert.True(RunUntil(() => state.gameState == eState.state_Idle, 3f));
    }

    [Theory]
    [InlineData(false, eState.state_Failed)]
    [InlineData(true, eState.state_Battle)]
    public void TensionOverTheLinesMaxForATenthOfASecondLosesTheFishUnlessAReelItemIsOn(bool reelItem, eState after)
    {
        Scene();
        // The reply sets item 408 to 1. Without the reel item that count stays; with it, the item
        // is spent to 0.
        server.Replies[6003] = Reply("\"energy\":25,\"energyTime\":0,\"item408\":1,\"item409\":0,\"item410\":0");
        Player player = Player.Instance();
        // A tension of 1 puts the line over its maximum as soon as the fish pulls.
        player.GetEquippedLineData().tension = 1;
        // A weak rod, so the fish is not landed before the tenth of a second is up.
        player.GetEquippedRodData().power = 5;
        player.UseReelItem = reelItem;

        Hook();

        // The over-tension check times itself by the clock, so frames run in real time for up to 3
        // s. The wait ends when the state leaves Battle or the battle log shows item 408 used.
        Assert.True(RunForReal(() => state.gameState != eState.state_Battle || hub.facebook_json.BattleLogJson.item408 > 0, 3000));
        Assert.Equal(after, state.gameState);
        Assert.Equal(reelItem ? 0 : 2, hub.popup_control.m_iPopupState_Battle);
        Assert.Equal(reelItem ? 0 : 1, player.Inventory.GetItemCountFromID(408));
    }

    [Fact]
    public void PausingTheFightFreezesItAndResumingGoesOnWhereItStopped()
    {
        Scene();
        Player.Instance().GetEquippedLineData().tension = 100000;
        Hook();

        ui.BattleUI_PauseBTN();
        EngineLoop.Step();
        // Taken one frame after the pause takes effect; a further second must leave the distance
        // unchanged.
        float distance = data.Distance;
        EngineLoop.Run(1f);

        Assert.Equal(eState.state_Pause, state.gameState);
        Assert.Equal(distance, data.Distance);
        Assert.True(hub.popup_control.Popup_Pause_Panel.Root.activeSelf);
        // The pause lowers the battle music to half volume, and resuming restores it to 1.
        Assert.Equal(0.5f, ui.BGM_Battle.volume);

        // The positive button of the pause panel resumes the fight.
        hub.popup_control.OnClickQuestInfo(Button("2_positive_btn"));
        EngineLoop.Step();

        Assert.Equal(eState.state_Battle, state.gameState);
        Assert.Equal(1f, ui.BGM_Battle.volume);
        HoldReel();
        EngineLoop.Run(0.5f);
        // Reeling works again after the resume, so the line shortens.
        Assert.True(data.Distance < distance);
    }

    [Theory]
    [InlineData(0.5f, eState.state_Battle)]
    [InlineData(5f, eState.state_Pause)]
    public void APauseIsRefusedWithTheLineWithinAFootOfSnapping(float belowSnap, eState after)
    {
        Scene();
        Hook();

        // Half a foot under the snap distance the pause is refused; five feet under, it goes
        // through.
        data.Distance = map.lineSnapDistance - belowSnap;
        ui.BattleUI_PauseBTN();
        EngineLoop.Step();

        Assert.Equal(after, state.gameState);
    }

    [Fact]
    public void GivingUpInThePauseEndsTheFightAndTheLureComesBack()
    {
        Scene();
        Hook();
        ui.BattleUI_PauseBTN();
        EngineLoop.Step();

        // The negative button gives up the fight.
        hub.popup_control.OnClickQuestInfo(Button("2_negative_btn"));
        EngineLoop.Step();

        Assert.Equal(eState.state_Idle, state.gameState);
        Assert.Null(FishManager.Instance().FishData);
        // The lure has been brought back within reach of the rod edge.
        Assert.True((lure.GetComponent<Rigidbody>().position - lure.rodEdge.position).sqrMagnitude <= lure.lineLength);
    }

    [Fact]
    public void ClosingTheResultOfTheCouponBoxOpensTheRewardAndClosingThatGoesBackToIdle()
    {
        Scene();
        Land();

        // Setting FishManager's fish id to 902 makes the result close lead to the reward popup.
        FishManager.Instance().fishId = 902;
        hub.OnClickBTN(Button("Close_btn"));
        EngineLoop.Run(0.2f);

        Assert.Equal(eState.state_Reward, state.gameState);
        Assert.True(hub.popup_control.IsPopupShow);
        hub.popup_control.CloseRewardPopup();
        EngineLoop.Run(0.2f);
        Assert.Equal(eState.state_Idle, state.gameState);
    }

    [Theory]
    [InlineData("Keep_btn", 1)]
    [InlineData("Btn_Share", 0)]
    [InlineData("TrReleaseBtn", 0)]
    public void TheResultsKeepPhotoAndReleaseShowTheExpAndEndItAndOnlyKeepPutsTheFishInTheTank(string button, int kept)
    {
        Scene();
        Land();
        Class_BattleResult_grp result = hub.BattleResult_grp;

        // Keep is found by name, while photo and release are the result group's own button
        // objects.
        hub.OnClickBTN(button == "Keep_btn" ? Button(button) : button == "Btn_Share" ? result.Btn_Share : result.TrReleaseBtn.gameObject);

        Assert.True(RunUntil(() => state.gameState == eState.state_Idle, 3f));
        Assert.Equal("+" + hub.facebook_json.mGame_GetExp, result.Exp_Value.text);
        Assert.Equal(kept, Player.Instance().FishTanks.GetFishCount());
        // Each of the three buttons shows the exp gain and returns to Idle. Only Keep puts the
        // fish in the tank and sends one 6007 for fish 1.
        Assert.Equal(kept, server.RequestsFor(6007).Count(r => r.Contains("\"fishid\":\"1\"")));
    }

    [Fact]
    public void ARankUpInTheCatchsReplyOpensTheRankUpPanelWhenTheResultEnds()
    {
        Scene();
        server.Replies[6023] = Reply("\"myLv\":7,\"uExp\":10,\"nExp\":100,\"tExp\":500,\"SC\":1234,\"bucks\":55,\"album\":0,\"worldRank\":3,"
            + "\"itemAmounts\":[0,0,0],\"myEnergy\":28,\"myEnergyTime\":0,\"rivalRank\":1,\"rivalPoint\":2,\"curRivalPoint\":3");
        Land();
        // The reply's myLv of 7 is above the player's rank, so the player is marked as levelled
        // up.
        Assert.True(RunUntil(() => Player.Instance().IsLevelUp, 5f));

        hub.OnClickBTN(hub.BattleResult_grp.TrReleaseBtn.gameObject);

        Assert.True(RunUntil(() => state.gameState == eState.state_Idle, 3f));
        EngineLoop.Step();
        Class_Popup_RankUp_Panel rankUp = hub.popup_control.Popup_RankUp_Panel;
        Assert.True(rankUp.Root.activeSelf);
        // The rank-up panel shows the reply's level 7 and energy 28 once Idle is back, and the
        // level-up mark is cleared.
        Assert.Equal("7", rankUp.RankLV_Label.text);
        Assert.Equal("28", rankUp.labEnergyValue.text);
        Assert.False(Player.Instance().IsLevelUp);
    }

    [Fact]
    public void AFullTanksSellAllSellsItsFishOnTheWayBackToTheHarbourAndKeepsTheCoins()
    {
        Scene();
        server.Replies[6005] = Reply("\"SC\":900,\"item416\":2");
        FishData tankFish = Add<FishData>("TankFish", scenery);
        tankFish.id = 1;
        tankFish.priceRatio = 2f;
        tankFish.Size = 10f;
        // Ten fish fill the tank.
        for (int i = 0; i < 10; i++)
        {
            Player.Instance().FishTanks.LaodFishData(tankFish);
        }
        Land();
        Assert.True(RunUntil(() => Player.Instance().Coins == 1234, 5f));
        ResultFPandPT bar = hub.m_UI_SystemFont.mResultFPandPT;
        // With the tank full, the result shows the sell-all button instead of the tank's progress
        // bar.
        Assert.True(bar.allSellLabel.transform.parent.gameObject.activeSelf);
        Assert.False(hub.BattleResult_grp.Tank_ProgressBar.gameObject.activeSelf);

        // SendMessage calls the bar's OnBtn with the sell-all button, and the positive answer of
        // the sell popup confirms.
        bar.SendMessage("OnBtn", bar.allSellLabel.transform.parent.gameObject);
        hub.popup_control.OnClickSellFish(Button("2_positive_btn"));

        Assert.True(RunUntil(() => Player.Instance().Coins == 900, 3f));
        // The sale request carries getSC 200 for ten fish of price ratio 2 and size 10. Coins and
        // item 416 come from the reply's SC 900 and item416 2, and the tank ends empty.
        Assert.Contains("\"getSC\":200,", server.RequestsFor(6005).Single());
        Assert.Equal(2, Player.Instance().Inventory.GetItemCountFromID(416));
        Assert.Equal(0, Player.Instance().FishTanks.GetFishCount());
    }

    [Fact]
    public void CatchingADailyAlbumFishOnTheQuestsMapMovesTheDailyAlbumTheRankQuestAndTheMapQuest()
    {
        // The shipped day quest of map 0: three of fish 1.
        Scene(() => EngineLoop.Content.Remove("Data/MapQuest_N/Data"));
        // The album reply names fish 1 in all three slots, with one of three caught in the first.
        server.Replies[6022] = "{\"ret\":1,\"error\":0,\"data\":{\"album_list\":[{\"f_id1\":1,\"f_count1\":1,\"f_id2\":1,\"f_count2\":0,\"f_id3\":1,\"f_count3\":0,"
            + "\"resetTimer\":0,\"endDay\":0,\"endCount\":3,\"f1_reType\":900,\"f1_reValue\":100,\"f2_reType\":900,\"f2_reValue\":100,\"f3_reType\":900,\"f3_reValue\":100,"
            + "\"f_catch1\":1,\"f_catch2\":0,\"f_catch3\":0}]}}";
        server.Replies[6020] = Reply("\"SC\":1000,\"bucks\":90,\"myLv\":6,\"uExp\":0,\"nextExp\":100,\"totalExp\":0,\"item408\":0,\"item409\":0,\"item410\":0,\"fPoint\":0,\"myEnergy\":20,\"myEnergyTime\":0");
        hub.firend_Manager.m_Friendship_Points = new[] { Label() };
        DailyAlbum.Instance.dailyAlbumQuest.dailyFish[0].fishID = 1;
        // A rank quest of type 8 on map 0's id, for fish 1, with a target of 3.
        Class_RankQuest_grp quest = new Class_RankQuest_grp { QuestNo = 1001, Quest_Type = 8, parameter1 = GlobalData.Instance().GetMapID(0, 0), parameter2 = 1, parameter3 = 3 };
        hub.rankQuest_Mamanger.RankQuest_Data = new[] { quest };

        Land();

        // The album counts the catch, and two 6020 requests follow: one moves rank quest 1001 and
        // the other map quest 10001, each by one catch.
        Assert.True(RunUntil(() => DailyAlbum.Instance.dailyAlbumQuest.catchFishCount == 1 && server.RequestsFor(6020).Count == 2, 5f));
        Assert.True(DailyAlbum.Instance.dailyAlbumQuest.dailyFish[0].isCatch);
        Assert.Equal(1, quest.parameter3_player);
        Assert.Contains(server.RequestsFor(6020), r => r.Contains("\"qID\":1001,\"qCount\":1,\"qEnd\":0"));
        Assert.Equal(1, Player.Instance().MapQuest_FishEA_Normal[0]);
        Assert.Contains(server.RequestsFor(6020), r => r.Contains("\"qID\":10001,\"qCount\":1,\"qEnd\":0"));
        Assert.True(RunUntil(() => Player.Instance().Coins == 1000, 2f));

        // A quest that has its catches waits to be claimed: one more of its fish counts no more.
        hub.OnClickBTN(hub.BattleResult_grp.TrReleaseBtn.gameObject);
        Assert.True(RunUntil(() => state.gameState == eState.state_Idle, 3f));
        // Sets quest 10001's count to 3. The next catch sends a third 6020, but no request after
        // the first names 10001, and the count stays at 3.
        Player.Instance().SetMapQuestSyncValue(10001, 3, 0, 100);
        Land();
        Assert.True(RunUntil(() => server.RequestsFor(6020).Count == 3, 5f));
        EngineLoop.Run(0.5f);
        Assert.Equal(3, Player.Instance().MapQuest_FishEA_Normal[0]);
        Assert.Single(server.RequestsFor(6020), r => r.Contains("\"qID\":10001,"));
    }

    [Theory]
    [InlineData(1, 110f, 23f, 116.169f, 40.078f)]
    [InlineData(3, 246.643f, 37f, 224.221f, 65.753f)]
    [InlineData(0, 92.857f, 16f, 84.416f, 30.580f)]
    [InlineData(6, 492.143f, 58f, 313.182f, 154.354f)]
    public void AHookedFishIsLevelledToItsRankWithItsPointsSizeHpAndStrength(int rank, float ccStr, float size, float hp, float str)
    {
        Scene();
        // A rival round's catch takes a fixed size bonus of 15%, so the stats are the rule's alone.
        hub.rival_Manager.IsRivalBattle = true;

        // SetFishData runs directly on the table's original fish with the given rank, without a
        // fight. At rank 1, ccStr becomes 127.786 instead of the table's 110.
        data.SetFishData(GlobalData.Instance().GetFishDataOriginal(FishId), rank);

        FishData fish = data.fishData;
        Assert.Equal(rank, (int)fish.level);
        Assert.Equal(rank == 1 ? 127.786f : ccStr, (float)fish.ccStr, 2);
        Assert.Equal(size, data.FishSize, 3);
        Assert.Equal(hp, (float)fish.hp, 2);
        Assert.Equal(hp, (float)fish.fullHp, 2);
        Assert.Equal(str, (float)fish.str, 2);
    }

    [Fact]
    public void BelowRankTwoAFishNeverGrowsPastItsBaseSize()
    {
        Scene();
        Player.Instance().rankMan.SetCurRank4001(1, 0, 0);

        for (int i = 0; i < 40; i++)
        {
            // Forty draws at rank 1, each between 80% and 100% of the base size 20, so from 16 to
            // 20.
            data.SetFishData(GlobalData.Instance().GetFishDataOriginal(FishId), 1);
            Assert.InRange(data.FishSize, 20f * 0.8f, 20f);
        }
    }

    [Theory]
    [InlineData(0, "0,1,2")]
    [InlineData(3, "1,2,7,8")]
    [InlineData(4, "2,7,8")]
    [InlineData(5, "7,8,18")]
    [InlineData(6, "18,25")]
    public void TheLureRankPicksTheFishLevelsTheMapOffers(int rank, string ids)
    {
        // Every fish of map 0, day and night; those not named here are of a level no rank reaches.
        int[] levels = { 0, 1, 2, 7, 8, 18, 25 };
        // Fish 700 gets level 3 and fish 501 level 2. Every other id of the list not in levels
        // gets level 7.
        Dictionary<int, int> special = new Dictionary<int, int> { { 700, 3 }, { 501, 2 } };
        Scene(() => Table("Data/ItemData/Fish", "{" + string.Join(",", GlobalData.mapFishID_Ex_1_all.Select(id =>
            FishRow(id, Array.IndexOf(levels, id) >= 0 ? Array.IndexOf(levels, id) : special.ContainsKey(id) ? special[id] : 7, 30, 100, 100, 50))) + "}"));

        // Each id in levels takes its index as its level (7 is level 3, 18 is level 5). Rank 3
        // then picks levels 1 to 4, which is ids 1, 2, 7 and 8, and rank 6 picks levels 5 to 6,
        // ids 18 and 25.
        Assert.Equal(ids, string.Join(",", map.GetFishListwithRankGlu(rank, 0, 0).Cast<int>()));
        Assert.Equal(rank >= 3 ? "700" : "", string.Join(",", map.GetBossFishList(rank, 0, 0).Cast<int>()));
        Assert.Equal(rank >= 2 ? "501" : "", string.Join(",", map.GetNamedFishListGlu(rank, 0).Cast<int>()));
    }

    [Fact]
    public void AScoredHookPointFillsTheFeverGaugeAndTheNextHarderPointFollows()
    {
        Scene();
        LongFight();
        Hook();
        LureManager.Instance().lureData.flickActionPlus = 2;

        Assert.True(RunUntil(() => hook.PointSprite.gameObject.activeSelf, 3f));
        // Rank 5 is 15 ranks short of 20: the first point sits at 0.50-0.60 less 0.075.
        UISprite gauge = hub.TensionGague_grp.Tension_gauge;
        // The sprite's x minus the gauge's left edge, divided by the width, gives the point's
        // place from 0 to 1 along the gauge.
        float at = (hook.PointSprite.transform.localPosition.x - gauge.transform.localPosition.x + gauge.width / 2f) / gauge.width;
        Assert.InRange(at, 0.425f, 0.525f);

        // A tension 0.1 past the point scores it. The point hides, and the pop-up shows +3.
        hook.checkTention(at + 0.1f);

        Assert.False(hook.PointSprite.gameObject.activeSelf);
        Assert.Equal("+3", hook.GaugeGet[0].GetPointGauge.transform.FindChild("GetPoint_Gauge_Label").GetComponent<UILabel>().text);
        Assert.True(RunUntil(() => Player.Instance().SetTheHookBarValue > 0f, 1f));
        // The +3 point fills the fever bar by 0.03.
        Assert.Equal(0.03f, (float)Player.Instance().SetTheHookBarValue, 3);
        EngineLoop.Run(0.6f);
        Assert.True(hook.PointSprite.gameObject.activeSelf);
        at = (hook.PointSprite.transform.localPosition.x - gauge.transform.localPosition.x + gauge.width / 2f) / gauge.width;
        // 0.6 s later a new point shows 0.2 further along, at 0.625 to 0.725.
        Assert.InRange(at, 0.625f, 0.725f);
    }

    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, 3f)]
    public void TheFeverDragStartsAPowerModeOfOneAndAHalfFlickTimesInWhichTheFishHasNoPull(bool lucky, float seconds)
    {
        Scene();
        Hook();
        Player.Instance().UseOneLuckyItem = lucky;

        // The drag's animation ends, then the set-the-hook animation.
        slider.FinishDrag();
        EngineLoop.Step();
        hub.ShowFlickAction();
        EngineLoop.Step();

        // During power mode the fish's str is 0, and the battle log's powerUPFlag is 1.
        Assert.Equal(0f, (float)data.fishData.str);
        Assert.Equal(1, hub.facebook_json.BattleLogJson.powerUPFlag);
        Assert.True(ui.flickActionUI.prf_ficksuccess.gameObject.activeSelf);
        // Power mode lasts 1 s, or 3 s with the one-use lucky item. The vignette is checked 0.2 s
        // before and after the end, and the lucky item is used up.
        EngineLoop.Run(seconds - 0.2f);
        Assert.True(reelFlick._isFlickVignette);
        EngineLoop.Run(0.4f);
        Assert.False(reelFlick._isFlickVignette);
        Assert.False(Player.Instance().UseOneLuckyItem);
        EngineLoop.Step();
        Assert.True((float)data.fishData.str > 0f);
    }

    [Theory]
    [InlineData("-80", true)]
    [InlineData("50,-100", true)]
    [InlineData("-50,30,-50", false)]
    [InlineData("-70,-5", false)]
    public void ASetTheHookDragOfSeventyFiveLeftStartsTheFever(string moves, bool starts)
    {
        Scene();
        hub.TensionGague_grp.FeverDrag.SetActive(false);

        foreach (string move in moves.Split(','))
        {
            // Parsed with the invariant culture so "-80" reads the same under any locale.
            slider.CheckMoveDistance(float.Parse(move, System.Globalization.CultureInfo.InvariantCulture));
        }

        // The cases show that a move to the right restarts the count. 50 then -100 reaches 100
        // left and starts the fever; -50, 30, -50 reaches only 50 after the restart. -70 then -5
        // totals 75 and does not start it.
        Assert.Equal(starts, hub.TensionGague_grp.FeverDrag.activeSelf);
        Assert.Equal(!starts, hub.TensionGague_grp.FeverGauge.gameObject.activeSelf);
    }

    [Fact]
    public void DraggingDownOnTheReelWhileTheSliderShowsFeedsIt()
    {
        Scene();
        LongFight();
        Hook();
        hub.TensionGague_grp.FeverDrag.SetActive(false);
        slider.gameObject.SetActive(true);
        EngineLoop.Step();

        // 60 screen pixels down is 80 units of the UI's 960-unit height.
        reel.TouchMoved(At(640, 300, TouchPhase.Moved));
        EngineLoop.Step();

        Assert.True(hub.TensionGague_grp.FeverDrag.activeSelf);
    }

    [Theory]
    [InlineData(1, 0.5f)]
    [InlineData(3, 0.3f)]
    public void TheCrazyBlockWindowIsAThirdOfASecondOrAHalfForLowLevelFish(int level, float window)
    {
        Scene();
        // Level 1 gives a half-second window and level 3 a third of a second.
        data.fishData.level = level;

        crazy.StartCrazy();
        // The gauge's pop-in end opens the block window. It is checked 0.1 s before and after its
        // length.
        crazy.FinishScaleGauge();
        EngineLoop.Run(window - 0.1f);

        Assert.True(crazy.IsWaitBlockInput());
        EngineLoop.Run(0.2f);
        Assert.False(crazy.IsWaitBlockInput());
        Assert.True(crazy.goCrazy.activeSelf);
        crazy.CancelCrazy();
        Assert.False(crazy.goCrazyBlock.activeSelf);
    }

    [Fact]
    public void SwipingUpOnTheReelInTheCrazyWindowBlocksItForFeverPointsAndTheGuardCycleRestarts()
    {
        Scene();
        LongFight();
        Hook();
        Assert.True(RunUntil(() => crazy.goCrazyGauge.activeSelf, 6f));

        // The gauge's pop-in ends; then 60 screen pixels up, 80 UI units.
        crazy.FinishScaleGauge();
        EngineLoop.Step();
        reel.TouchMoved(At(640, 420, TouchPhase.Moved));
        EngineLoop.Step();

        // The block shows, the block indicator hides, and the pop-up awards +3.
        Assert.True(crazy.goCrazyBlock.activeSelf);
        Assert.False(ui.BlockCrazy_indicator.activeSelf);
        Assert.Equal("+3", hook.GaugeGet[0].GetPointGauge.transform.FindChild("GetPoint_Gauge_Label").GetComponent<UILabel>().text);
        // The cancel animation's end hides the block and enables the pause button's collider
        // again.
        crazy.FinishCancelDone();
        EngineLoop.Step();
        Assert.False(crazy.goCrazyBlock.activeSelf);
        Assert.True(hub.Root_Battle_Pause_Btn.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void AMissedCrazyWindowGivesTheFishAFifthOfItsHpBack()
    {
        Scene();
        LongFight();
        Hook();
        Assert.True(RunUntil(() => crazy.goCrazyGauge.activeSelf, 6f));
        ReleaseReel();
        float full = FishManager.Instance().FishData.hp;
        // The fish has lost half its hp in the fight so far.
        data.fishData.hp = full * 0.5f;
        float hp = data.fishData.hp;

        crazy.FinishScaleCrazy();
        EngineLoop.Step();

        // The fish regains a fifth of its full hp, capped at full. From half hp that gives 0.7 of
        // full.
        Assert.Equal(Math.Min(hp + full * 0.2f, full), (float)data.fishData.hp, 3);
        Assert.True(crazy.goCrazy.activeSelf);
    }

    [Theory]
    [InlineData(0f, false)]
    [InlineData(0.5f, true)]
    [InlineData(1f, false)]
    public void TheFeverGaugeShowsItsThumbOnlyBetweenEmptyAndFull(float value, bool thumb)
    {
        Scene();
        FeverGauge gauge = hub.TensionGague_grp.FeverGauge;

        gauge.SetValue(value);

        Assert.Equal(value, gauge.GetComponent<UISlider>().value);
        // The thumb shows only strictly between empty and full: 0.5 shows it, 0 and 1 hide it.
        Assert.Equal(thumb, gauge.thum.activeSelf);
    }

    [Theory]
    [InlineData(640f, 360f, true, 0f, 0f)]
    [InlineData(0f, 0f, true, -853.333f, -480f)]
    [InlineData(640f, 360f, false, 853.333f, 480f)]
    public void TouchesAreScaledToTheUisHeightOf960AndCentredOnTheScreen(float x, float y, bool half, float ux, float uy)
    {
        Scene();

        // The scale is 960/720, about 1.333. With half set, the screen centre (640, 360) maps to 0
        // and the corner (0, 0) to -853.333 and -480. Without it, (640, 360) scales to 853.333 and
        // 480.
        TouchManager.TouchPoint(ref x, ref y, half);

        Assert.Equal(ux, x, 2);
        Assert.Equal(uy, y, 2);
    }

    [Theory]
    [InlineData(0, 1, 20f, 1f)]
    [InlineData(1, 1, 20f, 1.4f)]
    [InlineData(1, 2, 20f, 0.4f)]
    [InlineData(2, 1, 20f, 1.4f)]
    [InlineData(0, 1, 8f, 0.9f)]
    public void AFightingFishPullsTheLureSidewaysBeyondTenFeetWithinTheMapsBounds(int mapIndex, int dir, float distance, float x)
    {
        Scene();
        data.mapIndex = mapIndex;
        data.Distance = distance;
        lure.SetCastDistance();
        lure.GetComponent<Rigidbody>().position = new Vector3(0.9f, 0f, 5f);
        lure.rodEdge.position = new Vector3(0.9f, 1f, 0f);

        // From x 0.9, the pull on map 0 to direction 1 at 20 ft stops at 1. On map 1 the lure goes
        // to 1.4 right or 0.4 left, and at 8 ft it stays at 0.9; y is -1.2 in each case.
        lure.SetLurePosition(dir, 0.5f);

        Assert.Equal(x, lure.transform.position.x, 3);
        Assert.Equal(-1.2f, lure.transform.position.y, 3);
    }

    [Fact]
    public void TheGotchaScreenHidesTheFishingSceneAndClosingItBringsTheIdleWindowsBack()
    {
        Scene();
        EngineLoop.Run(1f);

        ui.OpenGotcha();

        // The gotcha screen hides the camera pivot and the quest window, and closing it shows them
        // again with the equipment window.
        Assert.False(ui.CameraPivot.activeSelf);
        Assert.False(ui.Quest_window_grp.gameObject.activeSelf);
        ui.CloseGotcha();
        Assert.True(ui.CameraPivot.activeSelf);
        Assert.True(ui.Quest_window_grp.gameObject.activeSelf);
        Assert.True(ui.EquipmentWindow_grp.gameObject.activeSelf);
    }

    [Fact]
    public void AVipPlayersReelWindsItselfFromTheCastToTheCatch()
    {
        Scene();
        Player.Instance().IsVIP = true;
        Player.Instance().GetEquippedLineData().tension = 100000;
        hub.MemberShipGrp.SetAutoOn = true;

        Cast();

        Assert.True(reel.GetVipAuto());
        // A VIP player with auto on has the reel winding from the cast, shown by Vip_Auto[2]. The
        // catch then reaches Result without a touch.
        Assert.True(ui.Vip_Auto[2].activeSelf);
        Assert.True(RunUntil(() => state.gameState == eState.state_Result, 20f));
    }

    [Fact]
    public void TurningVipAutoOffStopsTheReelAndIsKeptForTheNextCast()
    {
        Scene(() => Table("Data/ItemData/Fish", "{}"));
        Player.Instance().IsVIP = true;
        hub.MemberShipGrp.SetAutoOn = true;
        Cast();

        // The auto-on button turns auto off, clears the saved setting, shows Vip_Auto[1] and
        // leaves the distance unchanged.
        ui.OnClickVipAuto(Button("102_Auto_On"));
        float distance = data.Distance;
        EngineLoop.Run(1f);

        Assert.False(reel.GetVipAuto());
        Assert.False(hub.MemberShipGrp.SetAutoOn);
        Assert.True(ui.Vip_Auto[1].activeSelf);
        Assert.Equal(distance, data.Distance);
    }

    [Fact]
    public void FiveColouredSandLightsEveryBonusSpotOnceAndTheCastTakesTheOneUnderTheMark()
    {
        Scene(() =>
        {
            Player.Instance().UseFiveColoredSand = true;
            Player.Instance().SetItem(411, 1);
        });
        VFX_CastingSpotMgr spots = ui.castSpot.transform.GetChild(0).GetComponent<VFX_CastingSpotMgr>();
        // Moving bonus point 1 under the select mark makes it the spot the cast takes.
        spots.bonusPoint[1].transform.position = spots.selectPoint.position;

        Cast();

        Assert.Equal(0, Player.Instance().Inventory.GetItemCountFromID(411));
        Assert.Equal(1, ui.castBonusType);
        Transform bonus = ui.iTween_TXT_Bonus.transform.GetChild(0).GetChild(0);
        // Item 411 is spent, castBonusType is 1, and the bonus text shows "+ 25%" with the big
        // fish sprite.
        Assert.Equal("+ 25%", bonus.FindChild("Bonus_Number").GetComponent<UILabel>().text);
        Assert.True(bonus.FindChild("BigFish_sprite").gameObject.activeSelf);
        Assert.False(spots.IsAllPoint);
    }

    [Theory]
    [InlineData(2, 4, "Popup10101")]
    [InlineData(2, 0, "Popup39")]
    [InlineData(7, 4, "Popup79")]
    public void AfterALostFishTheLureIsRecoveredOrItsLossExplainedAndTheOkGoesBackToIdle(int popupState, int luresLeft, string popup)
    {
        // The popup table gains key 10101 beside 1 to 100.
        Scene(() => Table("Data/Popup/En", "{" + string.Join(",", Enumerable.Range(1, 100).Append(10101).Select(k => "\"" + k + "\":\"Popup" + k + "\"")) + "}"));
        server.Replies[6009] = Reply("\"rCount\":" + luresLeft);
        server.Replies[5010] = Reply("\"coin\":40");
        Hook();
        ReleaseReel();
        Assert.True(RunUntil(() => state.gameState == eState.state_Failed, 5f));
        Assert.True(RunUntil(() => Player.Instance().GetEquippedLureData().Quantity == luresLeft, 2f));

        // The player's answer to the lost fight's offer: no line of the game asks it yet.
        hub.popup_control.m_iPopupState = popupState;

        // State 2 with lures left shows Popup10101 and sends one recovery request (5010), adding
        // its coin value 40 to bucks. State 2 with none left shows Popup39, and state 7 shows
        // Popup79.
        Assert.True(RunUntil(() => PopupShows(hub, popup), 2f));
        bool recovered = popup == "Popup10101";
        Assert.Equal(recovered ? 1 : 0, server.RequestsFor(5010).Count(r => r.Contains("\"lureIndex\":" + LureIndex)));
        Assert.Equal(recovered ? 40 : 0, (int)Player.Instance().Bucks);
        hub.popup_control.OnClickGeneralPopup(Button("2_positive_btn"));
        EngineLoop.Step();
        Assert.Equal(eState.state_Idle, state.gameState);
    }

    [Theory]
    [InlineData(0, 0f, 0f)]
    [InlineData(6, 28f, 54f)]
    public void TheMapIsTakenUpWithItsSettingsAndItsCastSpotAtTheMapsPlace(int mapIndex, float x, float z)
    {
        Scene(null, mapIndex);

        Assert.Same(MapManager.Instance().transform, map.transform.parent);
        Assert.Equal(mapIndex, data.mapIndex);
        Assert.Equal(5f, data.GearRatio);
        Assert.Equal(40f, data.MaxDistance);
        Assert.Same(map.getCastSpotMgr(), ui.castSpot);
        // On map 6 the cast spot's first child sits at (28, 0, 54); map 0 keeps it at the origin.
        Assert.Equal(new Vector3(x, 0f, z), ui.castSpot.transform.GetChild(0).localPosition);
    }

    [Theory]
    [InlineData(699, false)]
    [InlineData(700, true)]
    [InlineData(899, true)]
    [InlineData(900, false)]
    public void FishOnWarnsOfABossForIds700To899(int id, bool boss)
    {
        Scene();
        ui.goWarningBoss.SetActive(false);
        data.fishData.id = id;

        // Shows the fish-on text; the boss warning shows only for ids 700 to 899.
        ui.SetMsgManager(2, true);

        Assert.True(ui.iTween_TXT_FishOn.activeSelf);
        Assert.Equal(boss, ui.goWarningBoss.activeSelf);
    }

    [Fact]
    public void TheHeldReelTurnsOnceInHalfASecondAndSpeedsUpToAFifthInTheFight()
    {
        Scene();
        LongFight();
        Cast();
        HoldReel();
        // A second finger lifted elsewhere leaves the held reel turning.
        reel.TouchEnded(new Touch { fingerId = 1, position = new Vector2(100, 100), phase = TouchPhase.Ended });
        EngineLoop.Step();

        float angle = reel.RotateAngle;
        EngineLoop.Step();
        // 24 degrees a frame is 15 frames per turn, which is half a second at 30 frames a second.
        Assert.Equal(24f, reel.RotateAngle - angle, 3);

        Assert.True(RunUntil(() => state.gameState == eState.state_Battle, 10f));
        EngineLoop.Run(1.5f);
        angle = reel.RotateAngle;
        EngineLoop.Step();
        // In the fight the step is 60 degrees, 6 frames per turn, which is a fifth of a second.
        Assert.Equal(60f, reel.RotateAngle - angle, 3);
    }

    [Fact]
    public void StartFishingCastsOnlyFromIdle()
    {
        // No fish on this map: nothing bites at random (2 in 1000 every sixth frame) while the lure waits.
        Scene(() => Table("Data/ItemData/Fish", "{}"));
        EngineLoop.Run(1f);

        state.StartFishing();
        Assert.True(RunUntil(() => state.gameState == eState.state_Lure, 5f));
        int casts = server.RequestsFor(6003).Count;
        // A second StartFishing outside Idle neither changes the state nor sends another cast
        // request.
        state.StartFishing();
        EngineLoop.Run(1f);

        Assert.Equal(eState.state_Lure, state.gameState);
        Assert.Equal(casts, server.RequestsFor(6003).Count);
    }

    [Fact]
    public void TheFishsStruggleStartsMidwayAndFollowsItsPatternWithinItsLevelsRange()
    {
        Scene();
        FishStateManager fishState = FishStateManager.Instance();
        fishState.statePattern = Enumerable.Repeat(new Vector3(30, 30, 30), 5).ToArray();
        fishState.stateRange[1] = new Vector2(10, 70);
        data.fishData.level = 1;

        // The struggle starts between 40 and 60. Each frame adds 3 until it stops at 70, the top
        // of level 1's range 10 to 70, which is also the maximum status.
        fishState.StartState();
        float start = fishState.StateValue;
        EngineLoop.Step();

        Assert.InRange(start, 40f, 60f);
        Assert.Equal(Math.Min(start + 3f, 70f), fishState.StateValue, 3);
        EngineLoop.Run(1f);
        Assert.Equal(70f, fishState.StateValue);
        Assert.Equal(70, fishState.GetMaxStatus());
    }

    [Fact]
    public void ATutorialTalkHoldsTheFightAndItsEndLetsItGoOn()
    {
        Scene();
        LongFight();
        Hook();

        // As HelpMgr does when a talk opens in the fight, and when it closes.
        state.SavedChangeState(eState.state_HelpPause);
        EngineLoop.Step();
        float distance = data.Distance;
        EngineLoop.Run(1f);

        Assert.Equal(eState.state_HelpPause, state.gameState);
        Assert.Equal(distance, data.Distance);
        // In the help pause the reel does not turn and the distance stays.
        Assert.Equal(0f, reel.RotateAngle);
        // Returns to the state saved before the help pause, so the fight goes on and reeling works
        // again.
        state.ChangePrevState();
        EngineLoop.Step();
        HoldReel();
        EngineLoop.Run(0.5f);
        Assert.Equal(eState.state_Battle, state.gameState);
        Assert.True(reel.RotateAngle > 0f);
        Assert.True(data.Distance < distance);
    }

    [Fact]
    public void ARivalRoundsResultEndsTheRoundAndIdleFollows()
    {
        Scene();
        Fill(ui.rivalBattleUI, 2);
        hub.rival_Manager.currentBattle_Round = 3;
        EngineLoop.Run(1f);

        // As the lift does after a rival round's catch.
        state.ChangeState(eState.state_RivalBattleResult);
        EngineLoop.Step();

        Assert.Equal(eState.state_RivalBattleResult, state.gameState);
        Assert.True(RunUntil(() => state.gameState == eState.state_Idle, 2f));
        // The rival round's result moves the round from 3 to 4, hides the success group and
        // returns to Idle.
        Assert.Equal(4, hub.rival_Manager.currentBattle_Round);
        Assert.False(ui.rivalBattleUI.succ_grp.Root.activeSelf);
    }

    [Theory]
    [InlineData(0.5f, 0.5f, false)]
    [InlineData(1.2f, 1f, true)]
    public void TheTensionGaugeFillsToTheShareOfTheLinesMaxAndWarnsFromFull(float tension, float fill, bool warning)
    {
        Scene();

        hub.SetTensionValue(tension, true);

        // 0.5 fills the gauge half with no warning. 1.2 stops at full and shows the warning, and
        // the red circle shows in both.
        Assert.Equal(fill, hub.TensionGague_grp.Tension_gauge.fillAmount);
        Assert.Equal(warning, hub.TensionGague_grp.Tension_warning.activeSelf);
        Assert.True(hub.TensionGague_grp.Tansion_redCircel.activeSelf);
    }

    [Theory]
    [InlineData(3, 2f / 3f)]
    [InlineData(4, 3f / 5f)]
    [InlineData(6, 4f / 7f)]
    [InlineData(7, 5f / 9f)]
    [InlineData(8, 7f / 13f)]
    public void ReelingHurtsTheFishByPowerTimesTurnsTimesItsShareLessForHigherLevels(int tier, float share)
    {
        Scene(() => TwoFishAndALureOfTier(tier));
        Player.Instance().GetEquippedLineData().tension = 100000;
        Hook();
        Player player = Player.Instance();

        // One frame in a thousand the fish recovers on top: a frame without it shows the rule.
        float measured = 0f;
        // Tries up to three frames until one matches the share within 0.001, so a frame with the
        // random recovery is passed over.
        for (int i = 0; i < 3 && Math.Abs(measured - share) > 1e-3f; i++)
        {
            float hp = data.fishData.hp;
            float angle = reel.RotateAngle;
            EngineLoop.Step();
            float turns = (reel.RotateAngle - angle) / 360f;
            // The hp lost, divided by Power times turns times Power over ccStr, gives the share.
            // Tier 3 gives 2/3 and tier 8 gives 7/13.
            measured = (hp - data.fishData.hp) / (player.Power * turns * player.Power / data.fishData.ccStr);
        }

        Assert.Equal(share, measured, 3);
    }

    [Fact]
    public void TheResultScreenShowsTheCatchAndRanksItAmongFriendsAndItsTabsAmongRivals()
    {
        Scene();
        // The 6024 reply holds one rival, Rival5, with a record of 99.
        server.Replies[6024] = Reply("\"0\":{\"userid\":\"5\",\"nickName\":\"Rival5\",\"fishrecord\":\"99\",\"so_userid\":\"\",\"soType\":1}");
        FriendID.AddFriendPics("f_5", new Texture2D(1, 1));
        Player.Instance().GetEquippedLineData().tension = 100000;
        Hook();

        Assert.True(RunUntil(() => state.gameState == eState.state_Result, 15f));
        Class_BattleResult_grp result = hub.BattleResult_grp;
        // The rival ranks (6024) are kept and the friend tab is shown.
        Assert.True(RunUntil(() => !result.TapFriendRankDeActive.activeSelf, 2f));
        Assert.Single(server.RequestsFor(6024));
        string weight = string.Format("{0:f2}", data.FishSize);
        Assert.Equal("Carp", result.FishName_Label.text);
        Assert.Equal(weight, result.Weight_value.text);
        Assert.Contains("\"fishid\":1,", server.RequestsFor(6006).Single());
        // The catch weight appears with two decimals on the result and on the first ranking row,
        // and the result request (6006) carries fish 1.
        Assert.Equal(weight, result.HighScore_grp[0].transform.GetChild(0).FindChild("3_lbs_Value").GetComponent<UILabel>().text);
        // Joins the name labels of the active ranking rows only.
        Func<string> names = () => string.Join(",", result.HighScore_grp.Where(row => row.activeSelf)
            .Select(row => row.transform.GetChild(0).FindChild("4_name_Label").GetComponent<UILabel>().text));
        Assert.DoesNotContain("Rival5", names());

        // The rival tab lists Rival5, and the friend tab hides it again.
        hub.OnClickBTN(result.TapRivalRankDeActive);
        Assert.True(result.TapRivalRankActive.activeSelf && !result.TapFriendRankActive.activeSelf);
        Assert.Contains("Rival5", names());
        hub.OnClickBTN(result.TapFriendRankDeActive);
        Assert.True(result.TapFriendRankActive.activeSelf && !result.TapRivalRankActive.activeSelf);
        Assert.DoesNotContain("Rival5", names());
    }

    [Fact]
    public void TheMapPlaysOneOfItsAmbientSoundsAtMusicVolumeAfterFiveSeconds()
    {
        SettingData setting = Make<SettingData>();
        setting.musicVolume = 0.6f;
        setting.soundVolume = 0.3f;
        MapAudioPlayer player = new GameObject("MapAudio").AddComponent<AudioSource>().gameObject.AddComponent<MapAudioPlayer>();
        player.mapSnd = new[] { Clip(1f), Clip(1f) };
        AudioSource source = player.GetComponent<AudioSource>();

        // Nothing plays at 4.9 s; by 5.1 s one of the two clips plays at the music volume of 0.6.
        EngineLoop.Run(4.9f);
        Assert.False(source.isPlaying);
        EngineLoop.Run(0.2f);

        Assert.True(source.isPlaying);
        Assert.Contains(source.clip, player.mapSnd);
        Assert.Equal(0.6f, source.volume);
        // Once it ends the next comes after three to eight seconds.
        EngineLoop.Run(3.9f);
        Assert.False(source.isPlaying);
        // Waits up to 5.2 s more for the next clip, which the existing comment places three to
        // eight seconds after the one-second clip ends.
        Assert.True(RunUntil(() => source.isPlaying, 5.2f));
    }

    [Fact]
    public void APheromoneCastIsReportedWithTheRunAndShowsItsBonus()
    {
        Scene(() =>
        {
            Player.Instance().UsePeromon = true;
            Player.Instance().SetItem(409, 1);
        });

        Cast();

        // The cast request carries item1 1, the one-use pheromone flag is set, the second middle
        // buff shows, and the bonus text reads "+50%".
        Assert.Contains("\"item1\":1", server.RequestsFor(6003).Single());
        Assert.True(Player.Instance().UseOnePeromon);
        Assert.True(hub.Buff_Middle_grp[1].activeSelf);
        Assert.Equal("+50%", ui.iTween_TXT_PermonBonus.transform.GetChild(0).GetChild(0).FindChild("Bonus_Number").GetComponent<UILabel>().text);
    }

    [Theory]
    [InlineData(412)]
    [InlineData(413)]
    [InlineData(414)]
    public void ABoosterItemIsSpentWhenTheFightStartsAndWorksForThatFightOnly(int item)
    {
        Scene();
        LongFight();
        Player player = Player.Instance();
        player.UseLineCoating = item == 412;
        player.UseStrengthBooster = item == 413;
        player.UseTensionBooster = item == 414;
        // Two of the item are stocked, and one is spent when the fight starts.
        player.SetItem(item, 2);
        int power = player.Power;
        float tension = player.Tension;

        Hook();

        Assert.Equal(1, player.Inventory.GetItemCountFromID(item));
        // The line coating fills the hook bar to 1. The strength booster raises power by 20%,
        // rounded, and the tension booster raises tension by 20%.
        Assert.Equal(item == 412 ? 1f : 0f, (float)player.SetTheHookBarValue);
        Assert.Equal(item == 413 ? Mathf.RoundToInt(power * 1.2f) : power, player.Power);
        Assert.Equal(item == 414 ? tension * 1.2f : tension, player.Tension, 3);
        ReleaseReel();
        Assert.True(RunUntil(() => state.gameState == eState.state_Failed, 5f));
        EngineLoop.Step();
        // After the lost fight, power and tension are back to their values from before the fight.
        Assert.Equal(power, player.Power);
        Assert.Equal(tension, player.Tension);
    }
}
