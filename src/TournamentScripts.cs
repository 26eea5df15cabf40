/*
 * Plain data classes for tournaments, ranking rows, album ranking records and prize tiers. Each
 * class has a parameterless constructor that sets zero or empty defaults. All of them except
 * TournamentRankData also have a constructor that fills fields from arguments. TournamentRankData
 * pairs the player's own ranking and score with a list of RankData rows.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using jsonMap = System.Collections.Generic.Dictionary<string, object>;



public class TournamentData
{
	public int tIndex;
	public int tMap;
	public int tFIsh;
	public int tType;
	public int tStTime;
	public int tEndTime;

    /// <summary>
    /// This is the only auto-property here, and both constructors start it false.
    /// </summary>
    public bool tIsOpen { get; set; }
	public int myRanking;
	public float myScore;
	public bool tIsResult;

	public TournamentData()
	{
		tIndex = 0;
		tMap = 0;
		tFIsh = 0;
		tType = 0;
		tStTime = 0;
		tEndTime = 0;
		tIsOpen = false;
		myRanking = 0;
		myScore = 0f;
		tIsResult = false;

	}

	/// <summary>
	/// Only the schedule fields and the result flag come from arguments; the open flag, ranking and
	/// score always start at false or zero.
	/// </summary>
	public TournamentData(int index, int map, int fish, int type, int sttime, int endtime, bool isResult)
	{
		tIndex = index;
		tMap = map;
		tFIsh = fish;
		tType = type;
		tStTime = sttime;
		tEndTime = endtime;
		tIsOpen = false;
		myRanking = 0;
		myScore = 0f;
		tIsResult = isResult;
	}
}

public class RankData
{
	public string userName;
	public string country;
	public int userLv;
	public float score;

	public RankData()
	{
		userName = string.Empty;
		country = string.Empty;
		userLv = 0;
		score = 0f;
	}

	/// <summary>
	/// The argument order differs from the field order, since the country code comes last.
	/// </summary>
	public RankData(string name, int lv, float s, string ccode)
	{
		userName = name;
		userLv = lv;
		score = s;
		country = ccode;
	}
}

public class TournamentRankData
{
	public int myRanking;
	public float myScore;
	/// <summary>
	/// It is initialized inline, so a new instance already holds an empty list even though the
	/// constructor body is empty.
	/// </summary>
	public List<RankData> rankList = new List<RankData>();

	public TournamentRankData()
	{
		
	}
}

public class AlbumRankingData
{
	public long userid;
	public string firstname;
	public float fishrecord;
	public string so_userid;
	public int soType;

	public AlbumRankingData()
	{
		userid = 0;
		firstname = string.Empty;
		fishrecord = 0f;
		// The so fields default to "-1" and -1 rather than empty or zero.
		so_userid = "-1";
		soType = -1;
	}
	
	public AlbumRankingData(long uId, string uName, float record, string mSo_userid, int mSotype)
	{
		userid = uId;
		firstname = uName;
		fishrecord = record;
		so_userid = mSo_userid;
		soType = mSotype;
	}
}

public class TournamentPrizeData
{
	public int rRank;
	public int rewardId;
	public int rReward;

    public TournamentPrizeData()
	{
		rRank = 0;
		rewardId = 0;
		rReward = 0;
	}

	public TournamentPrizeData(int rank, int rid, int reward)
	{
		rRank = rank;
		rewardId = rid;
		rReward = reward;
	}
}
