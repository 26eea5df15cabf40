using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LineData : System.IComparable<LineData>
{
	public ObscuredInt id;
	public ObscuredInt index;
	public ObscuredInt rangeIndex;					// 강도별 룬 순서 정렬에 사용 (0이 제일 약한 라인)
	public string linename;
	public ObscuredInt coins;
	public ObscuredInt bucks;
	public ObscuredFloat duration;
	public ObscuredFloat tension;

	public ObscuredFloat tensionBase;				// 틴션 증가 기본값
	public ObscuredFloat tensionOffset;				// 틴션 증가 계수	totalTension = offset*level + base

	public ObscuredInt rank = -1;
	public ObscuredInt limitBuy = 0;

	public string abPrefabPath;
	public GameObject prefabObject;

	public ObscuredFloat minDistance;				// 줄 끝부분과 찌거리의 최소거리
	public ObscuredFloat maxDistance;				// 줄 끝부분과 찌거리의 최대거리
	public ObscuredFloat lineSnapDistance;			// 줄이 끊어질 위험이 있는 수준부터 시작되는 거리(거리가 짧아지면 리로드해서 줄을 회수 가능)
	public ObscuredFloat gearRatio;					// 기어비
	public ObscuredFloat repairMaxPrice;			// 100% 수리시 필요한 비용
	private ObscuredFloat curDuration;
	private ObscuredFloat curMaxDuration;

	bool bNewItem = false;
	private int sales;	
	private ObscuredInt partNumber = 0;
	
	public ObscuredInt curCount;	// Total count
	public ObscuredLong longIndex;
	private ObscuredInt upgradeLevel = 0;

	public int CurCount
	{
		get { return curCount; }
		set { curCount = value; }
	}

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

	public string LineName_lang
	{
		get { return RF2UI_Control.instance().m_UI_SystemFont.GetLineName((int)id); }
	}

	public int LineGrade
	{
		get
		{
			// int.Parse throws if the text table holds no plain integer for this id.
			int linegrade = int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLineGrade((int)id));
			return linegrade;
		}
	}

	public int LineGradeStar
	{
		get
		{
			// The grade star from the text table is scaled by ten and rounded, so "3.5" becomes
			// 35. A non-numeric entry throws a FormatException.
			int linegradestar = Mathf.RoundToInt(float.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLineGradeStar((int)id)) * 10);
			return linegradestar;
		}
	}

	public float CurDuration
	{
		get { return curDuration; }
		set { curDuration = value; }
	}

	public float CurMaxDuration
	{
		get { return curMaxDuration; }
		set { curMaxDuration = value; }
	}

	public int UpgradeLevel
	{
		get { return upgradeLevel; }
		set { upgradeLevel = value; }
	}

	public bool IsNewItem
	{
		get { return bNewItem; }
		set { bNewItem = value; }
	}

	public int PartNumber
	{
		get { return partNumber; }
		set { partNumber = value; }
	}

	/// <summary>
	/// Orders lines by rangeIndex alone, weakest first. Lines with equal rank compare as equal, so
	/// their relative order after a sort is not fixed.
	/// </summary>
	public int CompareTo(LineData cus)
	{
		if(this.rangeIndex == cus.rangeIndex)
		{
			return 0;
		}
		else if (this.rangeIndex > cus.rangeIndex)
		{
			return 1;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Gets the tension by level.
	/// </summary>
	/// <returns>The tension by level.</returns>
	/// <param name="lv">Lv.</param>
	public int			getTensionByLevel( int lv )
	{
		int tension = 0;
		tension = (int)(tensionBase + (tensionOffset * lv));
		return tension;
	}

	public bool Upgrade()
	{
		// Truncates toward zero, so a base of 10 with an offset of 1.5 gives 11 at level 1 and 13
		// at level 2, not 11.5 and 13.
		upgradeLevel++;

		tension = getTensionByLevel (upgradeLevel);

		// The level was raised just above, so this fires on every upgrade that reaches 9 or more,
		// and the level-10 line achievement count rises each time, not once per line.
		if (upgradeLevel >= 9)
		{
			GameCenterData.lv10LineCount++;
			GameCenterData.CheckAchievement();
		}
		return true;
	}

	public void SetUpgradeLevel(int level)
	{
		upgradeLevel = level;
		
		// At level zero the tension is left as loaded instead of being reset to the base value.
		if (upgradeLevel != 0) 
		{
			tension = getTensionByLevel (upgradeLevel);
		}
	}
}
