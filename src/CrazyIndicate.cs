/*
 * Runs a short timed window in which a pending crazy event can be blocked. StartCrazy normally
 * shows the gauge, but shows goCrazy at once when the player's Rank is negative. FinishScaleGauge
 * then starts a countdown, which Update drains and draws on sprGauge. CancelCrazy during that
 * countdown switches to the block view instead. If the countdown reaches zero without a cancel,
 * goCrazy appears. GetState and IsWaitBlockInput let callers poll the outcome and whether block
 * input is open.
 */
using UnityEngine;

public class CrazyIndicate : MonoBehaviour
{
	private const float		CRAZY_INPUT_TIME		= 0.3f;

	public GameObject goCrazy;
	public GameObject goCrazyGauge;
	public GameObject goCrazyBlock;
	public UISprite sprGauge;

	private bool bTimer = false;
	private float fWaitTime = 0.0f;
	private float fWaitFullTime = 0.0f;
	private bool m_bCancelCrazy = false;
	private bool m_bDoneCrazy = false;
	private bool m_bDoneCancel = false;

	void Update()
	{
		if( bTimer == true )
		{
			float dt = Time.deltaTime;

			// The countdown pauses while help talk 16 is playing, so the window cannot run out
			// during that talk.
			if( !HelpMgr.Instance().CheckPlayingTalk( 16 ) )
				fWaitTime -= dt;

			if( fWaitTime <= 0.0f )
			{
				bTimer = false;
				fWaitTime = 0.0f;

				if( m_bCancelCrazy == false )
				{
					goCrazy.SetActive( true );
					goCrazyGauge.SetActive( false );
					BattleUI.Instance().BlockCrazy_indicator.SetActive( false );
				}
			}

			// This also runs on the expiry frame and leaves the gauge empty. fWaitFullTime is
			// nonzero here because only FinishScaleGauge sets bTimer to true.
			sprGauge.fillAmount = fWaitTime/fWaitFullTime;
		}
	}

	public void	HideCrazy()
	{
		goCrazy.SetActive( false );
		goCrazyBlock.SetActive( false );
		goCrazyGauge.SetActive( false );

		bTimer = false;
	}


	public void ShowBlockCrazy( bool isActive)
	{
		// Each direct child is switched along with the parent, so the children's own active flags
		// match the next time the parent is shown.
		int num = goCrazyBlock.transform.childCount;
		goCrazyBlock.SetActive( isActive );
		for( int i=0; i<num; ++i )
			goCrazyBlock.transform.GetChild( i ).gameObject.SetActive( isActive );
	}


	public void StartCrazy()
	{
		m_bDoneCrazy = false;
		m_bCancelCrazy = false;
		m_bDoneCancel = false;

		if( Player.Instance().Rank >= 0 )
		{
			goCrazyGauge.SetActive( true );
			goCrazy.SetActive( false );
			goCrazyBlock.SetActive( false );

			sprGauge.fillAmount = 1.0f;
			bTimer = false;
		}
		else
		{
			goCrazy.SetActive( true );
			goCrazyBlock.SetActive( false );
			goCrazyGauge.SetActive( false );
		}
	}

	public void FinishScaleCrazy()
	{
		m_bDoneCrazy = true;
	}

	public void FinishScaleGauge()
	{
		bTimer = true;
		// The window is 0.3 s, or 0.5 s while the fish level is below 2. For example, with a 0.5 s
		// window the gauge fill reads 0.5 after 0.25 s.
		fWaitTime = CRAZY_INPUT_TIME;

		if((int)GameData.Instance().fishData.level < 2)
			fWaitTime += 0.2f;

		fWaitFullTime = fWaitTime;
		BattleUI.Instance().BlockCrazy_indicator.SetActive( true );
		HelpMgr.Instance().StartTalk( 16 );
	}

	public void FinishCancelDone()
	{
		m_bDoneCancel = true;
		HideCrazy();
	}

	public void CancelCrazy()
	{
		if( Player.Instance().Rank >= 0 )
		{
			if( bTimer == true )
			{
				// Blocking is skipped once goCrazy is already showing, but the battle indicator
				// below is still hidden.
				if( goCrazy.activeSelf == false )
				{
					bTimer = false;
					m_bCancelCrazy = true;

					goCrazyGauge.SetActive( false );
					goCrazyBlock.SetActive( true );

					SoundManager.Instance().PlaySndOne( SoundManager.eSoundIndex.BlockCrazy, 1.0f );
					SetTheHookMgr.Instance().CreateBlockCrazyFever( goCrazyBlock.transform );

					if(HelpMgr.Instance().CheckPlayingTalk( 16 ))
						HelpMgr.Instance().NextTalk();
				}

				BattleUI.Instance().BlockCrazy_indicator.SetActive( false );
			}
		}
	}

	public int GetState()
	{
		// A finished crazy outranks a finished cancel: when both flags are set, the result is 2.
		if( m_bDoneCrazy == true )
			return 2;
		else if( m_bDoneCancel == true )
			return 1;

		return 0;
	}

	public bool IsWaitBlockInput()
	{
		return bTimer;
	}
}
