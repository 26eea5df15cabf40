/*
 * One entry in the tournament list. SetInfo stores the list index, styles the entry by state and
 * kind, and shows the target fish's grade range, name and map name. It also starts makeFish to
 * place a 3D fish preview under fishPoint. OnclickButton makes this entry the current tournament
 * and, based on the clicked button's name, goes to the map or requests ranking or prize data.
 */
using System.Collections;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 토너먼트 리스트에서 토너먼트 하나하나
/// </summary>
public class TournamentItem : MonoBehaviour
{
	public  UILabel labLocalizeEnter;
	public  UILabel labLocalizeRanking;
	public  UILabel labLocalizePrizeInfo;
	public  UILabel labTournamentTitle;
	public  UILabel labTargetFishName;
	public  UISprite sprFishGradeLow;
	public  UISprite sprFishGradeHigh;
	public  UISprite sprFishGradeDash;
	public  UILabel labOpenTimeValue;
	public  UILabel labCloseTimeValue;
	public  UILabel labPlaceValue;

	public	UISprite sprBg;
	public	UISprite sprIcon;

	public	UISprite sprIconNow;
	public	UISprite sprTimeNow;

	public	Transform fishPoint;	// 물고기 표시되는 부분

	public	UISprite[]	goButton;			// 버튼들 활성화 비활성화용

	public	GameObject	lightFlare;

	private int m_iTournamentIndex;	// 트루먼트 인덱스


	// 초기화
	void Awake()
	{
		labLocalizeEnter.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament (2);
		labLocalizeRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament (4);
		labLocalizePrizeInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(9);
	}


	// 토너먼트 초기화
	public void SetInfo(int tIndex, int kind, int fishID, int mapID, string sTime, string eTime, int tState)
	{
		// This index is later used to pick this tournament from RF2UI_Control.TournamentList.
		m_iTournamentIndex = tIndex;

		RawFishData targetFish = GlobalData.Instance().GetFishLoadPathFromID(fishID); // 토너먼트 물고기

		if (tState == 2)	// 2번일 경우도 오픈으로
		{
			tState = 1;
		}

		// State 0 leaves the buttons as they are and shows the white background, the now markers,
		// the flare and the time range in the open-time label.
		if (tState == 0)	//  오픈 시작 전
		{
			sprBg.color = Color.white;			
			
			sprIconNow.gameObject.SetActive(true);
			sprTimeNow.gameObject.SetActive(true);

			labOpenTimeValue.text = sTime + "~" + eTime;
			labOpenTimeValue.gameObject.SetActive(true);
			labCloseTimeValue.gameObject.SetActive(false);

			lightFlare.SetActive(true);

		}
		else // 마감 및 공개 완료
		{
			sprIconNow.gameObject.SetActive(false);
			sprTimeNow.gameObject.SetActive(false);

			labCloseTimeValue.text = sTime + "~" + eTime;
			labCloseTimeValue.gameObject.SetActive(true);
			labOpenTimeValue.gameObject.SetActive(false);

			// Every other state disables the first button at half alpha; state 1 also disables the
			// second button and uses a blue tint, while any other value is grey.
			goButton[0].GetComponent<Collider>().enabled = false;
			goButton[0].alpha = 0.5f;

			if (tState == 1)
			{
				sprBg.color = new Color(174.0f / 255.0f, 231.0f / 255.0f, 1.0f);

				//보상조회에도 토너먼트 시작시간 체크
				goButton[1].GetComponent<Collider>().enabled = false;
				goButton[1].alpha = 0.5f;
			}
			else	// 마감된
			{
				sprBg.color = new Color(186.0f / 255.0f, 186.0f / 255.0f, 186.0f / 255.0f);
			}

			lightFlare.SetActive(false);
		}

		// Kinds other than 0 and 1 leave the title and icon unchanged.
		if (kind == 0) // 일반 토너먼트
		{
			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(5);
			labTournamentTitle.color = new Color(255.0f / 255.0f, 241.0f / 255.0f, 128.0f / 255.0f);
			sprIcon.spriteName = "contest_ico_contm"; // 토너먼트 이동되서 경로 수정
		}
		else if (kind == 1)
		{
			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(6);
			labTournamentTitle.color = new Color(255.0f / 255.0f, 160.0f / 255.0f, 135.0f / 255.0f);
			sprIcon.spriteName = "contest_ico_contb"; // 토너먼트 이동되서 경로 수정
		}

		
		// 대상어 표시

		int myLevel = (int)targetFish.level;

		// highLevel holds the lower end and lowLevel the upper end of the shown range: level 1
		// gives -1 and 3, clamped to 0 and 3, and level 6 gives 6 and 7, clamped to 6 and 6, so
		// only one icon is shown.
		int highLevel = myLevel - (myLevel < 5 ? 2 : 0);
		int lowLevel = myLevel + (myLevel >= 4 ? 1 : 2);
		
		//4단계는 최소 2단계, 최대 5단계 이미지가 나온다.
		
		if (highLevel < 0)
		{
			highLevel = 0;
		}
		if (lowLevel > 6)
		{
			lowLevel = 6;
		}


		// Fish IDs below 500 show a grade range, and all others show only the fish's own level.
		if(fishID < 500)
		{
			sprFishGradeLow.spriteName = GlobalData.Instance().getGradeSmallIconName(highLevel);
		
			if (highLevel == lowLevel)
			{
				sprFishGradeHigh.gameObject.SetActive(false);
				sprFishGradeDash.gameObject.SetActive(false);
			}
			else
			{
				sprFishGradeHigh.spriteName = GlobalData.Instance().getGradeSmallIconName(lowLevel);
				sprFishGradeHigh.gameObject.SetActive(true);
				sprFishGradeDash.gameObject.SetActive(true);
			}
		}
		else
		{
			sprFishGradeLow.spriteName = GlobalData.Instance().getGradeSmallIconName(myLevel);
			sprFishGradeHigh.gameObject.SetActive(false);
			sprFishGradeDash.gameObject.SetActive(false);
		}

		labTargetFishName.text = targetFish.Fishname;

		labPlaceValue.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(mapID);

		StartCoroutine(makeFish(fishID));
	}

	// 물고기 미리보기 생성
	IEnumerator makeFish(int fishID)
	{
		// Waits until the end of the frame, then loads the fish prefab from its path and turns off
		// gravity on the first child's Rigidbody so it doesn't fall. It applies the album
		// position, rotation and scale under fishPoint and moves the whole hierarchy to the Item
		// layer.
		yield return new WaitForEndOfFrame();
		RawFishData tempFish = GlobalData.Instance().GetFishLoadPathFromID(fishID);
		Transform trf_TargetFish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", tempFish.prefabPath).transform;
		trf_TargetFish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
		trf_TargetFish.parent = fishPoint;
		trf_TargetFish.localPosition = tempFish.fishAlbumPosition;
		trf_TargetFish.localEulerAngles = tempFish.fishAlbumRotation;
		trf_TargetFish.localScale = tempFish.fishAlbumScale;
		GlobalData.Instance().SetLayerRecursively(trf_TargetFish.gameObject, LayerMask.NameToLayer("Item"));
		trf_TargetFish.gameObject.SetActive(true);
	}

	// 토너먼트 낚시터로 이동
	public void goTournamentMap()
	{
		// Uses CurrentTournament, which OnclickButton sets before calling this; travel happens
		// only if CheckOpenTournamentMap allows the map.
		int Picpic = RF2UI_Control.instance().CurrentTournament.tMap;

		if (RF2UI_Control.instance().CheckOpenTournamentMap(Picpic, 1))
		{
			TournamentMgr.Instance.GoTournament(true);
		}
	}

	public void OnclickButton(GameObject go)
	{
		// Set before the switch so every branch reads this entry; an unknown button name only
		// changes the current tournament.
		RF2UI_Control.instance().CurrentTournament = RF2UI_Control.instance().TournamentList[m_iTournamentIndex];

		int iMapingNum = 0;

		switch (go.name)
		{
		case "10_BTN_GoFishing":
			goTournamentMap();
			break;

		case "10_BTN_ranking":
			iMapingNum = RF2UI_Control.instance().CurrentTournament.tMap;

			RF2UI_Control.instance().facebook_json.ReqTournamentRaking(iMapingNum, 0); //상세 조회
			break;

		case "10_BTN_reward":
			iMapingNum = RF2UI_Control.instance().CurrentTournament.tMap;
			RF2UI_Control.instance().facebook_json.ReqTournamentPrize(iMapingNum);
			break;
		}
	}
}

// 토너먼트 정렬을 위한 데이터
public class TournamentOrderData
{
	/// <summary>
	/// Sort record holding a tournament's state, its original list index and its ID; the default
	/// constructor starts state at 1.
	/// </summary>
	public int	state;
	public int	index;
	public int	tID;

	public TournamentOrderData()
	{
		state = 1;
		index = 0;
		tID = 0;
	}

	public TournamentOrderData(int tState, int orgIndex, int _ID)
	{
		state = tState;
		index = orgIndex;
		tID = _ID;
	}
}
