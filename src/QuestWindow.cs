/*
 * Shows the rank quest panel and a per-map sub-quest list. ShowQuestWindow fills the main quest
 * area through SetQuestInfo and rebuilds the grid with two SubQuestItem rows per stage. One frame
 * later it replays the panel's scale tween; OnTweenComplete then scrolls to the stored selection.
 * ChangeInfo refreshes the existing rows in place instead of rebuilding them. The Go and Done
 * buttons follow rank quest state read from rankQuest_Mamanger, and clicks are forwarded to
 * popup_control, with m_bIsGoShop telling it whether Go leads to the shop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Plain serializable record of a rank quest's numbers and completion flag; Unity serializes its
/// public fields for inspector editing.
/// </summary>
[System.Serializable]
public class Class_RankQuest_grp
{
	public int QuestNo;
	public int QuestLv;
	public int reward_ID;
	public int reward_count;
	public int Quest_Type;
	public int parameter1;
	public float parameter2;
	public int parameter3;
	public int STR;
	public int parameter1_player;
	public float parameter2_player;
	public int parameter3_player;
	public bool isComplete;
}

public class QuestWindow : MonoBehaviour 
{
	public int m_iMapIndex;
	public int m_iMapMode;
	public int m_iMaxStage;
	/// <summary>
	/// Row to scroll to; SetSelectItem treats a negative value as the top of the list.
	/// </summary>
	public int m_iSelectedItem;
	
	public UILabel labTxtMainQuest;
	public UILabel labTxtSubQuest;
	
	public UILabel	labLvName;
	public UILabel	labQuestDesc;
	public UILabel	labLvNumber;
	
	public GameObject goRewarGrp;
	public GameObject goAllClearReward;
	public GameObject[] goRewardIcons;
	public UILabel	labRewardCount;
	
	public UISprite goButtonGo;
	public GameObject goButtonDone;
	
	public GameObject goAllClearButton;
	
	private bool m_bIsAllClearQuest = false;
	
	public GameObject mScrollView;
	public UIGrid mGrid;
	
	/// <summary>
	/// Set by SetQuestInfo and handed to ClickGoMainQuest when Go is clicked.
	/// </summary>
	private bool m_bIsGoShop = false;

	public void OnTweenComplete()
	{
		// Scrolls the list to the row stored in m_iSelectedItem.
		SetSelectItem(m_iSelectedItem);
	}
	
	public GameObject _Go;
	
	public void ShowQuestWindow(int mapIndex, int mapMode, int selectedItem)
	{
		_Go.SetActive(false);
		
		labTxtMainQuest.text = RF2UI_Control.instance().m_UI_SystemFont.GetQuest(1);
		labTxtSubQuest.text = RF2UI_Control.instance().m_UI_SystemFont.GetQuest(2);
		
		m_iMapIndex = mapIndex;
		m_iMapMode = mapMode;
		
		m_iMaxStage = RF2UI_Control.instance().selectMapControl.MAX_STAGE;
		
		SetQuestInfo(mapIndex, mapMode);

		int childCount = this.mGrid.transform.childCount;
		
		// Children are removed from last to first because detaching one shifts the indices of
		// those after it. Detaching before Destroy matters because Destroy only takes effect at
		// the end of the frame, so Reposition below would otherwise still lay them out.
		for(int i = childCount-1; i >=0; i--)
		{
			Transform cChild = this.mGrid.transform.GetChild(i);
			cChild.gameObject.SetActive(false);
			cChild.parent = null;
			Destroy(cChild.gameObject);
		}
		
		this.mGrid.enabled = true;
		// Each stage gets two rows, mode 0 then mode 1, named with zero-padded even and odd
		// numbers; stage 2 yields "3_SubQuestItem_04 " and "3_SubQuestItem_05 ".
		for(int i = 0;i < m_iMaxStage;++i)
		{
			GameObject cGo = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "3_SubQuestItem");
			
			cGo.name = string.Format("3_SubQuestItem_{0:d2} ", i * 2);
			cGo.transform.parent = this.mGrid.transform;
			cGo.transform.localScale = Vector3.one;
			cGo.transform.localPosition = Vector3.zero;
			cGo.GetComponent<SubQuestItem>().SetQuestInfo(i,0);
			
			GameObject cGo1 = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "3_SubQuestItem");
			
			cGo1.name = string.Format("3_SubQuestItem_{0:d2} ",(i * 2) + 1);
			cGo1.transform.parent = this.mGrid.transform;
			cGo1.transform.localScale = Vector3.one;
			cGo1.transform.localPosition = Vector3.zero;
			cGo1.GetComponent<SubQuestItem>().SetQuestInfo(i,1);
		}
		
		this.mGrid.Reposition();
		
		// The object must be active before StartCoroutine, since Unity cannot start a coroutine on
		// an inactive object.
		gameObject.SetActive(true);
		
		m_iSelectedItem = selectedItem;
		StartCoroutine(ShowWindow());
	}
	
	
	IEnumerator ShowWindow()
	{
		// Waits until the end of the frame before showing the panel and replaying its scale tween
		// from the beginning.
		yield return new WaitForEndOfFrame();
		
		_Go.SetActive(true);
		
		TweenScale ts = _Go.GetComponent<TweenScale>();
		ts.ResetToBeginning();
		ts.PlayForward();
	}
	
	public void ChangeInfo(int mapIndex, int mapMode, int selectedItem)
	{
		m_iMapIndex = mapIndex;
		m_iMapMode = mapMode;
		
		SetQuestInfo(mapIndex, mapMode);
		int childCount = this.mGrid.transform.childCount;
		
		// Every grid child is expected to carry a SubQuestItem.
		for(int i = 0; i < childCount;++i)
		{
			this.mGrid.transform.GetChild(i).GetComponent<SubQuestItem>().ChangeInfo();
		}
		
		// Scrolls only for a real, changed selection; a negative value keeps the current scroll.
		if(selectedItem >= 0)
		{
			if(m_iSelectedItem != selectedItem)
			{
				m_iSelectedItem = selectedItem;
				SetSelectItem(m_iSelectedItem);
			}
		}
	}
	
	public void SetSelectItem(int num)
	{	
		float tmpPos = 0;
		// Rows are 156 units tall, two per stage. With MAX_STAGE 5 the limit is 156*10-700 = 860,
		// so row 7 (1092) is clamped to 860.
		float tmpMaxPos = 156f * ((RF2UI_Control.instance().selectMapControl.MAX_STAGE)*2) -700;
		
		if(num >= 0)
		{
			tmpPos = 156 * num;
			
			if(tmpPos >= tmpMaxPos)
			{
				tmpPos = tmpMaxPos;
			}
		}
	
		StartCoroutine(ScrollSpring(mScrollView, new Vector3(0, tmpPos, 0), 13f));
	}
	
    private IEnumerator ScrollSpring(GameObject go, Vector3 mPos, float strength)
    {
        yield return new WaitForEndOfFrame();
        try
        {
            // Any exception from starting the spring is swallowed, so a failed scroll does
            // nothing.
            SpringPanel.Begin(go, mPos, strength);
        }
        catch
        {
        }
    }
    
	public void SetQuestInfo(int mapIndex, int mapMode)
	{		
		m_iMapIndex = mapIndex;
		m_iMapMode = mapMode;
		
		int tmpReward = 0;
		
		int tmpQuestIndex = RF2UI_Control.instance().rankQuest_Mamanger.GetQuestUserLv();
		
		// The rank index is 0-based, so index 0 is shown as level 1.
		labLvNumber.text = RF2UI_Control.instance().m_SourceTextData.GetLevelTxt()+" "+(tmpQuestIndex+1);
		labLvName.text = RF2UI_Control.instance().m_SourceTextData.Get_RankName(tmpQuestIndex);  
		
		//	reset
		goButtonDone.SetActive(false);
		goButtonGo.gameObject.SetActive(false);
		
		goRewarGrp.SetActive(false);
		goAllClearReward.SetActive(false);
		goAllClearButton.SetActive(false);
		
		m_bIsAllClearQuest = RF2UI_Control.instance().rankQuest_Mamanger.GetCompleteEND();
		if(m_bIsAllClearQuest)
		{
			goAllClearReward.SetActive(true);
			goAllClearButton.SetActive(true);
			labQuestDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("QuestAllClear");
		}
		else
		{
			goRewarGrp.SetActive(true);
			labQuestDesc.text = RF2UI_Control.instance().rankQuest_Mamanger.GetQuestObjective();
			
			tmpReward = RF2UI_Control.instance().rankQuest_Mamanger.GetRewardID();
			// Only the icon whose position equals the reward ID is shown; an ID outside the array
			// hides them all.
			for(int i=0; i<goRewardIcons.Length; i++)
			{
				if(i == tmpReward)
				{
					goRewardIcons[i].SetActive(true);
				}
				else
				{
					goRewardIcons[i].SetActive(false);
				}
			}
			
			labRewardCount.text = RF2UI_Control.instance().rankQuest_Mamanger.GetRewardValue();
				
			int tmpMapIndex = RF2UI_Control.instance().rankQuest_Mamanger.GetCurrentMainQuestMap();
			
			// A finished quest shows Done; otherwise Go appears, enabled or not depending on where
			// the quest points.
			if(RF2UI_Control.instance().rankQuest_Mamanger.IsComplete() && !RF2UI_Control.instance().rankQuest_Mamanger.GetCompleteEND())
			{
				goButtonDone.SetActive(true);
			}
			else if(tmpMapIndex >= 0)
			{
				int tmpMapId = GlobalData.Instance().GetMapID(RF2UI_Control.instance().selectMapControl.MapIndex, 
					RF2UI_Control.instance().selectMapControl.CURR_MODE);
			
				goButtonGo.gameObject.SetActive(true);
				// Go is grayed and unclickable only while already in a battle on the quest's own
				// map. The quest map is compared with the map ID of the current index and mode.
				if(GameMain.Instance().CurrentScene != GameMain.SceneNum.Battle || tmpMapIndex != tmpMapId)
				{
					m_bIsGoShop = false;

					goButtonGo.GetComponent<Collider>().enabled = true;
					goButtonGo.color = Color.white;
					goButtonGo.GetComponent<UIButtonColor>().defaultColor = Color.white;
				}
				else
				{
					//disable 
					goButtonGo.GetComponent<Collider>().enabled = false;
					goButtonGo.color = Color.gray;
					goButtonGo.GetComponent<UIButtonColor>().defaultColor = Color.gray;
				}
			}
			else
			{
				int tmpMainQuestType = RF2UI_Control.instance().rankQuest_Mamanger.GetCurrentMainQuestType();
				//	shop
				goButtonGo.gameObject.SetActive(true);
				// With no quest map, quest types 6 and 7 send Go to the shop; other types leave it
				// disabled.
				if(tmpMainQuestType == 6  || tmpMainQuestType == 7 )
				{
					m_bIsGoShop = true;
					goButtonGo.GetComponent<Collider>().enabled = true;
					goButtonGo.color = Color.white;
					goButtonGo.GetComponent<UIButtonColor>().defaultColor = Color.white;
				}
				else
				{
					//disable 
					goButtonGo.GetComponent<Collider>().enabled = false;
					goButtonGo.color = Color.gray;
					goButtonGo.GetComponent<UIButtonColor>().defaultColor = Color.gray;
				}
			}
		}
	}
	
	public void OnClickGo()
	{
		RF2UI_Control.instance().popup_control.ClickGoMainQuest(m_bIsGoShop);
	}
	
	public void OnClickDone()
	{
		// Done is swapped for a disabled Go before the reward request, so this button cannot
		// request it twice.
		goButtonDone.SetActive(false);
		goButtonGo.gameObject.SetActive(true);
		
		//disable 
		goButtonGo.GetComponent<Collider>().enabled = false;
		goButtonGo.color = Color.gray;
		goButtonGo.GetComponent<UIButtonColor>().defaultColor = Color.gray;
		
		RF2UI_Control.instance().popup_control.ReceiveMainQuest();
	}
	
	public void OnClickClose()
	{
		RF2UI_Control.instance().popup_control.CheckBackKeyQuest_030();
	}
}
