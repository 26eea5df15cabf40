// Stand-in for the rest of Unity's AssetBundleManager sample (AssetBundleManager, AssetBundleLoadAssetOperationFull) that src/AssetBundleManager.cs builds on. Global namespace, as that file names them without a using.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleManager
{
    public static AssetBundleManifest AssetBundleManifestObject;

    public static Dictionary<string, AssetBundle> m_LoadedAssetBundles = new Dictionary<string, AssetBundle>();
    public static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();

    // Null while the bundle is not loaded; error is set when its download failed.
    public static AssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
    {
        if (m_DownloadingErrors.TryGetValue(assetBundleName, out error))
        {
            return null;
        }
        AssetBundle bundle;
        m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
        return bundle;
    }
}

// The sample derives this from AssetBundleLoadAssetOperation, which src/AssetBundleManager.cs declares;
// a stub cannot see src types, so it implements the same IEnumerator contract itself.
public class AssetBundleLoadAssetOperationFull : IEnumerator
{
    protected string m_AssetBundleName;
    protected string m_AssetName;
    protected string m_DownloadingError;
    protected Type m_Type;
    protected AssetBundleRequest m_Request = null;

    public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, Type type)
    {
        m_AssetBundleName = bundleName;
        m_AssetName = assetName;
        m_Type = type;
    }

    public object Current
    {
        get { return null; }
    }

    public bool MoveNext()
    {
        return !IsDone();
    }

    public void Reset()
    {
    }

    public T GetAsset<T>() where T : UnityEngine.Object
    {
        if (m_Request != null && m_Request.isDone)
        {
            return m_Request.asset as T;
        }
        return null;
    }

    // Returns true while more Update calls are needed.
    public virtual bool Update()
    {
        if (m_Request != null)
        {
            return false;
        }
        AssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
        if (bundle != null)
        {
            m_Request = bundle.LoadAssetAsync(m_AssetName, m_Type);
            return false;
        }
        return true;
    }

    public virtual bool IsDone()
    {
        if (m_Request == null && m_DownloadingError != null)
        {
            return true;
        }
        return m_Request != null && m_Request.isDone;
    }
}
