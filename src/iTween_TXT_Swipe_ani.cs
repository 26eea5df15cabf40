/*
 * Plays a one-shot banner swipe each time the object is enabled. Target 0 is placed at x = -750.
 * The next Update slides it to x = 0 in 0.3 s and, after a 0.8 s delay, on to x = 750, with the
 * first clip played if any are assigned. About one second after the start, the object deactivates
 * itself. Disabling stops all tweens, puts the target back at -750 and removes any AudioSource on
 * this object.
 */
using UnityEngine;

public class iTween_TXT_Swipe_ani : MonoBehaviour {
		private bool _isOnEnable;
		private Vector3 _initValue = Vector3.zero;
		public GameObject[] _TransformTarget;
		public AudioClip[] _SFXclip;
		float _SFXvol;
		float fTime;
		// Update is called once per frame
		void Update () {
				if(_isOnEnable){
						_isOnEnable =false;
						iTween.MoveTo(_TransformTarget[0].gameObject,iTween.Hash("x", 0f, "time", 0.3f,
						                                                         "delay", 0f, "easetype","easeInOutBack", "islocal", true));
						iTween.MoveTo(_TransformTarget[0].gameObject,iTween.Hash("x", 750f, "time", 0.3f,
						                                                        "delay", 0.8f, "easetype","easeInOutBack", "islocal", true));

						if (_SFXclip.Length > 0) {
								_SFXvol = SettingData.Instance().soundVolume;
								iTween.Stab (gameObject, iTween.Hash ("delay", 0f, "audioclip", _SFXclip [0], "pitch", 1.0f, "volume", _SFXvol));
						}
						// The timer is reset in the same frame, before the check below. A value
						// above 1 left from the previous run therefore cannot deactivate the
						// object immediately.
						fTime = 0.0f;
				}

				if (fTime > 1.0f) {
						this.gameObject.SetActive (false);
				} else {
						fTime += Time.deltaTime;
				}
		}
		
		void OnEnable() {
				iTweenStop();
				TargetInitialization();
				
				_isOnEnable = true;
		}
		void OnDisable(){
				iTweenStop();
				TargetInitialization();
				// Removing the AudioSource means each enable starts without one on the object.
				if (this.gameObject.GetComponent<AudioSource> () != null) {
						Destroy (this.gameObject.GetComponent<AudioSource> ());
				}
		}
		
		private void TargetInitialization() {
				_initValue.Set(-750.0f, 0f, 0f);
				_TransformTarget[0].transform.localPosition = _initValue;
		}
		private void iTweenStop() {
				iTween.Stop(gameObject);
				for(int i = 0;i < _TransformTarget.Length; i ++)
						iTween.Stop(_TransformTarget[i]);
		}
}
