/*
 * Fills one map's normal and expert sides: each side shows quest progress when open, or a lock
 * with the required level and pack price, and the change tweens can be replayed.
 */
using UnityEngine;


public class SelectMapSetting : MonoBehaviour
{
	public SelectMapQuest NormalQuest;
	public SelectMapQuest ExpertQuest;
	
	public SelectMapLock NormalLock;
	public SelectMapLock ExpertLock;
	
	public TweenPosition MapChange_TP;
	public TweenScale MapChange_TS;
	public TweenColor MapChange_TC;
    public GameObject Dot_SpotAlbum;

    void Start()
    {
    }
	
	public void SetFocusSelect(int index, bool isEffect) 
	{
        Player player = Player.Instance();
        // Pack number is 1000800 plus the index for normal, 100 more for expert at the later step;
        // index 2 gives 1000802 and 1000902.
        int dayPackNum = 1000800 + index;
        int price = 0;

		// A side is locked only when rank is below the requirement and its open-state entry is 0;
		// the # in the unlock text becomes the required rank plus one.
		if(player.Rank < RF2UI_Control.instance().aRequireRank[index]
        && player.MapOpenState_Normal[index] == 0)
		{
            NormalQuest.gameObject.SetActive(false);
            NormalLock.gameObject.SetActive(true);
			
			string strOpenLv = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Unlock_lv");
			strOpenLv = strOpenLv.Replace("#", (RF2UI_Control.instance().aRequireRank[index]+1).ToString());
			NormalLock.labOpenLv.text = strOpenLv;

            // Element 1 of the price array is shown.
            price = RF2UI_Control.instance().facebook_json.result_Json_4008.GetStoreInfo_Sales_Price(dayPackNum)[1];
            NormalLock.labPrice.text = price.ToString();
		}
		else
		{
            NormalLock.gameObject.SetActive(false);
            NormalQuest.gameObject.SetActive(true);
		
			// The first argument is false for normal and true for expert, for both the count text
			// and the bar fill.
			NormalQuest.labCount.text = player.GetMapQuestComplete(false, index, false);
			NormalQuest.sprBar.fillAmount = player.GetMapQuestComplete_Gauge(false,index);
		}

		if(player.Rank < RF2UI_Control.instance().aRequireRankEx[index] 
        && player.MapOpenState_Ex[index] == 0)
		{
            ExpertQuest.gameObject.SetActive(false);
            ExpertLock.gameObject.SetActive(true);
						
			string strOpenLv = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Unlock_lv");
			strOpenLv = strOpenLv.Replace("#", (RF2UI_Control.instance().aRequireRankEx[index] + 1).ToString());
			ExpertLock.labOpenLv.text = strOpenLv;

            dayPackNum += 100;
            price = RF2UI_Control.instance().facebook_json.result_Json_4008.GetStoreInfo_Sales_Price(dayPackNum)[1];
            ExpertLock.labPrice.text = price.ToString();
		}
		else
		{
            ExpertLock.gameObject.SetActive(false);
            ExpertQuest.gameObject.SetActive(true);
			
			ExpertQuest.labCount.text = player.GetMapQuestComplete(true, index, false);
			ExpertQuest.sprBar.fillAmount = player.GetMapQuestComplete_Gauge(true,index);
		}

		if(isEffect)
		{
			// Each tween is reset before PlayForward so it restarts from its beginning, and then
			// enabled to run.
			MapChange_TC.ResetToBeginning();
			MapChange_TS.ResetToBeginning();
			MapChange_TP.ResetToBeginning();

			MapChange_TC.PlayForward();
			MapChange_TS.PlayForward();
			MapChange_TP.PlayForward();
			
			MapChange_TC.enabled = true;
			MapChange_TS.enabled = true;
			MapChange_TP.enabled = true;
		}
	}
}
