/*
 * Drives one item slot in a pre-game preparation list. SetItem binds the slot to an index and
 * reads its count. OnClickUse toggles whether that item is used and reports the change to Player,
 * and SetItemUse shows the in-use marker. Slots 0–2 read quantities from the inventory and map to
 * three Player use flags; slots 3 and 4 read counts from Player fields and have no toggle. SetItem
 * must run before any click, because the other methods rely on the stored index and count.
 */
using UnityEngine;

public class PrepareItem : MonoBehaviour {

	/// <summary>
	/// When true, OnClickUse returns at once, so clicking never toggles use for this slot.
	/// </summary>
	public bool		bIsSpecialItem = false;

	public GameObject 	goFocus;
	public GameObject 	goUse;

	public UILabel		labItemCount;

	/// <summary>
	/// Mirrors the matching Player use flag after SetItem or OnClickUse; it drives goUse and the
	/// check in UseItemAfterBuy.
	/// </summary>
	public bool		m_bIsUseItem = false;
	bool 	m_bIsFocus = false;
	
	int		m_iItemIndex;
	int		m_iItemCount = 0;
	
	public PrepareWindow_New	prepareWindow;
	
	// Use this for initialization
	void 	Start () {
	
	}

	/// <summary>
	/// goFocus's active state is applied on every call, even when the flag is unchanged.
	/// </summary>
	public	void		SetFocus ( bool isFocus )
	{
		if( m_bIsFocus != isFocus )
		{
			m_bIsFocus = isFocus;
		}
		goFocus.gameObject.SetActive ( m_bIsFocus );
	}

	// 사용 버튼 눌렀을 때.
	public	void	OnClickUse ()
	{
		if( bIsSpecialItem )	return;
		Player player = Player.Instance();
		// Indexes 3 and 4 match no case, so only SetItemUse runs and m_bIsUseItem keeps its value.
		switch( m_iItemIndex )
		{
		case 0:
			// Turning use on needs at least one item, and a click while on always turns it off;
			// with count 0 and the flag false the test fails and the else branch keeps it false.
			if( player.UseReelItem == false && m_iItemCount > 0 )
			{
				player.UseReelItem = true;
			}
			else
			{
				player.UseReelItem = false;
			}
			m_bIsUseItem = player.UseReelItem;
			// Reports the new flag for this user and slot index through Player.
			player.ChangeUseItemState( GlobalData.Instance().UserIndexID, m_iItemIndex, player.UseReelItem);
			break;
		// Same toggle rule as slot 0, applied to the pheromone and lucky flags.
		case 1:
			if( player.UsePeromon == false && m_iItemCount > 0 )
			{
				player.UsePeromon = true;
			}
			else
			{
				player.UsePeromon = false;
			}
			
			m_bIsUseItem = player.UsePeromon;
			player.ChangeUseItemState( GlobalData.Instance().UserIndexID, m_iItemIndex, player.UsePeromon);
			break;
		case 2:
			if( player.UseLuckyItem == false && m_iItemCount > 0 )
			{
				player.UseLuckyItem = true;
			}
			else
			{
				player.UseLuckyItem = false;
			}
			
			m_bIsUseItem = player.UseLuckyItem;
			player.ChangeUseItemState( GlobalData.Instance().UserIndexID, m_iItemIndex, player.UseLuckyItem);
			break;
		}
		
		SetItemUse();
	}


	public	void	SetItemUse ()
	{
		if( goUse != null )
			goUse.SetActive ( m_bIsUseItem );
	}

	// UI 에 아이템 정보 갱신.
	public	void	SetItem ( int index )
	{
		Player player = Player.Instance();
		// Count and use flag are reset first, so an index with no inventory entry shows 0 and not
		// in use.
		m_iItemCount = 0;
		m_iItemIndex = index;
		
		m_bIsUseItem  = false;
		// 일반 아이템
		if( index < 3 )
		{
			// 아이템 수량
			ItemData itemDat = player.Inventory.GetItemDataFromID( 408 + m_iItemIndex );
			// Inventory IDs follow the index: 0, 1 and 2 read 408, 409 and 410, and a missing
			// entry leaves the count at 0.
			if( itemDat != null )
			{
				m_iItemCount = itemDat.Quantity;
			}
			
			if( index == 0 ) 	// 릴
			{
				// A flag left on with zero items is switched off and reported, so a used-up item
				// can't stay selected.
				if( player.UseReelItem && m_iItemCount == 0 )
				{
					player.UseReelItem = false;
					player.ChangeUseItemState( GlobalData.Instance().UserIndexID, m_iItemIndex, player.UseReelItem);
				}
				m_bIsUseItem =  player.UseReelItem;
			}
			else if( index == 1 )	// 페로몬
			{
				if( player.UsePeromon && m_iItemCount == 0 )
				{
					player.UsePeromon = false;
					player.ChangeUseItemState( GlobalData.Instance().UserIndexID, m_iItemIndex, player.UsePeromon);
				}
				m_bIsUseItem = player.UsePeromon;
			}
			else if( index == 2 ) // 럭키포션
			{
				
				if( player.UseLuckyItem && m_iItemCount == 0 )
				{
					player.UseLuckyItem = false;
					player.ChangeUseItemState( GlobalData.Instance().UserIndexID, m_iItemIndex, player.UseLuckyItem);
				}
				
				m_bIsUseItem = player.UseLuckyItem;
			}
		}
		// 전투력 아이템
		else if( m_iItemIndex == 3 )
		{
			// Indexes 3 and 4 take their counts from Player fields cast to int; any index of 5 or
			// more keeps count 0.
			m_iItemCount = (int) player.QuickItemCount417;
		}		
		else if( m_iItemIndex == 4 )
		{
			m_iItemCount = (int) player.QuickItemCount418;
		}
		
		labItemCount.text = m_iItemCount.ToString();
		SetItemUse();
	}
	
	// 포커스 설정도 한다.
	public	void	OnClickItem ()
	{
		// Toggles use first, then asks prepareWindow to focus this index only when this slot isn't
		// focused yet.
		OnClickUse();
		// 일반 아이템 포커스 켜기.
		if( !m_bIsFocus )
		{
			prepareWindow.SetItemFocus ( m_iItemIndex );
		}
	}
	
	// 정보 업데이트.	
	public	void	UpDateItemCount ()
	{
		// Refreshes only the count label; unlike SetItem it doesn't re-check use flags, and a
		// missing inventory entry keeps the previous count.
		Player player = Player.Instance();
		// 일반 아이템
		if( m_iItemIndex < 3 )
		{
			// 아이템 수량
			ItemData itemDat = player.Inventory.GetItemDataFromID( 408 + m_iItemIndex );
			if( itemDat != null )
			{
				m_iItemCount = itemDat.Quantity;
			}
		}
		// 전투력 아이템
		else if( m_iItemIndex == 3 )
		{
			m_iItemCount = (int) player.QuickItemCount417;
		}		
		else if( m_iItemIndex == 4 )
		{
			m_iItemCount = (int) player.QuickItemCount418;
		}		
		
		labItemCount.text = m_iItemCount.ToString();
	}
	
	/// <summary>
	/// Turns use on only if it is off, since OnClickUse would otherwise switch it off.
	/// </summary>
	public void UseItemAfterBuy()
	{
		if (m_bIsUseItem == false)
			OnClickUse();
	}
}
