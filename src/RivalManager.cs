/*
 * Tracks the player's rival-league standing and runs the rival battle flow from the map screen.
 * UpdateRivalGroupInfo stores group, rank, points and end time, derives a RivalState, and
 * SetRivalGrp switches the visible panel; its Rival branch reads the reward table, so the
 * RequestRewardData response must have arrived first. While the map menu is active, Update shows a
 * countdown and, once the end time passes, asks for a message check a single time per info update.
 * Battle methods send numbered server requests whose callbacks fill the fish list, user info and
 * win/lose data, and the catch and fail calls record round and time for the result request.
 */
using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Derived in UpdateRivalGroupInfo: NoRival when the group is 0, WaitResult when the rank is -1,
/// otherwise Rival.
/// </summary>
public enum RivalState
{
	NoRival,
	WaitResult,
	Rival
}

/// <summary>
/// Stored in rivalOpenView just before a RivalPopup prefab is added; in this class only RivalRank,
/// Result and Desc are assigned.
/// </summary>
public enum RivalViewKind
{
	None,
	RivalRank,
	RivalRanking,
	RivalBattle,
	RivalLog,
	Result,
	Desc,
	WorldRank,
	LastBattle,
	ChangeLeague,
	TodayLeague,
	WaitRsult,
}

public class RivalManager : MonoBehaviour {

	public RivalBattlFinalResult rivalBattleWinLose;

	public UILabel labMyRank;
	public UILabel labRemainTime;

	public UISprite sprLeagueIcon;

	public UILabel labPossEnterTxt;
	public UILabel labWaitResultTxt;

	public GameObject goRivalInfo;
	public GameObject goRivalNotYet;
	public GameObject goRivalWait;

	/// <summary>
	/// Milliseconds since the Unix epoch, compared with DateTime.UtcNow in Update and IsRivalTime.
	/// </summary>
	private long rivalEndTime;
	private int rivalTimes;

	private int rivalGroup;
	private int rivalRank;
	/// <summary>
	/// Previous rank saved by UpdatePoint so callers can compare through getMyRankingBefore; a
	/// group update sets it equal to the current rank.
	/// </summary>
	private int rivalRankBefore;
	private int rivalResult;
	private int rivalPoint;
	private int getLastPoint;

	/// <summary>
	/// Set by ShowResult and cleared by each group update, so IsCheckResult returns true once per
	/// pending result.
	/// </summary>
	private bool m_bIsCheckResult = false;

	/// <summary>
	/// Index of the first groupIDX boundary at or above rivalGroup; it picks the league icon and
	/// myGroupReward.
	/// </summary>
	private int myLeagueGrade;
	private GroupRewardInfo myGroupReward;

	private int m_iCurrentReward;
	private int m_iCurrentRewardCount;

	private Result_7404 rewardData;
	public bool IsInitRival = false;


	//보상데이타 정리
	System.Collections.Generic.List<RivalRewardData> allRewardList = null;

	//팝업 오픈 뷰 상태
	public RivalViewKind rivalOpenView;

	/// <summary>
	/// TimerOn stays false until the first group update, so Update shows no countdown before then.
	/// </summary>
	private bool TimerOn;
	/// <summary>
	/// True blocks the expiry check, so CheckMessageCount fires only once until
	/// UpdateRivalGroupInfo clears it again.
	/// </summary>
	private bool IsReflashInfo;

	private RivalState rivalState;

	bool m_bIsRivalBattle = false;
	public bool IsRivalBattle
	{
		get { return m_bIsRivalBattle; }
		set { m_bIsRivalBattle = value; }
	}
	public string battle_requestNickName;
	private Result_7405 rivalBattleData;
	public int battleUseEnergy;

	public bool currentBattleViewVS;
	public int currentBattle_Round;
	public float currentBattle_Time;
	public int[] currentBattlFishList;

	public int currentBattleMyRanking;
	public int currentBattleOtherRanking;

	//배틀 중간에 클라가 비정 상일경우
	//오류가 많아서 Round랑 Time을 밑에꺼로 교체
	public int currentBattleLastRound;
	public int currentBattleLastTime;
	public int currentBattleLogTime;
	public int currentBattleRetryCount;

	public RivalBattleResultData rBattleWinLoseData;
	public BattleUserInfo battleResultMyInfo;
	public BattleUserInfo battleResultOtherInfo;

	AudioSource audio;
	public AudioClip[] audioClip;

	/// <summary>
	/// Object that asked for the final result; EndViewFinalResult notifies its RivalRankItem and
	/// then clears it.
	/// </summary>
	GameObject ViewResultSender = null;

	/// <summary>
	/// Starts in NoRival with the timer off and IsReflashInfo set, so Update does nothing until
	/// group info arrives.
	/// </summary>
	private void Awake()
	{
		audio = GetComponent<AudioSource>();
		rivalState = RivalState.NoRival;

		m_bIsCheckResult = false;
		IsReflashInfo = true;
		TimerOn = false;
	}

	// rival
	public void UpdateRivalGroupInfo(int rGroup,int rRank,int rPoint,int rResult,int rTimes,long rEndTime)
	{
		// Clearing these re-arms both the expiry check and the result check for the new group
		// data.
		m_bIsCheckResult = false;
		IsReflashInfo = false;
		TimerOn = true;

		rivalGroup = rGroup;
		rivalRank = rRank;
		rivalRankBefore = rivalRank;
		rivalPoint = rPoint;
		rivalResult = rResult;
		rivalTimes = rTimes;
		rivalEndTime = rEndTime;

		// Example: group 5 with rank -1 gives WaitResult; group 0 gives NoRival whatever the rank.
		if ( rivalGroup== 0 )
			rivalState = RivalState.NoRival;
		else if ( rivalRank == -1 )
			rivalState = RivalState.WaitResult;
		else
			rivalState = RivalState.Rival;

		SetRivalGrp();
	}

	public void SetRivalGrp()
	{
		if (rivalState == RivalState.NoRival)
		{
			goRivalInfo.SetActive(false);
			goRivalWait.SetActive(false);
			goRivalNotYet.SetActive(true);
			labRemainTime.gameObject.SetActive(true);
			labPossEnterTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(11); //라이벌전 시작까지
		}
		else if(rivalState == RivalState.WaitResult)
		{
			goRivalInfo.SetActive(false);
			goRivalWait.SetActive(true);
			goRivalNotYet.SetActive(false);
			labRemainTime.gameObject.SetActive(true);
			labWaitResultTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(12); //라이벌전 결과 확인 중...
		}
		else if (rivalState == RivalState.Rival)
		{
			labMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@",rivalRank.ToString());
			// Example: groupIDX [10,30,60] and group 25 gives grade 1 and icon "ico_rival_g1". If
			// the group exceeds every boundary, no break occurs and the previous grade is kept.
			for (int i=0; i<rewardData.data.groupIDX.Count; i++)
			{
				if(rivalGroup <= rewardData.data.groupIDX[i])
				{
					myLeagueGrade = i;
					break;
				}
			}
			sprLeagueIcon.spriteName = "ico_rival_g" + myLeagueGrade;
			sprLeagueIcon.MakePixelPerfect();

			goRivalInfo.SetActive(true);
			goRivalWait.SetActive(false);
			goRivalNotYet.SetActive(false);
			labRemainTime.gameObject.SetActive(true);

			// getRewards looks up ranking rewards in this group entry.
			myGroupReward = rewardData.data.groupRewardInfo[myLeagueGrade];
		}
	}

	// rival
	public void UpdatePoint(int rRank,int rPoint, int getRPoint)
	{
		rivalRankBefore = rivalRank;
		rivalRank = rRank;
		rivalPoint = rPoint;
		getLastPoint = getRPoint;

		// Shows the bare number here, while SetRivalGrp formats it through the localized text with
		// "@" replaced.
		labMyRank.text = rivalRank.ToString();
	}

	// rival
	public void RequestRewardData()
	{
		// Sends request 7404; the response arrives in OnReceiveRewardData.
		RF2UI_Control.instance().facebook_json.SetJsonData(7404, false, OnReceiveRewardData);
	}

	void OnReceiveRewardData(string wwwdata)
	{
		if(rewardData != null)
		{
			rewardData = null;
		}

		rewardData = JsonFx.Json.JsonReader.Deserialize<Result_7404>(wwwdata);

		if (rewardData.ret == 1)
		{
			// The typed parse supplies ret and groupIDX, but the reward groups are keyed by index
			// strings, so they are read from this second, untyped parse.
			var dic = Facebook.MiniJSON.Json.Deserialize(wwwdata) as System.Collections.Generic.Dictionary<string, object>;

			var data = dic["data"];
			System.Collections.Generic.Dictionary<string, object> _groupRewardInfo = new System.Collections.Generic.Dictionary<string, object>();
			if (data != null)
			{
				_groupRewardInfo = data as System.Collections.Generic.Dictionary<string, object>;
			}

			int _groupCount = rewardData.data.groupIDX.Count;

			if(rewardData.data.groupRewardInfo != null)
			{
				rewardData.data.groupRewardInfo = null;
			}

			//보상 리스트 추가
			if (allRewardList == null)
            {
				allRewardList = new System.Collections.Generic.List<RivalRewardData>();
			}
			allRewardList.Clear();
			
			rewardData.data.groupRewardInfo = new GroupRewardInfo[_groupCount];

			int sRank = 0;
			int eRank = 0;
			for (int i=0; i<_groupCount; i++)
			{
				//보상 리스트 추가
				rewardData.data.groupRewardInfo[i] = new GroupRewardInfo();
				rewardData.data.groupRewardInfo[i].list = new System.Collections.Generic.List<RivalRewardData>();

				// Groups are keyed "0", "1", and so on; a missing key makes the dictionary indexer
				// throw.
				var _tmgList = _groupRewardInfo[""+i] as System.Collections.Generic.List<object>;

				// Each group first gets a header row spanning its rank range, then its reward
				// rows. Example: groupIDX [10,30,60] gives headers (0,1,200), (1,201,600) and
				// (2,601,0); the last group's end rank is 0.
				sRank = eRank + 1;
				if(i == _groupCount-1)
				{
					eRank = 0;
				}
				else
				{
					eRank = rewardData.data.groupIDX[i] * 20;
				}
				var _tmpData = new RivalRewardData(i, sRank, eRank);
				allRewardList.Add(_tmpData);

				foreach (System.Collections.Generic.Dictionary<string, object> _group in _tmgList)
				{
					//보상 리스트 추가
					var _tmpData2 = new RivalRewardData(i,int.Parse(_group["stRank"].ToString()), int.Parse(_group["endRank"].ToString()), int.Parse(_group["rewardID"].ToString()), int.Parse(_group["rewardCount"].ToString()));
					rewardData.data.groupRewardInfo[i].list.Add(_tmpData2);
					allRewardList.Add(_tmpData2);
				}
			}
			// Set only when ret is 1; a failed response leaves the earlier lists and flag as they
			// were.
			IsInitRival = true;
		}
	}

	public long getEndTime()
	{
		return rivalEndTime;
	}

	/// <summary>
	/// Works only while the map menu is visible and the timer is on; the label refreshes every
	/// frame.
	/// </summary>
	void Update() {
		if(RF2UI_Control.instance().Root_Menu_Sub_SelectMap.gameObject.activeSelf == true)
		{
			if(TimerOn == true)
			{
				labRemainTime.text = GlobalData.Instance().getReminTimeHHMMSS(rivalEndTime);
				if(IsReflashInfo == false)
				{
					// Current time in Unix milliseconds, matching rivalEndTime.
					TimeSpan timeNow = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
					long zNowTime = (long)timeNow.TotalMilliseconds;
					long remainTime = rivalEndTime - zNowTime;
					
					if(remainTime <= 0)
					{
						RF2UI_Control.instance().facebook_json.CheckMessageCount();
						// Once expired, this stops further checks until the next group update.
						IsReflashInfo = true;
					}
				}	
			}
		}
	}

	/// <summary>
	/// Both button names lead here: with no group the description opens; otherwise an analytics
	/// event is logged and the rival popup opens.
	/// </summary>
	public void OnClickRival(GameObject go)
	{
		switch (go.name)
		{
		case "164_Rival_btn" :
		case "14_info_rival" : 
			if(rivalGroup == 0)
			{
				ShowRivalDesc();
			}
			else
			{
				//어드벅스->시작전 클릭 수
				Analytics.Adbrix.Instance.AdbrixRetention("Click_Rival_Button");
				ShowRivalPopup();
			}

			break;
		}
	}

	public int getMyRanking()
	{
		return rivalRank;
	}
	public int getMyRankingBefore()
	{
		return rivalRankBefore;
	}

	public int getMyScroe()
	{
		return rivalPoint;
	}

	public int getMyLeagueGrade()
	{
		return myLeagueGrade;
	}

	/// <summary>
	/// Unlike SetRivalGrp, defaults to the last index when groupNum exceeds every boundary.
	/// Example: [10,30,60] with 100 returns 2.
	/// </summary>
	public int getLeagueGrade(int groupNum)
	{
		int _groupCount = rewardData.data.groupIDX.Count - 1;
		for (int i=0; i<rewardData.data.groupIDX.Count; i++)
		{
			if(groupNum <= rewardData.data.groupIDX[i])
			{
				_groupCount = i;
				break;
			}
		}
		return _groupCount;
	}

	/// <summary>
	/// Returns {reward id, count} of the first entry whose endRank is at least the ranking, or
	/// {0,0} if none matches. Example: end ranks 1,3,10 and ranking 5 picks the third entry.
	/// </summary>
	public int[] getRewards(int ranking)
	{
		int _size = myGroupReward.list.Count;
		int[] reward = new int[2];
		reward[0] = 0;
		reward[1] = 0;
		for (int i=0; i<_size; i++)
		{
			if(ranking <= myGroupReward.list[i].endRank)
			{
				reward[0] = myGroupReward.list[i].rerawdID;
				reward[1] = myGroupReward.list[i].rewardCount;
				break;
			}
		}
		return reward;
	}

	/// <summary>
	/// True only in Rival state with at least 5000 ms left before rivalEndTime.
	/// </summary>
	public bool IsRivalTime()
	{
		if(rivalState == RivalState.Rival)
		{
			TimeSpan timeNow = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
			long zNowTime = (long)timeNow.TotalMilliseconds;
			long remainTime = rivalEndTime - zNowTime;
		
			if(remainTime >= 5000)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the server reported result 1 and ShowResult has not run since the last group
	/// update.
	/// </summary>
	public bool IsCheckResult()
	{
		if(m_bIsCheckResult == false && rivalResult == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}


	/// <summary>
	/// Each Show method sets the view kind first, then adds a new RivalPopup under the popup root.
	/// </summary>
	public void ShowRivalPopup()
	{
		rivalOpenView = RivalViewKind.RivalRank;
		NGUITools.AddChild(RF2UI_Control.instance().UI_Root_prefab_Popup,AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/","RivalPopup"));
	}

	/// <summary>
	/// Marking the result checked makes IsCheckResult return false afterwards.
	/// </summary>
	public void ShowResult()
	{
		m_bIsCheckResult = true;
		rivalOpenView = RivalViewKind.Result;
		NGUITools.AddChild(RF2UI_Control.instance().UI_Root_prefab_Popup,AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/","RivalPopup"));
	}

	public void ShowRivalDesc()
	{
		rivalOpenView = RivalViewKind.Desc;
		NGUITools.AddChild(RF2UI_Control.instance().UI_Root_prefab_Popup,AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/","RivalPopup"));
	}

	//보상 리스트 추가
	public int GetAllRewardCount()
	{
		// allRewardList is null until the first successful reward response, so this needs
		// RequestRewardData to have finished.
		return allRewardList.Count;
	}

	public RivalRewardData getRewardInfo(int index)
	{
		return allRewardList[index];
	}

	/// <summary>
	/// Stores the opponent and both rankings, which OnReceiveBattleStart later copies into the user
	/// info; hides the popup root if one exists.
	/// </summary>
	public void GoRivalBattle(string nickName, int myRanking, int otherRanking)
	{
		battle_requestNickName = nickName;

		currentBattleMyRanking = myRanking;
		currentBattleOtherRanking = otherRanking;

	   if(RivalPopup.Instance != null)
		{
			RivalPopup.Instance.popupRoot.SetActive (false);
		}
		RF2UI_Control.instance().GoRivalBattle();
	}


	public void StartRivalBattle()
	{
		RF2UI_Control.instance().facebook_json.SetJsonData(7405, false, OnReceiveBattleStart);
	}

	/// <summary>
	/// fishList arrives comma-separated, e.g. "12,7,30" becomes [12,7,30]; GetRivalBattleFishID
	/// indexes it by round.
	/// </summary>
	void OnReceiveBattleStart(string wwwdata)
	{
		rivalBattleData = JsonFx.Json.JsonReader.Deserialize<Result_7405>(wwwdata);

		if (rivalBattleData.ret == 1)
		{
			currentBattlFishList = null;
			var _strList = rivalBattleData.data.fishList.Split(',');
			int cnt = _strList.Length;
			currentBattlFishList = new int[cnt];
			for(int i = 0; i < cnt; i++)
				currentBattlFishList[i] = int.Parse(_strList[i]);

			rivalBattleData.data.my_user_info.ranking = currentBattleMyRanking;
			rivalBattleData.data.b_user_info.ranking = currentBattleOtherRanking;

			rivalBattleData.data.my_user_info.bExistLog = false;
			// The opponent is marked as having a battle log only when other_battle is 1.
			if(rivalBattleData.data.other_battle == 1)
			{
				rivalBattleData.data.b_user_info.bExistLog = true;
			}
			else
			{
				rivalBattleData.data.b_user_info.bExistLog = false;
			}

			// Round 0, no VS view and LastRound -1 start the battle with nothing caught.
			currentBattle_Round = 0;
			currentBattleViewVS = false;
			currentBattleRetryCount = 0;

			currentBattleLastRound = -1;
			currentBattleLastTime = 0;
			currentBattleLogTime = 0;


			rivalBattleData.data.my_user_info.ranking = currentBattleMyRanking;
			rivalBattleData.data.b_user_info.ranking = currentBattleOtherRanking;
			RF2UI_Control.instance().ChangeSelectMapToBattleMap_030();
			RF2UI_Control.instance().RivalBattleEnterDone(1);
		}
		else
		{
			// Any ret other than 1 is passed to RivalBattleEnterDone as is.
			RF2UI_Control.instance().RivalBattleEnterDone(rivalBattleData.ret);
		}
	}


	/// <summary>
	/// Records the current round and battle time as the last completed catch, then reports the
	/// catch and sends the log. The final argument is 1 when the fish's size exceeds its base size.
	/// </summary>
	public void CatchRivalBattleFish()
	{
		GameData _gdata = GameData.Instance();

		currentBattleLogTime = BattleUI.Instance().rivalBattleUI.GetBattleTime();

		currentBattleLastRound = currentBattle_Round;
		currentBattleLastTime = currentBattleLogTime;
		RF2UI_Control.instance().facebook_json.RivalBattle_Fish_Catch(0,0, (int)_gdata.fishData.id, _gdata.FishSize, 0, 0, 0, 0,  (int)_gdata.fishData.level, (_gdata.fishData.baseSize < _gdata.fishData.Size) ? 1 : 0);
		SendRivalBattleLog();
	}


	/// <summary>
	/// Updates only the log time, so LastRound and LastTime still describe the last caught fish.
	/// </summary>
	public void FailRivalBattleFish()
	{
		currentBattleLogTime = BattleUI.Instance().rivalBattleUI.GetBattleTime();
		SendRivalBattleLog();
	}


	public void SendRivalBattleLog()
	{
		// The response handler ignores the outcome, so log delivery is not confirmed anywhere
		// here.
		RF2UI_Control.instance().facebook_json.SetJsonData(7406, true, OnReceiveBattleLog);
	}

	void OnReceiveBattleLog(string wwwdata)
	{
		var dic = JsonFx.Json.JsonReader.Deserialize<Result_JsonBase>(wwwdata);

		if (dic.ret == 1)
		{
		}
	}

	public BattleUserInfo GetBattleUserInfo(bool bMyInfo)
	{
		if(bMyInfo == true)
			return rivalBattleData.data.my_user_info;

		return rivalBattleData.data.b_user_info;
	}


	/// <summary>
	/// Returns 0 once the round passes the end of the fish list.
	/// </summary>
	public int GetRivalBattleFishID()
	{
		if(currentBattle_Round < currentBattlFishList.Length)
			return currentBattlFishList[currentBattle_Round];

		return 0;
	}

	public long GetRivalBattleIndex()
	{
		return rivalBattleData.data.battleIndex;
	}

	public void SendRetry()
	{
		RF2UI_Control.instance().facebook_json.SetJsonData(7407, true, OnReceiveRetry);
	}
	/// <summary>
	/// On success, bucks come from the server and RetryBattle resets the counters; on failure,
	/// popup 32 shows and the battle UI is told the retry failed.
	/// </summary>
	void OnReceiveRetry(string wwwdata)
	{
		var _tmpModel = JsonFx.Json.JsonReader.Deserialize<Result_7407>(wwwdata);

		if (_tmpModel.ret == 1)
		{
			Player.Instance().Bucks = _tmpModel.data.bucks;
			RetryBattle();
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			BattleUI.Instance().rivalBattleUI.RetryFalil();
		}
	}

	/// <summary>
	/// Resets the same counters as the battle start, but increments the retry count instead of
	/// zeroing it.
	/// </summary>
	public void RetryBattle()
	{
		currentBattleRetryCount++;

		currentBattle_Round = 0;
		currentBattleViewVS = false;

		currentBattleLastRound = -1;
		currentBattleLastTime = 0;
		currentBattleLogTime = 0;

		BattleUI.Instance().rivalBattleUI.GoRetry();
	}


	public void SendResult()
	{
		RF2UI_Control.instance().facebook_json.SetJsonData(7408, true, OnReceiveResult);
	}
	/// <summary>
	/// Replaces the server's count and time with local values: caught through round 2 gives
	/// LastRound 2 and myCount 3. SendResultDone receives false when the result is 3. A negative
	/// ret reaches neither branch.
	/// </summary>
	void OnReceiveResult(string wwwdata)
	{
		var _tmpModel = JsonFx.Json.JsonReader.Deserialize<Result_7408>(wwwdata);

		if(rBattleWinLoseData != null)
		{
			rBattleWinLoseData = null;
		}

		if (_tmpModel.ret == 1)
		{
			_tmpModel.data.viewResult = 0;
			_tmpModel.data.myCount = currentBattleLastRound + 1;
			_tmpModel.data.myTime = currentBattleLastTime;

			rBattleWinLoseData = _tmpModel.data;
			ViewResultSender = null;
			BattleUI.Instance().rivalBattleUI.SendResultDone((_tmpModel.data.result == 3) ? false : true);
		}
		else if(_tmpModel.ret == 0 || _tmpModel.ret > 1)
		{
			BattleUI.Instance().rivalBattleUI.SendResultFail(_tmpModel.ret);
		}
	}

	/// <summary>
	/// Uses the same LastRound + 1 rule as OnReceiveResult, so the request and the stored result
	/// agree.
	/// </summary>
	public Json_7408 GetResultPacket()
	{
		return new Json_7408()
		{
			battleIndex = rivalBattleData.data.battleIndex,
			bUserNick = rivalBattleData.data.b_user_info.nickName,
			fishCount = currentBattleLastRound + 1,
			battleTime = currentBattleLastTime
		};
	}

	/// <summary>
	/// Stores the sender so EndViewFinalResult can report back to it after the win/lose view.
	/// </summary>
	public void SendRequestFinalResult(GameObject sender)
	{
		ViewResultSender = sender;
		RF2UI_Control.instance().facebook_json.SetJsonData(7409, true, OnReceiveFinalResult);
	}
	/// <summary>
	/// Success stores the data and shows the win/lose view; ret 0 and 2 both show popup 32, and
	/// other values do nothing.
	/// </summary>
	void OnReceiveFinalResult(string wwwdata)
	{
		var _tmpModel = JsonFx.Json.JsonReader.Deserialize<Result_7408>(wwwdata);

		if(rBattleWinLoseData != null)
		{
			rBattleWinLoseData = null;
		}

		if (_tmpModel.ret == 1)
		{
			rBattleWinLoseData = _tmpModel.data;
			ShowWinLose(0);
		}
		else if(_tmpModel.ret == 0)
		{
			//배틀의 마스터 데이타를 못 가져 왔습니다.
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else	if(_tmpModel.ret == 2)
		{
			//서버점검중입니다.
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}

	public void EndViewFinalResult(int winFlag)
	{
		if(ViewResultSender != null)
		{
			ViewResultSender.GetComponent<RivalRankItem>().EndViewResult(winFlag);
			ViewResultSender = null;
		}
	}

	/// <summary>
	/// Reads battleResultOtherInfo, so SetBattleResultUserInfo(false, ...) must run first; the
	/// battle index is looked up by nickname in the open RivalPopup.
	/// </summary>
	public Json_7409 GetFinalResultPacket()
	{
		Json_7409 _data = new Json_7409();

		string nickName = battleResultOtherInfo.nickName;
		_data.battleIndex = RivalPopup.Instance.GetMyAttBattleIndex(nickName);
		_data.bUserNick = nickName;

		return _data;
	}


	public void ShowWinLose(int afterClose)
	{
		rivalBattleWinLose.ShowWin(afterClose);
	}

	/// <summary>
	/// Creates both records on first use, then copies six profile fields into the chosen one.
	/// </summary>
	public void SetBattleResultUserInfo(bool isMyInfo, RivalRankData rankData)
	{
		if(battleResultMyInfo == null)
			battleResultMyInfo = new BattleUserInfo();
		
		if(battleResultOtherInfo == null)
			battleResultOtherInfo = new BattleUserInfo();
		
		if(isMyInfo == true)
		{
			battleResultMyInfo.country = rankData.country;
			battleResultMyInfo.userLv = rankData.userLv;
			battleResultMyInfo.nickName = rankData.nickName;
			battleResultMyInfo.soType = rankData.soType;
			battleResultMyInfo.userid = rankData.userid;
			battleResultMyInfo.so_userid = rankData.so_userid;
		}
		else
		{
			battleResultOtherInfo.country = rankData.country;
			battleResultOtherInfo.userLv = rankData.userLv;
			battleResultOtherInfo.nickName = rankData.nickName;
			battleResultOtherInfo.soType = rankData.soType;
			battleResultOtherInfo.userid = rankData.userid;
			battleResultOtherInfo.so_userid = rankData.so_userid;
		}
	}

	/// <summary>
	/// Uses the picture cached under "f_" plus the id; on a miss it downloads the Facebook profile
	/// picture and caches it. On a download error, the texture is left unchanged.
	/// </summary>
	public IEnumerator SetFacebookPicture(long facebookID, UITexture picture)
	{
		string socialID = "f_" + facebookID.ToString();
		Texture2D tex = FriendID.GetFriendPics(socialID);
		if (tex == null)
		{
			using (WWW www = new WWW("https://graph.facebook.com/" + facebookID.ToString() + "/picture"))
			{
				yield return www;
				if (string.IsNullOrEmpty(www.error))
				{
					FriendID.AddFriendPics(socialID, www.texture);
					picture.mainTexture = www.texture;
				}
			}
		}
		else
		{
			picture.mainTexture = tex;
		}
	}

	/// <summary>
	/// On a cache miss, first fetches the Google profile JSON for its image URL, then downloads
	/// that image; an error at either step leaves the texture unchanged.
	/// </summary>
	public IEnumerator SetGooglePicture(string googleID, UITexture picture)
	{
		string socialID = "g_" + googleID;
		Texture2D tex = FriendID.GetFriendPics(socialID);
		if (tex == null)
		{
			string pUrl = null;
			using (WWW www = new WWW("https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image&key=YOUR_GOOGLE_API_KEY"))
			{
				yield return www;
				if (string.IsNullOrEmpty(www.error))
				{
					Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(www.text);
					pUrl = result.image.url;
				}	
			}

			if (pUrl != null)
			{
				using (WWW www = new WWW(pUrl))
				{
					yield return www;
					if (string.IsNullOrEmpty(www.error))
					{
						FriendID.AddFriendPics(socialID, www.texture);
						picture.mainTexture = www.texture;
					}
				}
			}
		}
		else
		{
			picture.mainTexture = tex;
		}
	}


	/// <summary>
	/// Only the Minutes component is used, so hours are dropped: 3725000 ms is 1h 2m 5s and yields
	/// "2:05".
	/// </summary>
	public string TimeStr(long time)
	{
		int min = 0;
		int sec = 0;

		TimeSpan _RemainTime = TimeSpan.FromMilliseconds(time);
		min = _RemainTime.Minutes;
		sec = _RemainTime.Seconds;
		
		string str1 = string.Format("{0}:{1:D2}", min.ToString(), sec);

		return str1;
	}

	/// <summary>
	/// The clip is chosen by the enum's integer value; the volume comes from the current settings.
	/// </summary>
	public void PlaySound(SoundNum soundNum)
	{
		audio.volume = SettingData.Instance().soundVolume;
		audio.PlayOneShot(audioClip[(int)soundNum]);
	}

	/// <summary>
	/// Plays the clip after the given delay through iTween, at the current settings volume.
	/// </summary>
	public void PlaySoundDealy(SoundNum soundNum, float delay)
	{
		float volume = SettingData.Instance().soundVolume;
		iTween.Stab(this.gameObject, iTween.Hash("delay",delay, "audioclip",audioClip[(int)soundNum], "pitch",1f, "volume",volume));
	}

	public bool CheckBackKey()
	{
		return rivalBattleWinLose.CheckBackKey();
	}
}
