/*
 * Fills one row of the rival ranking list from a RivalRankData record and manages that row's
 * battle controls and profile picture. SetInfo must run first: it stores the record and the
 * caller's own ranking, which SetButtonView, the click handlers and the battle-state methods later
 * read and change. Text, colors, trophy and reward icons are set in one pass, then SetButtonView
 * shows at most one battle button on rival rows. The picture starts as the default texture and is
 * replaced by a cached or downloaded image from a coroutine chosen by the record's social type.
 */
using UnityEngine;
using System.Collections;

public class RivalRankItem : MonoBehaviour
{
	// 랭킹, 레벨, 닉네임, 점수, 보상직접입력
	public UISprite sprTrophy;
	public UISprite sprFlag;
	public UILabel labRanking;
	public UILabel labLevel;
	public UILabel labNickName;
	public UILabel labScore;
	
	public UILabel labRewardCount;
	public GameObject rewardIconBucks;
	public GameObject rewardIconCoins;
    
    public GameObject goEndBattleWin;   // 12:30 2017-05-30
    public GameObject goEndBattleLose;  // 12:30 2017-05-30
    public GameObject gpEndBattleDraw;  // 12:30 2017-05-30

    // 배틀 관련
    public GameObject[] BattleBtn;
	public UILabel[] labBattle;
	
	/// <summary>
	/// Gold text color for ranks 1 to 3; myColor below marks the local player's own row and takes
	/// precedence over it.
	/// </summary>
	Color top3Color = new Color(1.0f, 228.0f / 255.0f, 116.0f / 255.0f, 1.0f);
	Color myColor = new Color(124.0f / 255.0f, 217.0f / 255.0f, 1.0f, 1.0f);
	
	// 유저 사진
	public UITexture picture;
	public Texture2D defalutPic;
    
    //2018.11.15 닉네임 누르면 친구장비로 보기
    string mStrUserNickName = null;
    
    // 2018.11.30 배틀 구현
    long facebookID; // FaceBookID
    /// <summary>
    /// Record shown by this row; the battle-state methods change its battleKind in place and redraw
    /// from it.
    /// </summary>
    RivalRankData rData;
    /// <summary>
    /// Ranking of the local player, passed along with the rival's ranking when a battle is started.
    /// </summary>
    int m_iMyRanking = 0;


    /// <summary>
    /// May be called again on the same row with new data, so each visual it uses is overwritten
    /// here and coroutines started for the previous data are stopped below.
    /// </summary>
    public void SetInfo(RivalRankData rankData, int myRanking, RivalViewKind viewKind) {
        rData = rankData;
        m_iMyRanking = myRanking;

		int ranking = rData.ranking;
		
        labRanking.text = ranking.ToString();
        labLevel.text = "LV " + rData.userLv;
        mStrUserNickName = rData.nickName;
        labNickName.text = mStrUserNickName;
		labScore.text = rData.score + " P";
		
		sprFlag.spriteName = RF2UI_Control.instance().m_UI_SystemFont.GetAlpha2Code(rData.country);
		
		// 배틀버튼 끄고 시작
		for (int i=0; i<BattleBtn.Length; ++i) {
			// All battle buttons start hidden, so a reused row shown for the player's own entry or
			// another view kind shows none.
			BattleBtn[i].SetActive(false);
		}
		
		labBattle[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(28);
		labBattle[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(29);
		labBattle[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(30);
		labBattle[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(1);
		
		{
			string name = string.Empty;
			Color labColor = Color.white;
			
			// Ranks 1 to 20 get a trophy: ranks 1 to 3 use "champs_tro" plus rank minus one (rank
			// 2 gives "champs_tro1"), 4 to 10 use "champs_tro3" and 11 to 20 "champs_tro4"; lower
			// ranks hide the trophy.
			if (ranking <= 20) {
				if (ranking < 4) {
					name = "champs_tro" + (ranking-1);
					labColor = top3Color;
				}
				else if (ranking < 11) {
					name = "champs_tro3";
				}
				else if (ranking < 21) {
					name = "champs_tro4";
				}
				
				// Assigns only when the name differs, so refreshing a row with the same rank
				// leaves the sprite untouched.
				if (sprTrophy.spriteName != name) {
					sprTrophy.spriteName = name;
				}
				sprTrophy.gameObject.SetActive(true);
			}
			else {
				sprTrophy.gameObject.SetActive(false);
			}
			
			// The player's own row is matched by nickname; it gets the own color, registers this
			// record with the rival manager as the player's side of a battle result, and gets no
			// battle button.
			if (rData.nickName == GameMain.Instance ().NICKNAME) {
				labColor = myColor;
				RF2UI_Control.instance().rival_Manager.SetBattleResultUserInfo(true, rData);   // 12:30 2017-05-30 내 정보 저장해둬야함.
            }
            else if (viewKind == RivalViewKind.RivalRank) {
				SetButtonView();
			}
			
			labRanking.color = labColor;
			labLevel.color = labColor;
			labNickName.color = labColor;
		}
		
		{
			// 보상 갯수가 0이면 감추기
			if (rData.rewardCount == 0 || rData.score == 0) {
                // A row with a zero reward count or zero score shows no count label.
                labRewardCount.gameObject.SetActive(false);
            }           
            else {
                // Reward ID 901 shows the bucks icon and any other ID the coins icon.
                if (rData.rewardID == 901) {
                    //캐쉬
                    rewardIconBucks.SetActive(true);
                    rewardIconCoins.SetActive(false);                    
                }
                else {
                    //골드
                    rewardIconBucks.SetActive(false);
                    rewardIconCoins.SetActive(true);                    
                }

                labRewardCount.text = "X " + rData.rewardCount;
				labRewardCount.gameObject.SetActive(true);
			}
		}		
		
		facebookID = rData.userid;
		//사진 기본으로 지우고 사진이면 다운,  서버가 아니면 디폴트로 세팅
        picture.mainTexture = defalutPic;
		
		// Stopping earlier coroutines keeps a download started for previous data from overwriting
		// this row's picture after the row is reused.
		StopAllCoroutines();
        
		// Social type 1 loads by the numeric user id through SetFacebookPicture, type 2 by
		// so_userid through SetGooglePicture; any other type keeps the default picture.
		if(rData.soType == 1) {
			StartCoroutine(SetFacebookPicture());
		}else if(rData.soType == 2) {
			StartCoroutine(SetGooglePicture(rData.so_userid));
		}
	}
	
	/// <summary>
	/// Hides every battle button, then shows the one for rData.battleKind: CanBattle uses index 0,
	/// ReceiveBattle 1, RequestBattle 2, ViewResult 3, and the three ended states index 4 together
	/// with their win, lose or draw marker.
	/// </summary>
	void SetButtonView()
	{
		for (int i=0; i<BattleBtn.Length; ++i) {
			BattleBtn[i].SetActive(false);
		}

		// The own row and rows shown inside the battle scene keep all buttons hidden.
		if (rData.nickName == GameMain.Instance().NICKNAME || GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle) {
            // 12:30 2017-05-30 배틀씬으로 진입했을경우에는 라이벌 배틀버튼이 없도록하는것
            return;
		}
		else {
			if (rData.battleKind == RivalBattleKind.CanBattle) {
				BattleBtn [0].SetActive (true);
			}else if (rData.battleKind == RivalBattleKind.RequestBattle) {
				BattleBtn [2].SetActive (true);
			}else if (rData.battleKind == RivalBattleKind.ReceiveBattle) {
				BattleBtn [1].SetActive (true);
            }
            else if (rData.battleKind == RivalBattleKind.ViewResult) { // 12:30 2017-05-30
                BattleBtn [3].SetActive (true);
            }
            // 12:30 2017-05-30
            else if (rData.battleKind == RivalBattleKind.EndBattle_WIN) { 
                goEndBattleWin.SetActive(true);
                goEndBattleLose.SetActive(false);
                gpEndBattleDraw.SetActive(false);
                BattleBtn [4].SetActive (true);
            }
            // 12:30 2017-05-30
            else if (rData.battleKind == RivalBattleKind.EndBattle_Lose) { 
                goEndBattleWin.SetActive(false);
                goEndBattleLose.SetActive(true);
                gpEndBattleDraw.SetActive(false);
                BattleBtn [4].SetActive(true);
            }
            // 12:30 2017-05-30
            else if (rData.battleKind == RivalBattleKind.EndBattle_Draw) {
                goEndBattleWin.SetActive(false);
                goEndBattleLose.SetActive(false);
                gpEndBattleDraw.SetActive(true);
                BattleBtn [4].SetActive(true);
            }
        }
	}
	
	/// <summary>
	/// Looks the picture up in the FriendID cache under "f_" plus the id; on a miss it downloads
	/// from the Graph API picture endpoint, caches and shows it on success, and leaves the default
	/// picture on error.
	/// </summary>
	IEnumerator SetFacebookPicture() {
		string socialID = "f_" + facebookID.ToString();
		var tex = FriendID.GetFriendPics(socialID);
		if (tex == null) {
			picture.mainTexture = defalutPic;
			using (WWW www = new WWW("https://graph.facebook.com/" + facebookID + "/picture")) {
				yield return www;
				if (string.IsNullOrEmpty(www.error)) {
					FriendID.AddFriendPics(socialID, www.texture);
					picture.mainTexture = www.texture;
				}
			}
		}
		else {
			picture.mainTexture = tex;
		}
	}
	
	/// <summary>
	/// On a cache miss this takes two requests: the profile lookup returns JSON whose image URL is
	/// then downloaded; a failure at either step leaves the default picture set by SetInfo. Results
	/// are cached under "g_" plus the id.
	/// </summary>
	IEnumerator SetGooglePicture(string googleID) {
		string socialID = "g_" + googleID;
		var tex = FriendID.GetFriendPics(socialID);
		if (tex == null) {
			string pUrl = null;
			using (WWW www = new WWW("https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image&key=YOUR_GOOGLE_API_KEY")) {
				yield return www;
				
				if (string.IsNullOrEmpty(www.error)) {
					Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile> (www.text);
					pUrl = result.image.url;
				}						
			}
			
			if (pUrl != null) {
				using (WWW www = new WWW(pUrl)) {
					yield return www;
					if (string.IsNullOrEmpty(www.error)) {
						FriendID.AddFriendPics(socialID, www.texture);
						picture.mainTexture = www.texture;
					}
				}
			}
		}
		else {
			picture.mainTexture = tex;
		}
		
	}
	
	// 2018.11.15 예비코드
	public void OnClickEquipInfo() {
		RF2UI_Control.instance().popup_control.ShowFriendEquip(mStrUserNickName);
	}

    //배틀이 종료되었다.
    public void EndViewResult(int winFlag) {
        if (winFlag == 0)               //  12:30 2017-05-30 // winFlag == 0 패배
            rData.battleKind = RivalBattleKind.EndBattle_Lose;
        else if (winFlag == 1)          // winFlag == 1  승리
            rData.battleKind = RivalBattleKind.EndBattle_WIN;
        else if (winFlag == 2)          // winFlag == 2  무승부
            rData.battleKind = RivalBattleKind.EndBattle_Draw;

        SetButtonView();
        RivalPopup.Instance.ChangeViewResult(rData.nickName, winFlag);  //  12:30 2017-05-30 배틀 결과보자마자 배틀 승패를 보여줘야함.
    }

    /// <summary>
    /// Moves the battle state only if it currently equals beforeKind, so an update meant for
    /// another state is ignored; does nothing before SetInfo has set rData.
    /// </summary>
    public void ChangeBattleKind(RivalBattleKind beforeKind, RivalBattleKind nextKind) {
        if (rData != null && rData.battleKind == beforeKind) {
            rData.battleKind = nextKind;
            SetButtonView();
        }
    }

	#region 배틀 관련
	/// <summary>
	/// Dispatches by the clicked button's GameObject name: sending and accepting a battle both
	/// register this rival and start the battle with both rankings, viewing a result requests the
	/// final result for this row, and other names do nothing.
	/// </summary>
	public void OnClickBattle(GameObject go) {
		RivalManager rManager = RF2UI_Control.instance().rival_Manager;
		
		switch(go.name) {
		case "227_Battle_btn":		// 배틀 요청
			rManager.SetBattleResultUserInfo(false, rData);
			rManager.GoRivalBattle(mStrUserNickName, m_iMyRanking, rData.ranking);
			break;
		case "227_Battle_Receive_btn":	// 배틀 수락
			rManager.SetBattleResultUserInfo(false, rData);
			rManager.GoRivalBattle(mStrUserNickName, m_iMyRanking, rData.ranking);
			break;
        case "227_BattleResult_btn":    // 배틀 결과보기    12:30 2017-05-30
			rManager.SetBattleResultUserInfo(false, rData);
			rManager.SendRequestFinalResult(this.gameObject);
			break;
		}
	}
	#endregion
}
