/*
 * Gives the first target a squash-and-stretch pulse while this object is enabled. On enable, its
 * scale is set to (1.02, 0.98, 1). The next Update starts a looping ping-pong tween to (0.98,
 * 1.02) over 0.24 s.
 */
using UnityEngine;

public class iTween_TXT_Swipe : MonoBehaviour {
		private bool _isOnEnable;
		private Vector3 _initValue = Vector3.zero;
		public GameObject[] _TransformTarget;

		// Update is called once per frame
		void Update () {
				if(_isOnEnable){
						_isOnEnable =false;
						iTween.ScaleTo(_TransformTarget[0], iTween.Hash("x", 0.98f, "y", 1.02f, "time", 0.24f,
						                                                "delay", 0, "easetype", "linear", "islocal", true,
						                                                "looptype", "pingPong"));
				}
		}

		void OnEnable() {
				// Tweens on this object and on every target are stopped before the reset, so a new
				// tween never stacks on an old one. Only target 0 is animated.
				iTweenStop();
				TargetInitialization();

				_isOnEnable = true;
		}
		void OnDisable(){
				iTweenStop();
				TargetInitialization();
		}

		private void TargetInitialization() {
				_initValue.Set(1.02f, 0.98f, 1.0f);
				_TransformTarget[0].transform.localScale = _initValue;
		}

		private void iTweenStop() {
				iTween.Stop(gameObject);
				for(int i = 0;i < _TransformTarget.Length; i ++)
						iTween.Stop(_TransformTarget[i]);
		}
}
