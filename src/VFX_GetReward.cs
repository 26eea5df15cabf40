/*
 * Flies each target object from a start point to an end point in a staggered chain, fading it in
 * and spinning it, then flashes a light at the end point and plays a sound. ShowEffect or
 * ShowEffectExp stops running tweens, resets the targets, picks the end point and raises
 * _isOnEnable, and the next Update builds the tweens through TargetMove. Each per-target value
 * tween runs on this object with a Vector2 whose x is the target's index and whose y is progress,
 * so MoveX, MoveY and ChangeAlpha find their target from x. The sound's completion callback
 * deactivates the object, and OnDisable then resets everything.
 */
using UnityEngine;

public class VFX_GetReward : MonoBehaviour
{
	/// <summary>
	/// Array order matters: a target's index is the value the value tweens carry back to MoveX,
	/// MoveY and ChangeAlpha.
	/// </summary>
	public GameObject[] _Target ;

	public Transform _StartPos ;		// 시작하는 위치를 지정
	public Transform _EndPos ;			// 종료 위치
	public Transform _EndPos2 ;
	public float _Delay = 0.0f;
	public float _Time = .3f;			// 위치를 옮기는 데에 걸리는 시간
	public float _EchoDelay = .1f;			// 연쇄적으로 발사하는 경우, 한개의 발사체가 발사되는 간격
	public iTween.EaseType _EaseTypeX = iTween.EaseType.linear;		// 이지타입(한번 설정하면 고정이므로 알아서 세팅해주는게좋을듯)
	public iTween.EaseType _EaseTypeY = iTween.EaseType.linear;		// 이지타입(한번 설정하면 고정이므로 알아서 세팅해주는게좋을듯)

	public float _SoundDelay = 0.1f;
	private float _SFXvol;
	public AudioClip[] _SFXclip;

	public bool _isOnEnable ;
	public Vector3 _RotationInit = Vector3.zero;
	public float _RotationTime = 1f;
	public TweenColor _Light_VFX;

	[Range(-1.0f,1.0f)]
	public float _RotationDirectionX;
	[Range(-1.0f,1.0f)]
	public float _RotationDirectionY;

	/// <summary>
	/// Set by both Show methods, so the sound only plays once a show has been requested.
	/// </summary>
	bool isSound = false;

	// End point the targets fly to on the current show.
	Transform _MoveEndPos;

	void Update()
	{
		// The flag is cleared before use, so each Show call starts the tweens and sound exactly
		// once, on the frame after the call.
		if(_isOnEnable)
		{
			_isOnEnable = false;
			TargetMove(_Target, _Time, _Delay, _EchoDelay, _EaseTypeX, _EaseTypeY, _RotationDirectionX, _RotationDirectionY, _RotationTime);
			
			// SFX_ * 불러옴
			_SFXvol = SettingData.Instance().soundVolume ;

			if(isSound)
			{
				// _SFXclip needs at least one entry here; only the first clip is played.
				iTween.Stab(gameObject ,iTween.Hash(
					"delay" , _SoundDelay ,
					"audioclip" , _SFXclip[0] , 
					"pitch" , 1.0f , 
					"volume" , _SFXvol,
					"oncomplete" , "DeactiveFinished")) ;
			}
		}
	}

	// 외부에서 호출.. 웬만하면 이녀석한테만 접근하길 바람
	public void ShowEffect(Vector3 pos)
	{
		
		// Skips the effect entirely unless the first root UI group or the aquarium UI is showing.
		if(!RF2UI_Control.instance().Root_grp[0].activeSelf && !AquariumUI.Instance.IsActive())
		{
			return;
		}

		gameObject.SetActive(true);

		_StartPos.position =pos;

		// 이미 켜진 update 정지
		iTween.Stop(gameObject);
		// Stopping first keeps earlier loops and value tweens from writing to targets that are
		// about to be reset.
		iTweenTargetStop(_Target);

		// 타겟 초기화
		TargetInitialization(_Target, _Light_VFX, _StartPos, _EndPos);
		// MoveX and MoveY read this field, so it must be set before Update starts the tweens.
		_MoveEndPos = _EndPos;

		_isOnEnable = true;
		isSound = true;
	}

	/// <summary>
	/// Same sequence as ShowEffect, but it runs without the UI-visibility check.
	/// </summary>
	public void ShowEffectExp(Vector3 pos)
	{
		gameObject.SetActive(true);
		
		_StartPos.position = pos;
		
		iTween.Stop(gameObject);
		iTweenTargetStop(_Target);

		// Uses _EndPos2 to place the light, and MoveX and MoveY lerp toward _EndPos2.
		TargetInitialization(_Target, _Light_VFX, _StartPos, _EndPos2);
		_MoveEndPos = _EndPos2;
		
		_isOnEnable = true;
		isSound = true;
	}

	public void ShowEffectSellFish(Vector3 pos)
	{
	}

	void OnDisable()
	{
		iTweenTargetStop(_Target);		// iTween 정지
		// The light goes back to _EndPos whichever end point the last show used; targets return to
		// the start, hidden and transparent.
		TargetInitialization(_Target, _Light_VFX, _StartPos, _EndPos);

		if (gameObject.GetComponent<AudioSource>() != null)
			Destroy(gameObject.GetComponent<AudioSource>());
	}

	private void TargetMove(GameObject[] _Target, float _Time, float _Delay, float _EchoDelay, iTween.EaseType _EaseTypeX, iTween.EaseType _EaseTypeY, float _RotationDirectionX, float _RotationDirectionY, float _RotationTime)
	{
		// Delays grow by _EchoDelay per target: with the defaults 0, 0.1 and 0.3 s, target 2
		// starts at 0.2 s and lands at 0.5 s.
		for(int i = 0 ; i < _Target.Length ; i ++)
		{
			iTween.ValueTo(gameObject, iTween.Hash(
				"from" , new Vector2(i, 0.0f)
				, "to" , new Vector2(i, 1.0f) 
				, "time" , _Time , "delay" , _Delay + _EchoDelay * i, "easetype" , _EaseTypeX
				, "onupdate" , "MoveX" 
				, "onstart" , "TargetOnstart"
				, "onstartparams" , _Target[i]));

			iTween.ValueTo(gameObject, iTween.Hash(
				"from" , new Vector2(i, 0.0f)
				, "to" , new Vector2(i, 1.0f) 
				, "time" , _Time , "delay" , _Delay + _EchoDelay * i, "easetype" , _EaseTypeY
				, "onupdate" , "MoveY" 
				, "oncomplete" , "TargetOncomplete"
				, "oncompleteparams" , _Target[i]));

			// Alpha runs for half the flight time, so a target is fully opaque by mid-flight.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from" , new Vector2(i, 0.0f)
				, "to" , new Vector2(i, 1.0f) 
				, "time" , _Time * 0.5 , "delay" , _Delay + _EchoDelay * i 
				, "onupdate" , "ChangeAlpha" ));

			// This spin loops without end; iTween reads these amounts as fractions of a full turn
			// per _RotationTime, and only iTweenTargetStop ends it.
			iTween.RotateBy(_Target[i], iTween.Hash(
				"x" , _RotationDirectionX, 
				"y" , _RotationDirectionY, 
				"time" , _RotationTime, 
				"delay" , 0f ,  
				"islocal" , true, 
				"looptype" , "loop",
				"easetype" , "linear"));
		}
	}

	/// <summary>
	/// Squaring progress makes x lag behind z and curves the path: at progress 0.5, x is a quarter
	/// of the way while z is halfway. The y axis is left to MoveY.
	/// </summary>
	private void MoveX(Vector2 _Value)
	{
		 _Target[(int)_Value.x].transform.position = new Vector3(
			 Mathf.Lerp(_StartPos.transform.position.x , _MoveEndPos.position.x , _Value.y * _Value.y) , 
			 _Target[(int)_Value.x].transform.position.y ,
			 Mathf.Lerp(_StartPos.transform.position.z , _MoveEndPos.position.z , _Value.y)) ;
	}
	
	private void MoveY(Vector2 _Value)
	{
		 _Target[(int)_Value.x].transform.position = new Vector3(
			_Target[(int)_Value.x].transform.position.x , 
			 Mathf.Lerp(_StartPos.transform.position.y , _MoveEndPos.position.y , _Value.y) ,
			 _Target[(int)_Value.x].transform.position.z) ;
	}

	private void TargetOnstart(GameObject _Target)
	{
		_Target.SetActive(true) ;
	}
	
	/// <summary>
	/// Each arriving target restarts the light's color tween from the beginning, then is hidden.
	/// </summary>
	private void TargetOncomplete(GameObject _Target)
	{
		_Light_VFX.ResetToBeginning() ;
		_Light_VFX.PlayForward() ;
		_Target.SetActive(false) ;
	}

	private void ChangeAlpha(Vector2 _AlphaValue)
	{

		 _Target[(int)_AlphaValue.x].GetComponent<Renderer>().material.SetFloat("_Alpha" , _AlphaValue.y) ;
	}

	/// <summary>
	/// The parameters shadow the fields of the same names; the light is placed at the given end
	/// point, not at the start.
	/// </summary>
	private void TargetInitialization(GameObject[] _Target, TweenColor _Light_VFX, Transform _StartPos, Transform _EndPos)
	{
		// Light
		_Light_VFX.ResetToBeginning() ;
		_Light_VFX.transform.position = _EndPos.transform.position ;

		for(int i = 0 ; i < _Target.Length ; i ++)
		{
			// 이동 및 애니메이션 초기화
			_Target[i].transform.position = _StartPos.transform.position ;
			_Target[i].transform.localRotation = Quaternion.Euler(_RotationInit) ;

			_Target[i].SetActive(false) ;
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
		gameObject.SetActive(false) ;
	}
}
