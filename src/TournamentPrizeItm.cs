/*
 * Shows one prize row: a single rank such as "3" or a range such as "4 ~ 10", with the prize count
 * as "X n".
 */
using UnityEngine;

public class TournamentPrizeItm : MonoBehaviour 
{
	public UILabel labRanking;
	public UILabel labPrizeCount;
	
	public void SetPrizeInfo( int sRank , int eRank , int prizeCount )
	{
		if( sRank == eRank )
		{
			labRanking.text = eRank.ToString();
		}
		else
		{
			labRanking.text = sRank.ToString() + " ~ " + eRank.ToString();
		}
		labPrizeCount.text = "X " + prizeCount;
	}
}
