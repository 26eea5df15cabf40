/*
 * Plays a timed repair effect each time the object is enabled. OnEnable locks the store and shows
 * a transparent popup backing; Update then starts both particle systems and the sound once, starts
 * the position animation after _ParticleDelay, and after _EndTime hides the object, unlocks the
 * store and calls ShopInven.EndRepairEff. Awake hides the object, so enabling it is the trigger,
 * and OnDisable stops and clears everything for the next run.
 */
using UnityEngine;

public class VFX_Repair : MonoBehaviour
{
	public ParticleSystem _SmokeParticle ;
	public ParticleSystem _SparkParticle ;
	public Animation _ParticlePosAni ;
	public float _EndTime = 2f;

	public float _ParticleDelay = 0 ;
	private float _FTime ;
	/// <summary>
	/// _FTime counts seconds since enabling; _isTween and _isAnimationPlayed make their steps run
	/// only once per showing.
	/// </summary>
	private bool _isEnable , _isTween , _isAnimationPlayed ;

	private float _SFXvol;
	public AudioClip _SFXclip;
	
	void Awake()
	{
		gameObject.SetActive(false) ;

		_isEnable = false ;
		_SmokeParticle.playOnAwake = false ;
		_SmokeParticle.loop = false ;
		_SmokeParticle.Stop() ;
		_SmokeParticle.startDelay = _ParticleDelay ; 

		_SparkParticle.playOnAwake = false ;
		_SparkParticle.loop = false ;
		_SparkParticle.Stop() ;
		_SparkParticle.startDelay = _ParticleDelay ; 

		_ParticlePosAni.playAutomatically = false ;
		_ParticlePosAni.wrapMode = WrapMode.Once ;
		_ParticlePosAni.Stop() ;

		_FTime = 0;
	}
	
	void Update()
	{
		if(_isEnable)
		{
			_FTime += Time.deltaTime ;

			if(_isTween)
			{
				_isTween = false ;

				// 파티클 재생
				_SmokeParticle.startDelay = _ParticleDelay ; 
				_SmokeParticle.Play() ; 

				_SparkParticle.startDelay = _ParticleDelay ; 
				_SparkParticle.Play() ; 
				
				// SFX_ * 불러옴
				_SFXvol = SettingData.Instance().soundVolume ;

				iTween.Stab(gameObject ,iTween.Hash(
					"audioclip" , _SFXclip , 
					"pitch" , 1.0f , 
					"volume" , _SFXvol)) ;
			}

			// With the defaults, the animation starts on the first frame after enabling and the
			// effect ends once _FTime passes 2 s.
			if(_FTime > _ParticleDelay && !_isAnimationPlayed)
			{
				_isAnimationPlayed = true ;
				_ParticlePosAni.Play() ;
			}

			// 이펙트 종료
			if(_FTime > _EndTime)
			{
				// Hiding runs OnDisable at once, so the calls below happen after the particles and
				// flags are already reset.
				gameObject.SetActive(false) ;

				// 쇼핑몰 잠금 해제
				RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
				RF2UI_Control.instance().popup_control.Popup_Back_Sprite.alpha = 0.5f;

				// 쇼핑몰 창 확인시 강종 overrap적용
				ShopInvenMgr.Instance.ISCanNotCloseStore = false;

				ShopInven.Instance.EndRepairEff();
			}
		}
	}

	void OnEnable()
	{
		RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);
		RF2UI_Control.instance().popup_control.Popup_Back_Sprite.alpha = 0f;

		// 쇼핑몰 창 확인시 강종 overrap적용
		ShopInvenMgr.Instance.ISCanNotCloseStore = true;

		_isEnable = true ;
		_isTween = true ;
		_FTime = 0 ;
	}

	void OnDisable()
	{
		iTween.Stop(gameObject);		// iTween 정지
		_SmokeParticle.Stop() ; 
		_SmokeParticle.Clear() ;
		_SparkParticle.Stop() ; 
		_SparkParticle.Clear() ;
		_ParticlePosAni.Stop();

		_FTime = 0 ;
		_isEnable = false ;
		_isTween = false ;
		_isAnimationPlayed = false ;

		if (gameObject.GetComponent<AudioSource>() != null)
			Destroy(gameObject.GetComponent<AudioSource>());
	}
}
