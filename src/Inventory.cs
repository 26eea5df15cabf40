/*
 * Holds the player's rods, lines, lures, items and reels as five lists and tracks which rod, line,
 * lure and reel is equipped. Rods, lines, lures and items come from JSON sheets read through
 * FileIO, and reels come from child components under RF2UI_Control's mReelData. Each category
 * keeps an equip index into its list plus the item's id, and whenever a list is reordered or
 * shrunk the index is looked up again from the id. An entry counts as owned when its longIndex is
 * above zero, and ownership drives sorting, auto-equip and the upgrade checks. InitInventory must
 * run before any lookup, and Reset clears the lists before rebuilding them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory
{
	/// <summary>
	/// Caps on how many rod and line entries the loaders take from their sheets; lure, item and
	/// reel loading has no cap.
	/// </summary>
	public const int MaxRod = 23;
	public const int MaxLine = 23;
	
	/// <summary>
	/// Lists stay in load order until a Sort method reorders them; the equip indexes below point
	/// into these lists, so any reorder or removal must re-derive them.
	/// </summary>
	private List<RodData> rodList;
	private List<LineData> lineList;
	private List<LureData> lureList;
	private List<ItemData> itemList;
	private List<ReelData> reelList;
	
	/// <summary>
	/// Each category pairs a list position with the item's id; the id survives sorting and removal
	/// but the position does not, so SortX and RemoveXFromIndex recompute the index from the id
	/// when the id is above zero.
	/// </summary>
	public int m_iEquipRodIndex = 0;
	public int m_iEquipRodID = 0;
	
	public int m_iEquipLineIndex = 0;
	public int m_iEquipLineID = 0;
	
	public int m_iEquipLureIndex = 0;
	public int m_iEquipLureID = 0;
	
	public int m_iEquipReelIndex = 0;
	public int m_iEquipReelID = 0;
	
	
	/// <summary>
	/// Cached results of CheckCanUpgrade, read back by GetCanUpgradeRod and GetCanUpgradeLine; they
	/// keep their old value until CheckCanUpgrade runs again.
	/// </summary>
	public bool m_bCanUpgradeRod = false;
	public bool m_bCanUpgradeLine = false;

	/// <summary>
	/// The loaders create shop entries only when this is false and ShopInvenMgr.Instance exists.
	/// </summary>
	bool unLoadAsset = true;
	public Inventory()
	{
		rodList 	= 	new List<RodData>();
		lineList 	= 	new List<LineData>();
		lureList	=	new List<LureData>();
		itemList	= 	new List<ItemData>();
		reelList 	= 	new List<ReelData>();
	}
	
	/// <summary>
	/// Loads all five categories, then sets every equip index to -1 so the GetEquipXData methods
	/// return null until something is equipped. Calling it twice without clearing the lists appends
	/// a second copy of every entry.
	/// </summary>
	public void InitInventory()
	{
		loadRodPrefebs();
		loadLinePrefebs();
		loadLurePrefebs();
		loadItemPrefebs();		
		loadReelData();
		
		m_iEquipRodIndex = -1;		
        m_iEquipLineIndex = -1;
        m_iEquipLureIndex = -1;
        m_iEquipReelIndex = -1; 
	}
	
	//정보 리셋을 위한 배열 클리어와 함께 인벤 재설정
	public void Reset()
	{
		// Clearing first is what keeps InitInventory from appending duplicates; the equip IDs are
		// left as they were, only the indexes return to -1.
		rodList.Clear ();
		lineList.Clear ();
		lureList.Clear ();
		itemList.Clear ();
		reelList.Clear ();
		
		m_iEquipRodIndex = -1;		
        m_iEquipLineIndex = -1;
        m_iEquipLureIndex = -1;
        m_iEquipReelIndex = -1; 
		
		InitInventory ();
	}
	
	/// <summary>
	/// Reads the rod sheet, whose keys are item ids and whose values are column lists in a fixed
	/// order; lidx walks the columns, so adding or moving a sheet column means moving the matching
	/// line here.
	/// </summary>
	void loadRodPrefebs()
	{
		Dictionary<string, object> currentSheet = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Rod");
		int tEquipCount = 0;
		
		foreach (KeyValuePair<string, object> kv in currentSheet)
		{				    
			List<object> ls = kv.Value as List<object>;
			int lidx = 0;
						
			RodData rd = new RodData();
			rd.id = System.Convert.ToInt32(kv.Key);
			// Convert.ToInt32 throws if a column holds non-numeric text, and a short row throws
			// once lidx passes the end of the list.
			rd.index = System.Convert.ToInt32(ls[lidx++]);
			
			rd.rank = System.Convert.ToInt32(ls[lidx++]);
			rd.limitBuy = System.Convert.ToInt32(ls[lidx++]);
			rd.coins = System.Convert.ToInt32(ls[lidx++]);
			rd.bucks = System.Convert.ToInt32(ls[lidx++]);
			rd.duration = float.Parse(ls[lidx++].ToString());		//내구도			
			rd.powerBase = System.Convert.ToInt32(ls[lidx++]);
			rd.powerOffset = System.Convert.ToInt32(ls[lidx++]);
            // power starts equal to powerBase; powerOffset is stored separately and not applied
            // here.
            rd.power = rd.powerBase;
			rd.abPrefabPath = ls[lidx++].ToString();
			rd.repairMaxPrice = float.Parse(ls[lidx++].ToString());
			// The grade table overrides the sheet's duration and repairMaxPrice for grades 0 to 6;
			// grade 3, for example, gives duration 35 and repair price 1350. Any other grade keeps
			// the sheet values.
			if (rd.RodGrade == 0)
			{
				rd.duration = 20f;
				rd.repairMaxPrice = 150;
			} else if (rd.RodGrade == 1)
			{
				rd.duration = 25f;
				rd.repairMaxPrice = 300;
			} else if (rd.RodGrade == 2)
			{
				rd.duration = 30f;
				rd.repairMaxPrice = 550;
			} else if (rd.RodGrade == 3)
			{
				rd.duration = 35f;
				rd.repairMaxPrice = 1350;
			} else if (rd.RodGrade == 4)
			{
				rd.duration = 40f;
				rd.repairMaxPrice = 3950;
			} else if (rd.RodGrade == 5)
			{
				rd.duration = 50f;
				rd.repairMaxPrice = 10000;
			} else if (rd.RodGrade == 6)
			{
				rd.duration = 60f;
				rd.repairMaxPrice = 17000;
			}
			
			// A fresh entry is unowned (longIndex 0) with zero count and full durability;
			// SetRodData or AddRodByID later fill in the owned state.
			rd.longIndex = 0;
			rd.CurCount = 0;
			rd.CurDuration = rd.duration;
			rd.CurMaxDuration = rd.duration;
			
			rodList.Add(rd);
			
			if (unLoadAsset == false)
			{				
				if (ShopInvenMgr.Instance != null)
					ShopInvenMgr.Instance.shopInven.AddRodItem(rd, tEquipCount);
			}
			
			// tEquipCount is both the shop slot and the cap counter; once 23 entries have been
			// added the loop stops, and the remaining entries the enumeration would yield are
			// never loaded.
			tEquipCount++;
			
			if( tEquipCount >= MaxRod)
				break;
		}
	}
	
	void loadLinePrefebs()
	{
		// Same column walk as the rod loader, with four extra float columns (min and max distance,
		// snap distance and gear ratio) before repairMaxPrice.
		Dictionary<string, object> currentSheet = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Line");
		int tEquipCount = 0;
		
		foreach (KeyValuePair<string, object> kv in currentSheet)
		{				    
			List<object> ls = kv.Value as List<object>;
			int lidx = 0;			
			
			LineData ld = new LineData();
			ld.id = System.Convert.ToInt32(kv.Key);
			ld.index = System.Convert.ToInt32(ls[lidx++]);
			
			ld.rank = System.Convert.ToInt32(ls[lidx++]);
			ld.limitBuy = System.Convert.ToInt32(ls[lidx++]);
			ld.coins = System.Convert.ToInt32(ls[lidx++]);
			ld.bucks = System.Convert.ToInt32(ls[lidx++]);
			ld.duration = float.Parse(ls[lidx++].ToString());		//내구도			
			ld.tensionBase = System.Convert.ToInt32(ls[lidx++]);
			ld.tensionOffset = System.Convert.ToInt32(ls[lidx++]);
            ld.tension = ld.tensionBase;
			ld.abPrefabPath = ls[lidx++].ToString();
			ld.minDistance = float.Parse(ls[lidx++].ToString());
			ld.maxDistance = float.Parse(ls[lidx++].ToString());
			ld.lineSnapDistance = float.Parse(ls[lidx++].ToString());				
			ld.gearRatio = float.Parse(ls[lidx++].ToString());
			
			ld.repairMaxPrice = float.Parse(ls[lidx++].ToString());
			
			// Same grade table as rods, so a grade 5 line gets duration 50 and repair price 10000.
			if (ld.LineGrade == 0)
			{
				ld.duration = 20f;
				ld.repairMaxPrice = 150;
			} else if (ld.LineGrade == 1)
			{
				ld.duration = 25f;
				ld.repairMaxPrice = 300;
			} else if (ld.LineGrade == 2)
			{
				ld.duration = 30f;
				ld.repairMaxPrice = 550;
			} else if (ld.LineGrade == 3)
			{
				ld.duration = 35f;
				ld.repairMaxPrice = 1350;
			} else if (ld.LineGrade == 4)
			{
				ld.duration = 40f;
				ld.repairMaxPrice = 3950;
			} else if (ld.LineGrade == 5)
			{
				ld.duration = 50f;
				ld.repairMaxPrice = 10000;
			} else if (ld.LineGrade == 6)
			{
				ld.duration = 60f;
				ld.repairMaxPrice = 17000;
			}
			
			ld.CurCount = 0;
			ld.longIndex = 0;
			ld.CurDuration = ld.duration;
			ld.CurMaxDuration = ld.duration;

            // Grade 6 lines get double the sheet's snap distance, so 12 becomes 24; the grade
            // table above never touches lineSnapDistance, so the order of the two steps does not
            // matter.
            if (ld.LineGrade == 6)
                ld.lineSnapDistance *= 2;

			lineList.Add(ld);
			
			if (unLoadAsset == false)
			{				
				if (ShopInvenMgr.Instance != null)
					ShopInvenMgr.Instance.shopInven.AddLineItem(ld, tEquipCount);
			}
			
			tEquipCount++;
			
			if ( tEquipCount >= MaxLine)
				break;
		}
	}
	
	void loadLurePrefebs()
	{
		// Lure rows are longer: stat bonuses, the prefab path, ten per-target percentages, a
		// description, then x, y, z, rotation and scale for display placement. Unlike rods and
		// lines there is no count cap.
		Dictionary<string, object> currentSheet = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Lure");
		int tEquipCount = 0;
		
		foreach (KeyValuePair<string, object> kv in currentSheet)
		{				    
			List<object> ls = kv.Value as List<object>;
			int lidx = 0;
			
			LureData ld = new LureData();
			ld.id = System.Convert.ToInt32(kv.Key);
			ld.index = System.Convert.ToInt32(ls[lidx++]);
			
			ld.rank = System.Convert.ToInt32(ls[lidx++]);
			ld.limitBuy = System.Convert.ToInt32(ls[lidx++]);
			ld.coins = System.Convert.ToInt32(ls[lidx++]);
			ld.bucks = System.Convert.ToInt32(ls[lidx++]);
			ld.mainTarget = System.Convert.ToInt32(ls[lidx++]);
			ld.targetPercent = float.Parse(ls[lidx++].ToString());
			ld.powerPlus = System.Convert.ToInt32(ls[lidx++]);
			ld.tensionPlus = System.Convert.ToInt32(ls[lidx++]);
			ld.flickActionPlus = float.Parse(ls[lidx++].ToString());
			ld.flickTimePlus = float.Parse(ls[lidx++].ToString());			
			ld.reelPerfPlus = float.Parse(ls[lidx++].ToString());	
			ld.expGetPlus = float.Parse(ls[lidx++].ToString());	
			ld.abPrefabPath = ls[lidx++].ToString();
			
			// Ten ObscuredInt slots filled from the next ten columns in order; the row must hold
			// all ten or the indexing throws.
			ld.targetPercentNew = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[10];	// 붕어들 타갯 확률
			
			for(int a=0;a<10;a++)
			{
				ld.targetPercentNew[a] = System.Convert.ToInt32(ls[lidx++]);
			}
			ld.description = ls[lidx++].ToString();			
			
			float x, y, z;
			x = float.Parse(ls[lidx++].ToString());
	        y = float.Parse(ls[lidx++].ToString());
	        z = float.Parse(ls[lidx++].ToString());
			ld.lPosition = new Vector3(x, y, z);			
			ld.lRotation = float.Parse(ls[lidx++].ToString());					
			ld.lScale = float.Parse (ls[lidx++].ToString());
			
			// Lures track a stock count in Quantity instead of durability.
			ld.Quantity = 0;
			ld.longIndex = 0;
			
			int lureGrade = ld.LureGrade;
			
			// The sheet's rank is replaced by grade: below 3 becomes 0, 3 gives 5, 4 gives 10, 5
			// gives 15, 6 gives 20; grades above 6 keep the sheet rank.
			if(lureGrade < 3)	ld.rank = 0;
			else if(lureGrade == 3)	ld.rank = 5;
			else if(lureGrade == 4)	ld.rank = 10;
			else if(lureGrade == 5)	ld.rank = 15;
			else if(lureGrade == 6)	ld.rank = 20;
			
			lureList.Add (ld);
			
			if (unLoadAsset == false)
			{				
				if (ShopInvenMgr.Instance != null)
					ShopInvenMgr.Instance.shopInven.AddLureItem(ld, tEquipCount);
			}
			
			tEquipCount++;
		}
	}
	
	void loadItemPrefebs()
	{
		// Items are not registered with the shop and have no cap.
		Dictionary<string, object> currentSheet = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Item");
		
		foreach (KeyValuePair<string, object> kv in currentSheet)
		{				    
			List<object> ls = kv.Value as List<object>;
			int lidx = 0;
			
			ItemData d = new ItemData();
			d.id = System.Convert.ToInt32(kv.Key);
			d.index = System.Convert.ToInt32(ls[lidx++]);
			
			d.itemname  	= ls[lidx++].ToString();
			d.coins 		= System.Convert.ToInt32(ls[lidx++]);
			d.bucks 		= System.Convert.ToInt32(ls[lidx++]);
			d.quantity 		= System.Convert.ToInt32(ls[lidx++]);
			
			d.prefabName = ls[lidx++].ToString();
			
			// The literal text "null" in the sheet marks an item with no prefab, and both name and
			// path become empty; any other name X gives the path prefabs/Item_prefab/X.
			if (!d.prefabName.Equals("null")) {
				d.prefabPath = "prefabs/Item_prefab/" + d.prefabName;
			} else {
				d.prefabName = string.Empty;
				d.prefabPath = string.Empty;
			}
			
			itemList.Add(d);
		}
	}
	
	/// <summary>
	/// Runs the four auto-equip checks; each one changes nothing unless exactly one item of its
	/// kind is owned.
	/// </summary>
	public void EquipDefalult()
	{
		EquipRodOnlyOne();
        EquipLineOnlyOne();
        EquipLureOnlyOne();
        EquipReelOnlyOne();
}
	
	/// <summary>
	/// Reels come from the ReelData components on the children of mReelData, in child order, not
	/// from a sheet. Ids are 800 plus the child position, so the third child gets 802.
	/// </summary>
	void loadReelData()
	{
		int tEquipCount = 0;
		{
			int ReelCount = RF2UI_Control.instance().mReelData.transform.childCount;
			for(int i=0;i<ReelCount;i++)
			{
				ReelData rd = RF2UI_Control.instance().mReelData.transform.GetChild(i).GetComponent<ReelData>();
				rd.id = 800+i;
				rd.longIndex = 0;
				
				reelList.Add(rd);
				
				if (unLoadAsset == false)
				{				
					if (ShopInvenMgr.Instance != null)
						ShopInvenMgr.Instance.shopInven.AddReelItem(tEquipCount);
				}
				
				tEquipCount++;
			}
		}
	}
	
	/// <summary>
	/// Looks for the first rod, then the first line, whose CurCount is at least UpgradeLevel + 1
	/// (UpgradeLevel 2 needs CurCount 3), stores both flags and returns true if either is set. Both
	/// flags are cleared first so an earlier true cannot survive a failed scan.
	/// </summary>
	public bool CheckCanUpgrade()
	{
		int count = rodList.Count;
		m_bCanUpgradeRod = false;
		m_bCanUpgradeLine = false;

		for (int i = 0; i < count; i++)
		{
			if (rodList[i].CurCount >= rodList[i].UpgradeLevel + 1)
			{
				m_bCanUpgradeRod = true;
				break;
			}
		}

		count = lineList.Count;

		for (int i = 0; i < count; i++)
		{
			if (lineList[i].CurCount >= lineList[i].UpgradeLevel + 1)
			{
				m_bCanUpgradeLine = true;
				break;
			}
		}

		if (m_bCanUpgradeRod || m_bCanUpgradeLine)
			return true;
		else
			return false;
	}
	
	public bool GetCanUpgradeRod()
	{
		return m_bCanUpgradeRod;
	}	
	
	public bool GetCanUpgradeLine()
	{
		return m_bCanUpgradeLine;
	}
	
	/// <summary>
	/// Same rod test as CheckCanUpgrade, without touching the cached flag.
	/// </summary>
	public bool CheckCanUpgradeRod()
	{
		int count = rodList.Count;

		for (int i = 0; i < count; i++)
		{
			if (rodList[i].CurCount >= rodList[i].UpgradeLevel + 1)
			{
				return true;
			}
		}

		return false;
	}
	
	public bool CheckCanUpgradeLine()
	{
		int count = lineList.Count;

		for (int i = 0; i < count; i++)
		{
			if (lineList[i].CurCount >= lineList[i].UpgradeLevel + 1)
			{
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// A rod is owned only if its id is found and its longIndex is above zero; an unknown id
	/// returns false.
	/// </summary>
	public bool IsExistRod(int rodID)
	{
		int index = rodList.FindIndex(
			x =>
			x.id == rodID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{					
			if (rodList [index].longIndex > 0L)					
				return true;
		}

		return false;
	}

	/// <summary>
	/// Returns 0 both for an unknown id and for a known rod with no count.
	/// </summary>
	public int GetRodCurCountByID(int rodID)
	{
		int index = rodList.FindIndex(
			x =>
			x.id == rodID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{					
			return rodList[index].CurCount;
		}

		return 0;
	}

	/// <summary>
	/// For an owned rod the count is added as given. On the first purchase longIndex is set and
	/// count - 1 is added, so adding 3 to a rod at CurCount 0 leaves it at 2. Unknown ids are
	/// ignored.
	/// </summary>
	public void AddRodByID(int rodID, long lIndex, int count)
	{
		int index = rodList.FindIndex(
			x =>
			x.id == rodID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{					
			if (rodList [index].longIndex > 0L)
			{
				rodList [index].CurCount += count;
			}
			else
			{				
				rodList [index].longIndex = lIndex;
				rodList [index].CurCount += count - 1;
			}			
		}
	}
	
	public int GetRodListCount()
	{
		return rodList.Count;
	}

	/// <summary>
	/// RemoveAt shifts every later entry down one, so the equip index is re-found by id; if the
	/// equipped rod itself was removed, FindIndex gives -1 and GetEquipRodData then returns null.
	/// </summary>
	public void RemoveRodFromIndex(int index)
	{
		if (index < 0 || index >= rodList.Count)
			return;
		rodList.RemoveAt(index);
		if (m_iEquipRodID > 0)
			m_iEquipRodIndex = rodList.FindIndex(x => x.id == m_iEquipRodID);
	}

	public void RemoveLineFromIndex(int index)
	{
		if (index < 0 || index >= lineList.Count)
			return;
		lineList.RemoveAt(index);
		if (m_iEquipLineID > 0)
			m_iEquipLineIndex = lineList.FindIndex(x => x.id == m_iEquipLineID);
	}
	
	/// <summary>
	/// Restores a rod's owned state in place from saved values; unknown ids are ignored.
	/// </summary>
	public void SetRodData(int rodID, long rIndex, int upgradeLevel, float curDuration, int curCount)
	{
		int index = rodList.FindIndex(
			x =>
			x.id == rodID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{							
			rodList [index].longIndex = rIndex;
			rodList [index].UpgradeLevel = upgradeLevel;
			rodList[index].SetUpgradeLevel(upgradeLevel);
			rodList [index].CurDuration = curDuration;
			rodList [index].CurCount = curCount;
		}
	}
	
	/// <summary>
	/// Equips by id without checking ownership; an unknown id leaves the current equip state
	/// untouched.
	/// </summary>
	public void EquipRodByID(int rodID)
	{			
		int index = rodList.FindIndex(
			x =>
			x.id == rodID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{
			m_iEquipRodIndex = index;
			m_iEquipRodID = rodID;
		}		
	}
	
	/// <summary>
	/// Looks up the rod whose longIndex matches; passing 0 matches the first unowned rod in list
	/// order.
	/// </summary>
	public void EquipRodByLongIndex(long rIndex)
	{
		int index = rodList.FindIndex(
			x =>
			x.longIndex == rIndex
			);
		
		if (index >= 0)
		{
			m_iEquipRodIndex = index;
			m_iEquipRodID = (int)rodList[m_iEquipRodIndex].id;
		}		
	}
	
	/// <summary>
	/// Auto-equips only when exactly one rod is owned; with none or several owned, the current
	/// equip state is kept. lastEquipIndex ends at the last owned position, which is the only one
	/// when the count is 1.
	/// </summary>
	public void EquipRodOnlyOne()
	{
		int equipCount = 0;
		int lastEquipIndex = 0;
		for (int i = 0; i < rodList.Count; i++)
		{
			if (rodList[i].longIndex > 0)
			{
				lastEquipIndex = i;
				equipCount++;
			}
		}

		if (equipCount == 1)
		{
			m_iEquipRodIndex = lastEquipIndex;
			m_iEquipRodID = (int)rodList[m_iEquipRodIndex].id;
		}
	}
	
	/// <summary>
	/// Returns null only for a negative index; a non-negative index must still be inside the list,
	/// which SortRod and RemoveRodFromIndex keep true while the id is set.
	/// </summary>
	public RodData GetEquipRodData()
	{
		if(m_iEquipRodIndex < 0)
			return null;
		
		return rodList[m_iEquipRodIndex];
	}
	
	/// <summary>
	/// Guards only the upper bound; callers must pass a non-negative index or the List indexer
	/// throws.
	/// </summary>
	public RodData GetRodDataFromIndex(int index)
	{
		if (rodList.Count <= index)
		{
			return null;
		}
		
		return rodList[index];
	}	
	
	public RodData GetRodDataFromID(int rodID)
	{
		int index = rodList.FindIndex(
			x =>
			x.id == rodID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{
			return rodList[index];
		}		
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Exchange sort over all pairs: owned rods move ahead of unowned ones, and within each group
	/// ids ascend. An owned rod ahead of an unowned one is left alone. Ids [5 unowned, 3 owned, 1
	/// unowned] become [3, 1, 5].
	/// </summary>
	public void SortRod()
	{
		int count = rodList.Count;
				
		for(int idx=0;idx<count;idx++)
		{
			for(int idxBehind=idx+1;idxBehind<count;idxBehind++)
			{
				if(rodList[idx].longIndex == 0 && rodList[idxBehind].longIndex > 0)
				{					
					RodData temp = rodList[idx];
					rodList[idx] = rodList[idxBehind];
					rodList[idxBehind] = temp;
				}					
				else if (rodList[idx].longIndex == 0 && rodList[idxBehind].longIndex == 0)
				{
					if(rodList[idx].id > rodList[idxBehind].id)
					{
						RodData temp = rodList[idx];
						rodList[idx] = rodList[idxBehind];
						rodList[idxBehind] = temp;
					}
				}
				else if (rodList[idx].longIndex > 0 && rodList[idxBehind].longIndex > 0)	// < 둘다 구매 상태면
				{
					if(rodList[idx].id > rodList[idxBehind].id)
					{
						RodData temp = rodList[idx];
						rodList[idx] = rodList[idxBehind];
						rodList[idxBehind] = temp;
					}
				}					
			}
		}
		
		// Positions may have moved, so the equip index is recomputed from the id; an id of 0 means
		// nothing is tracked and the index is left as is.
		if(m_iEquipRodID > 0)
		{
			m_iEquipRodIndex = rodList.FindIndex(
			x =>
			x.id  == m_iEquipRodID
			);
		}		
	}
	
	/// <summary>
	/// Returns -1 when the id is absent, as List.FindIndex does.
	/// </summary>
	public int GetRodIndexFromID(int rodID)
	{
		int index = rodList.FindIndex(
			x =>
			x.id == rodID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		
		return index;
	}
	
	//----------------------------------------------
	
	public bool IsExistLine(int lineID)
	{
		int index = lineList.FindIndex(
			x =>
			x.id == lineID
			);
		
		if (index >= 0)
		{					
			if (lineList [index].longIndex > 0L)					
				return true;
		}

		return false;
	}

	public int GetLineCurCountByID(int lineID)
	{
		int index = lineList.FindIndex(
			x =>
			x.id == lineID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{					
			return lineList[index].CurCount;
		}

		return 0;
	}

	
	/// <summary>
	/// Same first-purchase rule as AddRodByID: a first add of count 1 sets longIndex but leaves
	/// CurCount unchanged.
	/// </summary>
	public void AddLineByID(int lineID, long lIndex, int count)
	{
		int index = lineList.FindIndex(
			x =>
			x.id == lineID
			);
		
		if (index >= 0)
		{
			if (lineList [index].longIndex > 0L)
			{
				lineList [index].CurCount += count;				
			}
			else
			{				
				lineList [index].longIndex = lIndex;
				lineList [index].CurCount += count - 1;		
			}
		}	
	}
	
	public int GetLineListCount()
	{
		return lineList.Count;
	}
		
	/// <summary>
	/// Line counterpart of SetRodData; unknown ids are ignored.
	/// </summary>
	public void SetLineData(int lineID, long rIndex, int upgradeLevel, float curDuration, int curCount)
	{
		int index = lineList.FindIndex(
			x =>
			x.id == lineID
			);
		
		if (index >= 0)
		{			
			lineList [index].longIndex = rIndex;	// <겜내에서 개별구매 아이템 고유 값
			lineList [index].UpgradeLevel = upgradeLevel;	// <겜내에서 개별구매 아이템의 업그레이드 상태
			lineList[index].SetUpgradeLevel(upgradeLevel);
			lineList [index].CurDuration = curDuration;
			lineList [index].CurCount = curCount;
		}
	}
	
	public void EquipLineByID(int lineID)
	{		
		int index = lineList.FindIndex(
			x =>
			x.id == lineID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{
			m_iEquipLineIndex = index;
			m_iEquipLineID = lineID;
		}
	}
	
	public void EquipLineByLongIndex(long rIndex)
	{
		int index = lineList.FindIndex(
			x =>
			x.longIndex == rIndex
			);
		
		if (index >= 0)
		{
			m_iEquipLineIndex = index;
			m_iEquipLineID = (int)lineList[m_iEquipLineIndex].id;
		}
	}
	
	/// <summary>
	/// Same single-owned auto-equip rule as EquipRodOnlyOne.
	/// </summary>
	public void EquipLineOnlyOne()
	{
		int equipCount = 0;
		int lastEquipIndex = 0;
		for (int i = 0; i < lineList.Count; i++)
		{
			if (lineList[i].longIndex > 0)
			{
				lastEquipIndex = i;
				equipCount++;
			}
		}

		if (equipCount == 1)
		{
			m_iEquipLineIndex = lastEquipIndex;
			m_iEquipLineID = (int)lineList[m_iEquipLineIndex].id;
		}
	}
	
	public LineData GetEquipLineData()
	{
		if(m_iEquipLineIndex < 0)
			return null;
		
		return lineList[m_iEquipLineIndex];
	}
	
	public LineData GetLineDataFromIndex(int index)
	{
		if (lineList.Count <= index)
		{
			return null;
		}
		
		return lineList[index];
	}	
	
	public LineData GetLineDataFromID(int lineID)
	{
		int index = lineList.FindIndex(
			x =>
			x.id == lineID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{
			return lineList[index];
		}		
		else
		{
			return null;
		}
	}
		
	public int GetLineIndexFromID(int lineID)
	{
		int index = lineList.FindIndex(
			x =>
			x.id == lineID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		return index;
	}

	
	/// <summary>
	/// Same ordering rules as SortRod, applied to lines.
	/// </summary>
	public void SortLine()
	{
		int count = lineList.Count;
		
		// 선정렬 ( 구매한거 (0제외 고유값) 부터 정렬 , 종류 순서. )
		for(int idx=0;idx<count;idx++)
		{
			for(int idxBehind=idx+1;idxBehind<count;idxBehind++)
			{
				if(lineList[idx].longIndex == 0 && lineList[idxBehind].longIndex > 0)
				{					
					LineData temp = lineList[idx];
					lineList[idx] = lineList[idxBehind];
					lineList[idxBehind] = temp;
				}					
				else if (lineList[idx].longIndex == 0 && lineList[idxBehind].longIndex == 0)
				{
					if(lineList[idx].id > lineList[idxBehind].id)
					{
						LineData temp = lineList[idx];
						lineList[idx] = lineList[idxBehind];
						lineList[idxBehind] = temp;
					}
				}
				else if (lineList[idx].longIndex > 0 && lineList[idxBehind].longIndex > 0)	// < 둘다 구매 상태면
				{
					if(lineList[idx].id > lineList[idxBehind].id)
					{
						LineData temp = lineList[idx];
						lineList[idx] = lineList[idxBehind];
						lineList[idxBehind] = temp;
					}
				}					
			}
		}
		
		// < 라인 순서 바꼈을 수도 있으니 인덱스 체크
		if(m_iEquipLineID > 0)
		{
			m_iEquipLineIndex = lineList.FindIndex(
			x =>
			x.id  == m_iEquipLineID
			);
		}		
	}
	
	//--------------------------------------------------------------
	
	public bool IsExistLure(int lureID)
	{
		int index = lureList.FindIndex(
			x =>
			x.id == lureID
			);
		
		if (index >= 0)
		{					
			if (lureList [index].longIndex > 0L)					
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Unlike rods and lines, the full count is added every time, and longIndex is set only while
	/// it is still 0, so later purchases keep the first longIndex.
	/// </summary>
	public void AddLureByID(int lureID, long lIndex, int count)
	{		
		int index = lureList.FindIndex(
			x =>
			x.id == lureID
			);
		
		if (index >= 0)
		{			
			lureList [index].Quantity += count;
			
			if (lureList [index].longIndex == 0L)
			{
				lureList [index].longIndex = lIndex;
			}
		}	
	}
	
	public int GetLureListCount()
	{
		return lureList.Count;
	}
		
	public void SetLureData(int lureID, long rIndex, int curCount)
	{
		int index = lureList.FindIndex(
			x =>
			x.id == lureID
			);
		
		if (index >= 0)
		{			
			lureList [index].longIndex = rIndex;	// <겜내에서 개별구매 아이템 고유 값
			lureList [index].Quantity = curCount;
		}
	}
	
	public void SetLureCount(int lureID, int count)
	{
		int index = lureList.FindIndex(
			x =>
			x.id == lureID
			);
		
		if (index >= 0)
		{						
			lureList [index].Quantity = count;
		}		
	}
	
	/// <summary>
	/// Sets the stock of the lure whose longIndex matches; an unmatched value changes nothing.
	/// </summary>
	public void SetLureCountByLongIndex(long lIndex, int count)
	{
		int index = lureList.FindIndex(
			x =>
			x.longIndex == lIndex
			);
		
		if (index >= 0)
		{						
			lureList [index].Quantity = count;
		}		
	}

	public void EquipLureByID(int lureID)
	{		
		int index = lureList.FindIndex(
			x =>
			x.id == lureID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{
			m_iEquipLureIndex = index;
			m_iEquipLureID = lureID;
		}
	}
	
	public void EquipLureByLongIndex(long rIndex)
	{
		int index = lureList.FindIndex(
			x =>
			x.longIndex == rIndex
			);
		
		if (index >= 0)
		{
			m_iEquipLureIndex = index;
			m_iEquipLureID = (int)lureList[m_iEquipLureIndex].id;
		}
	}
	
	public void EquipLureOnlyOne()
	{
		int equipCount = 0;
		int lastEquipIndex = 0;
		for (int i = 0; i < lureList.Count; i++)
		{
			if (lureList[i].longIndex > 0)
			{
				lastEquipIndex = i;
				equipCount++;
			}
		}

		if (equipCount == 1)
		{
			m_iEquipLureIndex = lastEquipIndex;
			m_iEquipLureID = (int)lureList[m_iEquipLureIndex].id;
		}
	}
	
	/// <summary>
	/// Returns the lure even when its Quantity is 0; IsEquippedLure adds the stock check.
	/// </summary>
	public LureData GetEquipLureData()
	{
		if(m_iEquipLureIndex < 0)
			return null;		
		
		return lureList[m_iEquipLureIndex];
	}
	
	/// <summary>
	/// Gives the same result as GetLureDataFromIndex.
	/// </summary>
	public LureData GeLureDataFromIndex(int index)
	{
		if (lureList.Count <= index)
		{
			return null;
		}
		
		return lureList[index];
	}	
	
	// 루어 장착 유무 체크 ,, 장착 안했으면 null 인 루어 체크를 위해 개별로 객체 부킹해주는 번거로움을 피하기 위해 함수로
	public bool IsEquippedLure()
	{
		// A lure counts as equipped only with a non-negative id and index and at least one in
		// stock, so running out of the equipped lure reads as not equipped.
		if(m_iEquipLureID < 0 || m_iEquipLureIndex < 0 || lureList[m_iEquipLureIndex].Quantity <= 0)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// A known id returns its Quantity and an unknown id returns 0.
	/// </summary>
	public int GetRemainLureCount(int lureID)
	{
		int index = lureList.FindIndex(
			x =>
			x.id == lureID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{
			return GetLureDataFromIndex(index).Quantity;
		}
		else
		{
			return 0;
		}
	}

	public LureData GetLureDataFromIndex(int index)
	{
		if (lureList.Count <= index)
		{
			return null;
		}
		
		return lureList[index];
	}	
	
	public LureData GetLureDataFromID(int lureID)
	{
		int index = lureList.FindIndex(
			x =>
			x.id == lureID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		if (index >= 0)
		{
			return lureList[index];
		}		
		else
		{
			return null;
		}
	}
		
	public int GetLureIndexFromID(int lureID)
	{
		int index = lureList.FindIndex(
			x =>
			x.id == lureID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
			);
		
		return index;
	}
	
	/// <summary>
	/// Owned lures go first; within each group lures order by LureGrade ascending, with ties
	/// ordered by the sheet's index column, not the list position. Unowned (grade, index) pairs
	/// (2,7), (1,9), (2,3) end as (1,9), (2,3), (2,7).
	/// </summary>
	public void SortLure()
	{
		int count = lureList.Count;
		
		// 선정렬 ( 구매한거 (0제외 고유값) 부터 정렬 , 종류 순서. )
		for(int idx=0;idx<count;idx++)
		{
			for(int idxBehind=idx+1;idxBehind<count;idxBehind++)
			{
				if(lureList[idx].longIndex == 0 && lureList[idxBehind].longIndex > 0)
				{					
					LureData temp = lureList[idx];
					lureList[idx] = lureList[idxBehind];
					lureList[idxBehind] = temp;
				}					
				else if (lureList[idx].longIndex == 0 && lureList[idxBehind].longIndex == 0)	// 미구매 상태의 정렬
				{
					if(lureList[idx].LureGrade > lureList[idxBehind].LureGrade		// 앞 순서 대상이 루어 상점 레벨로 구분 했을 때 순서가 나중이거나 || 루어 상점 레벨이 같으면서 id 가 작은 id 를 앞으로 , 구매 루어 끼리	< ">" 의 의미는 lureList[idx].LureGrade, 즉, 인덱스 숫자 비교가 아님.
						|| lureList[idx].LureGrade == lureList[idxBehind].LureGrade && lureList[idx].index > lureList[idxBehind].index)
					{
						LureData temp = lureList[idx];
						lureList[idx] = lureList[idxBehind];
						lureList[idxBehind] = temp;
					}
				}
				else if (lureList[idx].longIndex > 0 && lureList[idxBehind].longIndex > 0)	// < 둘다 구매 상태면	
				{
					if(lureList[idx].LureGrade > lureList[idxBehind].LureGrade		// 앞 순서 대상이 루어 상점 레벨로 구분 했을 때 순서가 나중이거나 || 루어 상점 레벨이 같으면서 id 가 작은 id 를 앞으로 , 구매 루어 끼리
						|| lureList[idx].LureGrade == lureList[idxBehind].LureGrade && lureList[idx].index > lureList[idxBehind].index)
					{
						LureData temp = lureList[idx];
						lureList[idx] = lureList[idxBehind];
						lureList[idxBehind] = temp;
					}
				}
			}
		}
		
		// < 루어 순서 바꼈을 수도 있으니 인덱스 체크
		if(m_iEquipLureID > 0)
		{
			// Re-finds the equipped lure by id, since the swaps may have moved it.
			m_iEquipLureIndex = lureList.FindIndex(
			x =>
			x.id  == m_iEquipLureID
			);
		}		
	}
	
	
	//-----------------------------------------------------------------
	
	public ItemData GetItemDataFromID(int id)
	{
		// List.Find yields null when nothing matches, so unknown ids return null.
		ItemData itemData = itemList.Find(
			ld =>
			ld.id == id
		);
		
		if(itemData == null)
			return null;
		
		return itemData;
	}
	
	public void AddItemByID(int itemID, int count)
	{
		int index = itemList.FindIndex
		(
			x =>
			x.id == itemID
		);
		
		if (index >= 0)
		{			
			itemList[index].Quantity += count;
			
			{
				// Three item ids also refresh a buff icon counter with the new total: 408 updates
				// BuffIconView_Grp slot 2, 409 slot 0, 410 slot 1.
				if(itemID == 408)
					RF2UI_Control.instance().BuffIconView_Grp[2].SetCount(itemList[index].Quantity);
				else if(itemID == 409)
					RF2UI_Control.instance().BuffIconView_Grp[0].SetCount(itemList[index].Quantity);
				else if(itemID == 410)
					RF2UI_Control.instance().BuffIconView_Grp[1].SetCount(itemList[index].Quantity);
			}
		}
	}
	
	/// <summary>
	/// Subtracts and clamps at zero, so removing 5 from 3 leaves 0; returns the new quantity, or 0
	/// when the id is unknown.
	/// </summary>
	public int RemoveItemByID(int itemID, int count)
	{
		int index = itemList.FindIndex
		(
			x =>
			x.id == itemID
		);
		
		if (index >= 0)
		{			
			itemList[index].Quantity -= count;
			
			if(itemList[index].Quantity < 0)
				itemList[index].Quantity = 0;
			
			return itemList[index].Quantity;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Overwrites the quantity outright and does not refresh the buff icons that AddItemByID
	/// updates.
	/// </summary>
	public void SetItemData(int itemID, int count)
	{
		int index = itemList.FindIndex
		(
			x =>
			x.id == itemID
		);
		
		if (index >= 0)
		{			
			itemList[index].Quantity = count;
		}
	}
	
	/// <summary>
	/// Returns 0 for unknown ids.
	/// </summary>
	public int GetItemCountFromID(int id)
	{
		ItemData itemData = itemList.Find(
			ld =>
			ld.id == id
		);
		
		if(itemData == null)
			return 0;
		
		return itemData.Quantity;
	}
	
	//---------------------------------------------
	
	public bool IsExistReel(int reelID)
	{
		int index = reelList.FindIndex(
			x => x.id == reelID
			);
		
		if (index >= 0)
		{					
			if (reelList[index].longIndex > 0)					
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Reels carry no count; adding only records ownership through longIndex, the same assignment
	/// SetReelData makes.
	/// </summary>
	public void AddReelByID(int reelID, long lIndex)
	{
		int index = reelList.FindIndex(
			x => x.id == reelID
			);
		
		if (index >= 0)
		{
			reelList [index].longIndex = lIndex;
		}
	}
	
	public void SetReelData(int reelID, long rIndex)
	{
		int index = reelList.FindIndex(
			x => x.id == reelID
			);
		
		if (index >= 0)
		{
			reelList [index].longIndex = rIndex;
		}
	}	
	
	/// <summary>
	/// Returns the constant 2 regardless of how many reels were loaded from mReelData.
	/// </summary>
	public int GetReelListCount()
	{
		return 2;
	}
	
	public void EquipReelByID(int reelID)
	{		
		int index = reelList.FindIndex(
			x => x.id == reelID	// < 겜내 고유 아이디가 0 보다 크면 기구매 상태
		);
		
		if (index >= 0)
		{
			m_iEquipReelIndex = index;
			m_iEquipReelID = reelID;
		}
	}
	
	/// <summary>
	/// longIndex is compared after a cast to long; a match sets both the equip index and the id.
	/// </summary>
	public void EquipReelByLongIndex(long rIndex)
	{
		int index = reelList.FindIndex(
			x => (long)x.longIndex == rIndex
		);
		
		if (index >= 0)
		{
			m_iEquipReelIndex = index;
			m_iEquipReelID = reelList[m_iEquipReelIndex].id;
		}
	}
	
	/// <summary>
	/// Single-owned auto-equip, as for rods.
	/// </summary>
	public void EquipReelOnlyOne()
	{
		int equipCount = 0;
		int lastEquipIndex = 0;
		for (int i = 0; i < reelList.Count; i++)
		{
			if ((long)reelList[i].longIndex > 0)
			{
				lastEquipIndex = i;
				equipCount++;
			}
		}

		if (equipCount == 1)
		{
			m_iEquipReelIndex = lastEquipIndex;
			m_iEquipReelID = reelList[m_iEquipReelIndex].id;
		}
	}
	
	public ReelData GetEquipReelData()
	{
		if(m_iEquipReelIndex < 0)
			return null;
		
		return reelList[m_iEquipReelIndex];
	}	
	
	public ReelData GetReelDataFromID(int reelID)
	{
		int index = reelList.FindIndex(
			x => x.id == reelID
		);
		
		if (index >= 0)
		{
			return reelList[index];
		}		
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Same upper-bound-only guard as the other FromIndex getters, so the index must be
	/// non-negative.
	/// </summary>
	public ReelData GetReelDataFromIndex(int index)
	{
		if (reelList.Count <= index)
		{
			return null;
		}
		
		return reelList[index];
	}
}
