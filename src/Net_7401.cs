/*
 * Response payload classes: Result_7401 carries one data object holding two ranking lists, the
 * player's own rank and score values, and three lists of battle entries and time windows. Every
 * member is a public field with no logic, so the field names and types alone decide how the data
 * is filled and read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Result_7401 : Result_JsonBase
{
	public Result_7401_Data			data;
	
	public class Result_7401_Data
	{
		/// <summary>
		/// Both list and total_list hold RivalRankData, so the same entry type serves two separate
		/// rankings.
		/// </summary>
		public	List<RivalRankData>		list;
		public	List<RivalRankData>		total_list;
		public 	int						times;
		public 	long					endTime;
		public	int						myRank;
		public	int						myScore;
		public	int						rivalGroup;
		public	int						myTotalRank;
		public	int						lastTotalRank;
		public	int						lastScore;
		public int						battleUseEnergy;
		
		public List<BattleUserData>		my_att_user_list;
		public List<BattleUserData>		other_att_user_list;
		public List<BattleTimeData>		battle_time_list;
	}
}

public class RivalRankData
{
	public	int						ranking;
	public	string					nickName;
	public	string					country;
	public	int						userLv;
	public	long					userid;
	public string					so_userid;
	
	public int						soType;
	public int						goldCount;
	public int						silverCount;
	public int						bronzeCount;
	
	public	int						score;
	
	public	int						rewardID;
	public	int						rewardCount;
	
	public	RivalBattleKind			battleKind;
	public	long					battleIndex;
}

public class BattleUserData
{
	public	string					nickName;
	public	long					battleIndex;
	public	int						winFlag;
	public	int						viewResult;
}

public class BattleTimeData
{
	public	int						bIndex;
	public	long					stTime;
	public	long					endTime;
}
