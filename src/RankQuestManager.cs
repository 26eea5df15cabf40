/*
 * Tracks one linear chain of rank quests loaded from a JSON table, keeps the player's progress on
 * the current quest and reports changes. SetValue fills RankQuest_Data at Start, numbering entries
 * from 1001, so an array index is the quest number minus 1001. NowQuestNumber is the index that
 * every accessor reads. SetSyncParameter moves to a quest and restores its progress from the
 * values passed in. The QuestCheck_TypeN methods feed gameplay events into
 * PlayGameParameterChange, which updates the *_player fields, reports progress through
 * Game_ChangeQuestInfo, recomputes isComplete via CheckRankQuest and refreshes the scene UI.
 * ChangeQuestNumber advances the chain, and stepping past the last entry sets IsQuestCompleteEND,
 * which stops most further updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankQuestManager : MonoBehaviour
{
	/// <summary>
	/// Zero-based index into RankQuest_Data, not a quest number (quest number = index + 1001).
	/// Accessors index with it directly, so it must stay within 0..Length-1. SetSyncParameter and
	/// ChangeQuestNumber clamp it to the last entry when they go past the end.
	/// </summary>
	public int NowQuestNumber;
	public Class_RankQuest_grp[] RankQuest_Data;
	/// <summary>
	/// Set once the index has passed the last quest. After that, PlayGameParameterChange,
	/// CheckRankQuest, RankQuestChange_Next, IsQuestFish and QuestTip return early. Nothing in this
	/// class clears it.
	/// </summary>
	bool IsQuestCompleteEND = false;

	void Start(){
		SetValue();
	}

	//Set Values
	void SetValue(){
		// The table maps each quest number, as a string key, to a list of eight values. The array
		// is sized from the entry count, so keys must run without gaps from "1001", or the key
		// lookup below throws KeyNotFoundException.
		Dictionary<string, object> dic = FileIO.Instance().loadJsonDataTxt("Data/RankQuest/Data");
		int nMaxCnt = dic.Count;
		RankQuest_Data = new Class_RankQuest_grp[nMaxCnt];

		for(int cnt = 0; cnt < nMaxCnt; cnt++)
		{
			RankQuest_Data[cnt] = new Class_RankQuest_grp();

			// The key is built from 1001 + cnt, so cnt 0 reads "1001" and cnt 4 reads "1005". The
			// as cast gives null if the value is not a List<object>.
			List<object> list_data = dic[((int)(1001 + cnt)).ToString()] as List<object>;

			int nCount = 0;

			RankQuest_Data[cnt].QuestNo			= 1001 + cnt;

			// Values are read by position in a fixed order: level, reward id, reward count, type,
			// three parameters, then STR. nCount++ steps through the list, so reordering these
			// lines changes which column lands in which field.
			RankQuest_Data[cnt].QuestLv			= System.Convert.ToInt32 (list_data [nCount++]);
			RankQuest_Data[cnt].reward_ID		= System.Convert.ToInt32 (list_data [nCount++]);
			RankQuest_Data[cnt].reward_count	= System.Convert.ToInt32 (list_data [nCount++]);
			RankQuest_Data[cnt].Quest_Type		= System.Convert.ToInt32 (list_data [nCount++]);
			RankQuest_Data[cnt].parameter1		= System.Convert.ToInt32 (list_data [nCount++]);
			// parameter2 alone is a float, parsed from the value's string form, because type 5
			// compares a weight in lbs against it. Types 2, 4 and 8 store whole ids there and
			// compare them with ==.
			RankQuest_Data[cnt].parameter2		= float.Parse(list_data [nCount++].ToString());
			RankQuest_Data[cnt].parameter3		= System.Convert.ToInt32 (list_data [nCount++]);
			RankQuest_Data[cnt].STR				= System.Convert.ToInt32 (list_data [nCount++]);

			// Progress starts at zero for every quest; SetSyncParameter and ChangeQuestNumber
			// later overwrite it for the active one.
			RankQuest_Data[cnt].parameter1_player = 0;
			RankQuest_Data[cnt].parameter2_player = 0f;
			RankQuest_Data[cnt].parameter3_player = 0;
			RankQuest_Data[cnt].isComplete = false;
		}
	}

	/// <summary>
	/// Moves to questNum and restores its progress from param and the given reward. Which progress
	/// field param fills depends on the quest type and matches the field CheckRankQuest tests:
	/// questNum 1003 of type 2 with param 4 gives index 2 and parameter3_player 4. A questNum
	/// beyond the last entry marks the whole chain finished instead. The call ends with
	/// CheckRankQuest(true) so isComplete agrees with the restored values.
	/// </summary>
	public void SetSyncParameter(int questNum, int param, int rewardid, int rewardcnt){
		int questIndex = questNum - 1001;
		
		// Numbers below 1001 leave all state unchanged.
		if (questIndex < 0) {
			return;
		}
		NowQuestNumber = questIndex;
		
		// Past the end, the index is clamped to the last quest and its targets are copied into the
		// progress fields so displays show it as fully met. With 30 quests, questNum 1031 gives
		// index 30, which is clamped to 29.
		if(NowQuestNumber > (RankQuest_Data.Length - 1))
		{
			IsQuestCompleteEND = true;
			NowQuestNumber = RankQuest_Data.Length - 1;
			RankQuest_Data[NowQuestNumber].isComplete = true;
			RankQuest_Data[NowQuestNumber].parameter1_player = RankQuest_Data[NowQuestNumber].parameter1;
			RankQuest_Data[NowQuestNumber].parameter2_player = RankQuest_Data[NowQuestNumber].parameter2;
			RankQuest_Data[NowQuestNumber].parameter3_player = RankQuest_Data[NowQuestNumber].parameter3;
			return;
		}
		
		// The caller's reward values replace the ones loaded from the table.
		RankQuest_Data [NowQuestNumber].reward_ID = rewardid;
		RankQuest_Data [NowQuestNumber].reward_count = rewardcnt;

		switch (RankQuest_Data[NowQuestNumber].Quest_Type)
		{
		case 1:
			// Type 1 ignores param and uses Rank + 1, the same +1 offset PlayGameParameterChange
			// applies to userLv.
			RankQuest_Data [NowQuestNumber].parameter1_player = Player.Instance ().Rank + 1;
			break;
		case 2:
			RankQuest_Data [NowQuestNumber].parameter3_player = param;
			break;
		case 3:
			// Type 3 keeps its counter in the float parameter2_player, which is the field
			// CheckRankQuest and GetQuestObjective read for this type.
			RankQuest_Data [NowQuestNumber].parameter2_player = param;
			break;
		case 4:
			RankQuest_Data [NowQuestNumber].parameter3_player = param;
			break;
		case 5:
			RankQuest_Data [NowQuestNumber].parameter3_player = param;
			break;
		case 6:
			// For type 6 any positive param copies the target id into progress, so
			// CheckRankQuest's equality test passes.
			if (param > 0)
				RankQuest_Data [NowQuestNumber].parameter1_player = RankQuest_Data [NowQuestNumber].parameter1;
			break;
		// Type 7 leaves progress untouched here; ChangeQuestNumber and QuestCheck_Type7 fill it
		// from the player's strength.
		case 7:
			break;
		case 8:
			RankQuest_Data [NowQuestNumber].parameter3_player = param;
			break;
		}

		CheckRankQuest (true);
	}

	/// <summary>
	/// Each QuestCheck_TypeN returns unless the current quest has that type. It then passes only
	/// its own inputs to PlayGameParameterChange, with every other argument at -1 or false, which
	/// that method treats as not supplied.
	/// </summary>
	public void QuestCheck_Type1(int _userLv){
		if(RankQuest_Data[NowQuestNumber].Quest_Type != 1)
			return ;

		int user_Lv = -1;
		int map_ID = -1;
		int fish_grade = -1;
		float fish_lbs = -1f;
		int fish_ID = -1;
		int equip_ID = -1;
		int user_STR = -1;
		bool isBigFish = false;

		user_Lv = _userLv;

		PlayGameParameterChange (user_Lv, map_ID, fish_grade, fish_lbs, fish_ID, equip_ID, user_STR, isBigFish);
	}

	public void QuestCheck_Type2(int _mapID, int mapMode, int _fish_grade){
		if(RankQuest_Data[NowQuestNumber].Quest_Type != 2)
			return ;

		int user_Lv = -1;
		int map_ID = -1;
		int fish_grade = -1;
		float fish_lbs = -1f;
		int fish_ID = -1;
		int equip_ID = -1;
		int user_STR = -1;
		bool isBigFish = false;

		fish_grade = _fish_grade;
		// GetMapID combines the map index and mode into the id that is compared with parameter1.
		map_ID = GlobalData.Instance().GetMapID(_mapID, mapMode);

		PlayGameParameterChange (user_Lv, map_ID, fish_grade, fish_lbs, fish_ID, equip_ID, user_STR, isBigFish);
	}

	public void QuestCheck_Type3(int _mapID, int mapMode){
		if(RankQuest_Data[NowQuestNumber].Quest_Type != 3)
			return ;

		int user_Lv = -1;
		int map_ID = -1;
		int fish_grade = -1;
		float fish_lbs = -1f;
		int fish_ID = -1;
		int equip_ID = -1;
		int user_STR = -1;
		bool isBigFish = false;

		map_ID = GlobalData.Instance().GetMapID(_mapID, mapMode);

		PlayGameParameterChange (user_Lv, map_ID, fish_grade, fish_lbs, fish_ID, equip_ID, user_STR, isBigFish);
	}

	/// <summary>
	/// A type 4 catch counts only when the map and fish id match and _isBigFish is true.
	/// </summary>
	public void QuestCheck_Type4(int _mapID, int mapMode, int _fish_ID, bool _isBigFish){
		if(RankQuest_Data[NowQuestNumber].Quest_Type != 4)
			return ;

		int user_Lv = -1;
		int map_ID = -1;
		int fish_grade = -1;
		float fish_lbs = -1f;
		int fish_ID = -1;
		int equip_ID = -1;
		int user_STR = -1;
		bool isBigFish = false;

		fish_ID = _fish_ID;
		isBigFish = _isBigFish;
		map_ID = GlobalData.Instance().GetMapID(_mapID, mapMode);

		PlayGameParameterChange (user_Lv, map_ID, fish_grade, fish_lbs, fish_ID, equip_ID, user_STR, isBigFish);
	}

	public void QuestCheck_Type5(int _mapID, int mapMode, float _fish_lbs){
		if(RankQuest_Data[NowQuestNumber].Quest_Type != 5)
			return ;

		int user_Lv = -1;
		int map_ID = -1;
		int fish_grade = -1;
		float fish_lbs = -1f;
		int fish_ID = -1;
		int equip_ID = -1;
		int user_STR = -1;
		bool isBigFish = false;

		fish_lbs = _fish_lbs;
		map_ID = GlobalData.Instance().GetMapID(_mapID, mapMode);

		PlayGameParameterChange (user_Lv, map_ID, fish_grade, fish_lbs, fish_ID, equip_ID, user_STR, isBigFish);
	}

	public void QuestCheck_Type6(int _equipID){
		if(RankQuest_Data[NowQuestNumber].Quest_Type != 6)
			return ;

		int user_Lv = -1;
		int map_ID = -1;
		int fish_grade = -1;
		float fish_lbs = -1f;
		int fish_ID = -1;
		int equip_ID = -1;
		int user_STR = -1;
		bool isBigFish = false;

		equip_ID = _equipID;

		PlayGameParameterChange (user_Lv, map_ID, fish_grade, fish_lbs, fish_ID, equip_ID, user_STR, isBigFish);
	}

	public void QuestCheck_Type7(int _userSTR){
		if(RankQuest_Data[NowQuestNumber].Quest_Type != 7)
			return ;

		// Nothing is recorded while TempPowerUpStr is above zero, so only unboosted strength
		// reaches the stored best.
		if(Player.Instance().TempPowerUpStr > 0)
			return ;

		int user_Lv = -1;
		int map_ID = -1;
		int fish_grade = -1;
		float fish_lbs = -1f;
		int fish_ID = -1;
		int equip_ID = -1;
		int user_STR = -1;
		bool isBigFish = false;

		user_STR = _userSTR;

		PlayGameParameterChange (user_Lv, map_ID, fish_grade, fish_lbs, fish_ID, equip_ID, user_STR, isBigFish);
	}

	public void QuestCheck_Type8(int _mapID, int mapMode, int _fish_ID){
		if(RankQuest_Data[NowQuestNumber].Quest_Type != 8)
			return ;

		int user_Lv = -1;
		int map_ID = -1;
		int fish_grade = -1;
		float fish_lbs = -1f;
		int fish_ID = -1;
		int equip_ID = -1;
		int user_STR = -1;
		bool isBigFish = false;

		fish_ID = _fish_ID;
		map_ID = GlobalData.Instance().GetMapID(_mapID, mapMode);

		PlayGameParameterChange (user_Lv, map_ID, fish_grade, fish_lbs, fish_ID, equip_ID, user_STR, isBigFish);
	}

	/// <summary>
	/// Shared update for all quest types. Each case writes the latest observation into the progress
	/// fields and, when it counts, sets QuestChange with r_Count as the new total. A change is
	/// reported with the current and next quest numbers. CheckRankQuest then recomputes isComplete,
	/// and the map-select or battle quest display is refreshed.
	/// </summary>
	private void PlayGameParameterChange (int userLv, int mapID, int fish_grade, float fish_lbs, int fish_ID, int equipID, int userSTR, bool isBigFish){
		// Nothing is recorded while NoUIBattle is set, after the chain has ended, or once the
		// current quest is complete, so later catches cannot push the count further.
		if(RF2UI_Control.instance().NoUIBattle){
			return ;
		}
		
		if(IsQuestCompleteEND){
			return ;
		}

		if(RankQuest_Data[NowQuestNumber].isComplete){
			return ;
		}

		int r_type = -1;
		int r_ID = RankQuest_Data[NowQuestNumber].QuestNo;
		int r_Count = 0;
		int r_incount = 0;
		// Defaults to the current quest number, so the last quest reports itself as next: index 29
		// of 30 keeps its own QuestNo.
		int r_NextID = RankQuest_Data[NowQuestNumber].QuestNo;

		int treNum = NowQuestNumber + 1;

		if(treNum < RankQuest_Data.Length){
			r_NextID = RankQuest_Data[treNum].QuestNo;
		}

		bool QuestChange = false;

		switch(RankQuest_Data[NowQuestNumber].Quest_Type){
		case 1:{
				if(userLv >= 0){
					// userLv is stored plus one, so userLv 4 stores 5. Only a changed value is
					// reported, so repeated calls at the same level send nothing.
					if(RankQuest_Data[NowQuestNumber].parameter1_player != (userLv + 1)){
						RankQuest_Data[NowQuestNumber].parameter1_player = userLv + 1;

						r_Count = RankQuest_Data[NowQuestNumber].parameter1_player;
						QuestChange = true;
					}
				}
			}
			break;

		case 2:{
				if(mapID >= 0 && fish_grade >= 0){
					// The last map and grade seen are stored even when they don't match; only a
					// match increments the count in parameter3_player.
					RankQuest_Data[NowQuestNumber].parameter1_player = mapID;
					RankQuest_Data[NowQuestNumber].parameter2_player = fish_grade;
					if(RankQuest_Data[NowQuestNumber].parameter1_player == RankQuest_Data[NowQuestNumber].parameter1 &&
					   RankQuest_Data[NowQuestNumber].parameter2_player == RankQuest_Data[NowQuestNumber].parameter2)
					{
						RankQuest_Data[NowQuestNumber].parameter3_player += 1;
						r_Count = RankQuest_Data[NowQuestNumber].parameter3_player;
						QuestChange = true;
					}
				}
			}
			break;

		case 3:{
				if(mapID >= 0){
					RankQuest_Data[NowQuestNumber].parameter1_player = mapID;
					if(RankQuest_Data[NowQuestNumber].parameter1_player == RankQuest_Data[NowQuestNumber].parameter1){
						// Type 3 counts any catch on the target map. The count is kept in a float,
						// and r_Count truncates it for reporting.
						RankQuest_Data[NowQuestNumber].parameter2_player ++;
						r_Count = (int)RankQuest_Data[NowQuestNumber].parameter2_player;
						QuestChange = true;
					}
				}
			}
			break;

		case 4:{
				if(mapID >= 0 && fish_ID >= 0){
					RankQuest_Data[NowQuestNumber].parameter1_player = mapID;
					RankQuest_Data[NowQuestNumber].parameter2_player = fish_ID;

					if(RankQuest_Data[NowQuestNumber].parameter1_player == RankQuest_Data[NowQuestNumber].parameter1 &&
					   RankQuest_Data[NowQuestNumber].parameter2_player == RankQuest_Data[NowQuestNumber].parameter2 &&
					   isBigFish)
					{
						RankQuest_Data[NowQuestNumber].parameter3_player += 1;
						r_Count = RankQuest_Data[NowQuestNumber].parameter3_player;
						QuestChange = true;
					}
				}
			}
			break;

		case 5:{
				// Type 5 counts catches on the target map at or above parameter2 lbs. With a
				// target of 10.5, catches of 10.5 and 12.0 count but 10.4 does not.
				if(mapID >= 0 && fish_lbs >= 0f){
					RankQuest_Data[NowQuestNumber].parameter1_player = mapID;
					RankQuest_Data[NowQuestNumber].parameter2_player = fish_lbs;

					if(RankQuest_Data[NowQuestNumber].parameter1_player == RankQuest_Data[NowQuestNumber].parameter1 &&
					   RankQuest_Data[NowQuestNumber].parameter2_player >= RankQuest_Data[NowQuestNumber].parameter2)
					{
						RankQuest_Data[NowQuestNumber].parameter3_player += 1;
						r_Count = RankQuest_Data[NowQuestNumber].parameter3_player;
						QuestChange = true;
					}
				}
			}
			break;

		case 6:{
				if(equipID >= 0){
					// equipID is stored first but is then replaced by an inventory lookup. The
					// range of parameter1 selects the lookup: under 200 uses rods, under 300 lines
					// and under 400 lures. Owning the target item copies its id. Targets of 400
					// and above get no lookup. QuestChange is set only when the item is found,
					// while r_Count is set either way.
					RankQuest_Data[NowQuestNumber].parameter1_player = equipID;

					if(RankQuest_Data[NowQuestNumber].parameter1 < 200){
						RodData rodData = Player.Instance().Inventory.GetRodDataFromID(RankQuest_Data[NowQuestNumber].parameter1);
						if(rodData != null){
							RankQuest_Data[NowQuestNumber].parameter1_player = (int)rodData.id;
							QuestChange = true;
						}
					}else if(RankQuest_Data[NowQuestNumber].parameter1 < 300){
						LineData lineData = Player.Instance().Inventory.GetLineDataFromID(RankQuest_Data[NowQuestNumber].parameter1);
						if(lineData != null){
							RankQuest_Data[NowQuestNumber].parameter1_player = (int)lineData.id;
							QuestChange = true;
						}
					}else if(RankQuest_Data[NowQuestNumber].parameter1 < 400){
						LureData lureData = Player.Instance().Inventory.GetLureDataFromID(RankQuest_Data[NowQuestNumber].parameter1);
						if(lureData != null){
							RankQuest_Data[NowQuestNumber].parameter1_player = (int)lureData.id;
							QuestChange = true;
						}
					}
					r_Count = RankQuest_Data[NowQuestNumber].parameter1_player;
				}
			}
			break;

		case 7:{
				// Type 7 keeps the highest strength seen; a value equal to the stored one is still
				// reported.
				if(userSTR >= 0 && RankQuest_Data[NowQuestNumber].parameter1_player <= userSTR){
					RankQuest_Data[NowQuestNumber].parameter1_player = userSTR;

					r_Count = RankQuest_Data[NowQuestNumber].parameter1_player;
					QuestChange = true;
				}
			}
			break;

		case 8:{
				// Type 8 works like type 2 but matches the fish id instead of the grade, with no
				// big-fish requirement.
				if(mapID >= 0 && fish_ID >= 0){
					RankQuest_Data[NowQuestNumber].parameter1_player = mapID;
					RankQuest_Data[NowQuestNumber].parameter2_player = fish_ID;

					if(RankQuest_Data[NowQuestNumber].parameter1_player == RankQuest_Data[NowQuestNumber].parameter1 &&
					   RankQuest_Data[NowQuestNumber].parameter2_player == RankQuest_Data[NowQuestNumber].parameter2)
					{
						RankQuest_Data[NowQuestNumber].parameter3_player += 1;
						r_Count = RankQuest_Data[NowQuestNumber].parameter3_player;
						QuestChange = true;
					}
				}
			}
			break;
		}

		if(QuestChange){
			// In-progress updates send r_type -1 and r_incount 0. RankQuestChange_Next sends
			// r_incount 1 with the target count when a quest is turned in.
			RF2UI_Control.instance().facebook_json.Game_ChangeQuestInfo(r_type, r_ID, r_Count, r_incount, r_NextID);

			QuestChange = false;
		}

		// Runs even when nothing changed, so isComplete is recomputed after every accepted event.
		CheckRankQuest (false);

		if(GameMain.Instance().CurrentScene == GameMain.SceneNum.MapSelect)
		{
			SelectMapPanel.Instance().SetQuestInfoMapSelect();
		}
		else if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			if(!RF2UI_Control.instance().NoUIBattle){
				BattleUI.Instance().Quest_window_grp.ChangeQuestInfo(RF2UI_Control.instance().selectMapControl.MapIndex, RF2UI_Control.instance().selectMapControl.CURR_MODE);
				BattleUI.Instance().EquipmentWindow_grp.ChangeData();
			}
		}
	}

	/// <summary>
	/// Recomputes isComplete for the current quest by comparing each type's progress field with its
	/// target. These are the same field pairs GetQuestObjective displays. An unknown type leaves
	/// isComplete false.
	/// </summary>
	public void CheckRankQuest(bool isSyncCheck){
		if(IsQuestCompleteEND){
			return ;
		}

		bool IsComplet = false;

		switch(RankQuest_Data[NowQuestNumber].Quest_Type){
		case 1:
			if(RankQuest_Data[NowQuestNumber].parameter1_player >= RankQuest_Data[NowQuestNumber].parameter1){
				IsComplet = true;
			}
			break;
		case 2:
			if(RankQuest_Data[NowQuestNumber].parameter3_player >= RankQuest_Data[NowQuestNumber].parameter3){
				IsComplet = true;
			}
			break;
		case 3:
			if(RankQuest_Data[NowQuestNumber].parameter2_player >= RankQuest_Data[NowQuestNumber].parameter2){
				IsComplet = true;
			}
			break;
		case 4:
			if(RankQuest_Data[NowQuestNumber].parameter3_player >= RankQuest_Data[NowQuestNumber].parameter3){
				IsComplet = true;
			}
			break;
		case 5:
			if(RankQuest_Data[NowQuestNumber].parameter3_player >= RankQuest_Data[NowQuestNumber].parameter3){
				IsComplet = true;
			}
			break;
		case 6:
			// Type 6 completes on an exact id match, or when the inventory holds the target item,
			// using the same id ranges as PlayGameParameterChange.
			if(RankQuest_Data[NowQuestNumber].parameter1_player == RankQuest_Data[NowQuestNumber].parameter1){
				IsComplet = true;
			}else if((RankQuest_Data[NowQuestNumber].parameter1) < 200){
				RodData rodData = Player.Instance().Inventory.GetRodDataFromID(RankQuest_Data[NowQuestNumber].parameter1);
				if(rodData != null){
					RankQuest_Data[NowQuestNumber].parameter1_player = (int)rodData.id;
					IsComplet = true;
				}
			}else if(RankQuest_Data[NowQuestNumber].parameter1 < 300){
				LineData lineData = Player.Instance().Inventory.GetLineDataFromID(RankQuest_Data[NowQuestNumber].parameter1);
				if(lineData != null){
					RankQuest_Data[NowQuestNumber].parameter1_player = (int)lineData.id;
					IsComplet = true;
				}
			}else if(RankQuest_Data[NowQuestNumber].parameter1 < 400){
				LureData lureData = Player.Instance().Inventory.GetLureDataFromID(RankQuest_Data[NowQuestNumber].parameter1);
				if(lureData != null){
					RankQuest_Data[NowQuestNumber].parameter1_player = (int)lureData.id;
					IsComplet = true;
				}
			}
			break;
		case 7:
			if(RankQuest_Data[NowQuestNumber].parameter1_player >= RankQuest_Data[NowQuestNumber].parameter1){
				IsComplet = true;
			}
			break;
		case 8:
			if(RankQuest_Data[NowQuestNumber].parameter3_player >= RankQuest_Data[NowQuestNumber].parameter3){
				IsComplet = true;
			}
			break;
		}

		// Overwrites any earlier value, so a quest goes back to incomplete if its progress fields
		// fall below the target.
		RankQuest_Data[NowQuestNumber].isComplete = IsComplet;
	}

	public int GetQuestUserLv(){
		return RankQuest_Data[NowQuestNumber].QuestLv - 1;
	}

	public bool GetCompleteEND(){
		return IsQuestCompleteEND;
	}

	public bool IsComplete(){
		return RankQuest_Data[NowQuestNumber].isComplete;
	}

	/// <summary>
	/// Turns the quest in without checking isComplete.
	/// </summary>
	public void RankQuestForceComplate(){
		 RankQuestChange_Next ();
	}
	
	/// <summary>
	/// Reports the current quest as finished: r_incount is 1 and r_Count is the target from
	/// GetQuestNowCount. It also sends the next quest number, or the same number for the last
	/// entry. It does not move NowQuestNumber; ChangeQuestNumber does that separately.
	/// </summary>
	public void RankQuestChange_Next(){
		if(IsQuestCompleteEND){
			return;
		}

		if(NowQuestNumber <= (RankQuest_Data.Length - 1))
		{
			switch(GetRewardID()){
			case 0:
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				break;
			}

			int r_type = -1;
			int r_ID = RankQuest_Data[NowQuestNumber].QuestNo;
			int r_Count = GetQuestNowCount(NowQuestNumber);
			int r_incount = 1;
			int r_NextID = RankQuest_Data[NowQuestNumber].QuestNo;
			
			if(NowQuestNumber + 1 < RankQuest_Data.Length){
				r_NextID = RankQuest_Data[NowQuestNumber+1].QuestNo;
			}

			RF2UI_Control.instance().facebook_json.Game_ChangeQuestInfo(r_type, r_ID, r_Count, r_incount, r_NextID);
		}
		else
		{
			// Complete Quest !!!
		}
	}

	/// <summary>
	/// Advances to the next quest and resets its progress. Going past the last entry sets
	/// IsQuestCompleteEND and clamps to the last quest with its targets copied into progress, as
	/// SetSyncParameter does. Level and strength quests are then seeded from the player's current
	/// Rank and Power, so progress already made counts at once. Completion and the quest display
	/// are refreshed last.
	/// </summary>
	public void ChangeQuestNumber () {
		NowQuestNumber += 1;

		if(NowQuestNumber < RankQuest_Data.Length)
		{
			RankQuest_Data [NowQuestNumber].parameter1_player = 0;
			RankQuest_Data [NowQuestNumber].parameter2_player = 0f;
			RankQuest_Data [NowQuestNumber].parameter3_player = 0;
			RankQuest_Data [NowQuestNumber].isComplete = false;
		}
		
		if(NowQuestNumber > (RankQuest_Data.Length - 1))
		{
			IsQuestCompleteEND = true;
			NowQuestNumber = RankQuest_Data.Length - 1;
			RankQuest_Data[NowQuestNumber].isComplete = true;
			RankQuest_Data[NowQuestNumber].parameter1_player = RankQuest_Data[NowQuestNumber].parameter1;
			RankQuest_Data[NowQuestNumber].parameter2_player = RankQuest_Data[NowQuestNumber].parameter2;
			RankQuest_Data[NowQuestNumber].parameter3_player = RankQuest_Data[NowQuestNumber].parameter3;
		}

		// Rank + 1 matches the type 1 offset used elsewhere, so Rank 9 stores 10.
		if(RankQuest_Data[NowQuestNumber].Quest_Type == 1){
			int userLv = Player.Instance().Rank;

			if(userLv >= 0){
				if(RankQuest_Data[NowQuestNumber].parameter1_player != (userLv + 1)){
					RankQuest_Data[NowQuestNumber].parameter1_player = userLv + 1;
				}
			}
		}else if(RankQuest_Data[NowQuestNumber].Quest_Type == 7){
			// Can only raise the stored strength, never lower it.
			int userSTR = Player.Instance().Power;
			if(userSTR >= RankQuest_Data[NowQuestNumber].parameter1_player){
				RankQuest_Data[NowQuestNumber].parameter1_player = userSTR;
			}
		}

		// Computes isComplete for the new quest. Once the end flag is set this returns at once,
		// and the forced true stays.
		CheckRankQuest (false);

		if(GameMain.Instance().CurrentScene == GameMain.SceneNum.MapSelect)
		{
			SelectMapPanel.Instance().SetQuestInfoMapSelect();
		}
		else if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			// Unlike PlayGameParameterChange, this refresh does not check NoUIBattle.
			BattleUI.Instance().Quest_window_grp.ChangeQuestInfo(RF2UI_Control.instance().selectMapControl.MapIndex, RF2UI_Control.instance().selectMapControl.CURR_MODE);
			BattleUI.Instance().EquipmentWindow_grp.ChangeData();
		}
	}

	/// <summary>
	/// Returns the target value of the quest at QuestNum, not the player's progress, reading the
	/// same field CheckRankQuest compares for each type. The float target of type 3 is truncated,
	/// and unknown types give 0.
	/// </summary>
	public int GetQuestNowCount(int QuestNum){
		int Cnt = 0;
		
		switch(RankQuest_Data[QuestNum].Quest_Type){
		case 1:
			Cnt = RankQuest_Data[QuestNum].parameter1;
			break;
		case 2:
			Cnt = RankQuest_Data[QuestNum].parameter3;
			break;
		case 3:
			Cnt = (int)RankQuest_Data[QuestNum].parameter2;
			break;
		case 4:
			Cnt = RankQuest_Data[QuestNum].parameter3;
			break;
		case 5:
			Cnt = RankQuest_Data[QuestNum].parameter3;
			break;
		case 6:
			Cnt = RankQuest_Data[QuestNum].parameter1;
			break;
		case 7:
			Cnt = RankQuest_Data[QuestNum].parameter1;
			break;
		case 8:
			Cnt = RankQuest_Data[QuestNum].parameter3;
			break;
		}
		
		return Cnt;
	}

	public int GetRewardID(){
		return RankQuest_Data[NowQuestNumber].reward_ID;
	}

	public string GetRewardValue(){
		return RankQuest_Data[NowQuestNumber].reward_count.ToString ();
	}

	/// <summary>
	/// Builds the objective text from the description of the current quest number. For map-based
	/// types it replaces the "##" placeholder with the target map's name. It then appends progress
	/// as " (current/target)", for example " (3/5)". Type 6 gets no progress suffix.
	/// </summary>
	public string GetQuestObjective(){
		string str = string.Empty;

		// NowQuestNumber + 1001 rebuilds the quest number, which equals QuestNo for entries loaded
		// by SetValue.
		str = RF2UI_Control.instance().m_UI_SystemFont.GetRankQuestDesc(NowQuestNumber+1001);

		switch(RankQuest_Data[NowQuestNumber].Quest_Type){
		case 1:
			str += " (";
			str += RankQuest_Data[NowQuestNumber].parameter1_player + "/" + RankQuest_Data[NowQuestNumber].parameter1;
			str += ")";
			break;
		case 2:
			str = str.Replace("##",RF2UI_Control.instance().m_SourceTextData.Get_MapName(RankQuest_Data[NowQuestNumber].parameter1));
			str += " (";
			str += RankQuest_Data[NowQuestNumber].parameter3_player + "/" + RankQuest_Data[NowQuestNumber].parameter3;
			str += ")";
			break;
		case 3:
			str = str.Replace("##",RF2UI_Control.instance().m_SourceTextData.Get_MapName(RankQuest_Data[NowQuestNumber].parameter1));
			str += " (";
			str += RankQuest_Data[NowQuestNumber].parameter2_player + "/" + RankQuest_Data[NowQuestNumber].parameter2;
			str += ")";
			break;
		case 4:
			str = str.Replace("##",RF2UI_Control.instance().m_SourceTextData.Get_MapName(RankQuest_Data[NowQuestNumber].parameter1));
			str += " (";
			str += RankQuest_Data[NowQuestNumber].parameter3_player + "/" + RankQuest_Data[NowQuestNumber].parameter3;
			str += ")";
			break;
		case 5:
			str = str.Replace("##",RF2UI_Control.instance().m_SourceTextData.Get_MapName(RankQuest_Data[NowQuestNumber].parameter1));
			str += " (";
			str += RankQuest_Data[NowQuestNumber].parameter3_player + "/" + RankQuest_Data[NowQuestNumber].parameter3;
			str += ")";
			break;
		case 7:
			str += " (";
			str += RankQuest_Data[NowQuestNumber].parameter1_player + "/" + RankQuest_Data[NowQuestNumber].parameter1;
			str += ")";
			break;
		case 8:
			str = str.Replace("##",RF2UI_Control.instance().m_SourceTextData.Get_MapName(RankQuest_Data[NowQuestNumber].parameter1));
			str += " (";
			str += RankQuest_Data[NowQuestNumber].parameter3_player + "/" + RankQuest_Data[NowQuestNumber].parameter3;
			str += ")";
			break;
		}

		return str;
	}

	public int GetRecommend_STR(){
		return RankQuest_Data[NowQuestNumber].STR;
	}

	public int GetCurrentMainQuestID(){
		return RankQuest_Data[NowQuestNumber].QuestNo;
	}

	public int GetCurrentMainQuestType(){
		return RankQuest_Data[NowQuestNumber].Quest_Type;
	}

	/// <summary>
	/// Only the map-based types 2, 3, 4, 5 and 8 return parameter1 as the map id; all other types
	/// give -1.
	/// </summary>
	public int GetCurrentMainQuestMap(){
		int mapID = -1;

		switch(RankQuest_Data[NowQuestNumber].Quest_Type){
		case 2:
		case 3:
		case 4:
		case 5:
		case 8:
			mapID = RankQuest_Data[NowQuestNumber].parameter1;
			break;
		}

		return mapID;
	}

	/// <summary>
	/// Returns the target fish id of a type 4 quest on the given map while its count is still below
	/// target, and -1 otherwise.
	/// </summary>
	public int GetTargetBigFish(int mapID){
		if(RankQuest_Data[NowQuestNumber].Quest_Type == 4 &&
		   mapID == RankQuest_Data[NowQuestNumber].parameter1 &&
		   RankQuest_Data[NowQuestNumber].parameter3_player < RankQuest_Data[NowQuestNumber].parameter3)
		{
			return (int)RankQuest_Data[NowQuestNumber].parameter2;
		}
		
		return -1;
	}

	/// <summary>
	/// Tests whether a catch would count toward the current quest, using the same conditions as
	/// PlayGameParameterChange but without changing any state. It returns false after the chain
	/// ends, once the quest is complete, before the base tutorial is done, and for types 1, 6 and
	/// 7.
	/// </summary>
	public bool IsQuestFish(int mapID, int fish_grade, float fish_lbs, int fish_ID, bool isBigFish){
		if(IsQuestCompleteEND){
			return false;
		}

		if(RankQuest_Data[NowQuestNumber].isComplete){
			return false;
		}

		if(!HelpMgr.Instance().IsEndBaseTutorial()){
			return false;
		}

		switch(RankQuest_Data[NowQuestNumber].Quest_Type){
		case 1:
		case 6:
		case 7:
			return false;

		case 2:{
				if(mapID == RankQuest_Data[NowQuestNumber].parameter1 &&
				    fish_grade == RankQuest_Data[NowQuestNumber].parameter2)
				{
					return true;
				}
			}
			break;

		case 3:{
				if(mapID == RankQuest_Data[NowQuestNumber].parameter1)
				{
					return true;
				}
			}
			break;

		case 4:{
				if(mapID == RankQuest_Data[NowQuestNumber].parameter1 &&
				   fish_ID == RankQuest_Data[NowQuestNumber].parameter2 &&
					isBigFish)
				{
					return true;
				}
			}
			break;

		case 5:{
				if(mapID == RankQuest_Data[NowQuestNumber].parameter1 &&
				   fish_lbs >= RankQuest_Data[NowQuestNumber].parameter2)
				{
					return true;
				}
			}
			break;

		case 8:{
				if(mapID == RankQuest_Data[NowQuestNumber].parameter1 &&
				   fish_ID == RankQuest_Data[NowQuestNumber].parameter2)
				{
					return true;
				}
			}
			break;
		}
		
		return false;
	}

	//Quest Assist Tip !!
	public int QuestTip(int mapID){
		if(IsQuestCompleteEND){
			return -1;
		}
		
		if(RankQuest_Data[NowQuestNumber].isComplete){
			return -1;
		}

		LureData lureData = Player.Instance().GetEquippedLureData();

		// enable_grade[k] holds targetPercentNew[k+3] minus targetPercentNew[k+2], for k from 0 to
		// 6. Values 20 and 35 at indices 2 and 3 give enable_grade[0] = 15. With no equipped lure
		// every entry stays 0.
		int[] enable_grade = new int[7];
		
		if(lureData != null){
			for(int g = 3; g < 10; g++){
				enable_grade[g - 3] = (int)lureData.targetPercentNew[g] - (int)lureData.targetPercentNew[g-1];
			}
		}

		//Check Quest is Same Map!!
		switch(RankQuest_Data[NowQuestNumber].Quest_Type){
		case 2:
			if(mapID == RankQuest_Data[NowQuestNumber].parameter1 &&
			   enable_grade[(int)RankQuest_Data[NowQuestNumber].parameter2] == 0)
			{
				return (int)RankQuest_Data[NowQuestNumber].parameter2;
			}
			break;
		case 4:
			if(mapID == RankQuest_Data[NowQuestNumber].parameter1 && 
			    !Player.Instance().UsePeromon)
			{
				return 100;
			}
			break;
		case 8:
		{
			// Type 8 looks up the target fish's level and tests that grade slot.
			FishData fData = GlobalData.Instance().GetFishDataOriginal((int)RankQuest_Data[NowQuestNumber].parameter2);
			if(mapID == RankQuest_Data[NowQuestNumber].parameter1 && 
				enable_grade[(int)fData.level] == 0)
			{
				return (int)fData.level;
			}
		}
			break;
		}

		return -1;
	}
}
