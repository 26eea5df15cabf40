/*
 * Drives the pre-battle preparation screen. ShowPrepareWindow puts panels back at starting
 * positions, fills map art and the mode icon, loads each item slot, focuses item 0, shows the
 * energy cost and picks a random tip. A single focus index ties the screen together: 0–2 select
 * entries in ItemSlot and 3 and up select special items in sprItemSpecial. SetItemFocus, the buy
 * button, UpdateItemCount and the focus tail all read that index. The focus tail stays hidden
 * after opening until FinishOpen positions and shows it.
 */
using UnityEngine;

public class PrepareWindow : MonoBehaviour
{
	
	public UISprite sprMapBg;
	public UISprite sprMapName;
	public UISprite sprMapMode;
	
	public PrepareItem[]	ItemSlot;
	public UISprite[]	sprItemSpecial;
	public UILabel	labPrepareTip;
	
	public UILabel	labItemName;
	public UILabel	labItemDesc;
	public UILabel	labItemPrice;
	
	/// <summary>
	/// Focused item: 0–2 index ItemSlot, 3 and up index sprItemSpecial at focus minus 3.
	/// </summary>
	private int m_iFocusIndex = 0;
	
	public UILabel[]	labSpecialItemCount;
	
	//spend Energy Code
	private int m_iEnergyCode = -1; //0 - default, 1 - StageBattle, 2- MapBattle, 3- PVP
	private int m_iSpendEnergy = 0;
	public UILabel labSpendEnergy;
	
	public GameObject goFocusTail;
	
	public GameObject tweenNormalItem;
	public GameObject tweenSpecialItem;
	public GameObject tweenMapInfo;
	public GameObject tweenGirl;
	public GameObject tweenItemInfo;
	
	public GameObject	goDeactiveNormal;
	public GameObject	goActiveSpecial;
	
	public GameObject[]	goNormalIndicate;
	public GameObject[]	goSpecialIndicate;
	
	public GameObject	goEmergencyInfo;
	public Transform	TrBuyBtn;
	
	//Fishing Mod
	public GameObject goFishFocus;
	
	void OnEnable()
	{
		RF2UI_Control.instance().facebook_json.Energy_Sync();
	}
	
	public void ShowPrepareWindow()
	{
		
		// Puts each panel back at fixed starting positions and squashes the item info to 0.3
		// height, so every opening starts from the same layout.
		tweenNormalItem.transform.localPosition = new Vector3(-600f, 66f, 0f);
		tweenSpecialItem.transform.localPosition = new Vector3(400f, 65f, 0f);
		tweenMapInfo.transform.localPosition = new Vector3(400f, 229f, 0f);
		tweenGirl.transform.localPosition = new Vector3(480f, -195f, 0f);
		tweenItemInfo.transform.localScale = new Vector3(1f, 0.3f, 1f);

		// Hidden here until FinishOpen, which positions it on the focused item before showing it.
		goFocusTail.SetActive(false);

		// The sprite name is plain concatenation, so MapIndex 3 gives "stage_03" and MapIndex 12
		// gives "stage_012".
		sprMapBg.spriteName = "stage_0"+RF2UI_Control.instance().selectMapControl.MapIndex;
		sprMapName.spriteName = "map_name"+RF2UI_Control.instance().selectMapControl.MapIndex;
		if(RF2UI_Control.instance().selectMapControl.CURR_MODE == 0)
		{
			sprMapMode.spriteName = "sun_con";
		}
		else
		{
			sprMapMode.spriteName = "moon_con";
		}
		
		for(int i=0; i<ItemSlot.Length; i++)
		{
			ItemSlot[i].SetItem(i);
		}
				
		// set items focus
		SetItemFocus(0);
		
		// set total item count
		labSpecialItemCount[0].text = Player.Instance().QuickItemCount417.ToString();
		labSpecialItemCount[1].text = Player.Instance().QuickItemCount418.ToString();
		SetSpendEnergy();
		
		// Integer Random.Range excludes its upper bound, so tmpIdx is 0–5 and the tip key is
		// 100–105.
		int tmpIdx = Random.Range(0, 6);
		labPrepareTip.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(100+tmpIdx);
		
		goFishFocus.SetActive(false);
	}
	
	/// <summary>
	/// Picks energy code 3 in a tournament, otherwise 1 for mode 0 and 2 for any other mode.
	/// Publishes the code on selectMapControl and shows the cost from spendEnergy at that code; a
	/// cost of 5 shows as "-5".
	/// </summary>
	public void SetSpendEnergy()
	{
		m_iEnergyCode = 0;
		if(RF2UI_Control.instance().m_bIsTournament)
			m_iEnergyCode = 3;
		else
		{
			if(RF2UI_Control.instance().selectMapControl.CURR_MODE == 0)
				m_iEnergyCode = 1;
			else
				m_iEnergyCode = 2;
		}
		
		RF2UI_Control.instance().selectMapControl.SpendEnergyCode = m_iEnergyCode;
		m_iSpendEnergy = RF2UI_Control.instance().spendEnergy[m_iEnergyCode];
		labSpendEnergy.text = "-"+m_iSpendEnergy.ToString();
	}
	
	public void SetItemFocus( int index )
	{
		m_iFocusIndex = index;
		
		for(int i=0; i<ItemSlot.Length; i++)
		{
			if(i == m_iFocusIndex)
				ItemSlot[i].SetFocus(true);
			else
				ItemSlot[i].SetFocus(false);
		}
		
		// Only the special sprite at focus minus 3 turns white. For focus 0–2 that index is
		// negative, so every special sprite goes gray.
		for(int i=0; i<sprItemSpecial.Length; i++)
		{
			if(i == m_iFocusIndex-3)
				sprItemSpecial[i].color = Color.white;
			else
				sprItemSpecial[i].color = Color.gray;
		}
		
		if(m_iFocusIndex < 3)
		{
			goDeactiveNormal.SetActive(false);
			goActiveSpecial.SetActive(false);
			// Info and name keys are 408 plus the focus, so focus 2 reads 410; the price lookup
			// takes the focus index itself.
			labItemDesc.text = RF2UI_Control.instance().Get_Consumables_Info(408+m_iFocusIndex);
			labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(408+m_iFocusIndex);
			labItemPrice.text = RF2UI_Control.instance().GetPrepareItemBucks(m_iFocusIndex).ToString();
			
			// Focusing a normal item hides the normal indicators and shows the special ones; the
			// else branch does the reverse.
			for(int i=0; i<goNormalIndicate.Length; i++)
			{
				goNormalIndicate[i].SetActive(false);
			}
			for(int i=0; i<goSpecialIndicate.Length; i++)
			{
				goSpecialIndicate[i].SetActive(true);
			}
			
			goEmergencyInfo.SetActive(false);
		}
		else
		{
			goDeactiveNormal.SetActive(true);
			goActiveSpecial.SetActive(true);
			
			// Focus 3 uses text keys 7 and 8 with the 417 price; any higher focus falls through to
			// keys 9 and 10 with the 418 price.
			if(m_iFocusIndex == 3)
			{
				labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(7);
				labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(8);
				labItemPrice.text = Player.Instance().QuickItemPrice417.ToString();
			}
			else
			{
				labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(9);
				labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(10);
				labItemPrice.text = Player.Instance().QuickItemPrice418.ToString();
			}
			
			for(int i=0; i<goNormalIndicate.Length; i++)
			{
				goNormalIndicate[i].SetActive(true);
			}
			for(int i=0; i<goSpecialIndicate.Length; i++)
			{
				goSpecialIndicate[i].SetActive(false);
			}
			
			goEmergencyInfo.SetActive(true);
		}
		
		SetFocusTailPos();
	}
	
	public void OnClickSpecialItem0()
	{
		// Refocusing is skipped when this special item is already focused.
		if(m_iFocusIndex != 3)
		{
			SetItemFocus(3);
		}
	}
	
	public void OnClickSpecialItem1()
	{
		if(m_iFocusIndex != 4)
		{
			SetItemFocus(4);
		}
	}
	
	public void OnClickBuyItem()
	{
		// Buys whatever index is focused, normal or special.
		RF2UI_Control.instance().Purchase_PrepareItem(m_iFocusIndex);
	}
	
	/// <summary>
	/// Refreshes the first three slots and both special counts. When a normal item is focused, its
	/// slot also gets UseItemAfterBuy.
	/// </summary>
	public void UpdateItemCount()
	{
		for(int i=0; i<3; i++)
		{
			ItemSlot[i].UpDateItemCount();
		}
		
		labSpecialItemCount[0].text = Player.Instance().QuickItemCount417.ToString();
		labSpecialItemCount[1].text = Player.Instance().QuickItemCount418.ToString();
		
		if(m_iFocusIndex < 3)
		{
			ItemSlot[m_iFocusIndex].UseItemAfterBuy();
		}
	}
	
	public void FinishOpen()
	{
		SetFocusTailPos();
		goFocusTail.SetActive(true);
		
		// Advances the tutorial only when talk 9 is the one playing.
		if(HelpMgr.Instance().CheckPlayingTalk(9))
			HelpMgr.Instance().NextTalk();
	}
	
	/// <summary>
	/// Moves the tail horizontally under the focused item. Only the x of the target's world
	/// position is copied, so the tail keeps its own y and z.
	/// </summary>
	private void SetFocusTailPos()
	{
		Vector3 tmpLocalPos = goFocusTail.transform.position;
		Vector3 tmpPos = Vector3.zero;
		
		if(m_iFocusIndex < 3)
		{
			tmpPos = ItemSlot[m_iFocusIndex].transform.position;
		}
		else
		{
			tmpPos = sprItemSpecial[m_iFocusIndex-3].transform.position;
		}
		tmpLocalPos.x = tmpPos.x;
		goFocusTail.transform.position = tmpLocalPos;
	}
}
