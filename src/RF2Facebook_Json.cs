using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.MiniJSON;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class RF2Facebook_Json : MonoBehaviour
{
    /// <summary>
    /// Dispatches one server reply by its request code. Every reply is a JSON object with "ret",
    /// "error" and "data" keys; all three are read by indexer, so a reply missing any of them
    /// throws before any handler runs.
    /// </summary>
    public void GetResult_Json(int m_iSocketKind, string wwwData)
    {
        // The network lock is released before parsing, so a reply that throws below still leaves
        // the client able to send requests.
        this.setNetworkLocks(false);
        Dictionary<string, object> dictionary = Json.Deserialize(wwwData) as Dictionary<string, object>;
        int ret = int.Parse(dictionary["ret"].ToString());
        object obj = dictionary["error"];
        object obj2 = dictionary["data"];
        // A "ret" of 98 is handled the same way for every request code: show the generic short
        // popup and stop. The codes listed below are the requests that started a loading
        // indicator, so they stop it here.
        if (ret == 98)
        {
            switch (m_iSocketKind)
            {
                case 2010:
                case 4001:
                case 6001:
                case 6020:
                    Support.StopIndicator();
                    break;
            }
            PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
            return;
        }
        // A "ret" of 90, 80 or 81 opens the maintenance popup from the whole reply. bBlackOrMain
        // makes sure only one popup is created when several replies come back with these codes.
        if (ret == 90 || ret == 80 || ret == 81)
        {
            if (!this.bBlackOrMain)
            {
                GameObject obj3 = NGUITools.AddChild(RF2UI_Control.instance().popup_control.PopupPoint.transform.parent.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "Maintainance_Popup"));
                Maintenance component = obj3.GetComponent<Maintenance>();
                component.Init(JsonReader.Deserialize<Result_90>(wwwData));
                this.bBlackOrMain = true;
            }
            return;
        }
        // The default is an empty dictionary, so handlers that count entries see zero when "data"
        // is null. Indexing a key still throws in that case.
        Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
        if (obj2 != null)
        {
            dictionary2 = (obj2 as Dictionary<string, object>);
        }
        switch (m_iSocketKind)
        {
            // The nested switch covers the codes that are not listed in the outer switch. Codes
            // that appear in neither switch are ignored.
            default:
                switch (m_iSocketKind)
                {
                    // Rebuilds the top-ranker list and gives ranks that account for ties. Equal
                    // scores share a rank, and the next different score takes its position in the
                    // list. For example, scores 90, 90, 80 become ranks 1, 1, 3. This assumes the
                    // list arrives sorted by score.
                    case 7303:
                        {
                            if (RF2UI_Control.instance().champsTopRanker != null)
                            {
                                RF2UI_Control.instance().champsTopRanker = null;
                            }
                            int num = 0;
                            if (ret == 1)
                            {
                                RF2UI_Control.instance().champsTopRanker = JsonReader.Deserialize<Result_7303>(wwwData);
                                int count = RF2UI_Control.instance().champsTopRanker.data.list.Count;
                                int num2 = 0;
                                // Starts at -1 so the first entry always counts as a new score and
                                // gets rank 1, provided no score is -1.
                                int num3 = -1;
                                for (int i = 0; i < count; i++)
                                {
                                    num2 = RF2UI_Control.instance().champsTopRanker.data.list[i].score;
                                    if (num2 != num3)
                                    {
                                        num = i + 1;
                                    }
                                    RF2UI_Control.instance().champsTopRanker.data.list[i].ranking = num;
                                    num3 = num2;
                                }
                            }
                            break;
                        }
                    case 6015:
                        RechargePurchase.Instance.SetShopList(wwwData);
                        break;
                    case 6017:
                        RechargePurchase.Instance.PurchaseComplete(wwwData);
                        break;
                    case 8001:
                    case 8002:
                        RechargePurchase.Instance.PurchaseCashItemComplete(wwwData);
                        break;
                    case 8004:
                    case 8005:
                        SpecialPackageMgr.Instance().PurchasePackageComplete(wwwData);
                        break;
                    case 6016:
                        ShopInvenMgr.Instance.SetPackageList(wwwData);
                        break;
                    case 6018:
                        ShopInvenMgr.Instance.PackagePurchaseOK(wwwData);
                        break;
                    case 5015:
                        GotchaUI.Instance.GotchaResult(wwwData);
                        break;
                    case 5022:
                        GotchaUI.Instance.GotchaResult(wwwData);
                        break;
                    case 5019:
                        GotchaUI.Instance.BonusGotchaResult(wwwData);
                        break;
                }
                break;
            case 3001:
                Support.StopIndicator();
                if (ret == 1)
                {
                    Friend_Panel instance = Friend_Panel.Instance;
                    instance.facebookListPacket = new Result_3002();
                    instance.facebookListPacket.ret = ret;
                    instance.facebookListPacket.GetData = new List<Result_3002.Result_3002_Data>();
                    // The friend entries are keyed "0", "1", … up to Count-1 rather than sent as
                    // an array. A gap in the keys makes the indexer throw.
                    for (int j = 0; j < dictionary2.Count; j++)
                    {
                        Dictionary<string, object> dictionary3 = dictionary2[string.Concat(new object[]
                        {
                            string.Empty,
                            j
                        })] as Dictionary<string, object>;
                        Result_3002.Result_3002_Data result_3002_Data = new Result_3002.Result_3002_Data();
                        result_3002_Data.username = dictionary3["nickName"].ToString();
                        result_3002_Data.userLv = int.Parse(dictionary3["userLv"].ToString());
                        result_3002_Data.totalExp = int.Parse(dictionary3["totalExp"].ToString());
                        result_3002_Data.message = int.Parse(dictionary3["message"].ToString());
                        result_3002_Data.fuserid = long.Parse(dictionary3["fuserid"].ToString());
                        result_3002_Data.userIndex = int.Parse(dictionary3["fuserIndex"].ToString());
                        result_3002_Data.sendtime = int.Parse(dictionary3["sendtime"].ToString());
                        // The server sends a number here; any nonzero value means a pending friend
                        // request.
                        result_3002_Data.requestFriend = (int.Parse(dictionary3["requestFriend"].ToString()) != 0);
                        result_3002_Data.lastPacketTime = long.Parse(dictionary3["lastPacketTime"].ToString());
                        instance.facebookListPacket.GetData.Add(result_3002_Data);
                    }
                    instance.SetFriendList(m_iSocketKind);
                }
                break;
            case 3002:
                Support.StopIndicator();
                if (ret == 1)
                {
                    Friend_Panel instance2 = Friend_Panel.Instance;
                    instance2.friendListPacket = new Result_3002();
                    instance2.friendListPacket.ret = ret;
                    instance2.friendListPacket.GetData = new List<Result_3002.Result_3002_Data>();
                    // Same "0".."n-1" key layout as the list above, with social-account fields
                    // added.
                    for (int k = 0; k < dictionary2.Count; k++)
                    {
                        Dictionary<string, object> dictionary4 = dictionary2[string.Concat(new object[]
                        {
                            string.Empty,
                            k
                        })] as Dictionary<string, object>;
                        Result_3002.Result_3002_Data result_3002_Data2 = new Result_3002.Result_3002_Data();
                        result_3002_Data2.username = dictionary4["nickName"].ToString();
                        result_3002_Data2.userLv = int.Parse(dictionary4["userLv"].ToString());
                        result_3002_Data2.totalExp = int.Parse(dictionary4["totalExp"].ToString());
                        result_3002_Data2.message = int.Parse(dictionary4["message"].ToString());
                        result_3002_Data2.fuserid = long.Parse(dictionary4["fuserid"].ToString());
                        result_3002_Data2.userIndex = int.Parse(dictionary4["fuserIndex"].ToString());
                        result_3002_Data2.sendtime = int.Parse(dictionary4["sendtime"].ToString());
                        result_3002_Data2.lastPacketTime = long.Parse(dictionary4["lastPacketTime"].ToString());
                        result_3002_Data2.so_userid = dictionary4["so_userid"].ToString();
                        result_3002_Data2.soType = int.Parse(dictionary4["soType"].ToString());
                        instance2.friendListPacket.GetData.Add(result_3002_Data2);
                    }
                    instance2.SetFriendList(m_iSocketKind);
                }
                break;
            case 3003:
                Support.StopIndicator();
                switch (ret)
                {
                    case 0:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 1:
                        {
                            int fPoint = int.Parse(dictionary2["fPoint"].ToString());
                            this.mFriendEvent.SetFriendship_Point(fPoint);
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowSendGiftSuccessPopup(Friend_Panel.Instance.FIND_NICKNAME);
                            break;
                        }
                    case 2:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(65, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 3:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(66, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 4:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10119, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case -1:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(67, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            case 3007:
                {
                    Friend_Panel instance3 = Friend_Panel.Instance;
                    instance3.recommandListPacket = new Result_3002();
                    instance3.recommandListPacket.ret = ret;
                    if (ret == 1)
                    {
                        int count2 = dictionary2.Count;
                        // An empty list can come back either as no entries at all or as a single
                        // empty "0" entry. Both cases clear the packet and show the "no
                        // recommendations" popup.
                        if (count2 == 0 || (count2 == 1 && (dictionary2["0"] as Dictionary<string, object>).Count == 0))
                        {
                            instance3.recommandListPacket = null;
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(94, RF2UI_Popup_Control.PopupType.PB_OK);
                        }
                        // The packet is null after the empty case above, so this check skips
                        // parsing. It also keeps SetFriendList from running on an empty list.
                        if (count2 > 0 && instance3.recommandListPacket != null)
                        {
                            instance3.recommandListPacket.GetData = new List<Result_3002.Result_3002_Data>();
                            for (int l = 0; l < count2; l++)
                            {
                                Dictionary<string, object> dictionary5 = dictionary2[string.Concat(new object[]
                                {
                                    string.Empty,
                                    l
                                })] as Dictionary<string, object>;
                                Result_3002.Result_3002_Data result_3002_Data3 = new Result_3002.Result_3002_Data();
                                result_3002_Data3.fuserid = long.Parse(dictionary5["fuserid"].ToString());
                                result_3002_Data3.username = dictionary5["nickName"].ToString();
                                result_3002_Data3.userLv = int.Parse(dictionary5["userLv"].ToString());
                                result_3002_Data3.totalExp = int.Parse(dictionary5["totalExp"].ToString());
                                result_3002_Data3.message = int.Parse(dictionary5["message"].ToString());
                                result_3002_Data3.userIndex = int.Parse(dictionary5["fuserIndex"].ToString());
                                result_3002_Data3.requestFriend = (int.Parse(dictionary5["requestFriend"].ToString()) != 0);
                                result_3002_Data3.so_userid = dictionary5["so_userid"].ToString();
                                result_3002_Data3.soType = int.Parse(dictionary5["soType"].ToString());
                                result_3002_Data3.lastPacketTime = long.Parse(dictionary5["lastPacketTime"].ToString());
                                instance3.recommandListPacket.GetData.Add(result_3002_Data3);
                            }
                            instance3.SetFriendList(m_iSocketKind);
                        }
                    }
                    else
                    {
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    break;
                }
            case 3008:
                {
                    Support.StopIndicator();
                    Result_JsonBase result_JsonBase = new Result_JsonBase();
                    result_JsonBase.ret = ret;
                    switch (ret)
                    {
                        case 0:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                            break;
                        case 1:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup_Request(Friend_Panel.Instance.FIND_NICKNAME);
                            break;
                        case -4:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(76, RF2UI_Popup_Control.PopupType.PB_OK);
                            break;
                        case -3:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(68, RF2UI_Popup_Control.PopupType.PB_OK);
                            break;
                        case -2:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(67, RF2UI_Popup_Control.PopupType.PB_OK);
                            break;
                        case -1:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(79, RF2UI_Popup_Control.PopupType.PB_OK);
                            break;
                    }
                    break;
                }
            case 3010:
                {
                    Support.StopIndicator();
                    int num4 = ret;
                    if (num4 == 0)
                    {
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    break;
                }
            case 3011:
                {
                    Friend_Panel instance4 = Friend_Panel.Instance;
                    if (ret == 1)
                    {
                        int count3 = dictionary2.Count;
                        if (count3 > 0)
                        {
                            instance4.requestListPacket = new Result_3002();
                            instance4.requestListPacket.ret = ret;
                            instance4.requestListPacket.GetData = new List<Result_3002.Result_3002_Data>();
                            for (int m = 0; m < count3; m++)
                            {
                                Dictionary<string, object> dictionary6 = dictionary2[string.Concat(new object[]
                                {
                                    string.Empty,
                                    m
                                })] as Dictionary<string, object>;
                                Result_3002.Result_3002_Data result_3002_Data4 = new Result_3002.Result_3002_Data();
                                // Request entries carry the friend's id under "friendid", unlike
                                // the other friend lists, which use "fuserid".
                                result_3002_Data4.fuserid = long.Parse(dictionary6["friendid"].ToString());
                                result_3002_Data4.username = dictionary6["nickName"].ToString();
                                result_3002_Data4.userLv = int.Parse(dictionary6["userLv"].ToString());
                                result_3002_Data4.totalExp = int.Parse(dictionary6["totalExp"].ToString());
                                result_3002_Data4.message = int.Parse(dictionary6["message"].ToString());
                                result_3002_Data4.userIndex = int.Parse(dictionary6["fuserIndex"].ToString());
                                result_3002_Data4.so_userid = dictionary6["so_userid"].ToString();
                                result_3002_Data4.soType = int.Parse(dictionary6["soType"].ToString());
                                result_3002_Data4.lastPacketTime = long.Parse(dictionary6["lastPacketTime"].ToString());
                                instance4.requestListPacket.GetData.Add(result_3002_Data4);
                            }
                        }
                        // The panel is refreshed even when the request list is empty. In that case
                        // requestListPacket keeps whatever value it had before.
                        instance4.SetFriendList(m_iSocketKind);
                        this.mFriendEvent.SetInviteCount(count3);
                    }
                    else
                    {
                        // A "ret" of -1 means there are no requests. The panel is still refreshed
                        // and the invite badge is reset to zero.
                        if (ret == -1)
                        {
                            instance4.SetFriendList(m_iSocketKind);
                            this.mFriendEvent.SetInviteCount(0);
                        }
                    }
                    break;
                }
            case 3013:
                {
                    Support.StopIndicator();
                    switch (ret)
                    {
                        case 0:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                            break;
                        case 1:
                            {
                                int fPoint2 = int.Parse(dictionary2["fPoint"].ToString());
                                this.mFriendEvent.SetFriendship_Point(fPoint2);
                                this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10125, RF2UI_Popup_Control.PopupType.PB_OK);
                                break;
                            }
                        case 4:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10119, RF2UI_Popup_Control.PopupType.PB_OK);
                            break;
                        case -1:
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(67, RF2UI_Popup_Control.PopupType.PB_OK);
                            break;
                    }
                    break;
                }
            case 4013:
                {
                    this.result_Json_4013 = new Result_4013();
                    this.result_Json_4013.ret = ret;
                    if (ret == 0)
                    {
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    else
                    {
                        // helpList holds one flag per help step; a value of 1 means the step is
                        // complete.
                        List<object> list = dictionary2["helpList"] as List<object>;
                        HelpMgr helpMgr = HelpMgr.Instance();
                        int count4 = list.Count;
                        helpMgr.isCompleteHelp = new bool[count4];
                        for (int n = 0; n < count4; n++)
                        {
                            helpMgr.isCompleteHelp[n] = false;
                            if (Convert.ToInt32(list[n]) == 1)
                            {
                                helpMgr.isCompleteHelp[n] = true;
                            }
                        }
                        // The first eight help flags are overwritten with flag 8, so they all
                        // follow it. This needs at least nine entries in helpList, or it throws.
                        for (int num5 = 0; num5 < 8; num5++)
                        {
                            helpMgr.isCompleteHelp[num5] = helpMgr.isCompleteHelp[8];
                        }
                        // Chains to the notice request (2040) once the help state is loaded.
                        this.SetJsonData(2040, false, null);
                    }
                    break;
                }
            case 4014:
                {
                    this.result_Json_4014 = new Result_4014();
                    this.result_Json_4014.ret = ret;
                    if (ret == 1)
                    {
                        HelpMgr.Instance().EndTalk();
                    }
                    else
                    {
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    break;
                }
            case 4015:
                {
                    this.result_Json_4015 = new Result_4015();
                    this.result_Json_4015.ret = ret;
                    // This request serves two purposes. When the album quest check is on, it only
                    // decides whether to show the reminder dot. Otherwise it rebuilds the album
                    // quest list and opens the album.
                    bool bIsCheckAlbumQuest = this.m_bIsCheckAlbumQuest;
                    if (bIsCheckAlbumQuest)
                    {
                        this.mFriendEvent.SetAlbumQuestDot(false);
                        if (this.result_Json_4015.ret == 1)
                        {
                            List<object> list2 = dictionary2["f_list"] as List<object>;
                            foreach (Dictionary<string, object> current in list2)
                            {
                                int num6 = int.Parse(current["fGoal"].ToString());
                                int num7 = int.Parse(current["f_count"].ToString());
                                int num8 = int.Parse(current["get_reward"].ToString());
                                // The goal grows with the rewards already claimed. For example,
                                // fGoal 10 with get_reward 2 gives a target of 30 catches.
                                num6 *= (num8 + 1);
                                if (num7 >= num6)
                                {
                                    this.mFriendEvent.SetAlbumQuestDot(true);
                                    // One quest that is ready to claim is enough to show the dot,
                                    // so the scan stops at the first one.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this.result_Json_4015.ret == 1)
                        {
                            Player player = Player.Instance();
                            player.AlbumQuestInfo.ClearList();
                            List<object> list3 = dictionary2["f_list"] as List<object>;
                            foreach (Dictionary<string, object> current2 in list3)
                            {
                                int id = int.Parse(current2["fId"].ToString());
                                string title = current2["fName"].ToString();
                                int num9 = int.Parse(current2["fGoal"].ToString());
                                int curCount = int.Parse(current2["f_count"].ToString());
                                int type = int.Parse(current2["rewardId"].ToString());
                                int value = int.Parse(current2["rewardValue"].ToString());
                                int get_reward = int.Parse(current2["get_reward"].ToString());
                                // Uses the same scaling as the dot check above: base goal ×
                                // (rewards claimed + 1).
                                num9 *= (get_reward + 1);
                                player.AlbumQuestInfo.AddList(new AlbumQuestData(id, title, num9, curCount, type, value, get_reward));
                            }
                            player.AlbumQuestInfo.SortList();
                            this.mFriendEvent.mRF2UI_Control.ShowFishAlbum(0);
                        }
                        else
                        {
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        }
                        Support.StopIndicator();
                    }
                    break;
                }
            case 4016:
                this.result_Json_4016 = new Result_4016();
                this.result_Json_4016.ret = ret;
                if (this.result_Json_4016.ret == 1)
                {
                    this.result_Json_4016.data.get_count = int.Parse(dictionary2["get_count"].ToString());
                    this.mFriendEvent.mRF2UI_Control.RewardAlbumQuest(this.m_iAlbumQuestFishID, this.result_Json_4016.data.get_count, this.m_iAlbumQuestItemIndex);
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            case 4017:
            {
                this.result_Json_4017 = new Result_JsonBase();
                this.result_Json_4017.ret = ret;
                // The list is cleared before "ret" is checked, so a failed reply leaves the spot
                // quest list empty.
                this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.ClearList();
                if (this.result_Json_4017.ret == 1)
                {
                    List<object> list4 = dictionary2["q_list"] as List<object>;
                    foreach (Dictionary<string, object> current3 in list4)
                    {
                        int questID = int.Parse(current3["qIndex"].ToString());
                        int missionCnt = int.Parse(current3["qGoal"].ToString());
                        int rewardID = int.Parse(current3["rewardID"].ToString());
                        int rewardCnt = int.Parse(current3["rewardValue"].ToString());
                        this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.AddList(new SpotAlbumQuestData(questID, missionCnt, rewardID, rewardCnt));
                    }
                    // On success this chains to the fish album list request.
                    this.Game_GetFishAlbumList();
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            }
            case 4018:
            {
                if (ret == 1)
                {
                    // The reward type and value are read from the quest that is still current.
                    // They must be read before ChangeCurrentQuest replaces it below.
                    int currentRewardType = this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.GetCurrentRewardType();
                    int currentRewardValue = this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.GetCurrentRewardValue();
                    Player player2 = Player.Instance();
                    // The temp balances are set to the current balances plus the reward. Reward
                    // type 0 adds to coins, type 1 adds to bucks, and any other type changes
                    // neither.
                    player2.GetTempCoins = (int)player2.Coins;
                    player2.GetTempBucks = (int)player2.Bucks;
                    if (currentRewardType == 0)
                    {
                        player2.GetTempCoins += currentRewardValue;
                    }
                    else
                    {
                        if (currentRewardType == 1)
                        {
                            player2.GetTempBucks += currentRewardValue;
                        }
                    }
                    int questID2 = int.Parse(dictionary2["qIndex"].ToString());
                    int missionCnt2 = int.Parse(dictionary2["qGoal"].ToString());
                    int rewardID2 = int.Parse(dictionary2["rewardID"].ToString());
                    int rewardCnt2 = int.Parse(dictionary2["rewardValue"].ToString());
                    this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.ChangeCurrentQuest(new SpotAlbumQuestData(questID2, missionCnt2, rewardID2, rewardCnt2));
                    this.mFriendEvent.mRF2UI_Control.popup_control.ChangeSpotAlbumQuest();
                    RF2UI_Control.instance().popup_control.SetRewardPopupIcon(currentRewardType);
                    RF2UI_Control.instance().popup_control.SetRewardPopup_Value(currentRewardValue.ToString());
                    // Reward types 0 and 1 are currency. The flag passed to ShowRewardPopup
                    // separates them from the other reward types.
                    if (currentRewardType < 2)
                    {
                        RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
                    }
                    else
                    {
                        RF2UI_Control.instance().popup_control.ShowRewardPopup(false);
                    }
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            }
            case 4019:
            {
                this.result_Json_4019 = new Result_JsonBase();
                this.result_Json_4019.ret = ret;
                // The catch list is cleared before "ret" is checked, so a failed reply leaves it
                // empty.
                this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.ClearCatchFishList();
                if (this.result_Json_4019.ret == 1)
                {
                    List<object> list5 = dictionary2["fish_list"] as List<object>;
                    foreach (Dictionary<string, object> current4 in list5)
                    {
                        int fishId = int.Parse(current4["f_id"].ToString());
                        this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.AddCatchFish(fishId);
                    }
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowSpotAlbum(this.m_iSpotAlbumeMapIndex);
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                    // On failure the block panel is hidden as well, so the UI does not stay
                    // locked.
                    this.mFriendEvent.mRF2UI_Control.blockPanel.SetActive(false);
                }
                break;
            }
            case 2050:
                result_Json_2050 = new Result_2040();
                result_Json_2050.ret = ret;
                if (obj != null)
                {
                    result_Json_2050.error = int.Parse(obj.ToString());
                }
                else
                {
                    result_Json_2050.error = 0;
                }
                if (ret == 0)
                {
                    mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                else
                {
                    // A successful reply carries the server address to use from now on, and the
                    // chain continues with request 2010.
                    GlobalData.Str_Server_Ip = dictionary2["serverIP"].ToString();
                    SetJsonData(2010, false, null);
                }
                break;
            case 2040:
                result_Json_2040 = new Result_2040();
                result_Json_2040.ret = ret;
                NoticeMgr.Instance().clearList();
                if (result_Json_2040.ret == 1)
                {
                    // The notice list is cleared first, so a failed reply shows no stale notices.
                    NoticeMgr.Instance().setNotice(dictionary2["notice"] as List<object>);
                }
                else
                {
                    mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                    Support.StopIndicator();
                }
                break;
            case 2070:
                {
                    result_Json_2070 = new Result_2070();
                    result_Json_2070.ret = ret;
                    if (result_Json_2070.ret == 1)
                    {
                        Player player3 = Player.Instance();
                        result_Json_2070.data.mailCount = int.Parse(dictionary2["mailCount"].ToString());
                        result_Json_2070.data.fInviteCount = int.Parse(dictionary2["fInviteCount"].ToString());
                        result_Json_2070.data.fMessageCount = int.Parse(dictionary2["fMessageCount"].ToString());
                        player3.HotTimeEndTime = long.Parse(dictionary2["end_hot_time"].ToString());
                        player3.HotTimeHotEnergy = int.Parse(dictionary2["hot_time_energy"].ToString());
                        player3.HotTimeOrgEnergy = int.Parse(dictionary2["original_energy"].ToString());
                        player3.HotTimeRareRatio = int.Parse(dictionary2["rare_fish_ratio"].ToString());
                        mFriendEvent.SetMessageCount(result_Json_2070.data.mailCount, result_Json_2070.data.fInviteCount, result_Json_2070.data.fMessageCount);
                        List<object> list6 = dictionary2["spot_fish"] as List<object>;
                        int count5 = list6.Count;
                        // The catch counts are resized to the server's list length before each
                        // slot is set.
                        RF2UI_Control.instance().spotAlbumQuestt_Mgr.ResetCatchCount(count5);
                        for (int num10 = 0; num10 < count5; num10++)
                        {
                            RF2UI_Control.instance().spotAlbumQuestt_Mgr.SetCatchCount(num10, Convert.ToInt32(list6[num10]));
                        }
                        RF2UI_Control.instance().spotAlbumQuestt_Mgr.CheckEndQuest();
                        ReddotManager.Instance.Init();
                        int rivalGroup = int.Parse(dictionary2["rivalGroup"].ToString());
                        int rivalRank = int.Parse(dictionary2["rivalRank"].ToString());
                        int rivalPoint = int.Parse(dictionary2["rivalPoint"].ToString());
                        int rivalResult = int.Parse(dictionary2["rivalResult"].ToString());
                        int rivalTimes = int.Parse(dictionary2["rivalTimes"].ToString());
                        long rivalEndTime = long.Parse(dictionary2["rivalEndTime"].ToString());
                        RF2UI_Control.instance().rival_Manager.UpdateRivalGroupInfo(rivalGroup, rivalRank, rivalPoint, rivalResult, rivalTimes, rivalEndTime);
                        // Chains to the daily mission list once the counts and rival info are
                        // applied.
                        this.GetDailyMissionList();
                    }
                    else
                    {
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    break;
                }
            // 7100 and 7200 both rebuild the tournament list. 7100 belongs to the startup chain
            // and marks the server state step. 7200 goes on to fetch rankings.
            case 7100:
            case 7200:
                result_Json_7100 = new Result_7100();
                result_Json_7100.ret = ret;
                if (this.mFriendEvent.mRF2UI_Control.TournamentList == null)
                {
                    this.mFriendEvent.mRF2UI_Control.TournamentList = new List<TournamentData>();
                }
                // The list is cleared whatever "ret" is, so a failed reply leaves no tournaments.
                this.mFriendEvent.mRF2UI_Control.TournamentList.Clear();
                if (result_Json_7100.ret == 1)
                {
                    if (this.mFriendEvent.mRF2UI_Control.CurrentTournament == null)
                    {
                        this.mFriendEvent.mRF2UI_Control.CurrentTournament = new TournamentData();
                    }
                    List<object> list7 = dictionary2["list"] as List<object>;
                    foreach (Dictionary<string, object> current5 in list7)
                    {
                        this.mFriendEvent.mRF2UI_Control.TournamentList.Add(new TournamentData(int.Parse(current5["tIndex"].ToString()), int.Parse(current5["tMap"].ToString()), int.Parse(current5["tFish"].ToString()), int.Parse(current5["tType"].ToString()), this.GetLocalTime(int.Parse(current5["tStTime"].ToString())), this.GetLocalTime(int.Parse(current5["tEndTime"].ToString())), false));
                    }
                    // The first tournament becomes the current one when the list is not empty.
                    if (this.mFriendEvent.mRF2UI_Control.TournamentList.Count > 0)
                    {
                        this.mFriendEvent.mRF2UI_Control.CurrentTournament = this.mFriendEvent.mRF2UI_Control.TournamentList[0];
                    }
                    this.mFriendEvent.mRF2UI_Control.SetTournamentAlram();
                }
                if (m_iSocketKind == 7100)
                {
                    GlobalData.Instance().ServerStateStep = 1;
                }
                else
                {
                    if (this.mFriendEvent.mRF2UI_Control.TournamentList.Count > 0)
                    {
                        // Only fetches my ranking when there are open tournaments; otherwise it
                        // goes straight to the results list (7106).
                        this.ReqMyRanking(false, 0);
                    }
                    else
                    {
                        this.SetJsonData(7106, false, null);
                    }
                }
                break;
            case 7105:
            {
                this.result_Json_7105 = new Result_7105();
                this.result_Json_7105.ret = ret;
                int num11 = this.result_Json_7105.ret;
                if (num11 != 0)
                {
                    if (this.result_Json_7105.ret == 1)
                    {
                        // tourRankingType selects which list the per-index "myRankN"/"myScoreN"
                        // keys apply to. A value of 0 means the open tournaments, and any other
                        // value means the finished ones. The server must send one key pair for
                        // each list entry.
                        if (this.tourRankingType == 0)
                        {
                            int count6 = this.mFriendEvent.mRF2UI_Control.TournamentList.Count;
                            for (int num12 = 0; num12 < count6; num12++)
                            {
                                this.mFriendEvent.mRF2UI_Control.TournamentList[num12].myRanking = int.Parse(dictionary2["myRank" + num12].ToString());
                                this.mFriendEvent.mRF2UI_Control.TournamentList[num12].myScore = float.Parse(dictionary2["myScore" + num12].ToString());
                            }
                            // After the open-tournament rankings, this chains to the results list.
                            this.SetJsonData(7106, false, null);
                        }
                        else
                        {
                            int count7 = this.mFriendEvent.mRF2UI_Control.TournamentResultList.Count;
                            for (int num13 = 0; num13 < count7; num13++)
                            {
                                this.mFriendEvent.mRF2UI_Control.TournamentResultList[num13].myRanking = int.Parse(dictionary2["myRank" + num13].ToString());
                                this.mFriendEvent.mRF2UI_Control.TournamentResultList[num13].myScore = float.Parse(dictionary2["myScore" + num13].ToString());
                            }
                            this.mFriendEvent.mRF2UI_Control.tournamentMgr.showTournament();
                        }
                    }
                }
                break;
            }
            case 7106:
                result_Json_7100 = new Result_7100();
                result_Json_7100.ret = ret;
                if (mFriendEvent.mRF2UI_Control.TournamentResultList == null)
                {
                    mFriendEvent.mRF2UI_Control.TournamentResultList = new List<TournamentData>();
                }
                mFriendEvent.mRF2UI_Control.TournamentResultList.Clear();
                if (result_Json_7100.ret == 1)
                {
                    List<object> list8 = dictionary2["list"] as List<object>;
                    foreach (Dictionary<string, object> current6 in list8)
                    {
                        mFriendEvent.mRF2UI_Control.TournamentResultList.Add(new TournamentData(int.Parse(current6["tIndex"].ToString()), int.Parse(current6["tMap"].ToString()), int.Parse(current6["tFish"].ToString()), int.Parse(current6["tType"].ToString()), GetLocalTime(int.Parse(current6["tStTime"].ToString())), GetLocalTime(int.Parse(current6["tEndTime"].ToString())), true));
                    }
                }
                // If there are finished tournaments, this fetches my rankings for them (type 1).
                // That reply then shows the tournament screen. Otherwise the screen is shown
                // directly.
                if (mFriendEvent.mRF2UI_Control.TournamentResultList.Count > 0)
                {
                    ReqMyRanking(false, 1);
                }
                else
                {
                    mFriendEvent.mRF2UI_Control.tournamentMgr.showTournament();
                }
                break;
            case 7101:
            {
                this.result_Json_7101 = new Result_7101();
                this.result_Json_7101.ret = ret;
                int num14 = 0;
                int energy = 0;
                if (this.result_Json_7101.ret == 1)
                {
                    num14 = int.Parse(dictionary2["getEnergy"].ToString());
                    energy = int.Parse(dictionary2["myEnergy"].ToString());
                }
                // EnterTournament gets the raw "ret" in every case. On failure the energy values
                // passed are zero.
                this.mFriendEvent.mRF2UI_Control.EnterTournament(this.result_Json_7101.ret, num14, energy);
                Support.StopIndicator();
                break;
            }
            case 7103:
            case 7107:
                result_Json_7103 = new Result_7103();
                result_Json_7103.ret = ret;
                if (result_Json_7103.ret == 1)
                {
                    if (mFriendEvent.mRF2UI_Control.TournamentPrizeList == null)
                    {
                        mFriendEvent.mRF2UI_Control.TournamentPrizeList = new List<TournamentPrizeData>();
                    }
                    mFriendEvent.mRF2UI_Control.TournamentPrizeList.Clear();
                    List<object> list9 = dictionary2["list"] as List<object>;
                    foreach (Dictionary<string, object> current7 in list9)
                    {
                        mFriendEvent.mRF2UI_Control.TournamentPrizeList.Add(new TournamentPrizeData(int.Parse(current7["rRank"].ToString()), int.Parse(current7["rewardId"].ToString()), int.Parse(current7["rReward"].ToString())));
                    }
                    mFriendEvent.mRF2UI_Control.popup_control.ShowTournamentReward();
                }
                Support.StopIndicator();
                break;
            case 7104:
            {
                this.result_Json_7104 = new Result_7104();
                this.result_Json_7104.ret = ret;
                // A "ret" of 2 carries the same ranking data as 1, so both are parsed.
                if (this.result_Json_7104.ret == 1 || this.result_Json_7104.ret == 2)
                {
                    if (this.mFriendEvent.mRF2UI_Control.TournamentRanking == null)
                    {
                        this.mFriendEvent.mRF2UI_Control.TournamentRanking = new TournamentRankData();
                    }
                    if (this.mFriendEvent.mRF2UI_Control.TournamentRanking.rankList == null)
                    {
                        this.mFriendEvent.mRF2UI_Control.TournamentRanking.rankList = new List<RankData>();
                    }
                    this.mFriendEvent.mRF2UI_Control.TournamentRanking.rankList.Clear();
                    this.mFriendEvent.mRF2UI_Control.TournamentRanking.myRanking = int.Parse(dictionary2["myRank"].ToString());
                    this.mFriendEvent.mRF2UI_Control.TournamentRanking.myScore = float.Parse(dictionary2["myScore"].ToString());
                    List<object> list10 = dictionary2["list"] as List<object>;
                    foreach (Dictionary<string, object> current8 in list10)
                    {
                        this.mFriendEvent.mRF2UI_Control.TournamentRanking.rankList.Add(new RankData(current8["userName"].ToString(), int.Parse(current8["userLv"].ToString()), float.Parse(current8["score"].ToString()), current8["country"].ToString()));
                    }
                }
                // The ranking popup opens on every "ret". On failure it shows the ranking data
                // from before.
                this.mFriendEvent.mRF2UI_Control.popup_control.ShowTournamentRanking();
                Support.StopIndicator();
                break;
            }
            case 2000:
                result_Json_2000 = new Result_2000();
                result_Json_2000.ret = ret;
                switch (ret)
                {
                    case 1:
                        result_Json_2000.data.coin = int.Parse(dictionary2["coin"].ToString());
                        // During a recharge purchase only the temp bucks are updated. Otherwise
                        // the balance is set directly.
                        if (!this.isBuyRechargeBuck)
                        {
                            Player.Instance().Bucks = result_Json_2000.data.coin;
                        }
                        else
                        {
                            Player.Instance().GetTempBucks = result_Json_2000.data.coin;
                        }
                        break;
                }
                break;
            case 2003:
                result_Json_2003 = new Result_2003();
                result_Json_2003.ret = ret;
                switch (ret)
                {
                    case 0:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                    case 1:
                        result_Json_2003.data.userIndex = int.Parse(dictionary2["userIndex"].ToString());
                        GlobalData.Instance().UserIndexID = result_Json_2003.data.userIndex;
                        break;
                }
                break;
            case 2010:
                result_Json_2010 = new Result_2010();
                result_Json_2010.ret = ret;
                if (obj != null)
                {
                    result_Json_2010.error = int.Parse(obj.ToString());
                }
                else
                {
                    result_Json_2010.error = 0;
                }
                switch (ret)
                {
                    case 0:
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(85, RF2UI_Popup_Control.PopupType.PB_OK);
                        Support.StopIndicator();
                        break;
                    case 1:
                        if (obj2 == null)
                        {
                            mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(85, RF2UI_Popup_Control.PopupType.PB_OK);
                            Support.StopIndicator();
                        }
                        else
                        {
                            result_Json_2010.data.adStatus = int.Parse(dictionary2["adStatus"].ToString());
                            result_Json_2010.data.access = int.Parse(dictionary2["access"].ToString());
                            result_Json_2010.data.fbStatus = int.Parse(dictionary2["fbStatus"].ToString());
                            result_Json_2010.data.curServerVer = int.Parse(dictionary2["curServerVer"].ToString());
                            GlobalData.Instance().ShareON = result_Json_2010.data.adStatus;
                            GlobalData.Instance().ServerFBStateAD = result_Json_2010.data.fbStatus;
                            GlobalData.Instance().ServerVersion = result_Json_2010.data.curServerVer;
                            // An "access" of 0 blocks the player and shows the update notice with
                            // its flag set. bBlackOrMain then stops the maintenance popup from
                            // stacking on top.
                            if (result_Json_2010.data.access == 0)
                            {
                                GameObject obj4 = NGUITools.AddChild(RF2UI_Control.instance().popup_control.PopupPoint.transform.parent.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "Maintainance_Popup"));
                                obj4.GetComponent<Maintenance>().OpenUpdateNotice(true);
                                this.bBlackOrMain = true;
                                Support.StopIndicator();
                            }
                            else
                            {
                                // A server version newer than gamever shows the update notice with
                                // its flag clear, and the login chain stops here.
                                if (GlobalData.Instance().ServerVersion > gamever)
                                {
                                    GameObject obj5 = NGUITools.AddChild(RF2UI_Control.instance().popup_control.PopupPoint.transform.parent.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "Maintainance_Popup"));
                                    obj5.GetComponent<Maintenance>().OpenUpdateNotice(false);
                                    Support.StopIndicator();
                                }
                                else
                                {
                                    // m_bAdCheckInit tells the 2020 reply that this is the startup
                                    // chain, so it continues with the tournament list (7100)
                                    // rather than 2060.
                                    this.m_bAdCheckInit = true;
                                    this.SetJsonData(2020, false, null);
                                }
                            }
                        }
                        break;
                    // Any other "ret" still continues the startup chain.
                    default:
                        this.m_bAdCheckInit = true;
                        this.SetJsonData(2020, false, null);
                        break;
                }
                break;
            case 2020:
                result_Json_2020 = new Result_2020();
                result_Json_2020.ret = ret;
                if (obj != null)
                {
                    result_Json_2020.error = int.Parse(obj.ToString());
                }
                else
                {
                    result_Json_2020.error = 0;
                }
                switch (ret)
                {
                    case 0:
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(85, RF2UI_Popup_Control.PopupType.PB_OK);
                        Support.StopIndicator();
                        break;
                    case 1:
                        if (obj2 == null)
                        {
                            mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(85, RF2UI_Popup_Control.PopupType.PB_OK);
                            Support.StopIndicator();
                        }
                        else
                        {
                            result_Json_2020.data.adStatus = int.Parse(dictionary2["adStatus"].ToString());
                            result_Json_2020.data.freeBucks = int.Parse(dictionary2["freeBucks"].ToString());
                            result_Json_2020.data.adTime = int.Parse(dictionary2["adTime"].ToString());
                            Analytics.AdManager instance2 = Analytics.AdManager.Instance;
                            instance2.SetAdStatus(result_Json_2020.data.adStatus, result_Json_2020.data.adTime);
                            Analytics.AdManager.Instance.ADRewardValue = result_Json_2020.data.freeBucks;
                            // Startup goes on to 7100; outside startup the chain continues with
                            // 2060.
                            if (this.m_bAdCheckInit)
                            {
                                this.SetJsonData(7100, false, null);
                            }
                            else
                            {
                                this.SetJsonData(2060, false, null);
                            }
                        }
                        break;
                    default:
                        if (this.m_bAdCheckInit)
                        {
                            this.SetJsonData(7100, false, null);
                        }
                        else
                        {
                            this.SetJsonData(2060, false, null);
                        }
                        break;
                }
                break;
            case 2030:
                result_Json_2030 = new Result_2030();
                result_Json_2030.ret = ret;
                if (obj != null)
                {
                    result_Json_2030.error = int.Parse(obj.ToString());
                }
                else
                {
                    result_Json_2030.error = 0;
                }
                if (ret == 0)
                {
                    mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                else
                {
                    // Bucks are set directly here. The popup shows the configured ad reward, not
                    // the difference in bucks.
                    result_Json_2030.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                    Player player4 = Player.Instance();
                    player4.Bucks = result_Json_2030.data.bucks;
                    mFriendEvent.mRF2UI_Control.popup_control.ShowGetFreeBucksPopup(Analytics.AdManager.Instance.ADRewardValue);
                }
                Support.StopIndicator();
                break;
            // These two codes are accepted and ignored.
            case 2003 + 1:
                break;
            case 2003 + 2:
                break;
            case 2060:
                result_Json_2060 = new Result_2040();
                result_Json_2060.ret = ret;
                // m_iAfterLog selects what follows. A value of 0 sends the game result, using 7402
                // during a tournament and 6023 otherwise. Any other value sends 6009.
                if (m_iAfterLog == 0)
                {
                    bool isTournament = this.mFriendEvent.mRF2UI_Control.m_bIsTournament;
                    if (isTournament)
                    {
                        SetJsonData(7402, false, null);
                    }
                    else
                    {
                        SetJsonData(6023, false, null);
                    }
                }
                else
                {
                    SetJsonData(6009, false, null);
                }
                break;
            case 2093:
                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                break;
            case 3005:
                result_Json_3005 = new Result_3005();
                result_Json_3005.ret = ret;
                if (result_Json_3005.ret == 1)
                {
                    // "getCount" sits next to the numbered gift entries, so the gift count is one
                    // less than the number of data keys. For example, 4 keys means gifts "0".."2".
                    this.m_iGetTodayPcount = int.Parse(dictionary2["getCount"].ToString());
                    int num15 = dictionary2.Count - 1;
                    if (num15 > 0)
                    {
                        Result_3005.Result_3005_Data[] array = new Result_3005.Result_3005_Data[num15];
                        for (int num16 = 0; num16 < num15; num16++)
                        {
                            Dictionary<string, object> dictionary7 = dictionary2[string.Concat(new object[]
                            {
                                string.Empty,
                                num16
                            })] as Dictionary<string, object>;
                            array[num16] = new Result_3005.Result_3005_Data();
                            array[num16].pIndex = long.Parse(dictionary7["pIndex"].ToString());
                            array[num16].sender = dictionary7["sender"].ToString();
                            array[num16].socialID = long.Parse(dictionary7["socialID"].ToString());
                            array[num16].endTime = long.Parse(dictionary7["endTime"].ToString());
                            array[num16].socialID2 = dictionary7["socialID2"].ToString();
                            array[num16].socialType = int.Parse(dictionary7["socialType"].ToString());
                        }
                        result_Json_3005.getCount = this.m_iGetTodayPcount;
                        result_Json_3005.SetData(array);
                    }
                    mFriendEvent.SetInbox();
                }
                else if (result_Json_3005.ret < 0)
                {
                    this.m_iGetTodayPcount = int.Parse(dictionary2["getCount"].ToString());
                    result_Json_3005.getCount = this.m_iGetTodayPcount;
                    mFriendEvent.SetInbox();
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            case 3006:
                Support.StopIndicator();
                result_Json_3006 = new Result_3006();
                result_Json_3006.ret = ret;
                switch (ret)
                {
                    // These values are accepted with no popup.
                    case -3:
                    case -1:
                        break;
                    case -2:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(80, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 0:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 1:
                        result_Json_3006.data.getItem = int.Parse(dictionary2["getItem"].ToString());
                        result_Json_3006.data.getCount = int.Parse(dictionary2["getCount"].ToString());
                        result_Json_3006.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_3006.data.energy = int.Parse(dictionary2["energy"].ToString());
                        result_Json_3006.data.coin = int.Parse(dictionary2["coin"].ToString());
                        // The amounts go to the temp balances, not to Coins/Bucks directly. Energy
                        // is set directly, and the alarm is rescheduled after the gift list is
                        // refreshed.
                        Player.Instance().GetTempCoins = result_Json_3006.data.SC;
                        Player.Instance().GetTempBucks = result_Json_3006.data.coin;
                        Player.Instance().Energy = result_Json_3006.data.energy;
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup_Inbox(result_Json_3006.data.getItem);
                        this.Friend_MyGift_List();
                        Player.Instance().SetEnergyAlarm();
                        break;
                }
                break;
            case 3009:
                Support.StopIndicator();
                result_Json_3009 = JsonReader.Deserialize<Result_3009>(wwwData);
                switch (result_Json_3009.ret)
                {
                    case -3:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10118, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case -2:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10116, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case -1:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10117, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 0:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            case 3014:
                Support.StopIndicator();
                result_Json_3014 = JsonReader.Deserialize<Result_3014>(wwwData);
                switch (result_Json_3014.ret)
                {
                    case -3:
                    case -1:
                        break;
                    case -2:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(80, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 0:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 1:
                        {
                            Player player5 = Player.Instance();
                            // Unlike 3006, this path sets the balances directly rather than
                            // through the temp values.
                            player5.Bucks = result_Json_3014.data.coin;
                            player5.Coins = result_Json_3014.data.SC;
                            player5.Energy = result_Json_3014.data.energy;
                            RF2UI_Control.instance().popup_control.ShowGeneralPopup_Mail(88, RF2UI_Popup_Control.PopupType.PB_OK, -1, 0);
                            this.Friend_MyGift_List();
                            Player.Instance().SetEnergyAlarm();
                            break;
                        }
                }
                break;
            case 4000:
                result_Json_4000 = new Result_4000();
                result_Json_4000.ret = ret;
                if (result_Json_4000.ret == 1)
                {
                    result_Json_4000.data.energy = int.Parse(dictionary2["energy"].ToString());
                    result_Json_4000.data.energytime = dictionary2["energytime"];
                    result_Json_4000.data.curTime = long.Parse(dictionary2["curTime"].ToString());
                    result_Json_4000.data.e_charge_time = int.Parse(dictionary2["e_charge_time"].ToString());
                    List<object> list11 = dictionary2["energy_list"] as List<object>;
                    foreach (Dictionary<string, object> current9 in list11)
                    {
                        int num17 = int.Parse(current9["code"].ToString());
                        int num18 = int.Parse(current9["minusEnergy"].ToString());
                        // Fills the energy cost table by request code. spendEnergy must already
                        // cover every code the server sends.
                        RF2UI_Control.instance().spendEnergy[num17] = num18;
                    }
                    Player.Instance().Energy = result_Json_4000.data.energy;
                    Player.Instance().EnergyTime = long.Parse(result_Json_4000.data.energytime.ToString());
                    Player.Instance().EnergyTimeServer = long.Parse(result_Json_4000.data.curTime.ToString());
                    // Resetting the delta makes the recovery countdown restart from the server's
                    // current time.
                    Player.Instance().EnergyDeltaTime = 0f;
                    Player.Instance().EnergyReccoverMinute = result_Json_4000.data.e_charge_time / 60;
                    this.mFriendEvent.mRF2UI_Control.bCheck_Energy = false;
                    // Root_grp[8] is the group whose prepare window shows the energy cost, so it
                    // is refreshed only while that group is active.
                    bool activeSelf = this.mFriendEvent.mRF2UI_Control.Root_grp[8].activeSelf;
                    if (activeSelf)
                    {
                        this.mFriendEvent.mRF2UI_Control.Prepare_grp.m_PrepareWindow.SetSpendEnergy();
                    }
                    base.StartCoroutine(this.Synk_Energy_wait());
                }
                break;
            case 4002:
                result_Json_4002 = new Result_4002();
                result_Json_4002.ret = ret;
                switch (ret)
                {
                    case 0:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                    case 1:
                        // These fields are optional. They are read in a fixed order based on how
                        // many keys are present, which assumes the keys arrive in this order.
                        if (dictionary2.Count > 0)
                        {
                            result_Json_4002.data.pCount = int.Parse(dictionary2["pCount"].ToString());
                        }
                        if (dictionary2.Count > 1)
                        {
                            result_Json_4002.data.nBody = dictionary2["nBody"].ToString();
                        }
                        if (dictionary2.Count > 2)
                        {
                            result_Json_4002.data.nLink = dictionary2["nLink"].ToString();
                        }
                        break;
                    case -1:
                        break;
                }
                break;
            case 4003:
                result_Json_4003 = new Result_4003();
                result_Json_4003.ret = ret;
                switch (ret)
                {
                    case 0:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                    case 1:
                        if (dictionary2.Count > 0)
                        {
                            result_Json_4003.data.nBody = dictionary2["nBody"].ToString();
                        }
                        if (dictionary2.Count > 1)
                        {
                            result_Json_4003.data.nLink = dictionary2["nLink"].ToString();
                        }
                        break;
                }
                break;
            case 4004:
                result_Json_4004 = new Result_4004();
                result_Json_4004.ret = ret;
                switch (ret)
                {
                    case 0:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                    case 1:
                        {
                            int count8 = dictionary2.Count;
                            if (count8 > 0)
                            {
                                if (this.list_4004 == null)
                                {
                                    this.list_4004 = new List<Result_4004.Result_4004_Data>();
                                }
                                this.list_4004.Clear();
                                for (int num19 = 0; num19 < count8; num19++)
                                {
                                    Dictionary<string, object> dictionary8 = dictionary2[string.Concat(new object[]
                                    {
                                        string.Empty,
                                        num19
                                    })] as Dictionary<string, object>;
                                    this.list_4004.Add(new Result_4004.Result_4004_Data(int.Parse(dictionary8["pIndex"].ToString()), int.Parse(dictionary8["amount"].ToString())));
                                }
                                result_Json_4004.SetData(this.list_4004);
                            }
                            break;
                        }
                }
                break;
            case 4005:
                result_Json_4005 = new Result_4005();
                result_Json_4005.ret = ret;
                break;
            case 4007:
                // The message flag toggles between 0 and 1 only when the server confirms the
                // change.
                if (ret == 1)
                {
                    if (this.result_Json_4020.data.message == 0)
                    {
                        this.result_Json_4020.data.message = 1;
                    }
                    else
                    {
                        this.result_Json_4020.data.message = 0;
                    }
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            case 4008:
            {
                this.result_Json_4008 = new Result_4008();
                this.result_Json_4008.ret = ret;
                if (this.result_Json_4008.ret == 1)
                {
                    int count9 = dictionary2.Count;
                    if (count9 > 0)
                    {
                        if (this.result_Json_4008.storeData == null)
                        {
                            this.result_Json_4008.storeData = new List<Result_4008.Result_4008_Data>();
                        }
                        this.result_Json_4008.storeData.Clear();
                        int shopIndex = 0;
                        int sales = 0;
                        int price = 0;
                        int rangeIndex = 0;
                        for (int num20 = 0; num20 < count9; num20++)
                        {
                            Dictionary<string, object> dictionary9 = dictionary2[string.Concat(new object[]
                            {
                                string.Empty,
                                num20
                            })] as Dictionary<string, object>;
                            shopIndex = int.Parse(dictionary9["shopindex"].ToString());
                            sales = int.Parse(dictionary9["sales"].ToString());
                            price = int.Parse(dictionary9["price"].ToString());
                            rangeIndex = int.Parse(dictionary9["rangeIndex"].ToString());
                            this.result_Json_4008.storeData.Add(new Result_4008.Result_4008_Data(shopIndex, sales, price, rangeIndex));
                        }
                        // Prices are applied in blocks by shop index, and each block starts at its
                        // own base value. An entry is used only when it exists and its price ([1])
                        // is above zero.
                        if (this.result_Json_4008.storeData.Count > 0)
                        {
                            Player player6 = Player.Instance();
                            int[] array2 = new int[2];
                            for (int num21 = 0; num21 < 8; num21++)
                            {
                                array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(1000500 + num21);
                                if (array2 != null && array2[1] > 0)
                                {
                                    ShopInvenMgr.Instance.SetTackleBoxPrice(num21, array2[0], array2[1]);
                                }
                            }
                            for (int num22 = 0; num22 < 6; num22++)
                            {
                                array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(1001000 + num22);
                                if (array2 != null && array2[1] > 0)
                                {
                                    player6.FishTanks.SetUpgradeCost(num22, array2[1]);
                                }
                            }
                            for (int num23 = 0; num23 < 10; num23++)
                            {
                                array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(1002000 + num23);
                                if (array2 != null && array2[1] > 0)
                                {
                                    player6.InstantFishTankUp[num23] = array2[1];
                                }
                            }
                            array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(1003000);
                            if (array2 != null && array2[1] > 0)
                            {
                                player6.QuickItemPrice417 = array2[1];
                            }
                            array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(1003001);
                            if (array2 != null && array2[1] > 0)
                            {
                                player6.QuickItemPrice418 = array2[1];
                            }
                            Player player7 = Player.Instance();
                            int num24 = player7.Inventory.GetRodListCount();
                            int num25 = player7.Inventory.GetLineListCount();
                            int num26 = player7.Inventory.GetLureListCount();
                            for (int num27 = 0; num27 < num24; num27++)
                            {
                                RodData rodDataFromIndex = player7.Inventory.GetRodDataFromIndex(num27);
                                if (rodDataFromIndex != null)
                                {
                                    // Rods, lines and lures use their item id + 1000000 as the
                                    // shop index. Unlike the blocks above, there is no null check
                                    // here, so every owned item must have an entry.
                                    array2 = this.result_Json_4008.GetStoreInfo_Sales_Price((int)rodDataFromIndex.id + 1000000);
                                    rodDataFromIndex.Sales = array2[0];
                                    rodDataFromIndex.bucks = array2[1];
                                    rodDataFromIndex.rangeIndex = array2[2];
                                }
                            }
                            for (int num28 = 0; num28 < num25; num28++)
                            {
                                LineData lineDataFromIndex = player7.Inventory.GetLineDataFromIndex(num28);
                                if (lineDataFromIndex != null)
                                {
                                    array2 = this.result_Json_4008.GetStoreInfo_Sales_Price((int)lineDataFromIndex.id + 1000000);
                                    lineDataFromIndex.Sales = array2[0];
                                    lineDataFromIndex.bucks = array2[1];
                                    lineDataFromIndex.rangeIndex = array2[2];
                                }
                            }
                            for (int num29 = 0; num29 < num26; num29++)
                            {
                                LureData lureDataFromIndex = player7.Inventory.GetLureDataFromIndex(num29);
                                if (lureDataFromIndex != null)
                                {
                                    array2 = this.result_Json_4008.GetStoreInfo_Sales_Price((int)lureDataFromIndex.id + 1000000);
                                    lureDataFromIndex.Sales = array2[0];
                                    lureDataFromIndex.bucks = array2[1];
                                    lureDataFromIndex.rangeIndex = array2[2];
                                }
                            }
                            int reelListCount = player7.Inventory.GetReelListCount();
                            for (int num30 = 0; num30 < reelListCount; num30++)
                            {
                                ReelData reelDataFromIndex = player7.Inventory.GetReelDataFromIndex(num30);
                                if (reelDataFromIndex != null)
                                {
                                    // Reels use a shop index based on reel ids starting at 800.
                                    // For example, reel id 802 maps to 1000402.
                                    array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(reelDataFromIndex.id - 800 + 1000400);
                                    reelDataFromIndex.Sales = array2[0];
                                    reelDataFromIndex.bucks = array2[1];
                                }
                            }
                            for (int num31 = 0; num31 < 6; num31++)
                            {
                                array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(num31 + 1000600);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Bucks(1, num31, array2[0], array2[1]);
                            }
                            for (int num32 = 0; num32 < 6; num32++)
                            {
                                array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(num32 + 1000700);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Bucks(2, num32, array2[0], array2[1]);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Item_OrderIndex(num32, array2[2]);
                            }
                            // Shop indexes 1000707..1000718 fill item slots 6..17. Index 1000706
                            // is skipped, so these slots follow straight after the six from the
                            // loop above.
                            for (int num33 = 7; num33 < 19; num33++)
                            {
                                array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(num33 + 1000700);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Bucks(2, num33 - 1, array2[0], array2[1]);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Item_OrderIndex(num33 - 1, array2[2]);
                            }
                            for (int num34 = 0; num34 < 6; num34++)
                            {
                                array2 = this.result_Json_4008.GetStoreInfo_Sales_Price(num34 + 1000610);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Bucks(3, num34, array2[0], array2[1]);
                            }
                        }
                        // Marks the price table as loaded. This happens even when no entries were
                        // stored.
                        this.bEnd4008 = true;
                        DailyAlbum.Instance.CheckDailyAlbum(-1);
                    }
                }
                else
                {
                    PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                }
                break;
            }
            case 4009:
                result_Json_4009 = new Result_4009();
                result_Json_4009.ret = ret;
                if (result_Json_4009.ret == 1)
                {
                    result_Json_4009.data.ver = int.Parse(dictionary2["ver"].ToString());
                    // The price table is fetched again only when the server's version differs from
                    // the cached one.
                    if (result_Json_4009.data.ver != this.m_iVerShopInfo)
                    {
                        this.m_iVerShopInfo = result_Json_4009.data.ver;
                        this.GetShopPriceInfo(0);
                    }
                }
                else
                {
                    PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                }
                break;
            case 4010:
            {
                result_Json_4010 = new Result_4010();
                result_Json_4010.ret = ret;
                if (obj != null)
                {
                    result_Json_4010.error = int.Parse(obj.ToString());
                }
                else
                {
                    result_Json_4010.error = 0;
                }
                if (obj2 != null)
                {
                    int count10 = dictionary2.Count;
                    for (int num35 = 0; num35 < count10; num35++)
                    {
                        Dictionary<string, object> dictionary10 = dictionary2[string.Concat(new object[]
                        {
                            string.Empty,
                            num35
                        })] as Dictionary<string, object>;
                        long num36 = long.Parse(dictionary10["mailIndex"].ToString());
                        int messageType = int.Parse(dictionary10["messageType"].ToString());
                        int rewardItemType = int.Parse(dictionary10["rewardItemType"].ToString());
                        int rewardItemAmount = int.Parse(dictionary10["rewardItemAmount"].ToString());
                        long expTime = long.Parse(dictionary10["expTime"].ToString());
                        result_Json_4010.AddList(num36, messageType, rewardItemType, rewardItemAmount, expTime);
                    }
                    mFriendEvent.SetInbox_Mail_List(count10);
                }
                else
                {
                    mFriendEvent.SetInbox_Mail_List(0);
                }
                break;
            }
            // Mail reward claim. Its request code is 4025.
            case 4011 + 14:
                Support.StopIndicator();
                this.result_Json_4011 = new Result_4011();
                this.result_Json_4011.ret = ret;
                if (obj != null)
                {
                    this.result_Json_4011.error = int.Parse(obj.ToString());
                }
                switch (ret)
                {
                    case 0:
                        break;
                    case 1:
                        // Reward types 100..399 are items and need the new item index from the
                        // server.
                        if (this.m_iRewardType >= 100 && this.m_iRewardType < 400)
                        {
                            long rIndex = long.Parse(dictionary2["rIndex"].ToString());
                            int rewardItemAmount2 = this.m_iRewardItemAmount;
                            GetItemUI.Instance.GetItem(this.m_iRewardType, rIndex, rewardItemAmount2, false);
                        }
                        else
                        {
                            // Types 1000 and 1001 hand off to the gacha screen, and the mail list
                            // is not refreshed here.
                            if (this.m_iRewardType == 1000 || this.m_iRewardType == 1001)
                            {
                                Result_5015 result_ = JsonReader.Deserialize<Result_5015>(wwwData);
                                GotchaUI.GotchaByMail(this.m_iRewardType, result_.data);
                                return;
                            }
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup_Mail(88, RF2UI_Popup_Control.PopupType.PB_OK, this.m_iRewardType, this.m_iRewardItemAmount);
                        }
                        break;
                    case 2:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(86, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 3:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(87, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                // Any positive "ret", including the 2 and 3 error popups, refreshes the mail list.
                if (this.result_Json_4011.ret > 0)
                {
                    this.GetMailList();
                    return;
                }
                break;
            case 4012:
            {
                this.result_Json_4012 = new Result_4012();
                this.result_Json_4012.ret = ret;
                if (obj != null)
                {
                    this.result_Json_4012.error = int.Parse(obj.ToString());
                }
                else
                {
                    this.result_Json_4012.error = 0;
                }
                if (obj2 != null)
                {
                    this.result_Json_4012.newMail = int.Parse(dictionary2["newMail"].ToString());
                    this.result_Json_4012.month = int.Parse(dictionary2["month"].ToString());
                    this.result_Json_4012.conCount = int.Parse(dictionary2["conCount"].ToString());
                    this.result_Json_4012.fw_day = int.Parse(dictionary2["fw_day"].ToString());
                    this.result_Json_4012.fw_flag = int.Parse(dictionary2["fw_flag"].ToString());
                    Dictionary<string, object> dictionary11 = dictionary2["Data"] as Dictionary<string, object>;
                    int count11 = dictionary11.Count;
                    for (int num37 = 0; num37 < count11; num37++)
                    {
                        // The daily reward entries are keyed "1".."n", not from "0".
                        Dictionary<string, object> dictionary12 = dictionary11[string.Concat(new object[]
                        {
                            string.Empty,
                            num37 + 1
                        })] as Dictionary<string, object>;
                        this.result_Json_4012.addList(int.Parse(dictionary12["rewardId"].ToString()), int.Parse(dictionary12["rewardAmount"].ToString()));
                    }
                    if (ret == 1)
                    {
                        // The special popup appears only while the flag is 1 and the day is below
                        // 8.
                        RF2UI_Control.instance().bShowSpecialDailyPopup = (this.result_Json_4012.fw_flag == 1 && this.result_Json_4012.fw_day < 8);
                        RF2UI_Control.instance().setShowDaily(true);
                    }
                }
                break;
            }
            case 5000:
                Support.StopIndicator();
                result_Json_5000 = new Result_5000();
                result_Json_5000.ret = ret;
                switch (result_Json_5000.ret)
                {
                    case 1:
                        result_Json_5000.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_5000.data.coin = int.Parse(dictionary2["coin"].ToString());
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(12, RF2UI_Popup_Control.PopupType.PB_OK);
                        Player.Instance().GetTempCoins = result_Json_5000.data.SC;
                        Player.Instance().GetTempBucks = result_Json_5000.data.coin;
                        string eventName = "ITEM_REPAIR";
                        int m_Equip_type_i = this.m_Equip_type_i;
                        switch (m_Equip_type_i)
                        {
                            case 0:
                            {
                                RodData rodDataFromID = Player.Instance().Inventory.GetRodDataFromID(this.m_Equip_id_i);
                                // A repair restores the item to full durability on the client once
                                // the server confirms it. The log id uses the same +1000000 offset
                                // as the shop indexes.
                                rodDataFromID.CurDuration = rodDataFromID.CurMaxDuration;
                                ShopInvenMgr.Instance.ChangeCurrentRodInfo();
                                eventName += "_Rod";
                                break;
                            }
                            case 1:
                            {
                                LineData lineDataFromID = Player.Instance().Inventory.GetLineDataFromID(this.m_Equip_id_i);
                                lineDataFromID.CurDuration = lineDataFromID.CurMaxDuration;
                                ShopInvenMgr.Instance.ChangeCurrentLineInfo();
                                eventName += "_Line";
                                break;
                            }
                        }
                        RF2UI_Control.instance().SendLogItemMgr(eventName, this.m_Equip_id_i + 1000000, this.m_Equip_coin_bucks_type_i);
                        this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(1);
                        break;
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        ShopInvenMgr.Instance.ISCanNotCloseStore = false;
                        break;
                }
                break;
            case 5001:
                Support.StopIndicator();
                result_Json_5001 = new Result_5001();
                result_Json_5001.ret = ret;
                switch (result_Json_5001.ret)
                {
                    case 1:
                        result_Json_5001.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_5001.data.coin = int.Parse(dictionary2["coin"].ToString());
                        result_Json_5001.data.curCount = int.Parse(dictionary2["curCount"].ToString());
                        result_Json_5001.data.getToken = int.Parse(dictionary2["getToken"].ToString());
                        result_Json_5001.data.token = int.Parse(dictionary2["token"].ToString());
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(36, RF2UI_Popup_Control.PopupType.PB_OK);
                        Player.Instance().GetTempCoins = result_Json_5001.data.SC;
                        Player.Instance().GetTempBucks = result_Json_5001.data.coin;
                        Player.Instance().GotchaPoint = result_Json_5001.data.token;
                        int curCount = result_Json_5001.data.curCount;
                        string eventName2 = "ITEM_UPGRADE";
                        int m_Equip_type_i = this.m_Equip_type_i;
                        switch (m_Equip_type_i)
                        {
                            case 0:
                            {
                                RodData rodDataFromID2 = Player.Instance().Inventory.GetRodDataFromID(this.m_Equip_id_i);
                                rodDataFromID2.Upgrade();
                                rodDataFromID2.CurCount = curCount;
                                ShopInvenMgr.Instance.ChangeCurrentRodInfo();
                                eventName2 += "_Rod";
                                break;
                            }
                            case 1:
                            {
                                LineData lineDataFromID2 = Player.Instance().Inventory.GetLineDataFromID(this.m_Equip_id_i);
                                lineDataFromID2.Upgrade();
                                lineDataFromID2.CurCount = curCount;
                                ShopInvenMgr.Instance.ChangeCurrentLineInfo();
                                eventName2 += "_Line";
                                break;
                            }
                        }
                        RF2UI_Control.instance().SendLogItemMgr(eventName2, this.m_Equip_id_i + 1000000, this.m_Equip_coin_bucks_type_i);
                        break;
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            case 5002:
                {
                    result_Json_5002 = new Result_5002();
                    result_Json_5002.ret = ret;
                    int num38 = ret;
                    if (num38 == 1)
                    {
                        int count12 = dictionary2.Count;
                        int num39 = 0;
                        long rIndex2 = 0L;
                        int rID = 0;
                        Player player8 = Player.Instance();
                        for (int num40 = 0; num40 < count12; num40++)
                        {
                            Dictionary<string, object> dictionary13 = dictionary2[string.Concat(new object[]
                            {
                                string.Empty,
                                num40
                            })] as Dictionary<string, object>;
                            num39 = int.Parse(dictionary13["rType"].ToString());
                            rIndex2 = long.Parse(dictionary13["rIndex"].ToString());
                            rID = int.Parse(dictionary13["rID"].ToString());
                            string key = num39.ToString();
                            switch (key)
                            {
                                case "0":
                                    // The server sends levels starting at 1; the inventory stores
                                    // them starting at 0.
                                    player8.Inventory.SetRodData(rID, rIndex2, int.Parse(dictionary13["rLv"].ToString()) - 1, int.Parse(dictionary13["rDur"].ToString()), int.Parse(dictionary13["rCount"].ToString()));
                                    break;
                                case "1":
                                    player8.Inventory.SetLineData(rID, rIndex2, int.Parse(dictionary13["rLv"].ToString()) - 1, int.Parse(dictionary13["rDur"].ToString()), int.Parse(dictionary13["rCount"].ToString()));
                                    break;
                                case "2":
                                    player8.Inventory.SetLureData(rID, rIndex2, int.Parse(dictionary13["rCount"].ToString()));
                                    break;
                                case "3":
                                    player8.Inventory.SetReelData(rID, rIndex2);
                                    break;
                            }
                        }
                        // After rebuilding the inventory, default gear is equipped.
                        // Equip_change(-1, 0) then stores the loadout on the server.
                        player8.Inventory.EquipDefalult();
                        this.Equip_change(-1, 0L);
                        return;
                    }
                    return;
                }
            case 5003:
            {
                result_Json_5003 = new Result_5003();
                result_Json_5003.ret = ret;
                int num42 = this.result_Json_5003.ret;
                if (num42 == 1)
                {
                    this.result_Json_5003.data.rodIndex = dictionary2["rodIndex"];
                    this.result_Json_5003.data.lineIndex = dictionary2["lineIndex"];
                    this.result_Json_5003.data.lureIndex = dictionary2["lureIndex"];
                    this.result_Json_5003.data.reelIndex = dictionary2["reelIndex"];
                    Player player9 = Player.Instance();
                    player9.Inventory.EquipRodByLongIndex(long.Parse(this.result_Json_5003.data.rodIndex.ToString()));
                    player9.Inventory.EquipLineByLongIndex(long.Parse(this.result_Json_5003.data.lineIndex.ToString()));
                    player9.Inventory.EquipLureByLongIndex(long.Parse(this.result_Json_5003.data.lureIndex.ToString()));
                    player9.Inventory.EquipReelByLongIndex(long.Parse(this.result_Json_5003.data.reelIndex.ToString()));
                    ReelData equipReelData = player9.Inventory.GetEquipReelData();
                    // Reel ids start at 800, so the skin type is id − 800.
                    int reelSkinType = equipReelData.id - 800;
                    SettingData.Instance().reelSkinType = reelSkinType;
                    ReelSkin reelSkin = UnityEngine.Object.FindObjectOfType(typeof(ReelSkin)) as ReelSkin;
                    if (reelSkin != null)
                    {
                        reelSkin.skinType = SettingData.Instance().reelSkinType;
                        reelSkin.SetNomalSkin();
                    }
                    // A negative m_Equip_type_i marks the initial loadout load, which then fetches
                    // the shop prices.
                    if (this.m_Equip_type_i < 0)
                    {
                        this.GetShopPriceInfo(1);
                    }
                    RF2UI_Control.instance().ChangeBattleScene_ItemSkin();
                    RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type7(Player.Instance().Power);
                }
                break;
            }
            case 5004:
            case 5014:
            {
                Support.StopIndicator();
                result_Json_5004 = new Result_5004();
                result_Json_5004.ret = ret;
                int num43 = this.result_Json_5004.ret;
                if (num43 != 1)
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                else
                {
                    this.result_Json_5004.data.rIndex = long.Parse(dictionary2["rIndex"].ToString());
                    this.result_Json_5004.data.rCount = int.Parse(dictionary2["rCount"].ToString());
                    this.result_Json_5004.data.SC = int.Parse(dictionary2["SC"].ToString());
                    this.result_Json_5004.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                    this.mFriendEvent.mRF2UI_Control.popup_control.SetEquipBuyType(this.m_Equip_type_i, this.m_Equip_buyType);
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10106, RF2UI_Popup_Control.PopupType.PB_OK);
                    Player player10 = Player.Instance();
                    player10.GetTempCoins = result_Json_5004.data.SC;
                    player10.GetTempBucks = result_Json_5004.data.bucks;
                    int m_Equip_type_i = this.m_Equip_type_i;
                    switch (m_Equip_type_i)
                    {
                        case 0:
                            player10.Inventory.AddRodByID(this.m_Equip_id_i, this.result_Json_5004.data.rIndex, 1);
                            player10.Inventory.EquipRodByID(this.m_Equip_id_i);
                            ShopInvenMgr.Instance.ChangeCurrentRodInfo();
                            RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type6(this.m_Equip_id_i);
                            RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Rod", this.m_Equip_id_i + 1000000, this.m_Equip_buyType);
                            break;
                        case 1:
                            player10.Inventory.AddLineByID(this.m_Equip_id_i, this.result_Json_5004.data.rIndex, 1);
                            player10.Inventory.EquipLineByID(this.m_Equip_id_i);
                            ShopInvenMgr.Instance.ChangeCurrentLineInfo();
                            RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type6(this.m_Equip_id_i);
                            RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Line", this.m_Equip_id_i + 1000000, this.m_Equip_buyType);
                            break;
                        case 2:
                        {
                            // The server's rCount is the new total. Only the part above what is
                            // already held is added. For example, total 15 with 10 held adds 5.
                            int remainLureCount = player10.GetRemainLureCount(this.m_Equip_id_i);
                            player10.Inventory.AddLureByID(this.m_Equip_id_i, this.result_Json_5004.data.rIndex, this.result_Json_5004.data.rCount - remainLureCount);
                            player10.Inventory.EquipLureByID(this.m_Equip_id_i);
                            LureManager lureManager = LureManager.Instance();
                            if (lureManager != null)
                            {
                                if (lureManager.lureData != null)
                                {
                                    // The active lure object is refreshed only when the equipped
                                    // id changed, or when no lure is loaded.
                                    if (player10.Inventory.m_iEquipLureID != (int)lureManager.lureData.id)
                                    {
                                        lureManager.ChangeLure();
                                    }
                                }
                                else
                                {
                                    lureManager.ChangeLure();
                                }
                            }
                            ShopInvenMgr.Instance.ChangeCurrentLureInfo();
                            RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type6(this.m_Equip_id_i);
                            RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Lure", this.m_Equip_id_i + 1000000, this.m_Equip_buyType);
                            break;
                        }
                        case 3:
                        {
                            // A reel id minus 800 picks a bit flag, and the flag is ORed into the
                            // owned-reel mask. For example, reel 803 sets bit 4. Index 0 adds
                            // nothing, and ids above 804 would throw.
                            int[] array3 = new int[]
                            {
                                0,
                                1,
                                2,
                                4,
                                8
                            };
                            player10.MaxReelType |= array3[this.m_Equip_id_i - 800];
                            SettingData.Instance().reelSkinType = this.m_Equip_id_i - 800;
                            player10.Inventory.AddReelByID(this.m_Equip_id_i, this.result_Json_5004.data.rIndex);
                            player10.Inventory.EquipReelByID(this.m_Equip_id_i);
                            ShopInvenMgr.Instance.ChangeCurrentReelInfo();
                            RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Reel", this.m_Equip_id_i + 1000000, this.m_Equip_buyType);
                            break;
                        }
                    }
                    int m_Equip_type_i2 = this.m_Equip_type_i;
                    long lIndex = long.Parse(this.result_Json_5004.data.rIndex.ToString());
                    this.Equip_change(m_Equip_type_i2, lIndex);
                }
                break;
            }
            case 5005:
                break;
            case 5006:
                result_Json_5006 = new Result_5006();
                result_Json_5006.ret = ret;
                switch (result_Json_5006.ret)
                {
                    case 1:
                    {
                        result_Json_5006.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_5006.data.energy = int.Parse(dictionary2["energy"].ToString());
                        result_Json_5006.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                        List<object> list12 = (List<object>)dictionary2["itemAmounts"];
                        result_Json_5006.data.itemAmounts = new int[list12.Count];
                        for (int num44 = 0; num44 < list12.Count; num44++)
                        {
                            result_Json_5006.data.itemAmounts[num44] = Convert.ToInt32(list12[num44]);
                        }
                        RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Energy", this.m_Equip_shopIndex, 1);
                        if (this.m_Equip_type_i == 2)
                        {
                            this.mFriendEvent.mRF2UI_Control.popup_control.SetBuyKind(1);
                        }
                        if (this.m_Equip_type_i == 0)
                        {
                            this.mFriendEvent.mRF2UI_Control.popup_control.SetBuyGetEffectKind(1);
                        }
                        if (this.m_Equip_type_i == 1)
                        {
                            this.mFriendEvent.mRF2UI_Control.popup_control.SetBuyGetEffectKind(2);
                        }
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(40, RF2UI_Popup_Control.PopupType.PB_OK);
                        Player player11 = Player.Instance();
                        player11.GetTempCoins = result_Json_5006.data.SC;
                        player11.GetTempBucks = result_Json_5006.data.bucks;
                        player11.Energy = result_Json_5006.data.energy;
                        Player.Instance().SetEnergyAlarm();
                        for (int num45 = 0; num45 < result_Json_5006.data.itemAmounts.Length; num45++)
                        {
                            // itemAmounts are listed from item 408 upward. The first three entries
                            // also update buff icons in the order 2, 0, 1.
                            player11.SetItem(408 + num45, result_Json_5006.data.itemAmounts[num45]);
                            if (num45 == 0)
                            {
                                this.mFriendEvent.mRF2UI_Control.BuffIconView_Grp[2].SetCount(result_Json_5006.data.itemAmounts[num45]);
                            }
                            else
                            {
                                if (num45 == 1 || num45 == 2)
                                {
                                    this.mFriendEvent.mRF2UI_Control.BuffIconView_Grp[num45 - 1].SetCount(result_Json_5006.data.itemAmounts[num45]);
                                }
                            }
                        }
                        if (this.m_Equip_type_i == 2)
                        {
                            if (GameMain.Instance().CurrentScene == GameMain.SceneNum.MapSelect)
                            {
                                bool activeSelf2 = this.mFriendEvent.mRF2UI_Control.Root_grp[8].activeSelf;
                                if (activeSelf2)
                                {
                                    this.mFriendEvent.mRF2UI_Control.SetItemSlotCount();
                                    // Buying shop item 1000706 during help talk 9 moves the
                                    // tutorial on.
                                    if (this.m_Equip_shopIndex == 1000706 && HelpMgr.Instance().CheckPlayingTalk(9))
                                    {
                                        HelpMgr.Instance().NextTalk();
                                    }
                                }
                            }
                            else
                            {
                                if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
                                {
                                    // In battle, the bought item is switched on at once. 1000700
                                    // is the reel item, 1000701 is peromon and 1000702 is the
                                    // lucky item, each with its own icon slot.
                                    if (this.m_Equip_shopIndex == 1000700)
                                    {
                                        player11.UseReelItem = true;
                                        player11.ChangeUseItemState(GlobalData.Instance().UserIndexID, 0, player11.UseReelItem);
                                        this.mFriendEvent.mRF2UI_Control.SetBuffIcon(2, true);
                                    }
                                    else
                                    {
                                        if (this.m_Equip_shopIndex == 1000701)
                                        {
                                            player11.UsePeromon = true;
                                            player11.ChangeUseItemState(GlobalData.Instance().UserIndexID, 1, player11.UsePeromon);
                                            this.mFriendEvent.mRF2UI_Control.SetBuffIcon(0, true);
                                        }
                                        else
                                        {
                                            if (this.m_Equip_shopIndex == 1000702)
                                            {
                                                player11.UseLuckyItem = true;
                                                player11.ChangeUseItemState(GlobalData.Instance().UserIndexID, 2, player11.UseLuckyItem);
                                                this.mFriendEvent.mRF2UI_Control.SetBuffIcon(1, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                    default:
                        if (this.m_Equip_shopIndex == 1000706)
                        {
                            // A failed purchase of 1000706 also closes the tutorial help.
                            HelpMgr.Instance().CloseHelp();
                        }
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            case 5007:
                result_Json_5007 = new Result_5007();
                result_Json_5007.ret = ret;
                switch (result_Json_5007.ret)
                {
                    case 1:
                        result_Json_5007.data.map0 = int.Parse(dictionary2["map0"].ToString());
                        result_Json_5007.data.map1 = int.Parse(dictionary2["map1"].ToString());
                        result_Json_5007.data.map2 = int.Parse(dictionary2["map2"].ToString());
                        result_Json_5007.data.map3 = int.Parse(dictionary2["map3"].ToString());
                        result_Json_5007.data.map4 = int.Parse(dictionary2["map4"].ToString());
                        result_Json_5007.data.map5 = int.Parse(dictionary2["map5"].ToString());
                        result_Json_5007.data.map6 = int.Parse(dictionary2["map6"].ToString());
                        result_Json_5007.data.map7 = int.Parse(dictionary2["map7"].ToString());
                        result_Json_5007.data.map8 = int.Parse(dictionary2["map8"].ToString());
                        result_Json_5007.data.map9 = int.Parse(dictionary2["map9"].ToString());
                        result_Json_5007.data.map10 = int.Parse(dictionary2["map10"].ToString());
                        result_Json_5007.data.map11 = int.Parse(dictionary2["map11"].ToString());
                        result_Json_5007.data.map12 = int.Parse(dictionary2["map12"].ToString());
                        result_Json_5007.data.map13 = int.Parse(dictionary2["map13"].ToString());
                        result_Json_5007.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                        Player player12 = Player.Instance();
                        player12.MapOpenState_Normal[0] = result_Json_5007.data.map0;
                        player12.MapOpenState_Normal[1] = result_Json_5007.data.map1;
                        player12.MapOpenState_Normal[2] = result_Json_5007.data.map2;
                        player12.MapOpenState_Normal[3] = result_Json_5007.data.map3;
                        player12.MapOpenState_Normal[4] = result_Json_5007.data.map4;
                        player12.MapOpenState_Normal[5] = result_Json_5007.data.map5;
                        player12.MapOpenState_Normal[6] = result_Json_5007.data.map6;
                        player12.MapOpenState_Ex[0] = result_Json_5007.data.map7;
                        player12.MapOpenState_Ex[1] = result_Json_5007.data.map8;
                        player12.MapOpenState_Ex[2] = result_Json_5007.data.map9;
                        player12.MapOpenState_Ex[3] = result_Json_5007.data.map10;
                        player12.MapOpenState_Ex[4] = result_Json_5007.data.map11;
                        player12.MapOpenState_Ex[5] = result_Json_5007.data.map12;
                        player12.MapOpenState_Ex[6] = result_Json_5007.data.map13;
                        player12.Bucks = result_Json_5007.data.bucks;
                        this.mFriendEvent.mRF2UI_Control.RefreshSelectMap();
                        // The map shop indexes start at 1000800, so subtracting it gives the map
                        // number.
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowBuyMapOpen(this.m_Equip_shopIndex - 1000800);
                        RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Map", this.m_Equip_shopIndex, 1);
                        break;
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            case 5017:
            {
                Result_5017 result_5 = JsonReader.Deserialize<Result_5017>(wwwData);
                if (result_5.ret == 1)
                {
                    Player player13 = Player.Instance();
                    int count13 = result_5.data.map_list.Count;
                    for (int num46 = 0; num46 < count13; num46++)
                    {
                        int mapindex = result_5.data.map_list[num46].mapIndex;
                        // Map indexes of 100 and above are the extra maps; the value modulo 100 is
                        // the slot. For example, 103 is extra map 3.
                        if (mapindex < 100)
                        {
                            player13.MapOpenState_Normal[mapindex] = result_5.data.map_list[num46].opened;
                            // A map the player's rank already qualifies for is shown as opened
                            // even when the server reports 0.
                            if (player13.Rank >= RF2UI_Control.instance().aRequireRank[mapindex] && player13.MapOpenState_Normal[mapindex] == 0)
                            {
                                player13.MapOpenState_Normal[mapindex] = 1;
                            }
                        }
                        else
                        {
                            mapindex %= 100;
                            player13.MapOpenState_Ex[mapindex] = result_5.data.map_list[num46].opened;
                            if (player13.Rank >= RF2UI_Control.instance().aRequireRankEx[mapindex] && player13.MapOpenState_Ex[mapindex] == 0)
                            {
                                player13.MapOpenState_Ex[mapindex] = 1;
                            }
                        }
                    }
                    // Chains to the help state request (4013).
                    this.SetJsonData(4013, false, null);
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            }
            case 5018:
            {
                Result_5018 result_5018 = JsonReader.Deserialize<Result_5018>(wwwData);
                if (result_5018.ret == 1)
                {
                    Player player14 = Player.Instance();
                    int count14 = result_5018.data.map_list.Count;
                    for (int num47 = 0; num47 < count14; num47++)
                    {
                        int mapindex2 = result_5018.data.map_list[num47].mapIndex;
                        if (mapindex2 < 100)
                        {
                            player14.MapOpenState_Normal[mapindex2] = result_5018.data.map_list[num47].opened;
                        }
                        else
                        {
                            mapindex2 %= 100;
                            player14.MapOpenState_Ex[mapindex2] = result_5018.data.map_list[num47].opened;
                        }
                    }
                    player14.Bucks = result_5018.data.bucks;
                    this.mFriendEvent.mRF2UI_Control.RefreshSelectMap();
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowBuyMapOpen(this.m_Equip_shopIndex - 1000800);
                    RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Map", this.m_Equip_shopIndex, 1);
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            }
            case 5008:
            {
                result_Json_5008 = new Result_5008();
                result_Json_5008.ret = ret;
                Player player15 = Player.Instance();
                switch (result_Json_5008.ret)
                {
                    case 0:
                        mFriendEvent.mRF2UI_Control.popup_control.Close_UpgradePopup();
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 1:
                        result_Json_5008.data.fishTank = int.Parse(dictionary2["fishTank"].ToString());
                        result_Json_5008.data.tempUpgrade = int.Parse(dictionary2["tempUpgrade"].ToString());
                        result_Json_5008.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_5008.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                        player15.GetTempCoins = result_Json_5008.data.SC;
                        player15.GetTempBucks = result_Json_5008.data.bucks;
                        // The server sends the tank level starting at 1; the client stores it
                        // starting at 0.
                        player15.FishTanks.SetLevel(result_Json_5008.data.fishTank - 1);
                        player15.TempUpgrade = result_Json_5008.data.tempUpgrade;
                        int num48 = m_Equip_shopIndex;
                        switch (num48)
                        {
                            case 1001000:
                            case 1001001:
                            case 1001002:
                            case 1001003:
                            case 1001004:
                            case 1001005:
                                // Permanent tank upgrades apply the balances directly and then run
                                // the upgrade.
                                player15.Coins = result_Json_5008.data.SC;
                                player15.GetTempCoins = (int)player15.Coins;
                                player15.Bucks = result_Json_5008.data.bucks;
                                player15.GetTempBucks = (int)player15.Bucks;
                                player15.FishTanks.Upgrade();
                                bool activeSelf3 = mFriendEvent.mRF2UI_Control.Root_grp[12].activeSelf;
                                if (activeSelf3)
                                {
                                    mFriendEvent.mRF2UI_Control.SetBattleResultFishTankInfo();
                                }
                                bool activeSelf4 = mFriendEvent.mRF2UI_Control.Root_grp[11].activeSelf;
                                if (activeSelf4)
                                {
                                    mFriendEvent.mRF2UI_Control.SetPlayerFishTankInfo();
                                }
                                mFriendEvent.mRF2UI_Control.popup_control.Popup_Upgrade_Panel.Upgade_ani.SetActive(true);
                                RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Tank", m_Equip_shopIndex, 1);
                                break;
                            case 1002000:
                            case 1002001:
                            case 1002002:
                            case 1002003:
                            case 1002004:
                            case 1002005:
                            case 1002006:
                            case 1002007:
                            case 1002008:
                            case 1002009:
                            {
                                player15.FishTanks.AddFishDataTemp(GameData.Instance().fishData);
                                string size = string.Format("{0:f2}", GameData.Instance().fishData.Size);
                                Game_FishTank_IN(GameData.Instance().fishData.id.ToString(), size);
                                mFriendEvent.mRF2UI_Control.popup_control.SetBuyKind(1);
                                if (player15.FishTanks.Level < player15.FishTanks.MaxLevel)
                                {
                                    mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(7, RF2UI_Popup_Control.PopupType.PB_OK);
                                }
                                else
                                {
                                    mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(91, RF2UI_Popup_Control.PopupType.PB_OK);
                                }
                                // The log offset uses the tank level. For example, tank level 3
                                // logs shop index + 1.
                                RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_TempTank", m_Equip_shopIndex + (result_Json_5008.data.fishTank - 2), 1);
                                break;
                            }
                            case 1000914:
                                mFriendEvent.mRF2UI_Control.popup_control.SetBuyKind(1);
                                mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(90, RF2UI_Popup_Control.PopupType.PB_OK);
                                RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Power", m_Equip_shopIndex, 1);
                                break;
                        }
                        break;
                    case -1:
                    case -2:
                        break;
                }
                break;
            }
            case 5009:
                Support.StopIndicator();
                result_Json_5009 = new Result_5009();
                result_Json_5009.ret = ret;
                switch (result_Json_5009.ret)
                {
                    case 1:
                    {
                        result_Json_5009.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_5009.data.coin = int.Parse(dictionary2["coin"].ToString());
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(12, RF2UI_Popup_Control.PopupType.PB_OK);
                        Player player16 = Player.Instance();
                        player16.GetTempCoins = result_Json_5009.data.SC;
                        player16.GetTempBucks = result_Json_5009.data.coin;
                        if (this.m_iEquip_Rid > -1)
                        {
                            RodData rodDataFromID3 = player16.Inventory.GetRodDataFromID(this.m_iEquip_Rid);
                            // The daily mission counts only when the item was actually damaged.
                            if (rodDataFromID3.CurDuration < rodDataFromID3.CurMaxDuration)
                            {
                                this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(1);
                            }
                            rodDataFromID3.CurDuration = rodDataFromID3.CurMaxDuration;
                        }
                        if (this.m_iEquip_Lid > -1)
                        {
                            LineData lineDataFromID3 = player16.Inventory.GetLineDataFromID(this.m_iEquip_Lid);
                            if (lineDataFromID3.CurDuration < lineDataFromID3.CurMaxDuration)
                            {
                                this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(1);
                            }
                            lineDataFromID3.CurDuration = lineDataFromID3.CurMaxDuration;
                        }
                        RF2UI_Control.instance().SendLogItemMgr("ITEM_REPAIR_ALL", 0, this.m_Equip_coin_bucks_type_i);
                        BattleUI.Instance().EquipmentWindow_grp.ChangeData();
                        break;
                    }
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            case 5010:
                Support.StopIndicator();
                result_Json_5010 = new Result_5010();
                result_Json_5010.ret = ret;
                switch (result_Json_5010.ret)
                {
                    case 1:
                    {
                        result_Json_5010.data.coin = int.Parse(dictionary2["coin"].ToString());
                        Player player17 = Player.Instance();
                        player17.GetTempBucks = result_Json_5010.data.coin;
                        // The lost lure and its index come from the popup that asked for the
                        // recovery.
                        int lID = (int)this.mFriendEvent.mRF2UI_Control.popup_control.LostLure.id;
                        long result = this.mFriendEvent.mRF2UI_Control.popup_control.LostLureIndex;
                        player17.Inventory.AddLureByID(lID, result, 1);
                        player17.Inventory.EquipLureByID(lID);
                        LureManager lureManager2 = LureManager.Instance();
                        if (lureManager2 != null)
                        {
                            if (lureManager2.lureData != null)
                            {
                                if (player17.Inventory.m_iEquipLureID != (int)lureManager2.lureData.id)
                                {
                                    lureManager2.ChangeLure();
                                }
                            }
                            else
                            {
                                lureManager2.ChangeLure();
                            }
                        }
                        RF2UI_Control.instance().SendLogItemMgr("Recover_LURE", lID + 1000000, 1);
                        this.Equip_change(2, result);
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10100, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    }
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            case 5011:
                Support.StopIndicator();
                result_Json_5011 = new Result_5011();
                result_Json_5011.ret = ret;
                switch (result_Json_5011.ret)
                {
                    case 1:
                        mFriendEvent.mRF2UI_Control.popup_control.pause_end = true;
                        BattleUI.Instance().EquipmentWindow_grp.ChangeData();
                        break;
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            case 6000:
                result_Json_6000 = new Result_6000();
                result_Json_6000.ret = ret;
                switch (result_Json_6000.ret)
                {
                    case 1:
                        result_Json_6000.data.q0id = int.Parse(dictionary2["q0id"].ToString());
                        result_Json_6000.data.q0cnt = int.Parse(dictionary2["q0cnt"].ToString());
                        result_Json_6000.data.q0rewardid = int.Parse(dictionary2["q0rewardid"].ToString());
                        result_Json_6000.data.q0rewardcnt = int.Parse(dictionary2["q0rewardcnt"].ToString());
                        result_Json_6000.data.qm0id = int.Parse(dictionary2["qm0id"].ToString());
                        result_Json_6000.data.qm0cnt = int.Parse(dictionary2["qm0cnt"].ToString());
                        result_Json_6000.data.qm0rewardid = int.Parse(dictionary2["qm0rewardid"].ToString());
                        result_Json_6000.data.qm0rewardcnt = int.Parse(dictionary2["qm0rewardcnt"].ToString());
                        result_Json_6000.data.qm1id = int.Parse(dictionary2["qm1id"].ToString());
                        result_Json_6000.data.qm1cnt = int.Parse(dictionary2["qm1cnt"].ToString());
                        result_Json_6000.data.qm1rewardid = int.Parse(dictionary2["qm1rewardid"].ToString());
                        result_Json_6000.data.qm1rewardcnt = int.Parse(dictionary2["qm1rewardcnt"].ToString());
                        result_Json_6000.data.qm2id = int.Parse(dictionary2["qm2id"].ToString());
                        result_Json_6000.data.qm2cnt = int.Parse(dictionary2["qm2cnt"].ToString());
                        result_Json_6000.data.qm2rewardid = int.Parse(dictionary2["qm2rewardid"].ToString());
                        result_Json_6000.data.qm2rewardcnt = int.Parse(dictionary2["qm2rewardcnt"].ToString());
                        result_Json_6000.data.qm3id = int.Parse(dictionary2["qm3id"].ToString());
                        result_Json_6000.data.qm3cnt = int.Parse(dictionary2["qm3cnt"].ToString());
                        result_Json_6000.data.qm3rewardid = int.Parse(dictionary2["qm3rewardid"].ToString());
                        result_Json_6000.data.qm3rewardcnt = int.Parse(dictionary2["qm3rewardcnt"].ToString());
                        result_Json_6000.data.qm4id = int.Parse(dictionary2["qm4id"].ToString());
                        result_Json_6000.data.qm4cnt = int.Parse(dictionary2["qm4cnt"].ToString());
                        result_Json_6000.data.qm4rewardid = int.Parse(dictionary2["qm4rewardid"].ToString());
                        result_Json_6000.data.qm4rewardcnt = int.Parse(dictionary2["qm4rewardcnt"].ToString());
                        result_Json_6000.data.qm5id = int.Parse(dictionary2["qm5id"].ToString());
                        result_Json_6000.data.qm5cnt = int.Parse(dictionary2["qm5cnt"].ToString());
                        result_Json_6000.data.qm5rewardid = int.Parse(dictionary2["qm5rewardid"].ToString());
                        result_Json_6000.data.qm5rewardcnt = int.Parse(dictionary2["qm5rewardcnt"].ToString());
                        result_Json_6000.data.qm6id = int.Parse(dictionary2["qm6id"].ToString());
                        result_Json_6000.data.qm6cnt = int.Parse(dictionary2["qm6cnt"].ToString());
                        result_Json_6000.data.qm6rewardid = int.Parse(dictionary2["qm6rewardid"].ToString());
                        result_Json_6000.data.qm6rewardcnt = int.Parse(dictionary2["qm6rewardcnt"].ToString());
                        result_Json_6000.data.qm7id = int.Parse(dictionary2["qm7id"].ToString());
                        result_Json_6000.data.qm7cnt = int.Parse(dictionary2["qm7cnt"].ToString());
                        result_Json_6000.data.qm7rewardid = int.Parse(dictionary2["qm7rewardid"].ToString());
                        result_Json_6000.data.qm7rewardcnt = int.Parse(dictionary2["qm7rewardcnt"].ToString());
                        result_Json_6000.data.qm8id = int.Parse(dictionary2["qm8id"].ToString());
                        result_Json_6000.data.qm8cnt = int.Parse(dictionary2["qm8cnt"].ToString());
                        result_Json_6000.data.qm8rewardid = int.Parse(dictionary2["qm8rewardid"].ToString());
                        result_Json_6000.data.qm8rewardcnt = int.Parse(dictionary2["qm8rewardcnt"].ToString());
                        result_Json_6000.data.qm9id = int.Parse(dictionary2["qm9id"].ToString());
                        result_Json_6000.data.qm9cnt = int.Parse(dictionary2["qm9cnt"].ToString());
                        result_Json_6000.data.qm9rewardid = int.Parse(dictionary2["qm9rewardid"].ToString());
                        result_Json_6000.data.qm9rewardcnt = int.Parse(dictionary2["qm9rewardcnt"].ToString());
                        result_Json_6000.data.qm10id = int.Parse(dictionary2["qm10id"].ToString());
                        result_Json_6000.data.qm10cnt = int.Parse(dictionary2["qm10cnt"].ToString());
                        result_Json_6000.data.qm10rewardid = int.Parse(dictionary2["qm10rewardid"].ToString());
                        result_Json_6000.data.qm10rewardcnt = int.Parse(dictionary2["qm10rewardcnt"].ToString());
                        result_Json_6000.data.qm11id = int.Parse(dictionary2["qm11id"].ToString());
                        result_Json_6000.data.qm11cnt = int.Parse(dictionary2["qm11cnt"].ToString());
                        result_Json_6000.data.qm11rewardid = int.Parse(dictionary2["qm11rewardid"].ToString());
                        result_Json_6000.data.qm11rewardcnt = int.Parse(dictionary2["qm11rewardcnt"].ToString());
                        result_Json_6000.data.qm12id = int.Parse(dictionary2["qm12id"].ToString());
                        result_Json_6000.data.qm12cnt = int.Parse(dictionary2["qm12cnt"].ToString());
                        result_Json_6000.data.qm12rewardid = int.Parse(dictionary2["qm12rewardid"].ToString());
                        result_Json_6000.data.qm12rewardcnt = int.Parse(dictionary2["qm12rewardcnt"].ToString());
                        result_Json_6000.data.qm13id = int.Parse(dictionary2["qm13id"].ToString());
                        result_Json_6000.data.qm13cnt = int.Parse(dictionary2["qm13cnt"].ToString());
                        result_Json_6000.data.qm13rewardid = int.Parse(dictionary2["qm13rewardid"].ToString());
                        result_Json_6000.data.qm13rewardcnt = int.Parse(dictionary2["qm13rewardcnt"].ToString());
                        this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.SetSyncParameter(result_Json_6000.data.q0id, result_Json_6000.data.q0cnt, result_Json_6000.data.q0rewardid, result_Json_6000.data.q0rewardcnt);
                        Player player18 = Player.Instance();
                        player18.SetMapQuestMaxCount();
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm0id, result_Json_6000.data.qm0cnt, result_Json_6000.data.qm0rewardid, result_Json_6000.data.qm0rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm1id, result_Json_6000.data.qm1cnt, result_Json_6000.data.qm1rewardid, result_Json_6000.data.qm1rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm2id, result_Json_6000.data.qm2cnt, result_Json_6000.data.qm2rewardid, result_Json_6000.data.qm2rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm3id, result_Json_6000.data.qm3cnt, result_Json_6000.data.qm3rewardid, result_Json_6000.data.qm3rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm4id, result_Json_6000.data.qm4cnt, result_Json_6000.data.qm4rewardid, result_Json_6000.data.qm4rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm5id, result_Json_6000.data.qm5cnt, result_Json_6000.data.qm5rewardid, result_Json_6000.data.qm5rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm6id, result_Json_6000.data.qm6cnt, result_Json_6000.data.qm6rewardid, result_Json_6000.data.qm6rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm7id, result_Json_6000.data.qm7cnt, result_Json_6000.data.qm7rewardid, result_Json_6000.data.qm7rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm8id, result_Json_6000.data.qm8cnt, result_Json_6000.data.qm8rewardid, result_Json_6000.data.qm8rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm9id, result_Json_6000.data.qm9cnt, result_Json_6000.data.qm9rewardid, result_Json_6000.data.qm9rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm10id, result_Json_6000.data.qm10cnt, result_Json_6000.data.qm10rewardid, result_Json_6000.data.qm10rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm11id, result_Json_6000.data.qm11cnt, result_Json_6000.data.qm11rewardid, result_Json_6000.data.qm11rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm12id, result_Json_6000.data.qm12cnt, result_Json_6000.data.qm12rewardid, result_Json_6000.data.qm12rewardcnt);
                        player18.SetMapQuestSyncValue(result_Json_6000.data.qm13id, result_Json_6000.data.qm13cnt, result_Json_6000.data.qm13rewardid, result_Json_6000.data.qm13rewardcnt);
                        this.Game_SpotAlubmQuestList();
                        break;
                }
                break;
            case 6019:
            {
                Result_6019 result_6019 = JsonReader.Deserialize<Result_6019>(wwwData);
                if (result_6019.ret == 1)
                {
                    int count15 = result_6019.data.questList.Count;
                    Player player19 = Player.Instance();
                    player19.SetMapQuestMaxCount();
                    for (int num49 = 0; num49 < count15; num49++)
                    {
                        int questID3 = result_6019.data.questList[num49].questID;
                        int progressCol = result_6019.data.questList[num49].questCnt;
                        int rewardID2 = result_6019.data.questList[num49].rewardID;
                        int rewardCnt2 = result_6019.data.questList[num49].rewardCnt;
                        // Quest ids below 10000 are rank quests; higher ids are map quests.
                        if (questID3 < 10000)
                        {
                            this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.SetSyncParameter(questID3, progressCol, rewardID2, rewardCnt2);
                        }
                        else
                        {
                            player19.SetMapQuestSyncValue(questID3, progressCol, rewardID2, rewardCnt2);
                        }
                    }
                    this.Game_SpotAlubmQuestList();
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            }
            case 6020:
                Result_6020 result_6020 = JsonReader.Deserialize<Result_6020>(wwwData);
                switch (result_6020.ret)
                {
                    case 1:
                    {
                        Player player20 = Player.Instance();
                        player20.GetTempCoins = result_6020.data.SC;
                        player20.GetTempBucks = result_6020.data.bucks;
                        player20.rankMan.SetCurRank(result_6020.data.myLv - 1, 0, 0);
                        player20.CurExp = result_6020.data.uExp;
                        player20.NextExp = result_6020.data.nextExp;
                        player20.TotalExp = result_6020.data.totalExp;
                        player20.SetItem(408, result_6020.data.item408);
                        player20.SetItem(409, result_6020.data.item409);
                        player20.SetItem(410, result_6020.data.item410);
                        this.mFriendEvent.SetFriendship_Point(result_6020.data.fPoint);
                        player20.Energy = result_6020.data.myEnergy;
                        player20.EnergyTime = result_6020.data.myEnergyTime;
                        player20.SetEnergyAlarm();
                        // When m_qEnd is 1, the quest reward was claimed. Otherwise only progress
                        // was synced, and completed quests are queued for display.
                        if (this.m_qEnd == 1)
                        {
                            if (this.m_qType < 0)
                            {
                                this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.ChangeQuestNumber();
                                bool activeSelf5 = NGUITools.GetActive(this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root);
                                if (activeSelf5)
                                {
                                    this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.GetComponent<QuestWindow>().ChangeInfo(0, 0, -1);
                                }
                                else
                                {
                                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(1, 0, 0);
                                }
                                RF2UI_Control.instance().SendLogQuestComplete("MainQuest_Complete", this.m_qID);
                            }
                            else
                            {
                                // m_qType is encoded as map×100 + mode, below 1000. For example,
                                // 103 is map 3 in mode 1. Values of 1000 and above are daily
                                // missions.
                                if (this.m_qType < 1000)
                                {
                                    int num50 = this.m_qType % 100;
                                    int num51 = this.m_qType / 100;
                                    player20.SetMapQuestChange(num50, num51);
                                    bool activeSelf6 = NGUITools.GetActive(this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root);
                                    if (activeSelf6)
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.GetComponent<QuestWindow>().ChangeInfo(num50, num51, num50 * 2 + num51);
                                    }
                                    else
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(0, num50, num51);
                                    }
                                    RF2UI_Control.instance().SendLogQuestComplete("SubQuest" + this.m_qType + "_Complete", this.m_qID);
                                }
                                else
                                {
                                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetStateChangeReceiveEnd(this.m_dailyTypeKind);
                                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(7);
                                }
                            }
                            // Daily missions show no reward popup.
                            if (this.m_qType < 1000)
                            {
                                this.mFriendEvent.mRF2UI_Control.popup_control.ShowRewardPopup(true);
                            }
                        }
                        else
                        {
                            if (this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList == null)
                            {
                                this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList = new List<Class_QuestShowLIst>();
                                this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList.Clear();
                            }
                            if (this.m_qType < 0)
                            {
                                if (this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.IsComplete())
                                {
                                    // While the quest window is closed, completions are queued;
                                    // while it is open, they are shown at once.
                                    if (!this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.activeSelf)
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList.Add(new Class_QuestShowLIst(1, 0, 0));
                                    }
                                    else
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(1, 0, 0);
                                    }
                                }
                            }
                            else
                            {
                                if (this.m_qType < 1000)
                                {
                                    int num52 = this.m_qType % 100;
                                    int num53 = this.m_qType / 100;
                                    bool mapQuestFishState_Clear = player20.GetMapQuestFishState_Clear(num52, num53);
                                    if (mapQuestFishState_Clear)
                                    {
                                        if (!this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.activeSelf)
                                        {
                                            this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList.Add(new Class_QuestShowLIst(2, num52, num53));
                                        }
                                        else
                                        {
                                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(2, num52, num53);
                                        }
                                    }
                                }
                                else
                                {
                                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetStateChangeDailyMission(this.m_dailyTypeKind);
                                }
                            }
                        }
                        break;
                    }
                    default:
                        if (this.m_qEnd == 1)
                        {
                            Support.StopIndicator();
                            // A "ret" of 6 is handled by the back-key check instead of the error
                            // popup.
                            if (result_6020.ret == 6)
                            {
                                RF2UI_Control.instance().popup_control.CheckBackKeyQuest_030();
                            }
                            else
                            {
                                this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                            }
                        }
                        break;
                }
                break;
            case 6001:
                result_Json_6001 = new Result_6001();
                result_Json_6001.ret = ret;
                switch (result_Json_6001.ret)
                {
                    case 1:
                        result_Json_6001.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_6001.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                        result_Json_6001.data.myLv = int.Parse(dictionary2["myLv"].ToString());
                        result_Json_6001.data.uExp = int.Parse(dictionary2["uExp"].ToString());
                        result_Json_6001.data.nextExp = int.Parse(dictionary2["nextExp"].ToString());
                        result_Json_6001.data.totalExp = int.Parse(dictionary2["totalExp"].ToString());
                        result_Json_6001.data.item408 = int.Parse(dictionary2["item408"].ToString());
                        result_Json_6001.data.item409 = int.Parse(dictionary2["item409"].ToString());
                        result_Json_6001.data.item410 = int.Parse(dictionary2["item410"].ToString());
                        result_Json_6001.data.fPoint = int.Parse(dictionary2["fPoint"].ToString());
                        result_Json_6001.data.myEnergy = int.Parse(dictionary2["myEnergy"].ToString());
                        result_Json_6001.data.myEnergyTime = dictionary2["myEnergyTime"];
                        Player player21 = Player.Instance();
                        player21.GetTempCoins = result_Json_6001.data.SC;
                        player21.GetTempBucks = result_Json_6001.data.bucks;
                        player21.rankMan.SetCurRank(result_Json_6001.data.myLv - 1, 0, 0);
                        player21.CurExp = result_Json_6001.data.uExp;
                        player21.NextExp = result_Json_6001.data.nextExp;
                        player21.TotalExp = result_Json_6001.data.totalExp;
                        player21.SetItem(408, result_Json_6001.data.item408);
                        player21.SetItem(409, result_Json_6001.data.item409);
                        player21.SetItem(410, result_Json_6001.data.item410);
                        this.mFriendEvent.SetFriendship_Point(result_Json_6001.data.fPoint);
                        player21.Energy = result_Json_6001.data.myEnergy;
                        player21.EnergyTime = long.Parse(result_Json_6001.data.myEnergyTime.ToString());
                        Player.Instance().SetEnergyAlarm();
                        if (this.m_qEnd == 1)
                        {
                            if (this.m_qType < 0)
                            {
                                this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.ChangeQuestNumber();
                                bool activeSelf7 = RF2UI_Control.instance().Root_grp[8].activeSelf;
                                if (activeSelf7)
                                {
                                    RF2UI_Control.instance().ShowPrepare(0);
                                }
                                else
                                {
                                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(1, 0, 0);
                                }
                                RF2UI_Control.instance().SendLogQuestComplete("MainQuest_Complete", this.m_qID);
                            }
                            else
                            {
                                // This code uses a different numbering than 6020. Types 0..6 are
                                // normal maps, 7..13 are extra maps (type − 7), and 14 and above
                                // are daily missions.
                                if (this.m_qType < 7)
                                {
                                    player21.SetMapQuestChange(this.m_qType, 0);
                                    bool activeSelf8 = RF2UI_Control.instance().Root_grp[8].activeSelf;
                                    if (activeSelf8)
                                    {
                                        RF2UI_Control.instance().ShowPrepare(1);
                                    }
                                    else
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(0, this.m_qType, 0);
                                    }
                                    RF2UI_Control.instance().SendLogQuestComplete("SubQuest" + this.m_qType + "_Complete", this.m_qID);
                                }
                                else
                                {
                                    if (this.m_qType < 14)
                                    {
                                        player21.SetMapQuestChange(this.m_qType - 7, 1);
                                        bool activeSelf9 = RF2UI_Control.instance().Root_grp[8].activeSelf;
                                        if (activeSelf9)
                                        {
                                            RF2UI_Control.instance().ShowPrepare(1);
                                        }
                                        else
                                        {
                                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(0, this.m_qType - 7, 1);
                                        }
                                        RF2UI_Control.instance().SendLogQuestComplete("SubQuest" + this.m_qType + "_Complete", this.m_qID);
                                    }
                                    else
                                    {
                                        this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetStateChangeReceiveEnd(this.m_dailyTypeKind);
                                        this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(7);
                                    }
                                }
                            }
                            if (this.m_qType < 14)
                            {
                                this.mFriendEvent.mRF2UI_Control.popup_control.ShowRewardPopup(true);
                            }
                        }
                        else
                        {
                            if (this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList == null)
                            {
                                this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList = new List<Class_QuestShowLIst>();
                                this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList.Clear();
                            }
                            if (this.m_qType < 0)
                            {
                                if (this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.IsComplete())
                                {
                                    if (!this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.activeSelf)
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList.Add(new Class_QuestShowLIst(1, 0, 0));
                                    }
                                    else
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(1, 0, 0);
                                    }
                                }
                            }
                            else
                            {
                                if (this.m_qType < 7)
                                {
                                    bool mapQuestFishState_Clear2 = player21.GetMapQuestFishState_Clear(this.m_qType, 0);
                                    if (mapQuestFishState_Clear2)
                                    {
                                        if (!this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.activeSelf)
                                        {
                                            this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList.Add(new Class_QuestShowLIst(2, this.m_qType, 0));
                                        }
                                        else
                                        {
                                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(2, this.m_qType, 0);
                                        }
                                    }
                                }
                                else
                                {
                                    if (this.m_qType < 14)
                                    {
                                        bool mapQuestFishState_Clear3 = player21.GetMapQuestFishState_Clear(this.m_qType - 7, 1);
                                        if (mapQuestFishState_Clear3)
                                        {
                                            if (!this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.activeSelf)
                                            {
                                                this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList.Add(new Class_QuestShowLIst(2, this.m_qType - 7, 1));
                                            }
                                            else
                                            {
                                                this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(2, this.m_qType - 7, 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetStateChangeDailyMission(this.m_dailyTypeKind);
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        if (this.m_qEnd == 1)
                        {
                            Support.StopIndicator();
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        }
                        break;
                }
                break;
            case 6002:
            {
                this.result_Json_6002 = new Result_6002();
                this.result_Json_6002.ret = ret;
                if (this.result_Json_6002.ret == 1)
                {
                    if (this.list_fishAlbum == null)
                    {
                        this.list_fishAlbum = new List<Result_6002.Result_6002_Data>();
                    }
                    this.list_fishAlbum.Clear();
                    int count16 = dictionary2.Count;
                    for (int num54 = 0; num54 < count16; num54++)
                    {
                        Dictionary<string, object> dictionary14 = dictionary2[string.Concat(new object[]
                        {
                            string.Empty,
                            num54
                        })] as Dictionary<string, object>;
                        this.list_fishAlbum.Add(new Result_6002.Result_6002_Data(long.Parse(dictionary14["fishid"].ToString()), dictionary14["fishrecord"].ToString()));
                    }
                    int count17 = this.list_fishAlbum.Count;
                    if (count17 > 0)
                    {
                        Player player22 = Player.Instance();
                        int num55 = 0;
                        float num56 = 0f;
                        int num57 = 0;
                        for (int num58 = 0; num58 < count17; num58++)
                        {
                            num56 = float.Parse(this.list_fishAlbum[num58].fishrecord.ToString());
                            num55 = int.Parse(this.list_fishAlbum[num58].fishid.ToString());
                            num57 = (int)GlobalData.Instance().GetFishDataOriginal(num55).index;
                            // Only records larger than the tank's stored best size replace it.
                            if (num56 > player22.FishTanks.GetBesFishSize(num57))
                            {
                                player22.FishTanks.SetBestSize(num57, num56);
                            }
                        }
                    }
                }
                // Requests the equipment list whatever "ret" is.
                this.Equip_List(-1);
                break;
            }
            case 6003:
                result_Json_6003 = new Result_6003();
                result_Json_6003.ret = ret;
                switch (result_Json_6003.ret)
                {
                    case 1:
                        result_Json_6003.data.energy = int.Parse(dictionary2["energy"].ToString());
                        result_Json_6003.data.energyTime = dictionary2["energyTime"];
                        result_Json_6003.data.item408 = int.Parse(dictionary2["item408"].ToString());
                        result_Json_6003.data.item409 = int.Parse(dictionary2["item409"].ToString());
                        result_Json_6003.data.item410 = int.Parse(dictionary2["item410"].ToString());
                        Player player23 = Player.Instance();
                        player23.Energy = result_Json_6003.data.energy;
                        player23.EnergyTime = long.Parse(result_Json_6003.data.energyTime.ToString());
                        player23.SetItem(408, result_Json_6003.data.item408);
                        player23.SetItem(409, result_Json_6003.data.item409);
                        player23.SetItem(410, result_Json_6003.data.item410);
                        this.mFriendEvent.mRF2UI_Control.SetBuffIcon(-1, true);
                        Player.Instance().SetEnergyAlarm();
                        break;
                }
                break;
            case 6004:
                result_Json_6004 = new Result_6004();
                result_Json_6004.ret = ret;
                switch (result_Json_6004.ret)
                {
                    case 1:
                    {
                        result_Json_6004.data.myLv = int.Parse(dictionary2["myLv"].ToString());
                        result_Json_6004.data.uExp = int.Parse(dictionary2["uExp"].ToString());
                        result_Json_6004.data.nExp = int.Parse(dictionary2["nExp"].ToString());
                        result_Json_6004.data.tExp = int.Parse(dictionary2["tExp"].ToString());
                        result_Json_6004.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_6004.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                        result_Json_6004.data.album = int.Parse(dictionary2["album"].ToString());
                        result_Json_6004.data.worldRank = int.Parse(dictionary2["worldRank"].ToString());
                        List<object> list13 = (List<object>)dictionary2["itemAmounts"];
                        result_Json_6004.data.itemAmount = new int[list13.Count];
                        for (int num59 = 0; num59 < list13.Count; num59++)
                        {
                            result_Json_6004.data.itemAmount[num59] = Convert.ToInt32(list13[num59]);
                        }
                        result_Json_6004.data.myEnergy = int.Parse(dictionary2["myEnergy"].ToString());
                        result_Json_6004.data.myEnergyTime = dictionary2["myEnergyTime"];
                        Player player24 = Player.Instance();
                        // A level higher than the local rank means a level-up, so the level-up
                        // alarm is cancelled.
                        if (player24.Rank < result_Json_6004.data.myLv - 1)
                        {
                            player24.IsLevelUp = true;
                            Support.cancelAlarm(0);
                        }
                        else
                        {
                            player24.IsLevelUp = false;
                        }
                        player24.rankMan.SetCurRank(result_Json_6004.data.myLv - 1, 0, 0);
                        player24.CurExp = result_Json_6004.data.uExp;
                        player24.NextExp = result_Json_6004.data.nExp;
                        player24.TotalExp = result_Json_6004.data.tExp;
                        // Fish id 902 updates only the temp balances. All other fish set
                        // Coins/Bucks directly.
                        if ((int)mGame_FishID != 902)
                        {
                            player24.Coins = result_Json_6004.data.SC;
                            player24.GetTempCoins = (int)player24.Coins;
                            player24.Bucks = result_Json_6004.data.bucks;
                            player24.GetTempBucks = (int)player24.Bucks;
                        }
                        else
                        {
                            player24.GetTempCoins = result_Json_6004.data.SC;
                            player24.GetTempBucks = result_Json_6004.data.bucks;
                        }
                        for (int num60 = 0; num60 < result_Json_6004.data.itemAmount.Length; num60++)
                        {
                            player24.SetItem(408 + num60, result_Json_6004.data.itemAmount[num60]);
                        }
                        this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Bar_Slider.value = player24.CurExp / player24.NextExp;
                        this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Lv.text = (player24.Rank + 1).ToString();
                        player24.Energy = result_Json_6004.data.myEnergy;
                        player24.EnergyTime = long.Parse(result_Json_6004.data.myEnergyTime.ToString());
                        Player.Instance().SetEnergyAlarm();
                        // Fish ids below 900 count toward the daily missions, with mission 2 or 3
                        // chosen by the map mode.
                        if ((int)mGame_FishID < 900)
                        {
                            if (GameData.Instance().mapMode == 0)
                            {
                                this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(2);
                            }
                            else
                            {
                                if (GameData.Instance().mapMode == 1)
                                {
                                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(3);
                                }
                            }
                        }
                        player24.BeforeWorldRanking = player24.WorldRanking;
                        player24.WorldRanking = result_Json_6004.data.worldRank;
                        break;
                    }
                }
                break;
            case 6023:
                result_Json_6023 = new Result_6023();
                result_Json_6023.ret = ret;
                switch (result_Json_6023.ret)
                {
                    case 1:
                    {
                        result_Json_6023.data.myLv = int.Parse(dictionary2["myLv"].ToString());
                        result_Json_6023.data.uExp = int.Parse(dictionary2["uExp"].ToString());
                        result_Json_6023.data.nExp = int.Parse(dictionary2["nExp"].ToString());
                        result_Json_6023.data.tExp = int.Parse(dictionary2["tExp"].ToString());
                        result_Json_6023.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_6023.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                        result_Json_6023.data.album = int.Parse(dictionary2["album"].ToString());
                        result_Json_6023.data.worldRank = int.Parse(dictionary2["worldRank"].ToString());
                        List<object> list14 = (List<object>)dictionary2["itemAmounts"];
                        result_Json_6023.data.itemAmount = new int[list14.Count];
                        for (int num61 = 0; num61 < list14.Count; num61++)
                        {
                            result_Json_6023.data.itemAmount[num61] = Convert.ToInt32(list14[num61]);
                        }
                        result_Json_6023.data.myEnergy = int.Parse(dictionary2["myEnergy"].ToString());
                        result_Json_6023.data.myEnergyTime = dictionary2["myEnergyTime"];
                        result_Json_6023.data.rivalRank = int.Parse(dictionary2["rivalRank"].ToString());
                        result_Json_6023.data.rivalPoint = int.Parse(dictionary2["rivalPoint"].ToString());
                        result_Json_6023.data.curRivalPoint = int.Parse(dictionary2["curRivalPoint"].ToString());
                        Player player25 = Player.Instance();
                        if (player25.Rank < result_Json_6023.data.myLv - 1)
                        {
                            player25.IsLevelUp = true;
                            Support.cancelAlarm(0);
                        }
                        else
                        {
                            player25.IsLevelUp = false;
                        }
                        player25.rankMan.SetCurRank(result_Json_6023.data.myLv - 1, 0, 0);
                        player25.CurExp = result_Json_6023.data.uExp;
                        player25.NextExp = result_Json_6023.data.nExp;
                        player25.TotalExp = result_Json_6023.data.tExp;
                        if ((int)mGame_FishID != 902)
                        {
                            player25.Coins = result_Json_6023.data.SC;
                            player25.GetTempCoins = (int)player25.Coins;
                            player25.Bucks = result_Json_6023.data.bucks;
                            player25.GetTempBucks = (int)player25.Bucks;
                        }
                        else
                        {
                            player25.GetTempCoins = result_Json_6023.data.SC;
                            player25.GetTempBucks = result_Json_6023.data.bucks;
                        }
                        for (int num62 = 0; num62 < result_Json_6023.data.itemAmount.Length; num62++)
                        {
                            player25.SetItem(408 + num62, result_Json_6023.data.itemAmount[num62]);
                        }
                        this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Bar_Slider.value = player25.CurExp / player25.NextExp;
                        this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Lv.text = (player25.Rank + 1).ToString();
                        player25.Energy = result_Json_6023.data.myEnergy;
                        player25.EnergyTime = long.Parse(result_Json_6023.data.myEnergyTime.ToString());
                        Player.Instance().SetEnergyAlarm();
                        if ((int)mGame_FishID < 900)
                        {
                            if (GameData.Instance().mapMode == 0)
                            {
                                this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(2);
                            }
                            else
                            {
                                if (GameData.Instance().mapMode == 1)
                                {
                                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(3);
                                }
                            }
                            this.mFriendEvent.mRF2UI_Control.rival_Manager.UpdatePoint(result_Json_6023.data.rivalRank, result_Json_6023.data.rivalPoint, result_Json_6023.data.curRivalPoint);
                        }
                        player25.BeforeWorldRanking = player25.WorldRanking;
                        player25.WorldRanking = result_Json_6023.data.worldRank;
                        break;
                    }
                }
                break;
            case 6005:
                result_Json_6005 = new Result_6005();
                result_Json_6005.ret = ret;
                switch (result_Json_6005.ret)
                {
                    case 1:
                        result_Json_6005.data.SC = int.Parse(dictionary2["SC"].ToString());
                        result_Json_6005.data.item416 = int.Parse(dictionary2["item416"].ToString());
                        Player player29 = Player.Instance();
                        player29.Coins = result_Json_6005.data.SC;
                        player29.SetItem(416, result_Json_6005.data.item416);
                        while (player29.FishTanks.GetFishCount() > 0)
                        {
                            player29.FishTanks.RemoveFish(0);
                        }
                        break;
                }
                break;
            case 6006:
                result_Json_6006 = new Result_6006();
                result_Json_6006.ret = ret;
                switch (result_Json_6006.ret)
                {
                    case 1:
                        // For the result screen, friend ranks are stored and then the rival ranks
                        // (6024) are requested. Otherwise the album ranking is shown.
                        if (this.m_bResult_Rank)
                        {
                            if (RF2UI_Control.instance().result_RankList_friend == null)
                            {
                                RF2UI_Control.instance().result_RankList_friend = new List<Result_6006.Result_6006_Data>();
                            }
                            RF2UI_Control.instance().result_RankList_friend.Clear();
                            int count18 = dictionary2.Count;
                            for (int num63 = 0; num63 < count18; num63++)
                            {
                                Dictionary<string, object> dictionary15 = dictionary2[string.Concat(new object[]
                                {
                                    string.Empty,
                                    num63
                                })] as Dictionary<string, object>;
                                RF2UI_Control.instance().result_RankList_friend.Add(new Result_6006.Result_6006_Data(dictionary15["userid"].ToString(), dictionary15["nickName"].ToString(), dictionary15["fishrecord"].ToString(), dictionary15["so_userid"].ToString(), int.Parse(dictionary15["soType"].ToString())));
                            }
                            this.SetJsonData(6024, false, null);
                        }
                        else
                        {
                            if (this.mFriendEvent.mRF2UI_Control.AlbumRankingList == null)
                            {
                                this.mFriendEvent.mRF2UI_Control.AlbumRankingList = new List<AlbumRankingData>();
                            }
                            this.mFriendEvent.mRF2UI_Control.AlbumRankingList.Clear();
                            int count19 = dictionary2.Count;
                            for (int num64 = 0; num64 < count19; num64++)
                            {
                                Dictionary<string, object> dictionary16 = dictionary2[string.Concat(new object[]
                                {
                                    string.Empty,
                                    num64
                                })] as Dictionary<string, object>;
                                this.mFriendEvent.mRF2UI_Control.AlbumRankingList.Add(new AlbumRankingData(long.Parse(dictionary16["userid"].ToString()), dictionary16["nickName"].ToString(), float.Parse(dictionary16["fishrecord"].ToString()), dictionary16["so_userid"].ToString(), int.Parse(dictionary16["soType"].ToString())));
                            }
                            this.mFriendEvent.mRF2UI_Control.SetFishAlbumRank();
                        }
                        break;
                    default:
                        // Even when the server returns no friend ranks, the result screen gets a
                        // list that holds only the player's own record.
                        if (this.m_bResult_Rank)
                        {
                            if (RF2UI_Control.instance().result_RankList_friend == null)
                            {
                                RF2UI_Control.instance().result_RankList_friend = new List<Result_6006.Result_6006_Data>();
                            }
                            RF2UI_Control.instance().result_RankList_friend.Clear();
                            RF2UI_Control.instance().result_RankList_friend.Add(new Result_6006.Result_6006_Data(this.facebook_Long_Id.ToString(), GameMain.Instance().NICKNAME, this.m_Fish_Lbs.ToString(), GlobalData.Instance().login_SocialID, GlobalData.Instance().login_SocialType));
                            this.SetJsonData(6024, false, null);
                        }
                        else
                        {
                            this.mFriendEvent.mRF2UI_Control.SetFishAlbumRank(null);
                        }
                        break;
                }
                break;
            case 6024:
                result_Json_6006 = new Result_6006();
                result_Json_6006.ret = ret;
                switch (result_Json_6006.ret)
                {
                    case 1:
                    {
                        if (RF2UI_Control.instance().result_RankList_rival == null)
                        {
                            RF2UI_Control.instance().result_RankList_rival = new List<Result_6006.Result_6006_Data>();
                        }
                        RF2UI_Control.instance().result_RankList_rival.Clear();
                        int count20 = dictionary2.Count;
                        for (int num65 = 0; num65 < count20; num65++)
                        {
                            Dictionary<string, object> dictionary17 = dictionary2[string.Concat(new object[]
                            {
                                string.Empty,
                                num65
                            })] as Dictionary<string, object>;
                            RF2UI_Control.instance().result_RankList_rival.Add(new Result_6006.Result_6006_Data(dictionary17["userid"].ToString(), dictionary17["nickName"].ToString(), dictionary17["fishrecord"].ToString(), dictionary17["so_userid"].ToString(), int.Parse(dictionary17["soType"].ToString())));
                        }
                        break;
                    }
                    // Same fallback as in 6006: the rival list holds only the player's own record.
                    default:
                        if (RF2UI_Control.instance().result_RankList_rival == null)
                        {
                            RF2UI_Control.instance().result_RankList_rival = new List<Result_6006.Result_6006_Data>();
                        }
                        RF2UI_Control.instance().result_RankList_rival.Clear();
                        RF2UI_Control.instance().result_RankList_rival.Add(new Result_6006.Result_6006_Data(this.facebook_Long_Id.ToString(), GameMain.Instance().NICKNAME, this.m_Fish_Lbs.ToString(), GlobalData.Instance().login_SocialID, GlobalData.Instance().login_SocialType));
                        break;
                }
                this.mFriendEvent.mRF2UI_Control.ShowResultRank(true);
                break;
            case 6007:
                result_Json_6007 = new Result_6007();
                result_Json_6007.ret = ret;
                switch (result_Json_6007.ret)
                {
                    case 1:
                        result_Json_6007.data.fishid = dictionary2["fishid"].ToString();
                        result_Json_6007.data.fishid = dictionary2["fishwe"].ToString();
                        break;
                }
                break;
            case 6008:
                result_Json_6008 = new Result_6008();
                result_Json_6008.ret = ret;
                switch (result_Json_6008.ret)
                {
                    case 1:
                        result_Json_6008.data.item408 = int.Parse(dictionary2["item408"].ToString());
                        Player.Instance().SetItem(408, result_Json_6008.data.item408);
                        break;
                }
                break;
            case 6009:
                result_Json_6009 = new Result_6009();
                result_Json_6009.ret = ret;
                switch (result_Json_6009.ret)
                {
                    case 1:
                        result_Json_6009.data.rCount = int.Parse(dictionary2["rCount"].ToString());
                        Player.Instance().Inventory.SetLureCountByLongIndex(this.game_rIndex, result_Json_6009.data.rCount);
                        break;
                }
                break;
            case 6012:
            {
                this.result_Json_6012 = new Result_6012();
                this.result_Json_6012.ret = ret;
                if (this.result_Json_6012.ret == 1)
                {
                    this.result_Json_6012.data.mProgress1 = int.Parse(dictionary2["mProgress1"].ToString());
                    this.result_Json_6012.data.getReward1 = int.Parse(dictionary2["getReward1"].ToString());
                    this.result_Json_6012.data.mProgress2 = int.Parse(dictionary2["mProgress2"].ToString());
                    this.result_Json_6012.data.getReward2 = int.Parse(dictionary2["getReward2"].ToString());
                    this.result_Json_6012.data.mProgress3 = int.Parse(dictionary2["mProgress3"].ToString());
                    this.result_Json_6012.data.getReward3 = int.Parse(dictionary2["getReward3"].ToString());
                    this.result_Json_6012.data.mProgress4 = int.Parse(dictionary2["mProgress4"].ToString());
                    this.result_Json_6012.data.getReward4 = int.Parse(dictionary2["getReward4"].ToString());
                    this.result_Json_6012.data.mProgress5 = int.Parse(dictionary2["mProgress5"].ToString());
                    this.result_Json_6012.data.getReward5 = int.Parse(dictionary2["getReward5"].ToString());
                    this.result_Json_6012.data.mProgress6 = int.Parse(dictionary2["mProgress6"].ToString());
                    this.result_Json_6012.data.getReward6 = int.Parse(dictionary2["getReward6"].ToString());
                    this.result_Json_6012.data.mProgress7 = int.Parse(dictionary2["mProgress7"].ToString());
                    this.result_Json_6012.data.getReward7 = int.Parse(dictionary2["getReward7"].ToString());
                    this.result_Json_6012.data.allChallengeProgress = int.Parse(dictionary2["allChallengeProgress"].ToString());
                    this.result_Json_6012.data.getRewardAll = int.Parse(dictionary2["getRewardAll"].ToString());
                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetSyncDataToServer(0, this.result_Json_6012.data.mProgress1, this.result_Json_6012.data.getReward1);
                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetSyncDataToServer(1, this.result_Json_6012.data.mProgress2, this.result_Json_6012.data.getReward2);
                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetSyncDataToServer(2, this.result_Json_6012.data.mProgress3, this.result_Json_6012.data.getReward3);
                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetSyncDataToServer(3, this.result_Json_6012.data.mProgress4, this.result_Json_6012.data.getReward4);
                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetSyncDataToServer(4, this.result_Json_6012.data.mProgress5, this.result_Json_6012.data.getReward5);
                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetSyncDataToServer(5, this.result_Json_6012.data.mProgress6, this.result_Json_6012.data.getReward6);
                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetSyncDataToServer(6, this.result_Json_6012.data.mProgress7, this.result_Json_6012.data.getReward7);
                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetSyncDataToServer(7, this.result_Json_6012.data.allChallengeProgress, this.result_Json_6012.data.getRewardAll);
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            }
            case 6013:
            {
                this.result_Json_6013 = new Result_6013();
                this.result_Json_6013.ret = ret;
                if (this.result_Json_6013.ret == 1)
                {
                    this.result_Json_6013.itemIndex = int.Parse(dictionary2["itemIndex"].ToString());
                    List<object> list15 = (List<object>)dictionary2["itemAmounts"];
                    this.result_Json_6013.itemAmounts = new int[list15.Count];
                    Player player26 = Player.Instance();
                    for (int num66 = 0; num66 < list15.Count; num66++)
                    {
                        int num67 = 408 + num66;
                        // Only the amount of the item that was used is applied. itemAmounts lists
                        // items from 408 upward.
                        if (this.result_Json_6013.itemIndex == num67)
                        {
                            player26.SetItem(num67, Convert.ToInt32(list15[num66]));
                            this.result_Json_6013.itemAmounts[num66] = Convert.ToInt32(list15[num66]);
                        }
                    }
                    if (this.result_Json_6013.itemIndex >= 408 && this.result_Json_6013.itemIndex <= 410)
                    {
                        RF2UI_Control.instance().SetBuffIcon(-1, true);
                    }
                }
                break;
            }
            case 6014:
                result_Json_6014 = new Result_6014();
                result_Json_6014.ret = ret;
                switch (result_Json_6014.ret)
                {
                    case 1:
                        result_Json_6014.isMember = int.Parse(dictionary2["isMember"].ToString());
                        result_Json_6014.memberEndTime = long.Parse(dictionary2["memberEndTime"].ToString());
                        result_Json_6014.memberFreeEndTime = long.Parse(dictionary2["memberFreeEndTime"].ToString());
                        RF2UI_Control.instance().MemberShipGrp.SetVip(result_Json_6014.isMember == 1, result_Json_6014.memberEndTime, result_Json_6014.memberFreeEndTime);
                        break;
                }
                break;
            case 7000:
            case 7001:
            case 7002:
            case 7003:
            case 7004:
                result_Json_7000 = new Result_7000();
                result_Json_7000.ret = ret;
                switch (result_Json_7000.ret)
                {
                    case 1:
                        result_Json_7000.data.result = int.Parse(dictionary2["result"].ToString());
                        // Result 0 is a failure. Any other result sends the next request code. For
                        // example, 7002 chains to 7003.
                        switch (result_Json_7000.data.result)
                        {
                            case 0:
                                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                                break;
                            default:
                            {
                                int socketKind = m_iSocketKind + 1;
                                SetJsonData(socketKind, false, null);
                                break;
                            }
                        }
                        break;
                    default:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                }
                break;
            case 7005:
                result_Json_7000 = new Result_7000();
                result_Json_7000.ret = ret;
                switch (result_Json_7000.ret)
                {
                    case 1:
                        result_Json_7000.data.result = int.Parse(dictionary2["result"].ToString());
                        switch (result_Json_7000.data.result)
                        {
                            case 0:
                                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                                break;
                            default:
                                // The last step of this chain requests 4001.
                                SetJsonData(4001, false, null);
                                break;
                        }
                        break;
                    default:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                }
                break;
            case 7102:
            {
                this.result_Json_7102 = new Result_7102();
                this.result_Json_7102.ret = ret;
                // A "ret" of 2 means the tournament has ended. The data is still applied, and the
                // tournament is marked closed.
                if (this.result_Json_7102.ret == 1 || this.result_Json_7102.ret == 2)
                {
                    Player player27 = Player.Instance();
                    this.result_Json_7102.data.myLv = int.Parse(dictionary2["myLv"].ToString());
                    this.result_Json_7102.data.uExp = int.Parse(dictionary2["uExp"].ToString());
                    this.result_Json_7102.data.nExp = int.Parse(dictionary2["nExp"].ToString());
                    this.result_Json_7102.data.tExp = int.Parse(dictionary2["tExp"].ToString());
                    this.result_Json_7102.data.SC = int.Parse(dictionary2["SC"].ToString());
                    this.result_Json_7102.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                    this.result_Json_7102.data.album = int.Parse(dictionary2["album"].ToString());
                    this.result_Json_7102.data.myScore = float.Parse(dictionary2["myScore"].ToString());
                    this.result_Json_7102.data.myRank = int.Parse(dictionary2["myRank"].ToString());
                    this.result_Json_7102.data.worldRank = int.Parse(dictionary2["worldRank"].ToString());
                    player27.BeforeTournamentRanking = this.mFriendEvent.mRF2UI_Control.CurrentTournament.myRanking;
                    this.mFriendEvent.mRF2UI_Control.CurrentTournament.myRanking = this.result_Json_7102.data.myRank;
                    this.mFriendEvent.mRF2UI_Control.CurrentTournament.myScore = this.result_Json_7102.data.myScore;
                    if (this.result_Json_7102.ret == 2)
                    {
                        this.mFriendEvent.mRF2UI_Control.CurrentTournament.tIsOpen = false;
                    }
                    List<object> list16 = (List<object>)dictionary2["itemAmounts"];
                    this.result_Json_7102.data.itemAmount = new int[list16.Count];
                    for (int num68 = 0; num68 < list16.Count; num68++)
                    {
                        this.result_Json_7102.data.itemAmount[num68] = Convert.ToInt32(list16[num68]);
                    }
                    this.result_Json_7102.data.myEnergy = int.Parse(dictionary2["myEnergy"].ToString());
                    this.result_Json_7102.data.myEnergyTime = dictionary2["myEnergyTime"];
                    if (player27.Rank < this.result_Json_7102.data.myLv - 1)
                    {
                        player27.IsLevelUp = true;
                        Support.cancelAlarm(0);
                    }
                    else
                    {
                        player27.IsLevelUp = false;
                    }
                    player27.rankMan.SetCurRank(this.result_Json_7102.data.myLv - 1, 0, 0);
                    player27.CurExp = this.result_Json_7102.data.uExp;
                    player27.NextExp = this.result_Json_7102.data.nExp;
                    player27.TotalExp = this.result_Json_7102.data.tExp;
                    if ((int)mGame_FishID != 902)
                    {
                        player27.Coins = this.result_Json_7102.data.SC;
                        player27.GetTempCoins = (int)player27.Coins;
                        player27.Bucks = this.result_Json_7102.data.bucks;
                        player27.GetTempBucks = (int)player27.Bucks;
                    }
                    else
                    {
                        player27.GetTempCoins = this.result_Json_7102.data.SC;
                        player27.GetTempBucks = this.result_Json_7102.data.bucks;
                    }
                    for (int num69 = 0; num69 < this.result_Json_7102.data.itemAmount.Length; num69++)
                    {
                        player27.SetItem(408 + num69, this.result_Json_7102.data.itemAmount[num69]);
                    }
                    this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Bar_Slider.value = player27.CurExp / player27.NextExp;
                    this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Lv.text = (player27.Rank + 1).ToString();
                    player27.Energy = this.result_Json_7102.data.myEnergy;
                    player27.EnergyTime = long.Parse(this.result_Json_7102.data.myEnergyTime.ToString());
                    Player.Instance().SetEnergyAlarm();
                    if ((int)mGame_FishID < 900)
                    {
                        if (GameData.Instance().mapMode == 0)
                        {
                            this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(2);
                        }
                        else
                        {
                            if (GameData.Instance().mapMode == 1)
                            {
                                this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(3);
                            }
                        }
                    }
                    player27.BeforeWorldRanking = player27.WorldRanking;
                    player27.WorldRanking = this.result_Json_7102.data.worldRank;
                }
                break;
            }
            case 7402:
            {
                this.result_Json_7402 = new Result_7402();
                this.result_Json_7402.ret = ret;
                if (this.result_Json_7402.ret == 1 || this.result_Json_7402.ret == 2)
                {
                    Player player28 = Player.Instance();
                    this.result_Json_7402.data.myLv = int.Parse(dictionary2["myLv"].ToString());
                    this.result_Json_7402.data.uExp = int.Parse(dictionary2["uExp"].ToString());
                    this.result_Json_7402.data.nExp = int.Parse(dictionary2["nExp"].ToString());
                    this.result_Json_7402.data.tExp = int.Parse(dictionary2["tExp"].ToString());
                    this.result_Json_7402.data.SC = int.Parse(dictionary2["SC"].ToString());
                    this.result_Json_7402.data.bucks = int.Parse(dictionary2["bucks"].ToString());
                    this.result_Json_7402.data.album = int.Parse(dictionary2["album"].ToString());
                    this.result_Json_7402.data.myScore = float.Parse(dictionary2["myScore"].ToString());
                    this.result_Json_7402.data.myRank = int.Parse(dictionary2["myRank"].ToString());
                    this.result_Json_7402.data.worldRank = int.Parse(dictionary2["worldRank"].ToString());
                    this.result_Json_7402.data.rivalRank = int.Parse(dictionary2["rivalRank"].ToString());
                    this.result_Json_7402.data.rivalPoint = int.Parse(dictionary2["rivalPoint"].ToString());
                    this.result_Json_7402.data.curRivalPoint = int.Parse(dictionary2["curRivalPoint"].ToString());
                    player28.BeforeTournamentRanking = this.mFriendEvent.mRF2UI_Control.CurrentTournament.myRanking;
                    this.mFriendEvent.mRF2UI_Control.CurrentTournament.myRanking = this.result_Json_7402.data.myRank;
                    this.mFriendEvent.mRF2UI_Control.CurrentTournament.myScore = this.result_Json_7402.data.myScore;
                    if (this.result_Json_7402.ret == 2)
                    {
                        this.mFriendEvent.mRF2UI_Control.CurrentTournament.tIsOpen = false;
                    }
                    List<object> list17 = (List<object>)dictionary2["itemAmounts"];
                    this.result_Json_7402.data.itemAmount = new int[list17.Count];
                    for (int num70 = 0; num70 < list17.Count; num70++)
                    {
                        this.result_Json_7402.data.itemAmount[num70] = Convert.ToInt32(list17[num70]);
                    }
                    this.result_Json_7402.data.myEnergy = int.Parse(dictionary2["myEnergy"].ToString());
                    this.result_Json_7402.data.myEnergyTime = dictionary2["myEnergyTime"];
                    if (player28.Rank < this.result_Json_7402.data.myLv - 1)
                    {
                        player28.IsLevelUp = true;
                        Support.cancelAlarm(0);
                    }
                    else
                    {
                        player28.IsLevelUp = false;
                    }
                    player28.rankMan.SetCurRank(this.result_Json_7402.data.myLv - 1, 0, 0);
                    player28.CurExp = this.result_Json_7402.data.uExp;
                    player28.NextExp = this.result_Json_7402.data.nExp;
                    player28.TotalExp = this.result_Json_7402.data.tExp;
                    if ((int)mGame_FishID != 902)
                    {
                        player28.Coins = this.result_Json_7402.data.SC;
                        player28.GetTempCoins = (int)player28.Coins;
                        player28.Bucks = this.result_Json_7402.data.bucks;
                        player28.GetTempBucks = (int)player28.Bucks;
                    }
                    else
                    {
                        player28.GetTempCoins = this.result_Json_7402.data.SC;
                        player28.GetTempBucks = this.result_Json_7402.data.bucks;
                    }
                    for (int num71 = 0; num71 < this.result_Json_7402.data.itemAmount.Length; num71++)
                    {
                        player28.SetItem(408 + num71, this.result_Json_7402.data.itemAmount[num71]);
                    }
                    this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Bar_Slider.value = player28.CurExp / player28.NextExp;
                    this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Lv.text = (player28.Rank + 1).ToString();
                    player28.Energy = this.result_Json_7402.data.myEnergy;
                    player28.EnergyTime = long.Parse(this.result_Json_7402.data.myEnergyTime.ToString());
                    Player.Instance().SetEnergyAlarm();
                    if ((int)mGame_FishID < 900)
                    {
                        if (GameData.Instance().mapMode == 0)
                        {
                            this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(2);
                        }
                        else
                        {
                            if (GameData.Instance().mapMode == 1)
                            {
                                this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(3);
                            }
                        }
                        this.mFriendEvent.mRF2UI_Control.rival_Manager.UpdatePoint(this.result_Json_7402.data.rivalRank, this.result_Json_7402.data.rivalPoint, this.result_Json_7402.data.curRivalPoint);
                    }
                    player28.BeforeWorldRanking = player28.WorldRanking;
                    player28.WorldRanking = this.result_Json_7402.data.worldRank;
                }
                break;
            }
        }
    }
}
