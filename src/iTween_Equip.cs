/*
 * Plays a one-shot equip effect each time the object is enabled. OnEnable stops running tweens,
 * resets the targets, sets the label text and raises two flags. The next Update starts the star
 * particles, the alpha and scale tweens, a camera shake and a sound. Meanwhile, the timer counts
 * to _endTime and then deactivates the object, which runs OnDisable to stop the tweens and remove
 * any AudioSource.
 */
using UnityEngine;

public class iTween_Equip : MonoBehaviour {

		
	public ParticleSystem _Star_Particle;
		
	public GameObject _Camera_shake;	
	public GameObject[] _TransformTarget;
	public GameObject[] _AlphaTarget;
	
	public AudioClip[] _SFXclip;
	
	public UILabel UI_FontText;
	
	private Vector3 _initValue = Vector3.zero;
	/// <summary>
	/// Starting alphas that TargetInitialization applies to _AlphaTarget 0, 1 and 2.
	/// </summary>
	private float[] _AlphaEachValue = {1.0f, 0.0f, 0.0f};
	
	private float _SFXvol;
	private bool _isOnEnable = false;
	
	private float _FTime=0;
	private bool _isFTime=false;
	private float _endTime=1;
	
	void Update ()
	{
		// This check comes before the start block, so the object deactivates itself on the first
		// frame the summed time passes _endTime, one second by default.
		if( _isFTime == true)
		{
			_FTime +=  Time.deltaTime;
			if ( _FTime > _endTime)
			{
				_FTime = 0;
				_isFTime = false;
				gameObject.SetActive(false);
				_Star_Particle.Stop();
			}
		}
		
		if( _isOnEnable == true)
		{
			_isOnEnable = false;
			
			_Star_Particle.Play();
			
			// In each Vector2, x selects the target for ChangeAlpha and y is the alpha. Target 0
			// fades in over 0.13 s, and target 1 fades from 0.5 to 0 starting at 0.07 s. Target 2
			// flashes up from 0.03 to 0.06 s and back down by 0.13 s.
			iTween.ValueTo (gameObject, iTween.Hash("from", new Vector2(0, 0), "to", new Vector2(0, 1), "time", 0.13f, "delay", 0f, "onupdate", "ChangeAlpha"));
			iTween.ValueTo (gameObject, iTween.Hash("from", new Vector2(1, 0.5f), "to", new Vector2(1, 0f), "time", 0.27f, "delay", 0.07f, "onupdate", "ChangeAlpha"));
			iTween.ValueTo (gameObject, iTween.Hash("from", new Vector2(2, 0), "to", new Vector2(2, 1), "time", 0.03f, "delay", 0.03f, "onupdate", "ChangeAlpha"));
			iTween.ValueTo (gameObject, iTween.Hash("from", new Vector2(2, 1), "to", new Vector2(2, 0), "time", 0.07f, "delay", 0.06f, "onupdate", "ChangeAlpha"));

			iTween.ShakePosition (_Camera_shake, iTween.Hash("x", 40f, "y", 20f , "time", 0.2f, "islocal", true ));
			
			// Target 0 settles from 1.5 to 1 with an overshooting ease, while target 1 grows from
			// zero to 6.58 starting at 0.07 s.
			iTween.ScaleTo (_TransformTarget[0], iTween.Hash("x", 1.0f, "y", 1.0f,  "time", 0.13f, "delay", 0f, "islocal", true, "easetype", "easeOutBack"));
			iTween.ScaleTo (_TransformTarget[1], iTween.Hash("x", 6.58f, "y", 6.58f, "time", 0.27f, "delay", 0.07f, "islocal", true, "easetype", "easeOutQuad"));
			
			_SFXvol = SettingData.Instance().soundVolume;
			// The sound plays at the saved volume as read at this moment.
			iTween.Stab(gameObject, iTween.Hash("delay", 0f, "audioclip", _SFXclip[0], "pitch", 1f, "volume", _SFXvol));
			
		}
		
	}
	
	
	void OnEnable()
	{
		iTweenStop();
		TargetInitialization();
		
		_isOnEnable = true;
		_isFTime = true;
		
		// The label is only filled when one is assigned.
		if( UI_FontText != null)	UI_FontText.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(5);

	}
	
	void OnDisable()
	{
		iTweenStop();
		
		// Destroys any AudioSource on the object, such as one used by the Stab call, so each
		// enable starts without one.
		if (gameObject.GetComponent<AudioSource>() != null)
		{
			Destroy(gameObject.GetComponent<AudioSource>());
		}
	}
	
	void  ChangeAlpha(Vector2 _AlphaValue ) {
		
		// x is cast to int to pick both the target and its component type: 0 uses UIWidget, 1
		// UISprite and 2 UITexture. The _AlphaTarget entries must carry those components in that
		// order, and other values are ignored.
		switch((int)_AlphaValue.x)
		{
		case 0: _AlphaTarget[(int)_AlphaValue.x].GetComponent<UIWidget>().alpha = _AlphaValue.y; break;
		case 1:_AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y; break;
		case 2: _AlphaTarget[(int)_AlphaValue.x].GetComponent<UITexture>().alpha = _AlphaValue.y; break;
		}
	}
	
	void TargetInitialization()
	{
	
		// Simulate with restart set rewinds the star system to time zero without playing it, and
		// the 0.16 s start delay holds the stars back after Play.
		_Star_Particle.Simulate( 0.0f, false, true);
		_Star_Particle.startDelay = 0.16f;
		
		_AlphaTarget[0].GetComponent<UIWidget>().alpha = _AlphaEachValue[0];
		_AlphaTarget[1].GetComponent<UISprite>().alpha = _AlphaEachValue[1];
		_AlphaTarget[2].GetComponent<UITexture>().alpha = _AlphaEachValue[2];
		
	
		// The shake object is placed at (0, -1500, 0) before the shake, which moves around its
		// local position.
		_initValue.Set(0.0f,-1500f,0.0f);
		_Camera_shake.transform.localPosition = _initValue;
		
	
		// Scale starting points for the tweens: target 0 begins enlarged at 1.5, and target 1
		// begins at zero.
		_initValue.Set(1.5f,1.5f,1.0f);
		_TransformTarget[0].transform.localScale = _initValue;
		_TransformTarget[1].transform.localScale = Vector3.zero;
	}
	
	void iTweenStop()
	{
		
		// Tweens stop on this object, on every transform target and on the shake object, so a
		// re-enable does not stack new tweens on old ones.
		iTween.Stop(gameObject);
	
		
		for(int i= 0 ; i < _TransformTarget.Length; i++)
		{
			iTween.Stop(_TransformTarget[i]);
		}
		
		iTween.Stop(_Camera_shake);
		
	}
	
}
