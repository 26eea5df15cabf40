/*
 * Places set-the-hook points on the tension gauge using a small state machine driven by Update. In
 * state 0 a timer runs up to m_fMakeTime, and then MakePoint puts a point at a random fraction of
 * the gauge width. In state 1, checkTention waits for tension to rise past a line just below that
 * point; a crossing starts a gauge-get effect and moves to state 2. After 0.5 s, state 2 makes the
 * next, higher kind of point. brokenHook returns to state 0, and GaugeGet effects are reused in
 * turn through a shared index.
 */
using UnityEngine;

public class SetTheHookMgr : MonoBehaviour
{
    public TweenAlpha Hook_Point_Alpha;

    public UISprite PointSprite;
    public UISprite PointFocusSprite;

    //tart 2016/03/19 Reel Upgrade.
    public VFX_SetTheHook_GaugeGet[] GaugeGet;

    /// <summary>
    /// Index of the next GaugeGet slot to use; it is advanced after each effect and wraps to 0 at
    /// the array length.
    /// </summary>
    private int m_iCurrentGetIndex;
    //end 2016/03/19 Reel Upgrade.

    private int m_iCurrentKind = 0;
    private float m_fPointValue = 0f;
    private float m_fMakeTime = 2.5f;
    /// <summary>
    /// Tension from the previous checkTention call, so a hit counts only on the call where tension
    /// rises across the line, not while it stays above it.
    /// </summary>
    private float m_fBeforeValue = 0f;
    /// <summary>
    /// Shared timer that counts toward m_fMakeTime in state 0 and toward 0.5 s in state 2; it is
    /// zeroed whenever a point is placed or the hook is reset.
    /// </summary>
    private float _FTime = 0;

    // 0 : ready, 1 : Progressing, 2 : Success!!
    private int  state = 0;
    private bool pause = false;       // Pause if the value is true
    private bool isTutorialPoint = false;
    private bool isEnable = false;
    private static SetTheHookMgr inst = null;

    public static SetTheHookMgr Instance()
    {
        if (inst == null)
        {
            // Found once and cached; stays null if no instance exists in the scene.
            inst = FindObjectOfType(typeof(SetTheHookMgr)) as SetTheHookMgr;
        }

        return inst;
    }

    void Start()
    {
        m_iCurrentGetIndex = 0;
        brokenHook();
    }

    void Update()
    {
        if (pause || !isEnable)
        {
            return;
        }

        if (state.Equals(0))
        {
            _FTime += Time.deltaTime;

            if (_FTime >= m_fMakeTime)
            {
                MakePoint(0);
            }
        }
        else if (state.Equals(2))
        {

            _FTime += Time.deltaTime;

            if (_FTime >= 0.5f)
            {
                // Kind keeps increasing after each hit, and every kind of 2 or above uses the top
                // value range.
                MakePoint(m_iCurrentKind + 1);
            }
        }
    }

    public void ResetHook(){
		brokenHook();
		m_fBeforeValue = 0f;

		//2015-09-30 reel tension upgrade.
		if( !HelpMgr.Instance().IsEndBaseTutorial() )
		{
			// The bar and Update stay off until the base tutorial is finished.
			RF2UI_Control.instance().TensionGague_grp.GoSetTheHookBar.SetActive(false);
			isEnable = false;
		}
		else
		{
			RF2UI_Control.instance().TensionGague_grp.GoSetTheHookBar.SetActive(true);
			isEnable = true;
		}
		//2015-09-30 reel tension upgrade.
		
		pause = false;
	}

    private void brokenHook()
    {
        Hook_Point_Alpha.enabled = false;
        PointSprite.gameObject.SetActive(false);

        _FTime = 0f;
        state = 0;
    }

    public void VipBrokenHook()
    {
        Hook_Point_Alpha.enabled = false;
		PointSprite.gameObject.SetActive(false);

        // Starting 0.5 s short of m_fMakeTime makes the next point appear about 0.5 s later
        // instead of the full 2.5 s.
        _FTime = m_fMakeTime - 0.5f;
        state = 0;
    }

    bool isPossMake()
    {
        if (Player.Instance().SetTheHookBarValue >= 1f) return false;
        if ( BattleUI.Instance().transform.parent.FindChild( "UI Root_prefab_Reel" ).FindChild( "Reel_Panel" ).gameObject.GetComponent<VFX_ReelFlickAction>()._isFlickVignette == true ) return false;
        if ( !HelpMgr.Instance().IsEndBaseTutorial() ) return false;

        return true;
    }

    public void MakePoint(int kind)
    {
        if (!isPossMake())
        {
            // State is left unchanged, so in state 0 the next try comes after a full m_fMakeTime,
            // and in state 2 after 0.5 s.
            _FTime = 0f;
            return;
        }

			HelpMgr.Instance().StartTalk(13);

        isTutorialPoint = false;

        m_iCurrentKind = kind;

        float FPisi_tion = 0f;

        // Higher kinds sit further right: kind 0 falls in 0.50–0.60, kind 1 in 0.70–0.80, and 2
        // and up in 0.90–0.95.
        if (m_iCurrentKind == 0)
        {
            m_fPointValue = Random.Range(0.50f, 0.60f);
        }
        else if (m_iCurrentKind == 1)
        {
            m_fPointValue = Random.Range(0.70f, 0.80f);
        }
        else if (m_iCurrentKind >= 2)
        {
            m_fPointValue = Random.Range(0.90f, 0.95f);
        }


        //2015-09-30 reel tension upgrade.
        int playerRank = Player.Instance().Rank;
        if (playerRank < 20)
        {
            // Each missing rank below 20 moves the point left by 0.005; rank 10 subtracts 0.05, so
            // 0.55 becomes 0.50.
            m_fPointValue -= (0.005f * (20 - playerRank));
        }
        //2015-09-30 reel tension upgrade.

        float tWidth = RF2UI_Control.instance().TensionGague_grp.Tension_gauge.width;

        // Turns the fraction into a local x offset from the gauge centre; with centre 0, width 400
        // and value 0.55 the result is -200 + 220 = 20.
        FPisi_tion = RF2UI_Control.instance().TensionGague_grp.Tension_gauge.transform.localPosition.x - (tWidth / 2) + (tWidth * m_fPointValue);

        PointSprite.transform.localPosition = new Vector3(FPisi_tion, 508f, 0f);
        PointSprite.gameObject.SetActive(true);
        PointFocusSprite.gameObject.SetActive(false);

        if (HelpMgr.Instance().IsEndBaseTutorial())
        {
            Hook_Point_Alpha.ResetToBeginning();

            if (m_iCurrentKind == 0)
                Hook_Point_Alpha.duration = 3.0f;

            if (m_iCurrentKind == 1)
                Hook_Point_Alpha.duration = 2.0f;

            if (m_iCurrentKind >= 2)
                Hook_Point_Alpha.duration = 2.0f;

            // The fade starts only if that talk is not playing, but state moves to 1 either way.
            if (!HelpMgr.Instance().CheckPlayingTalk(13))
            {
                Hook_Point_Alpha.enabled = true;
                Hook_Point_Alpha.PlayForward();
            }

            state = 1;
            _FTime = 0f;
        }
    }

    public void checkTention(float tentionValue)
    {
        // The hit line is 0.02 below the point; for a point at 0.55, tension must go from under
        // 0.53 to 0.53 or more between two calls.
        float fm = m_fPointValue - 0.02f;

        if (state.Equals(1) && m_fBeforeValue < fm && tentionValue >= fm)
        {
            Hook_Point_Alpha.enabled = false;

            //tart 2015/03/18 Reel Upgrade.
            CreateGetSetTheHookGauge();
            //end 2015/03/18 Reel Upgrade.

            PointSprite.gameObject.SetActive(false);

            _FTime = 0f;
            state = 2;
        }

        // Stored on every call in any state, so a crossing needs two successive calls that fall on
        // either side of the line.
        m_fBeforeValue = tentionValue;       
    }

    //start 2016/03/19 Reel Upgrade.
    public void CreateGetSetTheHookGauge()
    {
        // No effect is shown once a point can no longer be made, unless isTutorialPoint is set;
        // MakePoint clears that flag.
        if (!isPossMake() && !isTutorialPoint)
        {
            return;
        }

        int iGetValue = 0;

                // Kinds 0 and 1 give 1 and 2 points, and kind 2 gives 5, before the bonuses below
                // are added.
                if (m_iCurrentKind < 2) 
        {
            iGetValue = m_iCurrentKind + 1;
        } 
        else 
        {
            iGetValue = m_iCurrentKind + 3;
        }

        // Each bonus is truncated separately, so bonuses of 0.9 and 0.9 add nothing.
        iGetValue += (int)LureManager.Instance().lureData.flickActionPlus + (int)RF2UI_Control.instance().GetReelPlus(2);

        GaugeGet[m_iCurrentGetIndex].ShowGetPointEffect(iGetValue, PointSprite.transform);

        m_iCurrentGetIndex++;

		if (m_iCurrentGetIndex >= GaugeGet.Length) {
			m_iCurrentGetIndex = 0;
		}
    }

    public void CreateBlockCrazyFever( Transform stTransform)
    {
        // Fixed base of 3 points, shown at the given transform instead of the point sprite, using
        // the same slot rotation.
        int iGetValue = 3;

        iGetValue += (int)LureManager.Instance().lureData.flickActionPlus + (int)RF2UI_Control.instance().GetReelPlus(2);
        GaugeGet[m_iCurrentGetIndex].ShowGetPointEffect(iGetValue, stTransform);

        m_iCurrentGetIndex++;

        if (m_iCurrentGetIndex >= GaugeGet.Length)
        {
            m_iCurrentGetIndex = 0;
        }
    }
    //end 2016/03/19 Reel Upgrade.

    public void FinishAlpha()
    {
        brokenHook();
    }

    public void Pause()
    {
        pause = true;

        if (Hook_Point_Alpha.enabled)
        {
            // While paused, the running fade is switched to unscaled time; Resume switches it
            // back.
            Hook_Point_Alpha.ignoreTimeScale = true;
        }

    }

    public void Resume()
    {
        pause = false;

        if (Hook_Point_Alpha.enabled)
        {
            Hook_Point_Alpha.ignoreTimeScale = false;
        }
    }

    public void EndBattle()
    {
        brokenHook();
        // -1 matches neither branch in Update, so no point is made until brokenHook sets state 0
        // again.
        state = -1;
    }
}
