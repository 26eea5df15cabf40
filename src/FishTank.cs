using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's fish tank: the fish kept in it, the best size caught per fish (by the fish's
/// table index), and the tank level. Level is 0-based here (the server's is 1-based). The six
/// permanent upgrades (shop 1001000..1001005) raise it from 0 to MaxLevel, and the capacity
/// follows the level.
/// </summary>
public class FishTank
{
    // Fish the tank holds at each level, from level 0 up to MaxLevel.
    static readonly int[] capacityByLevel = { 10, 15, 20, 25, 30, 40, 50 };

    private List<FishData> fishList = new List<FishData>();
    private Dictionary<int, float> bestSizeList = new Dictionary<int, float>();
    private int[] upgradeCost = new int[6];     // price of each permanent upgrade, set from the store info (4008)
    private int level = 0;

    public int Level
    {
        get { return level; }
    }

    public int MaxLevel
    {
        get { return upgradeCost.Length; }
    }

    public int MaxFishCount
    {
        get { return capacityByLevel[System.Math.Max(0, System.Math.Min(level, capacityByLevel.Length - 1))]; }
    }

    public void SetLevel(int lv)
    {
        level = lv;
    }

    /// <summary>
    /// One permanent upgrade bought: its reply (5008) has already set the new level with SetLevel,
    /// and the capacity follows the level, so only a level past MaxLevel is held back here.
    /// </summary>
    public void Upgrade()
    {
        if (level > MaxLevel)
        {
            level = MaxLevel;
        }
    }

    public void SetUpgradeCost(int index, int cost)
    {
        upgradeCost[index] = cost;
    }

    /// <summary>
    /// Price of the next permanent upgrade, while Level is below MaxLevel.
    /// </summary>
    public int GetUpgradeCost()
    {
        return upgradeCost[level];
    }

    /// <summary>
    /// Adds a fish saved on the server. The caller may pass a shared template object, so the tank
    /// keeps its own copy.
    /// </summary>
    public void LaodFishData(FishData fishData)
    {
        fishList.Add(CopyFish(fishData));
    }

    /// <summary>
    /// Adds the fish just caught (GameData's battle fish). The tank may go over MaxFishCount this
    /// way. A bigger catch also becomes the best size of that fish.
    /// </summary>
    public void AddFishDataTemp(FishData fishData)
    {
        fishList.Add(CopyFish(fishData));

        if (fishData.Size > GetBesFishSize((int)fishData.index))
        {
            SetBestSize((int)fishData.index, fishData.Size);
        }
    }

    /// <summary>
    /// A fish that left the tank (moved to the aquarium, or sold with the rest).
    /// </summary>
    public void RemoveFish(int index)
    {
        fishList.RemoveAt(index);
    }

    public int GetFishCount()
    {
        return fishList.Count;
    }

    public FishData GetFishDataFromIndex(int index)
    {
        if (fishList.Count <= index)
        {
            return null;
        }

        return fishList[index];
    }

    /// <summary>
    /// Best size of the fish with this table index, 0 while none was caught.
    /// </summary>
    public float GetBesFishSize(int fishIndex)
    {
        float size;
        if (bestSizeList.TryGetValue(fishIndex, out size))
        {
            return size;
        }
        return 0f;
    }

    public void SetBestSize(int fishIndex, float size)
    {
        bestSizeList[fishIndex] = size;
    }

    FishData CopyFish(FishData fishData)
    {
        FishData fish = Object.Instantiate(fishData) as FishData;
        fishData.CloneData(fish);
        return fish;
    }
}
