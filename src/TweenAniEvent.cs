/*
 * Replays effects whenever an object is enabled. ParticleEvent clears and restarts its particle
 * system, and TweenAniEvent restarts each assigned tween from the beginning and, for the
 * fishing-success group, plays its first sound clip. ShowOff ends an effect with name-specific
 * cleanup or follow-up calls, then deactivates the object.
 */
using UnityEngine;

public class ParticleEvent : MonoBehaviour
{
	public	ParticleSystem	m_ParticleSystem;
	
	void OnEnable()
	{
		m_ParticleSystem.Clear();
		m_ParticleSystem.Play();
	}
}

public class TweenAniEvent : MonoBehaviour 
{
	public TweenAlpha[] TweenA;
	public TweenScale[] TweenS;
	public TweenPosition[] TweenP;
	public TweenColor[] TweenC;
	
	public	AudioClip[]	_SFXclip;
	private	float		_SFXvol;

	void OnEnable() 
	{
		// The alpha, scale and position arrays are indexed without a null check, so they must be
		// assigned, though they may be empty.
		for( int i=0 ; i<TweenA.Length ; i++ )
		{
			if( TweenA[i] != null )
			{
				TweenA[i].ResetToBeginning();
				TweenA[i].PlayForward();
			}
		}

		for( int i=0 ; i<TweenS.Length ; i++ )
		{
			if( TweenS[i] != null )
			{
				TweenS[i].ResetToBeginning();
				TweenS[i].PlayForward();
			}
		}

		for( int i=0 ; i<TweenP.Length ; i++ )
		{
			if( TweenP[i] != null )
			{
				TweenP[i].ResetToBeginning();
				TweenP[i].PlayForward();
			}
		}

		if( TweenC != null )
		{
			for( int i=0 ; i<TweenC.Length ; i++ )
			{
				if( TweenC[i] != null )
				{
					TweenC[i].ResetToBeginning();
					TweenC[i].PlayForward();
				}
			}
		}
		
		
		if( _SFXclip != null && SettingData.Instance() != null )
		{
			_SFXvol = SettingData.Instance().soundVolume;
			switch( this.gameObject.name )
			{
			case "Sucess_grp_new":		// 낚시 성공
				// Stab plays _SFXclip[0] after 0.1 seconds at the saved volume, so the array needs
				// at least one clip for this object.
				iTween.Stab(gameObject,iTween.Hash("delay",0.1f,"audioclip",_SFXclip[0],"pitch",1.0f,"volume",_SFXvol ));
				break;
			}
		}
	}
	
	public	void	ShowOff()
	{
		switch( this.gameObject.name )
		{
		case "Sucess_grp_new":		// 낚시 성공
			iTween.Stop( this.gameObject );
			if( this.gameObject.GetComponent<AudioSource>() != null )
			{
				Destroy( this.gameObject.GetComponent<AudioSource>() );
			}
			break;
		
		case "SetTheHook_grp_new":	// 챔질 연출 끝.
			RF2UI_Control.instance().ShowFlickAction();
			break;
		
		case "Swipe_v01" :			// 스와이프 연출 끝.
			if( HelpMgr.Instance().CheckPlayingTalk( 3 ) )
			{
				HelpMgr.Instance().NextTalk();
			}
			break;
		}
		
		// Every branch, and any unmatched name, ends with the object deactivated.
		this.gameObject.SetActive(false);
	}
}
