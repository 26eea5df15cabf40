using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The local player's account: balances, energy, rank and exp, equipment (through Inventory),
/// items and their use flags, map quests, VIP state and the fish tank. The server's replies fill
/// most of it (RF2Facebook_Json, FaceBookID_Login_NGUI); the game reads it everywhere.
/// </summary>
public class Player
{
    public enum eAreaMode
    {
        Normal = 0,
        Expert = 1,
    }

    /// <summary>
    /// Holds the player's rank (0-based; the server's level is rank + 1).
    /// </summary>
    public class RankManager
    {
        Player owner;
        int curRank = 0;

        public RankManager(Player player)
        {
            owner = player;
        }

        public int CurRank
        {
            get { return curRank; }
        }

        /// <summary>
        /// Rank change during play: the exp values are set with it and a rank quest of the level
        /// type is checked against the new level at once (QuestCheck_Type1 takes the rank and
        /// counts it as level rank + 1).
        /// </summary>
        public void SetCurRank(int rank, int curExp, int totalExp)
        {
            SetCurRank4001(rank, curExp, totalExp);

            RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type1(curRank);
        }

        /// <summary>
        /// Rank from the login reply (4001/4020): only the values are set, the rank quests are
        /// synced later.
        /// </summary>
        public void SetCurRank4001(int rank, int curExp, int totalExp)
        {
            curRank = rank;
            owner.CurExp = curExp;
            owner.TotalExp = totalExp;
        }
    }

    public const int MAX_MAP = 10;          // maps per mode (SelectMapControl_New.MAX_STAGE)
    public const float BOOSTER_RATE = 1.2f; // strength / tension booster items (413 / 414) for one battle

    static Player instance;

    public static Player Instance()
    {
        if (instance == null)
        {
            instance = new Player();
        }
        return instance;
    }

    public Inventory Inventory = new Inventory();
    public FishTank FishTanks = new FishTank();
    public AlbumQuest AlbumQuestInfo = new AlbumQuest();
    public RankManager rankMan;

    // balances
    public ObscuredInt Bucks;
    public ObscuredInt Coins;
    public ObscuredInt GotchaPoint;
    public ObscuredInt FriendPoint;
    public ObscuredInt GaPoint;
    private ObscuredInt tempBucks;
    private ObscuredInt tempCoins;

    // energy
    public ObscuredInt Energy;
    public int MaxEnergy = 30;
    public long EnergyTime;             // server time (ms) at which the next energy point arrives
    public long EnergyTimeServer;       // server time (ms) of the last energy sync (4000)
    public int EnergyReccoverMinute;    // minutes per energy point
    public bool CheckEnergy;
    public int VipEnergy;
    private System.DateTime energySyncUtc = System.DateTime.UtcNow;

    // hot time
    public long HotTimeEndTime;
    public int HotTimeOrgEnergy;
    public int HotTimeHotEnergy;
    public int HotTimeRareRatio;

    // exp and ranking
    public ObscuredFloat CurExp;
    public ObscuredFloat NextExp;
    public ObscuredFloat TotalExp;
    public bool IsLevelUp;
    public int WorldRanking;
    public int BeforeWorldRanking;
    public int BeforeTournamentRanking;

    // membership
    public bool IsVIP;
    public bool IsFreeVIP;
    public long VipEndTime;
    public long VipFreeEndTime;
    public int VipRemainDays;

    // ui state
    public string EquipCheckNickName;
    public bool IsShowQuestPreView;
    public bool IsShowEquipMentPreView;

    // item use flags: slot 0 reel (408), 1 peromon (409), 2 lucky (410)
    public bool UseReelItem;
    public bool UsePeromon;
    public bool UseLuckyItem;
    public bool UseOnePeromon;          // peromon applied to the current cast
    public bool UseOneLuckyItem;        // lucky item applied to the current cast
    public bool UseFiveColoredSand;     // item 411
    public bool UseLineCoating;         // item 412
    public bool UseStrengthBooster;     // item 413
    public bool UseTensionBooster;      // item 414
    public bool StrengthBooster;        // 413 spent for this battle
    public bool TensionBooster;         // 414 spent for this battle
    bool savedUseItem = false;
    bool savedUseReelItem;
    bool savedUsePeromon;
    bool savedUseLuckyItem;

    // battle
    public ObscuredFloat SetTheHookBarValue;
    public int TempPowerUpStr;
    public int TempUpgrade;
    public float PowerUpDistanceKeepTime;
    public int MaxReelType;             // bit per gacha reel owned
    public int PlusLimit;               // bonus to the line snap distance

    // store
    public int QuickItemPrice417;
    public int QuickItemPrice418;
    public int[] InstantFishTankUp = new int[10];

    // map state, by map index
    public int[] MapOpenState_Normal = new int[MAX_MAP];
    public int[] MapOpenState_Ex = new int[MAX_MAP];
    public int[] MapQuest_FishEA_Normal = new int[MAX_MAP];   // catches toward the current quest
    public int[] MapQuest_FishEA_Ex = new int[MAX_MAP];

    // map quest tables by mode (0 normal, 1 expert): quest id -> columns
    Dictionary<string, object>[] mapQuestTable;
    // quest ids of each map in order, by mode and map
    List<string>[][] mapQuestIDs;
    // quests cleared on each map (the current quest's position), by mode and map
    int[][] mapQuestStep = { new int[MAX_MAP], new int[MAX_MAP] };

    public Player()
    {
        rankMan = new RankManager(this);
    }

    public int Rank
    {
        get { return rankMan.CurRank; }
    }

    /// <summary>
    /// Levels 1 to 5.
    /// </summary>
    public bool IsBeginner
    {
        get { return Rank + 1 < 6; }
    }

    /// <summary>
    /// Balances from a reply that leave Bucks/Coins to be brought up to date; no other code moves
    /// them over later, so setting them updates the balance at once.
    /// </summary>
    public ObscuredInt GetTempBucks
    {
        get { return tempBucks; }
        set
        {
            tempBucks = value;
            Bucks = value;
        }
    }

    public ObscuredInt GetTempCoins
    {
        get { return tempCoins; }
        set
        {
            tempCoins = value;
            Coins = value;
        }
    }

    public bool IsTotalVIP
    {
        get { return IsVIP || IsFreeVIP; }
    }

    public int QuickItemCount417
    {
        get { return Inventory.GetItemCountFromID(417); }
        set { Inventory.SetItemData(417, value); }
    }

    public int QuickItemCount418
    {
        get { return Inventory.GetItemCountFromID(418); }
        set { Inventory.SetItemData(418, value); }
    }

    //------------------------------------------------------------------ energy

    /// <summary>
    /// Seconds since the last energy sync; setting it moves the sync moment.
    /// </summary>
    public float EnergyDeltaTime
    {
        get { return (float)(System.DateTime.UtcNow - energySyncUtc).TotalSeconds; }
        set { energySyncUtc = System.DateTime.UtcNow.AddSeconds(-value); }
    }

    /// <summary>
    /// Server time now in ms, from the last sync plus the time since; the local clock before any
    /// sync.
    /// </summary>
    long ServerNowMilliseconds()
    {
        if (EnergyTimeServer > 0)
        {
            return EnergyTimeServer + (long)(EnergyDeltaTime * 1000f);
        }
        return (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
    }

    /// <summary>
    /// Time left until the next energy point, "mm:ss".
    /// </summary>
    public string EnergyCheckTime
    {
        get
        {
            long remain = EnergyTime - ServerNowMilliseconds();
            if (remain <= 0)
            {
                remain = 0;
                AskRecoveredEnergy();
            }
            System.TimeSpan ts = System.TimeSpan.FromMilliseconds(remain);
            return string.Format("{0:D2}:{1:D2}", (int)ts.TotalMinutes, ts.Seconds);
        }
    }

    /// <summary>
    /// Once logged in (CheckEnergy), a countdown run out below the maximum means a point came in on
    /// the server: it is asked for once (4000), whose reply clears RF2UI_Control.bCheck_Energy and
    /// restarts the countdown.
    /// </summary>
    void AskRecoveredEnergy()
    {
        RF2UI_Control ui = RF2UI_Control.instance();
        if (!CheckEnergy || (int)Energy >= MaxEnergy || ui == null || ui.bCheck_Energy)
        {
            return;
        }
        ui.bCheck_Energy = true;
        ui.facebook_json.Energy_Sync();
    }

    /// <summary>
    /// Sets the "energy full" alarm (id 0) for the time the energy refills, or cancels it when the
    /// energy is full. Support.setAlarm only reaches the device on Android.
    /// </summary>
    public void SetEnergyAlarm()
    {
        int missing = MaxEnergy - (int)Energy;
        if (missing <= 0)
        {
            Support.cancelAlarm(0);
            return;
        }

        // Support.setAlarm sets nothing on the title screen, where the UI holding the alarm text
        // is not loaded yet. At boot GameMain still says Logo there; it says Title only after a
        // return from the lobby.
        if ((int)GameMain.Instance().CurrentScene <= (int)GameMain.SceneNum.Title)
        {
            return;
        }

        long toNext = EnergyTime - ServerNowMilliseconds();
        if (toNext < 0)
        {
            toNext = 0;
        }
        int seconds = (int)(toNext / 1000) + (missing - 1) * EnergyReccoverMinute * 60;

        Support.setAlarm(0, seconds, RF2UI_Control.instance().m_SourceTextData.GetAlarmMsg());
    }

    /// <summary>
    /// Extra named-fish chance (in percent points) while a hot time runs.
    /// </summary>
    public int GetRareRatio()
    {
        long now = (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
        if (HotTimeEndTime > now)
        {
            return HotTimeRareRatio;
        }
        return 0;
    }

    //------------------------------------------------------------------ balances

    /// <summary>
    /// True when the coins would stay at 0 or more after adding delta; nothing is changed.
    /// </summary>
    public bool Change_Coins_Check(int delta)
    {
        return (int)Coins + delta >= 0;
    }

    /// <summary>
    /// Tells whether the bucks would stay at 0 or more after delta; the server's reply changes them.
    /// </summary>
    public bool Change_Bucks(int delta)
    {
        return (int)Bucks + delta >= 0;
    }

    /// <summary>
    /// Fish grade pool (0 = E .. 6 = SS) for a rank, one grade per five ranks.
    /// </summary>
    public int GetGradePoint(int rank)
    {
        return System.Math.Max(0, System.Math.Min(rank / 5, 6));
    }

    //------------------------------------------------------------------ equipment and items

    public RodData GetEquippedRodData()
    {
        return Inventory.GetEquipRodData();
    }

    public LineData GetEquippedLineData()
    {
        return Inventory.GetEquipLineData();
    }

    public LureData GetEquippedLureData()
    {
        return Inventory.GetEquipLureData();
    }

    /// <summary>
    /// Strength: rod, lure and reel power, the temporary power-up of this battle, and the strength
    /// booster.
    /// </summary>
    public int Power
    {
        get
        {
            int power = TempPowerUpStr;
            RodData rod = GetEquippedRodData();
            LureData lure = GetEquippedLureData();
            ReelData reel = Inventory.GetEquipReelData();
            if (rod != null)
            {
                power += rod.power;
            }
            if (lure != null)
            {
                power += lure.powerPlus;
            }
            if (reel != null)
            {
                power += reel.powerPlus;
            }
            if (StrengthBooster)
            {
                power = Mathf.RoundToInt(power * BOOSTER_RATE);
            }
            return power;
        }
    }

    /// <summary>
    /// Highest line tension: line, lure and reel tension and the tension booster.
    /// </summary>
    public float Tension
    {
        get
        {
            float tension = 0f;
            LineData line = GetEquippedLineData();
            LureData lure = GetEquippedLureData();
            ReelData reel = Inventory.GetEquipReelData();
            if (line != null)
            {
                tension += line.tension;
            }
            if (lure != null)
            {
                tension += lure.tensionPlus;
            }
            if (reel != null)
            {
                tension += reel.tensionPlus;
            }
            if (TensionBooster)
            {
                tension *= BOOSTER_RATE;
            }
            return tension;
        }
    }

    public void SetItem(int itemID, int count)
    {
        Inventory.SetItemData(itemID, count);
    }

    public int RemoveItemFromID(int itemID, int count)
    {
        return Inventory.RemoveItemByID(itemID, count);
    }

    public int GetRemainLureCount(int lureID)
    {
        return Inventory.GetRemainLureCount(lureID);
    }

    /// <summary>
    /// Takes a sold rod or line out of the inventory list, so the list stays index-aligned with
    /// the grid the inventory screen shows.
    /// </summary>
    public void RemoveRodFromIndex(int index)
    {
        Inventory.RemoveRodFromIndex(index);
    }

    public void RemoveLineFromIndex(int index)
    {
        Inventory.RemoveLineFromIndex(index);
    }

    //------------------------------------------------------------------ item use state

    static string UseItemKey(int userIndex, int itemIndex)
    {
        return "UseItem_" + userIndex + "_" + itemIndex;
    }

    /// <summary>
    /// Stores the use flag of item slot itemIndex (0 reel, 1 peromon, 2 lucky) for this user, so
    /// it is back on the next login.
    /// </summary>
    public void ChangeUseItemState(int userIndex, int itemIndex, bool isUse)
    {
        PlayerPrefs.SetInt(UseItemKey(userIndex, itemIndex), isUse ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void LoadUseItemState(int userIndex)
    {
        UseReelItem = PlayerPrefs.GetInt(UseItemKey(userIndex, 0), 0) == 1;
        UsePeromon = PlayerPrefs.GetInt(UseItemKey(userIndex, 1), 0) == 1;
        UseLuckyItem = PlayerPrefs.GetInt(UseItemKey(userIndex, 2), 0) == 1;
    }

    /// <summary>
    /// Keeps the item choice aside and turns the items off (rival battles use none).
    /// </summary>
    public void SaveUseItem()
    {
        if (!savedUseItem)
        {
            savedUseReelItem = UseReelItem;
            savedUsePeromon = UsePeromon;
            savedUseLuckyItem = UseLuckyItem;
            savedUseItem = true;
        }
        UseReelItem = false;
        UsePeromon = false;
        UseLuckyItem = false;
    }

    /// <summary>
    /// Gives back the choice kept by SaveUseItem, if one is kept.
    /// </summary>
    public void RestoreUseItem()
    {
        if (!savedUseItem)
        {
            return;
        }
        UseReelItem = savedUseReelItem;
        UsePeromon = savedUsePeromon;
        UseLuckyItem = savedUseLuckyItem;
        savedUseItem = false;
    }

    //------------------------------------------------------------------ map quests
    // Data/MapQuest_N/Data (normal) and Data/MapQuest_E/Data (expert) are keyed by quest id, each
    // row a list of columns: 0 map index, 1 fish id, 2 catches needed, 3 reward count, 4 reward
    // kind, 6 + GlobalData.AppLanguage the description. A map's quests come in the order of
    // their ids.

    void LoadMapQuestTable()
    {
        if (mapQuestTable != null)
        {
            return;
        }
        mapQuestTable = new Dictionary<string, object>[2];
        mapQuestTable[0] = FileIO.Instance().loadJsonDataTxt("Data/MapQuest_N/Data");
        mapQuestTable[1] = FileIO.Instance().loadJsonDataTxt("Data/MapQuest_E/Data");
    }

    /// <summary>
    /// Lists the quests of every map from the tables and starts each map at its first quest with
    /// no catches; the server's quest states (SetMapQuestSyncValue) follow.
    /// </summary>
    public void SetMapQuestMaxCount()
    {
        LoadMapQuestTable();

        mapQuestIDs = new List<string>[2][];
        for (int mode = 0; mode < 2; mode++)
        {
            mapQuestIDs[mode] = new List<string>[MAX_MAP];
            for (int map = 0; map < MAX_MAP; map++)
            {
                mapQuestIDs[mode][map] = new List<string>();
                mapQuestStep[mode][map] = 0;
            }

            foreach (KeyValuePair<string, object> kv in mapQuestTable[mode])
            {
                List<object> row = kv.Value as List<object>;
                int map = System.Convert.ToInt32(row[0]);
                mapQuestIDs[mode][map].Add(kv.Key);
            }

            for (int map = 0; map < MAX_MAP; map++)
            {
                mapQuestIDs[mode][map].Sort((a, b) => long.Parse(a).CompareTo(long.Parse(b)));
            }
        }

        for (int map = 0; map < MAX_MAP; map++)
        {
            MapQuest_FishEA_Normal[map] = 0;
            MapQuest_FishEA_Ex[map] = 0;
        }
    }

    /// <summary>
    /// The server's current quest of one map: its id, the catches so far and the reward, which
    /// replaces the table's reward. Ids found in neither table are ignored.
    /// </summary>
    public void SetMapQuestSyncValue(int questID, int count, int rewardID, int rewardCount)
    {
        if (mapQuestIDs == null)
        {
            SetMapQuestMaxCount();
        }

        string key = questID.ToString();
        for (int mode = 0; mode < 2; mode++)
        {
            if (!mapQuestTable[mode].ContainsKey(key))
            {
                continue;
            }

            List<object> row = mapQuestTable[mode][key] as List<object>;
            int map = System.Convert.ToInt32(row[0]);
            row[3] = rewardCount;
            row[4] = rewardID;

            mapQuestStep[mode][map] = mapQuestIDs[mode][map].IndexOf(key);
            GetFishEA(mode)[map] = count;
            return;
        }
    }

    /// <summary>
    /// The reward of the current quest was taken: the map moves on to its next quest.
    /// </summary>
    public void SetMapQuestChange(int mapIndex, int mapMode)
    {
        if (mapQuestIDs == null)
        {
            SetMapQuestMaxCount();
        }

        if (mapQuestStep[mapMode][mapIndex] < GetMapQuestMax(mapIndex, mapMode))
        {
            mapQuestStep[mapMode][mapIndex]++;
        }
        GetFishEA(mapMode)[mapIndex] = 0;
    }

    int[] GetFishEA(int mapMode)
    {
        return (mapMode == 0) ? MapQuest_FishEA_Normal : MapQuest_FishEA_Ex;
    }

    int GetMapQuestMax(int mapIndex, int mapMode)
    {
        if (mapQuestIDs == null)
        {
            SetMapQuestMaxCount();
        }
        return mapQuestIDs[mapMode][mapIndex].Count;
    }

    /// <summary>
    /// Row of the map's current quest; the last quest once all are cleared, null for a map
    /// without quests.
    /// </summary>
    List<object> GetCurrentMapQuestRow(int mapIndex, int mapMode)
    {
        int max = GetMapQuestMax(mapIndex, mapMode);
        if (max == 0)
        {
            return null;
        }
        int step = System.Math.Min(mapQuestStep[mapMode][mapIndex], max - 1);
        return mapQuestTable[mapMode][mapQuestIDs[mapMode][mapIndex][step]] as List<object>;
    }

    /// <summary>
    /// One column of the map's current quest as text (see the table layout above).
    /// </summary>
    public string GetMapQuestData(int mapIndex, int column, int mapMode)
    {
        List<object> row = GetCurrentMapQuestRow(mapIndex, mapMode);
        if (row == null || column >= row.Count)
        {
            return string.Empty;
        }
        return row[column].ToString();
    }

    public int GetMapQuesRewardKind(int mapIndex, int mapMode)
    {
        return int.Parse(GetMapQuestData(mapIndex, 4, mapMode));
    }

    /// <summary>
    /// All quests of the map are cleared.
    /// </summary>
    public bool CheckMapQuestMax(int mapIndex, int mapMode)
    {
        return mapQuestStep[mapMode][mapIndex] >= GetMapQuestMax(mapIndex, mapMode);
    }

    /// <summary>
    /// The current quest has its catches, so its reward can be taken.
    /// </summary>
    public bool GetMapQuestFishState_Clear(int mapIndex, int mapMode)
    {
        if (CheckMapQuestMax(mapIndex, mapMode))
        {
            return false;
        }
        return GetFishEA(mapMode)[mapIndex] >= int.Parse(GetMapQuestData(mapIndex, 2, mapMode));
    }

    /// <summary>
    /// Catches of the current quest, " (3/10)", shown after its description.
    /// </summary>
    public string GetMapQuestFishState(int mapIndex, int mapMode)
    {
        return " (" + GetFishEA(mapMode)[mapIndex] + "/" + GetMapQuestData(mapIndex, 2, mapMode) + ")";
    }

    /// <summary>
    /// Quests of the map, "cleared/all"; with showCurrent, the number of the quest in progress
    /// instead of the cleared ones.
    /// </summary>
    public string GetMapQuestComplete(bool isExpert, int mapIndex, bool showCurrent)
    {
        int mapMode = isExpert ? 1 : 0;
        int max = GetMapQuestMax(mapIndex, mapMode);
        int step = mapQuestStep[mapMode][mapIndex];
        if (showCurrent)
        {
            step++;
        }
        if (step > max)
        {
            step = max;
        }
        return step + "/" + max;
    }

    /// <summary>
    /// Share of the map's quests cleared, 0 to 1.
    /// </summary>
    public float GetMapQuestComplete_Gauge(bool isExpert, int mapIndex)
    {
        int mapMode = isExpert ? 1 : 0;
        int max = GetMapQuestMax(mapIndex, mapMode);
        if (max == 0)
        {
            return 0f;
        }
        return System.Math.Min(mapQuestStep[mapMode][mapIndex], max) / (float)max;
    }

    //------------------------------------------------------------------ login

    /// <summary>
    /// Clears the account before a login fills it again: the inventory is reloaded from the item
    /// tables, the tank emptied and the battle state dropped.
    /// </summary>
    public void Reset()
    {
        Inventory.Reset();
        FishTanks = new FishTank();
        MaxReelType = 0;
        TempPowerUpStr = 0;
        StrengthBooster = false;
        TensionBooster = false;
        UseOnePeromon = false;
        UseOneLuckyItem = false;
        savedUseItem = false;
        IsLevelUp = false;
    }
}
