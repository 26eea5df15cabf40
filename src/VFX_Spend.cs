/*
 * Plays a short spend effect: a stack of target objects bursts from _SetPos, tumbling and
 * spreading sideways while the first one rises and then falls and the others trail its height,
 * each fading out in turn. An optional price label rides at the first target's height and fades
 * with them. A Show call or the matching button switches the component off and on, so OnEnable
 * resets the targets and speed and starts the per-frame motion, then flags Update to start the
 * fade tweens and sound. The sound's completion callback switches the component off, which stops
 * the motion and resets the targets.
 */
using UnityEngine;

public class VFX_Spend : MonoBehaviour
{
	public GameObject[] _Target ;		// t1_bubble1 t1_bubble2 t1_bubble3

	public UILabel _ValueLabel ;		// 가격

	public Transform _SetPos ;			// 시작하는 위치를 지정

	public float _Delay = 0.0f;
	private bool _isOnEnable , _isMove;
	public float _Time = 0.4f;			// 이펙트가 끝날 때 시간
	public float _EchoDelay = .05f;		// 연쇄적으로 모션이 재생될 때, 각각의 모션 재생 시간의 차이(딜레이)
	public float _SoundDelay = 0.1f;	// 사운드 딜레이

	private float _SFXvol;
	public AudioClip[] _SFXclip;		// SFX 사운드 입력

	/// <summary>
	/// _PosAccel is the lead target's vertical speed term: it starts at _PosAccelInit and is pushed
	/// by _PosAccelOffset each frame, both scaled by 1/_Time.
	/// </summary>
	public float _PosAccelInit = -300 ;
	public float _PosAccelOffset = -500;
	private float _PosAccel;

	public float _PosOffset = .15f;		// 따라가는 정도
	public float _Jitter = 50;
	
	public float _CenterOffset = 0;
	private Vector3 _PositionV3;
	private Vector3 _RotationV3;

	public Vector3 _RotationInitV3 ;	// 프레임의 초기 회전 상태
	public Vector3 _RotValueV3 = new Vector3(360f , 720f , 0f);
	public Vector3 _RotationOffsetV3;	// 프레임이 회전하는 정도

	public float _ScaleInit = 40;

	/// <summary>
	/// Leaves the effect idle until a Show call turns the component back on.
	/// </summary>
	void Start()
	{
		gameObject.GetComponent<VFX_Spend>().enabled = false ;
	}

	void Update()
	{
		if(_isOnEnable)
		{
			// Cleared before use, so each Show starts the fades and sound once; _SFXclip needs at
			// least one entry.
			_isOnEnable = false ;
			TargetAlpha(_Target, _Time, _Delay, _EchoDelay) ;

			// SFX_ * 불러옴
			_SFXvol = SettingData.Instance().soundVolume ;

			iTween.Stab(gameObject ,iTween.Hash(
				"delay" , _SoundDelay ,
				"audioclip" , _SFXclip[0] , 
				"pitch" , 1.0f , 
				"volume" , _SFXvol,
				"oncomplete" , "DeactiveFinished")) ;
		}

		// 위아래로 움직이는 움직임
		if(_isMove)
		{
			for(int i = 0 ; i < _Target.Length ; i ++)
			{
				// Every target spins by _RotValueV3 degrees per second about its own axes.
				_RotationV3 = _RotValueV3 * Time.deltaTime ;
				_Target[i].transform.Rotate(_RotationV3) ;

				if(i == 0)
				{
					_PositionV3 = _Target[i].transform.localPosition ;
					// The lead target drifts left at _Jitter units per second.
					_PositionV3.x -= _Jitter * Time.deltaTime ;
					// With the defaults, _PosAccel starts at -300, so y climbs at 750 per second;
					// _PosAccel then rises by 1250 per second, reaches zero after 0.24 s, and the
					// target turns and falls.
					_PositionV3.y -= _PosAccel * Time.deltaTime / _Time ;
					_PosAccel -= _PosAccelOffset * Time.deltaTime / _Time ;
					_Target[i].transform.localPosition = _PositionV3 ;
				}
				else
				{
					_PositionV3 = _Target[i].transform.localPosition ;
					// Follower i drifts right at 0.4 × _Jitter × i per second (20 and 40 with the
					// default 50) and closes 15% of its height gap to the previous target each
					// frame, so the chain trails the leader.
					_PositionV3.x += _Jitter * 0.4f * i * Time.deltaTime ;
					_PositionV3.y = Mathf.Lerp(_PositionV3.y , _Target[i - 1].transform.localPosition.y , _PosOffset) ;
					_Target[i].transform.localPosition = _PositionV3 ;
				}
			}

			if(_ValueLabel != null)
			{
				// The label sits at _SetPos shifted by +_CenterOffset, while the targets start at
				// -_CenterOffset, and it takes the lead target's height.
				_PositionV3 = _SetPos.transform.localPosition ;
				_PositionV3.x += _CenterOffset ;
				_PositionV3.y = _Target[0].transform.localPosition.y ;
				_ValueLabel.transform.localPosition = _PositionV3 ;
			}
		}
	}

	void OnEnable()
	{
		_isMove = true ;

		TargetInitialization(_Target, _SetPos) ;
		_PosAccel = _PosAccelInit ;
	}

	void OnDisable()
	{
		_isMove = false ;

		iTweenTargetStop(_Target);		// iTween 정지
		TargetInitialization(_Target, _SetPos);

		if (gameObject.GetComponent<AudioSource>() != null)
			Destroy(gameObject.GetComponent<AudioSource>());

		_PosAccel = _PosAccelInit ;
	}

	void OnClickBTN(GameObject _Go)
	{
		switch(_Go.name)
		{
		case("5_1_GO_btn"):
			// Toggling enabled off and on forces OnDisable then OnEnable, which restarts a run
			// already in progress.
			gameObject.GetComponent<VFX_Spend>().enabled = false ;
			gameObject.GetComponent<VFX_Spend>().enabled = true ;

			_isOnEnable = true ;
			break ;
		}
	}

	public void ShowSpendEneryg()
	{
		gameObject.GetComponent<VFX_Spend>().enabled = false ;
		gameObject.GetComponent<VFX_Spend>().enabled = true ;
		
		_isOnEnable = true ;
	}

	public void ShowSpendEneryg(Vector3 pos)
	{
		_SetPos.position = pos;
		gameObject.GetComponent<VFX_Spend>().enabled = false ;
		gameObject.GetComponent<VFX_Spend>().enabled = true ;
		
		_isOnEnable = true ;
	}

	private void TargetAlpha(GameObject[] _Target, float _Time, float _Delay, float _EchoDelay)
	{
		for(int i = 0 ; i < _Target.Length ; i ++)
		{
			// Each target fades from 1 to 0 over _Time + 0.1 s, with its start staggered by
			// _EchoDelay; it is shown when its tween starts and hidden when it ends.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from" , new Vector2(i, 1.0f) , "to" , new Vector2(i, 0.0f) ,
				"time" , _Time + 0.1f , "delay" , _Delay + _EchoDelay * i , "easetype" , "easeInCubic",
				"onstart" , "TargetOnstart" , "onstartparams" , _Target[i] , 
				"onupdate", "ChangeAlpha",
				"oncomplete" , "TargetOncomplete" , "oncompleteparams" , _Target[i]
				));
		}
	}

	private void TargetOnstart(GameObject _Target)
	{
		_Target.SetActive(true);
	}
	
	private void TargetOncomplete(GameObject _Target)
	{
		_Target.SetActive(false);
	}

	private void ChangeAlpha(Vector2 _AlphaValue)
	{
		// The label's alpha follows whichever target's tween updated last.
		_Target[(int)_AlphaValue.x].GetComponent<Renderer>().material.SetFloat("_Alpha", _AlphaValue.y);

		if(_ValueLabel != null)
		{
			_ValueLabel.alpha = _AlphaValue.y ;
		}
	}

	private void TargetInitialization(GameObject[] _Target, Transform _SetPos)
	{
		for(int i = 0 ; i < _Target.Length ; i ++)
		{
			_Target[i].SetActive(false) ;
			
			_PositionV3 = _SetPos.transform.localPosition ;
			_PositionV3.x -= _CenterOffset ;
			_Target[i].transform.localPosition = _PositionV3 ;
			_Target[i].transform.localEulerAngles = _RotationInitV3 ;

			if(i > 0)
			{
				// Each later target is turned by _RotationOffsetV3 times its index, so the copies
				// start fanned out.
				_Target[i].transform.Rotate(_RotationOffsetV3 * i) ;
			}

			_Target[i].transform.localScale = Vector3.one * _ScaleInit ;

			// 이펙트 애니메이션을 위한 알파값 초기화
			_Target[i].GetComponent<Renderer>().material.SetFloat("_Alpha" , 0) ;
		}
	}

	private void iTweenTargetStop(GameObject[] _Target)
	{
		for(int i = 0 ; i < _Target.Length ; i ++)
		{
			iTween.Stop(_Target[i]);
		}
	}

	private void DeactiveFinished()
	{
		gameObject.GetComponent<VFX_Spend>().enabled = false ;
	}
}
