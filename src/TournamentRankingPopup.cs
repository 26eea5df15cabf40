/*
 * Fills and shows the ranking popup from RF2UI_Control.TournamentRanking. It sets the localized
 * labels, the player's own rank and score when ranked, and then either a virtualized list of
 * ranking rows or an empty message.
 */
using UnityEngine;

public class TournamentRankingPopup : MonoBehaviour 
{
	public UILabel labResultTxt;
	public UILabel labEmptyRanking;
	public UILabel labNoMyRank;
	
	public UILabel labMyRank;
	public UILabel labRanking;
	public UILabel labRecord;
	
	public GameObject goMyRankGrp;
	
	public UIDraggablePanel2 mScrollView;
	
	private bool	m_bIsBigFish;
	
	private	int		m_iTotalCount;
	private	int		m_iMyRanking;
	
	void Awake()
	{
	}
	
	public void ShowPopup()
	{
		labResultTxt.text =  RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(1);
		labEmptyRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(11);
		labNoMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);
		
		labMyRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
		
		m_iTotalCount = RF2UI_Control.instance().TournamentRanking.rankList.Count;
		m_bIsBigFish = false;
		
		int	tType = RF2UI_Control.instance().CurrentTournament.tType;
		// Only type 1 counts as big fish for the row scores, while the own-record line below
		// formats every type other than 0 as weight.
		if( tType == 1 )			// 랭킹 정보 , bigFish
		{
			m_bIsBigFish = true;
		}
		
		string	text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);				// @위
		m_iMyRanking = RF2UI_Control.instance().TournamentRanking.myRanking;
		
		if( m_iMyRanking > 0 )
		{
			text = text.Replace("@" , string.Empty+m_iMyRanking);

			labRanking.text = text;
			float score = RF2UI_Control.instance().TournamentRanking.myScore;

			if( tType == 0 )
			{
				labRecord.text = string.Empty + (int)score;
			}
			else
			{
				string	str = string.Format( "{0:f2}" , score );
				labRecord.text = str + " KG";
			}
			goMyRankGrp.SetActive( true );
			labNoMyRank.gameObject.SetActive( false );
		}
		else
		{
			goMyRankGrp.SetActive( false );
			labNoMyRank.gameObject.SetActive( true );
		}

		this.gameObject.SetActive(true);
		
		if( m_iTotalCount > 0 )
		{
			labEmptyRanking.gameObject.SetActive(false);
			mScrollView.gameObject.SetActive(true);
			
			// Init takes the row count and a callback that fills whichever UIListItem is bound to
			// an index, passing that index as the zero-based ranking. The callback reads
			// m_bIsBigFish and the shared rank list when it runs, so rows filled later reflect
			// their values at that time.
			mScrollView.Init( m_iTotalCount , delegate( UIListItem item , int index )
			{
				TournamentRakingItem	script = item.Target.GetComponent<TournamentRakingItem>();
				script.SetInfo( index , RF2UI_Control.instance().TournamentRanking.rankList[index] , m_bIsBigFish );
			});
			mScrollView.ResetPosition();
		}
		else
		{
			labEmptyRanking.gameObject.SetActive(true);
			mScrollView.gameObject.SetActive(false);
		}
	}
}
