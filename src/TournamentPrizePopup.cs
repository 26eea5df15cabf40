/*
 * Builds the prize popup from TournamentPrizeList: every entry but the last fills one row in
 * order, and the last entry is shown as the default prize. Rows beyond the list are hidden.
 */
using UnityEngine;

public class TournamentPrizePopup : MonoBehaviour 
{
	public TournamentPrizeItm[]	prizeItem;
	
	public UILabel labPrizeTxt;
	public UILabel labDefaultPrizeTxt;
	public UILabel labDefaultPrizeCount;

	public void ShowPopup()
	{
		labPrizeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(9);

		int	prizeItmLength = prizeItem.Length;
		int	rewardSummary = RF2UI_Control.instance().TournamentPrizeList.Count - 1;

		int	start = 1;
		int	end = 0;

		for( int i=0 ; i<prizeItmLength ; i++ )
		{
			if( i >= rewardSummary )
			{
				prizeItem[i].gameObject.SetActive(false);
				continue;
			}
			else
			{
				prizeItem[i].gameObject.SetActive(true);
			}
			
			// Each entry's rRank is the last rank of its band, and the next band starts one after
			// it. rRank values 1, 3 and 10 give rows "1", "2 ~ 3" and "4 ~ 10".
			end = RF2UI_Control.instance().TournamentPrizeList[i].rRank;
			
			prizeItem[i].SetPrizeInfo( start , end , RF2UI_Control.instance().TournamentPrizeList[i].rReward );
			
			start = end + 1;
		}
		
		labDefaultPrizeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(10);
		labDefaultPrizeCount.text = "X " + RF2UI_Control.instance().TournamentPrizeList[rewardSummary].rReward;

		this.gameObject.SetActive(true);
	}
}
