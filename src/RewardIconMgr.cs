/*
 * Shows the child icon that matches a reward and writes its count. IDs from 100 to 399 collapse to
 * their hundred, so 257 shows "icon_200", while other IDs keep their own number. Every child with
 * a different name is hidden. Timer rewards get a minute unit appended to the count.
 */
using UnityEngine;

public class RewardIconMgr : MonoBehaviour {
	public UILabel labRewardCount;
	public GameObject countBg;
	
	public void SetIcon(int rewardID, int rewardCount){
		int baseIconID = rewardID;
		if( baseIconID >= 100 && baseIconID < 200 ){
			baseIconID = 100;
		} else if( baseIconID >= 200 && baseIconID < 300 ){
			baseIconID = 200;
		} else if( baseIconID >= 300 && baseIconID < 400 ){
			baseIconID = 300;
		} 
		
		int iCount = transform.childCount;
		string tempStr = "icon_" + baseIconID.ToString( );
		for( int i = 0; i< iCount; i++){
			GameObject go = transform.GetChild(i).gameObject;
			if( go.name == tempStr ){
				go.SetActive(true);
			} else {
				go.SetActive(false);
			}
		}
		
		//타이머 아이템은 특별 처리 한다.(2013.11.18)
		if( rewardID == (int)RF2_BasicStructure.ItemID.ITEM_TIMER_300 ){
			labRewardCount.text = rewardCount.ToString() + RF2UI_Control.instance().m_SourceTextData.Get_TimeName( (int)RF2UI_Control.TimeName.TN_MINUTE );
		} else {
			labRewardCount.text = rewardCount.ToString() ;
		}
		
		if( countBg != null ){
			countBg.SetActive(true);
		}
		labRewardCount.gameObject.SetActive(true);
	}
}
