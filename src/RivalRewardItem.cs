/*
 * Fills one row of the rival reward table from the RivalRewardData that the rival manager returns
 * for a list index. A row is either a league header, showing league name, icon, background color
 * and rank span, or a reward line, showing the rank span with a bucks or coins icon and a count.
 * SetInfo shows one of the two groups and hides the other.
 */
using UnityEngine;

/// <summary>
/// 2016.11.10
/// 보상 설정 관련
/// </summary>
public class RivalRewardItem : MonoBehaviour
{
	public UISprite sprRewardLeagueIcon;
	public UILabel labRank;
	
	public GameObject rewardIconBucks;
	public GameObject rewardIconCoins;
	public UILabel labRewardCount;
	
	public GameObject goRewardInfo;
	public GameObject goLeagueInfo;
	// 리그 정보 표시
	public UISprite sprBg;
	public UILabel labLeagueName;
	public UILabel labLeagueRank;
	public UISprite sprLeagueIcon;
	
	/// <summary>
	/// Background colors indexed by groupID, so league rows need a groupID from 0 to 4.
	/// </summary>
	Color[] bgColor = {new Color(211f/255.0f, 97f/255.0f, 236f/255.0f),
					   new Color(255f/255.0f, 223f/255.0f, 94f/255.0f),
					   new Color(195f/255.0f, 195f/255.0f, 195f/255.0f),
					   new Color(255f/255.0f, 201f/255.0f, 114f/255.0f),
					   new Color(137f/255.0f, 229f/255.0f, 255f/255.0f)
	};
	public void SetInfo(int index) {
		RivalRewardData rInfo = RF2UI_Control.instance().rival_Manager.getRewardInfo(index);
		if (rInfo.IsLeagueInfo) {
			goRewardInfo.gameObject.SetActive(false);
			goLeagueInfo.gameObject.SetActive(true);
			
			sprLeagueIcon.spriteName = "ico_rival_g" + rInfo.groupID;
			
			// League names are the rival strings at id 6 plus groupID.
			labLeagueName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(6 + rInfo.groupID);
			sprBg.color = bgColor[rInfo.groupID];
            
			if (rInfo.stRank != rInfo.endRank) {
				// An endRank of 0 means an open-ended span: the text reads the start rank followed
				// by "~", and string 17 is appended to the league name.
				if (rInfo.endRank == 0) {
					labLeagueRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(16) + "  " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rInfo.stRank.ToString()) + " ~";
					labLeagueName.text += " " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(17);
				}else {
					labLeagueRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(16) + "  " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rInfo.stRank.ToString()) + " ~ " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rInfo.endRank.ToString());
					// Span length divided by 20 with integer division: ranks 1 to 100 give 100 /
					// 20 = 5, ranks 1 to 30 give 1; the result fills the "@" of string 15 appended
					// to the league name.
					int num = (rInfo.endRank - rInfo.stRank +1) / 20;
					string str = "  " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(15).Replace("@", num.ToString());
					labLeagueName.text += str;
				}
			}
			else {
				labLeagueRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(16) + "  " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rInfo.stRank.ToString());
			}
		}
		else {
			goLeagueInfo.gameObject.SetActive(false);
			goRewardInfo.gameObject.SetActive(true);
			sprRewardLeagueIcon.spriteName = "ico_rival_g" + rInfo.groupID;
			sprRewardLeagueIcon.MakePixelPerfect();
            
			if (rInfo.stRank != rInfo.endRank) {
				// String 2 is a rank template whose "@" is replaced by the number; a span shows
				// both ends, a single rank only one.
				labRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rInfo.stRank.ToString()) + " ~ " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rInfo.endRank.ToString());
			}else {
				labRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", rInfo.stRank.ToString());
			}
			
			// A zero reward count hides the count label; reward ID 901 shows the bucks icon, any
			// other ID the coins icon.
			if (rInfo.rewardCount == 0) {
				labRewardCount.gameObject.SetActive(false);
			}
			else {	
				if (rInfo.rerawdID == 901) {
					//캐쉬
					rewardIconBucks.SetActive(true);
					rewardIconCoins.SetActive(false);
				}
				else {
					//골드
					rewardIconBucks.SetActive(false);
					rewardIconCoins.SetActive(true);
				}
				
				labRewardCount.text = "X " + rInfo.rewardCount;
				labRewardCount.gameObject.SetActive(true);
			}
		}
	}
}
