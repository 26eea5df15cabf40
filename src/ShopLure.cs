/*
 * Fills the shop's lure detail panel for the inventory lure at a given index. The panel shows
 * grade and stars, the range of grades the lure can target and the share of the top grade, the
 * owned quantity, one bonus line and the cost. ShopInvenMgr.IsBucksBuyLure decides whether the
 * coin or the bucks button is shown. Buying is blocked by a purchase limit or by rank, but unlike
 * lines, not by ownership. FishingShop's shared status area is reset and then updated, and the
 * selection is kept for the getters.
 */
using UnityEngine;

public class ShopLure : MonoBehaviour
{
	public UILabel[] labLocaliizeText;

	public UILabel labLureName;

	public UILabel labItemIndex;

	public UILabel labOwnedValue;

	public UILabel labMaxRatio;

	public UILabel labBonusValue;

	public UILabel labLimitBuy;

	public UILabel labCostCoin;

	public UILabel labCostBucks;

	public UISprite sprLureGrade;

	public UISprite sprMinGrade;

	public UISprite sprMaxGrade;

	public UISprite sprTargetMaxGrade;

	public GameObject goPurchase;

	public GameObject goImpossible;

	public UISprite Btn_Purchase;

	public UISprite Btn_PurchaseBucks;

	public UISprite[] sprStar;

	private int m_iSelectedIndex;

	private LureData selectedLureData;

	private void Awake()
	{
		ChangeLang_ShopLure();
	}

	public void ChangeLang_ShopLure()
	{
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(10);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(11);
		labLocaliizeText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(15);
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(14);
		labLocaliizeText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
	}

	public void ChangeLureSelectItem(int idx, bool force_change)
	{
		if (m_iSelectedIndex == idx && !force_change)
		{
			return;
		}
		Player player = Player.Instance();
		bool isOwned = false;
		// A limitBuy of 3 is turned into 0, so such lures are treated as purchasable.
		int limitBuy = 0;
		LureData lureDataFromIndex = player.Inventory.GetLureDataFromIndex(idx);
		if (lureDataFromIndex == null)
		{
			return;
		}
		m_iSelectedIndex = idx;
		isOwned = ((lureDataFromIndex.longIndex > 0) ? true : false);
		limitBuy = lureDataFromIndex.limitBuy;
		if (limitBuy == 3)
		{
			limitBuy = 0;
		}
		// This writes into the returned LureData itself, so the zero quantity outlives this call.
		if (player.Inventory.GetLureListCount() == 0)
		{
			lureDataFromIndex.Quantity = 0;
		}
		selectedLureData = lureDataFromIndex;
		sprLureGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(lureDataFromIndex.LureGrade);
		labLureName.text = lureDataFromIndex.LureName_lang;
		int lureGradeStar = lureDataFromIndex.LureGradeStar;
		int fullStars = lureGradeStar / 10;
		int shownStars = fullStars + (lureGradeStar - 10 * fullStars) / 5;
		for (int i = 0; i < 5; i++)
		{
			sprStar[i].gameObject.SetActive(false);
			if (i < fullStars)
			{
				sprStar[i].spriteName = "shop_star_full";
				sprStar[i].gameObject.SetActive(true);
			}
			else if (i < shownStars)
			{
				sprStar[i].spriteName = "shop_star_half";
				sprStar[i].gameObject.SetActive(true);
			}
		}
		int minGrade = -1;
		int maxGrade = -1;
		int maxRatio = 0;
		int highGrade = 0;
		// This needs at least 3 entries in targetPercentNew. It differences the percentages from
		// index 2 onward, so gradeSteps[k] belongs to grade k.
		int gradeCount = lureDataFromIndex.targetPercentNew.Length - 3;
		int[] gradeSteps = new int[gradeCount];
		// For example, targetPercentNew {0,0,0,60,90,100,100} gives gradeCount 4 and steps
		// {60,30,10,0}. The scan then yields minGrade 0, maxGrade 2 and maxRatio 10.
		for (int j = 3; j < lureDataFromIndex.targetPercentNew.Length; j++)
		{
			gradeSteps[j - 3] = lureDataFromIndex.targetPercentNew[j] - lureDataFromIndex.targetPercentNew[j - 1];
		}
		// One pass scans from both ends: minGrade is the lowest grade with a positive step, and
		// maxGrade is the highest grade with one, along with its step. If no step is positive,
		// both stay -1.
		for (int k = 0; k < gradeCount; k++)
		{
			highGrade = gradeCount - 1 - k;
			if (gradeSteps[k] > 0 && minGrade == -1)
			{
				minGrade = k;
			}
			if (gradeSteps[highGrade] > 0 && maxGrade == -1)
			{
				maxGrade = highGrade;
				maxRatio = gradeSteps[highGrade];
			}
		}
		// With a single positive step, that grade gets 100. The same happens when no step is
		// positive, because both values are then -1.
		if (minGrade == maxGrade)
		{
			maxRatio = 100;
		}
		sprMinGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(minGrade);
		sprMaxGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(maxGrade);
		sprTargetMaxGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(maxGrade);
		// A closing parenthesis is appended; for example, 10 shows as "10%)".
		labMaxRatio.text = maxRatio.ToString() + "%)";
		labItemIndex.text = m_iSelectedIndex + 1 + "/" + player.Inventory.GetLureListCount();
		// The quantity is shown only for an owned lure that has a positive count; otherwise the
		// label shows 0.
		if (isOwned && lureDataFromIndex.Quantity > 0)
		{
			labOwnedValue.text = lureDataFromIndex.Quantity.ToString();
		}
		else
		{
			labOwnedValue.text = "0";
		}
		// Only the first positive bonus in this order is shown. flickActionPlus is truncated to an
		// integer. reelPerfPlus and expGetPlus are fractions shown as percentages; for example,
		// 0.15 shows "+15%". With no bonus, store text 32 is shown.
		if ((float)lureDataFromIndex.flickActionPlus > 0f)
		{
			labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_ICOSTH() + " +" + (int)(float)lureDataFromIndex.flickActionPlus;
		}
		else if ((float)lureDataFromIndex.flickTimePlus > 0f)
		{
			labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_SetTheHookTime() + " +" + lureDataFromIndex.flickTimePlus;
		}
		else if ((float)lureDataFromIndex.reelPerfPlus > 0f)
		{
			labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_IRP() + " +" + Mathf.RoundToInt((float)lureDataFromIndex.reelPerfPlus * 100f) + "%";
		}
		else if ((float)lureDataFromIndex.expGetPlus > 0f)
		{
			labBonusValue.text = RF2UI_Control.instance().m_SourceTextData.Get_ItemGet() + " +" + Mathf.RoundToInt((float)lureDataFromIndex.expGetPlus * 100f) + "%";
		}
		else if (lureDataFromIndex.powerPlus > 0)
		{
			labBonusValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(4) + " +" + lureDataFromIndex.powerPlus;
		}
		else if (lureDataFromIndex.tensionPlus > 0)
		{
			labBonusValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(5) + " +" + lureDataFromIndex.tensionPlus;
		}
		else
		{
			labBonusValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(32);
		}
		labCostCoin.text = lureDataFromIndex.coins.ToString();
		labCostBucks.text = lureDataFromIndex.bucks.ToString();
		FishingShop.Instance.ResetImpossible();
		if (limitBuy == 0)
		{
			bool boughtWithBucks = ShopInvenMgr.Instance.IsBucksBuyLure(lureDataFromIndex.id);
			goImpossible.SetActive(false);
			goPurchase.SetActive(true);
			if (boughtWithBucks)
			{
				Btn_Purchase.gameObject.SetActive(false);
				Btn_PurchaseBucks.gameObject.SetActive(true);
			}
			else
			{
				Btn_PurchaseBucks.gameObject.SetActive(false);
				Btn_Purchase.gameObject.SetActive(true);
			}
			// Below the required rank, both buttons are dimmed and disabled, whichever one is
			// visible. Otherwise both are re-enabled and the discount is shown.
			if (player.Rank < lureDataFromIndex.rank)
			{
				FishingShop.Instance.SetUnlockLv(lureDataFromIndex.rank);
				Btn_PurchaseBucks.GetComponent<Collider>().enabled = false;
				Btn_PurchaseBucks.alpha = 0.5f;
				Btn_Purchase.GetComponent<Collider>().enabled = false;
				Btn_Purchase.alpha = 0.5f;
			}
			else
			{
				Btn_Purchase.GetComponent<Collider>().enabled = true;
				Btn_Purchase.alpha = 1f;
				Btn_PurchaseBucks.GetComponent<Collider>().enabled = true;
				Btn_PurchaseBucks.alpha = 1f;
				FishingShop.Instance.SetDiscount(lureDataFromIndex.Sales);
			}
		}
		else
		{
			FishingShop.Instance.SetLimitBuy(limitBuy);
			// Same text ID rule as lines: 18 plus two per limit level.
			labLimitBuy.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(18 + limitBuy * 2);
			goImpossible.SetActive(true);
			goPurchase.SetActive(false);
		}
	}

	public LureData getSelectLure()
	{
		return selectedLureData;
	}

	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}
}
