/*
 * Plays the result screen's entry animation with iTween. RF2OnEnable resets every target and arms
 * a one-shot flag; the next Update then launches all tweens and sounds at once, and their delays
 * set the order. _isNew, which RF2OnEnable sets and SetIsNew can clear, adds the coin and bucks,
 * new-fish and index-0 parts plus a second sound. Alpha tweens animate a Vector2 whose x is a
 * fixed array index and whose y is the alpha, and pass it by name to the ChangeAlpha,
 * ChangeCoinBucksAlpha and ChangeNewFishAlpha callbacks. OnDisable stops the tweens and restores
 * the start state.
 */
using UnityEngine;

public class iTween_Result : MonoBehaviour
{	
	public GameObject[]	_CoinBucksTransformTarget;
	public GameObject[]	_CoinBucksAlphaTarget;
	
	public GameObject[]	_NewFishTransformTarget;
	public GameObject[]	_NewFishAlphaTarget;
	
	public GameObject[]	_AlphaTarget;
    public GameObject[]	_TransformTarget;

    public UISprite Result_BG;
	
	private bool		_isOnEnable;
	
	public AudioClip[]	_SFXclip;
	private float		_SFXvol;
	
	private bool		_isNew;
	
	private Vector3		_initValue = Vector3.zero;
	
	/// <summary>
	/// Start positions for up to four coin and bucks targets. FirstAwake must fill them before
	/// TargetInitialization reads them.
	/// </summary>
	private Vector3[]	_initCoinBucksPos = new Vector3[4];
	
	public void FirstAwake(int mapIndex)
	{	
		_initCoinBucksPos[0] = new Vector3(-34.0f, 	-42.0f, 	0);
		_initCoinBucksPos[1] = new Vector3(-13.0f, 	-33.0f, 	0);
		_initCoinBucksPos[2] = new Vector3(-21.0f, 	-46.0f, 	0);
		_initCoinBucksPos[3] = new Vector3(21.0f, 	-34.0f, 	0);

        // For example, mapIndex 1 gives the sprite name stage_back_01.
        Result_BG.spriteName = "stage_back_0" + mapIndex.ToString(); 
	}
	
	void Update()
	{
		if( _isOnEnable == true )
		{
			// Cleared first so the tweens below launch only once per RF2OnEnable.
			_isOnEnable	= false;
						
			if( _isNew == true )
			{
				for( int i = 0; i < _CoinBucksAlphaTarget.Length; i++ )
				{	
					iTween.ValueTo( gameObject, iTween.Hash( "from", new Vector2((float)i, 0f), "to", new Vector2((float)i, 1f), "time", 0.2f, "delay", 0.63f, "onupdate", "ChangeCoinBucksAlpha" ) );
				}
				
				for( int i = 0; i < _NewFishAlphaTarget.Length; i++ )
				{	
					iTween.ValueTo( gameObject, iTween.Hash( "from", new Vector2((float)i, 0f), "to", new Vector2((float)i, 1f), "time", 0.23f, "delay", 0.43f, "onupdate", "ChangeNewFishAlpha" ) );
				}
				
                iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0f, 1f), "to", new Vector2(0f, 0f), "time", 0.23f, "delay", 0.56f, "onupdate", "ChangeAlpha"));
			}
			
			// These two tweens drive _AlphaTarget[1] as a quick flash: 0 to 1 over 0.1 s, then
			// back to 0 over 0.23 s starting at 0.1 s.
			iTween.ValueTo( gameObject, iTween.Hash( "from", new Vector2(1f, 0f), "to", new Vector2(1f, 1f), "time", 0.1f,  "delay", 0f,		 "onupdate", "ChangeAlpha") );
			iTween.ValueTo( gameObject, iTween.Hash( "from", new Vector2(1f, 1f), "to", new Vector2(1f, 0f), "time", 0.23f, "delay", 0.1f,	 "onupdate", "ChangeAlpha") );
			
			iTween.ValueTo( gameObject, iTween.Hash( "from", new Vector2(2f, 0f), "to", new Vector2(2f, 1f), "time", 0.1f,  "delay", 0f,		 "onupdate", "ChangeAlpha") );
			
			
			if( _isNew == true )
			{
				for( int i = 0; i < _CoinBucksTransformTarget.Length; i++ )
				{
					// MoveFrom starts each target at local y -150 and brings it back to the
					// position that TargetInitialization set.
					iTween.MoveFrom( _CoinBucksTransformTarget[i], iTween.Hash( "y", -150f, "time", 0.2f, "delay", 0.63f, "easetype", "easeOutBack", "islocal", true ) );
				}

				for ( int i = 0; i < _NewFishTransformTarget.Length; i++ )
				{			
					iTween.ScaleTo( _NewFishTransformTarget[i], iTween.Hash( "x", 1f, "y", 1f, "time", 0.23f, "delay", 0.43f, "easetype", "easeOutBack", "islocal", true ) );
				}
				
			    iTween.ScaleTo(_TransformTarget[0], iTween.Hash("x", 8f, "y", 8f, "time", 0.23f, "delay", 0.56f, "islocal", true));
			}
			
			// iTween RotateBy counts in full turns, so _TransformTarget[1] spins one turn about z
			// every 10 s, looping. Meanwhile the two ScaleTo calls pop it from zero to 2.82 and
			// settle it at 1.
			iTween.RotateBy(_TransformTarget[1], iTween.Hash("z", -1f, "time", 10f, "delay", 0f, "islocal", true, "looptype", "loop", "easetype", "linear"));

		    iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 2.82f, "y", 2.82f, "time", 0.1f, "delay", 0f, "islocal", true, "easetype", "easeOutQuad"));
		    iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 1f, "y", 1f, "time", 0.23f, "delay", 0.1f, "islocal", true, "easetype", "easeOutBack"));


            // Volume is read from settings once at launch and used for both sounds.
            _SFXvol	= SettingData.Instance().soundVolume;
			
			if( _isNew == true )
			{
				iTween.Stab( gameObject, iTween.Hash(	"delay", 0.46f, 
														"audioclip", _SFXclip[1], 
														"pitch", 1f,
														"volume", _SFXvol ) );
			}
			
			iTween.Stab( gameObject, iTween.Hash(	"delay", 0f, 
													"audioclip", _SFXclip[0], 
													"pitch", 1f,
													"volume", _SFXvol ) );

			// Reset so that a later trigger plays the new-item parts only if RF2OnEnable or
			// SetIsNew sets it again.
			_isNew	= false;
		}
	}
		
	public void RF2OnEnable()
	{		
		TargetInitialization();
			
		_isOnEnable	= true;
		_isNew		= true;
	}
	
	void OnDisable()
	{
		// iTweenStop runs only when an iTween component is on this object, and stops tweens here
		// and on _TransformTarget. Any AudioSource on this object is then removed.
		if( gameObject.GetComponent<iTween>() != null )
		{
			iTweenStop();
		}
		
		TargetInitialization();
	
		if( GetComponent<AudioSource>() != null )
		{
			Destroy(GetComponent<AudioSource>());
		}
	}
	
	void ChangeAlpha(Vector2 _AlphaValue)
	{
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha =_AlphaValue.y;
	}
	
	void ChangeCoinBucksAlpha(Vector2 _AlphaValue)
	{	
		// Even indices are sprites and odd ones are labels, matching TargetInitialization; indices
		// above 3 are ignored.
		switch((int)_AlphaValue.x)
		{
			case 0:
			case 2:
				_CoinBucksAlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha =_AlphaValue.y;
			break;
			
			case 1:
			case 3:
				_CoinBucksAlphaTarget[(int)_AlphaValue.x].GetComponent<UILabel>().alpha =_AlphaValue.y;
			break;		
		}
	}
	
	void ChangeNewFishAlpha(Vector2 _AlphaValue)
	{
		_NewFishAlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha =_AlphaValue.y;
	}
	
	void TargetInitialization()
	{
		for( int i = 0; i < _CoinBucksAlphaTarget.Length; i++ )
		{
			switch( i )
			{
				case 0:
				case 2:
					_CoinBucksAlphaTarget[i].GetComponent<UISprite>().alpha		= 0;
				break;
				
				case 1:
				case 3:
					_CoinBucksAlphaTarget[i].GetComponent<UILabel>().alpha		= 0;
				break;		
			}
		}
		
		for( int i = 0; i < _NewFishAlphaTarget.Length; i++ )
		{
			_NewFishAlphaTarget[i].GetComponent<UISprite>().alpha		= 0;
		}

		// Index 0 starts opaque and the rest start transparent; the new-item tween later fades
		// index 0 out.
		_AlphaTarget[0].GetComponent<UISprite>().alpha				= 1;
		
		for( int i = 1; i < _AlphaTarget.Length; i++ )
		{
			_AlphaTarget[i].GetComponent<UISprite>().alpha			= 0;
		}
		
		for( int i = 0; i < _CoinBucksTransformTarget.Length; i++ )
		{
			_CoinBucksTransformTarget[i].transform.localPosition	= _initCoinBucksPos[i];
		}
		// New fish start at scale 3.26 and are scaled down to 1 in x and y only, so z keeps 3.26.
		_initValue.Set( 3.26f, 3.26f, 3.26f );
		for( int i = 0; i < _NewFishTransformTarget.Length; i++ )
		{
			_NewFishTransformTarget[i].transform.localScale			= _initValue;
		}
        // Both transform targets start at zero scale, so they stay invisible until scaled up.
        _TransformTarget[0].transform.localScale	= Vector3.zero;		
		_TransformTarget[1].transform.localScale	= Vector3.zero;
		_TransformTarget[1].transform.localEulerAngles	= Vector3.zero;		
	}
	
	void iTweenStop()
	{	
		iTween.Stop(gameObject);
		for( int i = 0; i < _TransformTarget.Length; i++ )
		{
			iTween.Stop( _TransformTarget[i] );
		}
	}
	
	public void SetIsNew(bool isNew)
	{
		_isNew	= isNew;
	}
}
