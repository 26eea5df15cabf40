/*
 * Plays a timed upgrade effect each time the object is enabled: a repair-style particle burst plus
 * a sweeping textured strip. OnEnable locks the store and shows a transparent popup backing. The
 * first Update restarts the clock, starts both particle systems, shows the strip, tweens its
 * texture offset from 1 to -1 through ChangeUV and plays the sound. The position animation starts
 * after _ParticleDelay, and after _EndTime the object hides itself, unlocks the store and hands
 * off to the GetItemUI result, the GotchaUI result or the shop, checked in that order. Awake hides
 * the object, so enabling it is the trigger.
 */
using UnityEngine;

public class VFX_Upgrade : MonoBehaviour
{
	public GameObject _UVgeo ;
	public ParticleSystem _BlinkParticle ;
	public ParticleSystem _MagneticParticle ;
	public Animation _ParticlePosAni ;
	public iTween.EaseType _UVEaseType;
	public float _UVTime ;
	public float _UVDelay;
	public float _ParticleDelay = 0 ;
	public Color _UVTextureCol;
	public bool useInGotcha = false;
	public bool useInGetItem = false;
	public float _EndTime = 2f;

	private float _FTime ;
	private bool _isEnable , _isTween , _isAnimationPlayed ;

	private float _SFXvol;
	public AudioClip _SFXclip;

	void Awake()
	{
		gameObject.SetActive(false) ;

		_isEnable = false ;
		_isTween = false ;
		_isAnimationPlayed = false ;
		_BlinkParticle.playOnAwake = false ;
		_BlinkParticle.loop = false ;
		_BlinkParticle.Stop() ;
		_BlinkParticle.startDelay = _ParticleDelay ; 

		_MagneticParticle.playOnAwake = false ;
		_MagneticParticle.loop = false ;
		_MagneticParticle.Stop() ;
		_MagneticParticle.startDelay = _ParticleDelay ; 

		_ParticlePosAni.playAutomatically = false ;
		_ParticlePosAni.wrapMode = WrapMode.Once ;
		_ParticlePosAni.Stop() ;

		_FTime = 0;

		_UVgeo.SetActive(false) ;
		_UVgeo.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0 , 1)) ;
		// A black tint keeps the strip invisible until ChangeUV brightens it.
		_UVgeo.GetComponent<Renderer>().material.SetColor("_TintColor", Color.black) ;
	}
	
	void Update()
	{
		if(_isEnable)
		{
			_FTime += Time.deltaTime ;

			if(_isTween)
			{
				// Zeroing here discards the first frame's delta, so _ParticleDelay and _EndTime
				// count from this frame.
				_FTime = 0;
				_isTween = false ;

				// 파티클 재생
				_BlinkParticle.startDelay = _ParticleDelay ; 
				_BlinkParticle.Play() ; 

				_MagneticParticle.startDelay = _ParticleDelay ; 
				_MagneticParticle.Play() ; 

				_UVgeo.SetActive(true) ;
				iTween.ValueTo(gameObject , iTween.Hash(
					"from" , 1f  , "to" , -1f , 
					"time" , _UVTime  , "delay" , _UVDelay, 
					"onupdate" , "ChangeUV" , 
					"easetype" , _UVEaseType));

				// SFX_ * 불러옴
				_SFXvol = SettingData.Instance().soundVolume ;

				iTween.Stab(gameObject ,iTween.Hash(
					"audioclip" , _SFXclip , 
					"pitch" , 1.0f , 
					"volume" , _SFXvol)) ;
			}

			if(_FTime > _ParticleDelay && !_isAnimationPlayed)
			{
				_isAnimationPlayed = true ;
				_ParticlePosAni.Play() ;
			}

			// 이펙트 종료
			if(_FTime > _EndTime)
			{
				// Hiding runs OnDisable at once, so the hand-off below runs after the particles,
				// tweens and flags are reset.
				gameObject.SetActive(false) ;

				// 쇼핑몰 잠금 해제
				RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
				RF2UI_Control.instance().popup_control.Popup_Back_Sprite.alpha = 0.5f;

				// 쇼핑몰 창 확인시 강종 overrap적용
				ShopInvenMgr.Instance.ISCanNotCloseStore = false;

				if(useInGetItem)
				{
					GetItemUI.Instance.result.SetUpgradePopup();
				}
				else if(useInGotcha) // 겟챠에서는 다른 동작을 해야함
				{
					GotchaUI.Instance.result.SetUpgradePopup();
				}
				else
				{
					ShopInven.Instance.EndUpgradeEff();
				}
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
	}

	void OnDisable()
	{
		iTween.Stop(gameObject);		// iTween 정지
		_BlinkParticle.Stop() ; 
		_BlinkParticle.Clear() ;
		_MagneticParticle.Stop() ; 
		_MagneticParticle.Clear() ;
		_ParticlePosAni.Stop();

		_FTime = 0;
		_isEnable = false ;
		_isTween = false ;
		_isAnimationPlayed = false ;

		_UVgeo.SetActive(false) ;
		// Only the offset is reset here. If the sweep finished at -1, ChangeUV has already left
		// the tint fully transparent.
		_UVgeo.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0 , 1)) ;

		if (gameObject.GetComponent<AudioSource>() != null)
			Destroy(gameObject.GetComponent<AudioSource>());
	}

	private void ChangeUV(float _UVOffset)
	{
		_UVgeo.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0 , _UVOffset));

		// Alpha peaks at 0.5 when the offset crosses 0 and is 0 at both ends. At an offset of 0.5
		// it is 0.25, and the tint is _UVTextureCol scaled by 0.25 with alpha 0.25.
		float _Alpha = (1f - Mathf.Abs(_UVOffset)) * 0.5f;
		Color _ColorTemp = _UVTextureCol * _Alpha ;
		_UVgeo.GetComponent<Renderer>().material.SetColor("_TintColor", new Color (_ColorTemp.r , _ColorTemp.g , _ColorTemp.b , _Alpha));

	}
}
