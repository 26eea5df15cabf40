/*
 * Holds the "Take 001" animation frozen at its one-second point, reapplied on Start and on every
 * OnEnable.
 */
using UnityEngine;

public class TempAniFramePause : MonoBehaviour
{
	void Start ()
	{
		GetComponent<Animation>()["Take 001"].time = 1f;
		GetComponent<Animation>()["Take 001"].speed = 0f;
	}
	
	void OnEnable ()
	{
		GetComponent<Animation>()["Take 001"].time = 1f;
		GetComponent<Animation>()["Take 001"].speed = 0f;
	}
}
