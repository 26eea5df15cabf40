// Stand-in for the Unity engine (UnityEngine): WWW over HttpClient, AssetBundle (holds no art), AssetBundleRequest/Manifest, Caching, Resources.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // The request starts in the constructor; reading its results waits for it to finish.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        // The running engine's requests: EngineLoop.Reset aborts those still in flight, so none
        // reaches a server started after the reset.
        static CancellationTokenSource engineRun = new CancellationTokenSource();

        readonly Task task;
        readonly CancellationTokenSource cancel = CancellationTokenSource.CreateLinkedTokenSource(engineRun.Token);
        readonly bool wantsBundle;
        byte[] data = new byte[0];
        string failure;
        Texture2D tex;
        AssetBundle bundle;
        readonly string url;

        public WWW(string url) : this(url, null, null, false)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, false)
        {
        }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, bool wantsBundle)
        {
            this.url = url;
            this.wantsBundle = wantsBundle;
            task = Task.Run(() => Send(url, postData, headers));
        }

        internal static void AbortAll()
        {
            Interlocked.Exchange(ref engineRun, new CancellationTokenSource()).Cancel();
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version is ignored and nothing is cached, so every call downloads again, unlike
            // Unity, which keeps bundles by version.
            return new WWW(url, null, null, true);
        }

        async Task Send(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) && req.Content != null)
                        {
                            req.Content.Headers.Remove(h.Key);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else
                        {
                            req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
                using HttpResponseMessage res = await client.SendAsync(req, cancel.Token).ConfigureAwait(false);
                data = await res.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
                if (!res.IsSuccessStatusCode)
                {
                    failure = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (OperationCanceledException)
            {
                failure = cancel.IsCancellationRequested ? "Aborted" : "Request timeout";
            }
            catch (Exception ex)
            {
                failure = ex.Message;
            }
        }

        internal void WaitUntilDone()
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException)
            {
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1 in this stub; Unity reports the fraction downloaded so far.
        /// </summary>
        public float progress { get { return task.IsCompleted ? 1f : 0f; } }

        public string error
        {
            get
            {
                WaitUntilDone();
                return failure;
            }
        }

        public byte[] bytes
        {
            get
            {
                WaitUntilDone();
                return data;
            }
        }

        public string text
        {
            get
            {
                WaitUntilDone();
                return Encoding.UTF8.GetString(data);
            }
        }

        // Images are not decoded here: a blank texture stands for the downloaded picture.
        public Texture2D texture
        {
            get
            {
                WaitUntilDone();
                if (tex == null)
                {
                    tex = new Texture2D(8, 8);
                    tex.name = url;
                }
                return tex;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                WaitUntilDone();
                if (bundle == null && failure == null && wantsBundle)
                {
                    bundle = new AssetBundle();
                    bundle.name = url;
                }
                return bundle;
            }
        }

        public void Dispose()
        {
            if (!task.IsCompleted)
            {
                cancel.Cancel();
            }
        }
    }

    // A bundle with no assets in it: every lookup answers null.
    public class AssetBundle : Object
    {
        public Object LoadAsset(string name, Type type)
        {
            return EngineLoop.FindContent(name);
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return EngineLoop.FindContent(name) as T;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest { asset = EngineLoop.FindContent(name) };
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name)
        {
            return new AssetBundleRequest { asset = EngineLoop.FindContent(name) };
        }

        /// <summary>
        /// The argument is ignored. With true, Unity also destroys objects loaded from the bundle,
        /// which this stub leaves alone.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            destroyed = true;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleManifest : Object
    {
    }

    public static class Caching
    {
        public static long maximumAvailableDiskSpace = long.MaxValue;

        public static bool IsVersionCached(string url, int version)
        {
            // Always false in this stub, whereas Unity answers whether that version is in its
            // cache.
            return false;
        }
    }

    // Load answers what EngineLoop.Content holds, else the text table shipped beside the program
    // (Resources/<path>.txt, the project's src/Resources) as a TextAsset, else null.
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object found = EngineLoop.FindContent(path);
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (found == null && System.IO.File.Exists(file))
            {
                found = new TextAsset(System.IO.File.ReadAllText(file));
            }
            return found;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Returns an operation that frees nothing, where Unity unloads assets no longer
            // referenced.
            return new AsyncOperation();
        }
    }
}
