/*
 * Drives a championship ranking popup with three tabs: this week, last week and hall of fame.
 * Awake fills the localized labels and sends the weekly request. OnWeeklyReturn or OnHOFReturn
 * deserializes each reply and calls SetTab, which fills the own-rank labels, gives tied players
 * the same rank and rebuilds the recycled scroll list. RankItemChanged fills each list row from
 * the stored result. mbBlockDestroy stays true from each request until SetTab finishes.
 */
using UnityEngine;

public class ChampionShipPopup : MonoBehaviour {

	public static ChampionShipPopup Instance{get;private set;}

	public GameObject goWeeklyActive;
	public GameObject goHofActive;
	public GameObject goLastWeekActive;
	public GameObject goLastWeekDeactive;
	public GameObject goChampionshipPanel;
	public UILabel labMyRanking;
	public UILabel labMyRankTxt;
	public UILabel labMyScore;
	public UILabel labExpireTimeActive;
	public UILabel labExpireTimeDeActive;
	public GameObject goInfo;

	public UILabel[] localLabel;
	public UILabel labNoHof;

	private Champs_Type champsType;
	public UIDraggablePanel2 mDraggablePanel;
	private Result_7301 result_weekly;
	private Result_7302 result_hof;

	/// <summary>
	/// Raised before each request and lowered at the end of SetTab or on an error reply.
	/// </summary>
	private bool mbBlockDestroy = false;
	private int miWeekNumber;
	/// <summary>
	/// End of the current week, taken from the last successful weekly reply; the empty hall-of-fame
	/// message counts down to it.
	/// </summary>
	private long mLEndWeekly;

	/// <summary>
	/// Holds a Rank_Type value; OnWeeklyReturn reads it to choose between the Weekly and LastWeek
	/// tabs, because both tabs send the same request.
	/// </summary>
	public int rankType;

	void Awake () {
		Instance = this;
		
		goInfo.SetActive(false);
		
		ChangeLang();
		
		// Rows of the scroll list are instances of this prefab, recycled and refilled through
		// RankItemChanged.
		mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject> ("Assets/AB_Prefab/prefabs/", "ChampionShipItem");
		
		// The first weekly request starts here, so the popup cannot be closed until its reply
		// arrives.
		mbBlockDestroy = true;
		rankType = (int)Rank_Type.DavyRank;
		RF2UI_Control.instance().facebook_json.SetJsonData((int)Protocol_Client_Type.Actitvity_ChamptionShip_Weekly, true, OnWeeklyReturn);
	}

	void Start () {
	
	}
	
	void ChangeLang(){
		// The slot order must match the scene: SetTab later toggles slot 7 and slot 10 as a pair,
		// showing 7 with the player's own rank and score and 10 when there is none.
		localLabel[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)Champs_WordType.LastWeek);
		string wordWeek = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)Champs_WordType.Weekly);
		localLabel[1].text = wordWeek;
		localLabel[2].text = wordWeek;
		
		string wordHof = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)Champs_WordType.Hof);
		localLabel[3].text = wordHof;
		localLabel[4].text = wordHof;
		
		localLabel[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)Champs_WordType.Ranking);
		localLabel[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)Champs_WordType.Score);
		localLabel[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
		localLabel[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)Champs_WordType.LocalInfo);
		
		localLabel[9].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)Champs_WordType.LocalInfo);
		
		localLabel[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);
	}
	
	public static void OpenChampionShip(){
		// Loads the popup prefab and adds it under the popup root; its Awake then starts the
		// weekly request.
		GameObject goPanel = AssetBundleMgr.LoadAsset<GameObject> ("Assets/AB_Prefab/Popup2/", "ChampionShipPopup");
		NGUITools.AddChild(RF2UI_Control.instance().UI_Root_prefab_Popup, goPanel);
		
	}
	
	public void SetTab(Champs_Type cType){
		
		// The panel is turned on at the first tab fill, and ClosePopup only destroys the popup
		// once this panel is active.
		if(!goChampionshipPanel.activeSelf){
			goChampionshipPanel.SetActive(true);	
		}
		
		champsType = cType;
		if (cType == Champs_Type.Weekly)
		{
			goWeeklyActive.SetActive(true);
			goHofActive.SetActive(false);
			labNoHof.gameObject.SetActive(false);
			goLastWeekActive.SetActive(false);
			
			// A score of zero counts as not taking part: the rank and score labels are hidden and
			// slot 10 is shown instead.
			if(result_weekly.data.myScore > 0){
				labMyRanking.text = result_weekly.data.myRank.ToString();
				labMyScore.text = result_weekly.data.myScore.ToString();
				labMyRanking.gameObject.SetActive(true);
				labMyScore.gameObject.SetActive(true);
				localLabel[7].gameObject.SetActive(true);
				localLabel[10].gameObject.SetActive(false);
			}else{
				labMyRanking.gameObject.SetActive(false);
				labMyScore.gameObject.SetActive(false);
				localLabel[7].gameObject.SetActive(false);
				localLabel[10].gameObject.SetActive(true);
			}

			
			string reMinT = GlobalData.Instance().getReminTime(result_weekly.data.endTime);
			labExpireTimeActive.text = reMinT;
			labExpireTimeDeActive.text = reMinT;
			
			// Clear the old rows and scroll back to the top before the list is rebuilt with the
			// new count.
			mDraggablePanel.RemoveAll();
			mDraggablePanel.ResetPosition();
			
			int localRank=0;
			int cnt = result_weekly.data.list.Count;
			int tmpScore = 0;
			int prevScore = -1;
			
			// Assign competition ranks in list order, where tied scores share a rank and the next
			// rank skips: scores 100, 100, 90 become ranks 1, 1, 3. prevScore starts at -1 so the
			// first entry opens a new rank. Ranks follow the order the server sent.
			for(int i=0; i<cnt; i++){
				tmpScore = result_weekly.data.list[i].score;
				if(tmpScore != prevScore){
					localRank = i+1;
				}
				
				result_weekly.data.list[i].ranking = localRank;
				prevScore = tmpScore;
			}
			
			mDraggablePanel.Init (cnt, RankItemChanged);	
		}
		else if (cType == Champs_Type.Hof)
		{
			goWeeklyActive.SetActive(false);
			goHofActive.SetActive(true);	
			goLastWeekActive.SetActive(false);
			
			labMyRanking.text = result_hof.data.myRank.ToString();
			labMyScore.text = result_hof.data.myPoint.ToString();

			mDraggablePanel.RemoveAll();
			mDraggablePanel.ResetPosition();
			
			int localRank=0;
			int cnt = result_hof.data.list.Count;
			// An empty hall of fame hides every own-rank label and shows a message with the time
			// left until the weekly end.
			if (cnt == 0)
			{
				labMyRanking.gameObject.SetActive(false);
				labMyScore.gameObject.SetActive(false);
				localLabel[7].gameObject.SetActive(false);
				localLabel[10].gameObject.SetActive(false);
				labNoHof.gameObject.SetActive(true);
				labNoHof.text = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)Champs_WordType.NoHofText),GlobalData.Instance().getReminTime(mLEndWeekly));
			}
			else
			{
				labNoHof.gameObject.SetActive(false);
				if(result_hof.data.myPoint > 0){
					labMyRanking.text = result_hof.data.myRank.ToString();
					labMyScore.text = result_hof.data.myPoint.ToString();
					labMyRanking.gameObject.SetActive(true);
					labMyScore.gameObject.SetActive(true);
					localLabel[7].gameObject.SetActive(true);
					localLabel[10].gameObject.SetActive(false);
				}else{
					labMyRanking.gameObject.SetActive(false);
					labMyScore.gameObject.SetActive(false);
					localLabel[7].gameObject.SetActive(false);
					localLabel[10].gameObject.SetActive(true);
				}
				int tmpScore = 0;
				int prevScore = -1;
				for(int i=0; i<cnt; i++){
					tmpScore = result_hof.data.list[i].score;
					if(tmpScore != prevScore){
						localRank = i+1;
					}
					result_hof.data.list[i].ranking = localRank;
					prevScore = tmpScore;
				}
				mDraggablePanel.Init (cnt, RankItemChanged);
			}
		}else{
			// The last-week tab reads result_weekly, which OnWeeklyReturn filled for a request
			// made with rankType set to Lastweek.
			goWeeklyActive.SetActive(false);
			goHofActive.SetActive(false);
			goLastWeekActive.SetActive(true);
			labNoHof.gameObject.SetActive(false);
			
			if(result_weekly.data.myScore > 0){
				labMyRanking.text = result_weekly.data.myRank.ToString();
				labMyScore.text = result_weekly.data.myScore.ToString();
				labMyRanking.gameObject.SetActive(true);
				labMyScore.gameObject.SetActive(true);
				localLabel[7].gameObject.SetActive(true);
				localLabel[10].gameObject.SetActive(false);
			}else{
				labMyRanking.gameObject.SetActive(false);
				labMyScore.gameObject.SetActive(false);
				localLabel[7].gameObject.SetActive(false);
				localLabel[10].gameObject.SetActive(true);
			}
			
			mDraggablePanel.RemoveAll();
			mDraggablePanel.ResetPosition();
			
			int localRank=0;
			int cnt = result_weekly.data.list.Count;
			int tmpScore = 0;
			int prevScore = -1;
			
			for(int i=0; i<cnt; i++){
				tmpScore = result_weekly.data.list[i].score;
				if(tmpScore != prevScore){
					localRank = i+1;
				}
				
				result_weekly.data.list[i].ranking = localRank;
				prevScore = tmpScore;
			}
			
			mDraggablePanel.Init (cnt, RankItemChanged);	
		}
		
		// Lowering the flag here lets ClosePopup and the back key destroy the popup again.
		mbBlockDestroy = false;
	}
	
	/// <summary>
	/// Called by the draggable panel for each row it shows; index points into the list of the
	/// selected tab, and the weekly and last-week tabs share result_weekly.
	/// </summary>
	public void RankItemChanged(UIListItem item, int index){
		ChanpionRankItem cRI = item.Target.GetComponent<ChanpionRankItem>();
		if (champsType == Champs_Type.Weekly || champsType == Champs_Type.LastWeek)
		{
			cRI.SetInfo(result_weekly.data.list[index],result_weekly.data.myRank);			
		}
		else 
		{
			cRI.SetInfo(result_hof.data.list[index],result_hof.data.myRank);
		}
	}
	
	public void OnClickButton(GameObject go){
		switch(go.name){
		case "3_Weekly_Deactive":

			// A request is sent only when switching to another tab; tapping the current tab does
			// nothing.
			if(champsType != Champs_Type.Weekly){
				mbBlockDestroy = true;
				rankType = (int)Rank_Type.DavyRank;
				RF2UI_Control.instance().facebook_json.SetJsonData((int)Protocol_Client_Type.Actitvity_ChamptionShip_Weekly, true, OnWeeklyReturn);
			}
			
		break;
		case "3_HOF_Deactive":
			if(champsType != Champs_Type.Hof){
				mbBlockDestroy = true;
				RF2UI_Control.instance().facebook_json.SetJsonData((int)Protocol_Client_Type.Activity_ChamptionShip_HOF, true, OnHOFReturn);
			}
		break;
		case "3_LastWeek_Deactive":
			if(champsType != Champs_Type.LastWeek){
				mbBlockDestroy = true;
				rankType = (int)Rank_Type.Lastweek;
				RF2UI_Control.instance().facebook_json.SetJsonData((int)Protocol_Client_Type.Actitvity_ChamptionShip_Weekly, true, OnWeeklyReturn);
			}
		break;
		
		case "10_xBtn_popup":			
			ClosePopup();
		break;		
		case "10_Info_btn":
			goInfo.SetActive(true);
		break;
		case "2_ok_btn":
			goInfo.SetActive(false);
		break;			
		};
	}
	
	public void ClosePopup(){
		// Ignored while a reply is pending; the error paths clear the flag before they
		// call this.
		if(mbBlockDestroy)return;
		
		if(this.gameObject.activeSelf && goChampionshipPanel.activeSelf){
			StopAllCoroutines();
			NGUITools.Destroy(this.gameObject);	
		}
	}
	
	/// <summary>
	/// Returns true when the popup is active and took the back key: it closes the info panel if
	/// that is open, otherwise it tries to close the popup, which is refused while a request is
	/// pending.
	/// </summary>
	public bool CheckBackKey(){
		if(!this.gameObject.activeSelf) return false;
		
		if(goInfo.activeSelf){
			goInfo.SetActive(false);
		}else{
			ClosePopup();	
		}
		
		return true;
	}
	
	public void OnWeeklyReturn(string wwwdata){
		if(result_weekly!=null){
			result_weekly = null;	
		}
		
		// The previous result is replaced whole; rows read it through RankItemChanged, so SetTab
		// rebuilds the list right after.
		result_weekly = JsonFx.Json.JsonReader.Deserialize<Result_7301>(wwwdata);
		if(result_weekly.ret == (int)ErrorType.IS_OK){
			mLEndWeekly = result_weekly.data.endTime;
			miWeekNumber = result_weekly.data.times;
			// The last-week tab buttons appear only from the second week on, as reported in times.
			if(miWeekNumber > 1){
				goLastWeekDeactive.SetActive(true);
				goLastWeekActive.SetActive(true);
			}else{
				goLastWeekDeactive.SetActive(false);
				goLastWeekActive.SetActive(false);
			}
			if(rankType == (int)Rank_Type.DavyRank){
				SetTab(Champs_Type.Weekly);
			}else{
				SetTab(Champs_Type.LastWeek);
			}
		}else{
			
			mbBlockDestroy = false;
			ClosePopup();
			// The error message is shown whether or not ClosePopup destroyed the popup.
			RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)GeneralPopupMsg.Facebook_Server_ErrMsg_2, RF2UI_Popup_Control.PopupType.PB_OK);
		}		
	}
	
	public void OnHOFReturn(string wwwdata){
		if(result_hof!=null){
			result_hof = null;	
		}
		
		result_hof = JsonFx.Json.JsonReader.Deserialize<Result_7302>(wwwdata);
		if(result_hof.ret == (int)ErrorType.IS_OK){
			SetTab(Champs_Type.Hof);
		}else{
			mbBlockDestroy = false;
			ClosePopup();
			RF2UI_Control.instance().popup_control.ShowGeneralPopup((int)GeneralPopupMsg.Facebook_Server_ErrMsg_2, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}	
}
