/*
 * Holds one lure's shop prices, stat bonuses, prefab placement and new-item flag, keeping most
 * numbers as obscured types. The localized name and grade values are looked up each time through
 * RF2UI_Control.instance(), keyed by id.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class LureData
{
	public ObscuredInt id;
	public ObscuredInt index;
	public ObscuredInt rangeIndex;
	public string lurename;
	public ObscuredInt coins;
	public ObscuredInt bucks;
	public ObscuredInt mainTarget;
	public ObscuredFloat targetPercent;
	public ObscuredInt powerPlus;
	public ObscuredInt tensionPlus;
	public ObscuredFloat flickActionPlus;
	public ObscuredFloat flickTimePlus;
	public ObscuredFloat reelPerfPlus;
	public ObscuredFloat expGetPlus;
	/// <summary>
	/// Starts at 1 and is private, so callers reach it only through Quantity.
	/// </summary>
	private ObscuredInt quantity = 1;
	public GameObject prefabObject;
	public ObscuredInt[] targetPercentNew;
	public string description;

	public ObscuredInt rank = -1;
	public ObscuredInt limitBuy = 0;

	public string abPrefabPath;
	public Vector3 lPosition;
	public float lScale;
	public float lRotation;

	public long longIndex;
	
	private int sales;

	bool bNewItem = false;
	
	public int Sales
	{
		get
		{
			return sales;
		}
		
		set
		{
			sales = value;
		}
	}

	public string LureName_lang
	{
		get { return RF2UI_Control.instance().m_UI_SystemFont.GetLureName((int)id); }
	}

	public int LureGrade
	{
		get
		{
			int lureGrade = int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLureGrade((int)id));
			return lureGrade;
		}
	}

	public int LureGradeStar
	{
		get
		{
			// The star text is parsed as a float, scaled by 10 and rounded, so "3.5" becomes 35;
			// float.Parse throws if the text is not numeric.
			int lureGradeStar = Mathf.RoundToInt(float.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLureGradeStar((int)id)) * 10);
			return lureGradeStar;
		}
	}

	public int Quantity
	{
		get { return quantity; }
		set { quantity = value; }
	}

	public bool IsNewItem
	{
		get { return bNewItem; }
		set { bNewItem = value; }
	}
}
