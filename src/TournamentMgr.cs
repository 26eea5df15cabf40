/*
 * Runs the tournament screen, which has a schedule tab and a result tab. showTournament opens the
 * screen, resets the tab index and load flags, then opens the schedule tab. Each tab builds its
 * rows once per opening: it sorts the shared tournament lists from RF2UI_Control into order lists
 * and instantiates one asset-bundle prefab per row. GoTournament closes the screen and starts
 * fishing on the current tournament's map, and QuitTournamentMgr hides the screen and destroys the
 * built rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentMgr : MonoBehaviour 
{
	
	private static TournamentMgr sInstance = null;
	/// <summary>
	/// Lazily finds an active TournamentMgr in the scene and caches it; returns null while none
	/// exists.
	/// </summary>
	public static TournamentMgr Instance
	{
		get 
		{
			if( sInstance == null )
				sInstance = FindObjectOfType(typeof(TournamentMgr)) as TournamentMgr;
			
			return sInstance;
		}
	}
	
	/// <summary>
	/// Cached by showTournament and used by QuitTournamentMgr, so the screen must be shown before
	/// it is quit.
	/// </summary>
	private RF2UI_Popup_Control popup_countrol;
	
	/// <summary>
	/// Needs at least five labels; entries 1 and 2 share the first tournament string, and entries 3
	/// and 4 share the second.
	/// </summary>
	public UILabel[] labConstText;
	
    public GameObject deActive_schedule;
    public GameObject deActive_result;
    public GameObject tab_schedule;
    public GameObject tab_result;
	
	public UILabel labEmptySchedule;
	
	public Transform	Tournament_Panel_Transform;

	public UIScrollView	scrollView_Schedule;
	public Transform	mGridSchedule;
	public UIScrollView	scrollView_Result;
	public Transform	mGridResult;
	public Transform	gridTransform;
	/// <summary>
	/// Current tab: -1 none, 0 schedule, 1 result. Each tab method returns early when already on
	/// its tab, and ViewTargetFish only acts on the schedule tab.
	/// </summary>
	private	int	m_iIndex;
	
	public GameObject scheduleGrp;
	public GameObject resultGrp;
	public Camera fishCamera;
	
	private	List<TournamentOrderData>	orderList = new List<TournamentOrderData>();
	private	List<TournamentOrderData>	orderResultList = new List<TournamentOrderData>();
	
	/// <summary>
	/// Once a tab's rows are built they are not rebuilt until showTournament clears these flags.
	/// </summary>
	private bool m_bIsLoadSchedule;
	private bool m_bIsLoadResult;


	public void ChangeLang_Tournament()
	{
		string stringLabel1 = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(0);
		string stringLabel2 = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(1);
		
		labConstText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("IconName_6");
		labConstText[1].text = stringLabel1;
		labConstText[2].text = stringLabel1;
		labConstText[3].text = stringLabel2;
		labConstText[4].text = stringLabel2;
		
		labEmptySchedule.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(12);
	}

    public void showTournament()
    {
        RF2UI_Control.instance().blockPanel.SetActive(false);
        RF2UI_Control.instance().SetOffBackground();
        RF2UI_Control.instance().ShowUpUI(true);
		popup_countrol = RF2UI_Control.instance().popup_control;
		
		// Resetting to -1 keeps TabSchedule below from returning early on reopening.
		m_iIndex = -1;
		RF2UI_Control.instance().Root_grp[13].gameObject.SetActive(true);      //  토너먼트 목록

		RF2UI_Control.instance().CheckTournamentTime();
		
		// Clearing both flags forces each list to rebuild from current data on every opening.
		m_bIsLoadSchedule = false;
		m_bIsLoadResult = false;
		
		TabSchedule();
    }
	
	public void clearItem()
	{
		int tCount = gridTransform.childCount;
		// Walks children from the last index down; Destroy takes effect after the current frame,
		// so the objects stay in the hierarchy until then.
		for( int i=tCount-1 ; i >= 0 ; i-- )
		{
			Destroy( gridTransform.GetChild(i).gameObject );
		}
	}

	public void clearScheduleItem()
	{
		int tCount = mGridSchedule.childCount;
		for( int i=tCount-1 ; i >= 0 ; i-- )
		{
			Destroy( mGridSchedule.GetChild(i).gameObject );
		}
	}

	public void TabSchedule()
	{
		if( m_iIndex == 0 )
		{
			return;
		}
		
		m_iIndex = 0;
		
		scheduleGrp.SetActive( true );
		resultGrp.SetActive( false );
        deActive_schedule.SetActive(false);
        tab_schedule.SetActive(true);
        tab_result.SetActive(false);
		
		// The inactive result tab button shows only when there are results to switch to.
		if( RF2UI_Control.instance().TournamentResultList.Count > 0 )
		{
			deActive_result.SetActive(true);
		}
		else
		{
			deActive_result.SetActive(false);
		}
		
		if( m_bIsLoadSchedule == false )
		{
			SetOrderList();
			clearScheduleItem();
			
			Vector3 itemPos = new Vector3( 0 , 254 , 0 );
			
			int count = orderList.Count;
			
			// With no tournaments the empty label shows and the method returns before marking the
			// tab loaded or springing the scroll view, so each later switch to this tab tries
			// again.
			if( count == 0 )
			{
				labEmptySchedule.gameObject.SetActive(true);
				return;
			}
			else
			{
				labEmptySchedule.gameObject.SetActive(false);
			}
			
			int	tType = 0;
			int	tFish = 0;
			int	tMap = 0;
			int	tState = 1;
			string	tStTime = string.Empty;
			string	tEndTime = string.Empty;
			
			int	origin;
			for( int i=0 ; i<count ; i++ )
			{
				// origin maps the sorted row back to its position in TournamentList.
				origin = orderList[i].index;
				tType = RF2UI_Control.instance().TournamentList[origin].tType;
				tFish = RF2UI_Control.instance().TournamentList[origin].tFIsh;
				tMap = RF2UI_Control.instance().TournamentList[origin].tMap;
				tState = orderList[i].state;
				int	temp1 = RF2UI_Control.instance().TournamentList[origin].tStTime;
				int	temp2 = RF2UI_Control.instance().TournamentList[origin].tEndTime;
				// Times are stored as HHMM integers: 930 formats as "09:30" and 1405 as "14:05".
				tStTime = string.Format( "{0:D2}" , (temp1/100) ) + ":" + string.Format( "{0:D2}" , (temp1%100) );
				tEndTime = string.Format( "{0:D2}" , (temp2/100) ) + ":" + string.Format( "{0:D2}" , (temp2%100) );
				
				GameObject newItem = AssetBundleMgr.LoadABPrefab( "Assets/AB_Prefab/prefabs/Tournament/" , "Tournament_Item" );
				newItem.name = newItem.name + "_" + (i);
				newItem.transform.parent = mGridSchedule;
				// Rows are spaced 410 units apart downward from y 254: row 0 sits at 254 and row 2
				// at -566.
				itemPos.y = 254 - 410 * i;
				newItem.transform.localPosition = itemPos;
				newItem.transform.localRotation = Quaternion.identity;
				newItem.transform.localScale = Vector3.one;
				
				TournamentItem script = newItem.transform.GetComponent<TournamentItem>();
				script.SetInfo( origin , tType , tFish , tMap , tStTime , tEndTime , tState );
			}
			
			m_bIsLoadSchedule = true;
		}
		
		// Springs the scroll view back to its origin on every switch to this tab, whether or not
		// rows were rebuilt.
		SpringPanel.Begin( scrollView_Schedule.gameObject, new Vector3( 0.0f, 0.0f, 0.0f ), 13.0f );
	}
	
	public void clearResultItem()
	{
		int tCount = mGridResult.childCount;
	    for( int i=tCount-1 ; i >= 0 ; i-- )
	    {
	        Destroy( mGridResult.GetChild(i).gameObject );
	    }
	}

	public void TabResult()
	{
		if( m_iIndex == 1 )
		{
			return;
		}
		
		m_iIndex = 1;
		
		scheduleGrp.SetActive( false );
		resultGrp.SetActive( true );
        deActive_result.SetActive(false);
        tab_result.SetActive(true);
		deActive_schedule.SetActive(true);
        tab_schedule.SetActive(false);
		
		if( m_bIsLoadResult == false )
		{
			// 정렬해서 넣어줌
			SetOrderResultList();

			clearResultItem();
			
			Vector3 itemPos = new Vector3( 0 , 312 , 0 );
			
			int	count = orderResultList.Count;
			
			// Result rows are 300 units apart starting at y 312. An empty list returns without
			// marking the tab loaded, and no empty message is shown here.
			if( count == 0 )
			{
				return;
			}
			
			int	tType = 0;
			int	tFish = 0;
			int	tMap = 0;
			string	tStTime = string.Empty;
			string	tEndTime = string.Empty;
			int	origin;
			
			for( int i=0 ; i<count ; i++ )
			{
				origin = orderResultList[i].index;
				tType = RF2UI_Control.instance().TournamentResultList[origin].tType;
				tFish = RF2UI_Control.instance().TournamentResultList[origin].tFIsh;
				tMap = RF2UI_Control.instance().TournamentResultList[origin].tMap;
				int	 temp1 = RF2UI_Control.instance().TournamentResultList[origin].tStTime;
				int	 temp2 = RF2UI_Control.instance().TournamentResultList[origin].tEndTime;
				
				tStTime = string.Format( "{0:D2}" , (temp1/100) ) + ":" + string.Format( "{0:D2}" , (temp1%100) );
				tEndTime = string.Format( "{0:D2}" , (temp2/100) ) + ":" + string.Format( "{0:D2}" , (temp2%100) );
				
				GameObject newItem = AssetBundleMgr.LoadABPrefab( "Assets/AB_Prefab/prefabs/Tournament/" , "Tournament_Result_Item" );
				newItem.name = newItem.name + "_" + (i);
				newItem.transform.parent = mGridResult;
				itemPos.y = 312 - 300 * i;
				newItem.transform.localPosition = itemPos;
				newItem.transform.localRotation = Quaternion.identity;
				newItem.transform.localScale = Vector3.one;
				
				TournamentResultItem script = newItem.transform.GetComponent<TournamentResultItem>();
				// Passes the result-list index so the row can look up its own TournamentData
				// later.
				script.SetInfo( orderResultList[i].index , tType , tFish , tMap , tStTime , tEndTime );
			}
			
			m_bIsLoadResult = true;
		}
		
		SpringPanel.Begin( scrollView_Result.gameObject, new Vector3( 0.0f, 0.0f, 0.0f ), 13.0f );
	}

	/// <summary>
	/// Notifies the popup control, hides the screen and destroys both tabs' rows; the load flags
	/// stay set until the next showTournament.
	/// </summary>
	public void QuitTournamentMgr()
	{
		popup_countrol.CheckBackKeyTournament();
		
		this.gameObject.SetActive(false);
		
		clearScheduleItem();
		clearResultItem();
	}
	
	/// <summary>
	/// 토너먼트 진행
	/// </summary>
	/// <param name="possGo">true : go!</param>
	public void GoTournament( bool possGo )
	{
		if( possGo )
		{
			// Closes the screen first, then selects the current tournament's map, flags tournament
			// mode, marks it open and starts fishing.
			QuitTournamentMgr();
			
			RF2UI_Control.instance().selectMapControl.setState( RF2UI_Control.instance().CurrentTournament.tMap, false );
			RF2UI_Control.instance().m_bIsTournament = true;
			RF2UI_Control.instance().CurrentTournament.tIsOpen = true;
			
			// Zero makes TournamentMyRecord.showInfo hide both rank arrows on the first ranking
			// shown after starting.
			Player.Instance().BeforeTournamentRanking = 0;
			
			RF2UI_Control.instance().OnClickGoFishing( 1 );
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 96 , RF2UI_Popup_Control.PopupType.PB_OK );
		}
	}
	
	public void OnClickTournament( GameObject go )
	{
		// Routes by button name; any other name is ignored.
		switch( go.name )
		{
		case "10_xBtn_tournament":
			QuitTournamentMgr();
			break;
			
		case "2_Tournament_deActive":
			TabSchedule();
			break;
			
		case "2_Result_deActive":
			TabResult();
			break;
			
		default:
			break;
		}
	}

	public void ViewTargetFish( bool isShow )
	{
		// The fish camera only toggles while the schedule tab is current.
		if( m_iIndex == 0 )
		{
			fishCamera.gameObject.SetActive( isShow );
		}
	}
	
	/// <summary>
	/// Sorts by tID ascending with nulls first; the state field takes no part in the order.
	/// </summary>
	private static int CompareTState( TournamentOrderData x , TournamentOrderData y )
	{
		if( x == null )
		{
			if( y == null )
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		else
		{
			if( y == null )
			{
				return 1;
			}
			else
			{
				if( x.tID > y.tID )
				{
					return 1;
				}
				else if( x.tID < y.tID )
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}
	}

	public void SetOrderList()
	{
		if( orderList == null )
		{
			orderList = new List<TournamentOrderData>();
		}
		
		orderList.Clear();
		
		int	count = RF2UI_Control.instance().TournamentList.Count;
		
		int	state = 0;
		int	orgIndex = 0;
		// Local time as HHMM: at 14:37:12 the string is "143712", and dividing by 100 gives 1437.
		// A 1400 to 1500 tournament then gets state 0 (running), one ending at or before 1437 gets
		// state 2, and one starting later stays 1.
		string	localtime = System.DateTime.Now.ToString("HHmmss");
		
		int	nowTime = int.Parse(localtime)/100;
		
		int	stTime = 0;
		int	endTime = 0;
		int	index = 0;
		
		for( int i=0 ; i<count ; i++ )
		{
			orgIndex = i;
			state = 1;
			
			stTime = RF2UI_Control.instance().TournamentList[i].tStTime;
			endTime = RF2UI_Control.instance().TournamentList[i].tEndTime;
			index = RF2UI_Control.instance().TournamentList[i].tIndex;
			
			if( nowTime >= stTime && nowTime <endTime)
			{
				state = 0;
			}
			else if( nowTime >= endTime )
			{
				state = 2;
			}
			
			// orgIndex keeps the unsorted position so rows can find their TournamentList entry
			// after sorting.
			orderList.Add( new TournamentOrderData( state , orgIndex , index ) );
		}

		orderList.Sort( CompareTState );
	}

	/// <summary>
	/// Mirror of CompareTState: higher tID first, nulls still first.
	/// </summary>
	private static int CompareTResultState( TournamentOrderData x , TournamentOrderData y )
	{
		if( x == null )
		{
			if( y == null )
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		else
		{
			if( y == null )
			{
				return 1;
			}
			else
			{
				if( x.tID < y.tID )
				{
					return 1;
				}
				else if( x.tID > y.tID )
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}
	}

	/// <summary>
	/// Fills orderResultList with one entry per result, each with state 1, then sorts it by
	/// descending tID.
	/// </summary>
	public void SetOrderResultList()
	{
		if( orderList == null )
		{
			orderList = new List<TournamentOrderData>();
		}
		
		orderResultList.Clear();
		
		int	count = RF2UI_Control.instance().TournamentResultList.Count;
		
		int	state = 0;
		int	orgIndex = 0;
		int	index = 0;
		
		for( int i=0 ; i<count ; i++ )
		{
			orgIndex = i;
			state = 1;
			
			index = RF2UI_Control.instance().TournamentResultList[i].tIndex;
			
			orderResultList.Add( new TournamentOrderData( state , orgIndex , index ) );
		}

		orderResultList.Sort( CompareTResultState );
	}
}
