/*
 * Repeats a firework burst while enabled. Each interval, the particle system moves to a random
 * offset within ±_randX and ±_randY and replays together with the sound; an interval lasts the
 * clip's length plus a small random extra. Update tracks time and the volume setting only while
 * enabled, and disabling resets the timer.
 */
using UnityEngine;

public class Particle_firework : MonoBehaviour {

	public ParticleSystem _Particle;
	public AudioSource _AudioSource;	

	public float _randX  = 200;
	public float _randY  = 100;

	float _FTime;
	
	Vector3 _RandomPos;
	
	bool _isEnabel = false;
	
	float LoopTime;
	
	// Use this for initialization
	void Start () {
	
		_RandomPos=new Vector3( Random.Range(-_randX, _randX) , Random.Range(-_randY, _randY),0f );	// 랜덤 파티클 위치
		_Particle.transform.localPosition = _RandomPos;
		
		_Particle.playOnAwake = true;
		_Particle.loop = false;
	
		_AudioSource.playOnAwake = true;
		_AudioSource.loop = false;
		
		_FTime=0;
		
		// The first interval adds up to 0.5 seconds to the clip length, and later ones add up to
		// 0.6 seconds in Update. Example: a 2-second clip gives 2 to 2.5 seconds here. An
		// AudioSource clip must be assigned.
		LoopTime = _AudioSource.clip.length + Random.Range(0,0.5f);
		
	}
	
	
	void Update () 
	{
		
		if( _isEnabel == true)
		{
			_AudioSource.volume = SettingData.Instance().soundVolume;
			
			_FTime +=  Time.deltaTime;
			if ( _FTime > LoopTime)
			{
				_FTime = 0;
				
				_Particle.Stop();
				_RandomPos=new Vector3( Random.Range(-_randX, _randX) , Random.Range(-_randY, _randY),0f );	// 랜덤 파티클 위치
				_Particle.transform.localPosition = _RandomPos;
				_Particle.Play();
				
				_AudioSource.Stop();
				_AudioSource.Play();
				LoopTime = _AudioSource.clip.length + Random.Range(0,0.6f);
			}
		}
	}
	
	void OnEnable()
	{
		_isEnabel = true;
	}
	
	
	void OnDisable()
	{
		_isEnabel = false;
		_FTime = 0;
	}
}
