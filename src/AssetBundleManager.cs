/*
 * Defines load operations that a Unity coroutine can yield on. MoveNext keeps the coroutine
 * waiting while IsDone is false, and Update returns true while a caller should keep polling. The
 * simulation variants finish at once. The manifest operation stores the loaded manifest in the
 * manager's static field once its request completes, and LoadedAssetBundle pairs a bundle with a
 * reference count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AssetBundleLoadOperation : IEnumerator
{
	public object Current
	{
		get
		{
			return null;
		}
	}
	/// <summary>
	/// Returning true makes the scheduler resume the coroutine next frame, so a yield on this
	/// object lasts until IsDone turns true.
	/// </summary>
	public bool MoveNext()
	{
		return !IsDone();
	}
	
	public void Reset()
	{
	}
	
	public abstract bool Update();
	
	public abstract bool IsDone();
}


public class AssetBundleLoadLevelSimulationOperation : AssetBundleLoadOperation
{

	public override bool Update()
	{
		return false;
	}
	
	public override bool IsDone()
	{
		return true;
	}
}

public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
{
	public abstract T GetAsset<T>() where T : UnityEngine.Object;
}

public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
{
	UnityEngine.Object m_SimulatedObject;

	public AssetBundleLoadAssetOperationSimulation(UnityEngine.Object simulatedObject)
	{
		m_SimulatedObject = simulatedObject;
	}

	public override T GetAsset<T>()
	{
		return m_SimulatedObject as T;
	}

	public override bool Update()
	{
		return false;
	}
	
	public override bool IsDone()
	{
		return true;
	}
}

public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
{
	public AssetBundleLoadManifestOperation (string bundleName, string assetName, Type type)
		: base(bundleName, assetName, type)
	{
	}
	
	public override bool Update ()
	{
		base.Update();

		// When the request is done, the manifest is published and false ends polling; until then,
		// true keeps the operation alive.
		if (m_Request != null && m_Request.isDone)
		{
			AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
			return false;
		}
		else
		{
			return true;
		}
	}
}

public class LoadedAssetBundle
{
	public AssetBundle m_AssetBundle;
	public int m_ReferencedCount;

	public LoadedAssetBundle(AssetBundle assetBundle)
	{
		m_AssetBundle = assetBundle;
		// A new entry counts the caller that loaded it, so the count starts at one.
		m_ReferencedCount = 1;
	}
}
