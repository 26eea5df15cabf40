// Stand-in for the Facebook Unity SDK (Facebook.Unity): Init calls back at once, nobody is logged in, a log-in answers cancelled and a Graph API call answers an error; nothing leaves the machine.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IGroupJoinResult : IResult
    {
    }

    internal class LocalResult : ILoginResult, IGraphResult, IGroupJoinResult
    {
        public LocalResult(string error, bool cancelled)
        {
            Error = error;
            Cancelled = cancelled;
            ResultDictionary = new Dictionary<string, object>();
            RawResult = string.Empty;
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        // No log-in ever succeeds here, so this stays false.
        public static bool IsLoggedIn { get; private set; }

        /// <summary>
        /// This stub calls onInitComplete synchronously, before Init returns, while the SDK calls
        /// it later once its own setup finishes. Here, code placed after Init runs after the
        /// callback.
        /// </summary>
        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// The permissions are ignored and no log-in dialog opens, unlike the SDK.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (callback != null)
            {
                callback(new LocalResult(null, true));
            }
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            if (callback != null)
            {
                callback(new LocalResult("Not logged in to Facebook", false));
            }
        }
    }
}
