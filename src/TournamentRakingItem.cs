/*
 * Fills one ranking row from a zero-based position and a RankData entry, including the country
 * flag sprite.
 */
using UnityEngine;

public class TournamentRakingItem : MonoBehaviour 
{
	public UILabel labRank;
	public UISprite sprFlags;
	public UILabel labName;
	public UILabel labScore;
	
	public GameObject	goCrown;
	
	public void SetInfo( int ranking , RankData rData , bool isBigFish )
	{
		Color	temp;
		
		// ranking is zero-based: 0 is first place with the crown and yellow text, 1 and 2 are
		// white, and later places are light blue. The label shows ranking + 1.
		if( ranking == 0 )
		{
			goCrown.SetActive(true);
			temp = new Color( 253 / 255.0f , 232 / 255.0f , 71 / 255.0f );
		}
		else if( ranking < 3 )
		{
			goCrown.SetActive(false);
			temp = Color.white;
		}
		else
		{
			goCrown.SetActive(false);
			temp = new Color( 138 / 255.0f , 232 / 255.0f , 1 );
		}

		labRank.color = temp;
		labName.color = temp;
		labScore.color = temp;
		
		labRank.text = (ranking+1).ToString();
		labName.text = rData.userName;
		
		// Big-fish scores get two decimals with KG; others are shown as whole numbers.
		if( isBigFish )
		{
			string score = string.Format( "{0:f2}" , rData.score );
			labScore.text = score + " KG";
		}
		else
		{
			labScore.text = string.Empty+(int)rData.score;
		}
		sprFlags.spriteName = RF2UI_Control.instance().m_UI_SystemFont.GetAlpha2Code( rData.country );
	}
}
