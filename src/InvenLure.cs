/*
 * Drives the lure detail panel of the inventory screen. OnEnable fills the fixed captions.
 * ChangeLureSelectItem loads the LureData at a list index and fills its name, grade stars, upgrade
 * grade range, owned count, purchase costs and bonus text. It also chooses between the owned
 * group, the rank-locked group and the unowned buy group. The selected index and data are cached
 * for the getters. EquipLure turns on iTween_Equip_grp, which keeps later refreshes from resetting
 * the equip buttons.
 */
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 인벤토리 : 루어
/// </summary>
public class InvenLure : MonoBehaviour 
{
	/// <summary>
	/// ChangeLang_ShopLure fills slots 0 to 10 by fixed position, so at least 11 labels are needed.
	/// </summary>
	public UILabel[] labLocaliizeText = null;
	
	public UILabel  labLureName = null;
	
	public UILabel 	labItemIndex = null;					// 아이템 위치 팝업창 :: ex) 13/14
	
	public UILabel 	labOwnedValue = null;					// (보유 갯수)
	public UILabel	labMaxRatio = null;						// (최대 적용 확률)
	public UILabel	labBonusValue = null;					// 귄정효과
	
	
	public UILabel	labBuyCount = null;						// 구매금액 보유
	public UILabel	labCostCoin = null;						// 구매금액 보유 코인 갯수
	public UILabel 	labCostBucks = null;					// 구매금액 보유 bucks 갯수
	

	public UISprite sprLureGrade = null;					// 루어 등급 스프라이트
	
	public UISprite sprMinGrade = null;						// 최소 강화 등급
	public UISprite sprMaxGrade = null;						// 최대 강화 등급
	public UISprite sprTargetMaxGrade = null;				// 타겟 최대 강화 등급
	
	public UISprite[] sprStar	= null;						// 루어 등급 별
	
	
	public GameObject goEquipGrp = null;					// 장착버튼 그룹
	public GameObject goEquippedGrp = null;					// 장착중 그룹
	
	public GameObject goButtonCoin = null;					// 구매 > 기본형
	public GameObject goButtonBucks = null;					// 구매 > 벅스만
	
	
	public UILabel labBuyCount_NoExist = null;				// 구매금액 미보유
	public UILabel labCostCoin_NoExist = null;				// 구매금액 보유 코인 갯수
	public UILabel labCostBucks_NoExist = null;				// 구매금액 보유 bucks 갯수
	
	public GameObject goButtonCoin_NoExist = null;			// 구매 > 기본형
	public GameObject goButtonBucks_NoExist = null;			// 구매 > 벅스만
	
	public GameObject goExistGrp = null;					// 보유 그룹
	public GameObject goNoneExistGrp = null;				// 미보유 그룹


	public GameObject goLockByLevelGrp = null;				// 계급 잠금 레벨그룹
	public UILabel labUnlockLevel = null;					// 잠금 해제 계급
	/// <summary>
	/// Shown only for an unowned lure whose rank the player already meets; the rank lock hides it.
	/// </summary>
	public GameObject BuyNoExistGrp = null;					// 미보유 그룹:: 계급상 잠금만 해제되고 일단 코인으로 구입까진 가능해보임
	
	
	// 새로 추가된 요소
	int m_iSelectedIndex;									// 현재 선택된 인덱스
	/// <summary>
	/// Set on every successful selection; stays null until the first one.
	/// </summary>
	LureData		selectedLureData = null;				// 현재 선택된 루어데이터용 변수


	/// <summary>
	/// While active, the equip and equipped buttons are left untouched by ChangeLureSelectItem.
	/// </summary>
	public GameObject iTween_Equip_grp = null;				// 장착시 애니메이션용 그룹
	
	
	
	//------------------------------------------------------------------------
	// 상태 변경
	void	OnEnable()
	{
		ChangeLang_ShopLure();
	}
	
	//------------------------------------------------------------------------
	// 언어 변경
	public void		ChangeLang_ShopLure()
	{		
		labLocaliizeText[0].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.MIX_LURE );
		labLocaliizeText[1].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.LURE_EFFECT );
		labLocaliizeText[2].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.MAX_RATE );
		labLocaliizeText[3].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.OWN );
		labLocaliizeText[4].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.BUY_AMOUNT );
		labLocaliizeText[5].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UPGRADE );
		labLocaliizeText[6].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.COST );
		
		labLocaliizeText[7].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.PURCHASE );
		labLocaliizeText[8].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.EQUIP );
		labLocaliizeText[9].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.EQUIPPING );
		
		labLocaliizeText[10].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UNLOCK );
		
    }
	//------------------------------------------------------------------------
	// 선택된 루어 변경
	public void	ChangeLureSelectItem( int idx, bool force_change )
	{
		// The stored index starts at 0, so the first call for index 0 needs force_change to draw
		// anything.
		if( m_iSelectedIndex != idx || force_change )
		{
			if( m_iSelectedIndex != idx )
			{
				// Hidden only when the selection really moves, so a forced redraw keeps a running
				// equip animation.
				iTween_Equip_grp.SetActive( false );
			}
			
			Player	t_Player		= Player.Instance();
			bool	t_Equip_isNow	= false;		// 장착중 여부
			bool	t_bHave			= false;		// 소유
			
			// 현재 선택된 리스트 가져오기
			LureData t_LureData = t_Player.Inventory.GetLureDataFromIndex( idx );
			
			// A missing lure returns before the lock or stored index changes.
			if( t_LureData == null )	return ;
			
			ShopInven.Instance.SetLock( 0 );		// lock 상태 제거
			 
			m_iSelectedIndex = idx;
			
			// A positive longIndex counts as owned. Equipped status compares the equipped lure ID
			// with this lure's id.
			if( t_LureData.longIndex > 0 )
			{
				if( t_Player.Inventory.m_iEquipLureID == (int)t_LureData.id )
				{
					t_Equip_isNow = true;
				}
				t_bHave = true;
			}
			
			// 안드로이드 환경 루아 보유량이 음수가 나오는 이슈가 있음
			if( t_Player.Inventory.GetLureListCount() == 0)
			{
				t_LureData.Quantity = 0;
			}			
			
			selectedLureData = t_LureData;
			
			
			// 등급
			sprLureGrade.spriteName = GlobalData.Instance().getGradeSmallIconName( t_LureData.LureGrade );
			labLureName.text		= t_LureData.LureName_lang;

			// Same tenths-of-a-star rule as elsewhere: 25 gives two full stars and one half star.
			int grade			= t_LureData.LureGradeStar;
			int nStar			= grade/10;
			int nHalfStar		= nStar + ((grade-nStar*10)/5);
			
			for (int j = 0; j < 5; j++) {
				sprStar[j].gameObject.SetActive(false); // 기본은 끄고 별수량만큼 켜줌
				
				if(j<nStar) {
					sprStar[j].spriteName = "shop_star_full";
					sprStar[j].gameObject.SetActive(true);
				}
				else if(j<nHalfStar) {
					sprStar[j].spriteName = "shop_star_half";
					sprStar[j].gameObject.SetActive(true);
				}
			}
			
			// 강화 최소, 최대등급, 최대치
			int trgGradeMin = -1;
			int trgGradeMax = -1;
			int trgGradeMaxPercent = 0;

			// targetPercentNew needs at least three entries. Each change is the rise from the
			// previous entry, starting at index 3. For [0,0,0,0,60,100] the changes are [0,60,40].
			int[] arrTargetPercentChange = new int[t_LureData.targetPercentNew.Length-3];
			int max = arrTargetPercentChange.Length;
			for(int i=3; i<t_LureData.targetPercentNew.Length; i++) {
				arrTargetPercentChange[i-3] = t_LureData.targetPercentNew[i] - t_LureData.targetPercentNew[i-1];
			}
			
			// One loop scans from both ends. The first positive change from the front gives the
			// lowest grade, and from the back the highest grade and its share. For [0,60,40] that
			// is min 1, max 2 and 40.
			for(int i=0;i<max;i++) {
				int revIdx = max-1-i;
				if (arrTargetPercentChange[i] > 0 && trgGradeMin == -1) {
					trgGradeMin = i;
				}
				if (arrTargetPercentChange[revIdx] > 0 && trgGradeMax == -1) {
					trgGradeMax = revIdx;
					trgGradeMaxPercent = arrTargetPercentChange[revIdx];
				}
			}
			
			// When only one grade can result, its chance is shown as 100 regardless of the
			// difference.
			if (trgGradeMin == trgGradeMax) {trgGradeMaxPercent = 100;}          // 최소, 최대 등급이 같을 경우 강화 확률 100% 임.
			
			sprMinGrade.spriteName = GlobalData.Instance().getGradeSmallIconName( trgGradeMin );
			sprMaxGrade.spriteName = GlobalData.Instance().getGradeSmallIconName( trgGradeMax );
			sprTargetMaxGrade.spriteName = GlobalData.Instance().getGradeSmallIconName( trgGradeMax );
			// The text always ends in "%)".
			labMaxRatio.text		= trgGradeMaxPercent.ToString() + "%)";
			
			
			// 선택 위치 표시
			labItemIndex.text 		= (m_iSelectedIndex+1) + "/" + t_Player.Inventory.GetLureListCount() ;
			
			if( t_bHave )
			{
				//보유하고 있을 때
				goExistGrp.SetActive( true );
				goNoneExistGrp.SetActive( false );
				
				// 보유
				if(t_LureData.Quantity > 0)
				{
					labOwnedValue.text 	= t_LureData.Quantity + " " +RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UNIT );
				}
				else // 안드로이드 환경 루아 보유량이 음수가 나오는 이슈가 있음( 추가 표시 )
				{
					labOwnedValue.text 	= "0 " +RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UNIT );
				}
				
				// 현재 선택된 구매 수량
				labBuyCount.text  = "50 "  +RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UNIT );   
				
				
				
				// 구매 코스트
				labCostCoin.text		= t_LureData.coins.ToString();
				labCostBucks.text		= t_LureData.bucks.ToString();
				
				// Bucks-only lures show just the bucks buy button; others show the coin button.
				bool isBucksOnly = ShopInvenMgr.Instance.IsBucksBuyLure((int)t_LureData.id);
				if( isBucksOnly )
				{
					goButtonCoin.SetActive(false);
					goButtonBucks.SetActive(true);
				}
				else
				{
					goButtonBucks.SetActive(false);
					goButtonCoin.SetActive(true);
				}
				
				// 장착중 여부
				if( !iTween_Equip_grp.activeSelf )
				{
					if( t_Equip_isNow )
					{
						goEquipGrp.SetActive( false );
						goEquippedGrp.SetActive( true );
						
						// Resets alpha and scale that an equip animation may have changed.
						goEquippedGrp.GetComponent<UIWidget>().alpha = 1.0f;
						goEquippedGrp.transform.localScale = Vector3.one;
					}
					else
					{
						goEquipGrp.SetActive( true );
						goEquippedGrp.SetActive( false );
					}
				}
			}
			else
			{
				//보유하지 않는경우
				
				goExistGrp.SetActive( false );
				goNoneExistGrp.SetActive( true );
				
				// 계급에 의한 잠금
				if( t_Player.Rank < t_LureData.rank )
				{
					ShopInven.Instance.SetLock( (int)eStore_ListLock_Index.CLASS, (int)t_LureData.rank+1 );
					goLockByLevelGrp.SetActive( true );
					
					BuyNoExistGrp.SetActive( false );
				}
				else
				{
					goLockByLevelGrp.SetActive( false );
					
					BuyNoExistGrp.SetActive( true );
					
					// 계급 잠금없이 미보유로 구입버튼 활성화
					
					// 구매금액
					labBuyCount_NoExist.text	= "50 " +RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UNIT );
					labCostCoin_NoExist.text	= t_LureData.coins.ToString();
					labCostBucks_NoExist.text	= t_LureData.bucks.ToString();
					
					// 구입버튼 종류
					bool isBucksOnly = ShopInvenMgr.Instance.IsBucksBuyLure((int)t_LureData.id);
					if( isBucksOnly )
					{
						goButtonCoin_NoExist.SetActive(false);
						goButtonBucks_NoExist.SetActive(true);
					}
					else
					{
						goButtonBucks_NoExist.SetActive(false);
						goButtonCoin_NoExist.SetActive(true);
					}
				}
			}
			
			// 정보창
			if( t_LureData.flickActionPlus > 0.0f )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_SourceTextData.Get_ICOSTH()  + " +" + (int)t_LureData.flickActionPlus;
			}
			else if( t_LureData.flickTimePlus > 0.0f )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_SourceTextData.Get_SetTheHookTime()  + " +" + t_LureData.flickTimePlus;
			}
			else if( t_LureData.reelPerfPlus > 0.0f )
			{
				labBonusValue.text 	= RF2UI_Control.instance().m_SourceTextData.Get_IRP() + " +" + Mathf.RoundToInt((float)t_LureData.reelPerfPlus*100) + "%";
			}		
			else if( t_LureData.expGetPlus > 0.0f )
			{
				labBonusValue.text 	= RF2UI_Control.instance().m_SourceTextData.Get_ItemGet() + " +" + Mathf.RoundToInt((float)t_LureData.expGetPlus*100) + "%";
			}
			else if( t_LureData.powerPlus > 0 )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo( (int)ePlayerInfo.POWER )  + " +" + t_LureData.powerPlus;
			}
			else if( t_LureData.tensionPlus > 0 )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo( (int)ePlayerInfo.TENSION )  + " +" + t_LureData.tensionPlus;
			}
			else
			{
				// No positive bonus falls back to the localized no-effect text.
				labBonusValue.text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.NONE_EFFECT );
			}
		}
	}
	
	//------------------------------------------------------------------------
	// 현재 선택된 루어 반환
	public LureData getSelectLure()
	{		
		return selectedLureData;
	}
	//------------------------------------------------------------------------
	// 선택된 루어 인덱스 반환
	public int	getSelectIndex()
	{
		return m_iSelectedIndex;
	}
	
	//------------------------------------------------------------------------
	// 루어 장착
	public void	EquipLure()
	{
		// Switches to the equipped look and starts the animation group, which stays active until
		// the selection changes.
		goEquipGrp.SetActive(false);
		goEquippedGrp.SetActive( true );
		
		iTween_Equip_grp.SetActive( true );
	}
	
} // end clas
