/*
 * Fills the player's rank panel for the current tournament and shows it. With no ranking (zero or
 * below) it shows placeholders and hides both arrows.
 */
using UnityEngine;

public class TournamentMyRecord : MonoBehaviour 
{
	public UILabel labMyRank;
	public UILabel labRanking;
	public UILabel labRecord;
	public GameObject rank_up_arrow;
	public GameObject rank_down_arrow;
	
	public void showInfo()
	{
		int	tType = RF2UI_Control.instance().CurrentTournament.tType;
		
		labMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);	// 나의 랭킹

		string	text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);				// @위
		int temp = RF2UI_Control.instance().CurrentTournament.myRanking;

		if( temp > 0 )
		{
			text = text.Replace("@" , string.Empty+temp);

			labRanking.text = text;
			float score = RF2UI_Control.instance().CurrentTournament.myScore;

			// Type 0 shows the score as a whole number; any other type shows two decimals with KG,
			// so 3.456 shows as "3.46 KG".
			if( tType == 0 )
			{
				labRecord.text = string.Empty + (int)score;
			}
			else
			{
				string	str = string.Format( "{0:f2}" , score );
				labRecord.text = str + " KG";
			}
			
			Player	p = Player.Instance();
			// A larger rank number is a worse place, so moving from 3 to 5 shows the down arrow. A
			// stored value of 0 means there is nothing to compare against.
			if( p.BeforeTournamentRanking == 0 || p.BeforeTournamentRanking == temp )
			{
				rank_up_arrow.SetActive(false);
				rank_down_arrow.SetActive(false);
			}
			else if( temp > p.BeforeTournamentRanking )
			{
				rank_up_arrow.SetActive(false);
				rank_down_arrow.SetActive(true);
			}
			else
			{
				rank_up_arrow.SetActive(true);
				rank_down_arrow.SetActive(false);
			}
		}
		else
		{
			labRanking.text = " - ";
			labRecord.text = " ---";
			rank_up_arrow.SetActive(false);
			rank_down_arrow.SetActive(false);
		}
		
		this.gameObject.SetActive(true);
	}
}
