using UnityEngine;

/// <summary>
/// Turns the object once around Y every RotateTime seconds and restarts from zero rotation when
/// enabled.
/// </summary>
public class csRotateEvent : MonoBehaviour {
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
						transform.localRotation  = Quaternion.identity; //시작처럼보일려고 다시 각도를 0도로맞췄다
				}

				// With RotateTime 4, each frame turns deltaTime times 90 degrees.
				mRotateTimeValue = Time.deltaTime*360/RotateTime; //RotateTime 초당 360도 roate
				transform.Rotate(Vector3.up*mRotateTimeValue);
		}

		void OnEnable()
		{
				bEnable = true;
		}
}
