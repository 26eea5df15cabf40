/*
 * Plays the full-gauge effect once each time _isFull is set. Update loops the blink sound and
 * starts the blink sprite tweens one after another, _interVal seconds apart. Past 0.7 s it hides
 * those sprites, plays the overlight tween, the shot sound and the sparkle particles, and clears
 * _isFull. StartFeverTime cancels a run that is in progress. EndOverLight shows the set-the-hook
 * slider and its button during battle if the slider is not already active.
 */
using UnityEngine;

public class VFX_SetTheHook_GaugeFull : MonoBehaviour {

	public bool _isFull;
	
	private float _FTime;
	/// <summary>
	/// Number of blink tweens started in the current run, from 0 to 5; it picks which sprite starts
	/// next.
	/// </summary>
	private int _isPlayAble;

	public TweenColor[] _Blink_Sprite ;
	public TweenColor _OverLight_Sprite;

	private float _SFXvol;
	public AudioSource _SoundGO_Blink;
	public AudioSource _SoundGO_ParticleShot;
	public ParticleSystem _SparkleShot_ParticleSystem;

	public float _interVal = 0.1f;

	void Awake(){

		for (int i = 0; i < _Blink_Sprite.Length; i++) {
			_Blink_Sprite[i].gameObject.SetActive(false);
			_Blink_Sprite[i].enabled = false;
		}

		_OverLight_Sprite.gameObject.SetActive(false);
		_OverLight_Sprite.enabled = false;

		_SoundGO_Blink.Stop();
		_SoundGO_Blink.playOnAwake = false;
		_SoundGO_Blink.loop = false;
		_SoundGO_ParticleShot.Stop();
		_SoundGO_ParticleShot.playOnAwake = false;
		_SoundGO_ParticleShot.loop = false;

		_SparkleShot_ParticleSystem.Stop();
		_SparkleShot_ParticleSystem.playOnAwake = false;
		_SparkleShot_ParticleSystem.loop = false;
	}

	// Update is called once per frame
	void Update () {
		if( _isFull == true)
		{
			// Restarts the blink sound at the current settings volume whenever it stops, so it
			// repeats until the run ends.
			if( _SoundGO_Blink.isPlaying==false)
			{
				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_Blink.volume = _SFXvol;
				
				_SoundGO_Blink.Stop();
				_SoundGO_Blink.Play();
			}

			// True only on the first frame of a run, since _FTime grows right after this check.
			if( _FTime == 0)
			{
				for (int i = 0; i < _Blink_Sprite.Length; i++) {
					_Blink_Sprite[i].gameObject.SetActive(true);
				}
			}

			_FTime += Time.deltaTime;

			// With _interVal 0.1 the sprites start at 0 and then after 0.1, 0.2, 0.3 and 0.4 s.
			// Indices 0 to 4 are used directly, so five entries are needed. A sprite whose start
			// time would pass 0.7 s never starts.
			if( _isPlayAble == 0)
			{
				_Blink_Sprite[0].ResetToBeginning();
				_Blink_Sprite[0].enabled = true;
				_Blink_Sprite[0].PlayForward();
				_isPlayAble ++;
			}
			if(( _isPlayAble == 1) && ( _FTime > _interVal))
			{
				_Blink_Sprite[1].ResetToBeginning();
				_Blink_Sprite[1].enabled = true;
				_Blink_Sprite[1].PlayForward();
				_isPlayAble ++;
			}
			if(( _isPlayAble == 2) && ( _FTime > _interVal * 2))
			{
				_Blink_Sprite[2].ResetToBeginning();
				_Blink_Sprite[2].enabled = true;
				_Blink_Sprite[2].PlayForward();
				_isPlayAble ++;
			}
			if(( _isPlayAble == 3) && ( _FTime > _interVal * 3))
			{
				_Blink_Sprite[3].ResetToBeginning();
				_Blink_Sprite[3].enabled = true;
				_Blink_Sprite[3].PlayForward();
				_isPlayAble ++;
			}
			if(( _isPlayAble == 4) && ( _FTime > _interVal * 4))
			{
				_Blink_Sprite[4].ResetToBeginning();
				_Blink_Sprite[4].enabled = true;
				_Blink_Sprite[4].PlayForward();
				_isPlayAble ++;
			}
			// Ends the run, and resetting the three fields lets the next _isFull start again from
			// sprite 0.
			if( _FTime > 0.7f)
			{
				for (int i = 0; i < _Blink_Sprite.Length; i++) {
					_Blink_Sprite[i].gameObject.SetActive(false);
					_Blink_Sprite[i].enabled = false;
				}

				_OverLight_Sprite.gameObject.SetActive(true);
				_OverLight_Sprite.ResetToBeginning();
				_OverLight_Sprite.enabled = true;
				_OverLight_Sprite.PlayForward();

				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_ParticleShot.volume = _SFXvol;

				_SoundGO_ParticleShot.Stop();
				_SoundGO_ParticleShot.Play();

				_SparkleShot_ParticleSystem.Clear();
				_SparkleShot_ParticleSystem.Play();

				_isFull = false;
				_FTime = 0f;
				_isPlayAble = 0;
			}
		}
	}

	// when flick successed, aleady full
	public void StartFeverTime()
	{
		for (int i = 0; i < _Blink_Sprite.Length; i++) {
			_Blink_Sprite[i].gameObject.SetActive(false);
			_Blink_Sprite[i].enabled = false;
		}

		// Clearing the counters as well means the next _isFull restarts from the first sprite.
		_isFull = false;
		_FTime = 0f;
		_isPlayAble = 0;
	}
	
	public void EndOverLight()
	{
		if(StateManager.Instance() != null)
		{
			if( StateManager.Instance().gameState == eState.state_Battle)
			{
				// Returns early when the slider is already active, so the button is shown once.
				if(BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").gameObject.activeSelf == true) return;

				BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").gameObject.SetActive(true);
				BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").gameObject.GetComponent<BattleSliderEvent>().ShowSetTheHookBtn(true);
			}
		}
	}

}
