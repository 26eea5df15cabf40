/*
 * Each frame while _ShakeValue is positive, jitters the object within _ShakeValue of its
 * Awake-time local position.
 */
using UnityEngine;

public class VFX_Shake : MonoBehaviour
{
	private Vector3 _InitPos;
	
	public float _ShakeValue;
	
	void Awake()
	{
		_InitPos  = transform.localPosition;
	}
	
	void Update()
    {
		if( _ShakeValue > 0 )
		{
			transform.localPosition = _InitPos + Random.insideUnitSphere * _ShakeValue;
		}
	}
}
