/*
 * Fills the shop's line detail panel for the inventory line at a given index. The panel shows
 * grade and stars, tension compared with the equipped line, durability, snap distance and cost.
 * The purchase button shown is coin or bucks, as ShopInvenMgr.IsBucksBuyLine decides, and it is
 * enabled or dimmed by ownership and rank. FishingShop holds the shared status area: it is reset
 * first, then told whether the line is already bought, rank locked or discounted. The selected
 * line and index are kept for the getters that follow.
 */
using UnityEngine;

public class ShopLine : MonoBehaviour
{
	/// <summary>
	/// Needs at least seven labels. ChangeLang_ShopLine fills them in Awake.
	/// </summary>
	public UILabel[] labLocaliizeText;

	public UILabel labLineName;

	public UILabel labItemIndex;

	public UILabel labDur;

	public UILabel labCompareValue;

	public UILabel labLevelCount;

	public UILabel labCurTen;

	public UILabel labMaxDistance;

	public UILabel labLimitBuy;

	public UILabel labCostCoin;

	public UILabel labCostBucks;

	public UISprite sprGrade;

	public GameObject goPurchase;

	public GameObject goImpossible;

	public GameObject Btn_Purchase_Coin;

	public GameObject Btn_Purchase_Bucks;

	public UISprite[] sprStar;

	private int m_iSelectedIndex;

	private LineData selectedLineData;

	private void Awake()
	{
		ChangeLang_ShopLine();
	}

	public void ChangeLang_ShopLine()
	{
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(8);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(7);
		labLocaliizeText[2].text = RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1);
		labLocaliizeText[4].text = RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
		labLocaliizeText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetBattle_Pause(4);
	}

	/// <summary>
	/// m_iSelectedIndex starts at 0, so the first call for index 0 only redraws when force_change
	/// is true.
	/// </summary>
	public void ChangeLineSelectItem(int idx, bool force_change)
	{
		if (m_iSelectedIndex == idx && !force_change)
		{
			return;
		}
		Player player = Player.Instance();
		// A line that is equipped or owned (longIndex > 0) counts as already bought.
		bool isEquipped = false;
		bool isOwned = false;
		// limitBuy is always 0 here, so the limit-buy branch below is never reached for lines.
		int limitBuy = 0;
		LineData lineDataFromIndex = player.Inventory.GetLineDataFromIndex(idx);
		// An index with no line leaves the panel and the selected index unchanged.
		if (lineDataFromIndex == null)
		{
			return;
		}
		float tension = lineDataFromIndex.tension;
		FishingShop.Instance.ResetImpossible();
		m_iSelectedIndex = idx;
		if (player.Inventory.m_iEquipLineID == lineDataFromIndex.id)
		{
			isEquipped = true;
		}
		else if (lineDataFromIndex.longIndex > 0)
		{
			isOwned = true;
		}
		else
		{
			isOwned = false;
		}
		selectedLineData = lineDataFromIndex;
		sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(lineDataFromIndex.LineGrade);
		labLineName.text = lineDataFromIndex.LineName_lang;
		int lineGradeStar = lineDataFromIndex.LineGradeStar;
		// A star value counts tens as full stars and a remaining five as a half star. For example,
		// 35 gives fullStars 3 and shownStars 4, which shows three full stars and one half star.
		// At most five stars can show, and sprStar needs five entries.
		int fullStars = lineGradeStar / 10;
		int shownStars = fullStars + (lineGradeStar - 10 * fullStars) / 5;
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
		// The position is shown 1-based; for example, idx 0 of 12 lines reads "1/12".
		labItemIndex.text = m_iSelectedIndex + 1 + "/" + player.Inventory.GetLineListCount();
		labCurTen.text = tension.ToString();
		labDur.text = lineDataFromIndex.CurMaxDuration.ToString();
		// d3 pads the rounded distance to three digits, so 85 becomes "085 " followed by the feet
		// unit text.
		labMaxDistance.text = string.Format("{0:d3} ", Mathf.RoundToInt(lineDataFromIndex.lineSnapDistance)) + RF2UI_Control.instance().m_SourceTextData.GetFt();
		labCostCoin.text = lineDataFromIndex.coins.ToString();
		labCostBucks.text = lineDataFromIndex.bucks.ToString();
		bool boughtWithBucks = ShopInvenMgr.Instance.IsBucksBuyLine(lineDataFromIndex.id);
		if (boughtWithBucks)
		{
			Btn_Purchase_Bucks.SetActive(true);
			Btn_Purchase_Coin.SetActive(false);
		}
		else
		{
			Btn_Purchase_Bucks.SetActive(false);
			Btn_Purchase_Coin.SetActive(true);
		}
		// Needs an equipped line. The gap is rounded; for example, 12.6 against 10 gives 3 and
		// shows a green "+3". A negative gap shows in red with its own minus sign. [-] closes the
		// colour tag.
		int tensionGap = Mathf.RoundToInt(tension - (float)player.GetEquippedLineData().tension);
		if (tensionGap == 0)
		{
			labCompareValue.text = "+0";
		}
		else if (tensionGap > 0)
		{
			labCompareValue.text = "[00D900]+" + tensionGap + "[-]";
		}
		else
		{
			labCompareValue.text = "[FF0000]" + tensionGap + "[-]";
		}
		// Owned or equipped lines hide the purchase area and show store text 18.
		if (isOwned || isEquipped)
		{
			goImpossible.SetActive(true);
			goPurchase.SetActive(false);
			FishingShop.Instance.SetAlreadyBuy();
			labLimitBuy.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(18);
		}
		else if (limitBuy == 0)
		{
			goImpossible.SetActive(false);
			goPurchase.SetActive(true);
			// A rank below the line's rank dims the active button to half alpha and disables its
			// collider, so it cannot be pressed. The discount is shown only for lines sold for
			// bucks.
			if (player.Rank < lineDataFromIndex.rank)
			{
				FishingShop.Instance.SetUnlockLv(lineDataFromIndex.rank);
				if (boughtWithBucks)
				{
					Btn_Purchase_Bucks.GetComponent<UISprite>().alpha = 0.5f;
					Btn_Purchase_Bucks.GetComponent<Collider>().enabled = false;
					FishingShop.Instance.SetDiscount(lineDataFromIndex.Sales);
				}
				else
				{
					Btn_Purchase_Coin.GetComponent<UISprite>().alpha = 0.5f;
					Btn_Purchase_Coin.GetComponent<Collider>().enabled = false;
				}
			}
			else if (boughtWithBucks)
			{
				Btn_Purchase_Bucks.GetComponent<UISprite>().alpha = 1f;
				Btn_Purchase_Bucks.GetComponent<Collider>().enabled = true;
				FishingShop.Instance.SetDiscount(lineDataFromIndex.Sales);
			}
			else
			{
				Btn_Purchase_Coin.GetComponent<UISprite>().alpha = 1f;
				Btn_Purchase_Coin.GetComponent<Collider>().enabled = true;
			}
		}
		else
		{
			FishingShop.Instance.SetLimitBuy(limitBuy);
			// Limit-buy text IDs are spaced two apart starting at 18, for example limitBuy 1 gives text
			// 20.
			labLimitBuy.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(18 + limitBuy * 2);
			goImpossible.SetActive(true);
			goPurchase.SetActive(false);
		}
	}

	public LineData getSelectLine()
	{
		return selectedLineData;
	}

	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}
}
