/*
 * Runs numbered, scripted tutorial talks over the game UI from a single scene component. StartTalk
 * checks the isCompleteHelp flags, resets the talk state and calls NextTalk. NextTalk steps an
 * index through talkCount, loads each line from the JSON text dictionary under the key
 * "number_index", and asks SetBg for that step's background and side effects. Taps and
 * highlighted-button handlers call NextTalk again; a finished talk below 8 closes through EndTalk,
 * which marks it complete and chains follow-ups or resumes battle. Touch callbacks measure
 * vertical swipes in two battle talks, and query methods tell other code which inputs the current
 * step allows.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class HelpMgr : MonoBehaviour, TouchObject
{
	/// <summary>
	/// Filled by ChangeLang; GetString indexes it directly, so ChangeLang must run before any talk
	/// starts, and a missing key throws from the Dictionary indexer.
	/// </summary>
	Dictionary<string, object> dicHelpTxt;

	public GameObject goWelcome;
	public UILabel labTextValueWelcome;
	public UILabel labNameWelcome;

	public GameObject goTalk;
	public UISprite sprTalkBox;
	public UILabel labTextValueTalk;
	public UILabel labNameTalk;

	public GameObject[] goBg;

	public GameObject goGoBtn;
	public GameObject goReleaseBtn;
	public GameObject goBackBtn;
	public GameObject goQuestGoBtn;
	public GameObject goBuyBtn;

	public GameObject goPowerItem;
	public UISprite sprPowerIcon;
	public UILabel labPowerItemCount;
	public UILabel labPowerFreeText;
	public UILabel labPowerPrice;
	public GameObject goPowerCost;
	public GameObject goPowerFree;
	public InfoEnergyBar energyBar;

	public GameObject Focus_GoBtn;
	public GameObject Focus_ReleaseBtn;
	public GameObject Focus_BackBtn;
	public GameObject Focus_QuestGoBtn;
	public GameObject Focus_BuyBtn;
	public GameObject Focus_DailyMission;
	public UILabel labRelease;
	public UILabel labBuy;

	public bool HideSelectMapHelp;

	/// <summary>
	/// Number of lines in each talk, indexed by talk number; NextTalk ends a talk once its index
	/// reaches this count, so talk 8 shows indices up to 9 and ends on the next advance.
	/// </summary>
	int[] talkCount = { 2, 3, 3, 6, 4, 3, 5, 4, 10, 6, 2, 2, 5, 6, 6, 3, 5, 3, 7, 5, 5, 3, 5, 4};
	// 0 : 환영
	// 1 : 맵 셀렉트 진입
	// 2 : 맵 선택(고)
	// 3 : 낚시준비(스윙, 미끼)
	// 4 : 낚시시작
	// 5 : 낚시바 인기
	// 6 : 릴조작(낚싯줄 텐션바 낮추기)
	// 7 : 뒤로
	// 8 : 가보낙 미션하러 가시와-
	// 9 : 낚시꾼 연구소에 가시오
	// 10 : 전투 시작 튜토리얼
	// 11 : 낚시<->전투 튜토리얼진행
	// 12 : 전투도움말 : 클릭 이벤트 : 퀵박스
	// 13 : 전투도움말 : performance : 피버게이지
	// 14 : 전투도움말 : 캐치무브실행: 속도조절
	// 15 : 전투도움말 : 텐션 시스템
	// 16 : 전투도움말 : 터지는 텐션
	// 17 : 전문가되자
	// 18 : 낚시꾼 대장의 입장 퀘스트 완료 시
	// 19 : 스테이지 시작 시
	// 20 : 럭키부스터 뽑기 시작 시
	// 21 : 전투 시작 시

	bool m_bIsPlayingTalk;
	/// <summary>
	/// Talk number being shown; it picks the talkCount entry, the text key prefix and the SetBg
	/// branch.
	/// </summary>
	int m_iCurrentTalkNumber;
	int m_iCurrentTalkIndex;
	int m_iCurrentBg;
	/// <summary>
	/// Set once the index passes talkCount, so later NextTalk calls do nothing until StartTalk or
	/// the talk 10 redirect in EndTalk clears it.
	/// </summary>
	bool m_bIsCurrentEnd;
	/// <summary>
	/// Checked by every click handler to ignore input while set; in this class it is only ever
	/// cleared.
	/// </summary>
	bool m_bIsReqEnd;

	private static HelpMgr inst = null;

	// Use this for initialization
	void Start ()
	{
		// Caches this component so Instance() need not search the scene.
		inst = gameObject.GetComponent<HelpMgr>();
	}

	public static HelpMgr Instance()
	{
		// Falls back to a scene search when Instance() is called before Start has run.
		if( inst == null )
		{
		 	inst = FindObjectOfType(typeof(HelpMgr)) as HelpMgr;
		}
		return inst;
	}

	public enum Help { selectMap = 8 }
	public GameObject Help_Panel;
	public bool[] isCompleteHelp;

	public void ChangeLang()
	{
		// Reloads all help text for the current language, then refreshes both name labels, which
		// are not set anywhere else here.
		dicHelpTxt = FileIO.Instance().loadJsonData("Data/Help/");

		string charname = GetString("char_name");
		labNameWelcome.text = charname;
		labNameTalk.text = charname;
	}

	public string GetString(string key)
	{
		return dicHelpTxt[key].ToString();
	}

	/// <summary>
	/// Example: StartTalk(12) while isCompleteHelp[8] is false returns early, but StartTalk(10) in
	/// that case goes on even if talk 10 was completed before.
	/// </summary>
	public void StartTalk(int num)
	{
		//튜토리얼 체크
		if(num == 0)
		{
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Start_Tutorial");
		}
		//-------

		if(isCompleteHelp[num] ||
			(m_bIsPlayingTalk && m_iCurrentTalkNumber == num) ||
			((num > 8) && !isCompleteHelp[8]))	//기본 튜토리얼 안끝났으면
		{
			// Talk 10 is the one exception to the guard above, as long as the base tutorial (talk
			// 8) is unfinished.
			if(!(num == 10 && !IsEndBaseTutorial()))
				return;
		}

		// All per-talk state is reset before NextTalk so the first step starts at index 0 with no
		// background on record.
		m_iCurrentTalkNumber = num;
		m_iCurrentTalkIndex = -1; //처음 나오는 것을 0으로
		m_iCurrentBg = -1;
		m_bIsReqEnd = false;
		bCheckFever = false;
		bCheckCrazyBlock = false;

		m_bIsCurrentEnd = false;

		// Turns every background off so SetBg's refresh, which only hides the one it recorded,
		// starts from a clean screen.
		for(int i=0; i<goBg.Length; ++i)
			goBg[i].SetActive(false);
		Help_Panel.SetActive(true);
		NextTalk();
	}

	const float TALKBOX_TOP = 96f;
	const float TALKBOX_BOTTOM = -218f;

	/// <summary>
	/// Moves the talk box by offsetY and shifts its anchors by the same amount; for talk 12 offsetY
	/// is 240, so the anchor values become 96+240=336 and -218+240=22.
	/// </summary>
	public void SetTalkBoxPos(float offsetY)
	{
		float top = TALKBOX_BOTTOM;
		float bottom = TALKBOX_TOP;
		goTalk.transform.localPosition = new Vector3(0f, offsetY, 0f);
		sprTalkBox.topAnchor.Set(0.5f, bottom+offsetY);
		sprTalkBox.bottomAnchor.Set(0.5f, top+offsetY);
	}

	/// <summary>
	/// Applies the highlight background and scene side effects for one step and returns true when
	/// the text boxes should be hidden so the player acts on the highlighted control instead.
	/// Background 2 is the default; num -1 just hides the current one. goBg must hold at least 12
	/// entries, since index 11 is used.
	/// </summary>
	public bool SetBg(int num, int index)	//연결된 버튼 숏빔 visible 이벤트를 포함.
	{
		if(num == -1)
		{
			goBg[m_iCurrentBg].SetActive(false);
			m_iCurrentBg = -1;
			return false;
		}
		int bgIndex = 2;
		bool bSkipTalk = false;
		if(num == 0)
			bgIndex = 0;
		else if(num == 1)
		{
			if(index == 1)
			{
				bSkipTalk = true;
				bgIndex = 1;
				// Places the tutorial Go button and its focus ring over the real select-map Go
				// button so the highlight covers it.
				goGoBtn.transform.position = SelectMapPanel.Instance().goGoButtonDay.transform.position;
				Focus_GoBtn.transform.position = goGoBtn.transform.position;
			}
			else if(index == 2)	//낚시꾼의 입장
			{
				bSkipTalk = true;
				bgIndex = 1;
				// The tutorial Go button is disabled here and the view moves from map select to
				// the battle map directly.
				goGoBtn.GetComponent<Collider>().enabled = false;

				RF2UI_Control.instance().m_bIsTournament = false;
				RF2UI_Control.instance().selectMapControl.ChangeMode(0);
				RF2UI_Control.instance().ChangeSelectMapToBattleMap_030();
			}
		}
		else if(num == 3)
		{
			if(index == 0)
			{
				bSkipTalk = true;
				energyBar.SetInfo(true);
			}
			else if(index == 3)
			{
				bgIndex = 11;
				energyBar.Show(true);
			}
			else if(index == 4)
				energyBar.Show(false);
			else if(index == 5)
			{
				bSkipTalk = true;
				bgIndex = 3;
			}
		}
		else if(num == 4)
		{
			if(index == 2)
			{
				bSkipTalk = true;
			}
		}
		else if(num == 5)
		{
			if(index == 1)
			{
				RF2UI_Control.instance().TensionGague_grp.HelpFocus_Tension.SetActive(true);
			}
			else if(index >= 2)
			{
				RF2UI_Control.instance().TensionGague_grp.HelpFocus_Tension.SetActive(false);
                bSkipTalk = true;
			}
		}
		else if(num == 6)
		{
			if(index == 0)
			{
				bSkipTalk = true;
			}
			if(index == 4)
			{
				bSkipTalk = true;
				bgIndex = 4;
				// Copies the real release button's position and label so the overlay matches the
				// result screen.
				goReleaseBtn.transform.position = RF2UI_Control.instance().BattleResult_grp.TrReleaseBtn.position;
				Focus_ReleaseBtn.transform.position = goReleaseBtn.transform.position;
				labRelease.text = RF2UI_Control.instance().m_UI_SystemFont.GetResult(2);
			}
		}
		else if(num == 7)
		{
			if(index == 3)
			{
				bSkipTalk = true;
				bgIndex = 5;
				goBackBtn.transform.position = RF2UI_Control.instance().Back_Btn_battle.transform.position;
				Focus_BackBtn.transform.position = goBackBtn.transform.position;
			}
		}
		else if(num == 8)
		{
			if(index == 3)
			{
				Focus_DailyMission.SetActive(true);
			}
			else if(index == 4)
			{
				Focus_DailyMission.SetActive(false);
				SelectMapPanel.Instance().FocusMainQuest.SetActive(true);
			}
			else if(index == 5)
			{
				SelectMapPanel.Instance().FocusMainQuest.SetActive(false);
			}
			else if(index == 6)
			{
				SelectMapPanel.Instance().FocusSubQuest.SetActive(false);
				SelectMapPanel.Instance().FocusMoreQuest.SetActive(true);
			}
			else if(index == 7)
			{
				SelectMapPanel.Instance().FocusMoreQuest.SetActive(false);
			}
			else if(index == 9)	// 여기선 분리
			{
				bSkipTalk = true;
				bgIndex = 6;
				Vector3 pos1 = SelectMapPanel.Instance().btnQuestGo.transform.position;
				goQuestGoBtn.transform.position = pos1;
				Focus_QuestGoBtn.transform.position = pos1;
			}
		}
		else if(num == 9)
		{
			if(index == 0)	// 여기선 분리
			{
				bSkipTalk = true;
			}
			else if(index < 4)
				bgIndex = 0;
			else if(index == 4)
			{
				bSkipTalk = true;
				bgIndex = 7;
				Vector3 pos1 = RF2UI_Control.instance().Prepare_grp.m_PrepareWindow.TrBuyBtn.position;
				goBuyBtn.transform.position = pos1;
				Focus_BuyBtn.transform.position = pos1;
				labBuy.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
			}
			else if(index == 5)
			{
				bSkipTalk = true;
			}
		}
		else if(num == 10)
		{
			// The game is paused only for the talk 10 run inside the base tutorial.
			if(index == 0 && !IsEndBaseTutorial())
				StateManager.Instance().SavedChangeState(eState.state_HelpPause);
		}
		else if(num == 12)
		{
			if(index == 0)
			{
				StateManager.Instance().SavedChangeState(eState.state_HelpPause);
			}
			else if(index == 1)	// 퀵박스 동작 준비
				RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.SetFocus(true, false);
			else if(index == 2)	// 아이템창 복귀
				RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.SetFocus(false, true);
			else if(index == 3)	// 퀵박스 동작 준비 해제
				RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.SetFocus(false, false);
			else if(index == 4) // 파워 아이템
			{
				bSkipTalk = true;
				bgIndex = 8;
				// Puts the power item overlay on the quick slot's power item and fills its count
				// or price through SetPowerItem.
				Vector3 pos1 =  RF2UI_Control.instance().TensionGague_grp.QuickItemSlot.PowerItem.transform.position;
				goPowerItem.transform.position = pos1;
				SetPowerItem();
			}
		}
		else if(num == 13)
		{
			// 피버 포커스 켜기
			if(index == 0)
			{
				StateManager.Instance().SavedChangeState(eState.state_HelpPause);
				RF2UI_Control.instance().TensionGague_grp.HelpFocus_Fever.SetActive(true);
			}
		}
		else if(num == 14)
		{
			if(index == 0)	// 일시정지
			{
				StateManager.Instance().SavedChangeState(eState.state_HelpPause);
			}
			else if(index == 3)	// 무브 실행.
			{
				// Registers for touch callbacks so the swipe during this step feeds the hook
				// slider; the next step unregisters and pauses again.
				TouchManager.AddObject(this);
				bCheckFever = true;
				bSkipTalk = true;
			}
			else if(index == 4)	// 무브 실행 후
			{
				TouchManager.DeleteObject(this);
				StateManager.Instance().SavedChangeState(eState.state_HelpPause);
				bgIndex = 9;
			}
			else if(index == 5)
			{
				bgIndex = 9;
			}
		}
		else if(num == 15)
		{
			if(index == 0)	// 텐션 포커스 켜기
			{
				StateManager.Instance().SavedChangeState(eState.state_HelpPause);
				RF2UI_Control.instance().ViewTentionHelpFocus(true);
			}
		}
		else if(num == 16)
		{
			if(index == 0)	// 일시정지
			{
				StateManager.Instance().SavedChangeState(eState.state_HelpPause);
			}
			else if(index == 2)	// 터지기
			{
				// Registers for touches so a strong upward swipe can cancel the crazy block; index
				// 3 unregisters.
				TouchManager.AddObject(this);
				bCheckCrazyBlock = true;
				bSkipTalk = true;
			}
			else if(index == 3)
			{
				TouchManager.DeleteObject(this);
				bCheckCrazyBlock = false;
			}
		}
		else if(num == 20)
		{
			if(index == 2)	// 뽑기 도움말
			{
				bSkipTalk = true;
				bgIndex = 10;
				GotchaUI.Instance.OpenHelpGrp();
			}
		}
		else if(num == 21)
		{
			if (index == 0)
				SelectMapPanel.Instance().ShowFocusInfo(true);
		}

		// A background is only switched when the index changes, so steps sharing a background
		// leave it showing.
		if(m_iCurrentBg != bgIndex)	//백그라운드 갱신
		{
			if(m_iCurrentBg >= 0)
				goBg[m_iCurrentBg].SetActive(false);
			m_iCurrentBg = bgIndex;
			if(m_iCurrentBg >= 0)
				goBg[m_iCurrentBg].SetActive(true);
		}

		return bSkipTalk;
	}

	public void NextTalk()
	{
		if(m_bIsCurrentEnd)
			return;

		++m_iCurrentTalkIndex;
		// Some steps are never shown: index 0 of talks 8 and 9 and index 1 of talk 13, so talk 13
		// goes from index 0 to 2.
		if((m_iCurrentTalkNumber == 8 && m_iCurrentTalkIndex == 0) ||
			(m_iCurrentTalkNumber == 13 && m_iCurrentTalkIndex == 1) ||
			(m_iCurrentTalkNumber == 9 && m_iCurrentTalkIndex == 0))
			++m_iCurrentTalkIndex;

		if(m_iCurrentTalkIndex >= talkCount[m_iCurrentTalkNumber])
		{	//끝
			m_bIsCurrentEnd = true;
			// Talks 0 to 7 close locally; later talks send ReqHelpEnd with their number and stay
			// ended without closing the panel here.
			if(m_iCurrentTalkNumber < 8)
				EndTalk();
			else
			{
				RF2UI_Control.instance().facebook_json.ReqHelpEnd(m_iCurrentTalkNumber);
			}
		}
		else
		{
			m_bIsPlayingTalk = true;
			// The text is fetched before SetBg, so a key must exist even for steps whose text
			// boxes end up hidden.
			string talk = GetString(m_iCurrentTalkNumber + "_" + m_iCurrentTalkIndex);
			bool bSkipTalk = SetBg(m_iCurrentTalkNumber, m_iCurrentTalkIndex);
			if(bSkipTalk)
			{
				goWelcome.SetActive(false);
				goTalk.SetActive(false);
			}
            else if(m_iCurrentTalkNumber == 0)
			{
				// Talk 0 uses the separate welcome box; every other talk uses the talk box.
				labTextValueWelcome.text = talk;
				goWelcome.SetActive(true);
				goTalk.SetActive(false);
			}
			else
			{
				if(m_iCurrentTalkNumber == 12)
					SetTalkBoxPos(300f - 60f);
				else
					SetTalkBoxPos(0f);
				labTextValueTalk.text = talk;
				goWelcome.SetActive(false);
				goTalk.SetActive(true);
			}
		}

	}

	public void EndTalk()
	{
		m_bIsPlayingTalk = false;
		goWelcome.SetActive(false);
		goTalk.SetActive(false);
		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("End_Help", ""+m_iCurrentTalkNumber);
		// The in-battle talk 10 during the base tutorial does not complete: it resets tension to
		// 0, returns to battle and continues talk 5 from index 1, so NextTalk shows index 2, its
		// last line.
		if(m_iCurrentTalkNumber == 10 && !IsEndBaseTutorial())
		{
			m_iCurrentTalkNumber = 5;
			m_iCurrentTalkIndex = 1;
			m_iCurrentBg = -1;
			m_bIsReqEnd = false;
			bCheckFever = false;
			bCheckCrazyBlock = false;

			m_bIsCurrentEnd = false;

			for(int i=0; i<goBg.Length; ++i)
				goBg[i].SetActive(false);
			GameData.Instance().Tension = 0f;
			BackToBattle();
			NextTalk();
			return;
		}

		Help_Panel.SetActive(false);
		// Talk 8 also marks talks 0 to 7 complete, so finishing it unlocks all later talks in
		// StartTalk.
		isCompleteHelp[m_iCurrentTalkNumber] = true;

		if(m_iCurrentTalkNumber == 8)
		{
			for(int i=0; i<8; ++i)
				isCompleteHelp[i] = true;
			//튜토리얼 체크
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("End_Tutorial");
			//-------
		}
		// Chained talks start from here: 0 leads to 1 and 4 leads to 5.
		if(m_iCurrentTalkNumber == 0)
		{	//환영에서 시작은 바로 넘어가기

			StartTalk(1);
		}
		else if(m_iCurrentTalkNumber == 4)	//낚시시작 끝나면 무조건 셋팅
		{
			StartTalk(5);	//낚시바 인기 보기
		}
		else if(m_iCurrentTalkNumber == 6)
		{
			RF2UI_Control.instance().m_iBattle_Result_index = 2;	// 물고기 사진
		}
		else if(m_iCurrentTalkNumber == 7)
		{
			BattleUI.Instance().BattleUI_BackBTN();
		}
		else if(m_iCurrentTalkNumber == 8)
		{
			SelectMapPanel.Instance().OnclickQuestGo();
			SelectMapPanel.Instance().btnQuestGo.GetComponent<TweenScale>().enabled = true;
		}
		else if(m_iCurrentTalkNumber == 9)	//낚시꾼 연구소
		{
			RF2UI_Control.instance().Prepare_grp.m_PrepareWindow.goFishFocus.SetActive(true);
		}
		else if(m_iCurrentTalkNumber == 10 || m_iCurrentTalkNumber == 11)
		{
            StateManager.Instance().ChangeState(eState.state_Idle);
		}
		else if(m_iCurrentTalkNumber == 12)	// 퀵박스
		{
			BackToBattle();
		}
		else if(m_iCurrentTalkNumber == 13)	// 피버
		{
			RF2UI_Control.instance().TensionGague_grp.HelpFocus_Fever.SetActive(false);
			BackToBattle();
		}
		else if(m_iCurrentTalkNumber == 14)	// 캐치무브-
		{
			FlickActionManager.Instance().SetAddTime(2f);
			BackToBattle();
		}
		else if(m_iCurrentTalkNumber == 15)	// 텐션
		{
			RF2UI_Control.instance().ViewTentionHelpFocus(false);
			BackToBattle();
		}
		else if(m_iCurrentTalkNumber == 16)	// 터지는 텐션
		{
			BackToBattle();
		}
		else if (m_iCurrentTalkNumber == 21)
		{
			SelectMapPanel.Instance().ShowFocusInfo(false);
		}
		m_bIsReqEnd = false;
	}

	/// <summary>
	/// Used when battle talks end; if the state after ChangePrevState is battle and the reel state
	/// is 0, the reel release sound restarts. Any exception from the reel lookup is caught and
	/// ignored so the talk still closes.
	/// </summary>
	private void BackToBattle()
	{
		StateManager.Instance().ChangePrevState();
		if(StateManager.Instance().gameState == eState.state_Battle)
		{
			try
			{
				ReelControl reelCon = BattleUI.Instance().reelControl;
				if(reelCon.ReelState == 0)	// 릴 Release 일 때
					SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.ReelRelease, true);
			}
			catch
			{
			}
		}
	}

	// HelpFocus에 있는 도움말 클로즈 버튼
	public void CloseHelp()
	{
		// Hides the panel and boxes without marking the talk complete, so StartTalk can run it
		// again later.
		m_bIsPlayingTalk = false;
		Help_Panel.SetActive(false);
		goWelcome.SetActive(false);
		goTalk.SetActive(false);
	}

	public bool IsPlayingTalk()
	{
		return m_bIsPlayingTalk;
	}

	public bool CheckPlayingTalk(int num)
	{
		if(m_bIsPlayingTalk && m_iCurrentTalkNumber == num)
			return true;
		return false;
	}

	public void OnClickTalk()
	{
		if(m_bIsReqEnd)
			return;
		// Taps are ignored while both boxes are hidden, which is the case for any step where SetBg
		// returned true.
		if(!goWelcome.activeSelf && !goTalk.activeSelf)
			return;
		NextTalk();
	}

	public void OnClickGoButton()
	{
		if(m_bIsReqEnd)
			return;

		// Disables the tutorial Go button's collider before advancing so it cannot advance the
		// talk twice.
		goGoBtn.GetComponent<Collider>().enabled = false;
		NextTalk();
	}

	public void OnClickReleaseButton()
	{
		if(m_bIsReqEnd)
			return;
		NextTalk();
	}

	public void OnClickBackButton()
	{
		if(m_bIsReqEnd)
			return;

		NextTalk();
	}

	public void OnclickQuestGoButton()
	{
		if(m_bIsReqEnd)
			return;

		// At talk 3 index 5 the step waits for a swipe, so this button does not advance it.
		if(m_iCurrentTalkNumber == 3 && m_iCurrentTalkIndex == 5)
			return;

		NextTalk();
	}

	public void OnClickBuy()
	{
		if(m_bIsReqEnd)
			return;

		// Advances the talk first, then forwards the buy click to the prepare window's real buy
		// handler.
		NextTalk();
		RF2UI_Control.instance().Prepare_grp.m_PrepareWindow.OnClickBuyItem();
	}

	public void ClickGotcha()
	{
		// Hides the background raised at talk 20 index 2 once the draw is clicked.
		goBg[m_iCurrentBg].SetActive(false);
		m_iCurrentBg = -1;
	}

	public bool IsPossSwipe()
	{
		// Swiping is allowed once talk 3 is complete, or while it is at index 5 or later.
		if(isCompleteHelp[3] || (m_bIsPlayingTalk && m_iCurrentTalkNumber == 3 && m_iCurrentTalkIndex >= 5))
			return true;
		return false;
	}

	/// <summary>
	/// During talk 4 the reel can be pressed only at index 2; talk 5 blocks it at indices 0 and 1,
	/// and talks 12 to 14 block it at every index.
	/// </summary>
	public bool IsPossReelPress()
	{
		if(m_bIsPlayingTalk)
		{
			if(m_iCurrentTalkNumber == 4)
			{
				if(m_iCurrentTalkIndex == 2)
					return true;
				return false;
			}
			else if(m_iCurrentTalkNumber == 5)
			{	//월척이다, 잉어가 인기가 좋지-
				if(m_iCurrentTalkIndex == 0 || m_iCurrentTalkIndex == 1)
					return false;
			}
			if(m_iCurrentTalkNumber == 12 || m_iCurrentTalkNumber == 13 || m_iCurrentTalkNumber == 14)
				return false;
		}
		return true;
	}

	public bool IsShowTouchIndicator()
	{
		if(CheckPlayingTalk(4))	//낚시 시작만 나옴
			return true;
		if(CheckPlayingTalk(5))	//낚시바로 나옴
			return true;
		return false;
	}

	/// <summary>
	/// True only for talk 4 at index 3 and talk 5 at indices 0 and 1.
	/// </summary>
	public bool IsTalkInBattle()
	{
		if(m_bIsPlayingTalk)
		{
			if(m_iCurrentTalkNumber == 4)
			{
				if(m_iCurrentTalkIndex == 3)
					return true;
				return false;
			}
			else if(m_iCurrentTalkNumber == 5)
			{	//월척이다, 잉어가 인기가 좋지-
				if(m_iCurrentTalkIndex == 0 || m_iCurrentTalkIndex == 1)
					return true;
			}
		}
		return false;
	}

	public bool IsEndBaseTutorial()
	{
		return isCompleteHelp[8];
	}

	/// <summary>
	/// Both branches enable the icon collider; with at least one item it shows the count and free
	/// text, otherwise a white price of 0 and the cost group.
	/// </summary>
	void SetPowerItem()
	{
		Player player = Player.Instance();

		if( player.QuickItemCount417 > 0)	// 보유 갯수 1개 이상
		{
			sprPowerIcon.GetComponent<BoxCollider>().enabled = true;
			labPowerItemCount.text = player.QuickItemCount417.ToString();
			labPowerFreeText.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("FreeCost");
			goPowerCost.SetActive(false);
			goPowerFree.SetActive(true);
		}
		else
		{	// 갯수 없을 때
			sprPowerIcon.GetComponent<BoxCollider>().enabled = true;
			labPowerPrice.color = Color.white;
			labPowerPrice.text = "0";
			goPowerFree.SetActive(false);
			goPowerCost.SetActive(true);
		}
	}

	/// <summary>
	/// Set only by SetBg during talks 14 and 16 and read by the touch callbacks.
	/// </summary>
	bool bCheckFever = false;
	bool bCheckCrazyBlock = false;
	/// <summary>
	/// -9999999 marks the point where no baseline has been taken since the touch began.
	/// </summary>
	float beforeY;
	float nowY;
	Vector3 CheckTouchPos;

	public void EndCheckFever()
	{
		bCheckFever = false;
		BackToBattle();
	}

	#region TouchObject implementation

	public void TouchBegin(Touch touch)
	{
		if(bCheckFever)
		{
			// Touches are only tracked while the hook slider is active; otherwise the baseline is
			// not reset.
			BattleSliderEvent sliderEvent = BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").GetComponent<BattleSliderEvent>();
			if(!sliderEvent.gameObject.activeSelf)
				return;
			beforeY = -9999999f;
			sliderEvent.ResetDistance();
		}
		else if(bCheckCrazyBlock)
		{
			if(!RF2UI_Control.instance().TensionGague_grp.crazyIndicator.IsWaitBlockInput())
				return;
			beforeY = -9999999f;
		}
	}

	public void TouchMoved(Touch touch)
	{
		Vector3 vPosTemp = touch.position;
		TouchManager.TouchPoint(ref vPosTemp.x, ref vPosTemp.y, true);
		CheckTouchPos = vPosTemp;
		if(bCheckFever || bCheckCrazyBlock)
		{
			if(beforeY == -9999999f)
			{
				// The first move only records a baseline; later moves measure the change in y
				// against the previous move.
				beforeY = nowY = CheckTouchPos.y;
			}
			else
			{
				nowY = CheckTouchPos.y;
				if(beforeY == nowY)
					return;
				else
				{
					float touchDeltaY = nowY - beforeY;
					if(bCheckFever)
					{
						BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").GetComponent<BattleSliderEvent>().CheckMoveDistance(touchDeltaY);
					}
					else
					{
						// The check is per move event, not cumulative: beforeY 100 and nowY 190
						// give 90, which cancels the crazy block and stops further checks.
						if(touchDeltaY >= 80f)
						{
							RF2UI_Control.instance().TensionGague_grp.crazyIndicator.CancelCrazy();
							bCheckCrazyBlock = false;
						}
					}
					beforeY = nowY;
				}
			}
		}
	}

	public void TouchEnded(Touch touch)
	{
		if(bCheckFever)
		{
			// Resets the slider distance when the finger lifts, so each swipe is measured on its
			// own.
			BattleUI.Instance().transform.parent.FindChild("UI Root_prefab_Reel").FindChild("SetTheHook_Slider").GetComponent<BattleSliderEvent>().ResetDistance();
		}
	}

	#endregion

	/// <summary>
	/// Starts at most one pending talk per call, in the order 0, 1, 8, 17 (rank 2 or above) and 21
	/// (rank 5 or above with the spot quest unused), and only after the notice and package checks
	/// finish.
	/// </summary>
	public void CheckSelectMapHelp()
	{
		if(!HideSelectMapHelp)
		{
			if(NoticeMgr.Instance().bEndNotice && SpecialPackageMgr.Instance().IsEndCheck())
			{
				// 여기에 쌓인 모든 도움말 띄워보기.

				if(!isCompleteHelp[0])	// 어서오세요.
				{
					StartTalk(0);
				}
				else if(!isCompleteHelp[1])	// 낚시터 시작하기.
				{
					StartTalk(1);
				}
				else if(!isCompleteHelp[8])			// 첫 미션 및 낚시준비
				{
					StartTalk(8);
				}
				else if(Player.Instance().Rank >= 2 && !isCompleteHelp[17])
				{
					Instance().StartTalk(17);
				}
				else if(Player.Instance().Rank >= 5 && !isCompleteHelp[21] && !RF2UI_Control.instance().spotAlbumQuestt_Mgr.IsUseSpotQuest())
				{
					Instance().StartTalk(21);
				}
			}
		}
		else
		{
			// A set HideSelectMapHelp suppresses just one check and is then cleared.
			HideSelectMapHelp = false;
		}
	}
}
