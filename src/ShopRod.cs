/*
 * Shop panel for browsing rods from the player's inventory: ChangeRodSelectItem looks up a rod by
 * list index, shows its grade, star rating, power, durability and prices, compares its power with
 * the equipped rod, and picks the coin or bucks buy button. It then tells FishingShop whether the
 * rod is already owned, locked by player rank, or buyable with a discount. The buttons are reused
 * between selections, so every branch sets their alpha and collider state explicitly.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 상점 낚시대/줄 선택 아이템
/// </summary>
public class ShopRod : MonoBehaviour
{
	public UILabel[] labLocaliizeText;
	public UILabel labRodName;
	public UILabel labItemIndex;
	public UILabel labDur;
	public UILabel labCompareValue;
	public UILabel labLevelCount;
	public UILabel labCurStr;

	public UILabel labLimitBuy;
	public UILabel labCostCoin;
	public UILabel labCostBucks;

	public UISprite sprGrade;

	public GameObject goPurchase;
	public GameObject goImpossible;

	public GameObject Btn_Purchase_Coin;
	public GameObject Btn_Purchase_Bucks;

	public UISprite[] sprStar; // 스타 

	private int m_iSelectedIndex;	// 선택된 낚시대 번호

	private RodData selectedRodData;	// 선택된 낚시대 데이터


	// 초기화
	void Awake()
	{
		ChangeLang_ShopRod();
	}


	// 낚시대 다국어 하는곳
	public void ChangeLang_ShopRod()
	{
		labLocaliizeText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(8);
		labLocaliizeText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(7);
		labLocaliizeText[2].text = RF2UI_Control.instance().m_SourceTextData.Get_STR();
		labLocaliizeText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(1);
		labLocaliizeText[4].text = RF2UI_Control.instance().m_SourceTextData.Get_STR();
		labLocaliizeText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
	}



	// 선택된 아이템 변경
	public void ChangeRodSelectItem(int idx, bool force_change)
	{
		// Reselecting the same index is skipped unless force_change is set.
		if (m_iSelectedIndex == idx && !force_change)
		{
			return;
		}

		Player player = Player.Instance();

		bool free_item = false;		// 선택된 낚시대 구입 가능 여부
		bool equip = false;
		int buybuttonIndex = 0;		// 구매하기 버튼 번호 0=구매, 1~2=공용 조건제시

		RodData rodData = player.Inventory.GetRodDataFromIndex(idx);

		// Nullcheck
		if (rodData == null)
		{
			// A missing rod returns before the shop is reset or the selected index changes.
			return;
		}

		// 힘, 내구도
		int power = (int)rodData.power;
		FishingShop.Instance.ResetImpossible();
		m_iSelectedIndex = idx;

		// 교체 장비 인지, 소유 장비 인지 체크
		if (player.Inventory.m_iEquipRodID == (int)rodData.id)
		{
			free_item = true;
		}
		else
		{
			// Besides the equipped rod, any rod with a positive longIndex is treated as already
			// owned.
			if (rodData.longIndex > 0)
			{
				free_item = true;
			}
			else
			{
				free_item = false;
			}
		}

		selectedRodData = rodData;

		sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(rodData.RodGrade);
		labRodName.text = rodData.RodName_lang;

		int iRodStarCurrent = rodData.RodGradeStar; // 장비의 현재 스타			

		// RodGradeStar holds full stars in the tens digit and adds a half star when the ones digit
		// is 5 or more: 35 gives 3 full stars and iStarLevel 4, so the fourth star is half; 34
		// gives 3 full stars and no half star.
		int iStarRank = iRodStarCurrent / 10;
		int iStarLevel = iStarRank + ((iRodStarCurrent - (iStarRank * 10)) / 5);

		for (int i = 0; i < 5; i++)
		{
			// Every star is hidden first so that stars from a higher-rated rod don't stay visible.
			sprStar[i].gameObject.SetActive(false);

			if (i < iStarRank)
			{
				sprStar[i].spriteName = "shop_star_full";
				sprStar[i].gameObject.SetActive(true);
			}
			else if (i < iStarLevel)
			{
				sprStar[i].spriteName = "shop_star_half";
				sprStar[i].gameObject.SetActive(true);
			}
		}

		labItemIndex.text = (m_iSelectedIndex + 1) + "/" + player.Inventory.GetRodListCount();
		labCurStr.text = power.ToString();
		labDur.text = rodData.CurMaxDuration.ToString();

		labCostCoin.text = rodData.coins.ToString();
		labCostBucks.text = rodData.bucks.ToString();


		//상점에서 어떤 버튼을 써야하나 정보

		bool bIsItemBucksRod = ShopInvenMgr.Instance.IsBucksBuyRod((int)rodData.id);

		if (bIsItemBucksRod) // 상점에서 벅스를 써야하는 아이템으로 체크한다.
		{
			Btn_Purchase_Bucks.SetActive(true);
			Btn_Purchase_Coin.SetActive(false);
		}
		else
		{
			Btn_Purchase_Bucks.SetActive(false);
			Btn_Purchase_Coin.SetActive(true);
		}


		//낚시대 비교값
		int compareInt = power - (int)player.GetEquippedRodData().power;

		// Power difference with the equipped rod: 12 against 9 gives a green +3, and 7 against 9
		// gives a red -2, using NGUI color tags.
		if (compareInt == 0)
		{
			labCompareValue.text = "+0";
		}
		else if (compareInt > 0)
		{
			labCompareValue.text = "[00D900]+" + compareInt + "[-]";
		}
		else
		{
			labCompareValue.text = "[FF0000]" + compareInt + "[-]";
		}


		if (free_item || equip)
		{
			FishingShop.Instance.SetAlreadyBuy();

			goImpossible.SetActive(true);
			goPurchase.SetActive(false);
			labLimitBuy.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(18); // 보유중
		}
		else
		{
			if (buybuttonIndex == 0)
			{
				goImpossible.SetActive(false);
				goPurchase.SetActive(true);

				// When the player's rank is below the rod's rank, the matching buy button is
				// dimmed to half alpha and its collider disabled; the discount is applied only to
				// bucks rods.
				if (player.Rank < (int)rodData.rank)
				{
					FishingShop.Instance.SetUnlockLv((int)rodData.rank);

					if (bIsItemBucksRod)
					{
						Btn_Purchase_Bucks.GetComponent<UISprite>().alpha = 0.5f; // 벅스 구매하기
						Btn_Purchase_Bucks.GetComponent<Collider>().enabled = false;
						FishingShop.Instance.SetDiscount(rodData.Sales);
					}
					else
					{
						Btn_Purchase_Coin.GetComponent<UISprite>().alpha = 0.5f; // 코인 구매하기
						Btn_Purchase_Coin.GetComponent<Collider>().enabled = false;
					}
				}
				else
				{
					if (bIsItemBucksRod)
					{
						// Full alpha and an enabled collider are restored because a locked rod
						// shown earlier may have dimmed this same button.
						Btn_Purchase_Bucks.GetComponent<UISprite>().alpha = 1.0f;
						Btn_Purchase_Bucks.GetComponent<Collider>().enabled = true;
						FishingShop.Instance.SetDiscount(rodData.Sales);
					}
					else
					{
						Btn_Purchase_Coin.GetComponent<UISprite>().alpha = 1.0f;
						Btn_Purchase_Coin.GetComponent<Collider>().enabled = true;
					}
				}
			}
			else
			{
				FishingShop.Instance.SetLimitBuy(buybuttonIndex);
				// The text key steps by two from 18, so buybuttonIndex 1 reads key 20 and 2 reads
				// key 22.
				labLimitBuy.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(18 + (buybuttonIndex * 2)); // 월정액 한정 구매
				goImpossible.SetActive(true);
				goPurchase.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns the rod last accepted by ChangeRodSelectItem, or null before any valid selection.
	/// </summary>
	public RodData getSelectRod()
	{
		return selectedRodData;
	}

	public int getSelectIndex()
	{
		return m_iSelectedIndex;
	}
}
