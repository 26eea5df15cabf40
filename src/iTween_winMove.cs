/*
 * Slides the object to _EndValue's x and y with the chosen easing each time it is enabled, and
 * optionally plays a clip through iTween.Stab. Z is left unchanged by the move. Disabling stops
 * the tween, snaps the object back to the full _StartValue, and removes any AudioSource it
 * carries.
 */
using UnityEngine;

public class iTween_winMove : MonoBehaviour {
		public float _Time = 0.5f;
		public iTween.EaseType _EaseType = iTween.EaseType.easeOutElastic;
		public float _Delay;
		public float _DelaySFX;

		private GameObject _Go;

		public Vector3 _StartValue;
		public Vector3 _EndValue;

		public AudioClip _SFXclip;
		float _SFXvol;
		
		// Use this for initialization
		void Awake () {
				_Go = this.gameObject;
		}
		
		// Update is called once per frame
		void Update () {
				if(_isEnabel){
						_isEnabel =false;
						iTween.MoveTo(_Go, iTween.Hash("x", _EndValue.x, "y", _EndValue.y, "time", _Time, "Delay", _Delay, "islocal", true, "easetype", _EaseType));
						_SFXvol = SettingData.Instance().soundVolume;
						// A Unity object converts to true only when a clip is assigned and not
						// destroyed, so no sound is attempted without one.
						if (_SFXclip) {
								iTween.Stab (_Go, iTween.Hash ("audioclip", _SFXclip, "pitch", 1.0f, "volume", _SFXvol, "Delay", _DelaySFX));
						}
				}
		}
		
		bool _isEnabel;
		void OnEnable ()
		{
				_isEnabel = true;
		}
		void OnDisable () {
				iTween.Stop(gameObject);
				_Go.transform.localPosition = _StartValue;
				// Any exception from the component lookup or removal is ignored. The tween stop
				// and position reset above have already happened either way.
				try {
						if (_Go.GetComponent<AudioSource> () != null) {
								Destroy (_Go.GetComponent<AudioSource> ());
						}
			
				} catch { }
		}
}
