/*
 * Exposes a mask object, a button array and a rotation tween to the inspector, with empty
 * lifecycle and click handlers for the etc menu.
 */
using UnityEngine;

public class EtcButton : MonoBehaviour 
{
	public GameObject goMask;
	public GameObject[] goButtons;
	
	public TweenRotation tweenRotation;
	private TweenPosition[] buttonTp;
	
	private void Awake()
	{
	}
	
	private void OnDisable()
	{
	}

	
	public void OnClickEtc (GameObject go)
	{
	}

	private void ToggleEtcMenu()
	{
	}
	
	public	void	OnClickMask()
	{
	}
}
