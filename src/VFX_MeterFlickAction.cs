/*
 * Drives the meter's flick effects from two public trigger flags that other code sets and Update
 * clears. _isFlick replays the meter tween at double scale with the start sound. _isFlickEnd runs
 * a sequence of about one second. On its first frame the meter is hidden, the dissolve boxes,
 * bubbles and end sound play, and after 0.2 s the meter returns at the origin. After 1 s
 * everything is cleaned up. InitMeter sets the idle state; Awake calls it and it is public for
 * resets.
 */
using UnityEngine;

public class VFX_MeterFlickAction : MonoBehaviour {
		public bool _isFlick;
		public bool _isFlickEnd;

		public TweenPosition _Meter_ani;
		public TweenPosition _Dissolve_Box_L;
		public TweenPosition _Dissolve_Box_R;
		public AudioSource _SoundGO_Meter_Start;
		public AudioSource _SoundGO_Flick_end;
		public ParticleSystem _Bubble_ParticleSystem;

		private float _FTime;
		private float _SFXvol;
		// Use this for initialization
		void Awake () {
				InitMeter();
		}
		
		// Update is called once per frame
		void Update () {
				if(_isFlick){
						// Clearing the flag first makes each set trigger the effect exactly once.
						_isFlick = false;
				
						_Meter_ani.transform.localScale = new Vector3(2.0f,2.0f,2.0f);
						_Meter_ani.enabled = true;
						_Meter_ani.ResetToBeginning();
						_Meter_ani.PlayForward();

						_SFXvol = SettingData.Instance().soundVolume;
						_SoundGO_Meter_Start.volume = _SFXvol;
						// Stop before Play makes the clip start from the beginning even if it was
						// still sounding. The volume is read fresh from settings on each trigger.
						_SoundGO_Meter_Start.Stop();
						_SoundGO_Meter_Start.Play();
				}

				if(_isFlickEnd){
						// _FTime is exactly 0 only on the first frame of a sequence, because both
						// InitMeter and the cleanup below reset it to 0.
						if(_FTime == 0){
								_Meter_ani.gameObject.SetActive(false);

								_Meter_ani.transform.localScale = Vector3.one;
								_Meter_ani.ResetToBeginning();

								_Dissolve_Box_L.gameObject.SetActive(true);
								_Dissolve_Box_R.gameObject.SetActive(true);
								_Dissolve_Box_L.enabled = true;
								_Dissolve_Box_R.enabled = true;
								_Dissolve_Box_L.ResetToBeginning();
								_Dissolve_Box_R.ResetToBeginning();
								_Dissolve_Box_L.PlayForward();
								_Dissolve_Box_R.PlayForward();

								_Bubble_ParticleSystem.Stop();
								_Bubble_ParticleSystem.Clear();
								_Bubble_ParticleSystem.Play();

								_SFXvol = SettingData.Instance().soundVolume;
								_SoundGO_Flick_end.volume = _SFXvol;
								_SoundGO_Flick_end.Stop();
								_SoundGO_Flick_end.Play();
						}
						_FTime += Time.deltaTime;

						// The activeSelf check makes this run once per sequence. At 60 frames per
						// second the meter reappears on about the 13th frame.
						if(_FTime > 0.2f && _Meter_ani.gameObject.activeSelf ==false){
								_Meter_ani.transform.localPosition = Vector3.zero;
								_Meter_ani.gameObject.SetActive(true);
						}
						// The cleanup resets _FTime to 0, so the next end trigger repeats the
						// setup block.
						if(_FTime > 1){
								_FTime = 0;
								_isFlickEnd = false;

								_Bubble_ParticleSystem.Stop();
								_Bubble_ParticleSystem.Clear();

								_Dissolve_Box_L.gameObject.SetActive(false);
								_Dissolve_Box_R.gameObject.SetActive(false);
								_Dissolve_Box_L.ResetToBeginning();
								_Dissolve_Box_R.ResetToBeginning();
						}
				}
		}

		/// <summary>
		/// Returns every part to the idle state. The meter is visible at its origin with scale 1
		/// and its tween disabled. The dissolve boxes are hidden. Sounds and particles are stopped
		/// and will only play when triggered.
		/// </summary>
		public void InitMeter(){
				_FTime = 0;
				_isFlick = false;
				_isFlickEnd = false;

				_Meter_ani.enabled = false;
				_Meter_ani.ResetToBeginning();
				_Meter_ani.transform.localPosition = Vector3.zero;
				_Meter_ani.transform.localScale = Vector3.one;
				_Meter_ani.gameObject.SetActive(true);

				_Dissolve_Box_L.enabled = false;
				_Dissolve_Box_R.enabled = false;
				_Dissolve_Box_L.ResetToBeginning();
				_Dissolve_Box_R.ResetToBeginning();
				_Dissolve_Box_L.gameObject.SetActive(false);
				_Dissolve_Box_R.gameObject.SetActive(false);

				_SoundGO_Meter_Start.Stop();
				_SoundGO_Meter_Start.playOnAwake = false;
				_SoundGO_Meter_Start.loop = false;

				_SoundGO_Flick_end.Stop();
				_SoundGO_Flick_end.playOnAwake = false;
				_SoundGO_Flick_end.loop = false;

				_Bubble_ParticleSystem.Stop();
				_Bubble_ParticleSystem.playOnAwake = false;
				_Bubble_ParticleSystem.loop = false;
				_Bubble_ParticleSystem.Clear();
		}
}
