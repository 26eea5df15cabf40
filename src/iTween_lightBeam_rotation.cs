/*
 * On each enable, resets the local rotation to zero and on the next Update starts an endless
 * linear local spin about z of _Direction turns every _Time seconds (with the defaults, one
 * reverse turn per 20 s); disabling stops the spin and zeroes the rotation.
 */
using UnityEngine;

public class iTween_lightBeam_rotation : MonoBehaviour
{
	public float _Time = 20f ;
	[Range(-1.0f,1.0f)]
	public float _Direction = -1 ;
	private bool _isOnEnable ;

	void Update()
	{
		if(_isOnEnable)
		{
			_isOnEnable = false ;

			iTween.RotateBy(gameObject, iTween.Hash(
				"z" , _Direction, 
				"time" , _Time, 
				"delay" , 0f ,  
				"islocal" , true, 
				"looptype" , "loop",
				"easetype" , "linear"));
		}
	}

	void OnEnable()
	{
		gameObject.transform.localEulerAngles = Vector3.zero ;
		_isOnEnable = true ;
	}

	void OnDisable()
	{
		iTween.Stop(gameObject);
		gameObject.transform.localEulerAngles = Vector3.zero ;
	}
}
