/*
 * Switches the reel flick effects on and off: a vignette sprite tween, a particle group, and the
 * shake strength of the reel panel's VFX_Shake.
 */
using UnityEngine;

public class VFX_ReelFlickAction : MonoBehaviour
{	
	public bool		_isFlickVignette;
	public bool		_isFlick;
	
	public GameObject	_Flick_particle_grp;
	
	public TweenAlpha	_FlickCamVignette_Sprite;
	public VFX_Shake	_Reel_Panel;


	void Awake()
	{
		InitReelFlickAction();
	}
			
	public void SetFlickVagentte( bool bFlickVignette )
	{	
		_isFlickVignette = bFlickVignette;

		if( _isFlickVignette )
		{
			// The tween starts only when the sprite was hidden, so repeated true calls do not
			// restart it. Hiding resets it, so the next show plays from the beginning.
			if( !_FlickCamVignette_Sprite.gameObject.activeSelf )
			{
				_FlickCamVignette_Sprite.gameObject.SetActive(true);

				_FlickCamVignette_Sprite.PlayForward();
			}
		}
		else
		{
			if( _FlickCamVignette_Sprite.gameObject.activeSelf )
			{		
				_FlickCamVignette_Sprite.gameObject.SetActive(false);
				_FlickCamVignette_Sprite.ResetToBeginning();
			}
		}
	}
	
	
	public void SetFlick( bool bFlick )
	{
		_isFlick = bFlick;

		if( _isFlick )
		{
			_Flick_particle_grp.SetActive(true);
			// Shake amplitude is 6 while flicking and 0 to stop shaking.
			_Reel_Panel._ShakeValue = 6;
		}
		else
		{
			_Flick_particle_grp.SetActive(false);
			_Reel_Panel._ShakeValue = 0;
		}
	}
	
	
	public void InitReelFlickAction()
	{
		_isFlickVignette	= false;
		_isFlick			= false;
		
		_FlickCamVignette_Sprite.ResetToBeginning();
			
		_Flick_particle_grp.SetActive(false);
				
		_Reel_Panel._ShakeValue	= 0;
	}
}
