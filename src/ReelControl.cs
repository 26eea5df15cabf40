/*
 * Drives the on-screen fishing reel. While enabled it is registered with TouchManager; a press
 * inside the square hit area grabs the reel, and dragging turns finger movement around the reel
 * centre into an accumulated rotateAngle and a handle rotation shown through ReelSkin. When auto
 * reel is on outside power mode, holding inside the area, or VIP auto, makes Update wind the
 * handle by itself, faster and faster during battle. Update also follows the finger's vertical
 * motion for the hook slider and the crazy indicator cancel gesture. The flags touchBegin,
 * bPowerMode, bVipAuto and bAutoRelease, set by the public methods, decide which path each frame
 * and touch takes.
 */
using UnityEngine;

public class ReelControl : MonoBehaviour, TouchObject
{
    public ReelSkin reelSkin;

    #region touch 관련 변수
    Vector2 pivot;
    /// <summary>
    /// Half-extents of the hit box: CheckTouch accepts points within 360 units of the reel centre
    /// on each axis, so the area is 720 wide and high.
    /// </summary>
    float width = 360;
    float height = 360;

    /// <summary>
    /// Resting position of the reel; ShowReel returns here after HideReel has shifted the reel 650
    /// units right.
    /// </summary>
    Vector3 reelPos;
    int sndChannel;
    /// <summary>
    /// Finger that grabbed the reel; moves and ends from other fingers are ignored.
    /// </summary>
    int fingerId;
    bool touchBegin = false;
    /// <summary>
    /// Previous drag point, used as the start vector for the next per-move angle.
    /// </summary>
    Vector2 touchPosition;
    Vector2 curtouchPosition;
    bool bEnable = false;
    float reelScale = 1f;
    float rotateAngle;
    /// <summary>
    /// 0 when idle or released, 1 when held without turning, 2 after a turning step, as set by the
    /// touch and auto-wind paths.
    /// </summary>
    int reelState = 0;
    /// <summary>
    /// True after ReleaseReel has started the release sound; the next grab stops the sound and
    /// clears it.
    /// </summary>
    bool releaseSnd = false;

    bool bAutoReelTouch = false;
    /// <summary>
    /// Seconds per full auto-wind turn; it starts at autoStartSpeed and drops toward 0.2 in battle.
    /// </summary>
    float fAutoReelTime = 0f;
    bool bPowerMode = false;
    bool bVipAuto = false;
    #endregion

    #region AutoReel UI 관련 변수
    bool bAutoRelease = false;
    bool bAutoReel = true;

    Vector3 SliderTouchPos;
    bool isPressSlide = false;
    /// <summary>
    /// -9999999 marks that no previous slider Y has been recorded yet; CheckSlide records a
    /// baseline when it sees it.
    /// </summary>
    float beforeY = -9999999f, nowY;
    BattleSliderEvent battleSliderEvent;

    Vector3 CrazyTouchPos;
    bool isPressCrazy = false;
    float CrazybeforeY = -9999999f, CrazyNowY;

    float autoStartSpeed = 0.5f;
    #endregion

    public float RotateAngle
    {
        get { return rotateAngle; }
    }

    public int ReelState
    {
        get { return reelState; }
    }

    void Awake()
    {
        reelPos = transform.position;
    }
    /// <summary>
    /// Applies the saved reel position and scale from settings, and hides the touch indicator until
    /// SetAlpha shows it.
    /// </summary>
    void Start()
    {
        SettingData data = SettingData.Instance();

        SetReelPos(data.reelPosX, data.reelPosY);
        reelScale = data.reelScale;
        transform.localScale = Vector3.one * reelScale;

        BattleUI.Instance().Touch_indicator.SetActive(false);
    }

    void Update()
    {
        #region Auto Reel Anim Reset
        // Auto winding runs each frame only outside power mode, and only while the finger holds
        // the reel or VIP auto is on.
        if (bAutoReel && !bPowerMode)
        {
            if (bAutoReelTouch || bVipAuto)
            {
                AutoWindReel();
            }
        }
        #endregion

        #region 자동감기 슬라이드 바 체크
        CheckSlide();
        #endregion
    }

    /// <summary>
    /// Enabling registers with TouchManager and resets the grab state. Disabling unregisters,
    /// clears rotateAngle and the grab flag, and with isHide moves the reel off its spot.
    /// </summary>
    public void ReelEnable(bool enable, bool isHide)
    {
        bEnable = enable;

        if (bEnable == true)
        {
            TouchManager.AddObject(this, "ReelControl-ReelEnable");
            ShowReel();
            touchBegin = false;
            reelState = 0;
        }
        else
        {
            TouchManager.DeleteObject(this, "ReelControl-ReelEnable");
            RotateReset();
            rotateAngle = 0;
            if (isHide) HideReel();
            touchBegin = false; 
        }
    }

    public void SetReelPos(float x, float y)
    {
        reelPos.x = x;
        reelPos.y = y;

        transform.position = reelPos;
    }

    /// <summary>
    /// Puts the reel back at reelPos and shows it dimmed at 0.3 alpha.
    /// </summary>
    void ShowReel()
    {
        transform.position = reelPos;
        SetAlpha(0.3f);
        reelSkin.SetReelEnable(true);
    }

    void HideReel()
    {
        SetAlpha(0.3f);
        transform.Translate(650f, 0f, 0f);
        reelSkin.SetReelEnable(false);
        BattleUI.Instance().Touch_indicator.SetActive(false); 
    }

    /// <summary>
    /// Alpha 1 marks a held reel: the skin is enlarged to 1.2 and the help touch indicator is
    /// hidden. Any other alpha restores scale 1 and shows the indicator when help asks for it. Does
    /// nothing while disabled.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (!bEnable) return;

        reelSkin.SetReelAlpha(alpha);

        if (alpha == 1f)
        {
            reelSkin.SetReelScale(Vector3.one * 1.2f);
            if (HelpMgr.Instance().IsShowTouchIndicator())
                BattleUI.Instance().Touch_indicator.SetActive(false); 
        }
        else
        {
            reelSkin.SetReelScale(Vector3.one);
            if (HelpMgr.Instance().IsShowTouchIndicator())
                BattleUI.Instance().Touch_indicator.SetActive(true); 
        }
    }

    /// <summary>
    /// Mode 1 enters power mode with the chance skin and cancels auto release. Any other mode
    /// restores the normal skin and, if the finger is still down, restarts auto winding from the
    /// start speed.
    /// </summary>
    public void ReelChangeColor(int mode)
    {
        if (mode == 1)
        {
            reelSkin.SetChanceSkin();
            bPowerMode = true;
            if (bAutoRelease) bAutoRelease = false;
        }
        else
        {
            reelSkin.SetNomalSkin();
            bPowerMode = false;
            if (bAutoReel && touchBegin == true)
            {
                bAutoReelTouch = true;
                fAutoReelTime = autoStartSpeed;
            }
        }
    }

    public void RotateReset()
    {
        if (!bEnable) return;
        reelSkin.SetReelEulerAngles(Vector3.zero);
    }

    public void RotateReel(float angle)
    {
        if (!bEnable) return;
        reelSkin.SetReelEulerAngles(-Vector3.forward * angle);
    }

    /// <summary>
    /// Box test around the reel's current position, with the edges excluded. Example: for a reel at
    /// (0,0), a touch at (359,-200) hits and one at (360,0) misses.
    /// </summary>
    bool CheckTouch(Vector2 touchPos)
    {
        Vector3 pos = transform.position;

        float _w = width;
        float _h = height;

        if (touchPos.x > pos.x - _w && touchPos.x < pos.x + _w && touchPos.y > pos.y - _h && touchPos.y < pos.y + _h)
        {
            return true;
        }

        return false;
    }

    public void TouchBegin(Touch touch)
    {
        // Ignored when disabled, when the reel is already held, or when help does not allow
        // pressing.
        if (!bEnable || touchBegin || !HelpMgr.Instance().IsPossReelPress()) return;

        Vector3 pos = touch.position;
        TouchManager.TouchPoint(ref pos.x, ref pos.y, true);

        if (CheckTouch(pos))
        {
            SetAlpha(1f);
            fingerId = touch.fingerId;
            touchBegin = true;

            Vector2 reelPosEx = transform.position;
            Vector2 touchPosEx = pos;
            // The reference vector points left from the centre, so the handle angle is measured
            // from the reel's left side, and touches below the centre give negative angles.
            // Example: a touch straight above the centre gives 90, and one straight below gives
            // -90.
            Vector2 pivotVec = new Vector2(reelPosEx.x - width * 0.5f, reelPosEx.y) - reelPosEx;
            Vector2 touchVec = touchPosEx - reelPosEx;
            float angle = Vector2.Angle(pivotVec, touchVec);
            if (touchPosEx.y < reelPosEx.y) angle *= -1;
            RotateReel(angle);

            touchPosition = pos;
            reelState = 1;

            if (releaseSnd == true)
            {
                SoundManager.Instance().StopSnd();
                releaseSnd = false;
            }


            // In auto mode a grab starts winding from autoStartSpeed instead of having the handle
            // follow the finger.
            if (bAutoReel && !bPowerMode)
            {
                bAutoReelTouch = true;
                fAutoReelTime = autoStartSpeed;
            }

            // Seeds the slider and crazy gesture trackers that CheckSlide reads each frame.
            SliderTouchPos = pos;
            CrazyTouchPos = pos;
        }
    }

    public void TouchMoved(Touch touch)
    {
        if (!bEnable || !touchBegin) return;

        if (fingerId != touch.fingerId)
        {
            return;
        }

        Vector3 pos = touch.position;
        TouchManager.TouchPoint(ref pos.x, ref pos.y, true);

        SliderTouchPos = pos;
        CrazyTouchPos = pos;

        // In auto mode the drag only matters when it leaves the hit area, which stops winding and
        // resets the state; touchBegin stays true.
        if (bAutoReel && !bPowerMode)
        {
            if (!CheckTouch(pos))
            {
                reelState = 0;
                if(!bVipAuto) SetAlpha(0.3f);
                bAutoReelTouch = false;
            }
            return;
        }

        Vector2 reelPosEx = transform.position;
        Vector2 curVec = pos;

        Vector2 preVec = touchPosition - reelPosEx;
        Vector2 nowVec = curVec - reelPosEx;

        // Sign of this step: by the quadrant of the previous point and the handleWay setting, a
        // move one way counts +1 and the opposite way -1, which gives the unsigned Vector2.Angle a
        // direction. A previous point lying exactly on an axis through the centre matches no
        // branch and leaves 0, which gives no rotation.
        float plusAngle = 0;
        if (touchPosition.x > reelPosEx.x && touchPosition.y > reelPosEx.y)
        {
            if (SettingData.Instance().handleWay == 1)
            {
                if (curVec.x > touchPosition.x || curVec.y < touchPosition.y)
                    plusAngle = 1f;
                else
                    plusAngle = -1f;
            }
            else
            {
                if (curVec.x < touchPosition.x || curVec.y > touchPosition.y)
                    plusAngle = 1f;
                else
                    plusAngle = -1f;
            }
        }
        else if (touchPosition.x > reelPosEx.x && touchPosition.y < reelPosEx.y)
        {
            if (SettingData.Instance().handleWay == 1)
            {
                if (curVec.x < touchPosition.x || curVec.y < touchPosition.y)
                    plusAngle = 1f;
                else
                    plusAngle = -1f;
            }
            else
            {
                if (curVec.x > touchPosition.x || curVec.y > touchPosition.y)
                    plusAngle = 1f;
                else
                    plusAngle = -1f;
            }
        }
        else if (touchPosition.x < reelPosEx.x && touchPosition.y < reelPosEx.y)
        {
            if (SettingData.Instance().handleWay == 1)
            {
                if (curVec.x < touchPosition.x || curVec.y > touchPosition.y)
                    plusAngle = 1f;
                else
                    plusAngle = -1f;
            }
            else
            {
                if (curVec.x > touchPosition.x || curVec.y < touchPosition.y)
                    plusAngle = 1f;
                else
                    plusAngle = -1f;
            }
        }
        else if (touchPosition.x < reelPosEx.x && touchPosition.y > reelPosEx.y)
        {
            if (SettingData.Instance().handleWay == 1)
            {
                if (curVec.x > touchPosition.x || curVec.y > touchPosition.y)
                    plusAngle = 1f;
                else
                    plusAngle = -1f;
            }
            else
            {
                if (curVec.x < touchPosition.x || curVec.y < touchPosition.y)
                    plusAngle = 1f;
                else
                    plusAngle = -1f;
            }
        }

        // Updated before the early return, so the next move measures from this point.
        touchPosition = curVec;

        float angle = Vector2.Angle(preVec, nowVec) * plusAngle;
        // Movements under 0.01 degrees count as holding still.
        if (Mathf.Abs(angle) < 0.01f)
        {
            reelState = 1;
            return;
        }

        rotateAngle += angle;

        // Steps under 30 degrees use this object's AudioSource at the settings volume, started
        // only if it is not already playing; larger steps play ReelWind through SoundManager.
        if (Mathf.Abs(angle) < 30f)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().volume = SettingData.Instance().soundVolume;
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            SoundManager.Instance().PlaySndOne(SoundManager.eSoundIndex.ReelWind, 1);
        }

        // Recomputes the absolute handle angle from a leftward reference, offsets it by 10 degrees
        // in the handleWay direction, then negates it below the centre. Example: with handleWay 1
        // and the finger straight above the centre, the angle is 100.
        preVec = new Vector2(reelPosEx.x - width, reelPosEx.y) - reelPosEx;
        nowVec = curVec - reelPosEx;
        angle = Vector2.Angle(preVec, nowVec);

        if (SettingData.Instance().handleWay == 1)
        {
            angle += 10f;
        }
        else
        {
            angle -= 10f;
        }

        if (curVec.y < reelPosEx.y) angle *= -1;
        RotateReel(angle);
        reelState = 2;
    }

    /// <summary>
    /// Ends the grab only for the finger that started it.
    /// </summary>
    public void TouchEnded(Touch touch)
    {
        if (fingerId != touch.fingerId) return;
        TouchEndReel();
    }

    public void TouchEndReel()
    {
        // The finger id is not checked here; TouchEnded passes only the tracked finger.
        if (!bEnable || !touchBegin) return;

        // Clears the hold and auto-wind touch; under VIP auto the reel stays at full alpha.
        touchBegin = false;
        reelState = 0;
        if (!bVipAuto) SetAlpha(0.3f);
        bAutoReelTouch = false;
    }

    /// <summary>
    /// Turns the handle a further 8.5 degrees per call in the handleWay direction. It starts the
    /// ReelRelease sound only once, until the next grab clears releaseSnd.
    /// </summary>
    public void ReleaseReel()
    {
        if (!bEnable) return;

        float angle = 0;

        if (SettingData.Instance().handleWay == 1)
        {
            angle = 8.5f;
        }
        else
        {
            angle = -8.5f;
        }

        reelSkin.SetRotateReel(Vector3.forward * angle);

        if (releaseSnd == false)
        {
            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.ReelRelease, true);
            releaseSnd = true;
        }
    }

    /// <summary>
    /// Honoured only in VIP auto; turning release off restarts winding at the start speed.
    /// </summary>
    public void SetAutoRelease(bool isRelease)
    {
        if (bVipAuto)
        {
            bAutoRelease = isRelease;
            if (!bAutoRelease)
            {
                fAutoReelTime = autoStartSpeed;
            }
        }
    }

    /// <summary>
    /// Turns by 360 degrees per fAutoReelTime seconds of frame time. Example: at 0.5 s per turn and
    /// a 1/60 s frame, each step is 12 degrees. While auto release is set it only sets state 0, and
    /// in power mode it does nothing.
    /// </summary>
    public void AutoWindReel()
    {
        if (!bEnable || (!touchBegin && !bVipAuto)) return;

        if (bAutoRelease)
        {
            reelState = 0;
            return;
        }

        if (bPowerMode) return;

        float angle = 0;
        float plusAngle = 0;

        angle = Time.deltaTime * 360f / fAutoReelTime;
        if (SettingData.Instance().handleWay == 1)
            plusAngle = 1f;
        else
            plusAngle = -1f;

        rotateAngle += angle * plusAngle;

        if (Mathf.Abs(angle) < 30f)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().volume = SettingData.Instance().soundVolume;
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            SoundManager.Instance().PlaySndOne(SoundManager.eSoundIndex.ReelWind, 1);
        }

        // The visible handle turns by 0.7 times the counted step.
        reelSkin.SetRotateReel(Vector3.forward * (-angle * 0.7f));

        if (StateManager.Instance().gameState == eState.state_Battle)
        {
            // In battle each frame shortens the turn time by 0.01 s, down to 0.2 s, so winding
            // goes from 0.5 s per turn to its cap after 30 frames.
            fAutoReelTime -= 0.01f;
            if (fAutoReelTime < 0.2f)
            {
                fAutoReelTime = 0.2f;
            }
        }
        reelState = 2;
    }

    /// <summary>
    /// Feeds vertical finger motion to two gestures while the reel is held outside power mode. The
    /// hook slider gets each frame's Y change through CheckMoveDistance, and the crazy indicator is
    /// cancelled once Y has risen 60 or more above where the gesture began. The slider is found
    /// once, by its path under BattleUI's parent.
    /// </summary>
    void CheckSlide()
    {
        if (battleSliderEvent == null)
            battleSliderEvent = ((Transform)BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider")).GetComponent<BattleSliderEvent>();

        // Entering the slide gesture resets the slider distance and the baseline, and leaving it
        // resets the distance again.
        if (battleSliderEvent.gameObject.activeSelf && bPowerMode == false && touchBegin == true)
        {
            if (isPressSlide == false)
            {
                isPressSlide = true;
                beforeY = -9999999f;
                battleSliderEvent.ResetDistance();
            }
        }
        else
        {
            if (isPressSlide == true)
            {
                battleSliderEvent.ResetDistance();
            }
            isPressSlide = false;
        }

        if (RF2UI_Control.instance().TensionGague_grp.crazyIndicator.IsWaitBlockInput() == true && bPowerMode == false && touchBegin == true)
        {
            if (isPressCrazy == false)
            {
                isPressCrazy = true;
                CrazybeforeY = -9999999f;
            }
        }
        else
        {
            isPressCrazy = false;
        }

        if (isPressSlide == true)
        {
            // The first frame of a gesture only records the baseline.
            if (beforeY == -9999999f)
            {
                beforeY = nowY = SliderTouchPos.y;
            }
            else
            {
                nowY = SliderTouchPos.y;
                if (beforeY != nowY)
                {
                    float distance = nowY - beforeY;

                    battleSliderEvent.CheckMoveDistance(distance);

                    beforeY = nowY;
                }
            }
        }

        if (isPressCrazy == true)
        {
            // The crazy baseline is set once per gesture and not moved, so the distance is
            // measured from the gesture's start.
            if (CrazybeforeY == -9999999f)
            {
                CrazybeforeY = CrazyNowY = CrazyTouchPos.y;
            }
            else
            {
                CrazyNowY = CrazyTouchPos.y;
                if (CrazybeforeY != CrazyNowY)
                {
                    float distance = CrazyNowY - CrazybeforeY;

                    if (distance >= 60f)
                    {
                        RF2UI_Control.instance().TensionGague_grp.crazyIndicator.CancelCrazy();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turning on shows the reel at full alpha and restarts the winding speed; turning off clears
    /// auto release and the state and dims the reel.
    /// </summary>
    public void VipAutoOnOff(bool isOn)
    {
        if (isOn)
        {
            SetAlpha(1);
            fAutoReelTime = autoStartSpeed;
        }
        else
        {
            bAutoRelease = false;
            reelState = 0;
            SetAlpha(0.3f);
        }

        bVipAuto = isOn;
    }

    public bool GetVipAuto()
    {
        return bVipAuto;
    }
}
