using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One rod of the catalogue, loaded by Inventory from Data/ItemData/Rod. The owned state
/// (longIndex, CurCount, UpgradeLevel, CurDuration) is filled from the server. It mirrors
/// LineData: power grows with the upgrade level as powerBase + powerOffset * level.
/// </summary>
public class RodData : System.IComparable<RodData>
{
    public ObscuredInt id;
    public ObscuredInt index;
    public ObscuredInt rangeIndex;                  // order by strength in the shop (0 is the weakest rod)
    public ObscuredInt coins;
    public ObscuredInt bucks;
    public ObscuredFloat duration;
    public ObscuredInt power;

    public ObscuredInt powerBase;                   // power at level 0
    public ObscuredInt powerOffset;                 // power added per level: power = offset * level + base

    public ObscuredInt rank = -1;
    public ObscuredInt limitBuy = 0;

    public string abPrefabPath;

    public ObscuredFloat repairMaxPrice;            // cost of a repair from 0 to 100%
    private ObscuredFloat curDuration;
    private ObscuredFloat curMaxDuration;

    bool bNewItem = false;
    private int sales;
    private ObscuredInt partNumber = 0;

    public ObscuredInt curCount;    // spare copies
    public ObscuredLong longIndex;  // per-purchase id from the server, 0 while not owned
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

    public string RodName_lang
    {
        get { return RF2UI_Control.instance().m_UI_SystemFont.GetRodName((int)id); }
    }

    public int RodGrade
    {
        get
        {
            // The grade comes from the text table and must be a plain integer there.
            int rodgrade = int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetRodGrade((int)id));
            return rodgrade;
        }
    }

    public int RodGradeStar
    {
        get
        {
            // Stars are kept in tenths, so "3.5" in the text table becomes 35.
            int rodgradestar = Mathf.RoundToInt(float.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetRodGradeStar((int)id)) * 10);
            return rodgradestar;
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
    /// Orders rods by rangeIndex, weakest first. Equal ranks compare as equal.
    /// </summary>
    public int CompareTo(RodData cus)
    {
        if (this.rangeIndex == cus.rangeIndex)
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
    /// Power of this rod at the given upgrade level.
    /// </summary>
    public int getPowerByLevel(int lv)
    {
        int rodPower = 0;
        rodPower = (int)(powerBase + (powerOffset * lv));
        return rodPower;
    }

    public bool Upgrade()
    {
        upgradeLevel++;

        power = getPowerByLevel(upgradeLevel);

        // Level 10 (index 9) and above counts toward the level-10 rod achievement, once per
        // upgrade that reaches it.
        if (upgradeLevel >= 9)
        {
            GameCenterData.lv10RodCount++;
            GameCenterData.CheckAchievement();
        }
        return true;
    }

    public void SetUpgradeLevel(int level)
    {
        upgradeLevel = level;

        // At level zero the power stays as loaded (powerBase).
        if (upgradeLevel != 0)
        {
            power = getPowerByLevel(upgradeLevel);
        }
    }
}
