/*
 * Renders one daily-fish row. SetInfo fills the name, a grade range and the caught state, then
 * loadFish places the fish model under FishPoint, and a coroutine applies FishPoint's layer at the
 * end of the frame. ChangeInfo clears FishPoint first, so a refreshed row keeps a single model.
 * isPossGo greys the Go button when the current battle already offers the fish, and OnClickGo
 * searches for an open map to travel to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyAlbumItem : MonoBehaviour {
	public UILabel labFishName;
	public UISprite sprGradeLow;
	public UISprite sprGradeHigh;
	public UISprite sprDash;
	public UISprite sprRareIcon;

	public GameObject btnGo;
	public GameObject goClear;

	public GameObject doneTxtKr, doneTxtElse;

	private int m_iFishID;
	private int m_iLayer;

	private bool m_bIsCatchBefore = false;

	public Transform FishPoint;

	public void SetInfo(int fishID, bool isCatch, bool bIsCatchBefore) {
		m_iFishID = fishID;
		m_bIsCatchBefore = bIsCatchBefore;

		RawFishData tempData = GlobalData.Instance().GetFishLoadPathFromID( fishID );
		labFishName.text = tempData.Fishname;

		// Range bounds are clamped to 0–6. Examples: level 1 gives 0–3, level 3 gives 1–5, level 4
		// gives 2–5, and level 5 gives 5–6. Level 6 gives 6–6, which shows one icon and no dash.
		int lowGrade;
		int highGrade;
		int nowGrade = (int)tempData.level;

		if(nowGrade < 5) {
			lowGrade = nowGrade - 2;
		} else {
			lowGrade = nowGrade;;
		}

		if(nowGrade >= 4) {
			highGrade = nowGrade + 1;
		} else {
			highGrade = nowGrade + 2;
		}

		if(lowGrade < 0)
			lowGrade = 0;
		if(highGrade > 6)
			highGrade = 6;

		// Ids below 500 show the range; all others show their own grade plus the rare icon.
		if(fishID < 500) {
			sprGradeLow.spriteName = GlobalData.Instance().getGradeSmallIconName( lowGrade );

			if(lowGrade == highGrade) {
				sprGradeHigh.gameObject.SetActive(false);
				sprDash.gameObject.SetActive(false);
			} else {
				sprGradeHigh.spriteName = GlobalData.Instance().getGradeSmallIconName( highGrade );
				sprGradeHigh.gameObject.SetActive(true);
				sprDash.gameObject.SetActive(true);
			}

			sprRareIcon.gameObject.SetActive(false);
		} else {
			sprGradeLow.spriteName = GlobalData.Instance().getGradeSmallIconName( nowGrade );
			sprGradeHigh.gameObject.SetActive(false);
			sprDash.gameObject.SetActive(false);
			sprRareIcon.gameObject.SetActive(true);
		}

		if(isCatch) {
			btnGo.SetActive(false);
			goClear.SetActive(true);

			if( GlobalData.AppLanguage == 0 ) {
				doneTxtKr.SetActive(true);
				doneTxtElse.SetActive(false);
			} else {
				doneTxtKr.SetActive(false);
				doneTxtElse.SetActive(true);
			}
		} else {
			btnGo.SetActive(true);
			if(!isPossGo()) {
				btnGo.GetComponent<Collider>().enabled = false;
				btnGo.GetComponent<UISprite>().color = Color.gray;
				btnGo.GetComponent<UIButtonColor>().defaultColor = Color.gray;
			} else {
				btnGo.GetComponent<Collider>().enabled = true;
				btnGo.GetComponent<UISprite>().color = Color.white;
				btnGo.GetComponent<UIButtonColor>().defaultColor = Color.white;
			}

			goClear.SetActive(false);
		}

		loadFish( tempData, isCatch );
	}

	public void ChangeInfo(int fishID, bool isCatch, bool isCatchBefore) {
		GotchaResultUI.ClearChild(FishPoint);
		SetInfo(fishID, isCatch, isCatchBefore);
	}

	/// <summary>
	/// Gravity is turned off on the model's first child so it stays where placed. Album scale
	/// shrinks to 60%, so (1, 1, 1) becomes (0.6, 0.6, 0.6). Caught fish get BASIC and uncaught
	/// fish BLACK2.
	/// </summary>
	public void loadFish(RawFishData fishData, bool isCatch) {
		Transform tempFishTransform = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath).transform;

		tempFishTransform.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;

		tempFishTransform.parent = FishPoint;
		tempFishTransform.localPosition = fishData.fishAlbumPosition;
		tempFishTransform.localEulerAngles = fishData.fishAlbumRotation;
		
		Vector3 tempScale = fishData.fishAlbumScale;
		tempScale = tempScale * 0.6f;
		tempFishTransform.localScale = tempScale;


		if(isCatch)
			tempFishTransform.gameObject.GetComponent<FishMaterial>().SetMatrialType(FishMaterial.MatType.BASIC);
		else
			tempFishTransform.gameObject.GetComponent<FishMaterial>().SetMatrialType(FishMaterial.MatType.BLACK2);

		m_iLayer = FishPoint.gameObject.layer;

		tempFishTransform.gameObject.SetActive(true);
		StartCoroutine(SetLayer());
	}

	/// <summary>
	/// After the model is activated, this waits until the end of the frame, then sets FishPoint and
	/// all its children, the new model included, to the recorded layer.
	/// </summary>
	IEnumerator SetLayer()
	{
		yield return new WaitForEndOfFrame();
		
		NGUITools.SetLayer(FishPoint.gameObject, m_iLayer);
	}

	/// <summary>
	/// Can return false only in battle. Entries decode as map = value % 100 and difficulty = value
	/// / 100, so 105 is map 5 at difficulty 1. A first entry of 99 disables Go in any battle, 98
	/// under hard, and 97 under normal. The list must hold at least one entry.
	/// </summary>
	private bool isPossGo() {
		if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle) {
			int mapIdx = RF2UI_Control.instance().selectMapControl.MapIndex;
			int difLevel = RF2UI_Control.instance().selectMapControl.CURR_MODE;
			
			ArrayList fishMap = GlobalData.Instance().GetFishAppearMap(m_iFishID);
			int[] escList = new int[fishMap.Count];
			fishMap.CopyTo(escList);
			
			int tempMap = 0;
			int tempDiff = 0;
			
			if(escList[0] == 99) {	// 모든 지역에서 출몰
				return false;
			} else if(escList[0] == 98) {
				if(difLevel == (int)(Def.DIFFCULT_LEVEL.HARD)) {
					return false;
				}
			} else if(escList[0] == 97) {
				if(difLevel == (int)(Def.DIFFCULT_LEVEL.NORMAL)) {
					return false;
				}
			} else {
				for(int i=0; i<escList.Length; i++) {
					tempMap = escList[i] % 100;
					tempDiff = escList[i] / 100;
					
					if(mapIdx == tempMap && difLevel == tempDiff) {
						return false;
					}
				}
			}
		}
		
		return true;
	}

	/// <summary>
	/// Takes the first open candidate: for 99, maps in order with normal then hard; for 98, hard
	/// only; for 97, normal only; otherwise the decoded entries. If none is open, the last map
	/// tried (for an ordinary list, the first entry) goes to CheckOpenTournamentMap.
	/// </summary>
	public void OnClickGo()
	{
		ArrayList fishMap = GlobalData.Instance().GetFishAppearMap(m_iFishID);
		int[] escList = new int[fishMap.Count];
		bool isPossMap = false;
		int mapIdx = -1;
		int difLevel = 0;
		int mapCount = RF2UI_Control.instance().selectMapControl.MAX_STAGE;
		
		fishMap.CopyTo(escList);
		
		if(escList[0] == 99) {	// 모든 지역에서 출몰
			for(int i=0; i<mapCount; i++) {
				mapIdx = i;
				difLevel = (int)(Def.DIFFCULT_LEVEL.NORMAL);
				
				if(RF2UI_Control.instance().CheckOpenMap(mapIdx, difLevel)) {
					isPossMap = true;
					break;
				}
				
				difLevel = (int)(Def.DIFFCULT_LEVEL.HARD);
				if(RF2UI_Control.instance().CheckOpenMap(mapIdx, difLevel)) {
					isPossMap = true;
					break;
				}
			}				
		} else if(escList[0] == 98) {
			for(int i=0; i<mapCount; i++) {
				mapIdx = i;
				difLevel = (int)(Def.DIFFCULT_LEVEL.HARD);
				
				if(RF2UI_Control.instance().CheckOpenMap(mapIdx, difLevel)) {
					isPossMap = true;
					break;
				}
			}
		} else if(escList[0] == 97) {
			for(int i=0; i<mapCount; i++) {
				mapIdx = i;
				difLevel = (int)(Def.DIFFCULT_LEVEL.NORMAL);
				if(RF2UI_Control.instance().CheckOpenMap(mapIdx, difLevel)) {
					isPossMap = true;
					break;
				}
			}
		} else {
			mapIdx = escList[0] % 100;
			difLevel = escList[0] / 100;
			int tempMap = 0;
			int tempDiff = 0;
			
			for(int i=0; i<escList.Length; i++) {
				tempMap = escList[i] % 100;
				tempDiff = escList[i] / 100;
				
				if(RF2UI_Control.instance().CheckOpenMap(tempMap, tempDiff)) {
					mapIdx = tempMap;
					difLevel = tempDiff;
					isPossMap = true;
					break;
				}
			}
		}
		
		if(isPossMap) {
			RF2UI_Control.instance().goDailyAlbumMap(mapIdx, difLevel);
		} else {
			RF2UI_Control.instance().CheckOpenTournamentMap(mapIdx, difLevel);
		}
	}
} 
