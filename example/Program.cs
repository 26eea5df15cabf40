// The start: plays the Unity player's part. It loads the first scene (the objects that scene holds),
// then runs the engine stand-in's frames for the seconds given as the first argument.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // The game server's address is a setting; the address in the code is never called.
        string serverIp = Environment.GetEnvironmentVariable("GAME_SERVER_IP");
        if (string.IsNullOrEmpty(serverIp))
        {
            serverIp = "127.0.0.1";
        }
        for (int i = 0; i < GlobalData.SERVER_IP.Length; i++)
        {
            GlobalData.SERVER_IP[i] = serverIp;
        }
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;

        Debug.Log("[Start] game server " + serverIp + ", running " + seconds + " s");
        new GameObject("GameMain").AddComponent<GameMain>();
        EngineLoop.Run(seconds);
        Debug.Log("[Start] scenes loaded: " + string.Join(", ", EngineLoop.SceneLog));
        return 0;
    }
}
