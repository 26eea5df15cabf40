/*
 * Fills a record widget with the player's league icon, rank text, score and rank-change arrow,
 * read from the shared rival manager, then activates the widget's GameObject.
 */
using UnityEngine;

public  class RivalMyRecord : MonoBehaviour {
	
	public UILabel labRivalText;
	public UILabel labRanking;
	public UILabel labRecord;
	
	public UISprite sprLeagueIcon;	
	public GameObject rank_up_arrow;
	public GameObject rank_down_arrow;
	
	public void showInfo()
	{		
		// The sprite name is built by appending the league grade, and MakePixelPerfect then
		// resizes the sprite to that image's size.
		sprLeagueIcon.spriteName = "ico_rival_g"+RF2UI_Control.instance().rival_Manager.getMyLeagueGrade();
		sprLeagueIcon.MakePixelPerfect();		
				
		string strTmp = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);
		int ranking = RF2UI_Control.instance().rival_Manager.getMyRanking();
		
		int beforeRanking = RF2UI_Control.instance().rival_Manager.getMyRankingBefore();
		
		// A ranking of zero or below is treated as unranked: dashes are shown and both arrows are
		// hidden.
		if(ranking > 0 )
		{
			strTmp = strTmp.Replace("@", ""+ranking);
			labRanking.text = strTmp;
			float myScore =(float) RF2UI_Control.instance().rival_Manager.getMyScroe();
			labRecord.text = ""+(int)myScore;
				
			if(beforeRanking == ranking)
			{
				rank_up_arrow.SetActive(false);
				rank_down_arrow.SetActive(false);
			}
			else if(ranking > beforeRanking)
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
		
		
		
		
		gameObject.SetActive(true);
	}
	
}
