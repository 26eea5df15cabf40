/*
 * Drives the reel detail panel of the inventory screen. OnEnable fills the fixed captions.
 * ChangeReelSelectItem bounds-checks the index against the reel list count, loads that ReelData
 * and shows its name, position, bucks price and first positive bonus. It then toggles the owned
 * and unowned groups and the equip buttons. The selection is cached for the getters, while
 * getEquippedIndex reads the inventory directly. EquipReel turns on iTween_Equip_grp, and later
 * refreshes leave the equip buttons alone while it is active.
 */
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 인벤토리 : 릴
/// </summary>
public class InvenReel : MonoBehaviour 
{
	/// <summary>
	/// ChangeLang_InvenReel writes slots 0 to 4, so at least five labels are required.
	/// </summary>
	public UILabel[] labLocaliizeText = null;
	
	public UILabel  labReelName = null;
	
	public UILabel 	labItemIndex = null;					// 아이템 위치 팝업창 :: ex) 13/14
	
	public UILabel	labBonusValue = null;					// 귄정효과
	
	
	public GameObject goEquipGrp = null;					// 장착버튼 그룹
	public GameObject goEquippedGrp = null;				// 장착중 그룹
	
	public GameObject iTween_Equip_grp = null;				// 장착시 애니메이션용 그룹
	
	public GameObject goExistGrp = null;					// 보유 그룹
	public GameObject goNoneExistGrp = null;				// 미보유 그룹
	
	public UILabel 	labCostCoin = null;						// 구매금액 보유 코인 갯수

	
	// 새로 추가된 요소
	int m_iSelectedIndex;									// 현재 선택된 인덱스
	/// <summary>
	/// Set on every selection that passes the bounds check; null before the first one.
	/// </summary>
	ReelData		selectedReelData = null;				// 현재 선택된 리릴데이터용 변수
	
	//------------------------------------------------------------------------
	// 상태 변경
	void	OnEnable()
	{
		ChangeLang_InvenReel();
	}
	
	//------------------------------------------------------------------------
	// 언어 변경
	public void		ChangeLang_InvenReel()
	{
		labLocaliizeText[0].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.OWN );
		labLocaliizeText[1].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UPGRADE );
		labLocaliizeText[2].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.COST );
		
		labLocaliizeText[3].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.MIX_REEL );
		labLocaliizeText[4].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.EQUIP );
	}

	//------------------------------------------------------------------------
	// 선택된 릴 변경
	public void	ChangeReelSelectItem( int idx, bool force_change )
	{
		// Like the line and lure panels, the reel panel resets the equip animation group
		// when the selection changes.
		if( m_iSelectedIndex != idx || force_change )
		{
			Player	t_Player		= Player.Instance();
			// An index at or past the count returns before the lock is cleared or the selection
			// changes.
			int 	reelCount 		= t_Player.Inventory.GetReelListCount();
			
			
			// 리스트 초과시 리턴
			if( idx >= reelCount )	return;
			
			ShopInven.Instance.SetLock( 0 );		// lock 상태 제거
			 
			if( m_iSelectedIndex != idx )
				iTween_Equip_grp.SetActive( false );
			m_iSelectedIndex = idx;
			ReelData t_ReelData = t_Player.Inventory.GetReelDataFromIndex( idx );
			
			bool	t_Equip_isNow	= false;		// 장착중 여부
		
			bool	t_bHave			= false;		// 소유
			if( t_ReelData.longIndex > 0 )
			{
				// Equipped status is matched by list index here, not by item id.
				if( t_Player.Inventory.m_iEquipReelIndex == idx )
				{
					t_Equip_isNow = true;
				}
				t_bHave = true;
			}			
			
			
			// 정보 보여주기
			selectedReelData 	= t_ReelData;
			
			labReelName.text	= t_ReelData.ReelName_lang;
			labItemIndex.text	= (m_iSelectedIndex+1) + "/" + reelCount;
			// Despite the label's name, the bucks price is what is shown.
			labCostCoin.text	= t_ReelData.bucks.ToString();
			
			// 릴 효과
			if( t_ReelData.id == 800 )
			{
				// 기본 릴은 글자 안보이게
				labBonusValue.text	= string.Empty;
			}
			else if( t_ReelData.powerPlus > 0 )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo( (int)ePlayerInfo.POWER ) + " +" + (int)t_ReelData.powerPlus;
			}
			else if( t_ReelData.tensionPlus > 0 )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo( (int)ePlayerInfo.TENSION ) + " +" + (int)t_ReelData.tensionPlus;
			}
			else if( t_ReelData.flickTimePlus > 0.0f )
			{
				labBonusValue.text 	= RF2UI_Control.instance().m_SourceTextData.Get_SetTheHookTime() + " +" + t_ReelData.flickTimePlus;
			}
			else if( t_ReelData.flickActionPlus > 0.0f )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_SourceTextData.Get_ICOSTH() + " +" + (int)t_ReelData.flickActionPlus;
			}
			else if( t_ReelData.reelPerfPlus > 0.0f )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_SourceTextData.Get_IRP() + " +" + Mathf.RoundToInt(t_ReelData.reelPerfPlus*100) + "%";
			}
			else if( t_ReelData.expGetPlus > 0.0f )
			{
				labBonusValue.text	= RF2UI_Control.instance().m_SourceTextData.Get_ItemGet() + " +" + Mathf.RoundToInt(t_ReelData.expGetPlus*100) + "%";
			}
			
			#region 버튼정보
			if( !t_bHave )
			{
				//보유하지 않는경우
				
				goExistGrp.SetActive( false );
				goNoneExistGrp.SetActive( true );
			}
			else
			{
				//보유하고 있을 때
				
				goExistGrp.SetActive( true );
				goNoneExistGrp.SetActive( false );
				
				
				// 장착중 여부
				if( !iTween_Equip_grp.activeSelf )
				{
					if( t_Equip_isNow )
					{
						goEquipGrp.SetActive( false );
						goEquippedGrp.SetActive( true );
						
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
			#endregion
			
		}
	}
	//------------------------------------------------------------------------
	// 장착된 릴 인덱스 반환
	public int		getEquippedIndex()
	{
		// Read live from the inventory each call rather than cached, so it reflects equips made
		// elsewhere.
		return Player.Instance().Inventory.m_iEquipReelIndex;
	}
	
	//------------------------------------------------------------------------
	// 현재 선택된 릴 반환
	public ReelData	getSelectReel()
	{
		return selectedReelData;
	}
	
	//------------------------------------------------------------------------
	// 선택된 릴 인덱스 반환
	public int	getSelectIndex()
	{
		return m_iSelectedIndex;
	}

	//------------------------------------------------------------------------
	// 릴 장착
	public void	EquipReel()
	{
		// Switches to the equipped look and starts the animation group, which stays active until
		// the selection changes.
		goEquipGrp.SetActive(false);
		goEquippedGrp.SetActive( true );
		
		iTween_Equip_grp.SetActive( true );
	}
	
} // end class
