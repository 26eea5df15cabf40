/*
 * Rotates the object endlessly about its local z axis at a constant rate while enabled. iTween's
 * RotateBy treats the z value as whole turns, so with _Direction -1 and _Time 50 the object makes
 * one full turn every 50 seconds, in the direction set by the sign. Enabling and disabling both
 * stop the tween and restore the stored starting angle.
 */
using UnityEngine;

public class iTween_lightBlink_rotation : MonoBehaviour {
		private bool _isOnEnable;
		private bool _isInitAngle;
		private Vector3 _initAngle = Vector3.zero;
	
	
		public float _Time = 50.0f;
		[Range(-1, 1)]
		public float _Direction = -1.0f;
		// Update is called once per frame
		void Update () {
				if(_isOnEnable){
						_isOnEnable =false;
						iTween.RotateBy(gameObject, iTween.Hash("z", _Direction, "time", _Time, 
						                                        "delay", 0f, "islocal", true, 
						                                        "looptype", "loop", "easetype", "linear"));
						
				}
		}
		
		void OnEnable() {
				if(!_isInitAngle) {
						_initAngle = gameObject.transform.localEulerAngles;
						_isOnEnable = true;
				}
				// Stopping any running tween and restoring the angle first means each enable
				// restarts the spin from the same pose.
				iTween.Stop (gameObject);
				gameObject.transform.localEulerAngles = _initAngle;
				_isOnEnable = true;
		}
		void OnDisable(){
				iTween.Stop (gameObject);
				gameObject.transform.localEulerAngles = _initAngle;
		}
}
