/*
 * Owns the rig that holds the map camera. Awake records the starting pose and disables its
 * Animation and FollowCamera. Until Begin runs, Start and Update look each frame for an object
 * tagged MapCamera once MapManager reports IsBeginEnd. Begin parents that camera under the rig and
 * wires its CameraControl to the rod. Afterwards, the other methods play the tracking animation,
 * follow the lure, or return the rig to the recorded pose.
 */
#region Using Directives

using System;
using UnityEngine;

#endregion

public class CameraManager : MonoBehaviour
{
	public CameraControl camCon;

	private bool begin;

	private Vector3 camPos;

	private Quaternion camRot;

	private Vector3 lookat;

	private Vector3 pos;

	private static CameraManager inst = null;

	/// <summary>
	/// Returns the cached manager or, if none is cached, a scene search whose result is cached;
	/// this is null when none exists.
	/// </summary>
	public static CameraManager Instance()
	{
		CameraManager cameraManager;
		if ((cameraManager = CameraManager.inst) == null)
		{
			cameraManager = (UnityEngine.Object.FindObjectOfType(typeof(CameraManager)) as CameraManager);
		}
		return CameraManager.inst = cameraManager;
	}

	private void Awake()
	{
		base.GetComponent<Animation>().enabled = false;
		base.gameObject.GetComponent<FollowCamera>().enabled = false;
		this.camPos = base.transform.position;
		this.camRot = base.transform.rotation;
	}

	private void Start()
	{
		GameObject mapCamera = GameObject.FindGameObjectWithTag("MapCamera");
		bool beginEnd = false;
		if (MapManager.Instance() != null)
		{
			beginEnd = MapManager.Instance().IsBeginEnd();
		}
		if (mapCamera == null || !beginEnd)
		{
			return;
		}
		this.Begin(mapCamera);
	}

	private void Update()
	{
		if (!this.begin)
		{
			GameObject mapCamera = GameObject.FindGameObjectWithTag("MapCamera");
			bool beginEnd = false;
			if (MapManager.Instance() != null)
			{
				beginEnd = MapManager.Instance().IsBeginEnd();
			}
			if (mapCamera == null || !beginEnd)
			{
				return;
			}
			this.Begin(mapCamera);
		}
	}

	public void TrackingStart()
	{
		base.GetComponent<Animation>().enabled = true;
		// Tracking plays at 1.5 times speed, starting from the recorded pose.
		base.GetComponent<Animation>()["Tracking"].speed = 1.5f;
		base.GetComponent<Animation>().Play();
		base.transform.position = this.camPos;
		base.transform.rotation = this.camRot;
	}

	public void CameraReset()
	{
		base.GetComponent<Animation>().Stop();
		base.GetComponent<Animation>().enabled = false;
		this.camCon.ResetCamera();
		base.transform.position = this.camPos;
		base.transform.rotation = this.camRot;
	}

	public void Begin(GameObject o)
	{
		this.begin = true;
		o.transform.parent = base.transform;
		this.camCon = o.GetComponent<CameraControl>();
		this.camCon.rodControl = RodManager.Instance().gameObject.GetComponent<RodControl>();
		Vector3 localPosition = o.transform.localPosition;
		localPosition.x = 0.05f;
		o.transform.localPosition = localPosition;
		this.camCon.maxAngle = 5f;
	}

	/// <summary>
	/// camCon must be assigned, by Begin or in the inspector, before Pause or Resume is called.
	/// </summary>
	public void Pause()
	{
		this.camCon.Pause = true;
	}

	public void Resume()
	{
		this.camCon.Pause = false;
	}

	public void LookAtLure()
	{
		base.gameObject.GetComponent<FollowCamera>().enabled = true;
	}

	public void ResetLookAtLure()
	{
		base.gameObject.GetComponent<FollowCamera>().enabled = false;
		// The pose is restored only once a CameraControl is known.
		if (this.camCon != null)
		{
			this.camCon.ResetCamera();
			base.transform.position = this.camPos;
			base.transform.rotation = this.camRot;
		}
	}
}
