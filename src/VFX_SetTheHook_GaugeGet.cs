/*
 * Animates one gained-point pickup. ShowGetPointEffect activates the object, calls Awake again to
 * hide and stop every part, and records a start position, a bar fraction and label text. Update
 * then runs a timeline on _FTime: the point pops at the start, moves toward _EndPos between
 * _TargetMoveTime and _GetTime, and then triggers the flare, label tweens and sound while adding
 * the fraction to the player's set-the-hook bar. Past _EndTime it resets and deactivates itself.
 */
using UnityEngine;

public class VFX_SetTheHook_GaugeGet : MonoBehaviour {

	public Transform[] _StartPos;
	public Transform _EndPos;
    /// <summary>
    /// Start of the move, set by either ShowGetPointEffect overload and restored at the end.
    /// </summary>
    Vector3 mStartPos;

	public TweenPosition _GetPoint_Label_Position;
	public TweenAlpha _GetPoint_Label_Alpha;
	public TweenScale _GetPoint_Label_Scale;

    public TweenColor _LightFlare_Sprite;
	
    public TweenScale _Point_Sprite;
    public TweenPosition _EndPos_Position;
    public GameObject _Point_Sprite_GO;
	
	private float _SFXvol;
	public AudioSource _SoundGO_pointPop;
	public AudioSource _SoundGO_pointGet;

    private float _FTime;
	private float _MoveValue;
    private float _BetweenTime;
    private bool _isPop;
    private bool _isMov;
    private bool _isGet;
	public bool _isGetPoint;

	/// <summary>
	/// Fraction added to the bar at the get step; 0.01 per point.
	/// </summary>
	private float fGetPointValue;
    
    /// <summary>
    /// With these defaults the point pops at 0 s, moves from 0.2 to 0.4 s, is collected after 0.4 s
    /// and is cleared after 1.0 s.
    /// </summary>
    public float _TargetMoveTime=0.2f;
    public float _GetTime=0.4f;
    public float _EndTime=1.0f;

//tart 2016/03/21 Reel Upgrade.
    public GameObject GetPointGauge;
//end 2016/03/21 Reel Upgrade.
    
    void Awake(){
		
		_Point_Sprite.gameObject.SetActive(false);
		_LightFlare_Sprite.gameObject.SetActive(false);
		
		_GetPoint_Label_Position.gameObject.SetActive(false);
		_GetPoint_Label_Position.enabled = false;
		
		_GetPoint_Label_Alpha.enabled = false;
		_GetPoint_Label_Scale.enabled = false;
		
		_LightFlare_Sprite.enabled = false;
		_Point_Sprite.enabled = false;
		_EndPos_Position.enabled = false;
		
		_SoundGO_pointPop.Stop();
		_SoundGO_pointPop.playOnAwake = false;
		_SoundGO_pointPop.loop = false;
		_SoundGO_pointGet.Stop();
		_SoundGO_pointGet.playOnAwake = false;
		_SoundGO_pointGet.loop = false;
		
		_isPop = true;
		_FTime = 0f;
		_MoveValue = 0f;

//tart 2016/03/21 Reel Upgrade.
        GetPointGauge.SetActive(false);
//end 2016/03/21 Reel Upgrade.
	}
	
	public void ShowGetPointEffect(int kind)
	{
		gameObject.SetActive(true);

		// Calling Awake directly returns a reused instance to its hidden state with _isPop set and
		// _FTime zeroed.
		Awake();
		
		_isGetPoint = true;
        mStartPos = _StartPos[kind].position;

		int iGetValue = 1;

		// Kinds 0 to 3 give 1, 2, 3 and 5 points at 0.01 each; any other kind keeps a base of 1
		// and leaves fGetPointValue as it was.
		switch(kind)
		{
		case 0 : 
            fGetPointValue = 0.01f;
			iGetValue = 1;
			break;
		case 1 : 
			fGetPointValue = 0.02f;
			iGetValue = 2;
			break;
		case 2 : 
			fGetPointValue = 0.03f;
			iGetValue = 3;
			break;
		case 3 : 
			fGetPointValue = 0.05f;
			iGetValue = 5;
			break;
		}

        //start 2016/03/18 Reel Upgrade.
        float plusLureAccPoint = LureManager.Instance().lureData.flickActionPlus + RF2UI_Control.instance().GetReelPlus(2);
        // The bonus is added to the fraction as is, but truncated for the label; a bonus of 1.5
        // adds 0.015 and shows 1 more point.
        fGetPointValue += plusLureAccPoint / 100;

        iGetValue += (int)plusLureAccPoint;
        //end 2016/03/18 Reel Upgrade.

		transform.FindChild("GetPoint_Label_pos").FindChild("GetPoint_Label").gameObject.GetComponent<UILabel>().text = "+" + iGetValue;
	}

//start 2016/03/18 Reel Upgrade.
    public void ShowGetPointEffect(int getPoint, Transform startTrans)
    {
        gameObject.SetActive(true);

        Awake();

        _isGetPoint = true;
        mStartPos = startTrans.position;

        // For example, 5 points adds 0.05 to the bar.
        fGetPointValue = getPoint * 0.01f;

        transform.FindChild("GetPoint_Label_pos").FindChild("GetPoint_Label").gameObject.GetComponent<UILabel>().text = "+" + getPoint;

        GetPointGauge.transform.position = mStartPos;

        GetPointGauge.transform.FindChild("GetPoint_Gauge_Label").gameObject.GetComponent<UILabel>().text = "+" + getPoint;

        GetPointGauge.SetActive(true);
    }
//end 2016/03/18 Reel Upgrade.

    void Update()
    {
		if( _isGetPoint)
		{
			_FTime+=Time.deltaTime;
			
			if(_isPop)
			{
				_isPop = false;
				
                _Point_Sprite.transform.position = mStartPos;
                _Point_Sprite.gameObject.SetActive(true);
				_Point_Sprite.ResetToBeginning();
				_Point_Sprite.enabled = true;
				_Point_Sprite.PlayForward();

				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_pointPop.volume = _SFXvol;
				
				_SoundGO_pointPop.Stop();
				_SoundGO_pointPop.Play();
				
                // Length of the move window, 0.2 s with the defaults; it serves both as the end
                // tween's duration and as the progress divisor.
                _BetweenTime = _GetTime - _TargetMoveTime;
                _EndPos_Position.duration = _BetweenTime;
				_isMov = true;
			}
			if( _FTime > _TargetMoveTime && _FTime < _GetTime)
			{
				if(_isMov)
				{
					_isMov = false;
					
					_EndPos_Position.ResetToBeginning();
					_EndPos_Position.enabled = true;
					_EndPos_Position.PlayForward();
					
				}
				
				// Progress runs from 0 to 1 over the window. TargetMov squares it, so halfway
				// through the time the point has covered a quarter of the distance.
				_MoveValue = (_FTime - _TargetMoveTime) / (_BetweenTime);
				TargetMov(_Point_Sprite_GO,_MoveValue);
				
				// Set only when a frame lands inside the move window; a frame that jumps straight
				// past _GetTime skips the get step.
				_isGet = true;
			}
			if( _FTime > _GetTime && _isGet)
			{
				_isGet = false;

				_Point_Sprite.gameObject.SetActive(false);
				_LightFlare_Sprite.gameObject.SetActive(true);
				
				_LightFlare_Sprite.ResetToBeginning();
				_LightFlare_Sprite.enabled = true;
				_LightFlare_Sprite.PlayForward();
				
				_GetPoint_Label_Position.gameObject.SetActive(true);
				
				_GetPoint_Label_Position.ResetToBeginning();
				_GetPoint_Label_Position.enabled = true;
				_GetPoint_Label_Position.PlayForward();
				
				_GetPoint_Label_Alpha.ResetToBeginning();
				_GetPoint_Label_Alpha.enabled = true;
				_GetPoint_Label_Alpha.PlayForward();
				
				_GetPoint_Label_Scale.ResetToBeginning();
				_GetPoint_Label_Scale.enabled = true;
				_GetPoint_Label_Scale.PlayForward();
				
				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_pointGet.volume = _SFXvol;
				
				_SoundGO_pointGet.Stop();
				_SoundGO_pointGet.Play();

                //2015/04/14 FeverAuge Modify
                if (Player.Instance().SetTheHookBarValue < 1.0f)
                {
                    Player.Instance().SetTheHookBarValue += fGetPointValue;
                    if( Player.Instance().SetTheHookBarValue >= 1.0f ) 
                    {
                        Player.Instance().SetTheHookBarValue = 1.0f;

                        if (RF2UI_Control.instance().TensionGague_grp.FeverGaugeFullGrp._isFull == false)
                        {
                            RF2UI_Control.instance().TensionGague_grp.FeverGaugeFullGrp._isFull = true;
                        }
                    }

                    RF2UI_Control.instance().TensionGague_grp.FeverGauge.SetChangeValue(Player.Instance().SetTheHookBarValue);
                }
			}
			if( _FTime > _EndTime)
			{
				// Resets the timeline flags. Deactivating the object stops Update until the next
				// ShowGetPointEffect.
				_isGetPoint = false;
				_FTime = 0f;
				_MoveValue = 0f;
				_isPop=true;
				
				_Point_Sprite_GO.transform.position = mStartPos;
				_Point_Sprite.gameObject.SetActive(false);
				_LightFlare_Sprite.gameObject.SetActive(false);
				
				_GetPoint_Label_Position.gameObject.SetActive(false);
				_GetPoint_Label_Position.enabled = false;
				
				_GetPoint_Label_Alpha.enabled = false;
				_GetPoint_Label_Scale.enabled = false;
				
				_LightFlare_Sprite.enabled = false;
				_Point_Sprite.enabled = false;
				_EndPos_Position.enabled = false;

//tart 2016/03/21 Reel Upgrade.
                GetPointGauge.SetActive(false);
//end 2016/03/21 Reel Upgrade.
			
                gameObject.SetActive(false);
			}
		}
    }

	private void TargetMov(GameObject _Point_Sprite_GO,float _MoveValue)
	{
		// Interpolates x and y from mStartPos to _EndPos with squared progress and keeps the
		// current z.
		_Point_Sprite_GO.transform.position = new Vector3( Mathf.Lerp(mStartPos.x,_EndPos.position.x,_MoveValue*_MoveValue)
		                                                  ,  Mathf.Lerp(mStartPos.y,_EndPos.position.y,_MoveValue*_MoveValue), _Point_Sprite_GO.transform.position.z);
	}
}
