/*
 * Declares serializable holders so the Inspector can wire up the match result screen. WinGrp
 * groups both players' boards, the win, lose and draw effects, the round and time labels, and the
 * point labels. UserInfo holds each player's flag, level, name, picture and earned points. None of
 * these holders contain any behavior.
 */
using UnityEngine;

[System.Serializable]
public class FishCuontLight{
	public GameObject go;
	public TweenScale ts;
	public TweenAlpha ta;
}

[System.Serializable]
public class UserInfo {
	public UISprite sprFlag;
	public UILabel labLevel;
	public UILabel labNickName;
	public UITexture picture;
	
	public UILabel labGetPoint;
	public UILabel labGetGotchaPoint;
}

[System.Serializable]
public class WinGrp{
	public GameObject Root;
	
	public TweenPosition myBoardTP;
    public GameObject myBoarLight;
	
	public GameObject myRoundTxtInfo;
    /// <summary>
    /// Each light pairs an object with its own scale and alpha tweens.
    /// </summary>
    public FishCuontLight[] myFishCount;

    public UserInfo myInfo;
	
	
	public TweenPosition otherBoardTP;
    public GameObject otherBoarLight;
	
	public GameObject otherRoundTxtInfo;
    public FishCuontLight[] otherFishCount;
	
    public UserInfo otherInfo;
	
	public GameObject goWinOn;
	public TweenScale leftWingTS;
	public TweenScale rightWingTS;
	public UISprite[] sprWingLeft;
	public UISprite[] sprWingRight;
	public GameObject goWinEff;
	
	public GameObject goLoseOn;
	public GameObject goLoseEff;
	public GameObject goLoseTxt;
	
	public GameObject goDrawEff;
	public GameObject goDrawTxt;

	public UILabel labMyRound;
	public UILabel labMyTime;
	public UILabel labOtherRound;
	public UILabel labOtherTime;

	public UILabel labWinGetPoint;
	public UILabel labLoseGetPoint;

	public UILabel labWinGetGotchaPoint;
	public UILabel labLoseGetGotchaPoint;
	
	public GameObject goGotchPointWin;
	public GameObject goGotchPointLose;
	
	public GameObject[] initScale;
	
	public UI2DSprite[] spr2d_ininAlpah_0;
	public UISprite[] spr_initAlpha_1;
	public UILabel[] lab_initAlpha_1;
}
