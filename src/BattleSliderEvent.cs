/*
 * Turns a press-and-swipe on a slider into a one-time trigger. While the slider is held, each
 * frame's horizontal touch movement is added to a running distance, and a leftward pull past 75
 * units starts fever time and swaps the fever gauge for its drag view. The isUse latch stops the
 * trigger from firing again until the component is re-enabled. FinishDrag later shows the fever,
 * hides this slider's parts and deactivates the object.
 */
#region Using Directives

using UnityEngine;

#endregion

public class BattleSliderEvent : MonoBehaviour
{
	public GameObject go_charge;

	public TweenAlpha twa_Blink_00;

	public TweenPosition twp_Blink_00;

	public TweenAlpha twa_Blink_01;

	public TweenPosition twp_Blink_01;

	public TweenPosition twp_SetTheHook_Slider_new;

	public TweenAlpha twa_SetTheHook_Slider_White;

	public GameObject go_setTheHook_drag;

	public TweenPosition twp_SetTheHook_drag;

	public TweenAlpha twa_SetTheHook_drag;

	public TweenPosition twp_Flush_00;

	public TweenPosition twp_Flush_01;

	public TweenPosition twp_Flush_02;

	public TweenScale tws_Flush_00;

	public TweenScale tws_Flush_01;

	public TweenScale tws_Flush_02;

	private bool isPress;

	/// <summary>
	/// Accumulated swipe distance, kept between -300 and 0 so only leftward movement counts.
	/// </summary>
	private float mx;

	/// <summary>
	/// Sentinel meaning no touch sample has been taken since the last press, so the first frame
	/// after a press only records a position.
	/// </summary>
	private float beforeX = -9.999999E+06f;

	private float nowX;

	/// <summary>
	/// Set once ShowDrag runs; while true, movement and resets are ignored. OnEnable clears it.
	/// </summary>
	private bool isUse;

	private void OnEnable()
	{
		this.isUse = false;
		this.mx = 0f;
	}

	private void Update()
	{
		if (this.isPress)
		{
			if (Input.touchCount > 0)
			{
				if (this.beforeX == -9.999999E+06f)
				{
					this.beforeX = (this.nowX = Input.touches[0].position.x);
				}
				else
				{
					this.nowX = Input.touches[0].position.x;
					if (this.beforeX != this.nowX)
					{
						// Example: beforeX 500 and nowX 420 give an offset of -80, which passes
						// the -75 threshold in one step.
						this.CheckMoveDistance(this.nowX - this.beforeX);
						this.beforeX = this.nowX;
					}
				}
			}
		}
	}

	public void ResetDistance()
	{
		if (this.isUse)
		{
			return;
		}
		this.mx = 0f;
	}

	public void CheckMoveDistance(float offset)
	{
		if (this.isUse)
		{
			return;
		}
		this.mx += offset;
		// Rightward movement is discarded at 0, so swiping right first banks no credit: +30 then
		// -80 ends at -80, not -50.
		if (this.mx > 0f)
		{
			this.mx = 0f;
		}
		else if (this.mx < -300f)
		{
			this.mx = -300f;
		}
		if (this.mx < -75f)
		{
			// Clearing isPress here stops Update from sampling further and makes OnReleaseSlider
			// skip its own ShowDrag call.
			this.isPress = false;
			this.ShowDrag();
		}
	}

	public void ShowOFFSetTheHook()
	{
		BattleUI.Instance().Fever_indicator.SetActive(false);
		RF2UI_Control.instance().TensionGague_grp.FeverGauge.gameObject.SetActive(true);
		RF2UI_Control.instance().TensionGague_grp.FeverDrag.SetActive(false);
		this.go_charge.SetActive(false);
		this.go_setTheHook_drag.SetActive(false);
		this.go_charge.transform.localPosition = Vector3.zero;
	}

	public void ShowSetTheHookBtn(bool bFirst)
	{
		BattleUI.Instance().Fever_indicator.SetActive(true);
		if (StateManager.Instance().gameState == eState.state_Battle)
		{
			HelpMgr.Instance().StartTalk(14);
		}
	}

	public void ShowDrag()
	{
		Debug.Log("###############################");

		RF2UI_Control.instance().TensionGague_grp.FeverGaugeFullGrp.StartFeverTime();
		this.isUse = true;
		BattleUI.Instance().Fever_indicator.SetActive(false);
		RF2UI_Control.instance().TensionGague_grp.FeverGauge.gameObject.SetActive(false);
		RF2UI_Control.instance().TensionGague_grp.FeverDrag.SetActive(true);
	}

	public void FinishDrag()
	{
		RF2UI_Control.instance().ShowFever();
		this.ShowOFFSetTheHook();
		base.gameObject.SetActive(false);
		if (HelpMgr.Instance().CheckPlayingTalk(14))
		{
			HelpMgr.Instance().EndCheckFever();
		}
	}

	public void OnPressSlider(GameObject go)
	{
		this.isPress = true;
		this.mx = 0f;
		this.beforeX = -9.999999E+06f;
	}

	public void OnReleaseSlider(GameObject go)
	{
		if (this.isPress)
		{
			this.isPress = false;
			if (this.mx < -75f)
			{
				this.ShowDrag();
			}
			else
			{
				this.ResetDistance();
			}
		}
	}
}
