/*
 * Shakes the object once each time it is enabled, using the time, delay and x/y amounts set in the
 * Inspector. The start position is recorded in Awake. Disabling stops the shake and snaps back to
 * that position, and Awake calls OnDisable so the object starts at rest.
 */
using UnityEngine;

public class iTween_Shake : MonoBehaviour {
		private bool _isEnable;
		private Vector3 _InitPos;

		public float _Time = 0.2f;
		public float _Delay;
		public Vector2 _ShakeValue;

		void Awake () {
				_InitPos = gameObject.transform.localPosition;
				OnDisable();
		}

		void Update () {
				if(_isEnable){
						_isEnable = false;
						iTween.ShakePosition(gameObject, iTween.Hash("x", _ShakeValue.x, "y", _ShakeValue.y, "time", _Time, "delay", _Delay, "islocal", true));
				}
				
		}
		void OnEnable(){
				_isEnable = true;
		}
		void OnDisable(){
				iTween.Stop(gameObject);
				gameObject.transform.localPosition = _InitPos;
		}
}
