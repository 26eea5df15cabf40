/*
 * Keeps a shared list of TouchObject receivers and, each frame, forwards every began, moved and
 * ended touch to them, skipping the frame while GameMain reports Changed. Receivers register and
 * unregister through the static Add and Delete methods, which keep entries unique. TouchPoint
 * separately maps screen pixels to a fixed virtual height.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TouchManager : MonoBehaviour
{
	/// <summary>
	/// Static, so the list is shared by all instances and outlives the scene objects that
	/// registered.
	/// </summary>
	static List<TouchObject> touchObjects = new List<TouchObject>();
	
	void Update () 
	{
		if (touchObjects.Count == 0)
			return;
		
		if (GameMain.Instance().Changed)
			return;
		
		Touch touch;
		// Iterates a copy so callbacks can add or remove entries, and removing null entries does
		// not break the loop.
		TouchObject[] tmp = new TouchObject[touchObjects.Count];
		touchObjects.CopyTo(tmp);
		for (int i = 0 ; i < Input.touchCount; i++) 			
		{
			touch = Input.touches[i];
			if(touch.phase == TouchPhase.Began)
			{
				foreach(TouchObject o in tmp)
				{
					// Destroyed receivers are pruned only on a Began touch; the other phases just
					// skip them.
					if(o == null)
					{
						touchObjects.Remove(o);
					}
					else
					{
						o.TouchBegin(touch);
					}
				}
			}
			else if(touch.phase == TouchPhase.Moved)
			{
				foreach(TouchObject o in tmp)
				{
					if(o != null)
						o.TouchMoved(touch);
				}
			}
			else if(touch.phase == TouchPhase.Ended)
			{
				foreach(TouchObject o in tmp)
				{
					if(o != null)
						o.TouchEnded(touch);
				}
			}
		}
	}
	
	public static void TouchPoint(ref float x, ref float y, bool half = true)
	{
		float height ;
		if (GlobalData.Instance().DeviceModel != 3 && GlobalData.Instance().Generation == 3) {
			height = 568;
		}else{
			height = 480;
		}
		// Example: height 480 on a 1920x1080 screen gives width 1706.67 and both margins 0.889, so
		// pixel (960, 540) maps to (853.3, 480), and with half to (0, 0).
		float width = height * 2 * Screen.width / Screen.height;
		float x_margin = width / Screen.width;
		float y_margin = height * 2 / Screen.height;
		x = x * x_margin;
		y = y * y_margin;

		if (half) {
			x = x - width * 0.5f;
			y = y - height;
		}
	}

	public static void AddObject(TouchObject o)
	{
		bool exist = touchObjects.Exists((TouchObject d)=>{
			if (o.Equals(d)) {
				return true;
			}
			return false;
		});
		if (!exist)
			touchObjects.Add(o);
	}
	
	public static void DeleteObject(TouchObject o)
	{
		// Any exception, such as one from a null o, is swallowed here; the className overload
		// below does not catch.
		try{
			bool exist = touchObjects.Exists((TouchObject d)=>{
				if (o.Equals(d)) {
					return true;
				}
				return false;
			});
			if (exist) {
				touchObjects.Remove(o);
			}
		} catch {
		}
	}

	/// <summary>
	/// className is not read; this behaves like the one-argument overload.
	/// </summary>
	public static void AddObject(TouchObject o, string className)
	{
		bool exist = touchObjects.Exists((TouchObject d)=>{
			if (o.Equals(d)) {
				return true;
			}
			return false;
		});
		if (!exist)
			touchObjects.Add(o);
	}
	
	public static void DeleteObject(TouchObject o, string className)
	{
		bool exist = touchObjects.Exists((TouchObject d)=>{
			if (o.Equals(d)) {
				return true;
			}
			return false;
		});
		if (exist) {
			touchObjects.Remove(o);
		}
	}
}
