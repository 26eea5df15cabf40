// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager holds no scene content, unloads no objects, and records each load in EngineLoop.SceneLog.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Record("LoadScene " + sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Record("LoadScene " + sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Record("LoadSceneAsync " + sceneBuildIndex, LoadSceneMode.Single);
            // The operation is already done when returned, with progress 1, whereas Unity loads
            // over later frames.
            return new AsyncOperation();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Record("LoadSceneAsync " + sceneName, mode);
            return new AsyncOperation();
        }

        /// <summary>
        /// This always returns true, even for a scene that was never loaded.
        /// </summary>
        public static bool UnloadScene(string sceneName)
        {
            EngineLoop.SceneLog.Add("UnloadScene " + sceneName);
            Debug.Log("[SceneManager] UnloadScene " + sceneName);
            return true;
        }

        static void Record(string what, LoadSceneMode mode)
        {
            string line = mode == LoadSceneMode.Additive ? what + " Additive" : what;
            EngineLoop.SceneLog.Add(line);
            Debug.Log("[SceneManager] " + line);
        }
    }
}
