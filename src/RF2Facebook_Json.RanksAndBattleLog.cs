/*
 * Builds and shows the fish-weight leaderboard, loads friend pictures for it, and keeps a
 * per-fight battle log, all inside a partial MonoBehaviour; it also holds a matched pair of
 * AES-256 string helpers. SetFishRankInfo merges the local player into the server list, sorts by
 * record, and fills at most five slots plus an extra slot when the player ranks lower. Rows for
 * other players start picture-download coroutines that write into their slot later. The battle log
 * follows the order InitBattleLog, then any Pause/Resume pairs and use counters, then
 * BattleLogSetResult. Most request methods store their arguments in fields before calling
 * SetJsonData with a protocol number, so those fields must be set first.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using Facebook.Unity;
using LitJson;
using System.Linq;
using JsonFx.Json;



public partial class RF2Facebook_Json : MonoBehaviour {

	public delegate void OnServerReturn(string wwwdata);

	/// <summary>
	/// Reverses AESEncrypt256: Base64-decodes the input, then decrypts with CBC and zero padding.
	/// Zero padding is not stripped, so the result can end with up to 15 NUL characters. Bad Base64
	/// throws FormatException.
	/// </summary>
	private string Decrypt256(string data_Input, string key)
	{
		RijndaelManaged aesAlg = new RijndaelManaged();
		aesAlg.KeySize = 256;
		aesAlg.BlockSize = 128;
		aesAlg.Mode = CipherMode.CBC;
		aesAlg.Padding = PaddingMode.Zeros;
		// The key string's UTF-8 bytes become the key, so their count must be a legal Rijndael key
		// length; 32 bytes matches the 256 bits set above.
		aesAlg.Key = System.Text.Encoding.UTF8.GetBytes(key);
		// Encrypt and decrypt both use this same IV, which is what lets them pair with each other.
		aesAlg.IV = new byte[16];

		ICryptoTransform decryptor = aesAlg.CreateDecryptor();
		byte[] result = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
			{
				byte[] xXml = Convert.FromBase64String(data_Input);
				cs.Write(xXml, 0, xXml.Length);
			}
			// ToArray runs only after the inner using has disposed the CryptoStream, which flushes
			// the last block into ms; reading earlier would lose it.
			result = ms.ToArray();
		}

		string decrypted = System.Text.Encoding.UTF8.GetString(result);

		return decrypted;
	}

	/// <summary>
	/// Encrypts the UTF-8 bytes of the input with the same settings as Decrypt256 and returns
	/// Base64. Zero padding adds no block to aligned input: 16 bytes gives 16 bytes of ciphertext,
	/// 24 Base64 chars, while 20 bytes pads to 32 and gives 44 chars.
	/// </summary>
	string AESEncrypt256(string data_Input, string key) {
		
		RijndaelManaged aesAlg = new RijndaelManaged ();
		aesAlg.KeySize = 256;
		aesAlg.BlockSize = 128;
		aesAlg.Mode = CipherMode.CBC;
		aesAlg.Padding = PaddingMode.Zeros;
		aesAlg.Key = System.Text.Encoding.UTF8.GetBytes (key);
		aesAlg.IV = new byte[16];

		ICryptoTransform encryptor = aesAlg.CreateEncryptor (aesAlg.Key, aesAlg.IV);
		byte[] result = null;

		using (MemoryStream ms = new MemoryStream ()) {
			
			using (CryptoStream cs = new CryptoStream (ms, encryptor, CryptoStreamMode.Write)) {
				byte[] xXml = System.Text.Encoding.UTF8.GetBytes (data_Input);
				cs.Write(xXml, 0, xXml.Length);
			}
			result = ms.ToArray();
		}
		string encrypted = Convert.ToBase64String (result);
		return encrypted;
	}

	/// <summary>
	/// Shows a Facebook user's picture in slot mFriendIdx of high_grp. A picture already cached
	/// under "f_" plus the id is used at once. Otherwise the Graph picture URL is downloaded. Only
	/// an error-free texture at least 50 pixels wide is cached and shown; any other result leaves
	/// the placeholder the caller set.
	/// </summary>
	private IEnumerator GetTexture_FacebookFriends_Rank(GameObject[] high_grp, int mFriendIdx, long longId) {
		
		string socialID = "f_" + longId.ToString ();
		long m_longId = longId;
		Texture2D tex = FriendID.GetFriendPics (socialID);
		if (tex == null) {
			using (WWW www = new WWW ("https://graph.facebook.com/" + m_longId + "/picture")) {
				yield return www;
				if (String.IsNullOrEmpty (www.error)) {
					if (www.texture != null && www.texture.width>=50) {
						FriendID.AddFriendPics (socialID, www.texture);
						high_grp [mFriendIdx].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = www.texture;
					}
				}
			}
		} else {
			high_grp [mFriendIdx].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = tex;
		}
	}

	/// <summary>
	/// Google version of the Facebook loader, keyed "g_" plus the id and done in two downloads. The
	/// first fetches the profile JSON for its image URL. The second fetches the image and runs only
	/// if the first returned no error. It uses the same 50-pixel width rule before caching and
	/// showing.
	/// </summary>
	private IEnumerator GetTexture_GoogleFriends_Rank(GameObject[] high_grp, int mFriendIdx, string googleID) {
		string socialID = "g_" + googleID;
		Texture2D tex = FriendID.GetFriendPics (socialID);
		if (tex == null) {
			string pUrl = null;
			using (WWW www = new WWW ("https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image&key=YOUR_GOOGLE_API_KEY")) {
				yield return www;
				if (String.IsNullOrEmpty (www.error)) {
					Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile> (www.text);
					pUrl = result.image.url;
				}
			}

			if (pUrl != null) {
				using (WWW www = new WWW (pUrl)) {
					yield return www;
					if (String.IsNullOrEmpty (www.error)) {
						if (www.texture != null && www.texture.width>=50) {
							FriendID.AddFriendPics (socialID, www.texture);
							high_grp [mFriendIdx].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = www.texture;
						}
					}
				}
			}
		} else {
			high_grp [mFriendIdx].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = tex;
		}
	}

	/// <summary>
	/// Comparison for List.Sort that parses each fishrecord as a float and returns -1 when a is
	/// heavier, so heavier records come first. Equal records return 0, and List.Sort is not stable,
	/// so tied rows may come out in any order.
	/// </summary>
	private static int FishRankSort(Result_6006.Result_6006_Data a, Result_6006.Result_6006_Data b)
	{
		float iA = float.Parse(a.fishrecord);
		float iB = float.Parse(b.fishrecord);
		
		if (iA == iB)
		{
			return 0;
		}
		else if (iA > iB)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	}

	/// <summary>
	/// Fills leaderboard slots from list_rank. The local player's row always uses high_grp[0].
	/// Other rows use high_grp[2], [3] and so on, so with five rows shown the array needs at least
	/// seven slots, and slot 1 stays hidden. The list is changed in place: the player may be added
	/// and their record raised.
	/// </summary>
	public void SetFishRankInfo(GameObject[] high_grp, List<Result_6006.Result_6006_Data> list_rank) {
		float mAxis_x = 144.0f;
		Vector3 pos = Vector3.zero;

		for(int hi=0;hi<high_grp.Length;hi++){
			high_grp [hi].SetActive (false);
		}

		// Until the base tutorial is finished, every slot stays hidden and nothing else runs.
		if (HelpMgr.Instance ().IsEndBaseTutorial () == false)
			return;

		int	allPlayerMyIndex = 999999;	// should set over 5
		string mynick = GameMain.Instance().NICKNAME;		// set my nick name
		// The player is matched by first name equal to the nickname. If no row matches, one is
		// added from the facebook id and m_Fish_Lbs, so the later FindIndex calls always find the
		// player.
		Result_6006.Result_6006_Data	mynickDate = list_rank.Find (t => t.firstname.Equals (mynick));
		if( mynickDate == null) {
			list_rank.Add( new Result_6006.Result_6006_Data( this.facebook_Long_Id.ToString(), mynick, this.m_Fish_Lbs.ToString(), GlobalData.Instance().login_SocialID, GlobalData.Instance().login_SocialType) );
		}
		// Counted after the possible add, so the player is included in how many rows may be shown.
		int	firstPlayerCount = list_rank.Count;

		if (this.m_Fish_Lbs != GameData.Instance().FishSize) {
			this.m_Fish_Lbs_base = this.m_Fish_Lbs = GameData.Instance().FishSize; 
		}

		allPlayerMyIndex = list_rank.FindIndex (t => t.firstname.Equals (mynick));
		float lbs = float.Parse(list_rank[allPlayerMyIndex].fishrecord);

		// A stored record below the current base weight is replaced by it, so the player never
		// ranks with less than their local best.
		if (lbs < this.m_Fish_Lbs_base) {
			float tValue = this.m_Fish_Lbs = this.m_Fish_Lbs_base;
			list_rank [allPlayerMyIndex].fishrecord = tValue.ToString();
		}

		list_rank.Sort (FishRankSort);	// sort in descending

		// Looked up again after sorting, because the sort moves the player's row.
		allPlayerMyIndex = list_rank.FindIndex (t => t.firstname.Equals (mynick));	// calculate my position
		int showList = firstPlayerCount > 5 ? 5 : firstPlayerCount;

		int obj_nomal_id = 2;
		int Highscore_index = 0;

		for (int mHighScorePosition = 0; mHighScorePosition < showList; mHighScorePosition++) {
			
			// obj_nomal_id goes up on every pass, the player's pass included. With the player at
			// position 1: position 0 uses slot 2, position 1 uses slot 0, and positions 2 to 4 use
			// slots 4, 5 and 6.
			Highscore_index = mHighScorePosition == allPlayerMyIndex ? 0 : obj_nomal_id;

			high_grp [Highscore_index].SetActive (true);
			high_grp [Highscore_index].transform.GetChild (0).FindChild ("3_lbs_Value").gameObject.GetComponent<UILabel> ().text = string.Format("{0:f2}",(float.Parse(list_rank[mHighScorePosition].fishrecord)));
			high_grp [Highscore_index].transform.GetChild (0).FindChild ("4_name_Label").gameObject.GetComponent<UILabel> ().text = list_rank [mHighScorePosition].firstname;
			high_grp [Highscore_index].transform.GetChild (0).FindChild ("4_ranking").gameObject.GetComponent<UILabel> ().text = (mHighScorePosition + 1).ToString ();

			// set for sort 
			high_grp [Highscore_index].name = string.Format ("{0:d2}_HighScore", (mHighScorePosition + 1));


			// The top row turns on the shared crown and lights only the icon whose index equals
			// the player's rank. With the player at index 2, icon 2 lights; with the player sixth
			// or lower, no icon lights.
			if (mHighScorePosition == 0) {		// rank -  number "one"
				RF2UI_Control.instance().BattleResult_grp.HighScore_MyCrown.SetActive (true);

				for (int crownIndex=0; crownIndex<5; crownIndex++) {		// Only set icon. not string
					RF2UI_Control.instance().BattleResult_grp.HighScore_MyCrownIcon [crownIndex].SetActive (crownIndex == allPlayerMyIndex);		// activate number
				}
			} else {
				// other except number one
				high_grp [Highscore_index].transform.GetChild (0).FindChild ("5_crown").gameObject.SetActive (true);
			}

			// set position
			pos.x = mHighScorePosition * mAxis_x;
			// Rows are spaced 144 units apart on x, so position 3 sits at 432.
			high_grp [Highscore_index].transform.localPosition = pos;

			if (mynick.Equals (list_rank [mHighScorePosition].firstname) == false) {
				// The placeholder goes in first; the coroutine replaces it only if its download
				// succeeds.
				high_grp [Highscore_index].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = mFriendEvent.mRF2UI_Control.Facebook_notImage;

				// soType 2 selects the Google loader with so_userid; any other value parses userid
				// as a Facebook id.
				if(list_rank[mHighScorePosition].soType == 2) {	// google
					this.StartCoroutine (GetTexture_GoogleFriends_Rank (high_grp, Highscore_index, list_rank[mHighScorePosition].so_userid));
				} else {	// facebook
					this.StartCoroutine(GetTexture_FacebookFriends_Rank(high_grp, Highscore_index, long.Parse (list_rank [mHighScorePosition].userid)));
				}

			} else {
				// The player's own row only reads the picture cache, using the same key prefixes
				// the loaders write, and falls back to the placeholder if no cached picture is at
				// least 50 pixels wide.
				string socialID = "f_" + list_rank [mHighScorePosition].userid.ToString ();
				if (list_rank [mHighScorePosition].soType == 2) { // goolge
					socialID = "g_" + list_rank [mHighScorePosition].so_userid;
				}
				Texture tex = FriendID.GetFriendPics (socialID);
				if (tex != null && tex.width >= 50) {
					high_grp [Highscore_index].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = tex;
				} else {
					high_grp [Highscore_index].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = mFriendEvent.mRF2UI_Control.Facebook_notImage;
				}
			}

			high_grp [Highscore_index].SetActive (true);
			obj_nomal_id++;
		}

		// When the player ranks sixth or lower, slot 0 shows them after the five leaders at x =
		// 720, with their real rank number. The shared crown is hidden in this case.
		if (allPlayerMyIndex >= 5 && allPlayerMyIndex < 999999) {
			high_grp [0].SetActive (true);
			high_grp [0].transform.GetChild (0).FindChild ("3_lbs_Value").gameObject.GetComponent<UILabel> ().text = string.Format("{0:f2}",(float.Parse(list_rank[allPlayerMyIndex].fishrecord)));
			high_grp [0].transform.GetChild (0).FindChild ("4_name_Label").gameObject.GetComponent<UILabel> ().text = list_rank [allPlayerMyIndex].firstname;
			high_grp [0].transform.GetChild (0).FindChild ("4_ranking").gameObject.GetComponent<UILabel> ().text = (allPlayerMyIndex+1).ToString ();
			high_grp [0].name = string.Format ("{0:d2}_HighScore", (allPlayerMyIndex+1));
			RF2UI_Control.instance().BattleResult_grp.HighScore_MyCrown.SetActive (false);
			pos.x = 5*mAxis_x;
			high_grp [0].transform.localPosition = pos;

			string socialID = "f_" + list_rank [allPlayerMyIndex].userid.ToString ();
			if (list_rank [allPlayerMyIndex].soType == 2) { // goolge
				socialID = "g_" + list_rank [allPlayerMyIndex].so_userid;
			}
			Texture tex = FriendID.GetFriendPics (socialID);
			// Unlike the row loop, this path shows any cached picture without the 50-pixel check.
			if (tex != null) {
				high_grp [0].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = tex;
			} else {
				high_grp [0].transform.GetChild (0).FindChild ("3_friend_picture").gameObject.GetComponent<UITexture> ().mainTexture = mFriendEvent.mRF2UI_Control.Facebook_notImage;
			}
		}

		// Passes the grandparent of slot 0 as the object that SpringPanel moves.
		this.StartCoroutine(Sort_High_Grp (high_grp[0].transform.parent.parent.gameObject));
	}

	/// <summary>
	/// Asks the grid to re-lay out its children on its next update, waits 0.2 seconds so that
	/// happens first, then springs the panel to a fixed offset at strength 6.
	/// </summary>
	private IEnumerator Sort_High_Grp(GameObject go){
		mFriendEvent.mRF2UI_Control.BattleResult_grp.HighScore_Grid.GetComponent<UIGrid> ().repositionNow = true;
		yield return new WaitForSeconds (0.2f);
		SpringPanel.Begin (go, new Vector3 (-234, -382, 0), 6.0f);
	}


	/// <summary>
	/// Waits one second before asking Player to set its energy alarm.
	/// </summary>
	private IEnumerator Synk_Energy_wait() {
		yield return new WaitForSeconds (1.0f);
		Player.Instance ().SetEnergyAlarm ();
	}

	public void ReqTournamentList(){

		SetJsonData (7100, false);
	}

	/// <summary>
	/// sIndex must be set before the request goes out. A tournament already in its result state
	/// requests 7107; otherwise 7103 is requested.
	/// </summary>
	public void ReqTournamentPrize(int mapIndex){
		Support.StartIndicator();
		this.sIndex = mapIndex;
		if (mFriendEvent.mRF2UI_Control.CurrentTournament.tIsResult) {
			SetJsonData (7107, false);
		} else {
			SetJsonData (7103, false);
		}
	}

	public void ReqEnterTournament(int mapIndex){
		Support.StartIndicator();
		this.sIndex = mapIndex;
		SetJsonData (7101, false);
	}

	/// <summary>
	/// Both fields are stored before 7105 is sent; tourRankingType is shared with
	/// ReqTournamentRaking.
	/// </summary>
	public void ReqMyRanking(bool isFirst, int type){
		this.isFirstRanking = isFirst;
		this.tourRankingType = type;
		SetJsonData (7105, false);
	}

	/// <summary>
	/// Stores the map and ranking type in the fields shared with ReqMyRanking, then sends 7104.
	/// </summary>
	public void ReqTournamentRaking(int mapIndex, int rankType){
		this.tourRankingMap = mapIndex;
		this.tourRankingType = rankType;
		SetJsonData (7104, false);
	}
	

	public void ReqTournamentResultList(){
		SetJsonData (7106, false);
	}







	//도우미를 끝낼때 서버에 알림.
	public void ReqHelpEnd(int num) {
		this.endHelpNum = num + 1;	// 순서는 0~8까지지만 서버쪽에선 1~9까지
		SetJsonData (4014, false);
	}

	/// <summary>
	/// Resets the battle log for a new fight. The Json_2060 object is created once and then reused,
	/// so every field that a fight can change is set again here. Starting rod and line durability,
	/// start time and reeling count go into fields that BattleLogPause and BattleLogSetResult read
	/// later.
	/// </summary>
	public void InitBattleLog() {
		if (this.BattleLogJson == null) {
			this.BattleLogJson = new Json_2060 ();
		}
		Player player = Player.Instance ();
		GameData gameData = GameData.Instance ();

		int fishid = FishManager.Instance().fishId;
		this.BattleLogJson.getSC = 0;
		this.BattleLogJson.getBucks = 0;
		// Before the base tutorial ends, fish id 10000 is logged in place of the real id.
		if (HelpMgr.Instance ().IsEndBaseTutorial () == false) {
			this.BattleLogJson.fishid = 10000;
		} else {
			this.BattleLogJson.fishid = fishid;
		}
		

		// Ids of 900 and up get zero grade, weight, big-fish flag and price. Lower ids use the
		// fish data, with weight formatted to two decimals.
		if (fishid >= 900) {
			this.BattleLogJson.fishgrade = 0;
			this.BattleLogJson.fishwe = "0";
			this.BattleLogJson.bigfishFlag = 0;
			this.BattleLogJson.fishprice = 0;
		} else {
			this.BattleLogJson.fishgrade = gameData.fishData.level;
			this.BattleLogJson.fishwe = string.Format("{0:f2}", gameData.fishData.Size);
			if (gameData.fishData.baseSize < gameData.fishData.Size) {
				this.BattleLogJson.bigfishFlag = 1;
			} else {
				this.BattleLogJson.bigfishFlag = 0;
			}
			int fishprice = 0;
			// Price is the rounded product of priceRatio, Size and TStoreRatio. Ids of 500 and up
			// double it after rounding: ratio 10, size 2.5 and store ratio 1 give 25, or 50 for
			// such an id.
			if (fishid < 500) {
				fishprice = Mathf.RoundToInt ((float)gameData.fishData.priceRatio * gameData.fishData.Size * GlobalData.Instance().TStoreRatio);
			} else {
				fishprice = Mathf.RoundToInt ((float)gameData.fishData.priceRatio * gameData.fishData.Size * GlobalData.Instance().TStoreRatio) * 2;
			}
			this.BattleLogJson.fishprice = fishprice;
		}

		long rodIndex = 0;
		long lineIndex = 0;
		long lureIndex = 0;

		rodIndex = player.GetEquippedRodData().longIndex;
		lineIndex = player.GetEquippedLineData().longIndex;
		lureIndex = player.GetEquippedLureData().longIndex;

		RodData rodData = player.GetEquippedRodData ();
		this.BattleLogJson.rodIndex = rodIndex;
		this.logStartRodDur = rodData.CurDuration;
		// Upgrade levels are logged plus one, so level 0 is sent as 1.
		this.BattleLogJson.rodUpgrade = rodData.UpgradeLevel + 1;
		LineData lineData = player.GetEquippedLineData ();
		this.BattleLogJson.lineIndex = lineIndex;
		this.logStartLineDur = lineData.CurDuration;
		this.BattleLogJson.lineUpgrade = lineData.UpgradeLevel + 1;
		this.BattleLogJson.lureIndex = lureIndex;
		this.BattleLogJson.gExp = 0;
		int mapIndex = GlobalData.Instance().GetMapID(RF2UI_Control.instance().selectMapControl.MapIndex, RF2UI_Control.instance().selectMapControl.CURR_MODE);
		this.BattleLogJson.mapIndex = mapIndex;	// in data_mapInfo_xml
		this.BattleLogJson.reeling = 0;
		this.logReeling = 0;
		if (mFriendEvent.mRF2UI_Control.m_bIsTournament){
			this.BattleLogJson.tournamentFlag = 1;
		} else{
			this.BattleLogJson.tournamentFlag = 0;
		} 
		this.BattleLogJson.powerUPFlag = 0;
		this.BattleLogJson.comboCount = 0;
		this.BattleLogJson.autoswipe = 0;
		this.BattleLogJson.item408 = 0;
		this.BattleLogJson.item409 = 0;
		// Unlike items 408 and 410, which start at 0 and are counted later, item 409 is set here
		// from the equipped state.
		if (player.UseOnePeromon) {
			this.BattleLogJson.item409 = 1;
		}
		this.BattleLogJson.item410 = 0;
		this.BattleLogJson.getitem408 = 0;
		this.BattleLogJson.getitem409 = 0;
		this.BattleLogJson.getitem410 = 0;
		// IsVIP is checked first, so a player who is both gets 1. Free VIP gets 2, and anyone else
		// gets 0.
		if (Player.Instance ().IsVIP) {
			this.BattleLogJson.vipable = 1;
		} else if (Player.Instance ().IsFreeVIP) {
			this.BattleLogJson.vipable = 2;
		} else {
			this.BattleLogJson.vipable = 0;
		}
		this.BattleLogJson.bSuccess = 0;
		this.BattleLogJson.battleTime = 0;
		GameData.Instance().BattleTime = 0;	// 배틀타임 초기화
		this.logStartTime = DateTime.Now;
		// The battle id is the start time as year then month, day, hour, minute and second in two
		// digits each, followed by the user index zero-padded to ten digits, so index 42 ends in
		// "0000000042".
		string bIndex = String.Format ("{0}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D10}", this.logStartTime.Year, this.logStartTime.Month, this.logStartTime.Day, this.logStartTime.Hour, this.logStartTime.Minute, this.logStartTime.Second, GlobalData.Instance().UserIndexID);
		this.BattleLogJson.bIndex = bIndex;
	}
	/// <summary>
	/// Adds the whole seconds since the last Init or Resume to battleTime, dropping any fraction.
	/// Each Pause should be followed by a Resume before the next Pause; otherwise the same interval
	/// is added twice.
	/// </summary>
	public void BattleLogPause() {
		if (this.BattleLogJson == null) {
			return;
		}
		DateTime changeTime = DateTime.Now;
		TimeSpan ts = changeTime - this.logStartTime;
		this.BattleLogJson.battleTime += (long)ts.TotalSeconds;
	}
	public void BattleLogResume() {
		if (this.BattleLogJson == null) {
			return;
		}
		// Restarts the interval that the next Pause or SetResult measures.
		this.logStartTime = DateTime.Now;
	}
	/// <summary>
	/// This and the following counters and flags need InitBattleLog to have run first; unlike Pause
	/// and Resume, they do not check for null.
	/// </summary>
	public void BattleLogUseItem408() {
		this.BattleLogJson.item408 += 1;
	}
	public void BattleLogUseItem410() {
		this.BattleLogJson.item410 += 1;
	}
	public void BattleLogUsePowerup() {
		this.BattleLogJson.powerUPFlag = 1;
	}
	public void BattleLogUseCombo() {
		this.BattleLogJson.comboCount += 1;
	}
	public void BattleLogAutoSwipe() {
		this.BattleLogJson.autoswipe = 1;
	}
	/// <summary>
	/// Accumulated as a float and truncated to an int only in BattleLogSetResult.
	/// </summary>
	public void BattleLogReeling(float cnt) {
		this.logReeling += cnt;
	}
	public void BattleLogFailCause(int kind) {
		this.m_iLogFailCause = kind;
	}
	/// <summary>
	/// Ends the log for the fight: it copies the rewards and stores durability used as 1 + start -
	/// current, truncated, so a start of 100 and a current of 97.5 give 3. It then adds the time
	/// since the last Init or Resume and writes the reeling total.
	/// </summary>
	public void BattleLogSetResult(int result, int getCoin, int getBucks, int fishid, float fishlbs, int exp, int m408, int m409, int m410) {
		this.BattleLogJson.bSuccess = result;
		this.BattleLogJson.getSC = getCoin;
		this.BattleLogJson.getBucks = getBucks;
		this.BattleLogJson.gExp = exp;
		Player player = Player.Instance ();

		this.BattleLogJson.getitem408 = m408;
		this.BattleLogJson.getitem409 = m409;
		this.BattleLogJson.getitem410 = m410;

		float curDur = 0;
		RodData rodData = player.GetEquippedRodData ();
		curDur = rodData.CurDuration;

		this.BattleLogJson.rodDur = (int)(1 + this.logStartRodDur - curDur);
		LineData lineData = player.GetEquippedLineData ();
		curDur = lineData.CurDuration;
		this.BattleLogJson.lineDur = (int)(1 + this.logStartLineDur - curDur);

		DateTime changeTime = DateTime.Now;
		TimeSpan ts = changeTime - this.logStartTime;
		this.BattleLogJson.battleTime += (long)ts.TotalSeconds;

		// 배틀타임을 다음 피쉬에 넘김.
		GameData.Instance().BattleTime = this.BattleLogJson.battleTime;

		this.BattleLogJson.reeling = (int)this.logReeling;
	}

	//낚시 끝나고 리필버튼 누르면 실행.
	public void SendRecoverLure() {
		Support.StartIndicator ();
		SetJsonData (5010, false);
	}


	// 해당 유저의 구독여부로 최신 회원권 여부를 변경시킴
	public void SetSyncMembership(){
		SetJsonData (6014, false);
	}

	// 쪽지 읽지 않은 갯수.
	public void CheckMessageCount() {
		SetJsonData (2070, false);
	}

	// AlbumQuest 데이터 받아오기.
	public void ReqAlbumQuest() {
		Support.StartIndicator ();
		// Shares protocol 4015 with CheckAlbumQuest; the flag, not the number, tells the two
		// requests apart, and only this one shows the indicator.
		m_bIsCheckAlbumQuest = false;
		SetJsonData (4015, false);
	}

	public void CheckAlbumQuest() {
		m_bIsCheckAlbumQuest = true;

		SetJsonData (4015, false);
	}
	

	//퀘스트를 완료했다고 보낸다.
	public void SendDoneAlbumQuest(int fID, int selItemIndex) {
		// Both values are stored before the 4016 request is sent.
		this.m_iAlbumQuestFishID = fID;
		this.m_iAlbumQuestItemIndex = selItemIndex;

		SetJsonData(4016, false);
	}

	// facebook ID를 전할때 쓰이는 값을 전달한다.
	public long getFacebookID(){
		return facebook_Long_Id;
	}


	//지역별명소 퀘스트 목록을 가져온다.
	public void Game_SpotAlubmQuestList() {
		SetJsonData (4017, false);
	}
	// 지역별명소의 qIDIndex 퀘스트를 완료했다고 서버로 보낸다.
	public void SendSpotAlbumDone(int qIndex) {
		// The quest index must be stored before 4018 is sent.
		this.m_iSpotAlbumeDoneIndex = qIndex;
		SetJsonData(4018, false);
	}

	// 지역별명소의 인덱스 값으로. GET 할 피쉬 리스트를 요청.
	public void ReqSpotAlbumCatchFish(int mapIndex) {
		// The map index must be stored before 4019 is sent.
		this.m_iSpotAlbumeMapIndex = mapIndex;
		SetJsonData(4019, false);
	}


	// 구매한 유료상품의 정보를 서버에 보낸다.
	public void SendBuyCompleteCashItem() {
		// The editor and Android send 8001 and iPhone sends 8002; any other runtime platform sends
		// nothing.
		if (Application.isEditor == true) {
			SetJsonData (8001, false);
		} else if (Application.platform == RuntimePlatform.Android) {
			SetJsonData (8001, false);	
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			SetJsonData (8002, false);
		}
	}
	public void SendBuyCompleteSpecialPackage() {
		// Same platform split as SendBuyCompleteCashItem, using 8004 for the editor and Android
		// and 8005 for iPhone.
		if (Application.isEditor == true) 
		{
			SetJsonData (8004, false);
		}
		else if (Application.platform == RuntimePlatform.Android ) 
		{
			SetJsonData (8004, false);
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			SetJsonData (8005, false);
		}
	}

	// 서버에서 코인과 벅스를 너무 많이 가졌다고 판단한 이유로 롤백을 했을 때 그걸 클라로 전달하기 위한 프로토콜.
	public void CancelUpdate() {
		// Both flags are set before protocol 2020 is requested.
		bBlackOrMain = false;
		Support.StartIndicator ();
		m_bAdCheckInit = true;
		SetJsonData (2020, false);
	}


	// 챔피언리그에서 탑랭커 정보를 가져옴
	public void GetChampTopRankerList(){
		SetJsonData (7303, false);
	}

	// 진행중인 미션 가져옴
	public void GetNowPlayMission() {
		SetJsonData (2090, false);
	}

	#region 치팅감지 로그 전송
	/// <summary>
	/// 서버에 회원님의 계정으로 치팅하셨습니다. 라는 로그를 남김. 
	/// </summary>
	/// <param name="msg">Message.</param>
	public void SendCheatingMsg(string msg){
		// The message is stored in detect_cheating_msg before 2093 is sent.
		detect_cheating_msg = msg;
		SetJsonData (2093, false);
	}
	#endregion

}
/// <summary>
/// Groups the battle-result screen's UI references so they can be assigned in the inspector.
/// SetFishRankInfo reaches HighScore_MyCrown and HighScore_MyCrownIcon through this group and
/// lights icons 0 to 4, so that array needs at least five entries. Sort_High_Grp reads a UIGrid
/// component from HighScore_Grid.
/// </summary>
[Serializable]
public class Class_BattleResult_grp{
	// Result Base
	public GameObject[] Result_Panel_grp;
	//Tank
	public UIProgressBar Tank_ProgressBar;
	public GameObject[] goTankIcon;
	public UILabel Level_Value;
	public UILabel Capacity_Value;
	public UISprite	sprGradeTank;
	public UISprite	sprGradeLimit;
	public GameObject goUpgrade;
	public GameObject goMaxLevel;
	public GameObject Upgrade_btn_coins;
	public GameObject Upgrade_btn_bucks;
	public UILabel Upgrade_Coins_Value;
	public UILabel Upgrade_Bucks_Value;
	//Fish Info
	public UILabel FishName_Label;
	public UILabel FishName_Label2;
	public GameObject NewFish_icon;
	public GameObject NewRecord_icon;
	public UILabel NewFish_Bucks_value;
	public UILabel NewRecord_Coins_value;
	public GameObject FishPoint;
	public UILabel BestWeight_value;
	public UILabel Weight_value;
	public UILabel Weight_lbs_label;
	public GameObject[] Grade_grp;
	//Catch Item
	public UILabel CatchItem_Label;
	public UILabel CatchItem_Info_Label;
	public GameObject GO_Get_Sprite;
	public UILabel Get_Buck_value;
	public GameObject CatchItem_FishPoint;
	//TankClean
	public GameObject CleanSea_Sprite;
	public UILabel CleanSea_Coin_Value;
	//Effect
	public iTween_Result_Fish iTween_Result_fish;
	public iTween_Result iTween_Result_item;

	//Exp
	public UILabel Exp_Value;
	public UILabel Time_Value;
	public UISlider Exp_Bar_Slider;
	public UILabel Exp_Lv;
	
	//순위
	public GameObject[] HighScore_grp;
	public GameObject HighScore_Root;
	public GameObject HighScore_Grid;

	public GameObject HighScore_MyCrown;
	public GameObject[] HighScore_MyCrownIcon;
	
	//Exp Fish Sprite
	public Transform Exp_sprite;
	public UILabel ErrorMsg_Label;

	public GameObject Tournament_Rank;
	
	public GameObject AD_FreeBucks_btn;
	public GameObject Replay_watch_btn;
	public GameObject Aqua_btn;
	public UISprite sprAquaGrade;

	public UILabel Price_Label;
	public UISprite Result_BG;
	public GameObject FrontPanel;

	public Transform TrReleaseBtn;
	public GameObject BlockCollider;

	public GameObject GoWorldRank;
	public UILabel World_Rank;
	public GameObject World_Rank_up;
	public GameObject World_Rank_down;
	public GameObject GoRivalRank;
	public GameObject goTankFull;
	public GameObject[] goBtnTankIcon;
	public UISprite	sprBtnTankGrade;

	public GameObject TapRivalRankDeActive;
	public GameObject TapRivalRankActive;
	
	public GameObject TapFriendRankDeActive;
	public GameObject TapFriendRankActive;

	public GameObject Btn_Share;
}

/// <summary>
/// Groups the fish-tank screen's UI references for assignment in the inspector.
/// </summary>
[Serializable]
public class Class_FishTank_grp{
	public UIProgressBar	ProgressBar;
	public GameObject[]	goFishTank;
	public UISprite sprGradeLimit;
	public UISprite sprNextGradeLimit;
	public UISprite sprGradeCurrent;
	public UISprite sprGradeBest;
	public UISprite sprGradeTank;
	public GameObject goMaxUpgrade;
	public GameObject goUpgradeInfo;
	public UILabel Gauge_value;
	public UILabel Level_Value;
	public UILabel Capacity_Value;
	public UILabel Capacity_Next_Value;

	public GameObject Upgrade_btn_conis;
	public GameObject Upgrade_btn_bucks;
	public UILabel Upgrade_Coins_Value;
	public UILabel Upgrade_Bucks_Value;

	public UILabel FishName_Label;
	public UILabel Index_value;
	public UILabel Weight_Value;
	public UILabel BestWeight_Value;
	public UILabel Price_value;
	public GameObject FishPoint;
	public GameObject BigFish_icon;
	public GameObject RareFish_icon;

	public GameObject ToAquaBtn;

	public GameObject goToAqua;

	public GameObject goDummyFishIcon;
	public GameObject goRecordGrp;
	public GameObject goPriceGrp;
	public GameObject goBtnSell;
}

/// <summary>
/// Groups the player-info panel's labels, bar and trophy objects for the inspector.
/// </summary>
[Serializable]
public class Class_PlayerInfo_grp{
	public GameObject[]	Trophy_grp;
	public UILabel Rank_Label;
	public UILabel RankLV_Label;
	public UILabel playerSTR;
	public UILabel playerTEN;
	public UILabel playerName;
	public UISprite Player_Exp_bar;
	public UILabel EXP_Value;
	public UILabel TotalEXP_Value;
}

/// <summary>
/// Groups the map-select screen's references, with parallel arrays for normal and extended maps and
/// the tweens used when switching mode.
/// </summary>
[Serializable]
public class Class_SelectMap_grp{
	public GameObject[] Nor_Map;
	public GameObject[] Ex_Map;
	
	public UISprite[] Nor_gauge_bar;
	public UILabel[] Nor_Complete_Label;
	public UILabel[] Nor_Rank_Label;

	public UISprite[] Ex_gague_bar;
	public UILabel[] Ex_Complete_Label;
	public UILabel[] Ex_Rank_Label;

	public ParticleSystem ModeChange_Particle;
	public TweenPosition[] ModeChange_NorMap_TP;
	public TweenPosition[] ModeChange_ExMap_TP;
	public TweenScale[] ModeChange_NorMap_TS;
	public TweenScale[] ModeChange_ExMap_TS;
	public TweenColor[] ModeChange_NorMap_TC;
	public TweenColor[] ModeChange_ExMap_TC;

	public GameObject UnlockRank_grp;
	public UILabel UnlockRank_Label;
	public UISprite UnlockRank_Sprite;
}
[Serializable]
public class Class_SelectMap_grp_new{
	public GameObject[] Map;
}
/// <summary>
/// Holds the preparation screen's fishing buttons and its window component.
/// </summary>
[Serializable]
public class Class_Prepare_grp{
	public GameObject go_btn_gofishing;
	public GameObject go_btn_gofishing_rival;

	public PrepareWindow_New m_PrepareWindow;
}

/// <summary>
/// Groups the fight HUD's references: tension gauge, distance labels, help highlights, quick-item
/// slot and fever gauge.
/// </summary>
[Serializable]
public class Class_TensionGauge_grp{
	public UILabel Lable_Fish_HP;

	public UISprite Tension_gauge;

	public GameObject Tansion_redCircel;

	public GameObject[] FishGarde_grp;
	
	public UILabel Lable_Ft;
	public UILabel Lable_FishName;
	public UILabel Lable_Limit_Ft;
	public TweenColor Limit_TweenColor;
	public GameObject Meter_grp;
	public UILabel Label_Meter_Ft;

	public GameObject Tension_warning;
	public CrazyIndicate crazyIndicator;

	public GameObject HelpFocus;
	public GameObject HelpFocus_Tension;
	public GameObject HelpFocus_Fever;

	public BattleQuickItem QuickItemSlot;
	public UISprite[] SprIndicateFish;

	public GameObject GoSetTheHookBar;
	public FeverGauge FeverGauge;
	public GameObject FeverGaugeSliderEff;
	public GameObject FeverDrag;
	public VFX_SetTheHook_GaugeFull FeverGaugeFullGrp;
}

/// <summary>
/// Plain data for one friend who can be invited: name, invite token, picture URL and texture, and
/// whether they are invited.
/// </summary>
public class InvitableFriends {
	public string name;
	public string InviteToken;
	public string Pic_Url;
	public bool isInvite;
	public Texture Facebook_profile;     
}
