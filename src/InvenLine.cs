/*
 * Drives the line detail panel of the inventory screen. OnEnable fills the fixed captions.
 * ChangeLineSelectItem then loads the LineData at a list index and rebuilds the labels, stars,
 * owned and unowned groups, shop lock, repair and upgrade costs and the upgrade gauge. That call
 * also caches the selection, the two costs and the post-upgrade gauge counts. The getters and
 * StartUpgradeAni only report those cached values, so they must come after it. EquipLine turns on
 * iTween_Equip_grp, and while that group stays active ChangeLineSelectItem leaves the equip
 * buttons alone.
 */
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 인벤토리 : 라인
/// </summary>
public class InvenLine : MonoBehaviour
{
	/// <summary>
	/// ChangeLang_InvenLine writes slots 0 to 15 by fixed position, so this array needs at least 16
	/// labels, each in that order.
	/// </summary>
	public UILabel[] labLocaliizeText = null;
	public UILabel	labLineName = null;
	
	public UILabel labItemIndex = null;						// 아이템 위치 팝업창 :: ex) 13/14
	
	public UILabel labDur = null;
	public UILabel labCompareValue = null;	
	
	public UILabel labLevelCount = null;					// 현재 강화레벨
	public UILabel labCurTen		= null;					// 현재 텐션
	
	public UILabel labMaxLevelCount = null;				// 최대 강화레벨
	public UILabel labMaxTensingValue = null;				// 최대 강화시 텐션
	public UILabel labMaxDistance	= null;					// 최대 적용 거리
	

	//강화
	public UILabel labCurrentLv = null;					// 강화 수치 현재
	public UILabel labNextLv = null;						// 강화 수치 이후
	public UILabel labTenCurrnt = null;					// 텐션 수치 현재
	public UILabel labTenNext = null;						// 텐션 수치 이후

	// 수리비용
	public GameObject goRepairGrp = null;					// 수리비 그룹
	public UILabel labRepairPriceValue = null;			// 수리비
	
	// 강화비용
	public UILabel labUpgradePriceValue = null;			// 강화비

	
	public UISprite sprGrade = null;						// 등급이미지
	

	public GameObject goExistGrp = null;					// 보유 그룹
	public GameObject goNoneExistGrp = null;				// 미보유 그룹


	public GameObject goLockByLevelGrp = null;				// 계급 잠금 레벨그룹
	public GameObject goImpossibleBuyGrp = null;			// 구매불가 그룹
	public UILabel labUnlockLevel = null;					// 잠금 해제 계급
	
	public GameObject upgradeBtn = null;					// 강화버튼

	// 강화게이지
	public UIProgressBar countBar = null;					// 강화게이지바
	public UILabel labCount = null;						// 강화게이지 텍스트
	public UISprite[] sprStar = null;						// 라인 등급 별
	
	public UISprite sprAmountBg = null;					// 강화 발광
	
	public GameObject goUpgrgaeBtnFocus = null;			// 강화버튼 집중파티클
	
	public GameObject goCanUpgrade = null;					// 강화 가능 팝업그룹
	
	public UILabel labPlusGotchaPoint = null;				// 강화시 증가되는 겟챠포인트
	
	
	public GameObject goEquipGrp = null;					// 장착 버튼그룹
	public GameObject goEquippedGrp = null;				// 장착중 그룹
	
	public GameObject iTween_Equip_grp = null;				// 장착시 애니메이션용 그룹
	
	
	// 새로 추가된 요소				
	int m_iSelectedIndex;									// 현재 선택된 인덱스
	/// <summary>
	/// Set on every successful selection and returned by getSelectLine; it stays null until the
	/// first selection succeeds.
	/// </summary>
	LineData selectedLineData = null;						// 현재 선택된 라인데이터용 변수
	
	/// <summary>
	/// Written only when an owned line is shown; selecting an unowned line keeps whatever value was
	/// cached before.
	/// </summary>
	int m_iCostCoin_Repair = 0;							// 수리비
	/// <summary>
	/// Written only in the owned, below-max-level branch, so other selections leave the earlier
	/// value in place.
	/// </summary>
	int m_iCostCoin_Upgrade = 0;							// 강화비
	
	/// <summary>
	/// Material count left after spending this level's requirement. For example, CurCount 5 at
	/// UpgradeLevel 2 needs 3 and leaves 2. It goes negative when materials are short.
	/// </summary>
	int m_iAfterCurCount = 0;								// 강화연속 성공이후 현재 수치
	/// <summary>
	/// Requirement for the following level, UpgradeLevel+2. It is set to 0 when the upgrade would
	/// reach the top level, and StartUpgradeAni reads that 0 as the max state.
	/// </summary>
	int m_iAfterNextCount = 0;							// 강화연속 성괃시 필요 수치
	
	//------------------------------------------------------------------------
	// 상태 변경
	void	OnEnable()
	{
		// Captions are refreshed each time the panel is enabled, so a language change while hidden
		// shows up on the next open.
		ChangeLang_InvenLine();
	}
	

	//------------------------------------------------------------------------
	// 언어 변경
	public void		ChangeLang_InvenLine()
	{		
		// Slots 2, 4 and 11 reuse the same tension text, and slots 3 and 10 share one caption.
		labLocaliizeText[0].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.MAX );
		labLocaliizeText[1].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.LEVEL );
		labLocaliizeText[2].text	= RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		labLocaliizeText[3].text	= RF2UI_Control.instance().m_UI_SystemFont.GetFishTank( 1 );
		labLocaliizeText[4].text	= RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		labLocaliizeText[5].text	= RF2UI_Control.instance().m_UI_SystemFont.GetBattle_Pause( 4 );
		labLocaliizeText[6].text	= RF2UI_Control.instance().m_UI_SystemFont.GetRepair();
		labLocaliizeText[7].text	= RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Message( 3 );
		labLocaliizeText[8].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UPGRADE );
		labLocaliizeText[9].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.COST );
		labLocaliizeText[10].text	= RF2UI_Control.instance().m_UI_SystemFont.GetFishTank( 1 );
		labLocaliizeText[11].text	= RF2UI_Control.instance().m_SourceTextData.Get_TEN();
		
		labLocaliizeText[12].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.EQUIPPING );
		labLocaliizeText[13].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.EQUIP_LOCK_LEVEL );
		
		labLocaliizeText[14].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.MIX_LURE );
		labLocaliizeText[15].text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip( (int)eStore_Equip_Index.UNLOCK );
	}

	//------------------------------------------------------------------------
	// 선택된 라인 변경
	public void	ChangeLineSelectItem( int	idx, bool force_change )
	{
		// m_iSelectedIndex starts at 0, so a first call with idx 0 redraws nothing unless
		// force_change is true.
		if( m_iSelectedIndex != idx || force_change )
		{
			// The equip animation group is hidden only on a real index change, so a forced redraw
			// of the same line lets a running equip animation finish.
			if( m_iSelectedIndex != idx )
			{
				iTween_Equip_grp.SetActive( false );
			}
			
			Player	t_Player		= Player.Instance();
			bool	t_Equip_isNow	= false;		// 장착중 여부
			bool	t_bHave			= false;		// 소유
			
			// 현재 선택된 리스트 가져오기
			LineData t_LineData = t_Player.Inventory.GetLineDataFromIndex( idx );
			
			// An index with no data returns before the lock is cleared or the index is stored, so
			// the previous display and selection remain.
			if( t_LineData == null )	return ;
			
			// Clears any lock first; the unowned branch below sets a new lock state.
			ShopInven.Instance.SetLock( 0 );		// lock 상태 제거
			m_iSelectedIndex = idx;
			
			// A positive longIndex counts as owned. Equipped status compares the inventory's
			// equipped line ID with this line's id.
			if( t_LineData.longIndex > 0 )
			{
				if( t_Player.Inventory.m_iEquipLineID == (int)t_LineData.id )
				{
					t_Equip_isNow = true;
				}
				
				t_bHave = true;
			}
			selectedLineData = t_LineData;
			
			sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName( t_LineData.LineGrade );
			
			// 현재 선택된 텍스트 변경
			labLineName.text		= t_LineData.LineName_lang;

			// Grade is in tenths of a star. With 35, nStar is 3 and the remainder 5 gives 5/5 = 1,
			// so nHalfStar is 4: three full stars and one half star. A remainder below 5, such as
			// 44, gives no half star.
			int grade			= t_LineData.LineGradeStar;
			int nStar			= grade/10;
			int nHalfStar		= nStar + ((grade-nStar*10)/5);
			
			// Exactly five star sprites are walked, so sprStar needs five entries. Each one is
			// hidden first so stars from the previous item don't linger.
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
			
			// 선택 위치 표시
			labItemIndex.text 		= (m_iSelectedIndex+1) + "/" + t_Player.Inventory.GetLineListCount();
			
			// 보유 겟챠 포인트
			ShopInven.Instance.labGotchaPoint.text = t_Player.GotchaPoint.ToString();
			
			// 강화 레벨			
			labLevelCount.text			= (t_LineData.UpgradeLevel+1).ToString();
			// UpgradeLevel is 0-based and shown plus one. That is why the max tension below uses
			// MAX_UPGRADE_LEVEL-1 while the max label shows MAX_UPGRADE_LEVEL.
			labCurTen.text				= t_LineData.tension.ToString();
			
			labMaxLevelCount.text		= RF2_Constants.MAX_UPGRADE_LEVEL.ToString();
			labMaxTensingValue.text 	= t_LineData.getTensionByLevel(RF2_Constants.MAX_UPGRADE_LEVEL-1).ToString();
			// The d3 format zero-pads the rounded distance to three digits, so 75 becomes "075 ",
			// and the unit text follows.
			labMaxDistance.text			= string.Format( "{0:d3} ", Mathf.RoundToInt((float)t_LineData.lineSnapDistance) ) + RF2UI_Control.instance().m_SourceTextData.GetFt();
			
			// 텐션
			int tensionDiff = Mathf.RoundToInt( ((float)t_LineData.tension - (float)t_Player.GetEquippedLineData().tension) );
			if(tensionDiff == 0)
				labCompareValue.text = "+0";
			else if( tensionDiff > 0 )
				labCompareValue.text = "[00D900]+" + tensionDiff + "[-]";
			else
				labCompareValue.text = "[FF0000]" + tensionDiff + "[-]";
			
			#region 버튼상태
			// Holds the repair cost in the owned branch and is reused for the upgrade price
			// further down.
			int t_repair = 0;
			if( !t_bHave )
			{
				//보유하지 않는경우
				
				goExistGrp.SetActive(false);
				// Unowned lines show only the full durability and a lock state based on player
				// rank.
				goNoneExistGrp.SetActive(true);
				
				// 수리비
				labDur.text = t_LineData.CurMaxDuration.ToString();

				// 잠금 확인
				if( t_Player.Rank < t_LineData.rank )
				{
					// 계급에 의한 잠금
					ShopInven.Instance.SetLock( (int)eStore_ListLock_Index.CLASS, (int)t_LineData.rank+1 );
				}
				else
				{
					// 해금
					ShopInven.Instance.SetLock( (int)eStore_ListLock_Index.OK );
				}
				
				// 강화 게이지 초기화
				countBar.value = 0.0f;
				// The gauge is emptied and the glow tween stopped so an owned line's gauge state
				// doesn't carry over.
				labCount.text = "0";
				sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
				sprAmountBg.alpha = 1.0f;

			}
			else
			{
				//보유하고 있을 때
				
				goNoneExistGrp.SetActive(false);
				goExistGrp.SetActive(true);
				
				// 수리비
				labDur.text		= "[FF0000]" + ((int)t_LineData.CurDuration) +"[-]" + "/" + ((int)t_LineData.CurMaxDuration);
				// A repair price is computed only when durability is below maximum. Otherwise the
				// repair group is hidden and the cost is 0.
				if( t_LineData.CurMaxDuration != t_LineData.CurDuration )
				{
					t_repair = ShopInven.Instance.GetRepairPrice( (float)t_LineData.repairMaxPrice, t_LineData.CurDuration, t_LineData.CurMaxDuration );
					goRepairGrp.SetActive(true);
				}
				else
				{
					t_repair = 0;
					goRepairGrp.SetActive(false);
				}
				labRepairPriceValue.text = t_repair.ToString();
				m_iCostCoin_Repair		 = t_repair;
				
				
				// 강화 버튼
				if( t_LineData.UpgradeLevel >= (RF2_Constants.MAX_UPGRADE_LEVEL-1) )
				{
					// 최대 강화 붐표
					countBar.value		= 0.0f;
					labCount.text		= t_LineData.CurCount.ToString();
					
					labCurrentLv.text	= (t_LineData.UpgradeLevel+1).ToString();
					// Tension grows linearly per level. For example, base 100 with offset 5 at
					// UpgradeLevel 3 gives 115.
					int tension			= (int)((float)t_LineData.tensionBase + ((float)t_LineData.tensionOffset * t_LineData.UpgradeLevel));
					labTenCurrnt.text	= tension.ToString();
					
					sprAmountBg.GetComponent<TweenAlpha>().enabled = false;
					sprAmountBg.alpha	= 1.0f;

					goCanUpgrade.SetActive(false);
				}
				else
				{
					// 강화 붐표
					int requiredCount = t_LineData.UpgradeLevel+1;
					
					// At level 0 both sides of the gauge are shifted by one. CurCount 0 shows "1 /
					// 2" with the bar at 0.5. At level 2, CurCount 1 shows "1 / 3", about 0.33.
					if( t_LineData.UpgradeLevel == 0 )
					{
						// 최초 강화를 하지 않았을 때 (여벌의 숫자가 있기 때문에)
						float t_fread = (float)(t_LineData.CurCount+1)/(float)(requiredCount+1);
						countBar.value	= t_fread;
						labCount.text	= (t_LineData.CurCount+1) + " / " +(requiredCount+1);  //이미 가지고 있는 재료아이템이 몇개인지, 게이지에 표시
					}
					else
					{
						float t_fread = (float)t_LineData.CurCount/(float)requiredCount;
						countBar.value	= t_fread;
						labCount.text	= t_LineData.CurCount + " / " + requiredCount;  						//이미 가지고 있는 재료아이템이 몇개인지, 게이지에 표시
					}
					
					m_iAfterCurCount = t_LineData.CurCount-requiredCount;
					// When the next upgrade lands on the top level there is no further
					// requirement, so 0 is cached.
					if( t_LineData.UpgradeLevel >= (RF2_Constants.MAX_UPGRADE_LEVEL-2) )
					{
						m_iAfterNextCount = 0;
					}
					else
					{
						m_iAfterNextCount = t_LineData.UpgradeLevel+2;
					}
					
					t_repair				= 0;
					
					labCurrentLv.text		= (t_LineData.UpgradeLevel+1).ToString();
					labNextLv.text			= (t_LineData.UpgradeLevel+2).ToString();
					
					int tension				= (int)((float)t_LineData.tensionBase + ((float)t_LineData.tensionOffset * t_LineData.UpgradeLevel));
					// tension2 is the same formula one level higher, shown as the post-upgrade
					// value.
					int tension2			= (int)((float)t_LineData.tensionBase + ((float)t_LineData.tensionOffset * (t_LineData.UpgradeLevel+1)));
					labTenCurrnt.text		= tension.ToString();
					labTenNext.text			= tension2.ToString();
					
					// 강화비
					t_repair = ShopInven.Instance.GetUpgradePrice( (int)t_LineData.coins, t_LineData.UpgradeLevel );
					labUpgradePriceValue.text = t_repair.ToString();
					
					m_iCostCoin_Upgrade		= t_repair;
					
					// The upgrade button's collider and color follow whether enough materials are
					// held. The glow tween and focus particle turn on only when the upgrade is
					// possible.
					if( t_LineData.CurCount >= requiredCount )
					{
						upgradeBtn.GetComponent<Collider>().enabled			= true;
						upgradeBtn.GetComponent<UISprite>().color			= Color.white;
						sprAmountBg.GetComponent<TweenAlpha>().enabled				= true;
						sprAmountBg.alpha											= 1.0f;
						goUpgrgaeBtnFocus.SetActive(true);					// 강화버튼 집중파티클

					}
					else
					{
						// 활성화된 강화버튼을 끈다.
						upgradeBtn.GetComponent<Collider>().enabled			= false;
						upgradeBtn.GetComponent<UISprite>().color			= Color.gray;
						sprAmountBg.GetComponent<TweenAlpha>().enabled				= false;
						sprAmountBg.alpha											= 1.0f;
						goUpgrgaeBtnFocus.SetActive(false);					// 강화버튼 집중파티클

					}
					
					// 강화가능 팝업 그룹
					int increaseGotchaPoint = (10 + 5 * t_LineData.LineGrade) * (t_LineData.UpgradeLevel+1);
					labPlusGotchaPoint.text = "+"+increaseGotchaPoint.ToString();
					goCanUpgrade.SetActive(true);
					
					// 강화시 증가되는 겟챠포인트 저장
					RF2UI_Control.instance().popup_control.SetPlusGotchaPointByUpgrade(increaseGotchaPoint);
				}

				
				// 장착중 여부
				if( !iTween_Equip_grp.activeSelf )
				{
					if( t_Equip_isNow )
					{
						goEquipGrp.SetActive( false );
						goEquippedGrp.SetActive( true );
						
						// Restores full alpha and scale in case an earlier equip animation left
						// the equipped group faded or scaled.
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
	// 현재 선택된 라인 반환
	public LineData getSelectLine()
	{
		return selectedLineData;
	}
	//------------------------------------------------------------------------
	// 선택된 라인 인덱스 반환
	public int	getSelectIndex()
	{
		return m_iSelectedIndex;
	}
	//------------------------------------------------------------------------
	// 수리비 반환
	public int	getRepairCost()
	{
		return m_iCostCoin_Repair;
	}
	//------------------------------------------------------------------------
	// 강화비 반환
	public int	getUpgradeCost()
	{
		return m_iCostCoin_Upgrade;
	}
	
	//------------------------------------------------------------------------
	// 라인 장착	
	public void	EquipLine()
	{
		// Switches to the equipped look at once and starts the animation group. The group stays
		// active until the selected index changes.
		goEquipGrp.SetActive(false);
		goEquippedGrp.SetActive( true );
		
		iTween_Equip_grp.SetActive( true );
	}
	
	
	//------------------------------------------------------------------------
	// 강화 게이지 애니메이션
	public void	StartUpgradeAni()
	{
		// Relies on m_iAfterCurCount and m_iAfterNextCount from the last ChangeLineSelectItem.
		// With 2 left over and 4 needed next, the bar moves to 0.5. A next value of 0 means the
		// top level, so the bar empties and only the count is shown.
		float	before = countBar.value;
		float	after=0.0f;
		
		if( m_iAfterNextCount == 0 )
		{
			after = 0.0f;
			labCount.text = m_iAfterCurCount.ToString();
		}
		else
		{
			after = (float)m_iAfterCurCount / (float)m_iAfterNextCount;
			// Surplus materials beyond the next requirement would overfill the bar, so the target
			// is clamped to 1.
			if( after > 1.0f ) after = 1.0f;
			
			labCount.text = m_iAfterCurCount.ToString() + " / " + m_iAfterNextCount.ToString();
		}
		
		// The label is already updated. The bar is tweened only when its value changes: 0.4 s
		// after a 0.1 s delay, carried in the y of a Vector2.
		if( before != after )
		{
			iTween.ValueTo(this.gameObject, iTween.Hash("from", new Vector2( 0.0f, before ), "to", new Vector2( 0.0f, after ), "time", 0.4f, "delay", 0.1f, "onupdate", "ChangeBarValue"));			
		}
	}
	//------------------------------------------------------------------------
	// 강화 애니메이션 용 게이지 값 변경
	void ChangeBarValue(Vector2 barValue)
	{
		// iTween reaches this through the "onupdate" name string, so renaming the method stops the
		// bar animation.
		countBar.value = barValue.y;
	}

} // end clas
