/*
 * Acts as the scene-wide store for app settings, session flags and the fish and catch-item tables,
 * reached through the cached Instance() lookup. Awake detects the platform and screen shape, then
 * parses three JSON tables into RawFishData arrays and, for fish, sorts their IDs into seven grade
 * pools from E to SS. The lookup methods read those arrays, either returning the shared rows or
 * filling a copy or the shared fishTemplet, so Awake and the inspector-assigned templates must be
 * in place first. The fishLocation text asset answers where a fish appears. Time formatting, map
 * ID encoding, login saving and profile-picture coroutines round out the shared helpers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

using CodeStage.AntiCheat.ObscuredTypes;

public class GlobalData : MonoBehaviour
{

    public bool IsLogEnable;
    public int checkFishID = 0;      // 낚시 도감 초기 선택 어종

    //Facebook
    private string facebookID = "-1";
    private string facebookNAME = string.Empty;

    private string mIDFA = string.Empty;

    // Android Server Constant
    public static string[] langStrPath = new string[] { "Kr", "En", "Cs", "Ct", "Ja", "De", "Fr"
        , "Es", "Pt", "Ru" };
    /// <summary>
    /// Holds the same ten languages in the same order as langStrPath, so one index selects both a
    /// resource path suffix and a language code.
    /// </summary>
    public static string[] LangCode = { "KO", "EN", "CS", "CT", "JA", "DE", "FR", "ES", "PT", "RU" };


    public static string[] SERVER_IP = { "203.0.113.10", "203.0.113.10", "203.0.113.10" };

    //***** Globals       ****//
    public static int AppLanguage = 1;
    public static string AppBaseLanguage = "1_en";
    public static string AppContryCode = string.Empty;
    public static string Str_Server_Ip = string.Empty;

    public static int BuildServerKind;		// 0 : dev, 1 : stage, 2 : live

    /// <summary>
    /// FreeVersion does not read this inspector field; it returns bFreeVersion, which Awake sets.
    /// </summary>
    public bool FREEVERSION;
    public bool isFirstSelectMap = true;    //By default first selection the "Ocean"
    public int TempAquaFish = -1;
    public bool ResultAniOn = true;        // 나잡았다 에니메이션 작동 할지 말지 여부   
    public float TESTFLICKRATIO = 0.01f;
    public float TESTFLICKTIME = 180f;
    public TextAsset fishLocation; // 지역별 어류 정보 데이터
    /// <summary>
    /// Default purchase amount returned by LureBuyAmount until something sets it.
    /// </summary>
    private int m_iLureBuyAmount = 50;

    // instance
    public FishData[] catchItemList;// 물고기 잡은 씬에서의 낚은 물고기 목록
    public FishData[] catchItemDataList;	// 물고기 잡은 씬에서의 낚은 물고기 데이터
    // instance

    public RawFishData[] fishObjectList2;
    /// <summary>
    /// Filled by loadCatchItemPrefebs in Awake, one entry per JSON key, in the dictionary's
    /// enumeration order.
    /// </summary>
    public RawFishData[] catchItemList2;
    /// <summary>
    /// Filled by loadCatchItemDataPrefebs in Awake; GetCatchItemDataFromIndex caps lookups at
    /// position 6.
    /// </summary>
    public RawFishData[] catchItemDataList2;

    /// <summary>
    /// GetFishDataFromID and GetCatchItemFromIndex instantiate copies of fishTemplet, while
    /// GetFishDataOriginal overwrites it in place, so it must be assigned before any of them runs.
    /// </summary>
    public FishData fishTemplet;
    public RodData rodTemplet;
    public LineData lineTemplet;
    public LureData lureTemplet;
    public ItemData itemTemplet;

    /// <summary>
    /// Awake picks 0 for iPhone and the editor, 1 for other iOS devices, 2 for Android and 3 for
    /// iPad, then sets 2 on every platform under the test constants.
    /// </summary>
    private int deviceModel;                // 플랫폼 타입
    /// <summary>
    /// Awake sets this to 1 on Android and other platforms; on iOS it keeps its default of 0.
    /// </summary>
    private int generation;                    // 세대

    private bool bFreeVersion;
    private bool checkStart = false;        // 패킷 처리 했는지 여부
    private bool checkDailyGift = false;    // 일일 보상 과거리스트에 갔다 왔는지 확인
    private int auth = -1;                    // SNS에 연동된 계정

    private int userIndexID = -1;            // 서비스 인덱스 유저 컨텐츠 관련
    private int syncBucks = 0;              // 게임방에서 동기화 해야할 벅스
    float fAsRatio = 0f;                    // kikin 시간에 a/s 가는 비율
    bool bExcetion = false;                // 예외 처리인가	
    private bool bCheckDailyGift;
    private bool bCheckBucksSync_MainUI;
    private bool bPopupNetworkTimeOut;

    private int m_iServer_State_Ad;            // server state
    private int m_iServer_State_check_Step;    // check server client version step
    private int m_iServer_FBState_Ad;        // facebook check free bucks

    private float fTStoreRatio = 1f;        // 티스토어 할인

    public bool bLaunchFacebook = false;
    public bool bLaunchWebLink = false;
    public bool bLaunchPlayHeaven = false;

    private bool bShowDailyBonusEvent;

    public string IosReceiptData;

    public int login_SocialType;
    public string login_SocialAccount;
    public string login_SocialID;

    /// <summary>
    /// Seven grade pools, E through SS, matching levels 0 to 6; AddFishList fills them while the
    /// fish table loads, and GetFishFromGrade and GetFishListDailyAlbum read them.
    /// </summary>
    private ArrayList fishList_E = new ArrayList();
    private ArrayList fishList_D = new ArrayList();
    private ArrayList fishList_C = new ArrayList();
    private ArrayList fishList_B = new ArrayList();
    private ArrayList fishList_A = new ArrayList();
    private ArrayList fishList_S = new ArrayList();
    private ArrayList fishList_SS = new ArrayList();

    // *** map 정보 ***
    // normal_fish_map_ID_mapIndex
    // ex_fish_map_ID_mapIndex
    public static int[] mapFishID_Normal_1_all = { 000, 001, 002, 007, 008, 018, 025, 032, 037, 038, 050, 051, 062, 064, 700 };
    /// <summary>
    /// Each Ex list repeats its Normal list in the same order, then inserts three IDs in the 500s
    /// before the closing 700 and adds 701.
    /// </summary>
    public static int[] mapFishID_Ex_1_all = { 000, 001, 002, 007, 008, 018, 025, 032, 037, 038, 050, 051, 062, 064, 501, 508, 514, 700, 701 };

    public static int[] mapFishID_Normal_2_all = { 000, 003, 004, 005, 006, 007, 009, 010, 019, 029, 033, 039, 040, 052, 053, 064, 066, 700 };
    public static int[] mapFishID_Ex_2_all = { 000, 003, 004, 005, 006, 007, 009, 010, 019, 029, 033, 039, 040, 052, 053, 064, 066, 502, 509, 515, 700, 701 };

    public static int[] mapFishID_Normal_3_all = { 000, 002, 011, 012, 013, 023, 024, 031, 034, 041, 045, 054, 055, 065, 067, 700 };
    public static int[] mapFishID_Ex_3_all = { 000, 002, 011, 012, 013, 023, 024, 031, 034, 041, 045, 054, 055, 065, 067, 503, 510, 516, 700, 701 };

    public static int[] mapFishID_Normal_4_all = { 000, 003, 004, 008, 014, 015, 016, 017, 025, 035, 046, 047, 052, 056, 066, 068, 700 };
    public static int[] mapFishID_Ex_4_all = { 000, 003, 004, 008, 014, 015, 016, 017, 025, 035, 046, 047, 052, 056, 066, 068, 504, 511, 517, 700, 701 };

    public static int[] mapFishID_Normal_5_all = { 000, 005, 006, 009, 010, 020, 021, 022, 026, 027, 036, 038, 048, 049, 057, 067, 069, 700 };
    public static int[] mapFishID_Ex_5_all = { 000, 005, 006, 009, 010, 020, 021, 022, 026, 027, 036, 038, 048, 049, 057, 067, 069, 505, 512, 518, 700, 701 };

    public static int[] mapFishID_Normal_6_all = { 000, 011, 012, 015, 016, 017, 028, 029, 030, 031, 040, 047, 056, 058, 059, 062, 068, 700 };
    public static int[] mapFishID_Ex_6_all = { 000, 011, 012, 015, 016, 017, 028, 029, 030, 031, 040, 047, 056, 058, 059, 062, 068, 506, 513, 519, 700, 701 };

    public static int[] mapFishID_Normal_7_all = { 000, 013, 014, 020, 021, 022, 026, 028, 042, 043, 044, 060, 061, 063, 069, 700 };
    public static int[] mapFishID_Ex_7_all = { 000, 013, 014, 020, 021, 022, 026, 028, 042, 043, 044, 060, 061, 063, 069, 507, 520, 500, 700, 701 };

    public static int[] mapFishID_Normal_8_all = { 000, 001, 019, 024, 030, 033, 035, 037, 041, 043, 045, 048, 050, 053, 055, 058, 060, 063, 070, 071, 072, 700 };
    public static int[] mapFishID_Ex_8_all = { 000, 001, 019, 024, 030, 033, 035, 037, 041, 043, 045, 048, 050, 053, 055, 058, 060, 063, 070, 071, 072, 521, 522, 523, 700, 701 };

    public static int[] mapFishID_Normal_9_all = { 000, 018, 023, 027, 032, 034, 036, 039, 042, 044, 046, 049, 051, 054, 057, 059, 061, 065, 073, 074, 075, 700 };
    public static int[] mapFishID_Ex_9_all = { 000, 018, 023, 027, 032, 034, 036, 039, 042, 044, 046, 049, 051, 054, 057, 059, 061, 065, 073, 074, 075, 524, 525, 526, 700, 701 };

    public static int[] mapFishID_Normal_10_all = { 000, 070, 071, 072, 073, 074, 075, 076, 077, 078, 079, 080, 081, 082, 083, 084, 085, 086, 087, 700 };
    public static int[] mapFishID_Ex_10_all = { 000, 070, 071, 072, 073, 074, 075, 076, 077, 078, 079, 080, 081, 082, 083, 084, 085, 086, 087, 527, 528, 529, 700, 701 };

    /// <summary>
    /// Cached by Instance() after the first scene search and cleared in OnDestroy, so the next call
    /// searches the scene again.
    /// </summary>
    private static GlobalData inst = null;

    /// <summary>
    /// Searches the scene only while the cache is null; if no GlobalData exists, it returns null,
    /// and each later call searches again.
    /// </summary>
    public static GlobalData Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(GlobalData)) as GlobalData;
        }
        return inst;
    }

    public int LureBuyAmount
    {
        get { return m_iLureBuyAmount; }
        set { m_iLureBuyAmount = value; }
    }

    public bool IsShowDailyBonusEvent
    {
        get { return bShowDailyBonusEvent; }
        set { bShowDailyBonusEvent = value; }
    }

    public int ServerStateStep
    {
        get { return m_iServer_State_check_Step; }
        set { m_iServer_State_check_Step = value; }
    }

    /// <summary>
    /// Reads and writes the same field as the server ad state, m_iServer_State_Ad.
    /// </summary>
    public int ShareON
    {
        get { return m_iServer_State_Ad; }
        set { m_iServer_State_Ad = value; }
    }

    public int ServerFBStateAD
    {
        get { return m_iServer_FBState_Ad; }
        set { m_iServer_FBState_Ad = value; }
    }

    public int ServerVersion { get; set; }

    public string FACEBOOKID { get { return facebookID; } set { facebookID = value; } }
    public string FACEBOOKNAME { get { return facebookNAME; } set { facebookNAME = value; } }

    public string RF2IDFA { get { return mIDFA; } set { mIDFA = value; } }

    public bool IsCheckDailyGift
    {
        get { return bCheckDailyGift; }
        set { bCheckDailyGift = value; }
    }

    public bool IsCheckBucksSync_MainUI
    {
        get { return bCheckBucksSync_MainUI; }
        set { bCheckBucksSync_MainUI = value; }
    }

    public bool IsPopupNetworkTimeOut
    {
        get { return bPopupNetworkTimeOut; }
        set { bPopupNetworkTimeOut = value; }
    }

    // Deivce Model
    public int DeviceModel
    {
        get { return deviceModel; }
    }

    // 유저 Generation
    public int Generation
    {
        get { return generation; }
    }

    /// <summary>
    /// Returns bFreeVersion, which Awake sets, not the public FREEVERSION field.
    /// </summary>
    public bool FreeVersion
    {
        get { return bFreeVersion; }
    }

    public int Authentication
    {
        get { return auth; }
        set { auth = value; }
    }

    public bool CheckStart
    {
        get { return checkStart; }
        set { checkStart = value; }
    }

    public bool CheckDailyGift
    {
        get { return checkDailyGift; }
        set { checkDailyGift = value; }
    }

    public int UserIndexID
    {
        get { return userIndexID; }
        set { userIndexID = value; }
    }

    public int SyncBucks
    {
        get { return syncBucks; }
        set { syncBucks = value; }
    }

    /// <summary>
    /// Screen width divided by height, times 1.5, computed once in Awake; for example, 768x1024
    /// gives 0.75 × 1.5 = 1.125.
    /// </summary>
    public float AsRatio
    {
        get { return fAsRatio; }
    }

    public bool Excetion
    {
        get { return bExcetion; }
    }

    public float TStoreRatio
    {
        get { return fTStoreRatio; }
    }

    /// <summary>
    /// Platform detection and screen checks come first, then the three table loads. The fish table
    /// must load here because it also fills the grade pools, and every lookup method depends on
    /// these arrays.
    /// </summary>
    void Awake()
    {
        // SystemInfo.deviceModel is compared by exact string, so any iOS model string other than
        // exactly "iPhone" or "iPad" takes the last branch.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (SystemInfo.deviceModel == "iPhone")
            {
                deviceModel = 0;
            }
            else if (SystemInfo.deviceModel == "iPad")
            {
                deviceModel = 3;
            }
            else // ipod
            {
                deviceModel = 1;
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            deviceModel = 2;
            generation = 1;
        }
        else
        {
            deviceModel = 0;	// 테스트 ( 에디터 )
            generation = 1;		// 테스트
        }

        // Requests 45 frames per second for the whole application; Unity applies this globally.
        Application.targetFrameRate = 45;


        fAsRatio = (float)Screen.width / (float)Screen.height;
        fAsRatio *= 1.5f;
        // bExcetion is false only for an exact 768x1024 screen; any other size, including the
        // rotated 1024x768, sets it true.
        if (Screen.width == 768 && Screen.height == 1024)
            bExcetion = false;
        else
            bExcetion = true;

        // Test Client Constant....
        deviceModel = 2;
        bFreeVersion = true;
        ResultAniOn = true;

        // 프리팹 초기화
        loadFishPrefebs();
        loadCatchItemDataPrefebs();
        loadCatchItemPrefebs();

        // Runs after all three tables are parsed, so assets loaded only for parsing can be
        // released.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Reads three consecutive list entries starting at offset as x, y and z floats; callers then
    /// advance their offset by 3 themselves.
    /// </summary>
    Vector3 getListDataPos(List<object> list, int offset)
    {
        return new Vector3(float.Parse(list[offset].ToString()),
            float.Parse(list[offset + 1].ToString()), float.Parse(list[offset + 2].ToString()));
    }


    /// <summary>
    /// IDs of 700 and above never enter a grade pool, and a level outside 0 to 6 matches no branch,
    /// so the ID is dropped.
    /// </summary>
    void AddFishList(int level, int fID)
    {
        if (fID >= 700) return;

        if (level == 0)
            fishList_E.Add(fID);
        else if (level == 1)
            fishList_D.Add(fID);
        else if (level == 2)
            fishList_C.Add(fID);
        else if (level == 3)
            fishList_B.Add(fID);
        else if (level == 4)
            fishList_A.Add(fID);
        else if (level == 5)
            fishList_S.Add(fID);
        else if (level == 6)
            fishList_SS.Add(fID);
    }

    /// <summary>
    /// Copies the pool for grade lv into an int array and picks one ID from it with ExtRandom. The
    /// pool is not changed, so the same ID can be drawn again.
    /// </summary>
    public int GetFishFromGrade(int lv)
    {
        int intFish = 0;
        // Only lv from 0 to 6 fills this array; any other value leaves it null when it is handed
        // to Choice.
        int[] areaFish = null;
        if (lv == 0)
        {
            areaFish = new int[fishList_E.Count];
            fishList_E.CopyTo(areaFish);
        }
        else if (lv == 1)
        {
            areaFish = new int[fishList_D.Count];
            fishList_D.CopyTo(areaFish);
        }
        else if (lv == 2)
        {
            areaFish = new int[fishList_C.Count];
            fishList_C.CopyTo(areaFish);
        }
        else if (lv == 3)
        {
            areaFish = new int[fishList_B.Count];
            fishList_B.CopyTo(areaFish);
        }
        else if (lv == 4)
        {
            areaFish = new int[fishList_A.Count];
            fishList_A.CopyTo(areaFish);
        }
        else if (lv == 5)
        {
            areaFish = new int[fishList_S.Count];
            fishList_S.CopyTo(areaFish);
        }
        else if (lv == 6)
        {
            areaFish = new int[fishList_SS.Count];
            fishList_SS.CopyTo(areaFish);
        }

        intFish = ExtRandom<int>.Choice(areaFish);

        return intFish;
    }

    /// <summary>
    /// Builds a new list that joins up to three adjacent grade pools. Levels 0 to 2 take every
    /// grade from E up to the level, and levels 3 to 6 take the level and the two grades below it.
    /// Any other level returns an empty list.
    /// </summary>
    public ArrayList GetFishListDailyAlbum(int level)
    {
        ArrayList fishList = new ArrayList();

        if (level == 0)
        {
            for (int i = 0; i < fishList_E.Count; i++)
            fishList.Add(fishList_E[i]);
        }
        else if (level == 1)
        {
            for (int i = 0; i < fishList_E.Count; i++)
                fishList.Add(fishList_E[i]);
            for (int i = 0; i < fishList_D.Count; i++)
                fishList.Add(fishList_D[i]);
        }
        else if (level == 2)
        {
            for (int i = 0; i < fishList_E.Count; i++)
                fishList.Add(fishList_E[i]);
            for (int i = 0; i < fishList_D.Count; i++)
                fishList.Add(fishList_D[i]);
            for (int i = 0; i < fishList_C.Count; i++)
                fishList.Add(fishList_C[i]);
        }
        else if (level == 3)
        {
            // For example, level 3 joins D, C and B; E is left out from this level upward.
            for (int i = 0; i < fishList_D.Count; i++)
                fishList.Add(fishList_D[i]);
            for (int i = 0; i < fishList_C.Count; i++)
                fishList.Add(fishList_C[i]);
            for (int i = 0; i < fishList_B.Count; i++)
                fishList.Add(fishList_B[i]);
        }
        else if (level == 4)
        {
            for (int i = 0; i < fishList_C.Count; i++)
                fishList.Add(fishList_C[i]);
            for (int i = 0; i < fishList_B.Count; i++)
                fishList.Add(fishList_B[i]);
            for (int i = 0; i < fishList_A.Count; i++)
                fishList.Add(fishList_A[i]);
        }
        else if (level == 5)
        {
            for (int i = 0; i < fishList_B.Count; i++)
                fishList.Add(fishList_B[i]);
            for (int i = 0; i < fishList_A.Count; i++)
                fishList.Add(fishList_A[i]);
            for (int i = 0; i < fishList_S.Count; i++)
                fishList.Add(fishList_S[i]);
        }
        else if (level == 6)
        {
            for (int i = 0; i < fishList_A.Count; i++)
                fishList.Add(fishList_A[i]);
            for (int i = 0; i < fishList_S.Count; i++)
                fishList.Add(fishList_S[i]);
            for (int i = 0; i < fishList_SS.Count; i++)
                fishList.Add(fishList_SS[i]);
        }
        return fishList;
    }

    /// <summary>
    /// Each JSON key is a fish ID, and each value is a flat list in a fixed order: index, level,
    /// str, ccStr, hp, baseSize, priceRatio, recover, speed, guard, scale, name, then five xyz
    /// triples and two daily values. That is 29 entries in all.
    /// </summary>
    void loadFishPrefebs()
    {
        // The array is sized from the dictionary count, and kCount advances once per entry, so
        // every slot is filled in enumeration order.
        Dictionary<string, object> jsonDictionary = FileIO.Instance().loadJsonDataTxt("Data/ItemData/Fish");

        fishObjectList2 = new RawFishData[jsonDictionary.Count];

        int kCount = 0;
        foreach (KeyValuePair<string, object> kvp in jsonDictionary)
        {
            List<object> intermediateList = kvp.Value as List<object>;

            int Offset = 0;

            fishObjectList2[kCount] = new RawFishData();

            fishObjectList2[kCount].id = Convert.ToInt32(kvp.Key);
            fishObjectList2[kCount].index = Convert.ToInt32(intermediateList[Offset++]);
            fishObjectList2[kCount].level = Convert.ToInt32(intermediateList[Offset++]);
            // Registers the fish in its grade pool as soon as its level is known; IDs from 700 up
            // are skipped there.
            AddFishList((int)fishObjectList2[kCount].level, (int)fishObjectList2[kCount].id);
            fishObjectList2[kCount].str = float.Parse(intermediateList[Offset++].ToString());
            fishObjectList2[kCount].ccStr = float.Parse(intermediateList[Offset++].ToString());
            fishObjectList2[kCount].hp = float.Parse(intermediateList[Offset++].ToString());
            fishObjectList2[kCount].baseSize = float.Parse(intermediateList[Offset++].ToString());
            // The stored size is half the table value; for example, 3.0 in the file becomes 1.5,
            // and GetGrade compares catches against this halved size.
            fishObjectList2[kCount].baseSize /= 2.0f;

            fishObjectList2[kCount].priceRatio = float.Parse(intermediateList[Offset++].ToString());
            // The stored price ratio is double the table value; for example, 0.6 in the file
            // becomes 1.2.
            fishObjectList2[kCount].priceRatio *= 2.0f;

            fishObjectList2[kCount].recover = float.Parse(intermediateList[Offset++].ToString());
            fishObjectList2[kCount].speed = float.Parse(intermediateList[Offset++].ToString());
            fishObjectList2[kCount].guard = float.Parse(intermediateList[Offset++].ToString());
            fishObjectList2[kCount].scale = float.Parse(intermediateList[Offset++].ToString());
            fishObjectList2[kCount].name = intermediateList[Offset++].ToString();
            // The prefab path is the bare name, unlike catch items, which get a folder prefix.
            fishObjectList2[kCount].prefabPath = fishObjectList2[kCount].name;
            // The five vectors take positions 12 to 26, three entries each, so the offset must
            // move by exactly 3 after each one.
            fishObjectList2[kCount].preViewRotation = getListDataPos(intermediateList, Offset);
            Offset += 3;
            fishObjectList2[kCount].preViewScale = getListDataPos(intermediateList, Offset);
            Offset += 3;
            fishObjectList2[kCount].fishAlbumPosition = getListDataPos(intermediateList, Offset);
            Offset += 3;
            fishObjectList2[kCount].fishAlbumRotation = getListDataPos(intermediateList, Offset);
            Offset += 3;
            fishObjectList2[kCount].fishAlbumScale = getListDataPos(intermediateList, Offset);
            Offset += 3;

            // The daily values sit at positions 27 and 28, after the last vector.
            fishObjectList2[kCount].dailyRType = Convert.ToInt32(intermediateList[Offset++]);
            fishObjectList2[kCount].dailyRVaule = Convert.ToInt32(intermediateList[Offset++]);

            kCount++;
        }
    }

    /// <summary>
    /// Reads the same row layout as the fish table but keeps only index, level, str, ccStr, hp and
    /// scale. These rows are not added to the grade pools.
    /// </summary>
    void loadCatchItemDataPrefebs()
    {
        Dictionary<string, object> jsonDictionary = FileIO.Instance().loadJsonDataTxt("Data/ItemData/CatchItemdata");

        catchItemDataList2 = new RawFishData[jsonDictionary.Count];

        int kCount = 0;
        foreach (KeyValuePair<string, object> kvp in jsonDictionary)
        {
            List<object> intermediateList = kvp.Value as List<object>;

            int Offset = 0;

            catchItemDataList2[kCount] = new RawFishData();

            catchItemDataList2[kCount].id = Convert.ToInt32(kvp.Key);
            catchItemDataList2[kCount].index = Convert.ToInt32(intermediateList[Offset++]);
            catchItemDataList2[kCount].level = Convert.ToInt32(intermediateList[Offset++]);
            catchItemDataList2[kCount].str = float.Parse(intermediateList[Offset++].ToString());
            catchItemDataList2[kCount].ccStr = float.Parse(intermediateList[Offset++].ToString());
            catchItemDataList2[kCount].hp = float.Parse(intermediateList[Offset++].ToString());

            Offset += 5;	// 나머지 안 쓰는 데이터는 패스.

            // After the skip, the offset is 10, the same position scale has in the fish rows.
            catchItemDataList2[kCount].scale = float.Parse(intermediateList[Offset++].ToString());
            kCount++;
        }
    }

    /// <summary>
    /// Keeps index, scale and name from each row; index is at position 0, and skipping 9 puts scale
    /// at position 10 and name at 11.
    /// </summary>
    void loadCatchItemPrefebs()
    {
        Dictionary<string, object> jsonDictionary = FileIO.Instance().loadJsonDataTxt("Data/ItemData/CatchItem");

        catchItemList2 = new RawFishData[jsonDictionary.Count];

        int kCount = 0;
        foreach (KeyValuePair<string, object> kvp in jsonDictionary)
        {
            List<object> intermediateList = kvp.Value as List<object>;

            int Offset = 0;

            catchItemList2[kCount] = new RawFishData();

            catchItemList2[kCount].id = Convert.ToInt32(kvp.Key);
            catchItemList2[kCount].index = Convert.ToInt32(intermediateList[Offset++]);
            Offset += 9;
            catchItemList2[kCount].scale = float.Parse(intermediateList[Offset++].ToString());

            catchItemList2[kCount].name = intermediateList[Offset++].ToString();
            // For example, the name "Boot" gives the path prefabs/CatchItem_prefab/Boot.
            catchItemList2[kCount].prefabPath = "prefabs/CatchItem_prefab/" + catchItemList2[kCount].name;

            kCount++;
        }
    }

    /// <summary>
    /// Clearing inst lets Instance() find a replacement GlobalData in a later scene instead of
    /// keeping a reference to this destroyed one.
    /// </summary>
    void OnDestroy()
    {
        AssetBundleMgr.DestroyBundle();
        inst = null;
    }

    /// <summary>
    /// Scans for the first row whose id matches, then returns a new instantiated copy of
    /// fishTemplet filled from that row and named after the fish. Each call creates another object;
    /// an unknown id returns null.
    /// </summary>
    public FishData GetFishDataFromID(int id)
    {
        for (int i = 0; i < fishObjectList2.Length; i++)
        {
            if (id == fishObjectList2[i].id)
            {
                FishData fish = Instantiate(fishTemplet) as FishData;
                fishObjectList2[i].CloneData(fish);

                fish.name = fishObjectList2[i].name;
                return fish;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the shared parsed row itself, not a copy, so any changes to it are seen by every
    /// later lookup.
    /// </summary>
    public RawFishData GetFishLoadPathFromID(int id)
    {
        for (int i = 0; i < fishObjectList2.Length; i++)
        {
            if (id == fishObjectList2[i].id)
            {
                return fishObjectList2[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Fills the shared fishTemplet in place and returns it. Every caller gets the same object, and
    /// it holds whichever fish was requested last.
    /// </summary>
    public FishData GetFishDataOriginal(int id)
    {
        for (int i = 0; i < fishObjectList2.Length; i++)
        {
            if (id == fishObjectList2[i].id)
            {
                fishObjectList2[i].CloneData(fishTemplet);
                return fishTemplet;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks first for a row whose index field equals the argument.
    /// </summary>
    public RawFishData GetFishDataFromIndex(int index)
    {
        for (int i = 0; i < fishObjectList2.Length; i++)
        {
            if (fishObjectList2[i].index == index)
            {
                return fishObjectList2[i];
            }
        }
        // With no match, the argument is used as an array position instead; a value outside 0 to
        // Length-1 throws IndexOutOfRangeException.
        return fishObjectList2[index];
    }

    public RawFishData GetCatchItemDataFromIndex(int index)
    {
        // Any index above 6 reads position 6; negative values are not clamped.
        if (index > 6) index = 6;
        return catchItemDataList2[index];
    }

    public RawFishData GetCatchItemFromIndexID(int index)
    {
        return catchItemList2[index];
    }

    /// <summary>
    /// The name is zero-padded to two digits; for example, index 3 gives "catchItem03".
    /// </summary>
    public FishData GetCatchItemFromIndex(int index)
    {
        FishData catchItem = Instantiate(fishTemplet) as FishData;
        catchItemList2[index].CloneData(catchItem);
        catchItem.name = "catchItem" + index.ToString("00");
        return catchItem;
    }

    // 어류가 나타나는 지역
    public string[] GetFishAppearPlaces(int idx)
    {
        string[] names = new string[2];
        // Each line of fishLocation is "fishID,mapID,mapID,...". Codes 99, 98 and 97 end the scan,
        // map IDs below 100 are day stages and IDs from 100 up are night stages.
        string[] strs = fishLocation.text.Split('\n');
        // maxStage sizes both flag arrays, so a day ID of maxStage or more, or a night ID of 100 +
        // maxStage or more, throws IndexOutOfRangeException.
        int maxStage = RF2UI_Control.instance().selectMapControl.MAX_STAGE;
        bool[] dayFish = new bool[maxStage];
        bool[] nightFish = new bool[maxStage];

        int isAnyTime = 0;
        int getMapID = 0;
        for (int i = 0; i < strs.Length; i++)
        {
            string[] maps = strs[i].Split(',');
            // Only the first line whose leading number equals idx is used; the break after the
            // inner loop stops the search.
            if (int.Parse(maps[0].ToString()) == idx)
            {
                for (int j = 1; j < maps.Length; j++)
                {
                    getMapID = int.Parse(maps[j].ToString());
                    // These codes stop reading the rest of the line, so map IDs listed after them
                    // are ignored.
                    if (getMapID == 99)
                    {
                        isAnyTime = 1;
                        break;
                    }
                    else if (getMapID == 98)
                    {
                        isAnyTime = 2;
                        break;
                    }
                    else if (getMapID == 97)
                    {
                        isAnyTime = 3;
                        break;
                    }
                    else
                    {
                        // For example, the line "12,3,103" sets dayFish[3] and nightFish[3], so
                        // stage 3 counts as both.
                        if (getMapID < 100)
                            dayFish[getMapID] = true;
                        else
                            nightFish[getMapID - 100] = true;
                    }
                }
                break;
            }
        }

        names[0] = string.Empty;
        names[1] = string.Empty;
        // Code 99 shows the plain any-place text, 98 adds mode name 1 in parentheses, and 97 adds
        // mode name 0.
        if (isAnyTime > 0)
        {
            names[0] = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(18);
            names[1] = string.Empty;
            if (isAnyTime == 2)
            {
                names[0] += " (" + RF2UI_Control.instance().m_SourceTextData.GetModeName(1) + ")";
            }
            else if (isAnyTime == 3)
            {
                names[0] += " (" + RF2UI_Control.instance().m_SourceTextData.GetModeName(0) + ")";
            }
        }
        else
        {
            // Walks stages in ascending order and fills at most two names. A stage with both flags
            // uses its plain name, and a day-only or night-only stage uses the name for mode 0 or
            // 1; further stages are dropped.
            for (int i = 0, held = 0; (i < maxStage && held < 2); i++)
            {
                // both
                if (dayFish[i] && nightFish[i])
                {
                    names[held] = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(i);
                    held++;
                }
                // day only
                else if (dayFish[i] && !nightFish[i])
                {
                    names[held] = RF2UI_Control.instance().m_SourceTextData.Get_MapName(i, 0);
                    held++;
                }
                else if (!dayFish[i] && nightFish[i])
                {
                    names[held] = RF2UI_Control.instance().m_SourceTextData.Get_MapName(i, 1);
                    held++;
                }
            }
        }
        return names;
    }

    // 어류가 나타나는 지역
    public ArrayList GetFishAppearMap(int idx)
    {
        // Returns the map IDs from the fish's line as listed. It stops after the first 99, 98 or
        // 97, which is included, and returns an empty list when no line matches.
        ArrayList appearMap = new ArrayList();
        string[] strs = fishLocation.text.Split('\n');

        int getMapID = 0;
        for (int i = 0; i < strs.Length; i++)
        {
            string[] maps = strs[i].Split(',');
            if (int.Parse(maps[0].ToString()) == idx)
            {
                for (int j = 1; j < maps.Length; j++)
                {
                    getMapID = int.Parse(maps[j].ToString());
                    if (getMapID == 99)
                    {
                        appearMap.Add(99);
                        break;
                    }
                    else if (getMapID == 98)
                    {
                        appearMap.Add(98);
                        break;
                    }
                    else if (getMapID == 97)
                    {
                        appearMap.Add(97);
                        break;
                    }
                    else
                    {
                        appearMap.Add(getMapID);
                    }
                }
                break;
            }
        }
        return appearMap;
    }

    #region
    /// <summary>
    /// Returns true on the first map entry that matches. A fish with no line, or with no matching
    /// entry, returns false.
    /// </summary>
    public bool IsAppearFishInMap(int fishID, int mapIndex)
    {
        string[] strs = fishLocation.text.Split('\n');

        int getMapID = 0;
        for (int i = 0; i < strs.Length; i++)
        {
            string[] maps = strs[i].Split(',');
            getMapID = 0;
            if (int.Parse(maps[0].ToString()) == fishID)
            {
                for (int j = 1; j < maps.Length; j++)
                {
                    getMapID = int.Parse(maps[j].ToString());
                    if (getMapID == 99)
                        return true;

                    // Code 98 matches any mapIndex above 100, which is the night range of
                    // GetMapID; mapIndex exactly 100 matches neither 98 nor 97.
                    if ((getMapID == 98) && (mapIndex > 100))
                        return true;

                    // Code 97 matches any mapIndex below 100, the day range.
                    if ((getMapID == 97) && (mapIndex < 100))
                        return true;

                    // Plain entries must equal mapIndex exactly, so a day entry 3 does not match
                    // night map 103.
                    if (getMapID == mapIndex)
                        return true;
                }
                break;
            }
        }
        return false;
    }
    #endregion

    #region
    // 어류가 나타나는 지역
    public string GetFishAppearPlacesName(int idx)
    {
        string region = string.Empty;
        // idx 0 skips the file and returns the any-place text.
        if (idx == 0)
        {
            region = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(18);
            return region;
        }

        string[] strs = fishLocation.text.Split('\n');
        int mapID = 0;

        for (int i = 1; i < strs.Length; i++)	// 첫번째 인덱스는 아이템 명
        {
            string[] maps = strs[i].Split(',');
            if (int.Parse(maps[0].ToString()) == idx)
            {
                // A single entry of 99 gives the any-place text; with two or more entries, 99 is
                // not treated specially and is passed to Get_MapName like any ID.
                if (maps.Length == 2)
                {
                    mapID = int.Parse(maps[1].ToString());

                    if (mapID == 99)
                    {
                        region = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(18);
                        return region;
                    }
                    region += RF2UI_Control.instance().m_SourceTextData.Get_MapName(mapID);
                }
                else if (maps.Length > 2)
                {

                    // Joins every entry but the last with ", " and then appends the last; for
                    // example, "5,2,4" becomes name(2) followed by ", " and name(4). A line with
                    // only the fish ID leaves region empty.
                    for (int j = 1; j < maps.Length - 1; j++)
                    {
                        mapID = int.Parse(maps[j].ToString());
                        region += RF2UI_Control.instance().m_SourceTextData.Get_MapName(mapID) + ", ";
                    }
                    mapID = int.Parse(maps[maps.Length - 1].ToString());
                    region += RF2UI_Control.instance().m_SourceTextData.Get_MapName(mapID);
                }
                break; // 검색이 끝나면 바로 빠져나온다.
            }
        }

        return region;
    }
    #endregion

    /// <summary>
    /// Shifts baseGrade by the ratio of catch size to base size. Below 0.45 gives -2, below 0.8
    /// gives -1, below 1.15 leaves it unchanged, below 1.5 gives +1, and anything higher gives +2.
    /// The result is clamped to 0 to 6.
    /// </summary>
    public int GetGrade(float catchSize, float baseSize, int baseGrade)
    {
        float intParam = catchSize / baseSize;
        int result = baseGrade;

        // For example, a catch of 50 on a base of 40 gives a ratio of 1.25, so base grade 5
        // becomes 6. A ratio of 0.4 on base grade 1 gives -1, which is clamped to 0.
        if (intParam < 0.45f)
        {
            result -= 2;
        }
        else if (intParam < 0.8f)
        {
            result -= 1;
        }
        else if (intParam < 1.15f)
        {
            // 변화 없음
        }
        else if (intParam < 1.5f)
        {
            result += 1;
        }
        else
        {
            result += 2;
        }

        if (result < 0)
        {
            result = 0;
        }
        else if (result > 6)
        {
            result = 6;
        }

        return result;
    }

    /// <summary>
    /// Sets the layer depth-first on the object and every descendant; a null root returns without
    /// doing anything.
    /// </summary>
    public void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    //Grade Icon (Best fish)
    public string getGradeIconName(int grade)
    {
        // Positions 0 to 6 match the E to SS grades that GetGrade produces; any grade outside that
        // range throws IndexOutOfRangeException.
        string[] getGrade = { "246_0_E",
                              "246_1_D",
                              "246_2_C",
                              "246_3_B" ,
                              "246_4_A" ,
                              "246_5_S" ,
                              "246_6_SS" };

        return getGrade[grade];
    }

    public string getGradeSmallIconName(int grade)
    {
        string[] getGrade = { "grade_e",
                              "grade_d",
                              "grade_c",
                              "grade_b",
                              "grade_a",
                              "grade_s",
                              "grade_ss" };

        return getGrade[grade];
    }

    /// <summary>
    /// endTime is in milliseconds since the Unix epoch, UTC, compared with the current UTC time. A
    /// future time shows its two largest units plus the suffix text 21; a past time returns text 22
    /// alone.
    /// </summary>
    public string getReminTime(long endTime)
    {
        TimeSpan timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1));
        Int64 time = (Int64)timestamp.TotalMilliseconds;

        long nowTime = endTime - time;

        string remainTime = string.Empty;

        if (nowTime >= 0)
        {
            string day = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(0);
            string hour = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(1);
            string min = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(2);
            string sec = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(3);

            // For example, 90,061,000 ms remaining is 1 day, 1 hour, 1 minute and 1 second. That
            // gives "1" + day + " 01" + hour + " 01" + min, and the seconds are dropped.
            TimeSpan result = TimeSpan.FromMilliseconds((double)nowTime);
            int iday = result.Days;
            int ihour = result.Hours;
            int imin = result.Minutes;
            int isec = result.Seconds;

            if (iday > 0)
            {
                remainTime = iday.ToString() + day + " " + string.Format("{0:D2}", ihour) + hour + " " + string.Format("{0:D2}", imin) + min;
            }
            else if (ihour > 0)
            {
                remainTime = ihour.ToString() + hour + " " + string.Format("{0:D2}", imin) + min;
            }
            else if (imin > 0)
            {
                remainTime = imin.ToString() + min + " " + string.Format("{0:D2}", isec) + sec;
            }
            else
            {
                remainTime = isec.ToString() + sec;
            }

            remainTime += RF2UI_Control.instance().m_UI_SystemFont.GetInBox(21);
        }
        else
        {
            remainTime = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(22);
        }

        return remainTime;
    }

    /// <summary>
    /// Always returns hours:minutes:seconds, and a past endTime shows 0:00:00.
    /// </summary>
    public string getReminTimeHHMMSS(long endTime)
    {
        TimeSpan timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1));
        Int64 time = (Int64)timestamp.TotalMilliseconds;

        long nowTime = endTime - time;

        string remainTime = string.Empty;
        int ihour = 0;
        int imin = 0;
        int isec = 0;

        if (nowTime >= 0)
        {
            TimeSpan result = TimeSpan.FromMilliseconds((double)nowTime);
            // The hours come from TotalHours, so whole days fold into them; for example, 26.5
            // hours gives "26:30:00".
            ihour = (int)result.TotalHours;
            imin = result.Minutes;
            isec = result.Seconds;
        }

        remainTime = string.Format("{0}:{1:D2}:{2:D2}", ihour.ToString(), imin, isec);
        return remainTime;
    }

    /// <summary>
    /// Same calculation as the HHMMSS form without seconds, except that a past endTime returns an
    /// empty string instead of zeros.
    /// </summary>
    public string getReminTimeHHMM(long endTime)
    {
        TimeSpan timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1));
        Int64 time = (Int64)timestamp.TotalMilliseconds;

        long nowTime = endTime - time;

        string remainTime = string.Empty;
        int ihour = 0;
        int imin = 0;

        if (nowTime >= 0)
        {
            TimeSpan result = TimeSpan.FromMilliseconds((double)nowTime);
            ihour = (int)result.TotalHours;
            imin = result.Minutes;
            remainTime = string.Format("{0}:{1:D2}", ihour.ToString(), imin);
        }

        return remainTime;
    }

    /// <summary>
    /// Encodes mode into the hundreds digit; for example, mapIndex 3 with mode 1 gives 103.
    /// IsDayMode(103) is false, and GetMapIDNoneMode(103) returns 3.
    /// </summary>
    public int GetMapID(int mapIndex, int mapMode)
    {
        int mapID = 0;
        mapID = mapIndex + (mapMode * 100);
        return mapID;
    }

    public bool IsDayMode(int mapID)
    {
        if (mapID < 100)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Strips the mode with modulo 100, which assumes map indexes stay below 100.
    /// </summary>
    public int GetMapIDNoneMode(int mapIndex)
    {
        int mapNoneMode = 0;
        mapNoneMode = mapIndex % 100;
        return mapNoneMode;
    }

    // ************ base64 encode/decode ************ 
    public static string Base64Encoding(string EncodingText, Encoding oEncoding = null)
    {
        // Defaults to UTF-8 when no encoding is given, so both directions must use the same
        // encoding to round-trip text.
        if (oEncoding == null) oEncoding = Encoding.UTF8;
        byte[] arrBytes = oEncoding.GetBytes(EncodingText);
        return Convert.ToBase64String(arrBytes);
    }

    public static string Base64Decoding(string DecodingText, Encoding oEncoding = null)
    {
        if (oEncoding == null) oEncoding = Encoding.UTF8;
        // Convert.FromBase64String throws FormatException on input that is not valid Base64.
        byte[] arrBytes = Convert.FromBase64String(DecodingText);
        return oEncoding.GetString(arrBytes);
    }
    // ****************************
    public void SetIOSReceiptData(string receipStr)
    {
        IosReceiptData = receipStr;
    }

    public void ReleaseIOSReceiptData()
    {
        IosReceiptData = null;
    }

    /// <summary>
    /// Returns the whole number of days since lastTime, in Unix-epoch milliseconds, followed by the
    /// localized day unit. It returns null when less than one full day has passed or lastTime is in
    /// the future.
    /// </summary>
    public string getLastPacketTime(long lastTime)
    {
        DateTime dt1 = new DateTime(1970, 1, 1);
        dt1.AddMilliseconds(lastTime);
        DateTime d = DateTime.Now;
        d.AddMilliseconds(-86400000);

        TimeSpan timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1));
        Int64 time = (Int64)timestamp.TotalMilliseconds;

        long getTime = time - lastTime;
        if (getTime > 0)
        {
            TimeSpan ts = TimeSpan.FromMilliseconds((double)getTime);
            // TotalDays is truncated, so 47 hours gives 1.
            int iDay = (int)(ts.TotalDays);

            if (iDay > 0)
                return iDay.ToString() + " " + RF2UI_Control.instance().m_SourceTextData.Get_TimeName(0);
        }
        return null;
    }

    #region
    /// <summary>
    /// Chooses account and ID values for the current login type, then stores all three values
    /// through EncryptedPlayerPrefs. A type not listed here keeps whatever account and ID values
    /// the fields already held.
    /// </summary>
    public void SaveLoginInfo()
    {
        if (login_SocialType == (int)eSOCAILTYPE.TYPE_NONE)
        {
            login_SocialAccount = "-1";
            login_SocialID = "-1";
        }
        else if (login_SocialType == (int)eSOCAILTYPE.TYPE_FACEBOOK)
        {
            login_SocialAccount = GlobalData.Instance().FACEBOOKID;
            // For Facebook, the account is the stored FACEBOOKID string, and the ID is the numeric
            // user ID from RF2UI_Control as text.
            login_SocialID = RF2UI_Control.instance().GetFaceBookUserID_Long.ToString();
        }
        else if (login_SocialType == (int)eSOCAILTYPE.TYPE_GOOGLE)
        {
            login_SocialAccount = Social.localUser.id;
            login_SocialID = login_SocialAccount;
        }
        else if (login_SocialType == (int)eSOCAILTYPE.TYPE_GAMECENTER)
        {
            login_SocialAccount = Support.GetGameCenterID();
            login_SocialID = login_SocialAccount;
        }

        EncryptedPlayerPrefs.SetInt("LOGIN_TYPE", login_SocialType);
        EncryptedPlayerPrefs.SetString("LOGIN_ACCOUNT", login_SocialAccount);
        EncryptedPlayerPrefs.SetString("LOGIN_UID", login_SocialID);
    }
    #endregion

    #region
    /// <summary>
    /// Unloads unreferenced assets and then forces a garbage collection; both are costly, so this
    /// suits a scene transition rather than a per-frame call.
    /// </summary>
    public void UnLoadResource()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    #endregion

    #region
    /// <summary>
    /// StopAllCoroutines stops every coroutine on this component, including an earlier profile
    /// fetch, so only the latest request can still set a texture.
    /// </summary>
    public void SetUserProfile(string socialID, int socialType, GameObject go)
    {
        StopAllCoroutines();
        StartCoroutine(GetProfile(socialID, socialType, go));
    }

    /// <summary>
    /// Looks up the picture in the FriendID cache under a prefixed key, downloads it on a miss and
    /// stores it, then assigns it to the UITexture on go. A failed request leaves the texture
    /// unchanged.
    /// </summary>
    IEnumerator GetProfile(string socialID, int socialType, GameObject go)
    {
        string check_socialID = string.Empty;

        // 페북 유저
        if (socialType != (int)eSOCAILTYPE.TYPE_GOOGLE)
        {
            // The "f_" prefix keeps these cache keys apart from the "g_" keys of the Google
            // branch; every social type other than Google takes this branch.
            check_socialID = "f_" + socialID;
            Texture2D tex = FriendID.GetFriendPics(check_socialID);

            if (tex == null)
            {

                using (WWW www = new WWW("https://graph.facebook.com/" + socialID + "/picture"))
                {
                    // The coroutine waits here for the download, so go may be destroyed meanwhile;
                    // Unity's null comparison on a destroyed object is why go is checked
                    // afterwards.
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        FriendID.AddFriendPics(check_socialID, www.texture);
                        if (go != null)
                            go.GetComponent<UITexture>().mainTexture = www.texture;
                    }
                }
            }
            else
            {
                if (go != null)
                    go.GetComponent<UITexture>().mainTexture = tex;
            }
        }
        // 구글 유저
        else if (socialType == (int)eSOCAILTYPE.TYPE_GOOGLE)
        {
            check_socialID = "g_" + socialID;
            Texture2D tex = FriendID.GetFriendPics(check_socialID);
            if (tex == null)
            {
                // The Google path needs two requests: the profile JSON first, to learn the image
                // URL, and then the image itself. If the first request fails, pUrl stays null, and
                // no image is fetched.
                string pUrl = null;
                // 구글 profile 정보 얻음.
                using (WWW www = new WWW("https://www.googleapis.com/plus/v1/people/" + socialID + "?fields=image&key=YOUR_GOOGLE_API_KEY"))
                {
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        // Only image.url is read from the deserialized profile.
                        Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(www.text);
                        pUrl = result.image.url;
                    }
                }

                // 구글 프로필 이미지 얻음
                if (pUrl != null)
                {
                    using (WWW www = new WWW(pUrl))
                    {
                        yield return www;
                        if (string.IsNullOrEmpty(www.error))
                        {
                            FriendID.AddFriendPics(check_socialID, www.texture);
                            if (go != null)
                                go.GetComponent<UITexture>().mainTexture = www.texture;
                        }
                    }
                }
            }
            else
            {
                if (go != null)
                    go.GetComponent<UITexture>().mainTexture = tex;
            }
        }
    }
    #endregion
}
