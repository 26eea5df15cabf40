/*
 * Runs the special package popup for a scene. InitCheck resets the flags, then
 * CheckSpecialPackageList sends request 8003 unless the player chose to hide the popup today.
 * OnCheckList opens the panel and starts ShowBuyWindow, which loads the item, downloads its image
 * and wires its buttons back to this object. OnClickBuy blocks closing until
 * PurchasePackageComplete or EndBuy clears mBWaitBuying, and after a purchase OnClickComplete
 * hands out the rewards one at a time through GetPackageItem. bIsEndView tells callers the popup
 * is finished for this scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using JsonFx.Json;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpecialPackageMgr : MonoBehaviour
{
	private static SpecialPackageMgr inst = null;
	
	/// <summary>
	/// Lazily finds and caches the scene instance, and returns null if none exists.
	/// </summary>
	public static SpecialPackageMgr Instance()
	{
		if (inst == null)
		{
			inst = FindObjectOfType(typeof(SpecialPackageMgr)) as SpecialPackageMgr;
		}
		return inst;
	}

	public UIPanel PackagePopupPanel;				// 패키지 스페셜관련 패널
	public SpecialPackageItem specialPackageItem;            // 팝업리스트 버튼

	public	GameObject		goLoading;

	private Result_8003 mPackageInfo;               // 팝업 리스트 정보

	private bool m_bIsNomoreCheckToday;	// [ 오늘 하루 더 보지 않기 ] 체크

	public bool bIsCheck;   //이 씬에서 이미체크 했냐.
	public bool bIsEndView;	//이 씬에서 체크하고 아이템을 구매함.

	private int m_iGetCount;

	private bool rewardAfterBuy; // rewardAfterBuy = true 상황이면 ClosePopup() 실행 중지하여 보상만 달라 패키지 재구매 막음

	private bool mBWaitBuying; // 결제하고 있는 중 
	private bool m_bIsGetTexture;

	private Result_8004 buyResult;

	
	public bool IsActive()
	{
		return PackagePopupPanel.gameObject.activeSelf;
	}

	/// <summary>
	/// 처음 들어ㅡ올때 체크 초기화
	/// </summary>
	public void InitCheck()
	{
		bIsCheck = false;
		bIsEndView = false;
		rewardAfterBuy = false;

		mBWaitBuying = false;

		// Players who hid the popup today or haven't finished the base tutorial are marked as
		// checked and done, so nothing is requested.
		if (IsNoMoreToday() || !HelpMgr.Instance().IsEndBaseTutorial()) //오늘 하루 그만보기
		{
			bIsCheck = true;
			bIsEndView = true;
		}
	}

	private bool IsNoMoreToday()
	{
		// 오늘 날짜
		int iToday = RF2Facebook_Json.nowDateToInt();
		// 저장 날짜
		int iNomoreDate = EncryptedPlayerPrefs.GetInt("SPView", 0);

		// Returns true while the saved SPView value is not below today's value from nowDateToInt;
		// the default 0 and any earlier saved value give false.
		if (iNomoreDate < iToday)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public bool IsEndCheck()
	{
		return bIsEndView;
	}

	/// <summary>
	/// 패키지 스폐셜을 체크 먼저 해야한다.
	/// </summary>
	public void CheckSpecialPackageList()
	{
		bIsCheck = true;	
		mBWaitBuying = false;

		if (!IsNoMoreToday())
		{
			m_bIsNomoreCheckToday = false;
			// The reply is handled by OnCheckList.
			RF2UI_Control.instance().facebook_json.SetJsonData(8003, true, OnCheckList);
		}
		else
		{
			m_bIsNomoreCheckToday = true;
			bIsEndView = true;
		}
	}

	// 스페셜 패키지 체크
	private void OnCheckList(string wwwdata)
	{
		if (mPackageInfo != null)
		{
			mPackageInfo = null;
		}

		rewardAfterBuy = false;

		// ret 1 opens the panel and ret 0 or 2 ends the check; any other code leaves bIsEndView
		// unchanged.
		mPackageInfo = JsonReader.Deserialize<Result_8003>(wwwdata);

		if (mPackageInfo.ret == 1)			// 준비된 패키지 있음
		{
			if (!PackagePopupPanel.gameObject.activeSelf)
			{
				PackagePopupPanel.gameObject.SetActive(true);
			}

			// Stays false until the image download finishes, which keeps the back key from closing
			// the popup midway.
			m_bIsGetTexture = false;
			StartCoroutine(ShowBuyWindow());
		}
		else if (mPackageInfo.ret == 0)	// 현재 준비된 패키지 없음
		{
			bIsEndView = true;
		}
		else if (mPackageInfo.ret == 2)	// 패키지 기간 만료 됨
		{
			bIsEndView = true;
		}
	}


	// 팝업창 닫기
	public void ClosePopup()
	{
		// Closing is ignored while a purchase is in progress; otherwise the item instance is
		// destroyed and the popup is marked done.
		if (mBWaitBuying)
		{
			return;
		}

		if (specialPackageItem != null)
		{
			Destroy(specialPackageItem.gameObject);
			specialPackageItem = null;
		}

		PackagePopupPanel.gameObject.SetActive(false);
		bIsEndView = true;
	}

	// 닫기 버튼
	public void OnClickClose()
	{
		ClosePopup();
	}

	// [ 오늘 하루 더 보지 않기 ]
	public void OnClickNoMoreToday()
	{
		if (mBWaitBuying)
		{
			return;
		}

		// The new state is saved as today's value or as 0, and the popup closes either way.
		m_bIsNomoreCheckToday = !m_bIsNomoreCheckToday;		// 체크상태 반전

		specialPackageItem.SetNoMoreTodayCheck(m_bIsNomoreCheckToday);

		if (m_bIsNomoreCheckToday)
		{
			int iToday = RF2Facebook_Json.nowDateToInt();
			EncryptedPlayerPrefs.SetInt("SPView", iToday);
		}
		else
		{
			EncryptedPlayerPrefs.SetInt("SPView", 0);
		}

		ClosePopup();
	}

	// 구매 버튼
	public void OnClickBuy()
	{
		if (mBWaitBuying)
		{
			return;
		}

		// This flag blocks closing, toggling and repeat purchases until EndBuy or
		// PurchasePackageComplete clears it, and the image collider is disabled in the meantime.
		mBWaitBuying = true;

		specialPackageItem.mTexture.GetComponent<Collider>().enabled = false;

		RF2UI_Control.instance().BuySpecialPackage(mPackageInfo.data.pIndex, mPackageInfo.data.price); // 구매버튼
	}

	// Flow 준비
	IEnumerator ShowBuyWindow()
	{
		goLoading.SetActive(true);

		if (specialPackageItem != null)
		{
			Destroy(specialPackageItem.gameObject);
			specialPackageItem = null;
		}

		if (specialPackageItem == null)
		{
			// A fresh item is loaded each time and parented to the panel at zero scale, so the
			// scale tween can grow it.
			specialPackageItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "special_package_item").GetComponent<SpecialPackageItem>();

			specialPackageItem.transform.parent = PackagePopupPanel.transform;
			specialPackageItem.transform.localRotation = Quaternion.identity;
			specialPackageItem.transform.localScale = Vector3.zero;
		}

		string url = System.Uri.EscapeUriString(mPackageInfo.data.URL);

		WWW www = new WWW(url);
		yield return www;
		// On a download error the item stays at zero scale with its buttons unwired, but loading
		// is still hidden and m_bIsGetTexture is set, so the back key can close the popup.
		if (www.error == null)
		{
			specialPackageItem.mTexture.mainTexture = www.texture as Texture;

			specialPackageItem.mTexture.gameObject.SetActive(true);
			// The texture gets a fixed 566 by 900 size before its collider is resized to match.
			specialPackageItem.mTexture.width = 566;
			specialPackageItem.mTexture.height = 900;

			// 라벨값 초기세팅 및 구매세팅에 필요한 s국가정보 가격정보들 가져옴
			specialPackageItem.InitItem(gameObject);

			specialPackageItem.SetNoMoreTodayCheck(m_bIsNomoreCheckToday);

			if (!specialPackageItem.Tween_scale_panel.gameObject.activeSelf)
			{
				specialPackageItem.Tween_scale_panel.gameObject.SetActive(true);
			}

			specialPackageItem.Tween_scale_panel.ResetToBeginning();
			specialPackageItem.Tween_scale_panel.PlayForward();

			specialPackageItem.mTexture.ResizeCollider();
		}

		goLoading.SetActive(false);
		www.Dispose();
		www = null;

		m_bIsGetTexture = true;
	}

	// 작업 종료
	public void EndBuy()
	{
		// Re-enables the image collider and clears the wait flag, the same unlock that
		// PurchasePackageComplete performs on failure.
		specialPackageItem.mTexture.GetComponent<Collider>().enabled = true;
		mBWaitBuying = false;
	}

	public void PurchasePackageComplete(string wwwdata)
	{

		#region Header

		buyResult = JsonReader.Deserialize<Result_8004>(wwwdata);

		#endregion

		if (buyResult.ret == 1)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);
			// On success, popup 40 is shown and the purchase is reported with the product ID
			// offset by 1000.
			Analytics.Adbrix.Instance.AdbrixPurchase(RechargePurchase.Instance.miBuyProductID + 1000);
		}
		else
		{
			specialPackageItem.mTexture.GetComponent<Collider>().enabled = true;
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK); //구매에 실패 하였습니다.
		}

		mBWaitBuying = false;
	}

	/// <summary>
	/// 패키치를 사고난 다음 버튼을 눌렀을 때
	/// </summary>
	public void OnClickComplete()
	{
		// The counter restarts at 0 so the next GetPackageItem call begins with bucks.
		rewardAfterBuy = true;
		m_iGetCount = 0;

		if (specialPackageItem != null)
		{
			Destroy(specialPackageItem.gameObject);
			specialPackageItem = null;
		}

		PackagePopupPanel.gameObject.SetActive(false);
	
		GetPackageItem();
	}

	/// <summary>
	/// 구매한 상품을 받음
	/// </summary>
	public void GetPackageItem()
	{
		// Each call moves to the next reward step (1 bucks, 2 coins, 3 energy, 4 rod, 5 line, 6
		// lure), skips steps that grant nothing and stops at the first step with a gain, leaving
		// m_iGetCount there so the following call resumes after it. For example, with only coins
		// and a lure, the first call shows coins at step 2, the second shows the lure at step 6,
		// and a third call finds nothing and ends the flow.
		m_iGetCount++;
		bool allOver = true;
		Player tempPlayer = Player.Instance();

		while (m_iGetCount <= 6)
		{
			if (m_iGetCount == 1)
			{
				int mybucks = buyResult.data.bucks;

				int resultBucks = buyResult.data.add_bucks;

				if (resultBucks > 0)
				{
					// The player's bucks are set to the server's new total, while the popup shows
					// only the added amount.
					tempPlayer.GetTempBucks = mybucks;
					// 캐쉬 얻은거 팝업창 띄운다

					RF2UI_Control.instance().popup_control.SetRewardPopupIcon(1);
					RF2UI_Control.instance().popup_control.SetRewardPopup_Value(resultBucks.ToString());
					RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
					allOver = false;
					break;
				}
			}
			else if (m_iGetCount == 2)
			{
				int mycoins = buyResult.data.coin;
				int resultCoins = buyResult.data.add_coin;

				if (resultCoins > 0)
				{
					tempPlayer.GetTempCoins = mycoins;
					// 코인 얻은거 팝업창 띄운다

					RF2UI_Control.instance().popup_control.SetRewardPopupIcon(0);
					RF2UI_Control.instance().popup_control.SetRewardPopup_Value(resultCoins.ToString());
					RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
					allOver = false;
					break;
				}
			}
			else if (m_iGetCount == 3)
			{
				int myenergy = buyResult.data.energy;
				int resultenergy = buyResult.data.add_energy;

				if (resultenergy > 0)
				{
					tempPlayer.Energy = myenergy;
					// 에너지 얻은거 팝업창 띄운다
					RF2UI_Control.instance().popup_control.SetRewardPopupIcon(7);
					RF2UI_Control.instance().popup_control.SetRewardPopup_Value(resultenergy.ToString());
					RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
					allOver = false;
					break;
				}
			}
			else if (m_iGetCount == 4)
			{
				int itemID = buyResult.data.rodID;

				if (itemID > 0)
				{
					long itemIndex = buyResult.data.rodIndex;
					int itemCount = buyResult.data.rodCount;

					GetItemUI.Instance.GetItem(itemID, itemIndex, itemCount, false);
					allOver = false;
					break;
				}
			}
			else if (m_iGetCount == 5)
			{
				int itemID = buyResult.data.lineID;
				
				if (itemID > 0)
				{
					long itemIndex = buyResult.data.lineIndex;
					int itemCount = buyResult.data.lineCount;
					
					GetItemUI.Instance.GetItem(itemID, itemIndex, itemCount, false);
					allOver = false;
					break;
				}
			}
			else if (m_iGetCount == 6)
			{
				int itemID = buyResult.data.lureID;
				
				if (itemID > 0)
				{
					long itemIndex = buyResult.data.lureIndex;
					int itemCount = buyResult.data.lureCount;
					
					GetItemUI.Instance.GetItem(itemID, itemIndex, itemCount, false);
					allOver = false;
					break;
				}
			}

			m_iGetCount++;
		}

		if (allOver)
		{
			// Once all six steps are passed, the popup is marked done and rewardAfterBuy is
			// cleared.
			bIsEndView = true;
			rewardAfterBuy = false;
		}
	}

	public bool IsGetAfterBuy()
	{
		return rewardAfterBuy;
	}

	// 뒤로가기
	public bool CheckBackKey()
	{
		// Returns true while the panel is open, so the back key is consumed even when the popup
		// stays open during a purchase or a download.
		if (PackagePopupPanel.gameObject.activeSelf)
		{
			if (!mBWaitBuying && m_bIsGetTexture)
			{
				ClosePopup();
			}

			return true;
		}
		else
		{
			return false;
		}
	}
}
