/*
 * Fades this UI widget and a particle system's tint together each time the object is enabled. The
 * next Update starts two value tweens that both call ChangeAlpha. A quick 0.3 s fade runs from _To
 * to _From, then the main fade runs from _From to _To over _Time after _Delay. Disabling stops the
 * tweens, leaves the widget alpha at _To, sets the tint to black and clears the particles.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class iTween_UpgradeVFX_Alpha : MonoBehaviour {
		[Range(0f, 1f)]
		public float _From;
		[Range(0f, 1f)]
		public float _To;
		public float _Time;
		public float _Delay;
		private bool _isEnable;

		public ParticleSystem _ParticleSystem;
		Color _ParticleInitColor;

		void Awake() {
				// The starting tint is kept so ChangeAlpha can scale it, instead of compounding
				// changes on the current color.
				_ParticleInitColor = _ParticleSystem.GetComponent<Renderer>().material.GetColor("_TintColor");
		}
		void Update() {
				if(_isEnable){
						_isEnable = false;
						// The quick fade starts one second before the main one. With _Delay 1.5,
						// it runs from 0.5 s to 0.8 s and the main fade begins at 1.5 s.
						iTween.ValueTo(gameObject, iTween.Hash(
								"from", _To,
								"to", _From,
								"time", 0.3f,
								"delay", _Delay-1,
								"onupdate", "ChangeAlpha"
								));
						iTween.ValueTo(gameObject, iTween.Hash(
								"from", _From,
								"to", _To,
								"time", _Time,
								"delay", _Delay,
								"onupdate", "ChangeAlpha"
								));

						_ParticleSystem.Play();
				}
		}

		void OnEnable ()
		{
				_isEnable = true;
		}
		void OnDisable () {
				iTween.Stop(gameObject);
				gameObject.GetComponent<UIWidget>().alpha = _To;
				_ParticleSystem.GetComponent<Renderer>().material.SetColor("_TintColor", Color.black);
				_ParticleSystem.Stop();
				_ParticleSystem.Clear();
		}
		private void ChangeAlpha(float _AlphaValue)
		{
				gameObject.GetComponent<UIWidget>().alpha = _AlphaValue;
				_ParticleSystem.GetComponent<Renderer>().material.SetColor("_TintColor",
				                                                          _ParticleInitColor * _AlphaValue);
		}
}
