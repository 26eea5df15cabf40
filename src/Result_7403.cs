/*
 * Response payload with a RivalRankData list and the player's rank, score, group and reward
 * fields; it carries no logic.
 */
using UnityEngine;
using System.Collections.Generic;

public class Result_7403 : Result_JsonBase
{
	public Result_7403_Data	data;
	
	public class Result_7403_Data
	{
		public	List<RivalRankData>		list;
		public	int						myRank;
		public	int						myScore;

		public	int						rivalGroup;
		public	int						myTotalRank;
		public	int						newRivalGroup;
		
		public	int						rewardID;
		public	int						rewardCount;
		
		public	int						lastLeague;		
	}
}
