// Stand-in for the Unity engine (UnityEngine): Application, Debug, PlayerPrefs, Input/Touch, Screen, SystemInfo, Handheld, AndroidJava* and their enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public static class Application
    {
        /// <summary>
        /// The platform is fixed at WindowsEditor, so isEditor is always true here, whatever
        /// machine runs the code; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static int targetFrameRate = -1;
        /// <summary>
        /// This is a fixed value that claims a local network connection even when there is none,
        /// unlike Unity, which reports the actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // The first word of the UI culture's English name is taken, so "English (United
                // States)" gives English and a Chinese culture gives Chinese, never
                // ChineseSimplified or ChineseTraditional. A name that matches no member gives
                // English, where Unity would give Unknown.
                string n = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
                return Enum.TryParse(n, out SystemLanguage lang) ? lang : SystemLanguage.English;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                // This folder sits under the system temp folder and is created on each read, not
                // the per-application folder Unity uses.
                string p = Path.Combine(Path.GetTempPath(), "unity_persistent");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static void Quit()
        {
            // This only logs and the process keeps running.
            Debug.Log("[Application] Quit");
        }

        public static void OpenURL(string url)
        {
            // This only logs the URL; nothing is opened.
            Debug.Log("[Application] OpenURL " + url);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always false, although Unity returns true in the Editor, which is the platform
        /// this stub reports.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            // Errors go to standard output with a prefix, the same stream as Log.
            Console.WriteLine("Error: " + message);
        }
    }

    // In memory only; Save keeps nothing on disk.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
        }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    // No touch screen, keyboard or mouse here: nothing is pressed but a key that the host
    // releases (EngineLoop.ReleaseKey), which is up during the next frame.
    public static class Input
    {
        internal static KeyCode keyUp;

        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }

        public static Touch GetTouch(int index) { return default(Touch); }
        public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && key == keyUp; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720, not read from any display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The device model is a fixed string, not the real device model that Unity reports.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }

        // Fixed for this machine: a hash of its name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(h).ToLowerInvariant();
            }
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }

    public delegate void AndroidJavaRunnable();

    // Java bridge of Android; off Android it is never reached and answers default values.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
