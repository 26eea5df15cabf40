/*
 * Plain holder classes that group NGUI widget references by screen section. The Serializable
 * attribute lets Unity save and show each group as a nested block of fields on a component, so the
 * widgets are wired in the Inspector instead of looked up in code. None of these classes has
 * methods.
 */
using UnityEngine;

[System.Serializable]
public class RivalResultGrp
{
	/// <summary>
	/// Unlike the other members, these two are plain int values rather than widget references, so
	/// this group carries league numbers alongside its widgets.
	/// </summary>
	public int					beforeLeague;
	public int					nextLeague;
	
	public UISprite				sprLeagueIcon;
	public UILabel				labLeagueName;
	public UILabel				labResultTxt;
	
	public UILabel				labRewardTxt;
	public UILabel				labRewardCount;
	public GameObject			rewardIconBucks;
	public GameObject			rewardIconCoins;
	
	public UISprite				sprTrophy;
	public UILabel				labMyRankingTxt;
	public UILabel				labMyRanking;
	
	public GameObject[]			goParticle;
	public UIDraggablePanel2	mDraggablePanel;
}

[System.Serializable]
public class LeagueChangeGrp
{
	public UISprite				sprBeforeLeagueIcon;
	public UISprite				sprCurrentLeagueIcon;
	
	public UILabel				labLeagueNameBefore;
	public UILabel				labLeagueNameCurrent;
	
	public UILabel				labTitle;	
}

[System.Serializable]
public class LeagueTodayGrp
{
	public UISprite				sprLeagueIcon;	
	public UILabel				labLeagueName;
	public UILabel				labTitle;	
}

[System.Serializable]
public class CurrnetRankGrp
{
	/// <summary>
	/// Each tab's state is kept as separate active and deactive objects rather than one object with
	/// two looks.
	/// </summary>
	public GameObject			goRivalTapActive;
	public GameObject			goRivalTapDeactive;
	
	public GameObject			goWorldTapActive;
	public GameObject			goWorldTapDeactive;
	
	public GameObject[]			LeagueIconActive;
	public GameObject[]			LeagueIconDeactive;
	
	public UILabel				labMyRanking;
	public UILabel				labMyRankingTxt;
	public UILabel				labMyScore;	
	public UIDraggablePanel2	mDraggablePanel;
}

[System.Serializable]
public class RivalDescGrp
{
	public UILabel				labTitleTxt;
	public GameObject			goLastInfo;
	public GameObject			goLastInfoNoExist;
	public UISprite				sprLeagueIcon;
	
	public UILabel				labLastText;
	public UILabel				labLastRank;
	public UILabel				labNoLastRankTxt;
	public UILabel				labRivalDescTxt;
	public UIDraggablePanel2	mDraggablePanel;
}

[System.Serializable]
public class WaitResultGrp
{
	public UILabel				labWaitResultTxt;
}

[System.Serializable]
public class LastBattleGrp
{
	/// <summary>
	/// Root is the one GameObject in this group; the other members are labels.
	/// </summary>
	public GameObject			Root;
	public UILabel				labTitleTxt;
	public UILabel				labWinCount;
	public UILabel				labDrawCount;
	public UILabel				labLoseCount;
	public UILabel				labRivalPoint;
	public UILabel				labGotchaPoint;
}
