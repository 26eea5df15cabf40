/*
 * One row of the tournament result list. Awake localizes the fixed captions. SetInfo, called by
 * TournamentMgr.TabResult, stores the row's index into RF2UI_Control.TournamentResultList and
 * fills the player's record, the title and icon for the tournament kind, the target fish, the map
 * name and the time span. A button click makes that result the current tournament and requests its
 * ranking or prize data for its map.
 */
using UnityEngine;

public class TournamentResultItem : MonoBehaviour 
{
	public UILabel	labLocalizeResult;
	public UILabel	labLocalizePrizeInfo;
	public UILabel	labLocalizeMyRank;

	public UISprite	sprIcon;
	public UILabel	labTournamentTitle;
	
	public UILabel	labTargetFishName;
	public UISprite	sprTargetFishGrade;
	
	public UILabel	labTimeValue;
	public UILabel	labPlaceValue;
	
	public UILabel	labMyRankingValue;
	public UILabel	labMyRecordValue;
	public UILabel	labNoRanking;
	
	public GameObject	goDot;

	/// <summary>
	/// Index into TournamentResultList, kept so OnclickButton can set the current tournament later.
	/// </summary>
	private int	m_iTournamentIndex;
	
	private	TournamentData	mTournamentData;
	
	void Awake()
	{
		labLocalizeResult.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(1);
		labLocalizePrizeInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(9);
		labLocalizeMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
		labNoRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);
	}
	
	public void SetInfo( int tIndex , int kind , int fishID , int mapID , string sTime , string eTime )
	{
		m_iTournamentIndex = tIndex;
		mTournamentData = RF2UI_Control.instance().TournamentResultList[ m_iTournamentIndex ];
	
		// 내 전적
		int	temp = mTournamentData.myRanking;
		string	text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);				// @위
		// A rank of 0 or less means the player has no record, so the rank, record and dot are
		// hidden and the no-ranking label is shown.
		if( temp > 0 )
		{
			text = text.Replace("@" , temp.ToString() );

			labMyRankingValue.text = text;
			float score = mTournamentData.myScore;

			// Kind 0 shows a whole-number score; any other kind shows two decimals with KG.
			if( kind == 0 )
			{
				labMyRecordValue.text = string.Empty + (int)score;
			}
			else
			{
				string	str = string.Format( "{0:f2}" , score );
				labMyRecordValue.text = str + " KG";
			}
			
			labNoRanking.gameObject.SetActive(false);
			labMyRankingValue.gameObject.SetActive(true);
			labMyRecordValue.gameObject.SetActive(true);
			goDot.SetActive(true);
		}
		else
		{
			labMyRankingValue.gameObject.SetActive(false);
			labMyRecordValue.gameObject.SetActive(false);
			goDot.SetActive(false);
			
			labNoRanking.gameObject.SetActive(true);
		}
		
		// 토너먼트 정보
		if( kind == 0 )				// 무게 랭킹
		{
			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(5);
			labTournamentTitle.color = new Color(1,241/255.0f,128/255.0f);
			sprIcon.spriteName = "contest_ico_contm";
		}
		else if( kind == 1 )		// 씨알 랭킹
		{
			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(6);
			labTournamentTitle.color = new Color(1,160/255.0f,135/255.0f);
			sprIcon.spriteName = "contest_ico_contb";
		}
		
		RawFishData	fishData = GlobalData.Instance().GetFishLoadPathFromID( fishID );
		sprTargetFishGrade.spriteName = GlobalData.Instance().getGradeSmallIconName( (int)fishData.level );
		labTargetFishName.text = fishData.Fishname;

		labPlaceValue.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(mapID);

		labTimeValue.text = sTime + "~" + eTime;
	}
	
	
	public void OnclickButton( GameObject go )
	{
		// Set before the name check, so a click with an unmatched name still changes
		// CurrentTournament; the requests then read its map.
		RF2UI_Control.instance().CurrentTournament = RF2UI_Control.instance().TournamentResultList[ m_iTournamentIndex ];
		
		int	tMapID = 0;
		switch( go.name )
		{
		case "10_BTN_ranking":
			tMapID = RF2UI_Control.instance().CurrentTournament.tMap;
			RF2UI_Control.instance().facebook_json.ReqTournamentRaking( tMapID , 1 );
			break;
			
		case "10_BTN_reward":
			tMapID = RF2UI_Control.instance().CurrentTournament.tMap;
			RF2UI_Control.instance().facebook_json.ReqTournamentPrize( tMapID );
			break;
			
		default:
			break;
		}
	}
}
