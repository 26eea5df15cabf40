using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The state part of RF2Facebook_Json: the fields that SetJsonData (.3) reads into the request
/// bodies and GetResult_Json (.cs) fills from the replies, the send coroutine, and the request
/// helpers that fill those fields for one code and call SetJsonData.
/// </summary>
public partial class RF2Facebook_Json : MonoBehaviour
{
    #region Header and transport

    /// <summary>
    /// Client version sent in every header; the server compares it with its own (reply 2010).
    /// Shown as "major.minor.patch" from the digits, e.g. 100 is 1.0.0.
    /// </summary>
    public static int gamever = 100;

    public int gameid = 0;

    public string comm;
    public string facebookid;
    public string idfa;
    public int userIndex;
    public long facebook_Long_Id;

    /// <summary>
    /// The body built by SetJsonData for the request being sent.
    /// </summary>
    public string strJson = string.Empty;

    /// <summary>
    /// The request code, sent as the URL path, and the port chosen from its thousand range.
    /// </summary>
    public string url_socket_number = string.Empty;
    public string url_port_number = string.Empty;

    /// <summary>
    /// The request code sent before the current one, used by the 2004 error report.
    /// </summary>
    public string strBeforeSocket = string.Empty;

    // Same key as Title's; AESEncrypt256/Decrypt256 (.4) take it as UTF-8 bytes, so it must be 32
    // characters for AES-256.
    private readonly string key = "REPLACE_WITH_32_CHAR_AES_KEY_000";

    public bool NetworkLocked = false;

    /// <summary>
    /// One stored callback per request code. It gets the decrypted reply after GetResult_Json has
    /// run, every time that code comes back.
    /// </summary>
    public Dictionary<int, OnServerReturn> onServerReturn = new Dictionary<int, OnServerReturn>();

    public FriendEvent mFriendEvent;

    #endregion

    #region Request values

    public int sIndex;
    public int sCoin;
    public bool isBuyRechargeBuck = false;

    public string detect_cheating_msg = string.Empty;

    public string facebook_invite_token = string.Empty;
    public bool isCheckInvite = false;
    public long pIndex;

    public long m_iMailIndex;
    public int m_iRewardType;
    public int m_iRewardItemAmount;
    public int m_iGetTodayPcount;

    public int endHelpNum;

    public int m_iAlbumQuestFishID;
    public int m_iAlbumQuestItemIndex;
    public bool m_bIsCheckAlbumQuest = false;
    public int m_iSpotAlbumeDoneIndex;
    public int m_iSpotAlbumeMapIndex;

    // Equipment requests (5000 to 5018).
    public int m_Equip_type_i;
    public int m_Equip_id_i;
    public int m_Equip_coin_bucks_type_i;
    public long m_Equip_rIndex_l;
    public int m_Equip_buyType;
    public int m_Equip_buyCount;
    public int m_Equip_bCount;
    public int m_Equip_shopIndex;
    public int m_iEquip_Rid = -1;
    public int m_iEquip_Lid = -1;

    /// <summary>
    /// Shop price table version last loaded by 4008; -1 until the first table arrives, so the
    /// first version check always loads it.
    /// </summary>
    public int m_iVerShopInfo = -1;
    public bool bEnd4008 = false;

    // Quest progress (6001/6020). m_dailyTypeKind is the daily mission slot the request is for.
    public int m_qType;
    public int m_qID;
    public int m_qCount;
    public int m_qEnd;
    public int m_qNext;
    public int m_dailyTypeKind;

    // Catch result (6004, 6023, 7102, 7402).
    public int mGame_GetCoin;
    public int mGame_GetBuck;
    public int mGame_FishID;
    public float mGame_FishLbs;
    public int mGame_GetExp;
    public int mGame_Get408;
    public int mGame_Get409;
    public int mGame_Get410;
    public int mGame_FishGrade;
    public int mGame_ISBigFish;

    // Fish sale (6005).
    public int mGame_FishSell_Coin;
    public int mGame_FishSell_use416;

    // Fish rank (6006/6024), fish tank (6007) and lure use (6009).
    public int m_FishID;
    public bool m_bResult_Rank = false;
    public float m_Fish_Lbs;
    public float m_Fish_Lbs_base;
    public string strIN_fishID = string.Empty;
    public string strIN_fishlbs = string.Empty;
    public long game_rIndex;
    public long game_nIndex;

    public int userItemType;

    // Tournament (7100 to 7107).
    public int tourRankingMap;
    public int tourRankingType;
    public bool isFirstRanking = false;

    // Startup chain and maintenance popup.
    public bool bBlackOrMain = false;
    public bool m_bAdCheckInit = false;

    /// <summary>
    /// What the 2060 battle log reply sends next: 0 the catch result, anything else the lure use
    /// (6009).
    /// </summary>
    public int m_iAfterLog;

    // Battle log (2060).
    public Json_2060 BattleLogJson;
    public DateTime logStartTime;
    public float logStartRodDur;
    public float logStartLineDur;
    public float logReeling;
    public int m_iLogFailCause;

    #endregion

    #region Replies

    public Result_2000 result_Json_2000;
    public Result_2003 result_Json_2003;
    public Result_2010 result_Json_2010;
    public Result_2020 result_Json_2020;
    public Result_2030 result_Json_2030;
    public Result_2040 result_Json_2040;
    public Result_2040 result_Json_2050;
    public Result_2040 result_Json_2060;
    public Result_2070 result_Json_2070;
    public Result_3005 result_Json_3005;
    public Result_3006 result_Json_3006;
    public Result_3009 result_Json_3009;
    public Result_3014 result_Json_3014;
    public Result_4000 result_Json_4000;
    public Result_4002 result_Json_4002;
    public Result_4003 result_Json_4003;
    public Result_4004 result_Json_4004;
    public Result_4005 result_Json_4005;
    public Result_4008 result_Json_4008;
    public Result_4009 result_Json_4009;
    public Result_4010 result_Json_4010;
    public Result_4011 result_Json_4011;
    public Result_4012 result_Json_4012;
    public Result_4013 result_Json_4013;
    public Result_4014 result_Json_4014;
    public Result_4015 result_Json_4015;
    public Result_4016 result_Json_4016;
    public Result_JsonBase result_Json_4017;
    public Result_JsonBase result_Json_4019;
    public Result_4020 result_Json_4020;
    public Result_5000 result_Json_5000;
    public Result_5001 result_Json_5001;
    public Result_5002 result_Json_5002;
    public Result_5003 result_Json_5003;
    public Result_5004 result_Json_5004;
    public Result_5006 result_Json_5006;
    public Result_5007 result_Json_5007;
    public Result_5008 result_Json_5008;
    public Result_5009 result_Json_5009;
    public Result_5010 result_Json_5010;
    public Result_5011 result_Json_5011;
    public Result_6000 result_Json_6000;
    public Result_6001 result_Json_6001;
    public Result_6002 result_Json_6002;
    public Result_6003 result_Json_6003;
    public Result_6004 result_Json_6004;
    public Result_6005 result_Json_6005;
    public Result_6006 result_Json_6006;
    public Result_6007 result_Json_6007;
    public Result_6008 result_Json_6008;
    public Result_6009 result_Json_6009;
    public Result_6012 result_Json_6012;
    public Result_6013 result_Json_6013;
    public Result_6014 result_Json_6014;
    public Result_6023 result_Json_6023;
    public Result_7000 result_Json_7000;
    public Result_7100 result_Json_7100;
    public Result_7101 result_Json_7101;
    public Result_7102 result_Json_7102;
    public Result_7103 result_Json_7103;
    public Result_7104 result_Json_7104;
    public Result_7105 result_Json_7105;
    public Result_7402 result_Json_7402;

    public List<Result_4004.Result_4004_Data> list_4004;
    public List<Result_6002.Result_6002_Data> list_fishAlbum;

    #endregion

    #region Send

    /// <summary>
    /// Posts strJson, AES-256 encrypted and base64 encoded, to
    /// http://{server}:{url_port_number}/{url_socket_number}. Everything it needs is read before
    /// the first yield, so the next SetJsonData may overwrite the fields at once. The decrypted
    /// reply goes to GetResult_Json and then to the callback stored for the code; a failed request
    /// releases the network lock and shows the server error popup.
    /// </summary>
    private IEnumerator SendJsonWait()
    {
        int m_iSocketNum = int.Parse(url_socket_number);
        string url = "http://" + GlobalData.Str_Server_Ip + ":" + url_port_number + "/" + url_socket_number;

        // The encrypted text goes into a local, so strJson keeps the plain body.
        string sendData = AESEncrypt256(strJson, key);

        Dictionary<string, string> header = new Dictionary<string, string>();
        header.Add("Content-Type", "text/plain");
        header.Add("Content-Length", sendData.Length.ToString());

        WWW www = new WWW(url, Encoding.UTF8.GetBytes(sendData), header);

        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            try
            {
                // The cipher pads with zero bytes, which the decryption leaves at the end.
                string wwwData = Decrypt256(www.text, key).TrimEnd('\0');

                GetResult_Json(m_iSocketNum, wwwData);

                if (onServerReturn.ContainsKey(m_iSocketNum))
                {
                    onServerReturn[m_iSocketNum](wwwData);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("FJON_ERROR_reply : " + m_iSocketNum + " : " + e);
            }
        }
        else
        {
            Debug.LogError("FJON_ERROR_www.error : " + m_iSocketNum + " : " + www.error);
            setNetworkLocks(false);
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
        }

        www.Dispose();
        www = null;
    }

    #endregion

    #region Time

    /// <summary>
    /// Today's local date as yyyyMMdd, e.g. 20240315. The server and the saved "no more today"
    /// flags compare days in this form.
    /// </summary>
    public static int nowDateToInt()
    {
        DateTime now = DateTime.Now;
        return now.Year * 10000 + now.Month * 100 + now.Day;
    }

    /// <summary>
    /// Turns a tournament time of day sent as UTC HHMM into the device's local HHMM, using the
    /// device's UTC offset. For example, 2330 becomes 830 at +09:00, the day wrapping round.
    /// </summary>
    public int GetLocalTime(int utcTime)
    {
        TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
        int minutes = (utcTime / 100) * 60 + (utcTime % 100) + (int)offset.TotalMinutes;
        minutes = ((minutes % 1440) + 1440) % 1440;
        return (minutes / 60) * 100 + (minutes % 60);
    }

    #endregion

    #region Startup and sync requests

    /// <summary>
    /// Starts the startup chain: 2050 server address, then 2010 version and access, 2020 ads and
    /// 7100 tournaments, each sent by the reply before it.
    /// </summary>
    public void GetServerStateAndAd()
    {
        SetJsonData(2050, false);
    }

    public void Energy_Sync()
    {
        SetJsonData(4000, false);
    }

    public void DailyConnectCheck()
    {
        SetJsonData(4012, false);
    }

    public void GetDailyMissionList()
    {
        SetJsonData(6012, false);
    }

    /// <summary>
    /// Asks for the shop price table. Kind 0 loads the table itself (4008); any other kind first
    /// asks for its version (4009), whose reply loads the table when the version has changed.
    /// </summary>
    public void GetShopPriceInfo(int kind)
    {
        if (kind == 0)
        {
            SetJsonData(4008, false);
        }
        else
        {
            SetJsonData(4009, false);
        }
    }

    #endregion

    #region Friends and mail

    public void Friend_MyGift_List()
    {
        SetJsonData(3005, false);
    }

    public void Friend_GetGift(long pIndex)
    {
        Support.StartIndicator();
        this.pIndex = pIndex;
        SetJsonData(3006, false);
    }

    public void Friend_GetGiftAll()
    {
        Support.StartIndicator();
        SetJsonData(3014, false);
    }

    public void GetMailList()
    {
        SetJsonData(4010, true);
    }

    /// <summary>
    /// Claims one mail (request 4025). The reward type and amount are kept for the reply, which
    /// shows them or hands items and gacha rewards on.
    /// </summary>
    public void GetInboxMail(long mailIndex, int rewardType, int rewardAmount)
    {
        Support.StartIndicator();
        m_iMailIndex = mailIndex;
        m_iRewardType = rewardType;
        m_iRewardItemAmount = rewardAmount;
        SetJsonData(4025, false);
    }

    #endregion

    #region Equipment

    /// <summary>
    /// Asks for the owned equipment of a type (5002); the reply rebuilds the inventory and then
    /// stores the default loadout with Equip_change(-1, 0).
    /// </summary>
    public void Equip_List(int type)
    {
        m_Equip_type_i = type;
        SetJsonData(5002, false);
    }

    /// <summary>
    /// Stores the equipped item of a type, given by its item index (5003). Type -1 marks the
    /// loadout load at startup, after which the shop prices are fetched.
    /// </summary>
    public void Equip_change(int type, long rIndex)
    {
        m_Equip_type_i = type;
        m_Equip_rIndex_l = rIndex;
        SetJsonData(5003, false);
    }

    /// <summary>
    /// Repairs one rod (type 0) or line (type 1) by item id, paid with coins (0) or bucks (1).
    /// </summary>
    public void Equip_Repair(int type, int id, int payType)
    {
        Support.StartIndicator();
        m_Equip_type_i = type;
        m_Equip_id_i = id;
        m_Equip_coin_bucks_type_i = payType;
        SetJsonData(5000, false);
    }

    /// <summary>
    /// Upgrades one rod (type 0) or line (type 1) by item id, paid with coins (0) or bucks (1).
    /// </summary>
    public void Equip_Upgrade(int type, int id, int payType)
    {
        Support.StartIndicator();
        m_Equip_type_i = type;
        m_Equip_id_i = id;
        m_Equip_coin_bucks_type_i = payType;
        SetJsonData(5001, false);
    }

    /// <summary>
    /// Buys count of the shop item shopIndex (5006). The type picks the reply's effect: 0 coins,
    /// 1 energy, 2 items.
    /// </summary>
    public void Equip_Buy_Coin_Enegry_Item(int type, int shopIndex, int count)
    {
        m_Equip_type_i = type;
        m_Equip_shopIndex = shopIndex;
        m_Equip_bCount = count;
        SetJsonData(5006, false);
    }

    #endregion

    #region Fishing and quests

    /// <summary>
    /// Starts a fishing run (6003): sends the item flags and the energy code; the reply sets the
    /// energy and item counts.
    /// </summary>
    public void Game_Start()
    {
        SetJsonData(6003, false);
    }

    public void Game_GetQuestList()
    {
        SetJsonData(6019, false);
    }

    public void Game_GetFishAlbumList()
    {
        SetJsonData(6002, false);
    }

    public void Game_FishTank_IN(string fishID, string fishLbs)
    {
        strIN_fishID = fishID;
        strIN_fishlbs = fishLbs;
        SetJsonData(6007, false);
    }

    /// <summary>
    /// Reports quest progress (6020). qType is -1 for the main quest, mode × 100 + map for a map
    /// quest and 1000 and above for a daily mission; qEnd 1 claims the reward.
    /// </summary>
    public void Game_ChangeQuestInfo(int qType, int qID, int qCount, int qEnd, int qNext)
    {
        m_qType = qType;
        m_qID = qID;
        m_qCount = qCount;
        m_qEnd = qEnd;
        m_qNext = qNext;
        SetJsonData(6020, false);
    }

    /// <summary>
    /// Daily mission form of Game_ChangeQuestInfo; typeKind is the mission slot that the reply
    /// updates.
    /// </summary>
    public void Game_ChangeQuestInfo_Daily(int qType, int qID, int qCount, int qEnd, int qNext, int typeKind)
    {
        m_dailyTypeKind = typeKind;
        Game_ChangeQuestInfo(qType, qID, qCount, qEnd, qNext);
    }

    /// <summary>
    /// Ends a fishing run with the lure rIndex. The battle log (2060) goes first; its reply sends
    /// the catch result after a catch, or the lure use (6009) after a failure. A failed run closes
    /// the log as unsuccessful here. Without a battle log only the lure use is sent.
    /// </summary>
    public void Game_Lure_Destory(long rIndex, int nIndex, bool bFailed)
    {
        game_rIndex = rIndex;
        game_nIndex = nIndex;

        if (BattleLogJson == null)
        {
            SetJsonData(6009, false);
            return;
        }

        if (bFailed)
        {
            BattleLogSetResult(0, 0, 0, BattleLogJson.fishid, 0f, 0, 0, 0, 0);
            m_iAfterLog = 1;
        }
        else
        {
            m_iAfterLog = 0;
        }
        SetJsonData(2060, false);
    }

    /// <summary>
    /// Records a fish caught in a rival battle: the catch values and the successful battle log,
    /// which the rival battle log request (7406) then sends.
    /// </summary>
    public void RivalBattle_Fish_Catch(int getCoin, int getBuck, int fishID, float fishLbs, int exp, int get408, int get409, int get410, int fishGrade, int isBigFish)
    {
        mGame_GetCoin = getCoin;
        mGame_GetBuck = getBuck;
        mGame_FishID = fishID;
        mGame_FishLbs = fishLbs;
        mGame_GetExp = exp;
        mGame_Get408 = get408;
        mGame_Get409 = get409;
        mGame_Get410 = get410;
        mGame_FishGrade = fishGrade;
        mGame_ISBigFish = isBigFish;

        BattleLogSetResult(1, getCoin, getBuck, fishID, fishLbs, exp, get408, get409, get410);
    }

    #endregion
}
