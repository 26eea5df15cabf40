/*
 * Saves and restores this object's local position, Euler rotation and scale in two slots, so one
 * object can be posed two ways and switched between them. GetTransformValue copies the current
 * local transform into slot 0 (the _Album fields) or slot 1 (the _Tension fields), and
 * SetTransformValue writes that slot back. Any other index leaves both the fields and the
 * transform unchanged.
 */
using UnityEngine;

public class Fish_Initialization : MonoBehaviour
{
		public Vector3 _AlbumPosition;
		public Vector3 _AlbumRotation;
		public Vector3 _AlbumScale;

		public Vector3 _TensionPosition;
		public Vector3 _TensionRotation;
		public Vector3 _TensionScale;

	/// <summary>
	/// index : 0 : _AlbumPosition,
	/// 1 : _TensionPosition
	/// </summary>
	/// <param name="index">Index.</param>
		public void GetTransformValue(int index)
		{
				switch(index)
				{
				case 0: _AlbumPosition = gameObject.transform.localPosition;
						_AlbumRotation = gameObject.transform.localEulerAngles;
						_AlbumScale = gameObject.transform.localScale;
						break;

				case 1: _TensionPosition = gameObject.transform.localPosition;
						_TensionRotation = gameObject.transform.localEulerAngles;
						_TensionScale = gameObject.transform.localScale;
						break;
				}
		}
		/// <summary>
		/// Restores whatever the slot holds: the last capture, or the Inspector values if
		/// GetTransformValue was never called. Rotation goes through Euler angles, so read-back
		/// angles may differ from what was written while giving the same orientation.
		/// </summary>
		public void SetTransformValue(int index)
		{
				switch(index)
				{
				case 0: gameObject.transform.localPosition = _AlbumPosition;
						gameObject.transform.localEulerAngles = _AlbumRotation;
						gameObject.transform.localScale = _AlbumScale;
						break;
			
				case 1: gameObject.transform.localPosition = _TensionPosition;
						gameObject.transform.localEulerAngles = _TensionRotation;
						gameObject.transform.localScale = _TensionScale;
						break;
				}
		}

		
		
		
}
