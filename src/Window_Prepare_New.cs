/*
 * Drives the newer preparation screen, which switches between a normal layout and a rival battle
 * layout. ShowPrepareWindow checks rival_Manager first: in a rival battle it hands off to
 * ShowRivalBattle and stops. Otherwise it fills map art, mode and sub-quest icons, item slots,
 * energy cost, a random tip and the map's sub-quest progress. The focus index set by SetItemFocus
 * drives item text, the buy button, UpdateItemCount and the focus tail, which is placed and shown
 * during opening.
 */
using UnityEngine;

/// <summary>
/// Labels used only by the rival battle layout, grouped so the inspector shows them together.
/// </summary>
[System.Serializable]
public class RivalPrepareGrp
{
	public UILabel  labMapName;
	public UILabel  labPrepareTip;
	public UILabel  labGoTxt;
	
	public UILabel  labRuleTxt;
	public UILabel  labRuleName;
	public UILabel  labRuleValue;
	
	public UILabel  labBattleInfoTxt;
}

public class PrepareWindow_New : MonoBehaviour
{
	public UISprite sprMapBg;
	public UILabel labMapName;
	public GameObject goMapModeSun;
	public GameObject goMapModeMoon;
	
	public PrepareItem[]	ItemSlot;
	public UILabel	labPrepareTip;
	
	public UILabel	labItemName;
	public UILabel	labItemDesc;
	public UILabel	labItemPrice;
	
	private int m_iFocusIndex = 0;
	
	//spend Energy Code
	private int m_iEnergyCode = -1; //0 - default, 1 - StageBattle, 2- MapBattle, 3- PVP
	private int m_iSpendEnergy = 0;
	public UILabel labSpendEnergy;
	
	public GameObject goFocusTail;

	public GameObject goEmergencyInfo;
	public Transform	TrBuyBtn;
	
	//Fishing Mod
	public GameObject goFishFocus;
	
	//QuestInfo
	public GameObject goSubQuestSun;
	public GameObject goSubQuestMoon;
	public UISlider goSubQuestGauge;
	public UILabel labSubQuestCount;
	
	//goButton
	public UILabel  labGoTxt;
	
	//Rival
	public GameObject goRivalBattle;
	public GameObject goNoRivalBattle;
	
	/// <summary>
	/// Flipped on x in the rival layout and reset to normal scale otherwise.
	/// </summary>
	public GameObject upPicture;
	
	public RivalPrepareGrp rivalPrepareGrp;
	
	void OnEnable()
	{
		RF2UI_Control.instance().facebook_json.Energy_Sync();
	}
	
	public void ShowPrepareWindow()
	{
		Player tmpPlayer = Player.Instance();
		int mapIndex = RF2UI_Control.instance().selectMapControl.MapIndex;
		bool tmpIsDarkQuest = false;
		
		if(RF2UI_Control.instance().rival_Manager.IsRivalBattle)
		{
			// Each opening calls exactly one of SaveUseItem or RestoreUseItem, depending on
			// whether it is a rival battle.
			tmpPlayer.SaveUseItem();
			ShowRivalBattle();
			return;
		}
		else
		{
			tmpPlayer.RestoreUseItem();
			upPicture.transform.localScale = Vector3.one;
			labGoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(1);
			goRivalBattle.SetActive(false);
			goNoRivalBattle.SetActive(true);
		}

		sprMapBg.spriteName = "stage_0"+mapIndex;
		labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(mapIndex);
		if(RF2UI_Control.instance().selectMapControl.CURR_MODE == 0)
		{
			goMapModeSun.SetActive(true);
			goMapModeMoon.SetActive(false);
			
			goSubQuestSun.SetActive(true);
			goSubQuestMoon.SetActive(false);
		}
		else
		{
			goMapModeSun.SetActive(false);
			goMapModeMoon.SetActive(true);
			
			goSubQuestSun.SetActive(false);
			goSubQuestMoon.SetActive(true);
			
			// Any mode other than 0 counts as the dark quest set for the progress text and gauge
			// below.
			tmpIsDarkQuest = true;
		}
		
		for(int i=0; i<ItemSlot.Length; i++)
		{
			ItemSlot[i].SetItem(i);
		}
				
		// set items focus
		SetItemFocus(0);
		SetSpendEnergy();
		
		int tmpIdx = Random.Range(0, 6);
		labPrepareTip.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(100+tmpIdx);
		
		goFishFocus.SetActive(false);
		SetFocusTailPos();
		goFocusTail.SetActive(true);
		
		labSubQuestCount.text = tmpPlayer.GetMapQuestComplete(tmpIsDarkQuest, mapIndex, true);
		goSubQuestGauge.value = tmpPlayer.GetMapQuestComplete_Gauge(tmpIsDarkQuest, mapIndex);
		
		// Advances the tutorial only when talk 9 is the one playing.
		if(HelpMgr.Instance().CheckPlayingTalk(9))
			HelpMgr.Instance().NextTalk();   
	}
	
	//Battle
	public void ShowRivalBattle()
	{
		// Mirrors the picture horizontally for the rival layout.
		upPicture.transform.localScale = new Vector3(-1f, 1f, 1f);
		goRivalBattle.SetActive(true);
		goNoRivalBattle.SetActive(false);
		
		int mapIndex = RF2UI_Control.instance().selectMapControl.MapIndex;
		
		//직접 세팅
		sprMapBg.spriteName = "stage_0200"; //pvp
		
		rivalPrepareGrp.labGoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(18);
		rivalPrepareGrp.labMapName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(19);
		rivalPrepareGrp.labPrepareTip.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(20);
		
		rivalPrepareGrp.labRuleTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(31);
		rivalPrepareGrp.labRuleName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(32);
		// Every "#" in the rule text is replaced by battleUseEnergy, so a cost of 10 turns "#"
		// into "10".
		rivalPrepareGrp.labRuleValue.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(33).Replace("#",RF2UI_Control.instance().rival_Manager.battleUseEnergy.ToString()); 
		
		rivalPrepareGrp.labBattleInfoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(34);
		
		// Item focus is not reset on this path, so the tail goes under whichever slot was last
		// focused.
		goFishFocus.SetActive(false);
		SetFocusTailPos();
		goFocusTail.SetActive(true);
	}
	
	
	/// <summary>
	/// Picks code 3 in a tournament, otherwise 1 for mode 0 and 2 for any other mode. The cost
	/// label shows spendEnergy at that code with a minus sign.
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
		
		if(m_iFocusIndex < 3)
		{
			labItemDesc.text = RF2UI_Control.instance().Get_Consumables_Info(408+m_iFocusIndex);
			labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(408+m_iFocusIndex);
			labItemPrice.text = RF2UI_Control.instance().GetPrepareItemBucks(m_iFocusIndex).ToString();
		
			goEmergencyInfo.SetActive(false);
		}
		else
		{
			// Focus 3 and 4 have their own text and price; a higher focus changes no text but
			// still shows the emergency info.
			if(m_iFocusIndex == 3)
			{
				labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(7);
				labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(8);
				labItemPrice.text = Player.Instance().QuickItemPrice417.ToString();
			}
			else if(m_iFocusIndex == 4)
			{
				labItemName.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(9);
				labItemDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(10);
				labItemPrice.text = Player.Instance().QuickItemPrice418.ToString();
			}
		
			goEmergencyInfo.SetActive(true);
		}
		
		SetFocusTailPos();
	}
	
	public void OnClickBuyItem()
	{
		RF2UI_Control.instance().Purchase_PrepareItem(m_iFocusIndex);
	}
	
	public void UpdateItemCount()
	{
		// Refreshes every slot, then lets a focused normal slot run UseItemAfterBuy.
		for(int i=0; i<ItemSlot.Length; i++)
		{
			ItemSlot[i].UpDateItemCount();
		}
		
		if(m_iFocusIndex < 3)
		{
			ItemSlot[m_iFocusIndex].UseItemAfterBuy();
		}
	}
	
	private void SetFocusTailPos()
	{
		// Works in local coordinates and copies only x, so the tail slides under the slot and
		// keeps its height. ItemSlot needs an entry for every focus index used, including 3 and 4.
		Vector3 tmpLocalPos = goFocusTail.transform.localPosition;
		Vector3 tmpPos = Vector3.zero;
		
		tmpPos = ItemSlot[m_iFocusIndex].transform.localPosition;
		tmpLocalPos.x = tmpPos.x;
		goFocusTail.transform.localPosition = tmpLocalPos;
	}
	
	public void OnClickQuestInfo()
	{
		// Opens the quest window for the current map index and mode, passing 0 as its first
		// argument.
		int mapIndex = RF2UI_Control.instance().selectMapControl.MapIndex;
		int mapMode = RF2UI_Control.instance().selectMapControl.CURR_MODE;
		RF2UI_Control.instance().popup_control.ShowQuest_030_Window(0, mapIndex, mapMode);
	}
}
