/*
 * Keeps the result screen's coin and bucks labels matched to the Player's totals every frame. It
 * hides the EnableObj group while the recharge purchase or aquarium UI is open. When the language
 * changes, it refills the screen's texts from the shared system font tables. CheckAllSellBtn swaps
 * between the tank progress bar and the sell-all button. A click on AllSellBtn sets
 * BattleUI.JustSellFish and calls BackToHarbo.
 */
using UnityEngine;

public class ResultFPandPT : MonoBehaviour {

    
    public RF2UI_Control mRF2UI_Control;

    public GameObject[] EnableObj;
    public UILabel[] mValue_Coins_Bucks; // 획득한 코인

    public Player mPlayer;

    public UILabel[] UI_FontText;
    public UILabel UI_FontTextUpgrade;
    public UILabel UI_FontText_Capacity;
    public UILabel UI_FontText_GradeLimit;
    public UILabel UI_FontTextGrade;
    public UILabel UI_FontTextBest;
    public UILabel UI_FontMaxLevel;
    public UILabel allSellLabel;
    public UILabel UI_FontText_ToAqua;

	// Use this for initialization
	void Start ()
    {
        mPlayer = Player.Instance();
        mValue_Coins_Bucks[0].text = mPlayer.Coins.ToString();
        mValue_Coins_Bucks[1].text = mPlayer.Bucks.ToString();

    }
	public void CheckAllSellBtn()
	{
			// The sell-all button's parent is shown only when the tank bar reads exactly 1, and
			// the bar is hidden at that point, so exactly one of the two is visible.
			allSellLabel.gameObject.transform.parent.gameObject.SetActive( RF2UI_Control.instance().BattleResult_grp.Tank_ProgressBar.value == 1 );
			RF2UI_Control.instance().BattleResult_grp.Tank_ProgressBar.gameObject.SetActive( !(RF2UI_Control.instance().BattleResult_grp.Tank_ProgressBar.value == 1) );
	}
	
	// Update is called once per frame
	void Update ()
    {
        if( RechargePurchase.Instance.IsActive ||
            AquariumUI.Instance.IsActive())
        {
            // SetActive is called only on objects whose state differs, so nothing is toggled on
            // frames where the overlay state has not changed.
            for( int i = 0; i < EnableObj.Length; i ++ )
            {
                if( EnableObj[i].activeSelf == true )
                    EnableObj[i].SetActive( false );
            }
        }
        else
        {
            for( int i = 0; i < EnableObj.Length; i ++ )
            {
                if( EnableObj[i].activeSelf == false )
                    EnableObj[i].SetActive( true );
            }
        }


        // Any exception while writing the labels is discarded, so a missing label or player leaves
        // the labels stale instead of stopping Update.
        try
        {
            mValue_Coins_Bucks[0].text = mPlayer.Coins.ToString();
            mValue_Coins_Bucks[1].text = mPlayer.Bucks.ToString();
        }
        catch
        {
        }
    }

    public void ChangeLangeResultFPandPT()
    {
        // The loop starts at 1, so UI_FontText[0] keeps its text; label i takes result string i.
        for (int i = 1; i < UI_FontText.Length; ++i)
            UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetResult(i);
        UI_FontTextUpgrade.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Message(3);
        UI_FontText_Capacity.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(2);
        UI_FontText_GradeLimit.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(3);
        UI_FontTextGrade.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(5);
        UI_FontTextBest.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(8);
        UI_FontMaxLevel.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(13);
        allSellLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(15);
        UI_FontText_ToAqua.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(1);
    }

    private void OnBtn( GameObject go )
    { 
        // Dispatch goes by the clicked object's name; names other than AllSellBtn do nothing.
        switch(go.name)
        {
		case "AllSellBtn":			
				BattleUI.Instance().JustSellFish = true;
				BattleUI.Instance().BackToHarbo();			
			break;
        }
    }
}
