using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics and singletons, as Unity code does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine for each test, the game server stand-in on this machine, and
/// the objects that the game's scenes would hold.
/// </summary>
public abstract class GameTest : IDisposable
{
    // The key the game's requests are encrypted with (Title and RF2Facebook_Json hold it).
    protected const string Key = "REPLACE_WITH_32_CHAR_AES_KEY_000";

    private readonly List<GameServer> servers = new List<GameServer>();

    // The game's MonoSingleton<T> bases (MonoSingleton<ReddotManager>, MonoSingleton<Analytics.Adbrix>...).
    private static readonly Type[] Singletons = typeof(Player).Assembly.GetTypes()
        .Select(t => t.BaseType)
        .Where(b => b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(MonoSingleton<>))
        .Distinct().ToArray();

    protected GameTest()
    {
        EngineLoop.Reset();
        // The player (rank, energy, map quest tables and steps...) is a static of the game: each
        // test starts with a new one, as a new run of the app does, not with the last test's.
        typeof(Player).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // The game's random numbers come from one generator seeded by the clock: each test starts
        // it from the same seed, so a test's rolls (a bite while the lure rests...) are the same every run.
        WellRandom seeded = new WellRandom(1);
        foreach (FieldInfo f in typeof(WellRandom).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
        {
            f.SetValue(WellRandom.Well512, f.GetValue(seeded));
        }
        // The game server's address is a setting pointed at this machine, as the start does.
        for (int i = 0; i < GlobalData.SERVER_IP.Length; i++)
        {
            GlobalData.SERVER_IP[i] = "127.0.0.1";
        }
        GlobalData.Str_Server_Ip = "127.0.0.1";
        // MonoSingleton answers null for good once an instance was destroyed (the last test's
        // engine reset); a new run of the app starts without that.
        foreach (Type single in Singletons)
        {
            single.GetField("s_IsDestroyed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            single.GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    /// <summary>Starts the game server stand-in on the ports that RF2Facebook_Json and Title pick by request code.</summary>
    protected GameServer Server()
    {
        GameServer server = new GameServer(Key, 13000, 13001, 13202, 13003, 13404, 13005, 13006, 13007);
        servers.Add(server);
        return server;
    }

    /// <summary>A reply of the server stand-in: {"ret":ret,"error":0,"data":data}.</summary>
    protected static string Reply(string data, int ret = 1)
    {
        return "{\"ret\":" + ret + ",\"error\":0,\"data\":" + data + "}";
    }

    protected static T Make<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    protected static GameObject[] Objects(int count, string name)
    {
        GameObject[] objects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            objects[i] = new GameObject(name + i);
        }
        return objects;
    }

    /// <summary>A table read through FileIO/Resources.</summary>
    protected static void Table(string path, string json)
    {
        EngineLoop.Content[path] = new TextAsset(json);
    }

    /// <summary>Sets a private field of the game's object.</summary>
    protected static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    protected static UILabel Label(string name = "label")
    {
        return Make<UILabel>(name);
    }

    /// <summary>The general popup is up with that text.</summary>
    protected static bool PopupShows(RF2UI_Control ui, string text)
    {
        Class_Popup_General_Panel general = ui.popup_control.Popup_General_Panel;
        return general.Root.activeSelf && general.text_Label.text == text;
    }

    protected static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A prefab in the asset bundle at path + name (with the given components): an object under an
    /// inactive holder, as an asset is outside the scene, so only its copies wake.
    /// </summary>
    protected static GameObject Prefab(string path, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = Hidden("prefabs").transform;
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        EngineLoop.Content[path + name + ".prefab"] = go;
        return go;
    }

    /// <summary>Adds T on a new inactive object, wires its scene fields, then wakes it.</summary>
    protected static T Scene<T>(string name = null, GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        T c = go.AddComponent<T>();
        Wire(c, go);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Sets every unset public field of the scene kinds (NGUI widgets, tweens, GameObject,
    /// Transform, engine parts, arrays of them, the inspector groups) to a new child object, as the
    /// scene would. Arrays get `count` entries; arrays of other components are left empty.
    /// </summary>
    protected static void Wire(object target, GameObject parent, int count = 40)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.IsDefined(typeof(HideInInspector)))
            {
                continue;
            }
            if (f.GetValue(target) is object current && !(current is UnityEngine.Object o && o == null))
            {
                if (IsGroup(f.FieldType))
                {
                    Wire(current, parent, count);
                }
                continue;
            }
            Type t = f.FieldType;
            if (t.IsArray && (Makeable(t.GetElementType()) || typeof(Component).IsAssignableFrom(t.GetElementType())))
            {
                Array a = Array.CreateInstance(t.GetElementType(), Makeable(t.GetElementType()) ? count : 0);
                for (int i = 0; i < a.Length; i++)
                {
                    a.SetValue(Child(t.GetElementType(), parent, f.Name + i), i);
                }
                f.SetValue(target, a);
            }
            else if (Makeable(t))
            {
                f.SetValue(target, Child(t, parent, f.Name));
            }
            else if (IsGroup(t))
            {
                object group = Activator.CreateInstance(t);
                Wire(group, parent, count);
                f.SetValue(target, group);
            }
        }
    }

    protected static bool IsGroup(Type t)
    {
        return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Player).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(t)
            && t.GetConstructor(Type.EmptyTypes) != null;
    }

    static readonly Type[] EngineParts = { typeof(Camera), typeof(AudioSource), typeof(ParticleSystem), typeof(Animation), typeof(BoxCollider) };

    static bool Makeable(Type t)
    {
        return t == typeof(GameObject) || t == typeof(Transform) || EngineParts.Contains(t)
            || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly == typeof(UILabel).Assembly && t != typeof(UIAtlas)
                && t.Namespace == null);
    }

    static object Child(Type t, GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        if (t == typeof(GameObject))
        {
            return go;
        }
        if (t == typeof(Transform))
        {
            return go.transform;
        }
        if (typeof(UITweener).IsAssignableFrom(t))
        {
            go.AddComponent<UISprite>();
        }
        Component c = go.AddComponent(t);
        if (c is UITweener tween)
        {
            tween.enabled = false;
        }
        if (c is UIInput input)
        {
            input.label = go.AddComponent<UILabel>();
        }
        return c;
    }

    /// <summary>
    /// The lobby's popup control (its general popup closed) and the text store with the panels a
    /// language change refreshes, the source texts and the daily missions, wired as the scene does.
    /// </summary>
    protected static RF2UI_Popup_Control LobbyPopupsAndTexts()
    {
        RF2UI_Popup_Control popup = Scene<RF2UI_Popup_Control>();
        popup.mPopupManager = popup.gameObject.AddComponent<PopupManager>();
        popup.Popup_General_Panel.Root.SetActive(false);
        popup.PopupPoint.transform.parent = new GameObject("UI Root_prefab_Popup").transform;

        UI_SystemFont font = Make<UI_SystemFont>();
        font.mResultFPandPT = Scene<ResultFPandPT>();
        font.mResultFPandPT.gameObject.SetActive(false);
        font.mFriend_Panel = Scene<Friend_Panel>();
        font.mPopup_Message = Scene<Popup_Message>();
        font.mPopup_Exit = Scene<Popup_Message>("Popup_Exit");
        font.mReayd_Prepare = Scene<Ready_Prepare>();
        font.mRechargePurchase = Scene<RechargePurchase>();
        font.mTournamentMgr = Scene<TournamentMgr>();
        Make<SourceTextData>();
        Scene<DailyMissionEvent>();
        return popup;
    }

    /// <summary>Runs frames until the condition holds or the simulated seconds run out.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds = 5f)
    {
        for (float t = 0; t < seconds && !condition(); t += 1f / 30f)
        {
            EngineLoop.Step();
        }
        return condition();
    }

    public void Dispose()
    {
        foreach (GameServer server in servers)
        {
            server.Dispose();
        }
        EngineLoop.Reset();
    }
}
