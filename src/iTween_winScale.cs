/*
 * Pops the object from zero up to its authored scale. Awake records the starting x and y scale and
 * shrinks the object to zero. Each enable flags Update to start the scale tween with _EaseType,
 * plus an optional sound whose volume is scaled by _AdjustSFXVol. isPlaying is set when the tween
 * starts and cleared by its completion callback. Disabling stops the tween and sets the scale to
 * _InitScale.
 */
using UnityEngine;

public class iTween_winScale : MonoBehaviour
{
	public float _Delay = 0.0f;
	private GameObject _Go ;
	public float _Time = 0.5f;
	public float _DelaySFX = 0.0f;
	public Vector3 _InitScale= Vector3.zero;
	public iTween.EaseType _EaseType = iTween.EaseType.easeOutElastic;
	/// <summary>
	/// Holds the authored x and y scale, read in Awake before the object is zeroed.
	/// </summary>
	private Vector2 _ScaleValue = Vector3.one;
	private bool _isEnabel ;
	public AudioClip _SFXclip;
	private float _SFXvol;
	private bool isPlaying = false;
	[Range(0.0f, 1.0f)]
	public float _AdjustSFXVol = 1.0f;

	void Awake()
	{
		_Go =  gameObject ;
		
		_ScaleValue.x = _Go.transform.localScale.x ;
		_ScaleValue.y = _Go.transform.localScale.y ;
		_Go.transform.localScale = Vector3.zero ;
	}
	
	void Update()
	{
		if(_isEnabel)
		{
			_isEnabel = false ;
			isPlaying = true;
			
			iTween.ScaleTo(_Go, iTween.Hash(
				"x" , _ScaleValue.x, 
				"y" , _ScaleValue.y, 
				"time" , _Time, 
				"Delay" , _Delay, 
				"islocal" , true, 
				"easetype" , _EaseType,
				"oncomplete" , "OnTweenComplete"));

			if (_SFXclip != null)
			{
				_SFXvol = SettingData.Instance().soundVolume * _AdjustSFXVol ;
				
				iTween.Stab(_Go ,iTween.Hash(
					"audioclip" , _SFXclip , 
					"pitch" , 1.0f , 
					"volume" , _SFXvol,
					"Delay" , _DelaySFX)) ;
			}
		}
	}
	
	void OnEnable()
	{
		_isEnabel = true ;
	}

	void OnDisable()
	{
		iTween.Stop(gameObject);		// iTween 정지
		_Go.transform.localScale = _InitScale ;
		
		try
		{
			if (_Go.GetComponent<AudioSource>() != null)
				Destroy(_Go.GetComponent<AudioSource>());
		}
		catch
		{
		}
	}

	// 톡이나 NPC 일러스트 등 무언가 튀어나왔다가 다시 들어갈 때 사용
	public void AniPlay()
	{
		// Calling both directly stops the current tween and resets the scale, then flags Update to
		// replay the pop on the next frame.
		OnDisable() ;
		OnEnable() ;
	}

	public void OnTweenComplete()
	{
		isPlaying = false;
	}

	public bool IsPlaying()
	{
		return isPlaying;
	}
}
