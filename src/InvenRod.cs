/*
 * Fills a shop inventory panel with the rod at a chosen inventory index and keeps that rod's state
 * for the rest of the shop to read. ChangeRodSelectItem draws name, grade, stars, durability,
 * power compared with the equipped rod, repair and upgrade costs and upgrade progress, and stores
 * the rod, costs and post-upgrade counts in fields. The getters return those stored values, and
 * StartUpgradeAni animates the progress bar from the counts that ChangeRodSelectItem stored.
 * EquipRod turns on iTween_Equip_grp, which stops later refreshes from rewriting the equip groups
 * until a different index is selected.
 */
using UnityEngine;

public class InvenRod : MonoBehaviour
{
	public UILabel[] labLocaliizeText;

	public UILabel labRodName;
	public UILabel labItemIndex;
	public UILabel labDur;
	public UILabel labCompareValue;
	
	public UILabel labLevelCount;
	public UILabel labCurStr;

	public UILabel labMaxLevelCount;
	public UILabel labMaxStrValue;

	public UILabel labCurrentLv;
	public UILabel labNextLv;
	public UILabel labStrCurrnt;
	public UILabel labStrNext;

	public GameObject goRepairGrp;
	public UILabel labRepairPriceValue;

	public UILabel labUpgradePriceValue;

	public UISprite    sprGrade;

	public GameObject goExistGrp;
	public GameObject goNoneExistGrp;

	public GameObject goEquipGrp;
	public GameObject goEquippedGrp;
	public GameObject goLockByLevelGrp;
	public GameObject goImpossibleBuyGrp;
	
	public UILabel labUnlockLevel;

	public GameObject	upgradeBtn;

	public UIProgressBar countBar;
	public UILabel		labCount;
	
	public UISprite[]	sprStar;
	public UISprite sprAmountBg;
	public GameObject goUpgrgaeBtnFocus;

	public GameObject goCanUpgrade;
	public UILabel labPlusGotchaPoint;

	/// <summary>
	/// Starts at 0, so selecting index 0 without force_change on the first call returns early and
	/// draws nothing.
	/// </summary>
	int    m_iSelectedIndex = 0;
	RodData selectedRodData = null;

	/// <summary>
	/// Written only for an owned rod; 0 when durability is full.
	/// </summary>
	int m_iCostCoin_Repair = 0;
	/// <summary>
	/// Written only when an owned rod below the level cap is shown, so other cases leave the
	/// previous value in place.
	/// </summary>
	int m_iCostCoin_Upgrade = 0;

	/// <summary>
	/// Count left over after paying the current upgrade (CurCount - cur_level), used by
	/// StartUpgradeAni.
	/// </summary>
	int m_iAfterCurCount 		= 0;
	/// <summary>
	/// Count the next upgrade will need; 0 marks that no further upgrade follows.
	/// </summary>
	int m_iAfterNextCount 		= 0;

	/// <summary>
	/// Refreshes localized text each time the panel becomes active.
	/// </summary>
	void OnEnable()
	{
		ChangeLang_InvenRod();
	}

	/// <summary>
	/// Needs at least 15 labels in labLocaliizeText; each slot gets a fixed string from the UI text
	/// sources.
	/// </summary>
	public void ChangeLang_InvenRod()
	{
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(8);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(7);
		
		
		labLocaliizeText[2].text = RF2UI_Control.instance().m_SourceTextData.Get_STR();
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1);

		labLocaliizeText[4].text = RF2UI_Control.instance().m_SourceTextData.Get_STR();
		labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1);

		labLocaliizeText[6].text = RF2UI_Control.instance().m_SourceTextData.Get_STR();
		labLocaliizeText[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetRepair();
		
		labLocaliizeText[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Message(3);
		
		labLocaliizeText[9].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(6);
		labLocaliizeText[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(5);
		
		labLocaliizeText[11].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(13);
		labLocaliizeText[12].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(21);

		labLocaliizeText[13].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(10);

		labLocaliizeText[14].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(34);
	}

	public void ChangeRodSelectItem(int idx, bool force_change)
	{
		// Redraws only for a new index or when forced.
		if(!(m_iSelectedIndex != idx || force_change))
			return;

		if(m_iSelectedIndex != idx)
		{
			// A new selection cancels the equip animation group so the equip groups below get
			// rewritten for the new rod.
			iTween_Equip_grp.SetActive(false);
		}

		

		Player player = Player.Instance();

		bool isCurrentRodEquippd = false;
		bool rod_exist = false;
		
		var rod = player.Inventory.GetRodDataFromIndex(idx);
		// An unknown index leaves the previous selection and all fields unchanged.
		if(rod == null)
			return;

		ShopInven.Instance.SetLock(0, 0);
		m_iSelectedIndex = idx;

		// A positive longIndex is taken to mean the player owns this rod.
		if(rod.longIndex > 0)
		{	// check selected rod owned or exist
			if(player.Inventory.m_iEquipRodID == rod.id)
				isCurrentRodEquippd = true;
			rod_exist = true;
		}

		selectedRodData = rod;

		labRodName.text = rod.RodName_lang;
		sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(rod.RodGrade);
		
#region star
		// RodGradeStar counts tenths of stars: 35 gives fullStar 3 and halfPointStar 3 + 5/5 = 4,
		// so three full stars and one half star; a remainder under 5 adds no half star.
		int totalStars = rod.RodGradeStar;
		int fullStar = totalStars / 10;
		int halfPointStar = fullStar + (totalStars - (10 * fullStar)) / 5;

		for(int i=0;i<5;i++)
		{
			sprStar[i].gameObject.SetActive(false);
			// rank star
			if(i < fullStar)
			{
				sprStar[i].spriteName = "shop_star_full";
				sprStar[i].gameObject.SetActive(true); continue;
			}
			else if(i < halfPointStar)
			{
				sprStar[i].spriteName = "shop_star_half";
				sprStar[i].gameObject.SetActive(true); continue;
			}
		}
#endregion

		// Shown as 1-based position out of the rod list size.
		labItemIndex.text = (m_iSelectedIndex + 1) + "/" + player.Inventory.GetRodListCount();
		ShopInven.Instance.labGotchaPoint.text = player.GotchaPoint.ToString();

		labLevelCount.text = (rod.UpgradeLevel + 1).ToString();
		labCurStr.text = rod.power.ToString();
		
		// The cap is shown as level 20, which is UpgradeLevel 19, so the max power uses
		// getPowerByLevel(19).
		labMaxLevelCount.text = (20).ToString();
		labMaxStrValue.text = rod.getPowerByLevel(19).ToString();


		// compare
		int comparePower = rod.power - player.GetEquippedRodData().power;
		// Positive differences are green and negative ones red using NGUI color tags; the minus
		// sign comes from the number itself.
		if(comparePower == 0)
		{
			labCompareValue.text = "+0";
		}
		else
		{
			if(comparePower > 0)
			{
				labCompareValue.text = "[00D900]+" + comparePower + "[-]";
			}
			else
			{
				labCompareValue.text = "[FF0000]" + comparePower + "[-]";
			}
		}

		int cost = 0;

		if(rod_exist == false)
		{	// unexist
			goExistGrp.SetActive(false);
			goNoneExistGrp.SetActive(true);

			labDur.text = rod.CurMaxDuration.ToString();

			// check green flare
			if(player.Rank < (int)rod.rank)
			{	// Lock...
				// The rod's rank is above the player's rank, so the shop shows a lock with rank +
				// 1.
				ShopInven.Instance.SetLock(1, (int)rod.rank + 1);
			}
			else
			{
				ShopInven.Instance.SetLock(2, 0);
			}


			countBar.value = 0.0f;
			labCount.text = "0";

			// Stops the pulse and resets alpha so a fade cut off midway does not leave the
			// background dim.
			sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
			sprAmountBg.alpha = 1.0f;
		}
		else
		{	// exist
			goNoneExistGrp.SetActive(false);
			goExistGrp.SetActive(true);

			// Current durability is drawn in red; both values are truncated to int for display.
			labDur.text = "[FF0000]" + ((int)rod.CurDuration).ToString() + "[-]/" + ((int)rod.CurMaxDuration).ToString();

			if(rod.CurMaxDuration != rod.CurDuration)
			{
				// A repair price is computed only when durability is below its maximum.
				cost = ShopInven.Instance.GetRepairPrice((float)rod.repairMaxPrice, rod.CurDuration, rod.CurMaxDuration);
				goRepairGrp.SetActive(true);
			}
			else
			{
				cost = 0;
				goRepairGrp.SetActive(false);
			}

			m_iCostCoin_Repair = cost;
			labRepairPriceValue.text = cost.ToString();

			// UpgradeLevel 19 is the cap, so no next level, cost or gotcha bonus is shown.
			if(rod.UpgradeLevel >= 19)
			{
				countBar.value = 0.0f;
				labCount.text = rod.CurCount.ToString();

				int amount = rod.getPowerByLevel(rod.UpgradeLevel);

				labCurrentLv.text = (rod.UpgradeLevel + 1).ToString();
				labStrCurrnt.text = amount.ToString();

				sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
				sprAmountBg.alpha = 1.0f;

				goCanUpgrade.SetActive(false);
			}
			else
			{
				int cur_level = rod.UpgradeLevel + 1;

				// Level 0 shows the count plus one over 2, while higher levels show CurCount over
				// cur_level; for UpgradeLevel 3 and CurCount 2 the bar is 0.5 and the label "2 /
				// 4".
				if(rod.UpgradeLevel == 0)
				{
					float f = (float)(rod.CurCount + 1) / (float)(cur_level + 1);
					countBar.value = f;
					labCount.text = (rod.CurCount + 1) + " / " + (cur_level + 1);
				}
				else
				{
					float f = (float)rod.CurCount / (float)cur_level;
					countBar.value = f;
					labCount.text = rod.CurCount + " / " + cur_level;
				}

				m_iAfterCurCount = rod.CurCount - cur_level;

				// From UpgradeLevel 18 the next upgrade reaches the cap, so no further requirement
				// is stored.
				if(rod.UpgradeLevel >= 18)
				{
					m_iAfterNextCount = 0;
				}
				else
				{
					m_iAfterNextCount = rod.UpgradeLevel + 2;
				}				

				// cost
				cost = 0;

				labCurrentLv.text = (rod.UpgradeLevel + 1).ToString();
				labNextLv.text = (rod.UpgradeLevel + 2).ToString();

				int cur_amount = rod.getPowerByLevel(rod.UpgradeLevel);
				int next_amount = rod.getPowerByLevel(rod.UpgradeLevel + 1);


				labStrCurrnt.text = cur_amount.ToString();
				labStrNext.text = next_amount.ToString();

				cost = ShopInven.Instance.GetUpgradePrice(rod.coins, rod.UpgradeLevel);
				labUpgradePriceValue.text = cost.ToString();
				m_iCostCoin_Upgrade = cost;

				// The button is enabled when CurCount reaches cur_level, which for level 0 means a
				// raw count of 1.
				if(rod.CurCount >= cur_level)
				{
					upgradeBtn.GetComponent<Collider>().enabled = true;
					upgradeBtn.GetComponent<UISprite>().color = Color.white;

					sprAmountBg.GetComponent<TweenAlpha>().enabled = true;
					sprAmountBg.alpha = 1.0f;
					goUpgrgaeBtnFocus.SetActive(true);
				}
				else
				{
					upgradeBtn.GetComponent<Collider>().enabled = false;
					upgradeBtn.GetComponent<UISprite>().color = Color.gray;

					sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
					sprAmountBg.alpha = 1.0f;
					goUpgrgaeBtnFocus.SetActive(false);
				}

				
				// plus gotcha point
				int point = (10 + (5 * rod.RodGrade)) * (rod.UpgradeLevel + 1);
				labPlusGotchaPoint.text = "+" + point;

				goCanUpgrade.SetActive(true);
				RF2UI_Control.instance().popup_control.SetPlusGotchaPointByUpgrade(point);
			}


			// equip
			if(!iTween_Equip_grp.activeSelf)
			{
				// This is skipped while the equip animation group is active, so a refresh during
				// that animation does not undo what EquipRod set.
				if(isCurrentRodEquippd)
				{
					goEquipGrp.SetActive(false);
					goEquippedGrp.SetActive(true);
					goEquippedGrp.GetComponent<UIWidget>().alpha = 1.0f;
					goEquippedGrp.transform.localScale = Vector3.one;
				}
				else
				{
					goEquipGrp.SetActive(true);
					goEquippedGrp.SetActive(false);	
				}
			}
			
		}
	}

	/// <summary>
	/// rod info
	/// </summary>
	/// <returns></returns>
	public RodData getSelectRod()
	{
		return selectedRodData;
	}

	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}

	public int getRepairCost()
	{
		return m_iCostCoin_Repair;
	}

	public int getUpgradeCost()
	{
		return m_iCostCoin_Upgrade;
	}

	
	/// <summary>
	/// Shows the equipped state at once and starts the equip animation group, which stays active
	/// until another index is selected.
	/// </summary>
	public void EquipRod()
	{
		goEquipGrp.SetActive(false);
		goEquippedGrp.SetActive(true);
		
		iTween_Equip_grp.SetActive(true);
	}

	/// <summary>
	/// Uses the counts stored by the last ChangeRodSelectItem, so it must follow that call for the
	/// same rod. With 1 left over and 5 needed the bar goes to 0.2; ratios above 1 are clamped, and
	/// no tween runs when the value does not change.
	/// </summary>
	public void StartUpgradeAni()
	{
		float cur_value = countBar.value;
		float after_value = 0.0f;

		if(m_iAfterNextCount == 0)
		{
			after_value = 0.0f;

			labCount.text = m_iAfterCurCount.ToString();		
		}
		else
		{
			after_value = (float)m_iAfterCurCount / (float)m_iAfterNextCount;

			if(after_value > 1.0f)
				after_value = 1.0f;

			labCount.text = m_iAfterCurCount.ToString() + " / " + m_iAfterNextCount.ToString();
		}		

		if(cur_value != after_value)
			iTween.ValueTo(this.gameObject, iTween.Hash("from", new Vector2(0.0f, cur_value), "to", new Vector2(0.0f, after_value), "time", 0.4f, "delay", 0.1f, "onupdate", "ChangeBarValue"));
	}
	
	/// <summary>
	/// iTween calls this by name through "onupdate" with the tweened Vector2, whose y carries the
	/// bar value, so the name and parameter type must stay as they are.
	/// </summary>
	void ChangeBarValue(Vector2 barValue)
	{
		countBar.value = barValue.y;
	}

#region iTween
#region equip Item
	/// <summary>
	/// Its active state tells ChangeRodSelectItem whether to leave the equip groups alone.
	/// </summary>
	public GameObject iTween_Equip_grp;
	
#endregion //equip Item
#endregion //iTween
}
