/*
 * Drives one row of a per-map quest list. SetQuestInfo stores the map index and mode and calls
 * ChangeInfo, which reads quest state from Player and rebuilds the row. ChangeInfo hides the
 * optional elements, then shows either the all-clear layout or the progress layout with a reward
 * icon and a Go or Done button. OnClickGo and OnClickDone pass the row's map and mode to
 * popup_control.
 */
using UnityEngine;

public class SubQuestItem : MonoBehaviour {
	
	/// <summary>
	/// ChangeInfo reads both values, so setting them directly instead of through SetQuestInfo
	/// leaves the row stale until ChangeInfo runs.
	/// </summary>
	public int m_iMapIndex;
	public int m_iMapMode;
	
	public UISprite sprMode;	
	public UILabel labMapName;
	public UILabel labQuestDesc;
	public UILabel labQuestNumber;
	
	
	private Color dayColor = new Color(0.9764706f, 0.91764706f, 0.49411765f);		// #F9EA7E		
	private Color nightColor = new Color(0.48235294f, 0.95686275f, 1.0f);			// #7BF4FF
	private Color modeColor;
	public UISprite sprMaster;
	
	public GameObject goRewarGrp;
	public GameObject goAllClearReward;
	public GameObject[] goRewardIcons;
	public UILabel labRewardCount;
	
	public UISprite goButtonGo;
	public GameObject goButtonDone;
	public GameObject goAllClearButton;
	
	
	public void SetQuestInfo(int mIndex, int mMode)
	{
		m_iMapIndex = mIndex;
		m_iMapMode = mMode;
		
		ChangeInfo();
	}
	
	public void ChangeInfo()
	{
		Player mPlayer = Player.Instance();
		
		// This result chooses between the all-clear branch and the progress branch below.
		m_bIsAllClearQuest = mPlayer.CheckMapQuestMax(m_iMapIndex, m_iMapMode);
		
		// Only mode 0 counts as day. Any other value, such as 1 or 2, takes the night colour and
		// the moon sprite.
		if (m_iMapMode == 0) 
		{
			modeColor = dayColor;
			sprMode.spriteName = "ico_sun";
		}
		else
		{
			modeColor = nightColor;
			sprMode.spriteName = "ico_moon";
		}
		
		labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(m_iMapIndex);
		
		sprMode.color = modeColor;
		labMapName.color = modeColor;
		// The quest number, master sprite, both buttons, reward group and all-clear elements are
		// hidden first so that only the chosen branch's elements end up visible on a repeat
		// refresh.
		labQuestNumber.gameObject.SetActive(false);
		
		sprMaster.gameObject.SetActive(false);
		goButtonDone.SetActive(false);
		goButtonGo.gameObject.SetActive(false);
		goRewarGrp.SetActive(false);
		goAllClearReward.SetActive(false);
		goAllClearButton.SetActive(false); 
		
		if (m_bIsAllClearQuest) 
		{
			// 올 클리어
			sprMaster.gameObject.SetActive(true);
			// In this layout the quest number and the Go and Done buttons stay hidden.
			goAllClearReward.SetActive(true);
			goAllClearButton.SetActive(true);
			labQuestDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("QuestAllClear");
		}
		else
		{
			labQuestNumber.gameObject.SetActive(true);
			goRewarGrp.SetActive(true);
			
			// 완료
			labQuestNumber.gameObject.SetActive(true);
			// The first argument is false for mode 0 and true otherwise, matching the day and
			// night test above. The description joins the GetMapQuestData text fetched with
			// GlobalData.AppLanguage + 6 and the fish state string.
			labQuestNumber.text = mPlayer.GetMapQuestComplete((m_iMapMode == 0)?false:true, m_iMapIndex, false);			
			labQuestDesc.text = mPlayer.GetMapQuestData(m_iMapIndex, GlobalData.AppLanguage + 6, m_iMapMode) + mPlayer.GetMapQuestFishState(m_iMapIndex, m_iMapMode);
			
			// 보상 사랑.. 코인.. 랜덤
			int mQuestRewardKind = mPlayer.GetMapQuesRewardKind(m_iMapIndex, m_iMapMode);
			// With a valid reward kind exactly one icon is active; for example, kind 1 with three
			// icons shows only goRewardIcons[1]. A kind outside 0 to Length-1 leaves every icon
			// hidden.
			for (int i = 0; i < goRewardIcons.Length; i++)
			{
				if (i == mQuestRewardKind)
				{
					goRewardIcons[i].SetActive(true);
				}
				else
				{
					goRewardIcons[i].SetActive(false);
				}
			}
			// 보상 개수
			labRewardCount.text = mPlayer.GetMapQuestData(m_iMapIndex, 3, m_iMapMode);
			
			// 완료 혹은 Go
			if (mPlayer.GetMapQuestFishState_Clear(m_iMapIndex, m_iMapMode)) // 퀘스트 리워드 받았으면 완료버튼
			{
				goButtonDone.SetActive(true);
			}
			else
			{
				goButtonGo.gameObject.SetActive(true);
				// In the Battle scene, Go is disabled and greyed for the row that matches the
				// selected map and mode. In every other case the collider is re-enabled, undoing
				// an earlier disable such as the one OnClickDone makes.
				if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle && m_iMapIndex == RF2UI_Control.instance().selectMapControl.MapIndex  
				    && m_iMapMode == RF2UI_Control.instance().selectMapControl.CURR_MODE)
				{
					goButtonGo.GetComponent<Collider>().enabled = false;
					goButtonGo.color = Color.gray;
				}
				else
				{
					goButtonGo.GetComponent<Collider>().enabled = true;
					goButtonGo.color = Color.white;
				}
			}
		}
	}
	
	/// <summary>
	/// Written only by ChangeInfo; it holds the result of the latest refresh.
	/// </summary>
	private bool m_bIsAllClearQuest;
	
	
	public void OnClickGo()
	{
		// 해당 맵으로 이동 - 맵 선택에 있는거..동일한 기능
		RF2UI_Control.instance().popup_control.ClickGoMapQuest(m_iMapIndex, m_iMapMode);
	}
	
	public void OnClickDone()
	{
		// The row switches to a disabled grey Go button before ReceiveMapQuest is called, so Done
		// cannot be tapped twice from this row. A later ChangeInfo redraws the row from Player
		// state.
		goButtonDone.SetActive(false);
		goButtonGo.gameObject.SetActive(true);
		goButtonGo.GetComponent<Collider>().enabled = false;
		goButtonGo.color = Color.gray;
		
		RF2UI_Control.instance().popup_control.ReceiveMapQuest(m_iMapIndex, m_iMapMode);
	}
}
