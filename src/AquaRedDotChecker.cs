/*
 * Polls the aquarium red-dot check once on enable and then every 60 seconds while enabled. It also
 * shows a full-tank alert when, on enable, the player's fish count has reached the tank maximum.
 */
using UnityEngine;
using System.Collections;

public class AquaRedDotChecker : MonoBehaviour
{
	void OnEnable()
	{
		StartCoroutine( CheckRedDot() );
	}

	void OnDisable()
	{
		// Ends the polling loop, so each later OnEnable starts exactly one fresh loop.
		StopAllCoroutines();
	}

	private	IEnumerator CheckRedDot()
	{
		while( true )
		{
			if( AquariumUI.Instance != null )
			{
				AquariumUI.Instance.CheckAquaRedDot();
			}
			yield return new WaitForSeconds( 60 );
		}
	}
}

public class CheckFishTankFull : MonoBehaviour
{
	public GameObject	goFullAlert;

	void Start()
	{
		
	}

	void OnEnable()
	{
		CheckFull();
	}
	
	public	void	CheckFull()
	{
		FishTank	mFishTank = Player.Instance().FishTanks;
		
		// A count at or above MaxFishCount counts as full, so the alert also shows if the tank is
		// somehow over capacity.
		if( mFishTank.GetFishCount() >= mFishTank.MaxFishCount )
		{
			goFullAlert.SetActive( true );
		}
		else
		{
			goFullAlert.SetActive( false );
		}
	}
}
