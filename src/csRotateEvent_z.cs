/*
 * Spins the object continuously around its local -Z axis, one full turn every RotateTime seconds.
 * The rotation restarts from zero each time the object is enabled.
 */
using UnityEngine;

public class csRotateEvent_z : MonoBehaviour 
{
	public float RotateTime = 4;
	private float mRotateTimeValue;
	private bool bEnable;
	
	// Update is called once per frame
	void Update () 
	{
		//start게임과동시에 돌기시작할려면 한프레임만실행한다.
		if(bEnable)
		{
			bEnable = false;
			transform.localRotation  = Quaternion.identity; 
		}
		
		// The angle per frame scales with frame time. At RotateTime 4 and a 0.02 s frame, that is
		// 0.02 * 360 / 4 = 1.8 degrees.
		mRotateTimeValue = Time.deltaTime*360/RotateTime; 
		transform.Rotate(new Vector3(0, 0, -1)*mRotateTimeValue);
		
	}
	
	void OnEnable()
	{
		bEnable = true;
	}
}
