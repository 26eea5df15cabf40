/*
 * Shop panel for browsing reels: ChangeReelSelectItem reads the reel at a position among the
 * children of the shared mReelData object, fills the name, position, price and bonus labels, and
 * tells FishingShop whether the reel is owned or can be bought. Ownership comes from bits in
 * Player.MaxReelType, and the reel at position 0 always counts as owned. The chosen ReelData and
 * index are kept for getSelectReel and getSelectIndex.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 상점 낚시대 선택 아이템
/// </summary>
public class ShopReel : MonoBehaviour
{
	public UILabel[] labLocaliizeText;
	public UILabel labReelName;
	public UILabel labItemIndex;
	public UILabel labBonusValue;

	public UILabel labLimitBuy;
	public UILabel labCostCoin;

	public GameObject goPurchase;
	public GameObject goImpossible;

	public UISprite Btn_Purchase;

	private int m_iSelectedIndex;		// 선택된 낚시대 번호

	private ReelData selectedReelData;   // 선택된낚시대 데이터


	// 초기화
	void Awake()
	{
		ChangeLang_ShopReel();
	}

	/// <summary>
	/// 다국어
	/// </summary>
	public void ChangeLang_ShopReel()
	{
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(14);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
	}


	// 선택된 아이템 변경
	public void ChangeReelSelectItem(int idx, bool force_change)
	{

		// Reselecting the current index does nothing unless force_change is set, which also
		// redraws the panel and reapplies the skin.
		if (m_iSelectedIndex == idx && !force_change)
		{
			return;
		}

		Player player = Player.Instance();
		int count = RF2UI_Control.instance().mReelData.transform.childCount;	// 릴 갯수

		// Out-of-range positions are ignored and leave the previous selection untouched.
		if (idx >= count)
		{
			return;
		}

		m_iSelectedIndex = idx;

		bool free_reel = false;	// 기본 낚시대는 ID가 0
		if (m_iSelectedIndex == 0)	// 기본 낚시대는 구매 아이템 목록에 없음으로 가능 하도록
		{
			free_reel = true;
		}
		else
		{
			// Reel positions 1 to 4 map to bits 1, 2, 4 and 8; for example MaxReelType 5 (binary
			// 101) marks positions 1 and 3 as owned.
			int[] bit_base = {0, 1, 2, 4, 8};

			int result = player.MaxReelType & bit_base[m_iSelectedIndex];

			if (result > 0)
			{
				free_reel = true;
			}
			else
			{
				free_reel = false;
			}
		}
		 
		ReelData reeldata = RF2UI_Control.instance().mReelData.transform.GetChild(m_iSelectedIndex).GetComponent<ReelData>();
		selectedReelData = reeldata;

		labReelName.text = reeldata.ReelName_lang;
		labItemIndex.text = (m_iSelectedIndex + 1) + "/" + count;

		labCostCoin.text = reeldata.bucks.ToString();

		// Only the first positive bonus in this order is shown, and reel ID 0 clears the label.
		if (reeldata.id == 0) // 예외 처리해줌
		{
			labBonusValue.text = string.Empty;
		}
		else if (reeldata.powerPlus > 0)
		{

			labBonusValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(4) + " +" + reeldata.powerPlus; //Str = 파워
		}
		else if (reeldata.tensionPlus > 0)
		{

			labBonusValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(5) + " +" + reeldata.tensionPlus; // 인장력

		}
		else if (reeldata.flickTimePlus > 0)
		{

			labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_SetTheHookTime() + " +" + reeldata.flickTimePlus;
		}
		else if (reeldata.flickActionPlus > 0)
		{

			labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_ICOSTH() + " +" + (int)reeldata.flickActionPlus;
		}
		else if (reeldata.reelPerfPlus > 0)
		{

			// Fractional bonuses are shown as percentages, so 0.15 becomes +15%.
			labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_IRP() + " +" + Mathf.RoundToInt(reeldata.reelPerfPlus * 100) + "%";


		}
		else if (reeldata.expGetPlus > 0)
		{

			labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_ItemGet() + " +" + Mathf.RoundToInt(reeldata.expGetPlus * 100) + "%";
		}



		// Shop state is reset before the owned or discount state is applied, so nothing carries
		// over from the previous reel.
		FishingShop.Instance.ResetImpossible();

		if (free_reel)
		{
			FishingShop.Instance.SetAlreadyBuy();

			labLimitBuy.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(18); // 보유중
			goImpossible.SetActive(true);
			goPurchase.SetActive(false);
		}
		else
		{
			goImpossible.SetActive(false);
			goPurchase.SetActive(true);

			FishingShop.Instance.SetDiscount(reeldata.Sales);
		}

		// 낚시터에 들어가서 있는 상태에서 강제로 낚시대를 바꾸면 바로 적용
		if (force_change && GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			// The skin object in the scene is found and reset from the saved reel skin setting;
			// nothing happens if there is none.
			ReelSkin skin = FindObjectOfType(typeof(ReelSkin)) as ReelSkin;
			if (skin != null)
			{
				skin.skinType = SettingData.Instance().reelSkinType;
				skin.SetNomalSkin();
			}
		}
	}

	// 선택된 릴 데이타
	public ReelData getSelectReel()
	{
		return selectedReelData;
	}

	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}
}
