/*
 * Runs the end-of-match result popup for a rival battle. ShowWin copies the result code, round
 * counts, times and points for both players from the rival manager into the WinGrp widgets. It
 * then resets every tween, icon and effect and shows the root. After that the popup expects
 * outside callbacks in sequence: the board scale, each fish light-on, the round info opening, the
 * board move, and finally the wing, lose or draw effect. These callbacks share the counters and
 * result code stored in fields, so ShowWin must run first to reset them. Closing is refused until
 * one of the effects sets m_bCanClose, and CloseWin then hands control back to the rival manager
 * or the map select scene.
 */
using UnityEngine;
using System.Collections;

public class RivalBattlFinalResult : MonoBehaviour
{
	public WinGrp win_grp;
	/// <summary>
	/// Used as the portrait for both players, because ShowWin never loads a player picture.
	/// </summary>
	public Texture2D defalutPic;//아이콘 없을때 쓰는것
	public AudioClip audioClip_LightOn;
	
	/// <summary>
	/// Copied from battleResult.myCount; it decides how many of my fish icons light up and how many
	/// light-on callbacks are expected.
	/// </summary>
	private int m_iMyRound = 0;
	private int m_iMyTime = 0;
	private int m_iOtherRound = 0;
	private int m_iOtherTime = 0;
	private int m_iMyGetPoint = 0;
	private int m_iOtherGetPoint = 0;
	private int m_iMyGetGotchaPoint = 0;
	private int m_iOtherGetGotchaPoint = 0;
	private int m_iMyLightOnCount = 0;
	private int m_iOtherLightOnCount = 0;
	/// <summary>
	/// Counts OnFinishOpenRoundInfo calls; the boards start moving only after the second call.
	/// </summary>
	private int m_iOpenRoundInfo = 0;
	
	/// <summary>
	/// Result code as the branches below read it: 1 shows the win panel, 0 shows the lose text, and
	/// 2 shows the draw text.
	/// </summary>
	public int m_iResult = 0;

	RivalBattleResultData battleResult;

	BattleUserInfo myUserInfoData;		// 내 정보
	BattleUserInfo otherUserInfoData;	// 상대방 정보
	
	/// <summary>
	/// Value 1 instead leaves to the map select scene; any other value makes CloseWin only hide the
	/// popup.
	/// </summary>
	private int m_iAfterClose = 0;//닫은다음의 동작을 지정합니다 0 : 다시 하기 보드로        

	/// <summary>
	/// True from ShowWin until CloseWin, so CheckBackKey swallows the back key while the animation
	/// plays.
	/// </summary>
	private bool m_bBlockBackKey = false;
	/// <summary>
	/// Set only by the win, lose or draw effect starters; CloseWin does nothing while it is false.
	/// </summary>
	private bool m_bCanClose = false;
	
	//-----------------------------------------------------------
	// 승 패 팝업 보여주기
	//-----------------------------------------------------------
	public void ShowWin(int afterClose)
	{
		// Both flags are reset first, so a popup that is reopened cannot be closed before its new
		// effect runs.
		m_bBlockBackKey = true;
		m_bCanClose = false;

		m_iAfterClose = afterClose;

		RivalManager modeManager = RF2UI_Control.instance().rival_Manager;
		myUserInfoData = modeManager.battleResultMyInfo;
		otherUserInfoData = modeManager.battleResultOtherInfo;
		battleResult = modeManager.rBattleWinLoseData;

		// 레이팅 : 승 패 무 결과
		m_iResult = battleResult.result;
		
		//나
		m_iMyRound = battleResult.myCount;
		m_iMyTime = battleResult.myTime;
		//상대
		m_iOtherRound = battleResult.otherCount;
		m_iOtherTime = battleResult.otherTime;
		//결과 포인트들
		m_iMyGetPoint = battleResult.getPoint;
		m_iOtherGetPoint = battleResult.otherGetPoint;
		m_iMyGetGotchaPoint = battleResult.myGetToken;
		m_iOtherGetGotchaPoint = battleResult.otherGetToken;
		
		// 유져별 정보
		win_grp.myInfo.sprFlag.spriteName = RF2UI_Control.instance().m_UI_SystemFont.GetAlpha2Code(myUserInfoData.country);//국가
		win_grp.myInfo.labLevel.text = "LV "+myUserInfoData.userLv.ToString();
		win_grp.myInfo.labNickName.text = myUserInfoData.nickName;
		win_grp.myInfo.labGetPoint.text = "+ "+m_iMyGetPoint.ToString()+"P";
		win_grp.myInfo.labGetGotchaPoint.text = "+ "+m_iMyGetGotchaPoint.ToString();			
		win_grp.myInfo.picture.mainTexture = (Texture)defalutPic;
		
		win_grp.otherInfo.sprFlag.spriteName = RF2UI_Control.instance().m_UI_SystemFont.GetAlpha2Code(otherUserInfoData.country);//국가
		win_grp.otherInfo.labLevel.text = "LV "+otherUserInfoData.userLv.ToString();
		win_grp.otherInfo.labNickName.text = otherUserInfoData.nickName;
		win_grp.otherInfo.labGetPoint.text = "+ "+m_iOtherGetPoint.ToString()+"P";
		win_grp.otherInfo.labGetGotchaPoint.text = "+ "+m_iOtherGetGotchaPoint.ToString();
		win_grp.otherInfo.picture.mainTexture = (Texture)defalutPic;
		
		win_grp.labWinGetPoint.text = "+ "+m_iMyGetPoint.ToString()+"P";
		win_grp.labLoseGetPoint.text = "+ "+m_iMyGetPoint.ToString()+"P";
		
		win_grp.labWinGetGotchaPoint.text = "+ "+m_iMyGetGotchaPoint.ToString();
		win_grp.labLoseGetGotchaPoint.text = "+ "+m_iMyGetGotchaPoint.ToString();
		
		win_grp.labMyRound.text = "ROUND "+m_iMyRound.ToString();
		win_grp.labMyTime.text = modeManager.TimeStr(m_iMyTime);
		
		win_grp.labOtherRound.text = "ROUND "+m_iOtherRound.ToString();
		win_grp.labOtherTime.text = modeManager.TimeStr(m_iOtherTime);
		
		// The board tweens are stopped and snapped to their start positions, so each showing moves
		// them from the same place once OnFinishOpenRoundInfo enables them.
		win_grp.myBoardTP.enabled = false;
		win_grp.otherBoardTP.enabled = false;
		win_grp.myBoardTP.transform.localPosition = new Vector3(294f, 182f, 0f);
		win_grp.otherBoardTP.transform.localPosition = new Vector3(-298f, -32f, 0f);
		
		// The count comes from myFishCount only, so otherFishCount must be at least as long.
		int iTotalCount = win_grp.myFishCount.Length;
		float fFinishTime = 0f;
		
		for(int i = 0; i < iTotalCount; i++)
		{
			win_grp.myFishCount[i].go.SetActive(false);
			win_grp.otherFishCount[i].go.SetActive(false);
			win_grp.myFishCount[i].ta = win_grp.myFishCount[i].go.GetComponent<TweenAlpha>();
			win_grp.myFishCount[i].ts = win_grp.myFishCount[i].go.GetComponent<TweenScale>();
			win_grp.otherFishCount[i].ta = win_grp.otherFishCount[i].go.GetComponent<TweenAlpha>();
			win_grp.otherFishCount[i].ts = win_grp.otherFishCount[i].go.GetComponent<TweenScale>();
			
			// Delays pile up in fFinishTime. With otherRound 2 and myRound 4, the delays are 0,
			// 0.2, 0.4 and 0.52 seconds, and the last two use the shorter 0.12 s duration.
			if(i < m_iOtherRound)
			{
				win_grp.myFishCount[i].ta.duration = 0.2f;
				win_grp.myFishCount[i].ts.duration = 0.2f;
				win_grp.myFishCount[i].ta.delay = fFinishTime;
				win_grp.myFishCount[i].ts.delay = fFinishTime;
				
				win_grp.otherFishCount[i].ta.duration = 0.2f;
				win_grp.otherFishCount[i].ts.duration = 0.2f;
				win_grp.otherFishCount[i].ta.delay = fFinishTime;
				win_grp.otherFishCount[i].ts.delay = fFinishTime;
				
				fFinishTime += 0.2f;
			}
			else if(i < m_iMyRound)
			{				
				win_grp.myFishCount[i].ta.duration = 0.12f;
				win_grp.myFishCount[i].ts.duration = 0.12f;
				win_grp.myFishCount[i].ta.delay = fFinishTime;
				win_grp.myFishCount[i].ts.delay = fFinishTime;
				
				win_grp.otherFishCount[i].ta.duration = 0.12f;
				win_grp.otherFishCount[i].ts.duration = 0.12f;
				win_grp.otherFishCount[i].ta.delay = fFinishTime;
				win_grp.otherFishCount[i].ts.delay = fFinishTime;
				
				fFinishTime += 0.12f;
			}
		}
		
		// The light-on and round-info counters grow with each callback, so they must start at zero
		// for every showing.
		m_iMyLightOnCount = 0;
		m_iOtherLightOnCount = 0;
		m_iOpenRoundInfo = 0;
		win_grp.myRoundTxtInfo.SetActive(false);
		win_grp.otherRoundTxtInfo.SetActive(false);
		win_grp.myBoarLight.SetActive(false);
		win_grp.otherBoarLight.SetActive(false);
		win_grp.goWinEff.SetActive(false);

		win_grp.goWinOn.SetActive(false);
		win_grp.goLoseOn.SetActive(false);

		win_grp.goLoseEff.SetActive(false);
		win_grp.goDrawEff.SetActive(false);
		
		initObject();
		initWinWing();
		
		win_grp.Root.SetActive(true);
		
		gameObject.SetActive(true);
	}
	
	private void initObject()
	{
		
		// Puts the inspector-listed widgets back to full scale and to their start alpha, so a
		// replay does not begin from where the last one ended.
		for(int i=0; i<win_grp.initScale.Length; i++)
		{
			win_grp.initScale[i].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f);
		}
		
		for(int i=0; i<win_grp.spr2d_ininAlpah_0.Length; i++)
		{
			win_grp.spr2d_ininAlpah_0[i].alpha = 0.0f;
		}
		
		for(int i=0; i<win_grp.spr_initAlpha_1.Length; i++)
		{
			win_grp.spr_initAlpha_1[i].alpha = 1.0f;
		}
		
		for(int i=0; i<win_grp.lab_initAlpha_1.Length; i++)
		{
			win_grp.lab_initAlpha_1[i].alpha = 1.0f;
		}
		
		win_grp.goGotchPointWin.transform.localPosition = new Vector3(0f, -170f, 0f);
		win_grp.goGotchPointLose.transform.localPosition = new Vector3(0f, -170f, 0f);
		
	}
	
	private void initWinWing()
	{
		int iTotalCount = win_grp.sprWingLeft.Length;
		
		for(int i = 0; i < iTotalCount; i++)
		{
			win_grp.sprWingLeft[i].alpha = 1f;
			// Hiding the parent hides the whole wing piece; PlayingWingAni shows the pieces again
			// one by one.
			win_grp.sprWingLeft[i].transform.parent.gameObject.SetActive(false);
			
			win_grp.sprWingRight[i].alpha = 1f;
			win_grp.sprWingRight[i].transform.parent.gameObject.SetActive(false);
		}
		
		win_grp.leftWingTS.enabled = false;
		win_grp.rightWingTS.enabled = false;
	}
	
	/// <summary>
	/// Turns on only the fish icons within each side's round count and schedules a light-on sound
	/// at each icon's tween delay, so every chime lines up with its icon.
	/// </summary>
	public void OnFinishBoardScale()
	{
		int iTotalCount = win_grp.myFishCount.Length;
		
		for(int i = 0; i < iTotalCount; i++)
		{
			if(i < m_iMyRound)
			{
				win_grp.myFishCount[i].go.SetActive(true);
				RF2UI_Control.instance().rival_Manager.PlaySoundDealy(SoundNum.EFF_LIGHTON, win_grp.myFishCount[i].ta.delay);
			}
			
			if(i < m_iOtherRound)
			{
				win_grp.otherFishCount[i].go.SetActive(true);
				RF2UI_Control.instance().rival_Manager.PlaySoundDealy(SoundNum.EFF_LIGHTON, win_grp.otherFishCount[i].ta.delay);
			}				
		}
		
		// A side with zero rounds gets no light-on icons, so its round text and board light are
		// shown here instead of in the light-on handler.
		if(m_iMyRound == 0)
		{
			win_grp.myRoundTxtInfo.SetActive(true);
			RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUNDON);
			if(m_iResult == 0)
			{
				win_grp.otherBoarLight.SetActive(true);
			}
		}
		
		if(m_iOtherRound == 0)
		{
			win_grp.otherRoundTxtInfo.SetActive(true);
			RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUNDON);
			if(m_iResult == 1)
			{
				win_grp.myBoarLight.SetActive(true);
			}
		}
		
	}
	
	public void OnFinishMyLightOn()
	{
		// Each call counts one of my icons; when the count reaches m_iMyRound, my round text shows
		// and, on result 0, the other board lights.
		m_iMyLightOnCount = m_iMyLightOnCount +1;
		
		if(m_iMyLightOnCount >= m_iMyRound)
		{
			win_grp.myRoundTxtInfo.SetActive(true);
			RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUNDON);
			
			if(m_iResult == 0)
			{
				win_grp.otherBoarLight.SetActive(true);
			}
		}		
	}
	
	public void OnFinishOtherLightOn()
	{
		m_iOtherLightOnCount = m_iOtherLightOnCount+1;
		
		// Works like the handler above for the other side; the board light goes to my board when
		// the result is 1.
		if(m_iOtherLightOnCount >= m_iOtherRound)
		{
			win_grp.otherRoundTxtInfo.SetActive(true);
			RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_ROUNDON);
			if(m_iResult == 1)
			{
				win_grp.myBoarLight.SetActive(true);
			}
		}
	}
	
	public void OnFinishOpenRoundInfo()
	{
		m_iOpenRoundInfo = m_iOpenRoundInfo +1;
		
		// Two openings, mine and the other's, must both finish before the boards slide.
		if(m_iOpenRoundInfo >= 2)
		{
			win_grp.myBoardTP.enabled = true;
			win_grp.otherBoardTP.enabled = true;
		}
	}
	
	public void OnFinishMoveBoard()
	{
		if(m_iResult == 1)
		{
			win_grp.goLoseOn.SetActive(false);
			win_grp.goWinEff.SetActive(false);
			win_grp.goWinOn.SetActive(true);
		}
		else
		{
			win_grp.goWinOn.SetActive(false);
			
			// A result outside 0 and 2 leaves both texts as they were.
			if(m_iResult == 0)
			{
				win_grp.goLoseTxt.SetActive(true);
				win_grp.goDrawTxt.SetActive(false);				
			}
			else if(m_iResult == 2)
			{
				win_grp.goLoseTxt.SetActive(false);
				win_grp.goDrawTxt.SetActive(true);
			}
			win_grp.goLoseEff.SetActive(false);
			win_grp.goDrawEff.SetActive(false);
			win_grp.goLoseOn.SetActive(true);
		}
	}
	
	public void StartWingAni()
	{
		StartCoroutine( PlayingWingAni() );
	}
	
	/// <summary>
	/// Shows one left/right wing pair every 0.06 s. At index 6, after 0.36 s, it turns on the win
	/// effect and wing scaling and allows closing. With fewer than seven wings, this loop never
	/// sets m_bCanClose.
	/// </summary>
	IEnumerator PlayingWingAni()
	{
		int count = 0;
		int TotalCount = win_grp.sprWingLeft.Length;
		while( count < TotalCount )
		{
			win_grp.sprWingLeft[count].transform.parent.gameObject.SetActive(true);
			// The right array is indexed with the left array's length, so the two arrays must
			// match in size.
			win_grp.sprWingRight[count].transform.parent.gameObject.SetActive(true);
			
			if(count == 0)
			{
				RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_WIN);
			}
			else if(count == 6)
			{
				win_grp.goWinEff.SetActive(true);
				win_grp.leftWingTS.enabled = true;
				win_grp.rightWingTS.enabled = true;
				
				m_bCanClose = true;
			}
			
			count++;
			
			yield return new WaitForSeconds( 0.06f );
		}
	}
	
	public void StartLoseEff()
	{
		// Lose and draw both play the EFF_LOSE sound and allow closing at once.
		win_grp.goLoseEff.SetActive(true);
		RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_LOSE);
		m_bCanClose = true;
	}
	
	public void StartDrawEff()
	{
		win_grp.goDrawEff.SetActive(true);
		RF2UI_Control.instance().rival_Manager.PlaySound(SoundNum.EFF_LOSE);
		m_bCanClose = true;
	}	
	
	public void CloseWin()
	{
		if(m_bCanClose)
		{
			m_bBlockBackKey = false;
			m_bCanClose = false;

			// Stops the wing coroutine if it is still stepping, so it cannot reactivate pieces
			// after the popup hides.
			StopAllCoroutines();
			
			win_grp.Root.SetActive(false);
			gameObject.SetActive(false);

			if(m_iAfterClose == 0)
			{
				RF2UI_Control.instance().rival_Manager.EndViewFinalResult(m_iResult);
				
			}
			else if(m_iAfterClose == 1)//맵셀렉으로 빠져 나갑니다.
			{
				GameMain.Instance().ChangeScene(GameMain.SceneNum.MapSelect);
				// Clears the rival battle flag after asking for the scene change, then reopens the
				// rival popup.
				RF2UI_Control.instance().rival_Manager.IsRivalBattle = false;
				RF2UI_Control.instance().rival_Manager.ShowRivalPopup();
			}     

		}
	}

	/// <summary>
	/// Returns true when the back key is consumed: it closes the popup if allowed, and otherwise it
	/// reports whether the popup is still blocking the key.
	/// </summary>
	public bool CheckBackKey()
	{
		if(m_bCanClose)
		{
			CloseWin();
			return true;
		}
		
		return m_bBlockBackKey;
	}
}

/// <summary>
/// Serializable so Unity saves these widget references in the Inspector; it holds both players'
/// card widgets and their BattleUserInfo.
/// </summary>
[System.Serializable]
public class VSGrp
{
	public GameObject Root;
	
	public UISprite my_sprTrophy;
	public UISprite my_sprFlag;
	public UILabel my_labRanking;
	public UILabel my_labLevel;
	public UILabel my_labNickName;
	public UILabel my_labScore;
	public UITexture my_picture;
	
	public UISprite other_sprTrophy;
	public UISprite other_sprFlag;
	public UILabel other_labRanking;
	public UILabel other_labLevel;
	public UILabel other_labNickName;
	public UILabel other_labScore;
	public UITexture other_picture;	
	public Texture2D defalutPic;//아이콘 없을때 쓰는것	
	
	public BattleUserInfo myInfo;
	public BattleUserInfo otherInfo;
	
	
}

/// <summary>
/// Inspector bundle for a round-number banner.
/// </summary>
[System.Serializable]
public class RoundGrp
{
	public GameObject Root;
	public UILabel labRoundNum;
}

/// <summary>
/// Inspector bundle for the in-battle round display, holding my round info, an alert variant, and
/// the other player's card, log, best and break panels.
/// </summary>
[System.Serializable]
public class InBattleRoundGrp
{
	public GameObject Root;
	public GameObject RoundInfo; // 정보
	public GameObject RoundInfoAlert; // 정보
	public UILabel labRound;
	public UILabel labTime;
	public UISprite sprFishGrade;
	public UILabel labFishName;
	public UILabel labRoundAlert;
	public UILabel labTimeAlert;
	
	public GameObject OtherInfo; //상대정보
	public UITexture other_picture; //상대 이미지
	public UILabel labOtherLevel;
	public UILabel labOtherNickName;
	
	public GameObject otherLog; //상대 정보
	public UILabel labLogRound;
	public UILabel labLogTime;
	
	public GameObject otherBest; //상대 정보
	public UILabel labBestRound;
	public UILabel labBestTime;
	
	public GameObject otherBreak; //상대 정보
	
	public LogState logState;
}

/// <summary>
/// Inspector bundle for a success banner with its round number.
/// </summary>
[System.Serializable]
public class SuccGrp
{
	public GameObject Root;
	public UILabel labRoundNum;
}

/// <summary>
/// Inspector bundle for a single-play result panel, with send and retry buttons and a retry
/// countdown label, tween, flag and counter.
/// </summary>
[System.Serializable]
public class ResultGrp
{
	public GameObject Root;
	
	public UILabel labResultTxt;
	public UILabel labRoundTxt;
	public UILabel labTimeTxt;
	
	public UILabel labFishCount;
	public UILabel labFishTotalCount;
	public UILabel labTimeValue;
	public GameObject goSendButton;
	public UILabel labSendTxt;
	
	public UISprite goReTryButton;
	public UILabel labReTryTxt;
	public UILabel labReTryPrice;
	
	public GameObject goRetryTimer;
	public UILabel labRetryTimeCount;
	public bool m_bIsRetryOn = false;
	public int m_iRetryTimeCount = 0;
	public TweenScale tweenTimer;
} 
