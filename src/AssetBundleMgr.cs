using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads prefabs, assets and scenes from the two bundles that Title downloads: bundle holds the
/// prefabs and art under "Assets/AB_Prefab/", sceneBundle the streamed scenes. A scene bundle only
/// has to stay loaded for SceneManager to find its scenes by name.
/// </summary>
public static class AssetBundleMgr
{
    public static AssetBundle bundle;
    public static AssetBundle sceneBundle;

    /// <summary>
    /// The operation of the last LoadSceneAsync; callers poll isDone and progress on it.
    /// </summary>
    public static AsyncOperation SceneLoadAsync;

    /// <summary>
    /// Returns a new instance of the prefab, not the prefab itself. When the bundle is missing or
    /// does not hold the prefab, the instance is an empty GameObject named after the asset, so
    /// callers that only place or name it still run.
    /// </summary>
    public static GameObject LoadABPrefab(string path, string name)
    {
        GameObject prefab = LoadAsset<GameObject>(path, name);
        Debug.Log("AssetBundleMgr prefab: " + path + name + (prefab == null ? " (missing)" : ""));

        if (prefab == null)
        {
            return new GameObject(name);
        }
        return Object.Instantiate(prefab) as GameObject;
    }

    /// <summary>
    /// Returns the asset itself (not a copy), or null when the bundle is not loaded or lacks it.
    /// The folder and name together give the asset's path inside the bundle, so two assets of the
    /// same name in different folders (Fish_Lift/big and Fish_Lift/small) stay apart.
    /// </summary>
    public static T LoadAsset<T>(string path, string name) where T : Object
    {
        if (bundle == null)
        {
            return null;
        }
        return bundle.LoadAsset<T>(AssetPath(path, name, typeof(T)));
    }

    /// <summary>
    /// Starts loading the prefab in the background; the caller waits on the request and
    /// instantiates request.asset itself. Without a bundle the request is finished at once and
    /// its asset is null.
    /// </summary>
    public static AssetBundleRequest LoadABPrefabAsync(string path, string name)
    {
        Debug.Log("AssetBundleMgr prefab async: " + path + name);
        if (bundle == null)
        {
            return new AssetBundleRequest();
        }
        return bundle.LoadAssetAsync<GameObject>(AssetPath(path, name, typeof(GameObject)));
    }

    public static void LoadScene(string sceneName, bool additive)
    {
        Debug.Log("AssetBundleMgr scene: " + sceneName);
        SceneManager.LoadScene(sceneName, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
    }

    public static void LoadSceneAsync(string sceneName, bool additive)
    {
        Debug.Log("AssetBundleMgr scene async: " + sceneName);
        SceneLoadAsync = SceneManager.LoadSceneAsync(sceneName, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
    }

    /// <summary>
    /// Unloads both bundles and every object loaded from them.
    /// </summary>
    public static void DestroyBundle()
    {
        if (bundle != null)
        {
            bundle.Unload(true);
            bundle = null;
        }
        if (sceneBundle != null)
        {
            sceneBundle.Unload(true);
            sceneBundle = null;
        }
        SceneLoadAsync = null;
    }

    /// <summary>
    /// Bundles name assets by their project path with the file extension: prefabs end in
    /// ".prefab", textures in ".png".
    /// </summary>
    static string AssetPath(string path, string name, System.Type type)
    {
        string ext = ".prefab";
        if (type == typeof(Texture2D))
        {
            ext = ".png";
        }
        return path + name + ext;
    }
}
