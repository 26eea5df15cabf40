/*
 * Holds the state of one fishing cast and its hooked fish as a scene singleton, and builds that
 * fish's stats. SetMapData reads distance limits and gear ratio from the current map setting and
 * the selected mode. CastDistance or CastDistance030 then rolls the cast distance. One of the
 * SetFishData overloads copies a source FishData into the FishData component on this GameObject,
 * with size, hp and strength rolled or rescaled. Most combat values sit in ObscuredFloat or
 * ObscuredInt fields and are exposed as plain float or int properties through implicit conversion.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;


public class GameData : MonoBehaviour
{
    public int mapIndex = 0;
    public int mapMode = 0;

    /// <summary>
    /// Cached result of the scene search in Instance.
    /// </summary>
    private static GameData s_Instance = null;

    private ObscuredFloat tension = 0.0f;

    private ObscuredFloat fishSize = 0.0f;
    private ObscuredFloat distance = 0.0f;
    private ObscuredFloat bite_distance = 0.0f;
    private ObscuredInt exp = 0;
    private ObscuredFloat playerPower = 0.0f;
    public float reduceTensonStart = 0.03f;
    public float reduceTensonEnd = 0.05f;
    public float statusSTR = 1.0f;
    public float statusREG = 1.0f;
    public float statusHP = 1.0f;
    public float statusGUARD = 1.0f;
    public float statusInitStart = 40.0f;
    public float statusInitEnd = 60.0f;
    private ObscuredFloat maxDistance = 0.0f;
    private ObscuredFloat maxTension = 0.0f;
    private ObscuredFloat maxFishHP = 0.0f;
    private ObscuredFloat gearRatio = 0.0f;
    public float Distance
    {
        get { return distance; }
        set { distance = value; }
    }

    /// <summary>
    /// Set to the map's minimum distance on each cast.
    /// </summary>
    private ObscuredFloat forceCatchDistance = 0.0f;
    public float ForceCatchDistance
    {
        get { return forceCatchDistance; }
    }

    public float BiteDistance
    {
        get { return bite_distance; }
        set { bite_distance = value; }
    }

    public float Tension
    {
        get { return tension; }
        set { tension = value; } 
    }
    /// <summary>
    /// Filled in Awake from this GameObject's FishData component; every SetFishData overload writes
    /// the hooked fish's stats into it.
    /// </summary>
    FishData fishdata = null;
    public FishData fishData
    {
        get { return fishdata; }
    }
    public float FishSize
    {
        get { return fishSize; }
        set { fishSize = value; }
    }

    Vector3 lurePosition = Vector3.zero;
    public Vector3 LurePos
    {
        get { return lurePosition; }
        set { lurePosition = value; }
    }

    private ObscuredFloat castPower = 0.0f;
    public float CastPower
    {
        get { return castPower; }
        set { castPower = value; }
    }

    private ObscuredInt m_iCheckRareFishCount = 0;
    public int CheckRareFishCount
    {
        get { return m_iCheckRareFishCount; }
        set { m_iCheckRareFishCount = value; }
    }

    public float MaxTension
    {
        get { return maxTension; }
    }

    public float MaxDistance
    {
        get { return maxDistance; }
        set { maxDistance = value; }
    }

    public float MaxFishHp
    {
        get { return maxFishHP; }
    }

    public float PlayerPower
    {
        get { return playerPower; }
    }
    public float GearRatio
    {
        get { return gearRatio; }
    }
    private ObscuredInt fishDir = 0;
    public int FishDir
    {
        get { return fishDir; }
        set { fishDir = value; }
    }
    private bool powerFishMode = false;
    public bool PowerFishMode
    {
        get { return powerFishMode; }
        set { powerFishMode = value; }
    }

    public int ExpPoint
    {
        get { return exp; }
    }
    
    private float fishStatus = 0;
    public float FishStatus
    {
        get { return fishStatus; }
        set { fishStatus = value; }
    }

    private long battleTime = 0;
    public long BattleTime
    {
        get { return battleTime; }
        set { battleTime = value; }
    }
    /// <summary>
    /// Searches the scene only while no instance is cached, so a null result is searched for again
    /// on the next call.
    /// </summary>
    public static GameData Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = FindObjectOfType(typeof(GameData)) as GameData;
        }
        return s_Instance;
    }
    void Awake()
    {
        fishdata = gameObject.GetComponent<FishData>();
    }

    /// <summary>
    /// Moves a fish from its own level to fishRank and rolls its size. It changes data in place
    /// (baseSize, level, Size, ccStr, hp, str, fullHp) before cloning it into fishdata, so calling
    /// it twice on the same data compounds the changes. Both data.level and fishRank must lie in
    /// 0..6, the range of the bonus and clamp tables.
    /// </summary>
    public void SetFishData(FishData data, int fishRank)
    {
        // expBonusRate[n] is the ccStr gained when moving from level n to n + 1; statusBonusRate
        // divides it by 35, e.g. 87.5 / 35 = 2.5 at level 4.
        float[] expBonusRate = { 30f, 41.5f, 61.5f, 78.5f, 87.5f, 75f, 75f };

        float[] statusBonusRate = new float[expBonusRate.Length];
        for(int i = 0; i < expBonusRate.Length; i++)
        {
            statusBonusRate[i] = expBonusRate[i] / 35f;
        }


        // count is the level shift, and each step scales baseSize by 0.35, so level 2 to 4 gives
        // count 2 and baseSize * 1.7. initSize keeps the unscaled base for the additive size
        // formula below.
        int count = fishRank - data.level;
        float initSize = data.baseSize;


        int fishIndex = data.level;
        float upSizeRate = 0f;
        float upStBtRate = count * 0.35f;

        data.baseSize *= (1f + upStBtRate);

        data.level = fishRank;

        // Rival battles always get a fixed +15 percent size bonus and skip the random roll.
        if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
        {
            upSizeRate += 0.15f;
        }
        else
        {
            // select_pro is the chance, in percent, of a size increase: 0 below rank 2, otherwise
            // 5, plus 50 when UseOnePeromon is set and 10 or 25 for cast bonus types 0 and 1.
            int select_pro = 5;


            if (Player.Instance().Rank < 2)
            {
                select_pro = 0;

            }
            else
            {

                if (Player.Instance().UseOnePeromon)
                {
                    select_pro = select_pro + 50;
                }

                if (BattleUI.Instance().castBonusType == 0)
                {
                    select_pro = select_pro + 10;
                }
                else if (BattleUI.Instance().castBonusType == 1)
                {
                    select_pro = select_pro + 25;
                }
            }




            int _ranNumber = WellRandom.Well512.Next(0, 100);

            // Bands are checked in order, so a select_pro of 20 or more swallows the small-drop
            // band. With 65, rolls below 65 grow by 5-15 percent, 65 to 79 shrink by 5-15 percent
            // and 80 and above shrink by 15-20 percent.
            if (_ranNumber < select_pro)
            {




                upSizeRate += UnityEngine.Random.Range(0.05f, 0.15f);
            }
            else if (_ranNumber < 20)
            {
                upSizeRate -= UnityEngine.Random.Range(0f, 0.05f);
            }
            else if (_ranNumber < 80)
            {
                upSizeRate -= UnityEngine.Random.Range(0.05f, 0.15f);
            }
            else
            {
                upSizeRate -= UnityEngine.Random.Range(0.15f, 0.2f);
            }
        }
                 




        // Ids below 900 rebuild ccStr from the level table; other ids just scale their existing
        // stats by the size roll.
        if (data.id < 900)
        {
            float init_point = data.ccStr;

            if (count > 0)
            {
                // Going up adds the bonus of each level passed: level 2 to 4 adds expBonusRate[2]
                // + expBonusRate[3] = 61.5 + 78.5 = 140.
                for (int i = 0; i < count; i++)
                {
                    init_point += expBonusRate[fishIndex + i];

                }
            }
            else if (count < 0)
            {
                int temp_count = Mathf.Abs(count);
                // Going down subtracts the bonuses of the levels below the old one, fishIndex - 1
                // first: level 4 to 2 subtracts expBonusRate[3], then expBonusRate[2].
                for (int i = temp_count; i > 0; i--)
                {
                    init_point -= expBonusRate[fishIndex - (temp_count - i + 1)];

                }
            }





            float[] _pointMin = { 70, 98, 131, 182, 255, 339, 460 };
            float[] _pointMax = { 94, 126, 176, 248, 332, 423, 99999 };

            // ccStr is clamped to the band of the new level; level 6 has an effectively open upper
            // bound.
            if (init_point < _pointMin[data.level])
                init_point = _pointMin[data.level];
            else if (init_point > _pointMax[data.level])
                init_point = _pointMax[data.level];

            // Here size uses the unscaled base with the level and roll rates added: level 2 to 4
            // with a -0.1 roll gives initSize * 1.6.
            float data_size_Rate = 1 + upStBtRate + upSizeRate;
            data.Size = initSize * data_size_Rate;
            // The size roll also moves ccStr; at level 4 a -0.1 roll gives -0.1 * 100 * 2.5 = -25.
            init_point = init_point + upSizeRate * 100 * statusBonusRate[data.level];
            float temp_cssStr = data.ccStr;
            data.ccStr = init_point;



            // hp follows the ratio of new to old ccStr, so the old ccStr must be nonzero for a
            // finite result. The level-based tweaks below change only the ratio used for str.
            float statucRate = init_point / temp_cssStr;

         

            data.hp = data.hp*statucRate;
            float _temp = data.str;


            // Down-levelled fish get 5 percent more strength, except from level 6, which gets 10
            // percent less. One or two levels up trims strength for lower starting levels.
            if (count < 0)
            {
                if (fishIndex == 6)
                {
                    statucRate = statucRate * 0.90f;
 
                }
                else
                {
                    statucRate = statucRate * 1.05f;
    
                }
            }
            else if (count == 1)
            {
                if (fishIndex < 5)
                {
                    statucRate = statucRate * 0.95f;
                
                }
            }
            else if(count == 2)
            {
                if (fishIndex < 4)
                {
                    statucRate = statucRate * 0.85f;
                }
                else
                {
                    statucRate = statucRate * 0.95f;
                }
            }

            data.str = _temp * (1.0f + upSizeRate) * statucRate;
        }
        else
        {
            // Here the roll becomes a multiplier on the already level-scaled baseSize, so the
            // rates compound: count 1 with a -0.1 roll gives base * 1.35 * 0.9.
            upSizeRate = 1f + upSizeRate;
            data.Size = data.baseSize * upSizeRate;
            data.hp *= upSizeRate;
            data.str *= upSizeRate;
            data.ccStr*= upSizeRate;

            float[] _pointMin = { 70, 98, 131, 182, 255, 339, 460 };
            float[] _pointMax = { 94, 126, 176, 248, 332, 423, 99999 };

            // Only ccStr is clamped to the level band; hp and str keep the plain scaled values.
            if (data.ccStr < _pointMin[data.level])
                data.ccStr = _pointMin[data.level];
            else if (data.ccStr > _pointMax[data.level])
                data.ccStr = _pointMax[data.level];


        }

    
     


        // Top-level fish lose 30 percent hp before fullHp records the final hp.
        if (data.level == 6)
        {
            data.hp = data.hp * 0.7f;
        }
        data.fullHp = data.hp;

        // Cloning copies the adjusted data into fishdata, and fishSize mirrors the clone's Size
        // for the FishSize property.
        data.CloneData(fishdata);
        fishSize = fishdata.Size;

    }

    /// <summary>
    /// Runs the same level shift and size roll as SetFishData(data, fishRank), but always rolls,
    /// even in rival battles. It skips the level-6 hp cut and does not touch fullHp.
    /// </summary>
    public void SetFishData_bak(FishData data, int fishRank)
    {
        float[] expBonusRate = { 30f, 41.5f, 61.5f, 78.5f, 87.5f, 75f, 75f };

        float[] statusBonusRate = new float[expBonusRate.Length];
        for (int i = 0; i < expBonusRate.Length; i++)
        {
            statusBonusRate[i] = expBonusRate[i] / 35f;
        }


        int count = fishRank - data.level;
        float initSize = data.baseSize;


        int fishIndex = data.level;
        float upSizeRate = 0f;
        float upStBtRate = count * 0.35f;

        data.baseSize *= (1f + upStBtRate);

        data.level = fishRank;




        int select_pro = 5;


        if (Player.Instance().Rank < 2)
        {
            select_pro = 0;

        }
        else
        {

            if (Player.Instance().UseOnePeromon)
            {
                select_pro = select_pro + 50;
            }

            if (BattleUI.Instance().castBonusType == 0)
            {
                select_pro = select_pro + 10;
            }
            else if (BattleUI.Instance().castBonusType == 1)
            {
                select_pro = select_pro + 25;
            }
        }




        int _ranNumber = WellRandom.Well512.Next(0, 100);

        if (_ranNumber < select_pro)
        {




            upSizeRate += UnityEngine.Random.Range(0.05f, 0.15f);
        }
        else if (_ranNumber < 20)
        {
            upSizeRate -= UnityEngine.Random.Range(0f, 0.05f);
        }
        else if (_ranNumber < 80)
        {
            upSizeRate -= UnityEngine.Random.Range(0.05f, 0.15f);
        }
        else
        {
            upSizeRate -= UnityEngine.Random.Range(0.15f, 0.2f);
        }





        if (data.id < 900)
        {
            float init_point = data.ccStr;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    init_point += expBonusRate[fishIndex + i];

                }
            }
            else if (count < 0)
            {
                int temp_count = Mathf.Abs(count);
                for (int i = temp_count; i > 0; i--)
                {
                    init_point -= expBonusRate[fishIndex - (temp_count - i + 1)];

                }
            }





            float[] _pointMin = { 70, 98, 131, 182, 255, 339, 460 };
            float[] _pointMax = { 94, 126, 176, 248, 332, 423, 99999 };

            if (init_point < _pointMin[data.level])
                init_point = _pointMin[data.level];
            else if (init_point > _pointMax[data.level])
                init_point = _pointMax[data.level];

            float data_size_Rate = 1 + upStBtRate + upSizeRate;
            data.Size = initSize * data_size_Rate;
            init_point = init_point + upSizeRate * 100 * statusBonusRate[data.level];
            float temp_cssStr = data.ccStr;
            data.ccStr = init_point;



            float statucRate = init_point / temp_cssStr;
            data.hp *= statucRate;
            float _temp = data.str;


            if (count < 0)
            {
                if (fishIndex == 6)
                {
                    statucRate = statucRate * 0.90f;

                }
                else
                {
                    statucRate = statucRate * 1.05f;

                }
            }
            else if (count == 1)
            {
                if (fishIndex < 5)
                {
                    statucRate = statucRate * 0.95f;

                }
            }
            else if (count == 2)
            {
                if (fishIndex < 4)
                {
                    statucRate = statucRate * 0.85f;
                }
                else
                {
                    statucRate = statucRate * 0.95f;
                }
            }

            data.str = _temp * (1.0f + upSizeRate) * statucRate;
        }
        else
        {
            upSizeRate = 1f + upSizeRate;
            data.Size = data.baseSize * upSizeRate;
            data.hp *= upSizeRate;
            data.str *= upSizeRate;
            data.ccStr *= upSizeRate;

            float[] _pointMin = { 70, 98, 131, 182, 255, 339, 460 };
            float[] _pointMax = { 94, 126, 176, 248, 332, 423, 99999 };

            if (data.ccStr < _pointMin[data.level])
                data.ccStr = _pointMin[data.level];
            else if (data.ccStr > _pointMax[data.level])
                data.ccStr = _pointMax[data.level];


        }




        data.CloneData(fishdata);
        fishSize = fishdata.Size;

    }

    /// <summary>
    /// Keeps the fish at its own level, so count is 0 and only the size roll changes its stats.
    /// </summary>
    public void SetFishData(FishData data)
    {
        SetFishData(data, data.level);
    }

    /// <summary>
    /// Rolls a size for the fish without changing its level. It copies data into fishdata first and
    /// then adjusts only the clone's Size, hp and str, so data itself is left as it was.
    /// </summary>
    public void SetFishData(FishData data,bool bak)
    {
        int[] probabillty = {  80, 40, 50, 60, 80, 60, 50, 70, 30, 30, 40, 70, 50, 40, 20, 70, 50, 30, 50, 10, 50, 40, 60, 80, 50,
                    70, 80, 50, 70, 100, 50, 30, 20, 90, 50, 60, 60, 60, 50, 50, 40, 40, 30, 50, 30, 40, 40, 60, 40,
                    60, 40, 100, 90, 60, 70, 30, 20, 60, 60, 60, 50, 60,  50, 60, 30, 50, 70, 40, 40, 70, 80, 20, 70, 
                    60, 80, 90, 50, 40, 30, 60, 70, 50, 70, 50, 90, 60, 30, 40, 70, 80, 40, 30, 90, 30, 70, 30, 20, 40, 50, 80};
        

        
        float randomRate = 1.0f;
        float choiceRate = ExtRandom<int>.Choice(probabillty) * 0.01f;
        data.CloneData(fishdata);

		// _plusPro is the chance of the top band: 3 percent, plus 25 with UseOnePeromon and 10 or
		// 25 for cast bonus types 0 and 1. Unlike the rank overload, there is no rank check.
		int _plusPro = 3;
		if(Player.Instance().UseOnePeromon)
		{
			_plusPro = _plusPro + 25;

		}
		if(BattleUI.Instance().castBonusType == 0)
		{
			_plusPro = _plusPro + 10;
		}
		else if(BattleUI.Instance().castBonusType == 1)
		{
			_plusPro = _plusPro + 25;
		}

		// Random.Range with int bounds returns 0 to 99, and choiceRate is set from the band the
		// roll falls in. A _plusPro above 20 again overlaps the 0.3-0.6 band.
		int _rr = UnityEngine.Random.Range(0,100);

		if(_rr < _plusPro)
		{
			choiceRate = UnityEngine.Random.Range(0.95f, 1.19f);
		}
		else if(_rr < 20)
		{
			choiceRate = UnityEngine.Random.Range(0.3f, 0.6f);
		}
		else if(_rr < 80)
		{
			choiceRate = UnityEngine.Random.Range(0.6f, 0.9f);
		}
		else
		{
			choiceRate = UnityEngine.Random.Range(0.9f, 1.05f);
		}

		// Adds up to 0.1 more, so a 0.8 choice can give a rate of up to 0.9.
		float randomPoint = UnityEngine.Random.value*0.1f;
		randomRate = choiceRate + randomPoint;

		// Mode 1 floors the rate at 0.3; other modes only keep it positive.
		if(mapMode == 1)
		{
			if(randomRate < 0.3f)
			{
				randomRate = 0.3f;
			}
		}
		else
		{
			if(randomRate <= 0f)
			{
				randomRate = 0.001f;
			}
		}
        
        
        fishSize = fishdata.baseSize * randomRate;
        fishdata.Size = fishSize;
        
        // Stats scale by three quarters of the size rate: a rate of 0.8 gives Size = baseSize *
        // 0.8 and hp and str * 0.6.
        randomRate *= 0.75f;
        
        
        // The stat multiplier is capped at 1.3 in mode 1 and at 1.2 otherwise.
        if(mapMode == 1)
        {
            if(randomRate > 1.3f)
            {
                randomRate = 1.3f;
            }
        }
        else
        {
            if(randomRate > 1.2f)
            {
                randomRate = 1.2f;
            }
        }
        
        fishdata.hp *= randomRate;
        fishdata.str *= randomRate;
    }

    /// <summary>
    /// Clears the per-cast values only; fish data, map limits, battle time and fish status are
    /// kept.
    /// </summary>
    public void Reset()
    {
        tension = 0.0f;
        distance = 0.0f;
        lurePosition = Vector3.zero;
        castPower = 0.0f;
        fishDir = 0;
    }
    public void SetMapData(int index)
    {
        // Both limits are read from the map setting as it stands at the time of the call.
        maxDistance = MapManager.Instance().mapSetting.maxDistance;
        gearRatio = MapManager.Instance().mapSetting.gearRatio;

        mapIndex = index;
        // Without a GameMain in the scene, the mode falls back to 0.
        if (GameMain.Instance() == null)
        {
            mapMode = 0;
        }
        else
        {
            mapMode = GameMain.Instance().SelectMode;
        }
    }

    /// <summary>
    /// Rolls a cast distance uniformly between the map's min and max (float Random.Range includes
    /// both ends) and records the minimum as the force-catch distance.
    /// </summary>
    public void CastDistance()
    {
        MapSetting ms = MapManager.Instance().mapSetting;
        distance = UnityEngine.Random.Range(ms.minDistance, ms.maxDistance);
        
        forceCatchDistance = ms.minDistance;
    }
    
    /// <summary>
    /// Takes distance limits, snap distance and gear ratio from the chosen line and writes them
    /// into ms before rolling, adding the player's PlusLimit to the line's snap distance. gearRatio
    /// here and on ms both take the line's value.
    /// </summary>
    public void CastDistance030(LineData selectedLine)
    {
        MapSetting ms = MapManager.Instance().mapSetting;
        ms.minDistance = (float)selectedLine.minDistance;
        ms.maxDistance = (float)selectedLine.maxDistance;
        ms.lineSnapDistance = (float)selectedLine.lineSnapDistance;
        ms.lineSnapDistance += Player.Instance().PlusLimit;
        gearRatio = ms.gearRatio = (float)selectedLine.gearRatio;
        distance = UnityEngine.Random.Range(ms.minDistance, ms.maxDistance);
        
        forceCatchDistance = ms.minDistance;
    }
    
}
