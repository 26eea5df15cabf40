using System;
using System.Collections.Generic;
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

    protected GameTest()
    {
        EngineLoop.Reset();
        // The player (rank, energy, map quest tables and steps...) is a static of the game: each
        // test starts with a new one, as a new run of the app does, not with the last test's.
        typeof(Player).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        GlobalData.Str_Server_Ip = "127.0.0.1";
    }

    /// <summary>Starts the game server stand-in on the ports that RF2Facebook_Json and Title pick by request code.</summary>
    protected GameServer Server()
    {
        GameServer server = new GameServer(Key, 13000, 13001, 13202, 13003, 13404, 13005, 13006, 13007);
        servers.Add(server);
        return server;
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
