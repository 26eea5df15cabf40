/*
 * Routes each JSON reply passed in to the handling for its request kind. GetResult_Json parses the
 * reply once with MiniJSON into ret, error and data, then deals with the shared codes 98 and
 * 90/80/81 before any per-kind code runs. It then switches on the socket kind number. Most
 * branches copy fields from data into a Result_* field of this class, into Player.Instance() or
 * into RF2UI_Control, and then open a popup or refresh a view; a few parse the whole text again
 * with JsonFx JsonReader or hand it to a shop, purchase or gacha manager. Several branches start
 * the next request through SetJsonData, forming chains such as 2050 → 2010 → 2020 → 7100 or 2060,
 * 7200 → 7105 → 7106 → 7105, and 7000 through 7005 → 4001. Fields such as m_Equip_type_i,
 * m_Equip_id_i, m_qType, m_qEnd, m_iRewardType and m_bAdCheckInit are read here, so they must
 * describe the request this reply answers.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.MiniJSON;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class RF2Facebook_Json : MonoBehaviour
{
    /// <summary>
    /// m_iSocketKind selects the branch and wwwData is the raw reply text. The top-level reply must
    /// be a JSON object holding the keys ret, error and data. A missing key throws
    /// KeyNotFoundException from the dictionary indexer, and a ret that is not an integer throws
    /// from int.Parse. The shared codes 98, 90, 80 and 81 return before the switch, and a few cases
    /// (5002, and 4025 on some paths) also return early instead of breaking.
    /// </summary>
    public void GetResult_Json(int m_iSocketKind, string wwwData)
    {
        // The network lock is released before anything is parsed. An exception thrown later in
        // this method therefore does not leave the lock held, and a new request may be sent while
        // this reply is still being handled.
        this.setNetworkLocks(false);
        // MiniJSON gives nested objects as Dictionary<string, object> and arrays as List<object>.
        // The as-casts and foreach loops below rely on those two shapes; anything else becomes
        // null under an as-cast or throws InvalidCastException in a typed foreach.
        Dictionary<string, object> reply = Json.Deserialize(wwwData) as Dictionary<string, object>;
        // ret is parsed from its text form, so it works whether the number arrives as an integer
        // or as a string. Most branches treat 1 as success, though several also act on 2, 0 or
        // negative codes.
        int ret = int.Parse(reply["ret"].ToString());
        // error may be null. Kinds 2050, 2010, 2020, 2030, 4010 and 4012 store 0 in that case,
        // while 4025 copies it only when present and otherwise leaves the field at its default.
        object error = reply["error"];
        // The raw data object is kept so that 2010, 2020, 4010 and 4012 can tell a null data value
        // apart from an empty object.
        object dataObject = reply["data"];
        // Code 98 is handled the same way for every socket kind. Only kinds 2010, 4001, 6001 and
        // 6020 stop the waiting indicator first. Popup 31 is then shown through PopupManager, and
        // the method returns before any per-kind handler runs.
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
        // Codes 90, 80 and 81 open the maintenance popup, filled from the whole reply deserialized
        // into Result_90 with JsonFx. bBlackOrMain lets this happen only once. Later replies with
        // these codes return without adding a second popup, and the 2010 access check sets the
        // same flag.
        if (ret == 90 || ret == 80 || ret == 81)
        {
            if (!this.bBlackOrMain)
            {
                // The popup prefab is loaded from the asset bundle by folder and name. It is added
                // as a child of the parent of PopupPoint, so it sits beside the normal popup point
                // rather than under it.
                GameObject maintenancePopup = NGUITools.AddChild(RF2UI_Control.instance().popup_control.PopupPoint.transform.parent.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "Maintainance_Popup"));
                Maintenance maintenance = maintenancePopup.GetComponent<Maintenance>();
                maintenance.Init(JsonReader.Deserialize<Result_90>(wwwData));
                this.bBlackOrMain = true;
            }
            return;
        }
        // data falls back to an empty dictionary when the reply's data is null, so count-driven
        // loops see zero entries. If data is present but is not an object (for example a JSON
        // array), the as-cast yields null, and any branch that reads data then throws.
        Dictionary<string, object> data = new Dictionary<string, object>();
        if (dataObject != null)
        {
            data = (dataObject as Dictionary<string, object>);
        }
        // The default label holds a nested switch for kinds whose reply is passed on whole. Every
        // other listed kind has its own case below, and a kind matched nowhere does nothing beyond
        // releasing the network lock.
        switch (m_iSocketKind)
        {
            default:
                switch (m_iSocketKind)
                {
                    // Top-ranker list for the champions view, parsed with JsonFx into Result_7303.
                    // The old list is dropped first, so after a failed reply champsTopRanker stays
                    // null instead of showing stale rankers.
                    case 7303:
                        {
                            if (RF2UI_Control.instance().champsTopRanker != null)
                            {
                                RF2UI_Control.instance().champsTopRanker = null;
                            }
                            // Rank changes only when a score differs from the one before it. Tied
                            // entries therefore share a rank and the ranks after them are skipped:
                            // scores 500, 500, 300 get ranks 1, 1 and 3. Ties are only detected
                            // between neighbours, so the list must arrive ordered by score.
                            int rank = 0;
                            if (ret == 1)
                            {
                                RF2UI_Control.instance().champsTopRanker = JsonReader.Deserialize<Result_7303>(wwwData);
                                int rankerCount = RF2UI_Control.instance().champsTopRanker.data.list.Count;
                                int score = 0;
                                // previousScore starts at -1, so the first entry gets rank 1
                                // unless its own score is -1, in which case it keeps rank 0.
                                int previousScore = -1;
                                for (int i = 0; i < rankerCount; i++)
                                {
                                    score = RF2UI_Control.instance().champsTopRanker.data.list[i].score;
                                    if (score != previousScore)
                                    {
                                        rank = i + 1;
                                    }
                                    RF2UI_Control.instance().champsTopRanker.data.list[i].ranking = rank;
                                    previousScore = score;
                                }
                            }
                            break;
                        }
                    // These kinds receive the unparsed reply text. ret is not checked here, so
                    // handling success and failure is left to the receiving manager.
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
                    // 5015 and 5022 share the same gacha result handler; 5019 goes to the bonus
                    // variant.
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
            // Friend list from the social login. On ret 1 facebookListPacket is rebuilt from
            // scratch. Entries are read from the keys "0", "1" and so on up to data.Count - 1, so
            // the server must send them under contiguous numeric keys; a gap makes the lookup
            // throw. The indicator is stopped before ret is checked, so failures end silently.
            case 3001:
                Support.StopIndicator();
                if (ret == 1)
                {
                    Friend_Panel friendPanel = Friend_Panel.Instance;
                    friendPanel.facebookListPacket = new Result_3002();
                    friendPanel.facebookListPacket.ret = ret;
                    friendPanel.facebookListPacket.GetData = new List<Result_3002.Result_3002_Data>();
                    for (int j = 0; j < data.Count; j++)
                    {
                        // Concatenating an empty string with the loop index builds the key, so
                        // index 0 reads data["0"] and index 4 reads data["4"].
                        Dictionary<string, object> entry = data[string.Concat(new object[]
                        {
                            string.Empty,
                            j
                        })] as Dictionary<string, object>;
                        Result_3002.Result_3002_Data friend = new Result_3002.Result_3002_Data();
                        friend.username = entry["nickName"].ToString();
                        friend.userLv = int.Parse(entry["userLv"].ToString());
                        friend.totalExp = int.Parse(entry["totalExp"].ToString());
                        friend.message = int.Parse(entry["message"].ToString());
                        friend.fuserid = long.Parse(entry["fuserid"].ToString());
                        friend.userIndex = int.Parse(entry["fuserIndex"].ToString());
                        friend.sendtime = int.Parse(entry["sendtime"].ToString());
                        // requestFriend arrives as a number, and any value other than 0 is stored
                        // as true.
                        friend.requestFriend = (int.Parse(entry["requestFriend"].ToString()) != 0);
                        friend.lastPacketTime = long.Parse(entry["lastPacketTime"].ToString());
                        friendPanel.facebookListPacket.GetData.Add(friend);
                    }
                    // SetFriendList receives the socket kind. 3002, 3007 and 3011 make the same
                    // call after filling their own packet on Friend_Panel.
                    friendPanel.SetFriendList(m_iSocketKind);
                }
                break;
            // In-game friend list, stored in friendListPacket. Unlike 3001 it reads so_userid and
            // soType and does not read requestFriend. Parsing follows the same contiguous "0",
            // "1", … key rule.
            case 3002:
                Support.StopIndicator();
                if (ret == 1)
                {
                    Friend_Panel friendPanel = Friend_Panel.Instance;
                    friendPanel.friendListPacket = new Result_3002();
                    friendPanel.friendListPacket.ret = ret;
                    friendPanel.friendListPacket.GetData = new List<Result_3002.Result_3002_Data>();
                    for (int k = 0; k < data.Count; k++)
                    {
                        Dictionary<string, object> entry = data[string.Concat(new object[]
                        {
                            string.Empty,
                            k
                        })] as Dictionary<string, object>;
                        Result_3002.Result_3002_Data friend = new Result_3002.Result_3002_Data();
                        friend.username = entry["nickName"].ToString();
                        friend.userLv = int.Parse(entry["userLv"].ToString());
                        friend.totalExp = int.Parse(entry["totalExp"].ToString());
                        friend.message = int.Parse(entry["message"].ToString());
                        friend.fuserid = long.Parse(entry["fuserid"].ToString());
                        friend.userIndex = int.Parse(entry["fuserIndex"].ToString());
                        friend.sendtime = int.Parse(entry["sendtime"].ToString());
                        friend.lastPacketTime = long.Parse(entry["lastPacketTime"].ToString());
                        friend.so_userid = entry["so_userid"].ToString();
                        friend.soType = int.Parse(entry["soType"].ToString());
                        friendPanel.friendListPacket.GetData.Add(friend);
                    }
                    friendPanel.SetFriendList(m_iSocketKind);
                }
                break;
            // Result of sending a friendship gift. On ret 1 the new friendship point total from
            // data is applied, and the success popup names Friend_Panel's FIND_NICKNAME. Codes 0,
            // 2, 3, 4 and -1 map to popups 32, 65, 66, 10119 and 67. Any unlisted code shows
            // nothing once the indicator stops.
            case 3003:
                Support.StopIndicator();
                switch (ret)
                {
                    case 0:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 1:
                        {
                            int fPoint = int.Parse(data["fPoint"].ToString());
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
            // Recommended friends. The packet is replaced before ret is checked, so a failed reply
            // leaves a packet with no list and shows popup 32. Unlike the neighbouring friend
            // kinds, this branch does not stop the indicator.
            case 3007:
                {
                    Friend_Panel friendPanel = Friend_Panel.Instance;
                    friendPanel.recommandListPacket = new Result_3002();
                    friendPanel.recommandListPacket.ret = ret;
                    if (ret == 1)
                    {
                        int recommendCount = data.Count;
                        // An empty list, or a single entry that is an empty object, counts as no
                        // recommendations. For data {"0": {}}, recommendCount is 1 and the entry's
                        // Count is 0, so this path is taken. The packet is set to null and popup
                        // 94 is shown, and the null packet makes the next check skip the list
                        // building.
                        if (recommendCount == 0 || (recommendCount == 1 && (data["0"] as Dictionary<string, object>).Count == 0))
                        {
                            friendPanel.recommandListPacket = null;
                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(94, RF2UI_Popup_Control.PopupType.PB_OK);
                        }
                        // The list is built only when entries exist and the packet survived the
                        // empty check above. The panel is then refreshed with kind 3007.
                        if (recommendCount > 0 && friendPanel.recommandListPacket != null)
                        {
                            friendPanel.recommandListPacket.GetData = new List<Result_3002.Result_3002_Data>();
                            for (int l = 0; l < recommendCount; l++)
                            {
                                Dictionary<string, object> entry = data[string.Concat(new object[]
                                {
                                    string.Empty,
                                    l
                                })] as Dictionary<string, object>;
                                Result_3002.Result_3002_Data friend = new Result_3002.Result_3002_Data();
                                friend.fuserid = long.Parse(entry["fuserid"].ToString());
                                friend.username = entry["nickName"].ToString();
                                friend.userLv = int.Parse(entry["userLv"].ToString());
                                friend.totalExp = int.Parse(entry["totalExp"].ToString());
                                friend.message = int.Parse(entry["message"].ToString());
                                friend.userIndex = int.Parse(entry["fuserIndex"].ToString());
                                friend.requestFriend = (int.Parse(entry["requestFriend"].ToString()) != 0);
                                friend.so_userid = entry["so_userid"].ToString();
                                friend.soType = int.Parse(entry["soType"].ToString());
                                friend.lastPacketTime = long.Parse(entry["lastPacketTime"].ToString());
                                friendPanel.recommandListPacket.GetData.Add(friend);
                            }
                            friendPanel.SetFriendList(m_iSocketKind);
                        }
                    }
                    else
                    {
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    break;
                }
            // Friend request result. Only the popup choice depends on ret. Code 1 shows the
            // request popup naming FIND_NICKNAME, 0 shows popup 32, and -1 to -4 map to popups 79,
            // 67, 68 and 76. Any other code shows nothing.
            case 3008:
                {
                    Support.StopIndicator();
                    Result_JsonBase result = new Result_JsonBase();
                    result.ret = ret;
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
            // Only a 0 result gives feedback (popup 32). Any other code ends silently once the
            // indicator stops.
            case 3010:
                {
                    Support.StopIndicator();
                    int retCode = ret;
                    if (retCode == 0)
                    {
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    break;
                }
            // Incoming friend requests. On ret 1 the packet is rebuilt only when entries exist, so
            // with zero entries requestListPacket keeps whatever it held before, while the invite
            // count is set to 0 and the panel refreshed. ret -1 refreshes the panel and clears the
            // count without touching the packet. Other codes do nothing.
            case 3011:
                {
                    Friend_Panel friendPanel = Friend_Panel.Instance;
                    if (ret == 1)
                    {
                        int requestCount = data.Count;
                        if (requestCount > 0)
                        {
                            friendPanel.requestListPacket = new Result_3002();
                            friendPanel.requestListPacket.ret = ret;
                            friendPanel.requestListPacket.GetData = new List<Result_3002.Result_3002_Data>();
                            for (int m = 0; m < requestCount; m++)
                            {
                                Dictionary<string, object> entry = data[string.Concat(new object[]
                                {
                                    string.Empty,
                                    m
                                })] as Dictionary<string, object>;
                                Result_3002.Result_3002_Data friend = new Result_3002.Result_3002_Data();
                                // Here the id comes from the friendid key, not from fuserid as in
                                // the other friend lists. requestFriend is not read.
                                friend.fuserid = long.Parse(entry["friendid"].ToString());
                                friend.username = entry["nickName"].ToString();
                                friend.userLv = int.Parse(entry["userLv"].ToString());
                                friend.totalExp = int.Parse(entry["totalExp"].ToString());
                                friend.message = int.Parse(entry["message"].ToString());
                                friend.userIndex = int.Parse(entry["fuserIndex"].ToString());
                                friend.so_userid = entry["so_userid"].ToString();
                                friend.soType = int.Parse(entry["soType"].ToString());
                                friend.lastPacketTime = long.Parse(entry["lastPacketTime"].ToString());
                                friendPanel.requestListPacket.GetData.Add(friend);
                            }
                        }
                        friendPanel.SetFriendList(m_iSocketKind);
                        this.mFriendEvent.SetInviteCount(requestCount);
                    }
                    else
                    {
                        if (ret == -1)
                        {
                            friendPanel.SetFriendList(m_iSocketKind);
                            this.mFriendEvent.SetInviteCount(0);
                        }
                    }
                    break;
                }
            // Friendship point exchange. On ret 1 the new point total from data is applied and
            // popup 10125 is shown. Codes 0, 4 and -1 map to popups 32, 10119 and 67, and other
            // codes show nothing.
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
                                int fPoint = int.Parse(data["fPoint"].ToString());
                                this.mFriendEvent.SetFriendship_Point(fPoint);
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
            // Help-flag sync. result_Json_4013 keeps only ret. ret 0 shows popup 31. Any other
            // code is treated as success and needs data["helpList"]. The flags become a new bool
            // array of the same length, where 1 means complete and any other number means not
            // complete. The branch then requests 2040.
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
                        List<object> helpFlags = data["helpList"] as List<object>;
                        HelpMgr helpMgr = HelpMgr.Instance();
                        int helpCount = helpFlags.Count;
                        helpMgr.isCompleteHelp = new bool[helpCount];
                        for (int n = 0; n < helpCount; n++)
                        {
                            helpMgr.isCompleteHelp[n] = false;
                            if (Convert.ToInt32(helpFlags[n]) == 1)
                            {
                                helpMgr.isCompleteHelp[n] = true;
                            }
                        }
                        // Entries 0 to 7 are overwritten with entry 8, so the first nine flags end
                        // up equal. helpList must hold at least nine items or the index throws.
                        // For helpList [1,0,0,0,0,0,0,0,0,1], flags 0 to 8 all become false and
                        // flag 9 stays true.
                        for (int flagIndex = 0; flagIndex < 8; flagIndex++)
                        {
                            helpMgr.isCompleteHelp[flagIndex] = helpMgr.isCompleteHelp[8];
                        }
                        // The notice list (2040) is requested next. With 5017 requesting 4013,
                        // this forms the chain map list → help flags → notices.
                        this.SetJsonData(2040, false, null);
                    }
                    break;
                }
            // Closing a help talk. ret 1 calls HelpMgr.EndTalk, and any other code shows popup 31
            // while the talk stays open.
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
            // m_bIsCheckAlbumQuest chooses between two uses of the same reply. One is a check that
            // only sets the album-quest red dot. The other is a full reload that rebuilds
            // AlbumQuestInfo and opens the fish album. The indicator is stopped only on the full
            // reload.
            case 4015:
                {
                    this.result_Json_4015 = new Result_4015();
                    this.result_Json_4015.ret = ret;
                    bool bIsCheckAlbumQuest = this.m_bIsCheckAlbumQuest;
                    if (bIsCheckAlbumQuest)
                    {
                        // The dot is cleared first and set again only if some quest is ready, so a
                        // failed reply leaves it cleared.
                        this.mFriendEvent.SetAlbumQuestDot(false);
                        if (this.result_Json_4015.ret == 1)
                        {
                            List<object> fishQuests = data["f_list"] as List<object>;
                            foreach (Dictionary<string, object> quest in fishQuests)
                            {
                                int goal = int.Parse(quest["fGoal"].ToString());
                                int catchCount = int.Parse(quest["f_count"].ToString());
                                int rewardsClaimed = int.Parse(quest["get_reward"].ToString());
                                // The goal grows with the rewards already claimed. fGoal 10 with
                                // get_reward 2 gives 30, so 30 catches are needed for the next
                                // reward. The loop stops at the first quest that qualifies, since
                                // one ready quest is enough for the dot.
                                goal *= (rewardsClaimed + 1);
                                if (catchCount >= goal)
                                {
                                    this.mFriendEvent.SetAlbumQuestDot(true);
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
                            // The list is cleared before rebuilding on success. On failure it is
                            // left as it was and popup 32 is shown instead.
                            player.AlbumQuestInfo.ClearList();
                            List<object> fishQuests = data["f_list"] as List<object>;
                            foreach (Dictionary<string, object> quest in fishQuests)
                            {
                                int id = int.Parse(quest["fId"].ToString());
                                string title = quest["fName"].ToString();
                                int goal = int.Parse(quest["fGoal"].ToString());
                                int curCount = int.Parse(quest["f_count"].ToString());
                                int rewardType = int.Parse(quest["rewardId"].ToString());
                                int rewardValue = int.Parse(quest["rewardValue"].ToString());
                                int get_reward = int.Parse(quest["get_reward"].ToString());
                                // The same scaling as the check path, so the stored goal is the
                                // target for the next claim: fGoal 5 with get_reward 0 stays 5,
                                // and with get_reward 1 becomes 10.
                                goal *= (get_reward + 1);
                                player.AlbumQuestInfo.AddList(new AlbumQuestData(id, title, goal, curCount, rewardType, rewardValue, get_reward));
                            }
                            // Sorting happens once after all quests are added, before the album
                            // view is opened at index 0.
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
            // Reward claim for an album quest. get_count from data is passed on together with
            // m_iAlbumQuestFishID and m_iAlbumQuestItemIndex, which must describe the quest that
            // was claimed. Any code other than 1 shows popup 32.
            case 4016:
                this.result_Json_4016 = new Result_4016();
                this.result_Json_4016.ret = ret;
                if (this.result_Json_4016.ret == 1)
                {
                    this.result_Json_4016.data.get_count = int.Parse(data["get_count"].ToString());
                    this.mFriendEvent.mRF2UI_Control.RewardAlbumQuest(this.m_iAlbumQuestFishID, this.result_Json_4016.data.get_count, this.m_iAlbumQuestItemIndex);
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            // Spot album quests. The manager's list is cleared before ret is checked, so a failed
            // reply leaves it empty and shows popup 31. On success each q_list entry becomes a
            // SpotAlbumQuestData, and Game_GetFishAlbumList is called next.
            case 4017:
            {
                this.result_Json_4017 = new Result_JsonBase();
                this.result_Json_4017.ret = ret;
                this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.ClearList();
                if (this.result_Json_4017.ret == 1)
                {
                    List<object> quests = data["q_list"] as List<object>;
                    foreach (Dictionary<string, object> quest in quests)
                    {
                        int questID = int.Parse(quest["qIndex"].ToString());
                        int missionCnt = int.Parse(quest["qGoal"].ToString());
                        int rewardID = int.Parse(quest["rewardID"].ToString());
                        int rewardCnt = int.Parse(quest["rewardValue"].ToString());
                        this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.AddList(new SpotAlbumQuestData(questID, missionCnt, rewardID, rewardCnt));
                    }
                    this.Game_GetFishAlbumList();
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            }
            // Claim of the current spot album quest. The reward type and value are read from
            // spotAlbumQuestt_Mgr before ChangeCurrentQuest replaces the current quest with the
            // one in data. The reward popup therefore shows what the finished quest gave.
            case 4018:
            {
                if (ret == 1)
                {
                    int currentRewardType = this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.GetCurrentRewardType();
                    int currentRewardValue = this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.GetCurrentRewardValue();
                    Player player = Player.Instance();
                    // The temporary coin and buck values start from the real totals, and the
                    // reward is added on top. Type 0 adds to coins, type 1 adds to bucks, and
                    // other types change neither. With 500 bucks and a type 1 reward of 20,
                    // GetTempBucks becomes 520.
                    player.GetTempCoins = (int)player.Coins;
                    player.GetTempBucks = (int)player.Bucks;
                    if (currentRewardType == 0)
                    {
                        player.GetTempCoins += currentRewardValue;
                    }
                    else
                    {
                        if (currentRewardType == 1)
                        {
                            player.GetTempBucks += currentRewardValue;
                        }
                    }
                    // The next quest arrives as flat keys directly in data, not inside a list.
                    int questID = int.Parse(data["qIndex"].ToString());
                    int missionCnt = int.Parse(data["qGoal"].ToString());
                    int rewardID = int.Parse(data["rewardID"].ToString());
                    int rewardCnt = int.Parse(data["rewardValue"].ToString());
                    this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.ChangeCurrentQuest(new SpotAlbumQuestData(questID, missionCnt, rewardID, rewardCnt));
                    this.mFriendEvent.mRF2UI_Control.popup_control.ChangeSpotAlbumQuest();
                    RF2UI_Control.instance().popup_control.SetRewardPopupIcon(currentRewardType);
                    RF2UI_Control.instance().popup_control.SetRewardPopup_Value(currentRewardValue.ToString());
                    // Reward types 0 and 1 pass true to ShowRewardPopup, and any higher type
                    // passes false.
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
            // Fish caught in a spot album. The catch list is cleared before ret is checked. On
            // success each f_id is added and the spot album for m_iSpotAlbumeMapIndex is shown. On
            // failure popup 32 appears and blockPanel is switched off, so the screen is not left
            // blocked.
            case 4019:
            {
                this.result_Json_4019 = new Result_JsonBase();
                this.result_Json_4019.ret = ret;
                this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.ClearCatchFishList();
                if (this.result_Json_4019.ret == 1)
                {
                    List<object> fishList = data["fish_list"] as List<object>;
                    foreach (Dictionary<string, object> fish in fishList)
                    {
                        int fishId = int.Parse(fish["f_id"].ToString());
                        this.mFriendEvent.mRF2UI_Control.spotAlbumQuestt_Mgr.AddCatchFish(fishId);
                    }
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowSpotAlbum(this.m_iSpotAlbumeMapIndex);
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                    this.mFriendEvent.mRF2UI_Control.blockPanel.SetActive(false);
                }
                break;
            }
            // Start of the start-up chain. On success the server address from data is stored in
            // GlobalData.Str_Server_Ip and 2010 is requested. ret 0 shows popup 31 and the chain
            // stops. Any other ret, including negative ones, is treated as success and needs
            // serverIP in data.
            case 2050:
                result_Json_2050 = new Result_2040();
                result_Json_2050.ret = ret;
                if (error != null)
                {
                    result_Json_2050.error = int.Parse(error.ToString());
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
                    GlobalData.Str_Server_Ip = data["serverIP"].ToString();
                    SetJsonData(2010, false, null);
                }
                break;
            // Notices. The list is cleared before ret is checked, so a failed reply leaves no
            // notices, shows popup 31 and stops the indicator. On success the raw notice list is
            // passed to NoticeMgr.
            case 2040:
                result_Json_2040 = new Result_2040();
                result_Json_2040.ret = ret;
                NoticeMgr.Instance().clearList();
                if (result_Json_2040.ret == 1)
                {
                    NoticeMgr.Instance().setNotice(data["notice"] as List<object>);
                }
                else
                {
                    mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                    Support.StopIndicator();
                }
                break;
            // Periodic status sync. On ret 1 it updates the mail, invite and message counters,
            // hot-time values, spot catch counts, red dots and rival group. It then requests the
            // daily mission list. Any other code shows popup 32 and nothing is updated.
            case 2070:
                {
                    result_Json_2070 = new Result_2070();
                    result_Json_2070.ret = ret;
                    if (result_Json_2070.ret == 1)
                    {
                        Player player = Player.Instance();
                        result_Json_2070.data.mailCount = int.Parse(data["mailCount"].ToString());
                        result_Json_2070.data.fInviteCount = int.Parse(data["fInviteCount"].ToString());
                        result_Json_2070.data.fMessageCount = int.Parse(data["fMessageCount"].ToString());
                        // end_hot_time is parsed as long, while the energy and ratio values are
                        // ints; all four are copied straight to Player.
                        player.HotTimeEndTime = long.Parse(data["end_hot_time"].ToString());
                        player.HotTimeHotEnergy = int.Parse(data["hot_time_energy"].ToString());
                        player.HotTimeOrgEnergy = int.Parse(data["original_energy"].ToString());
                        player.HotTimeRareRatio = int.Parse(data["rare_fish_ratio"].ToString());
                        mFriendEvent.SetMessageCount(result_Json_2070.data.mailCount, result_Json_2070.data.fInviteCount, result_Json_2070.data.fMessageCount);
                        List<object> spotFish = data["spot_fish"] as List<object>;
                        // ResetCatchCount receives the array length before the per-index counts
                        // are set. CheckEndQuest runs only after every count is in, so it sees the
                        // whole array.
                        int spotCount = spotFish.Count;
                        RF2UI_Control.instance().spotAlbumQuestt_Mgr.ResetCatchCount(spotCount);
                        for (int spotIndex = 0; spotIndex < spotCount; spotIndex++)
                        {
                            RF2UI_Control.instance().spotAlbumQuestt_Mgr.SetCatchCount(spotIndex, Convert.ToInt32(spotFish[spotIndex]));
                        }
                        RF2UI_Control.instance().spotAlbumQuestt_Mgr.CheckEndQuest();
                        ReddotManager.Instance.Init();
                        // The six rival values are read first and then passed together in a single
                        // UpdateRivalGroupInfo call.
                        int rivalGroup = int.Parse(data["rivalGroup"].ToString());
                        int rivalRank = int.Parse(data["rivalRank"].ToString());
                        int rivalPoint = int.Parse(data["rivalPoint"].ToString());
                        int rivalResult = int.Parse(data["rivalResult"].ToString());
                        int rivalTimes = int.Parse(data["rivalTimes"].ToString());
                        long rivalEndTime = long.Parse(data["rivalEndTime"].ToString());
                        RF2UI_Control.instance().rival_Manager.UpdateRivalGroupInfo(rivalGroup, rivalRank, rivalPoint, rivalResult, rivalTimes, rivalEndTime);
                        // The daily mission list is requested next, and only on success.
                        this.GetDailyMissionList();
                    }
                    else
                    {
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    break;
                }
            // Tournament list, shared by 7100 and 7200. TournamentList is created if null and is
            // cleared even when ret is not 1, so a failure leaves it empty. After the list is
            // filled, 7100 sets ServerStateStep to 1, while 7200 goes on to the ranking requests.
            case 7100:
            case 7200:
                result_Json_7100 = new Result_7100();
                result_Json_7100.ret = ret;
                if (this.mFriendEvent.mRF2UI_Control.TournamentList == null)
                {
                    this.mFriendEvent.mRF2UI_Control.TournamentList = new List<TournamentData>();
                }
                this.mFriendEvent.mRF2UI_Control.TournamentList.Clear();
                if (result_Json_7100.ret == 1)
                {
                    // CurrentTournament gets an empty placeholder if none exists. It is replaced
                    // below when the list has at least one tournament.
                    if (this.mFriendEvent.mRF2UI_Control.CurrentTournament == null)
                    {
                        this.mFriendEvent.mRF2UI_Control.CurrentTournament = new TournamentData();
                    }
                    List<object> tournaments = data["list"] as List<object>;
                    foreach (Dictionary<string, object> tournament in tournaments)
                    {
                        // Each entry becomes a TournamentData with its start and end times passed
                        // through GetLocalTime and false as the last argument. 7106 passes true
                        // there for its results list.
                        this.mFriendEvent.mRF2UI_Control.TournamentList.Add(new TournamentData(int.Parse(tournament["tIndex"].ToString()), int.Parse(tournament["tMap"].ToString()), int.Parse(tournament["tFish"].ToString()), int.Parse(tournament["tType"].ToString()), this.GetLocalTime(int.Parse(tournament["tStTime"].ToString())), this.GetLocalTime(int.Parse(tournament["tEndTime"].ToString())), false));
                    }
                    // The first tournament becomes the current one when the list is not empty.
                    if (this.mFriendEvent.mRF2UI_Control.TournamentList.Count > 0)
                    {
                        this.mFriendEvent.mRF2UI_Control.CurrentTournament = this.mFriendEvent.mRF2UI_Control.TournamentList[0];
                    }
                    this.mFriendEvent.mRF2UI_Control.SetTournamentAlram();
                }
                // For 7200, tournaments in the list lead to ReqMyRanking(false, 0). With no
                // tournaments, the results list (7106) is requested directly.
                if (m_iSocketKind == 7100)
                {
                    GlobalData.Instance().ServerStateStep = 1;
                }
                else
                {
                    if (this.mFriendEvent.mRF2UI_Control.TournamentList.Count > 0)
                    {
                        this.ReqMyRanking(false, 0);
                    }
                    else
                    {
                        this.SetJsonData(7106, false, null);
                    }
                }
                break;
            // My-rank reply for one of two lists, chosen by tourRankingType. Type 0 fills
            // TournamentList and then requests 7106; any other type fills TournamentResultList and
            // shows the tournament view. Keys are numbered per list entry (myRank0, myScore0,
            // myRank1, …), so for three tournaments data must hold myRank0 to myRank2 and myScore0
            // to myScore2.
            case 7105:
            {
                this.result_Json_7105 = new Result_7105();
                this.result_Json_7105.ret = ret;
                int retCode = this.result_Json_7105.ret;
                // ret 0, or any code other than 1, ends without feedback and without stopping the
                // chain's next step.
                if (retCode != 0)
                {
                    if (this.result_Json_7105.ret == 1)
                    {
                        if (this.tourRankingType == 0)
                        {
                            int tournamentCount = this.mFriendEvent.mRF2UI_Control.TournamentList.Count;
                            for (int tournamentIndex = 0; tournamentIndex < tournamentCount; tournamentIndex++)
                            {
                                this.mFriendEvent.mRF2UI_Control.TournamentList[tournamentIndex].myRanking = int.Parse(data["myRank" + tournamentIndex].ToString());
                                this.mFriendEvent.mRF2UI_Control.TournamentList[tournamentIndex].myScore = float.Parse(data["myScore" + tournamentIndex].ToString());
                            }
                            this.SetJsonData(7106, false, null);
                        }
                        else
                        {
                            int resultCount = this.mFriendEvent.mRF2UI_Control.TournamentResultList.Count;
                            for (int resultIndex = 0; resultIndex < resultCount; resultIndex++)
                            {
                                this.mFriendEvent.mRF2UI_Control.TournamentResultList[resultIndex].myRanking = int.Parse(data["myRank" + resultIndex].ToString());
                                this.mFriendEvent.mRF2UI_Control.TournamentResultList[resultIndex].myScore = float.Parse(data["myScore" + resultIndex].ToString());
                            }
                            this.mFriendEvent.mRF2UI_Control.tournamentMgr.showTournament();
                        }
                    }
                }
                break;
            }
            // Finished-tournament results, stored in TournamentResultList. The list is cleared
            // before ret is checked. With results, ReqMyRanking(false, 1) is called, which leads
            // back into the second branch of 7105. With none, the tournament view is shown at
            // once. result_Json_7100 is reused here, replacing the object 7100/7200 stored.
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
                    List<object> tournaments = data["list"] as List<object>;
                    foreach (Dictionary<string, object> tournament in tournaments)
                    {
                        mFriendEvent.mRF2UI_Control.TournamentResultList.Add(new TournamentData(int.Parse(tournament["tIndex"].ToString()), int.Parse(tournament["tMap"].ToString()), int.Parse(tournament["tFish"].ToString()), int.Parse(tournament["tType"].ToString()), GetLocalTime(int.Parse(tournament["tStTime"].ToString())), GetLocalTime(int.Parse(tournament["tEndTime"].ToString())), true));
                    }
                }
                if (mFriendEvent.mRF2UI_Control.TournamentResultList.Count > 0)
                {
                    ReqMyRanking(false, 1);
                }
                else
                {
                    mFriendEvent.mRF2UI_Control.tournamentMgr.showTournament();
                }
                break;
            // Entering a tournament. EnterTournament is called for every ret, so it receives
            // failure codes as well, with 0 for both energy values unless ret is 1. The indicator
            // is stopped afterwards.
            case 7101:
            {
                this.result_Json_7101 = new Result_7101();
                this.result_Json_7101.ret = ret;
                int gainedEnergy = 0;
                int energy = 0;
                if (this.result_Json_7101.ret == 1)
                {
                    gainedEnergy = int.Parse(data["getEnergy"].ToString());
                    energy = int.Parse(data["myEnergy"].ToString());
                }
                this.mFriendEvent.mRF2UI_Control.EnterTournament(this.result_Json_7101.ret, gainedEnergy, energy);
                Support.StopIndicator();
                break;
            }
            // Prize list, shared by 7103 and 7107. The list is rebuilt and the reward popup opened
            // only on ret 1. The indicator stops on any ret, so a failure ends silently.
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
                    List<object> prizes = data["list"] as List<object>;
                    foreach (Dictionary<string, object> prize in prizes)
                    {
                        // Each prize is built from rank, reward id and reward amount, in that
                        // order.
                        mFriendEvent.mRF2UI_Control.TournamentPrizeList.Add(new TournamentPrizeData(int.Parse(prize["rRank"].ToString()), int.Parse(prize["rewardId"].ToString()), int.Parse(prize["rReward"].ToString())));
                    }
                    mFriendEvent.mRF2UI_Control.popup_control.ShowTournamentReward();
                }
                Support.StopIndicator();
                break;
            // Tournament ranking. ret 1 and 2 both fill the ranking with the player's rank, score
            // and the listed rankers. The ranking popup is opened on every ret, so after a failure
            // it shows whatever TournamentRanking held before.
            case 7104:
            {
                this.result_Json_7104 = new Result_7104();
                this.result_Json_7104.ret = ret;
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
                    this.mFriendEvent.mRF2UI_Control.TournamentRanking.myRanking = int.Parse(data["myRank"].ToString());
                    this.mFriendEvent.mRF2UI_Control.TournamentRanking.myScore = float.Parse(data["myScore"].ToString());
                    List<object> rankers = data["list"] as List<object>;
                    foreach (Dictionary<string, object> ranker in rankers)
                    {
                        this.mFriendEvent.mRF2UI_Control.TournamentRanking.rankList.Add(new RankData(ranker["userName"].ToString(), int.Parse(ranker["userLv"].ToString()), float.Parse(ranker["score"].ToString()), ranker["country"].ToString()));
                    }
                }
                this.mFriendEvent.mRF2UI_Control.popup_control.ShowTournamentRanking();
                Support.StopIndicator();
                break;
            }
            // Buck total. On ret 1 coin goes to Bucks, or only to the temporary display value
            // GetTempBucks while isBuyRechargeBuck is set. Other codes change nothing.
            case 2000:
                result_Json_2000 = new Result_2000();
                result_Json_2000.ret = ret;
                switch (ret)
                {
                    case 1:
                        result_Json_2000.data.coin = int.Parse(data["coin"].ToString());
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
            // User index. ret 1 stores userIndex in GlobalData.UserIndexID. ret 0 shows popup 31,
            // and other codes are ignored.
            case 2003:
                result_Json_2003 = new Result_2003();
                result_Json_2003.ret = ret;
                switch (ret)
                {
                    case 0:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                    case 1:
                        result_Json_2003.data.userIndex = int.Parse(data["userIndex"].ToString());
                        GlobalData.Instance().UserIndexID = result_Json_2003.data.userIndex;
                        break;
                }
                break;
            // Second start-up step. ret 0, or ret 1 with null data, shows popup 85 and ends the
            // chain. On ret 1 with data, the ad, social and server version values go to GlobalData
            // before access is checked. Any ret other than 0 and 1 skips these checks and
            // continues to 2020.
            case 2010:
                result_Json_2010 = new Result_2010();
                result_Json_2010.ret = ret;
                if (error != null)
                {
                    result_Json_2010.error = int.Parse(error.ToString());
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
                        if (dataObject == null)
                        {
                            mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(85, RF2UI_Popup_Control.PopupType.PB_OK);
                            Support.StopIndicator();
                        }
                        else
                        {
                            result_Json_2010.data.adStatus = int.Parse(data["adStatus"].ToString());
                            result_Json_2010.data.access = int.Parse(data["access"].ToString());
                            result_Json_2010.data.fbStatus = int.Parse(data["fbStatus"].ToString());
                            result_Json_2010.data.curServerVer = int.Parse(data["curServerVer"].ToString());
                            GlobalData.Instance().ShareON = result_Json_2010.data.adStatus;
                            GlobalData.Instance().ServerFBStateAD = result_Json_2010.data.fbStatus;
                            GlobalData.Instance().ServerVersion = result_Json_2010.data.curServerVer;
                            // access 0 opens the maintenance update notice with true, sets
                            // bBlackOrMain so the 90/80/81 handling above adds no second popup,
                            // and ends the chain.
                            if (result_Json_2010.data.access == 0)
                            {
                                GameObject maintenancePopup = NGUITools.AddChild(RF2UI_Control.instance().popup_control.PopupPoint.transform.parent.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "Maintainance_Popup"));
                                maintenancePopup.GetComponent<Maintenance>().OpenUpdateNotice(true);
                                this.bBlackOrMain = true;
                                Support.StopIndicator();
                            }
                            else
                            {
                                // The versions are compared as integers. ServerVersion 105 with
                                // gamever 104 opens the update notice with false and stops the
                                // chain. An equal or lower server version continues.
                                if (GlobalData.Instance().ServerVersion > gamever)
                                {
                                    GameObject maintenancePopup = NGUITools.AddChild(RF2UI_Control.instance().popup_control.PopupPoint.transform.parent.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "Maintainance_Popup"));
                                    maintenancePopup.GetComponent<Maintenance>().OpenUpdateNotice(false);
                                    Support.StopIndicator();
                                }
                                else
                                {
                                    // m_bAdCheckInit makes the 2020 reply continue to 7100 rather
                                    // than to 2060.
                                    this.m_bAdCheckInit = true;
                                    this.SetJsonData(2020, false, null);
                                }
                            }
                        }
                        break;
                    default:
                        this.m_bAdCheckInit = true;
                        this.SetJsonData(2020, false, null);
                        break;
                }
                break;
            // Ad settings. On ret 1 with data, the ad status and time go to AdManager and
            // freeBucks becomes its ADRewardValue, which 2030 later shows. The next request is
            // 7100 or 2060 depending on m_bAdCheckInit. Only ret 0 or a null data stops the chain;
            // other failure codes still continue.
            case 2020:
                result_Json_2020 = new Result_2020();
                result_Json_2020.ret = ret;
                if (error != null)
                {
                    result_Json_2020.error = int.Parse(error.ToString());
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
                        if (dataObject == null)
                        {
                            mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(85, RF2UI_Popup_Control.PopupType.PB_OK);
                            Support.StopIndicator();
                        }
                        else
                        {
                            result_Json_2020.data.adStatus = int.Parse(data["adStatus"].ToString());
                            result_Json_2020.data.freeBucks = int.Parse(data["freeBucks"].ToString());
                            result_Json_2020.data.adTime = int.Parse(data["adTime"].ToString());
                            Analytics.AdManager adManager = Analytics.AdManager.Instance;
                            adManager.SetAdStatus(result_Json_2020.data.adStatus, result_Json_2020.data.adTime);
                            Analytics.AdManager.Instance.ADRewardValue = result_Json_2020.data.freeBucks;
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
            // Free bucks award. On any non-zero ret the bucks total is read from data and set. The
            // popup shows the reward amount stored by 2020, not a value from this reply. The
            // indicator stops on every ret.
            case 2030:
                result_Json_2030 = new Result_2030();
                result_Json_2030.ret = ret;
                if (error != null)
                {
                    result_Json_2030.error = int.Parse(error.ToString());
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
                    result_Json_2030.data.bucks = int.Parse(data["bucks"].ToString());
                    Player player = Player.Instance();
                    player.Bucks = result_Json_2030.data.bucks;
                    mFriendEvent.mRF2UI_Control.popup_control.ShowGetFreeBucksPopup(Analytics.AdManager.Instance.ADRewardValue);
                }
                Support.StopIndicator();
                break;
            // The label 2003 + 1 is 2004 and 2003 + 2 is 2005. Both replies are accepted and
            // ignored.
            case 2003 + 1:
                break;
            case 2003 + 2:
                break;
            // Picks the next request. With m_iAfterLog 0 it is 7402 while m_bIsTournament is set
            // and 6023 otherwise. With any other m_iAfterLog it is 6009. ret is stored but not
            // checked, so the chain continues after a failure.
            case 2060:
                result_Json_2060 = new Result_2040();
                result_Json_2060.ret = ret;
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
            // This kind shows popup 31 for every ret, success included.
            case 2093:
                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                break;
            // Gift inbox. The number of gifts received today, getCount, is kept in
            // m_iGetTodayPcount for both ret 1 and negative codes. ret 0 shows popup 32.
            case 3005:
                result_Json_3005 = new Result_3005();
                result_Json_3005.ret = ret;
                if (result_Json_3005.ret == 1)
                {
                    this.m_iGetTodayPcount = int.Parse(data["getCount"].ToString());
                    // One key in data is getCount and the rest are gifts under "0", "1", …, so the
                    // gift count is data.Count - 1. For {"getCount": 3, "0": {…}, "1": {…}} that
                    // gives 2 gifts. With no gifts, neither SetData nor the getCount copy on
                    // result_Json_3005 happens, but the inbox is still refreshed.
                    int giftCount = data.Count - 1;
                    if (giftCount > 0)
                    {
                        Result_3005.Result_3005_Data[] gifts = new Result_3005.Result_3005_Data[giftCount];
                        for (int giftIndex = 0; giftIndex < giftCount; giftIndex++)
                        {
                            Dictionary<string, object> entry = data[string.Concat(new object[]
                            {
                                string.Empty,
                                giftIndex
                            })] as Dictionary<string, object>;
                            gifts[giftIndex] = new Result_3005.Result_3005_Data();
                            gifts[giftIndex].pIndex = long.Parse(entry["pIndex"].ToString());
                            gifts[giftIndex].sender = entry["sender"].ToString();
                            gifts[giftIndex].socialID = long.Parse(entry["socialID"].ToString());
                            gifts[giftIndex].endTime = long.Parse(entry["endTime"].ToString());
                            gifts[giftIndex].socialID2 = entry["socialID2"].ToString();
                            gifts[giftIndex].socialType = int.Parse(entry["socialType"].ToString());
                        }
                        result_Json_3005.getCount = this.m_iGetTodayPcount;
                        result_Json_3005.SetData(gifts);
                    }
                    mFriendEvent.SetInbox();
                }
                else if (result_Json_3005.ret < 0)
                {
                    this.m_iGetTodayPcount = int.Parse(data["getCount"].ToString());
                    result_Json_3005.getCount = this.m_iGetTodayPcount;
                    mFriendEvent.SetInbox();
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            // Receiving one gift. On ret 1 the temporary coin and buck values and the energy come
            // from the reply, the inbox popup shows getItem, the gift list is fetched again and
            // the energy alarm is reset. -1 and -3 end silently, -2 shows popup 80, and 0 shows
            // popup 32.
            case 3006:
                Support.StopIndicator();
                result_Json_3006 = new Result_3006();
                result_Json_3006.ret = ret;
                switch (ret)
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
                        result_Json_3006.data.getItem = int.Parse(data["getItem"].ToString());
                        result_Json_3006.data.getCount = int.Parse(data["getCount"].ToString());
                        result_Json_3006.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_3006.data.energy = int.Parse(data["energy"].ToString());
                        result_Json_3006.data.coin = int.Parse(data["coin"].ToString());
                        Player.Instance().GetTempCoins = result_Json_3006.data.SC;
                        Player.Instance().GetTempBucks = result_Json_3006.data.coin;
                        Player.Instance().Energy = result_Json_3006.data.energy;
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup_Inbox(result_Json_3006.data.getItem);
                        this.Friend_MyGift_List();
                        Player.Instance().SetEnergyAlarm();
                        break;
                }
                break;
            // Parsed again with JsonFx into Result_3009, and the popup is chosen from that typed
            // ret. Codes -3 to 0 map to popups 10118, 10116, 10117 and 32. ret 1 and unlisted
            // codes show nothing here.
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
            // Works like 3006 but reads the typed Result_3014, and on ret 1 sets Bucks, Coins and
            // Energy directly instead of the temporary values. Mail popup 88 is then shown with -1
            // and 0 as its reward arguments.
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
                            Player player = Player.Instance();
                            player.Bucks = result_Json_3014.data.coin;
                            player.Coins = result_Json_3014.data.SC;
                            player.Energy = result_Json_3014.data.energy;
                            RF2UI_Control.instance().popup_control.ShowGeneralPopup_Mail(88, RF2UI_Popup_Control.PopupType.PB_OK, -1, 0);
                            this.Friend_MyGift_List();
                            Player.Instance().SetEnergyAlarm();
                            break;
                        }
                }
                break;
            // Energy sync. Only ret 1 changes anything: it stores energy, timing values and
            // per-action energy costs, then starts Synk_Energy_wait.
            case 4000:
                result_Json_4000 = new Result_4000();
                result_Json_4000.ret = ret;
                if (result_Json_4000.ret == 1)
                {
                    result_Json_4000.data.energy = int.Parse(data["energy"].ToString());
                    result_Json_4000.data.energytime = data["energytime"];
                    result_Json_4000.data.curTime = long.Parse(data["curTime"].ToString());
                    result_Json_4000.data.e_charge_time = int.Parse(data["e_charge_time"].ToString());
                    List<object> energyList = data["energy_list"] as List<object>;
                    foreach (Dictionary<string, object> entry in energyList)
                    {
                        int code = int.Parse(entry["code"].ToString());
                        int cost = int.Parse(entry["minusEnergy"].ToString());
                        // spendEnergy is indexed by each entry's code, so every code must be a
                        // valid index or key for it.
                        RF2UI_Control.instance().spendEnergy[code] = cost;
                    }
                    Player.Instance().Energy = result_Json_4000.data.energy;
                    Player.Instance().EnergyTime = long.Parse(result_Json_4000.data.energytime.ToString());
                    Player.Instance().EnergyTimeServer = long.Parse(result_Json_4000.data.curTime.ToString());
                    // EnergyDeltaTime restarts at 0 together with the new client and server energy
                    // times.
                    Player.Instance().EnergyDeltaTime = 0f;
                    // Seconds are converted to whole minutes by integer division: 330 becomes 5
                    // and 59 becomes 0.
                    Player.Instance().EnergyReccoverMinute = result_Json_4000.data.e_charge_time / 60;
                    this.mFriendEvent.mRF2UI_Control.bCheck_Energy = false;
                    // When the group at index 8 of Root_grp is active, the prepare window's
                    // spend-energy display is refreshed with the new costs.
                    bool prepareShown = this.mFriendEvent.mRF2UI_Control.Root_grp[8].activeSelf;
                    if (prepareShown)
                    {
                        this.mFriendEvent.mRF2UI_Control.Prepare_grp.m_PrepareWindow.SetSpendEnergy();
                    }
                    // Synk_Energy_wait runs as a coroutine on this MonoBehaviour, started only
                    // after all energy fields are set.
                    base.StartCoroutine(this.Synk_Energy_wait());
                }
                break;
            // Fields are read by how many keys data holds, not by which keys exist. With two keys,
            // pCount and nBody are read and nLink is skipped. A reply with n keys must therefore
            // contain the first n of pCount, nBody and nLink, or a lookup throws.
            case 4002:
                result_Json_4002 = new Result_4002();
                result_Json_4002.ret = ret;
                switch (ret)
                {
                    case 0:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                    case 1:
                        if (data.Count > 0)
                        {
                            result_Json_4002.data.pCount = int.Parse(data["pCount"].ToString());
                        }
                        if (data.Count > 1)
                        {
                            result_Json_4002.data.nBody = data["nBody"].ToString();
                        }
                        if (data.Count > 2)
                        {
                            result_Json_4002.data.nLink = data["nLink"].ToString();
                        }
                        break;
                    case -1:
                        break;
                }
                break;
            // The same count-based reading as 4002, limited to nBody and nLink. A reply with one
            // key must contain nBody.
            case 4003:
                result_Json_4003 = new Result_4003();
                result_Json_4003.ret = ret;
                switch (ret)
                {
                    case 0:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                    case 1:
                        if (data.Count > 0)
                        {
                            result_Json_4003.data.nBody = data["nBody"].ToString();
                        }
                        if (data.Count > 1)
                        {
                            result_Json_4003.data.nLink = data["nLink"].ToString();
                        }
                        break;
                }
                break;
            // Entries under "0", "1", … are collected into list_4004, which is reused and cleared
            // between replies. With zero entries the list and SetData are left untouched.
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
                            int entryCount = data.Count;
                            if (entryCount > 0)
                            {
                                if (this.list_4004 == null)
                                {
                                    this.list_4004 = new List<Result_4004.Result_4004_Data>();
                                }
                                this.list_4004.Clear();
                                for (int index = 0; index < entryCount; index++)
                                {
                                    Dictionary<string, object> entry = data[string.Concat(new object[]
                                    {
                                        string.Empty,
                                        index
                                    })] as Dictionary<string, object>;
                                    this.list_4004.Add(new Result_4004.Result_4004_Data(int.Parse(entry["pIndex"].ToString()), int.Parse(entry["amount"].ToString())));
                                }
                                result_Json_4004.SetData(this.list_4004);
                            }
                            break;
                        }
                }
                break;
            // Only ret is kept for this kind.
            case 4005:
                result_Json_4005 = new Result_4005();
                result_Json_4005.ret = ret;
                break;
            // Toggle on success: result_Json_4020.data.message goes from 0 to 1, and any other
            // value becomes 0. result_Json_4020 must already be filled by an earlier reply, since
            // it is not created here. Failure shows popup 32 without toggling.
            case 4007:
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
            // Shop price table. Entries under "0", "1", … become Result_4008 store rows. Many shop
            // indexes are then looked up to set prices on tackle boxes, fish tanks, quick items,
            // owned equipment and the recharge slots. ret 1 with zero entries does nothing, and
            // any other ret shows popup 31.
            case 4008:
            {
                this.result_Json_4008 = new Result_4008();
                this.result_Json_4008.ret = ret;
                if (this.result_Json_4008.ret == 1)
                {
                    int entryCount = data.Count;
                    if (entryCount > 0)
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
                        for (int index = 0; index < entryCount; index++)
                        {
                            Dictionary<string, object> entry = data[string.Concat(new object[]
                            {
                                string.Empty,
                                index
                            })] as Dictionary<string, object>;
                            shopIndex = int.Parse(entry["shopindex"].ToString());
                            sales = int.Parse(entry["sales"].ToString());
                            price = int.Parse(entry["price"].ToString());
                            rangeIndex = int.Parse(entry["rangeIndex"].ToString());
                            this.result_Json_4008.storeData.Add(new Result_4008.Result_4008_Data(shopIndex, sales, price, rangeIndex));
                        }
                        // For the grouped loops below, storeInfo element 0 is used as the sales
                        // value, element 1 as the price, and element 2 (where read) as the range
                        // or order index.
                        if (this.result_Json_4008.storeData.Count > 0)
                        {
                            Player player = Player.Instance();
                            int[] storeInfo = new int[2];
                            // Tackle boxes use shop indexes 1000500 to 1000507. Entries with no
                            // result, or with a price of 0 or less, are skipped and keep their old
                            // price.
                            for (int tackleBoxIndex = 0; tackleBoxIndex < 8; tackleBoxIndex++)
                            {
                                storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(1000500 + tackleBoxIndex);
                                if (storeInfo != null && storeInfo[1] > 0)
                                {
                                    ShopInvenMgr.Instance.SetTackleBoxPrice(tackleBoxIndex, storeInfo[0], storeInfo[1]);
                                }
                            }
                            // Fish tank upgrade costs use 1001000 to 1001005, and only the price
                            // is kept.
                            for (int upgradeIndex = 0; upgradeIndex < 6; upgradeIndex++)
                            {
                                storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(1001000 + upgradeIndex);
                                if (storeInfo != null && storeInfo[1] > 0)
                                {
                                    player.FishTanks.SetUpgradeCost(upgradeIndex, storeInfo[1]);
                                }
                            }
                            // Instant tank upgrades use 1002000 to 1002009, stored by offset in
                            // InstantFishTankUp[0] to [9].
                            for (int instantUpIndex = 0; instantUpIndex < 10; instantUpIndex++)
                            {
                                storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(1002000 + instantUpIndex);
                                if (storeInfo != null && storeInfo[1] > 0)
                                {
                                    player.InstantFishTankUp[instantUpIndex] = storeInfo[1];
                                }
                            }
                            // The two quick item prices come from the single indexes 1003000 and
                            // 1003001.
                            storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(1003000);
                            if (storeInfo != null && storeInfo[1] > 0)
                            {
                                player.QuickItemPrice417 = storeInfo[1];
                            }
                            storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(1003001);
                            if (storeInfo != null && storeInfo[1] > 0)
                            {
                                player.QuickItemPrice418 = storeInfo[1];
                            }
                            Player inventoryOwner = Player.Instance();
                            int rodCount = inventoryOwner.Inventory.GetRodListCount();
                            int lineCount = inventoryOwner.Inventory.GetLineListCount();
                            int lureCount = inventoryOwner.Inventory.GetLureListCount();
                            // For rods, lines and lures the shop index is the item id plus
                            // 1000000. Each owned item needs a matching table entry with at least
                            // three values here, because the result is used without the null and
                            // price checks made in the loops above.
                            for (int rodIndex = 0; rodIndex < rodCount; rodIndex++)
                            {
                                RodData rod = inventoryOwner.Inventory.GetRodDataFromIndex(rodIndex);
                                if (rod != null)
                                {
                                    storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price((int)rod.id + 1000000);
                                    rod.Sales = storeInfo[0];
                                    rod.bucks = storeInfo[1];
                                    rod.rangeIndex = storeInfo[2];
                                }
                            }
                            for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
                            {
                                LineData line = inventoryOwner.Inventory.GetLineDataFromIndex(lineIndex);
                                if (line != null)
                                {
                                    storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price((int)line.id + 1000000);
                                    line.Sales = storeInfo[0];
                                    line.bucks = storeInfo[1];
                                    line.rangeIndex = storeInfo[2];
                                }
                            }
                            for (int lureIndex = 0; lureIndex < lureCount; lureIndex++)
                            {
                                LureData lure = inventoryOwner.Inventory.GetLureDataFromIndex(lureIndex);
                                if (lure != null)
                                {
                                    storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price((int)lure.id + 1000000);
                                    lure.Sales = storeInfo[0];
                                    lure.bucks = storeInfo[1];
                                    lure.rangeIndex = storeInfo[2];
                                }
                            }
                            int reelListCount = inventoryOwner.Inventory.GetReelListCount();
                            for (int reelIndex = 0; reelIndex < reelListCount; reelIndex++)
                            {
                                ReelData reel = inventoryOwner.Inventory.GetReelDataFromIndex(reelIndex);
                                if (reel != null)
                                {
                                    // Reel ids map from 800 upward onto 1000400 upward, so reel
                                    // 802 uses 1000402. Only sales and price are copied for reels.
                                    storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(reel.id - 800 + 1000400);
                                    reel.Sales = storeInfo[0];
                                    reel.bucks = storeInfo[1];
                                }
                            }
                            // Recharge group 1 reads 1000600 to 1000605 into slots 0 to 5.
                            for (int slot = 0; slot < 6; slot++)
                            {
                                storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(slot + 1000600);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Bucks(1, slot, storeInfo[0], storeInfo[1]);
                            }
                            // Recharge group 2 reads 1000700 to 1000705 into slots 0 to 5. Element
                            // 2 sets each slot's order index.
                            for (int slot = 0; slot < 6; slot++)
                            {
                                storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(slot + 1000700);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Bucks(2, slot, storeInfo[0], storeInfo[1]);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Item_OrderIndex(slot, storeInfo[2]);
                            }
                            // Group 2 continues with 1000707 to 1000718 into slots 6 to 17,
                            // because the slot is shopOffset - 1. For shopOffset 7 the index is
                            // 1000707 and the slot is 6, so 1000706 gets no recharge slot.
                            for (int shopOffset = 7; shopOffset < 19; shopOffset++)
                            {
                                storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(shopOffset + 1000700);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Bucks(2, shopOffset - 1, storeInfo[0], storeInfo[1]);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Item_OrderIndex(shopOffset - 1, storeInfo[2]);
                            }
                            // Recharge group 3 reads 1000610 to 1000615 into slots 0 to 5.
                            for (int slot = 0; slot < 6; slot++)
                            {
                                storeInfo = this.result_Json_4008.GetStoreInfo_Sales_Price(slot + 1000610);
                                this.mFriendEvent.mRF2UI_Control.SetRecharge_Bucks(3, slot, storeInfo[0], storeInfo[1]);
                            }
                        }
                        // bEnd4008 is set and the daily album check runs only when data had
                        // entries. An empty success leaves both untouched.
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
            // Shop version check. When ver differs from m_iVerShopInfo, the new version is stored
            // and GetShopPriceInfo(0) is called. An unchanged version keeps the current prices,
            // and a failure shows popup 31.
            case 4009:
                result_Json_4009 = new Result_4009();
                result_Json_4009.ret = ret;
                if (result_Json_4009.ret == 1)
                {
                    result_Json_4009.data.ver = int.Parse(data["ver"].ToString());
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
            // Mail list. Each entry under "0", "1", … is added to the freshly created
            // result_Json_4010 with its index, type, reward and expiry time. The inbox is then
            // told how many mails arrived.
            case 4010:
            {
                result_Json_4010 = new Result_4010();
                result_Json_4010.ret = ret;
                if (error != null)
                {
                    result_Json_4010.error = int.Parse(error.ToString());
                }
                else
                {
                    result_Json_4010.error = 0;
                }
                // Null data means an empty mailbox, so SetInbox_Mail_List(0) runs and nothing is
                // added. ret is not checked; data alone decides.
                if (dataObject != null)
                {
                    int mailCount = data.Count;
                    for (int index = 0; index < mailCount; index++)
                    {
                        Dictionary<string, object> mail = data[string.Concat(new object[]
                        {
                            string.Empty,
                            index
                        })] as Dictionary<string, object>;
                        long mailIndex = long.Parse(mail["mailIndex"].ToString());
                        int messageType = int.Parse(mail["messageType"].ToString());
                        int rewardItemType = int.Parse(mail["rewardItemType"].ToString());
                        int rewardItemAmount = int.Parse(mail["rewardItemAmount"].ToString());
                        long expTime = long.Parse(mail["expTime"].ToString());
                        result_Json_4010.AddList(mailIndex, messageType, rewardItemType, rewardItemAmount, expTime);
                    }
                    mFriendEvent.SetInbox_Mail_List(mailCount);
                }
                else
                {
                    mFriendEvent.SetInbox_Mail_List(0);
                }
                break;
            }
            // The label 4011 + 14 is 4025. This is the receipt of a mail reward. The outcome
            // depends on m_iRewardType and m_iRewardItemAmount, which must describe the mail being
            // opened. ret 0 does nothing, and 2 and 3 show popups 86 and 87.
            case 4011 + 14:
                Support.StopIndicator();
                this.result_Json_4011 = new Result_4011();
                this.result_Json_4011.ret = ret;
                if (error != null)
                {
                    this.result_Json_4011.error = int.Parse(error.ToString());
                }
                switch (ret)
                {
                    case 0:
                        break;
                    case 1:
                        // Types 100 to 399 are items, handed to GetItemUI together with the rIndex
                        // from data. Types 1000 and 1001 are gacha rewards. Any other type shows
                        // mail popup 88 with the type and amount.
                        if (this.m_iRewardType >= 100 && this.m_iRewardType < 400)
                        {
                            long rIndex = long.Parse(data["rIndex"].ToString());
                            int rewardItemAmount = this.m_iRewardItemAmount;
                            GetItemUI.Instance.GetItem(this.m_iRewardType, rIndex, rewardItemAmount, false);
                        }
                        else
                        {
                            if (this.m_iRewardType == 1000 || this.m_iRewardType == 1001)
                            {
                                // The whole reply is parsed again as a Result_5015, and its data
                                // is passed with the reward type to GotchaUI.GotchaByMail.
                                Result_5015 gotchaResult = JsonReader.Deserialize<Result_5015>(wwwData);
                                GotchaUI.GotchaByMail(this.m_iRewardType, gotchaResult.data);
                                // This return skips the GetMailList refresh below, which the other
                                // positive results reach.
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
                // Any positive ret, including 2 and 3, reloads the mail list after its popup.
                if (this.result_Json_4011.ret > 0)
                {
                    this.GetMailList();
                    return;
                }
                break;
            // Daily login rewards. When data is present, its counters and reward list are stored
            // whatever ret is. Only ret 1 flags the daily popup for display.
            case 4012:
            {
                this.result_Json_4012 = new Result_4012();
                this.result_Json_4012.ret = ret;
                if (error != null)
                {
                    this.result_Json_4012.error = int.Parse(error.ToString());
                }
                else
                {
                    this.result_Json_4012.error = 0;
                }
                if (dataObject != null)
                {
                    this.result_Json_4012.newMail = int.Parse(data["newMail"].ToString());
                    this.result_Json_4012.month = int.Parse(data["month"].ToString());
                    this.result_Json_4012.conCount = int.Parse(data["conCount"].ToString());
                    this.result_Json_4012.fw_day = int.Parse(data["fw_day"].ToString());
                    this.result_Json_4012.fw_flag = int.Parse(data["fw_flag"].ToString());
                    // Daily rewards are keyed from "1" upward, not from "0". With three entries,
                    // the keys "1", "2" and "3" are read in order.
                    Dictionary<string, object> dailyRewards = data["Data"] as Dictionary<string, object>;
                    int rewardCount = dailyRewards.Count;
                    for (int index = 0; index < rewardCount; index++)
                    {
                        Dictionary<string, object> reward = dailyRewards[string.Concat(new object[]
                        {
                            string.Empty,
                            index + 1
                        })] as Dictionary<string, object>;
                        this.result_Json_4012.addList(int.Parse(reward["rewardId"].ToString()), int.Parse(reward["rewardAmount"].ToString()));
                    }
                    if (ret == 1)
                    {
                        // The special daily popup is flagged when fw_flag is 1 and fw_day is below
                        // 8. Day 7 shows it and day 8 does not.
                        RF2UI_Control.instance().bShowSpecialDailyPopup = (this.result_Json_4012.fw_flag == 1 && this.result_Json_4012.fw_day < 8);
                        RF2UI_Control.instance().setShowDaily(true);
                    }
                }
                break;
            }
            // Repair of a single piece of equipment. On ret 1 the temporary coin and buck values
            // are updated, the item's duration is restored, the repair is logged and daily mission
            // 1 is checked. Any other code shows popup 32 and lets the store close again.
            case 5000:
                Support.StopIndicator();
                result_Json_5000 = new Result_5000();
                result_Json_5000.ret = ret;
                switch (result_Json_5000.ret)
                {
                    case 1:
                        result_Json_5000.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_5000.data.coin = int.Parse(data["coin"].ToString());
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(12, RF2UI_Popup_Control.PopupType.PB_OK);
                        Player.Instance().GetTempCoins = result_Json_5000.data.SC;
                        Player.Instance().GetTempBucks = result_Json_5000.data.coin;
                        // The log event name gets _Rod or _Line according to m_Equip_type_i. Other
                        // types log the plain ITEM_REPAIR name and repair nothing here.
                        string eventName = "ITEM_REPAIR";
                        int equipType = this.m_Equip_type_i;
                        switch (equipType)
                        {
                            case 0:
                            {
                                RodData rod = Player.Instance().Inventory.GetRodDataFromID(this.m_Equip_id_i);
                                // CurDuration is set to CurMaxDuration, a full repair.
                                rod.CurDuration = rod.CurMaxDuration;
                                ShopInvenMgr.Instance.ChangeCurrentRodInfo();
                                eventName += "_Rod";
                                break;
                            }
                            case 1:
                            {
                                LineData line = Player.Instance().Inventory.GetLineDataFromID(this.m_Equip_id_i);
                                line.CurDuration = line.CurMaxDuration;
                                ShopInvenMgr.Instance.ChangeCurrentLineInfo();
                                eventName += "_Line";
                                break;
                            }
                        }
                        // The logged item id is m_Equip_id_i + 1000000, the same scheme 4008 uses
                        // for rod, line and lure shop indexes.
                        RF2UI_Control.instance().SendLogItemMgr(eventName, this.m_Equip_id_i + 1000000, this.m_Equip_coin_bucks_type_i);
                        this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(1);
                        break;
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        ShopInvenMgr.Instance.ISCanNotCloseStore = false;
                        break;
                }
                break;
            // Equipment upgrade. On ret 1 the coin, buck and token values are updated, the rod or
            // line chosen by m_Equip_type_i is upgraded, and an ITEM_UPGRADE log is sent. Any
            // other code shows popup 32.
            case 5001:
                Support.StopIndicator();
                result_Json_5001 = new Result_5001();
                result_Json_5001.ret = ret;
                switch (result_Json_5001.ret)
                {
                    case 1:
                        result_Json_5001.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_5001.data.coin = int.Parse(data["coin"].ToString());
                        result_Json_5001.data.curCount = int.Parse(data["curCount"].ToString());
                        result_Json_5001.data.getToken = int.Parse(data["getToken"].ToString());
                        result_Json_5001.data.token = int.Parse(data["token"].ToString());
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(36, RF2UI_Popup_Control.PopupType.PB_OK);
                        Player.Instance().GetTempCoins = result_Json_5001.data.SC;
                        Player.Instance().GetTempBucks = result_Json_5001.data.coin;
                        Player.Instance().GotchaPoint = result_Json_5001.data.token;
                        int curCount = result_Json_5001.data.curCount;
                        string eventName = "ITEM_UPGRADE";
                        int equipType = this.m_Equip_type_i;
                        switch (equipType)
                        {
                            case 0:
                            {
                                RodData rod = Player.Instance().Inventory.GetRodDataFromID(this.m_Equip_id_i);
                                rod.Upgrade();
                                // Upgrade() runs first, and CurCount is then overwritten with the
                                // server's curCount.
                                rod.CurCount = curCount;
                                ShopInvenMgr.Instance.ChangeCurrentRodInfo();
                                eventName += "_Rod";
                                break;
                            }
                            case 1:
                            {
                                LineData line = Player.Instance().Inventory.GetLineDataFromID(this.m_Equip_id_i);
                                line.Upgrade();
                                line.CurCount = curCount;
                                ShopInvenMgr.Instance.ChangeCurrentLineInfo();
                                eventName += "_Line";
                                break;
                            }
                        }
                        RF2UI_Control.instance().SendLogItemMgr(eventName, this.m_Equip_id_i + 1000000, this.m_Equip_coin_bucks_type_i);
                        break;
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            // Inventory load. Only ret 1 changes anything. Each entry under "0", "1", … is written
            // into the inventory by type, default equipment is applied, and Equip_change(-1, 0L)
            // is called. Both paths return here.
            case 5002:
                {
                    result_Json_5002 = new Result_5002();
                    result_Json_5002.ret = ret;
                    int retCode = ret;
                    if (retCode == 1)
                    {
                        int itemCount = data.Count;
                        int itemType = 0;
                        long itemIndex = 0L;
                        int rID = 0;
                        Player player = Player.Instance();
                        for (int index = 0; index < itemCount; index++)
                        {
                            Dictionary<string, object> entry = data[string.Concat(new object[]
                            {
                                string.Empty,
                                index
                            })] as Dictionary<string, object>;
                            // rType is switched as a string, so "0" to "3" are rod, line, lure and
                            // reel. Any other type is skipped.
                            itemType = int.Parse(entry["rType"].ToString());
                            itemIndex = long.Parse(entry["rIndex"].ToString());
                            rID = int.Parse(entry["rID"].ToString());
                            string typeKey = itemType.ToString();
                            switch (typeKey)
                            {
                                case "0":
                                    // Levels arrive one-based and are stored zero-based, so rLv 3
                                    // becomes 2.
                                    player.Inventory.SetRodData(rID, itemIndex, int.Parse(entry["rLv"].ToString()) - 1, int.Parse(entry["rDur"].ToString()), int.Parse(entry["rCount"].ToString()));
                                    break;
                                case "1":
                                    player.Inventory.SetLineData(rID, itemIndex, int.Parse(entry["rLv"].ToString()) - 1, int.Parse(entry["rDur"].ToString()), int.Parse(entry["rCount"].ToString()));
                                    break;
                                case "2":
                                    player.Inventory.SetLureData(rID, itemIndex, int.Parse(entry["rCount"].ToString()));
                                    break;
                                case "3":
                                    player.Inventory.SetReelData(rID, itemIndex);
                                    break;
                            }
                        }
                        player.Inventory.EquipDefalult();
                        this.Equip_change(-1, 0L);
                        return;
                    }
                    return;
                }
            // Equipped items. On ret 1 the four long indexes from data equip rod, line, lure and
            // reel, and the reel skin follows the equipped reel. The battle scene skin and quest
            // type 7 are then refreshed using the player's Power.
            case 5003:
            {
                result_Json_5003 = new Result_5003();
                result_Json_5003.ret = ret;
                int retCode = this.result_Json_5003.ret;
                if (retCode == 1)
                {
                    this.result_Json_5003.data.rodIndex = data["rodIndex"];
                    this.result_Json_5003.data.lineIndex = data["lineIndex"];
                    this.result_Json_5003.data.lureIndex = data["lureIndex"];
                    this.result_Json_5003.data.reelIndex = data["reelIndex"];
                    Player player = Player.Instance();
                    player.Inventory.EquipRodByLongIndex(long.Parse(this.result_Json_5003.data.rodIndex.ToString()));
                    player.Inventory.EquipLineByLongIndex(long.Parse(this.result_Json_5003.data.lineIndex.ToString()));
                    player.Inventory.EquipLureByLongIndex(long.Parse(this.result_Json_5003.data.lureIndex.ToString()));
                    player.Inventory.EquipReelByLongIndex(long.Parse(this.result_Json_5003.data.reelIndex.ToString()));
                    ReelData equipReelData = player.Inventory.GetEquipReelData();
                    // The reel skin type is the equipped reel's id minus 800, so reel 803 gives
                    // skin 3. It is stored in SettingData and applied to a ReelSkin found in the
                    // scene, if one exists.
                    int reelSkinType = equipReelData.id - 800;
                    SettingData.Instance().reelSkinType = reelSkinType;
                    ReelSkin reelSkin = UnityEngine.Object.FindObjectOfType(typeof(ReelSkin)) as ReelSkin;
                    if (reelSkin != null)
                    {
                        reelSkin.skinType = SettingData.Instance().reelSkinType;
                        reelSkin.SetNomalSkin();
                    }
                    // When m_Equip_type_i is negative, shop prices are also requested with
                    // GetShopPriceInfo(1).
                    if (this.m_Equip_type_i < 0)
                    {
                        this.GetShopPriceInfo(1);
                    }
                    RF2UI_Control.instance().ChangeBattleScene_ItemSkin();
                    RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type7(Player.Instance().Power);
                }
                break;
            }
            // Equipment purchase, shared by 5004 and 5014. On ret 1 the bought item, chosen by
            // m_Equip_type_i, is added and equipped, the shop view and quests are refreshed, the
            // purchase is logged with m_Equip_buyType, and Equip_change is called. Any other code
            // shows popup 32.
            case 5004:
            case 5014:
            {
                Support.StopIndicator();
                result_Json_5004 = new Result_5004();
                result_Json_5004.ret = ret;
                int retCode = this.result_Json_5004.ret;
                if (retCode != 1)
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                else
                {
                    this.result_Json_5004.data.rIndex = long.Parse(data["rIndex"].ToString());
                    this.result_Json_5004.data.rCount = int.Parse(data["rCount"].ToString());
                    this.result_Json_5004.data.SC = int.Parse(data["SC"].ToString());
                    this.result_Json_5004.data.bucks = int.Parse(data["bucks"].ToString());
                    // The buy type is handed to the popup control before popup 10106 is shown.
                    this.mFriendEvent.mRF2UI_Control.popup_control.SetEquipBuyType(this.m_Equip_type_i, this.m_Equip_buyType);
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10106, RF2UI_Popup_Control.PopupType.PB_OK);
                    Player player = Player.Instance();
                    player.GetTempCoins = result_Json_5004.data.SC;
                    player.GetTempBucks = result_Json_5004.data.bucks;
                    int boughtType = this.m_Equip_type_i;
                    switch (boughtType)
                    {
                        case 0:
                            player.Inventory.AddRodByID(this.m_Equip_id_i, this.result_Json_5004.data.rIndex, 1);
                            player.Inventory.EquipRodByID(this.m_Equip_id_i);
                            ShopInvenMgr.Instance.ChangeCurrentRodInfo();
                            RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type6(this.m_Equip_id_i);
                            RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Rod", this.m_Equip_id_i + 1000000, this.m_Equip_buyType);
                            break;
                        case 1:
                            player.Inventory.AddLineByID(this.m_Equip_id_i, this.result_Json_5004.data.rIndex, 1);
                            player.Inventory.EquipLineByID(this.m_Equip_id_i);
                            ShopInvenMgr.Instance.ChangeCurrentLineInfo();
                            RF2UI_Control.instance().rankQuest_Mamanger.QuestCheck_Type6(this.m_Equip_id_i);
                            RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Line", this.m_Equip_id_i + 1000000, this.m_Equip_buyType);
                            break;
                        case 2:
                        {
                            // rCount is the server's new total, so only the difference is added: a
                            // total of 15 with 5 already counted by GetRemainLureCount adds 10.
                            int remainLureCount = player.GetRemainLureCount(this.m_Equip_id_i);
                            player.Inventory.AddLureByID(this.m_Equip_id_i, this.result_Json_5004.data.rIndex, this.result_Json_5004.data.rCount - remainLureCount);
                            player.Inventory.EquipLureByID(this.m_Equip_id_i);
                            LureManager lureManager = LureManager.Instance();
                            if (lureManager != null)
                            {
                                if (lureManager.lureData != null)
                                {
                                    // The lure on the lure manager is changed only when it has no
                                    // data or holds a different lure than the one just equipped.
                                    if (player.Inventory.m_iEquipLureID != (int)lureManager.lureData.id)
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
                            int[] reelFlags = new int[]
                            {
                                0,
                                1,
                                2,
                                4,
                                8
                            };
                            // m_Equip_id_i from 800 to 804 indexes this table, giving the bits 0,
                            // 1, 2, 4 and 8. Reel 803 ORs in 4, while reel 800 adds no bit. Ids
                            // outside that range throw IndexOutOfRangeException.
                            player.MaxReelType |= reelFlags[this.m_Equip_id_i - 800];
                            SettingData.Instance().reelSkinType = this.m_Equip_id_i - 800;
                            player.Inventory.AddReelByID(this.m_Equip_id_i, this.result_Json_5004.data.rIndex);
                            player.Inventory.EquipReelByID(this.m_Equip_id_i);
                            ShopInvenMgr.Instance.ChangeCurrentReelInfo();
                            RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Reel", this.m_Equip_id_i + 1000000, this.m_Equip_buyType);
                            break;
                        }
                    }
                    // Equip_change receives the bought type and the new item's long index from the
                    // reply.
                    int equipType = this.m_Equip_type_i;
                    long lIndex = long.Parse(this.result_Json_5004.data.rIndex.ToString());
                    this.Equip_change(equipType, lIndex);
                }
                break;
            }
            // This reply is accepted and ignored.
            case 5005:
                break;
            // Buying energy or buff items. On ret 1 the temporary coin and buck values, the energy
            // and the buff item counts are updated, and the effect kind is set from
            // m_Equip_type_i. What happens next depends on the scene and on m_Equip_shopIndex.
            case 5006:
                result_Json_5006 = new Result_5006();
                result_Json_5006.ret = ret;
                switch (result_Json_5006.ret)
                {
                    case 1:
                    {
                        result_Json_5006.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_5006.data.energy = int.Parse(data["energy"].ToString());
                        result_Json_5006.data.bucks = int.Parse(data["bucks"].ToString());
                        // Amounts are positional: index 0 is item 408, 1 is item 409, 2 is item
                        // 410, and so on, as the loop below uses 408 + index.
                        List<object> itemAmounts = (List<object>)data["itemAmounts"];
                        result_Json_5006.data.itemAmounts = new int[itemAmounts.Count];
                        for (int amountIndex = 0; amountIndex < itemAmounts.Count; amountIndex++)
                        {
                            result_Json_5006.data.itemAmounts[amountIndex] = Convert.ToInt32(itemAmounts[amountIndex]);
                        }
                        RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Energy", this.m_Equip_shopIndex, 1);
                        // The popup effect follows m_Equip_type_i: 2 sets buy kind 1, 0 sets
                        // effect kind 1, and 1 sets effect kind 2.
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
                        Player player = Player.Instance();
                        player.GetTempCoins = result_Json_5006.data.SC;
                        player.GetTempBucks = result_Json_5006.data.bucks;
                        player.Energy = result_Json_5006.data.energy;
                        Player.Instance().SetEnergyAlarm();
                        for (int amountIndex = 0; amountIndex < result_Json_5006.data.itemAmounts.Length; amountIndex++)
                        {
                            player.SetItem(408 + amountIndex, result_Json_5006.data.itemAmounts[amountIndex]);
                            // Buff icons are not in item order. Item 408 updates icon 2, 409
                            // updates icon 0 and 410 updates icon 1; later amounts update only the
                            // item count.
                            if (amountIndex == 0)
                            {
                                this.mFriendEvent.mRF2UI_Control.BuffIconView_Grp[2].SetCount(result_Json_5006.data.itemAmounts[amountIndex]);
                            }
                            else
                            {
                                if (amountIndex == 1 || amountIndex == 2)
                                {
                                    this.mFriendEvent.mRF2UI_Control.BuffIconView_Grp[amountIndex - 1].SetCount(result_Json_5006.data.itemAmounts[amountIndex]);
                                }
                            }
                        }
                        // Item purchases (m_Equip_type_i 2) refresh the item slots when the
                        // prepare group at Root_grp[8] is shown on the map select scene. In battle
                        // they switch on the bought buff at once.
                        if (this.m_Equip_type_i == 2)
                        {
                            if (GameMain.Instance().CurrentScene == GameMain.SceneNum.MapSelect)
                            {
                                bool prepareShown = this.mFriendEvent.mRF2UI_Control.Root_grp[8].activeSelf;
                                if (prepareShown)
                                {
                                    this.mFriendEvent.mRF2UI_Control.SetItemSlotCount();
                                    // Buying shop index 1000706 during help talk 9 advances the
                                    // talk, so the tutorial step waits for this purchase.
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
                                    // Battle scene mapping: 1000700 turns on the reel item and
                                    // buff icon 2, 1000701 turns on UsePeromon and icon 0, and
                                    // 1000702 turns on the lucky item and icon 1. Each change is
                                    // also passed to ChangeUseItemState with the user index.
                                    if (this.m_Equip_shopIndex == 1000700)
                                    {
                                        player.UseReelItem = true;
                                        player.ChangeUseItemState(GlobalData.Instance().UserIndexID, 0, player.UseReelItem);
                                        this.mFriendEvent.mRF2UI_Control.SetBuffIcon(2, true);
                                    }
                                    else
                                    {
                                        if (this.m_Equip_shopIndex == 1000701)
                                        {
                                            player.UsePeromon = true;
                                            player.ChangeUseItemState(GlobalData.Instance().UserIndexID, 1, player.UsePeromon);
                                            this.mFriendEvent.mRF2UI_Control.SetBuffIcon(0, true);
                                        }
                                        else
                                        {
                                            if (this.m_Equip_shopIndex == 1000702)
                                            {
                                                player.UseLuckyItem = true;
                                                player.ChangeUseItemState(GlobalData.Instance().UserIndexID, 2, player.UseLuckyItem);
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
                        // A failed purchase of 1000706 closes the help before popup 32 is shown.
                        if (this.m_Equip_shopIndex == 1000706)
                        {
                            HelpMgr.Instance().CloseHelp();
                        }
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            // Map opening with fourteen flat map keys. On ret 1 the states and bucks are stored,
            // the map select view is refreshed and the purchase is logged. Any other code shows
            // popup 32.
            case 5007:
                result_Json_5007 = new Result_5007();
                result_Json_5007.ret = ret;
                switch (result_Json_5007.ret)
                {
                    case 1:
                        result_Json_5007.data.map0 = int.Parse(data["map0"].ToString());
                        result_Json_5007.data.map1 = int.Parse(data["map1"].ToString());
                        result_Json_5007.data.map2 = int.Parse(data["map2"].ToString());
                        result_Json_5007.data.map3 = int.Parse(data["map3"].ToString());
                        result_Json_5007.data.map4 = int.Parse(data["map4"].ToString());
                        result_Json_5007.data.map5 = int.Parse(data["map5"].ToString());
                        result_Json_5007.data.map6 = int.Parse(data["map6"].ToString());
                        result_Json_5007.data.map7 = int.Parse(data["map7"].ToString());
                        result_Json_5007.data.map8 = int.Parse(data["map8"].ToString());
                        result_Json_5007.data.map9 = int.Parse(data["map9"].ToString());
                        result_Json_5007.data.map10 = int.Parse(data["map10"].ToString());
                        result_Json_5007.data.map11 = int.Parse(data["map11"].ToString());
                        result_Json_5007.data.map12 = int.Parse(data["map12"].ToString());
                        result_Json_5007.data.map13 = int.Parse(data["map13"].ToString());
                        result_Json_5007.data.bucks = int.Parse(data["bucks"].ToString());
                        Player player = Player.Instance();
                        // map0 to map6 fill the normal states 0 to 6, and map7 to map13 fill the
                        // extra states 0 to 6.
                        player.MapOpenState_Normal[0] = result_Json_5007.data.map0;
                        player.MapOpenState_Normal[1] = result_Json_5007.data.map1;
                        player.MapOpenState_Normal[2] = result_Json_5007.data.map2;
                        player.MapOpenState_Normal[3] = result_Json_5007.data.map3;
                        player.MapOpenState_Normal[4] = result_Json_5007.data.map4;
                        player.MapOpenState_Normal[5] = result_Json_5007.data.map5;
                        player.MapOpenState_Normal[6] = result_Json_5007.data.map6;
                        player.MapOpenState_Ex[0] = result_Json_5007.data.map7;
                        player.MapOpenState_Ex[1] = result_Json_5007.data.map8;
                        player.MapOpenState_Ex[2] = result_Json_5007.data.map9;
                        player.MapOpenState_Ex[3] = result_Json_5007.data.map10;
                        player.MapOpenState_Ex[4] = result_Json_5007.data.map11;
                        player.MapOpenState_Ex[5] = result_Json_5007.data.map12;
                        player.MapOpenState_Ex[6] = result_Json_5007.data.map13;
                        player.Bucks = result_Json_5007.data.bucks;
                        this.mFriendEvent.mRF2UI_Control.RefreshSelectMap();
                        // The popup index is the shop index minus 1000800, so 1000803 opens map 3.
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowBuyMapOpen(this.m_Equip_shopIndex - 1000800);
                        RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Map", this.m_Equip_shopIndex, 1);
                        break;
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            // Map list, parsed again with JsonFx into Result_5017. On success every listed map
            // state is stored and help flags (4013) are requested next. Any other code shows popup
            // 31.
            case 5017:
            {
                Result_5017 mapResult = JsonReader.Deserialize<Result_5017>(wwwData);
                if (mapResult.ret == 1)
                {
                    Player player = Player.Instance();
                    int mapCount = mapResult.data.map_list.Count;
                    for (int index = 0; index < mapCount; index++)
                    {
                        int mapindex = mapResult.data.map_list[index].mapIndex;
                        // Indexes below 100 are normal maps. Indexes of 100 and above are extra
                        // maps reduced modulo 100, so 103 sets MapOpenState_Ex[3].
                        if (mapindex < 100)
                        {
                            player.MapOpenState_Normal[mapindex] = mapResult.data.map_list[index].opened;
                            // A map still closed (state 0) is opened locally as 1 when the
                            // player's Rank reaches aRequireRank for it, even if the server sent
                            // 0. Rank 10 against a requirement of 8 opens it.
                            if (player.Rank >= RF2UI_Control.instance().aRequireRank[mapindex] && player.MapOpenState_Normal[mapindex] == 0)
                            {
                                player.MapOpenState_Normal[mapindex] = 1;
                            }
                        }
                        else
                        {
                            mapindex %= 100;
                            player.MapOpenState_Ex[mapindex] = mapResult.data.map_list[index].opened;
                            if (player.Rank >= RF2UI_Control.instance().aRequireRankEx[mapindex] && player.MapOpenState_Ex[mapindex] == 0)
                            {
                                player.MapOpenState_Ex[mapindex] = 1;
                            }
                        }
                    }
                    this.SetJsonData(4013, false, null);
                }
                else
                {
                    this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(31, RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            }
            // List form of the map purchase reply. It uses the same index split as 5017 but keeps
            // the server states as sent, without the rank promotion, and also stores the bucks
            // total before refreshing and logging.
            case 5018:
            {
                Result_5018 mapResult = JsonReader.Deserialize<Result_5018>(wwwData);
                if (mapResult.ret == 1)
                {
                    Player player = Player.Instance();
                    int mapCount = mapResult.data.map_list.Count;
                    for (int index = 0; index < mapCount; index++)
                    {
                        int mapindex = mapResult.data.map_list[index].mapIndex;
                        if (mapindex < 100)
                        {
                            player.MapOpenState_Normal[mapindex] = mapResult.data.map_list[index].opened;
                        }
                        else
                        {
                            mapindex %= 100;
                            player.MapOpenState_Ex[mapindex] = mapResult.data.map_list[index].opened;
                        }
                    }
                    player.Bucks = mapResult.data.bucks;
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
            // Fish tank purchases. On ret 1 the tank level, temporary upgrade and temporary coin
            // and buck values are stored, and the follow-up depends on m_Equip_shopIndex. ret 0
            // closes the upgrade popup and shows popup 32. -1, -2 and unlisted codes do nothing.
            case 5008:
            {
                result_Json_5008 = new Result_5008();
                result_Json_5008.ret = ret;
                Player player = Player.Instance();
                switch (result_Json_5008.ret)
                {
                    case 0:
                        mFriendEvent.mRF2UI_Control.popup_control.Close_UpgradePopup();
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    case 1:
                        result_Json_5008.data.fishTank = int.Parse(data["fishTank"].ToString());
                        result_Json_5008.data.tempUpgrade = int.Parse(data["tempUpgrade"].ToString());
                        result_Json_5008.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_5008.data.bucks = int.Parse(data["bucks"].ToString());
                        player.GetTempCoins = result_Json_5008.data.SC;
                        player.GetTempBucks = result_Json_5008.data.bucks;
                        // fishTank is one-based, so level 3 from the server is stored as 2.
                        player.FishTanks.SetLevel(result_Json_5008.data.fishTank - 1);
                        player.TempUpgrade = result_Json_5008.data.tempUpgrade;
                        int shopIndex = m_Equip_shopIndex;
                        switch (shopIndex)
                        {
                            // For the six upgrade indexes 1001000 to 1001005, the real coin and
                            // buck totals are set and the temporary values copied from them,
                            // replacing the temporary values set just above.
                            case 1001000:
                            case 1001001:
                            case 1001002:
                            case 1001003:
                            case 1001004:
                            case 1001005:
                                player.Coins = result_Json_5008.data.SC;
                                player.GetTempCoins = (int)player.Coins;
                                player.Bucks = result_Json_5008.data.bucks;
                                player.GetTempBucks = (int)player.Bucks;
                                player.FishTanks.Upgrade();
                                // The battle result tank info (Root_grp[12]) and the player tank
                                // info (Root_grp[11]) are refreshed only while their groups are
                                // active.
                                bool resultGroupShown = mFriendEvent.mRF2UI_Control.Root_grp[12].activeSelf;
                                if (resultGroupShown)
                                {
                                    mFriendEvent.mRF2UI_Control.SetBattleResultFishTankInfo();
                                }
                                bool playerGroupShown = mFriendEvent.mRF2UI_Control.Root_grp[11].activeSelf;
                                if (playerGroupShown)
                                {
                                    mFriendEvent.mRF2UI_Control.SetPlayerFishTankInfo();
                                }
                                mFriendEvent.mRF2UI_Control.popup_control.Popup_Upgrade_Panel.Upgade_ani.SetActive(true);
                                RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_Tank", m_Equip_shopIndex, 1);
                                break;
                            // Temporary tank indexes 1002000 to 1002009 put the current GameData
                            // fish into the tank as a temporary entry and report it with
                            // Game_FishTank_IN.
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
                                player.FishTanks.AddFishDataTemp(GameData.Instance().fishData);
                                // The fish size is sent with two decimals, so a size of 12.5
                                // becomes "12.50".
                                string size = string.Format("{0:f2}", GameData.Instance().fishData.Size);
                                Game_FishTank_IN(GameData.Instance().fishData.id.ToString(), size);
                                mFriendEvent.mRF2UI_Control.popup_control.SetBuyKind(1);
                                // Popup 7 is shown while the tank is below its maximum level, and
                                // popup 91 once it has reached it.
                                if (player.FishTanks.Level < player.FishTanks.MaxLevel)
                                {
                                    mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(7, RF2UI_Popup_Control.PopupType.PB_OK);
                                }
                                else
                                {
                                    mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(91, RF2UI_Popup_Control.PopupType.PB_OK);
                                }
                                // The log index adds fishTank - 2 to the shop index, so fishTank 3
                                // with shop index 1002000 logs 1002001.
                                RF2UI_Control.instance().SendLogItemMgr("ITEM_PURCHASE_TempTank", m_Equip_shopIndex + (result_Json_5008.data.fishTank - 2), 1);
                                break;
                            }
                            // Shop index 1000914 sets buy kind 1, shows popup 90 and logs
                            // ITEM_PURCHASE_Power; no tank values beyond those above change.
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
            // Repairing all equipment. On ret 1 the temporary coin and buck values are updated,
            // the tracked rod and line are repaired, a log is sent and the battle equipment window
            // is refreshed. Any other code shows popup 32.
            case 5009:
                Support.StopIndicator();
                result_Json_5009 = new Result_5009();
                result_Json_5009.ret = ret;
                switch (result_Json_5009.ret)
                {
                    case 1:
                    {
                        result_Json_5009.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_5009.data.coin = int.Parse(data["coin"].ToString());
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(12, RF2UI_Popup_Control.PopupType.PB_OK);
                        Player player = Player.Instance();
                        player.GetTempCoins = result_Json_5009.data.SC;
                        player.GetTempBucks = result_Json_5009.data.coin;
                        // An m_iEquip_Rid or m_iEquip_Lid of -1 means there is no rod or line to
                        // repair. The daily mission check runs once for each item that was below
                        // full duration, so repairing a damaged rod and a damaged line calls it
                        // twice.
                        if (this.m_iEquip_Rid > -1)
                        {
                            RodData rod = player.Inventory.GetRodDataFromID(this.m_iEquip_Rid);
                            if (rod.CurDuration < rod.CurMaxDuration)
                            {
                                this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(1);
                            }
                            rod.CurDuration = rod.CurMaxDuration;
                        }
                        if (this.m_iEquip_Lid > -1)
                        {
                            LineData line = player.Inventory.GetLineDataFromID(this.m_iEquip_Lid);
                            if (line.CurDuration < line.CurMaxDuration)
                            {
                                this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(1);
                            }
                            line.CurDuration = line.CurMaxDuration;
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
            // Recovering a lost lure. The lure's id and long index come from the popup control's
            // LostLure and LostLureIndex, not from the reply. One lure is added and equipped, and
            // the lure manager switches if needed.
            case 5010:
                Support.StopIndicator();
                result_Json_5010 = new Result_5010();
                result_Json_5010.ret = ret;
                switch (result_Json_5010.ret)
                {
                    case 1:
                    {
                        result_Json_5010.data.coin = int.Parse(data["coin"].ToString());
                        Player player = Player.Instance();
                        player.GetTempBucks = result_Json_5010.data.coin;
                        int lID = (int)this.mFriendEvent.mRF2UI_Control.popup_control.LostLure.id;
                        long lureIndex = this.mFriendEvent.mRF2UI_Control.popup_control.LostLureIndex;
                        player.Inventory.AddLureByID(lID, lureIndex, 1);
                        player.Inventory.EquipLureByID(lID);
                        LureManager lureManager = LureManager.Instance();
                        if (lureManager != null)
                        {
                            if (lureManager.lureData != null)
                            {
                                if (player.Inventory.m_iEquipLureID != (int)lureManager.lureData.id)
                                {
                                    lureManager.ChangeLure();
                                }
                            }
                            else
                            {
                                lureManager.ChangeLure();
                            }
                        }
                        // The recovery log uses the lure id + 1000000, and Equip_change receives
                        // type 2 with the recovered lure's index.
                        RF2UI_Control.instance().SendLogItemMgr("Recover_LURE", lID + 1000000, 1);
                        this.Equip_change(2, lureIndex);
                        mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(10100, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                    }
                    default:
                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
                        break;
                }
                break;
            // ret 1 sets pause_end on the popup control and refreshes the battle equipment window.
            // Any other code shows popup 32.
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
            // Quest sync in flat keys. On ret 1, q0 goes to the rank quest manager, and qm0 to
            // qm13 go to fourteen map quests after SetMapQuestMaxCount. The spot album quest list
            // is then requested. Other codes change nothing.
            case 6000:
                result_Json_6000 = new Result_6000();
                result_Json_6000.ret = ret;
                switch (result_Json_6000.ret)
                {
                    case 1:
                        result_Json_6000.data.q0id = int.Parse(data["q0id"].ToString());
                        result_Json_6000.data.q0cnt = int.Parse(data["q0cnt"].ToString());
                        result_Json_6000.data.q0rewardid = int.Parse(data["q0rewardid"].ToString());
                        result_Json_6000.data.q0rewardcnt = int.Parse(data["q0rewardcnt"].ToString());
                        result_Json_6000.data.qm0id = int.Parse(data["qm0id"].ToString());
                        result_Json_6000.data.qm0cnt = int.Parse(data["qm0cnt"].ToString());
                        result_Json_6000.data.qm0rewardid = int.Parse(data["qm0rewardid"].ToString());
                        result_Json_6000.data.qm0rewardcnt = int.Parse(data["qm0rewardcnt"].ToString());
                        result_Json_6000.data.qm1id = int.Parse(data["qm1id"].ToString());
                        result_Json_6000.data.qm1cnt = int.Parse(data["qm1cnt"].ToString());
                        result_Json_6000.data.qm1rewardid = int.Parse(data["qm1rewardid"].ToString());
                        result_Json_6000.data.qm1rewardcnt = int.Parse(data["qm1rewardcnt"].ToString());
                        result_Json_6000.data.qm2id = int.Parse(data["qm2id"].ToString());
                        result_Json_6000.data.qm2cnt = int.Parse(data["qm2cnt"].ToString());
                        result_Json_6000.data.qm2rewardid = int.Parse(data["qm2rewardid"].ToString());
                        result_Json_6000.data.qm2rewardcnt = int.Parse(data["qm2rewardcnt"].ToString());
                        result_Json_6000.data.qm3id = int.Parse(data["qm3id"].ToString());
                        result_Json_6000.data.qm3cnt = int.Parse(data["qm3cnt"].ToString());
                        result_Json_6000.data.qm3rewardid = int.Parse(data["qm3rewardid"].ToString());
                        result_Json_6000.data.qm3rewardcnt = int.Parse(data["qm3rewardcnt"].ToString());
                        result_Json_6000.data.qm4id = int.Parse(data["qm4id"].ToString());
                        result_Json_6000.data.qm4cnt = int.Parse(data["qm4cnt"].ToString());
                        result_Json_6000.data.qm4rewardid = int.Parse(data["qm4rewardid"].ToString());
                        result_Json_6000.data.qm4rewardcnt = int.Parse(data["qm4rewardcnt"].ToString());
                        result_Json_6000.data.qm5id = int.Parse(data["qm5id"].ToString());
                        result_Json_6000.data.qm5cnt = int.Parse(data["qm5cnt"].ToString());
                        result_Json_6000.data.qm5rewardid = int.Parse(data["qm5rewardid"].ToString());
                        result_Json_6000.data.qm5rewardcnt = int.Parse(data["qm5rewardcnt"].ToString());
                        result_Json_6000.data.qm6id = int.Parse(data["qm6id"].ToString());
                        result_Json_6000.data.qm6cnt = int.Parse(data["qm6cnt"].ToString());
                        result_Json_6000.data.qm6rewardid = int.Parse(data["qm6rewardid"].ToString());
                        result_Json_6000.data.qm6rewardcnt = int.Parse(data["qm6rewardcnt"].ToString());
                        result_Json_6000.data.qm7id = int.Parse(data["qm7id"].ToString());
                        result_Json_6000.data.qm7cnt = int.Parse(data["qm7cnt"].ToString());
                        result_Json_6000.data.qm7rewardid = int.Parse(data["qm7rewardid"].ToString());
                        result_Json_6000.data.qm7rewardcnt = int.Parse(data["qm7rewardcnt"].ToString());
                        result_Json_6000.data.qm8id = int.Parse(data["qm8id"].ToString());
                        result_Json_6000.data.qm8cnt = int.Parse(data["qm8cnt"].ToString());
                        result_Json_6000.data.qm8rewardid = int.Parse(data["qm8rewardid"].ToString());
                        result_Json_6000.data.qm8rewardcnt = int.Parse(data["qm8rewardcnt"].ToString());
                        result_Json_6000.data.qm9id = int.Parse(data["qm9id"].ToString());
                        result_Json_6000.data.qm9cnt = int.Parse(data["qm9cnt"].ToString());
                        result_Json_6000.data.qm9rewardid = int.Parse(data["qm9rewardid"].ToString());
                        result_Json_6000.data.qm9rewardcnt = int.Parse(data["qm9rewardcnt"].ToString());
                        result_Json_6000.data.qm10id = int.Parse(data["qm10id"].ToString());
                        result_Json_6000.data.qm10cnt = int.Parse(data["qm10cnt"].ToString());
                        result_Json_6000.data.qm10rewardid = int.Parse(data["qm10rewardid"].ToString());
                        result_Json_6000.data.qm10rewardcnt = int.Parse(data["qm10rewardcnt"].ToString());
                        result_Json_6000.data.qm11id = int.Parse(data["qm11id"].ToString());
                        result_Json_6000.data.qm11cnt = int.Parse(data["qm11cnt"].ToString());
                        result_Json_6000.data.qm11rewardid = int.Parse(data["qm11rewardid"].ToString());
                        result_Json_6000.data.qm11rewardcnt = int.Parse(data["qm11rewardcnt"].ToString());
                        result_Json_6000.data.qm12id = int.Parse(data["qm12id"].ToString());
                        result_Json_6000.data.qm12cnt = int.Parse(data["qm12cnt"].ToString());
                        result_Json_6000.data.qm12rewardid = int.Parse(data["qm12rewardid"].ToString());
                        result_Json_6000.data.qm12rewardcnt = int.Parse(data["qm12rewardcnt"].ToString());
                        result_Json_6000.data.qm13id = int.Parse(data["qm13id"].ToString());
                        result_Json_6000.data.qm13cnt = int.Parse(data["qm13cnt"].ToString());
                        result_Json_6000.data.qm13rewardid = int.Parse(data["qm13rewardid"].ToString());
                        result_Json_6000.data.qm13rewardcnt = int.Parse(data["qm13rewardcnt"].ToString());
                        // The rank quest receives id, count, reward id and reward count in the
                        // same order as the map quests below.
                        this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.SetSyncParameter(result_Json_6000.data.q0id, result_Json_6000.data.q0cnt, result_Json_6000.data.q0rewardid, result_Json_6000.data.q0rewardcnt);
                        Player player = Player.Instance();
                        player.SetMapQuestMaxCount();
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm0id, result_Json_6000.data.qm0cnt, result_Json_6000.data.qm0rewardid, result_Json_6000.data.qm0rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm1id, result_Json_6000.data.qm1cnt, result_Json_6000.data.qm1rewardid, result_Json_6000.data.qm1rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm2id, result_Json_6000.data.qm2cnt, result_Json_6000.data.qm2rewardid, result_Json_6000.data.qm2rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm3id, result_Json_6000.data.qm3cnt, result_Json_6000.data.qm3rewardid, result_Json_6000.data.qm3rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm4id, result_Json_6000.data.qm4cnt, result_Json_6000.data.qm4rewardid, result_Json_6000.data.qm4rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm5id, result_Json_6000.data.qm5cnt, result_Json_6000.data.qm5rewardid, result_Json_6000.data.qm5rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm6id, result_Json_6000.data.qm6cnt, result_Json_6000.data.qm6rewardid, result_Json_6000.data.qm6rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm7id, result_Json_6000.data.qm7cnt, result_Json_6000.data.qm7rewardid, result_Json_6000.data.qm7rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm8id, result_Json_6000.data.qm8cnt, result_Json_6000.data.qm8rewardid, result_Json_6000.data.qm8rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm9id, result_Json_6000.data.qm9cnt, result_Json_6000.data.qm9rewardid, result_Json_6000.data.qm9rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm10id, result_Json_6000.data.qm10cnt, result_Json_6000.data.qm10rewardid, result_Json_6000.data.qm10rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm11id, result_Json_6000.data.qm11cnt, result_Json_6000.data.qm11rewardid, result_Json_6000.data.qm11rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm12id, result_Json_6000.data.qm12cnt, result_Json_6000.data.qm12rewardid, result_Json_6000.data.qm12rewardcnt);
                        player.SetMapQuestSyncValue(result_Json_6000.data.qm13id, result_Json_6000.data.qm13cnt, result_Json_6000.data.qm13rewardid, result_Json_6000.data.qm13rewardcnt);
                        this.Game_SpotAlubmQuestList();
                        break;
                }
                break;
            // List form of the 6000 quest sync, parsed again with JsonFx into Result_6019. It ends
            // with the same spot album quest request on success, and popup 31 on failure.
            case 6019:
            {
                Result_6019 result_6019 = JsonReader.Deserialize<Result_6019>(wwwData);
                if (result_6019.ret == 1)
                {
                    int questCount = result_6019.data.questList.Count;
                    Player player = Player.Instance();
                    player.SetMapQuestMaxCount();
                    for (int index = 0; index < questCount; index++)
                    {
                        int questID = result_6019.data.questList[index].questID;
                        int progressCol = result_6019.data.questList[index].questCnt;
                        int rewardID = result_6019.data.questList[index].rewardID;
                        int rewardCnt = result_6019.data.questList[index].rewardCnt;
                        // Ids below 10000 belong to the rank quest manager and larger ids to the
                        // map quests. 9500 goes to SetSyncParameter and 10203 goes to
                        // SetMapQuestSyncValue.
                        if (questID < 10000)
                        {
                            this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.SetSyncParameter(questID, progressCol, rewardID, rewardCnt);
                        }
                        else
                        {
                            player.SetMapQuestSyncValue(questID, progressCol, rewardID, rewardCnt);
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
            // Quest progress or reward, parsed again with JsonFx into Result_6020. On ret 1,
            // player totals, experience, buff items, friendship points and energy are replaced.
            // The quest UI is then updated according to m_qEnd, m_qType and m_dailyTypeKind.
            case 6020:
                Result_6020 result_6020 = JsonReader.Deserialize<Result_6020>(wwwData);
                switch (result_6020.ret)
                {
                    case 1:
                    {
                        Player player = Player.Instance();
                        player.GetTempCoins = result_6020.data.SC;
                        player.GetTempBucks = result_6020.data.bucks;
                        player.rankMan.SetCurRank(result_6020.data.myLv - 1, 0, 0);
                        player.CurExp = result_6020.data.uExp;
                        player.NextExp = result_6020.data.nextExp;
                        player.TotalExp = result_6020.data.totalExp;
                        player.SetItem(408, result_6020.data.item408);
                        player.SetItem(409, result_6020.data.item409);
                        player.SetItem(410, result_6020.data.item410);
                        this.mFriendEvent.SetFriendship_Point(result_6020.data.fPoint);
                        player.Energy = result_6020.data.myEnergy;
                        player.EnergyTime = result_6020.data.myEnergyTime;
                        player.SetEnergyAlarm();
                        // With m_qEnd 1 the reply is for a finished quest, and the quest window or
                        // reward popup is updated. Otherwise only progress is checked: a completed
                        // quest is queued in showQuestList while the quest window is closed, or
                        // shown at once while it is open.
                        if (this.m_qEnd == 1)
                        {
                            // A negative m_qType is the main rank quest, values below 1000 are map
                            // quests, and 1000 or more is a daily mission.
                            if (this.m_qType < 0)
                            {
                                this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.ChangeQuestNumber();
                                bool questWindowOpen = NGUITools.GetActive(this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root);
                                if (questWindowOpen)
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
                                if (this.m_qType < 1000)
                                {
                                    // m_qType carries the mode in its hundreds and the map in the
                                    // rest. 105 gives map 5, mode 1, and the window index mapIndex
                                    // * 2 + mode becomes 11.
                                    int mapIndex = this.m_qType % 100;
                                    int mode = this.m_qType / 100;
                                    player.SetMapQuestChange(mapIndex, mode);
                                    bool questWindowOpen = NGUITools.GetActive(this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root);
                                    if (questWindowOpen)
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.GetComponent<QuestWindow>().ChangeInfo(mapIndex, mode, mapIndex * 2 + mode);
                                    }
                                    else
                                    {
                                        this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(0, mapIndex, mode);
                                    }
                                    RF2UI_Control.instance().SendLogQuestComplete("SubQuest" + this.m_qType + "_Complete", this.m_qID);
                                }
                                else
                                {
                                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.SetStateChangeReceiveEnd(this.m_dailyTypeKind);
                                    this.mFriendEvent.mRF2UI_Control.mDailyMissionEvent.CheckDailyMission(7);
                                }
                            }
                            // The reward popup opens for main and map quests only; daily missions
                            // end with their own state change.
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
                                    int mapIndex = this.m_qType % 100;
                                    int mode = this.m_qType / 100;
                                    bool questCleared = player.GetMapQuestFishState_Clear(mapIndex, mode);
                                    if (questCleared)
                                    {
                                        if (!this.mFriendEvent.mRF2UI_Control.popup_control.Popup_030_Queset_Panel.Root.activeSelf)
                                        {
                                            this.mFriendEvent.mRF2UI_Control.popup_control.showQuestList.Add(new Class_QuestShowLIst(2, mapIndex, mode));
                                        }
                                        else
                                        {
                                            this.mFriendEvent.mRF2UI_Control.popup_control.ShowQuest_030_Window(2, mapIndex, mode);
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
                            // ret 6 on a finished quest calls CheckBackKeyQuest_030 instead of
                            // showing the error popup. Failures on progress-only updates show
                            // nothing.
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
            // Parsed-dictionary form of the quest reply, with a different m_qType scheme from
            // 6020. On ret 1 the same player values are replaced. When the prepare group is shown,
            // ShowPrepare is used instead of the quest window.
            case 6001:
                result_Json_6001 = new Result_6001();
                result_Json_6001.ret = ret;
                switch (result_Json_6001.ret)
                {
                    case 1:
                        result_Json_6001.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_6001.data.bucks = int.Parse(data["bucks"].ToString());
                        result_Json_6001.data.myLv = int.Parse(data["myLv"].ToString());
                        result_Json_6001.data.uExp = int.Parse(data["uExp"].ToString());
                        result_Json_6001.data.nextExp = int.Parse(data["nextExp"].ToString());
                        result_Json_6001.data.totalExp = int.Parse(data["totalExp"].ToString());
                        result_Json_6001.data.item408 = int.Parse(data["item408"].ToString());
                        result_Json_6001.data.item409 = int.Parse(data["item409"].ToString());
                        result_Json_6001.data.item410 = int.Parse(data["item410"].ToString());
                        result_Json_6001.data.fPoint = int.Parse(data["fPoint"].ToString());
                        result_Json_6001.data.myEnergy = int.Parse(data["myEnergy"].ToString());
                        // The energy time is kept as the raw object and parsed as a long when it
                        // is applied below.
                        result_Json_6001.data.myEnergyTime = data["myEnergyTime"];
                        Player player = Player.Instance();
                        player.GetTempCoins = result_Json_6001.data.SC;
                        player.GetTempBucks = result_Json_6001.data.bucks;
                        player.rankMan.SetCurRank(result_Json_6001.data.myLv - 1, 0, 0);
                        player.CurExp = result_Json_6001.data.uExp;
                        player.NextExp = result_Json_6001.data.nextExp;
                        player.TotalExp = result_Json_6001.data.totalExp;
                        player.SetItem(408, result_Json_6001.data.item408);
                        player.SetItem(409, result_Json_6001.data.item409);
                        player.SetItem(410, result_Json_6001.data.item410);
                        this.mFriendEvent.SetFriendship_Point(result_Json_6001.data.fPoint);
                        player.Energy = result_Json_6001.data.myEnergy;
                        player.EnergyTime = long.Parse(result_Json_6001.data.myEnergyTime.ToString());
                        Player.Instance().SetEnergyAlarm();
                        if (this.m_qEnd == 1)
                        {
                            if (this.m_qType < 0)
                            {
                                this.mFriendEvent.mRF2UI_Control.rankQuest_Mamanger.ChangeQuestNumber();
                                bool prepareShown = RF2UI_Control.instance().Root_grp[8].activeSelf;
                                if (prepareShown)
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
                                // Here m_qType is a flat number. 0 to 6 are normal maps 0 to 6
                                // with mode 0, and 7 to 13 are maps 0 to 6 with mode 1, so 9 gives
                                // map 2, mode 1. A value of 14 or more is a daily mission.
                                if (this.m_qType < 7)
                                {
                                    player.SetMapQuestChange(this.m_qType, 0);
                                    bool prepareShown = RF2UI_Control.instance().Root_grp[8].activeSelf;
                                    if (prepareShown)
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
                                        player.SetMapQuestChange(this.m_qType - 7, 1);
                                        bool prepareShown = RF2UI_Control.instance().Root_grp[8].activeSelf;
                                        if (prepareShown)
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
                            // The reward popup opens for m_qType below 14, so main and map quests
                            // get it and daily missions do not.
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
                                    bool questCleared = player.GetMapQuestFishState_Clear(this.m_qType, 0);
                                    if (questCleared)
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
                                        bool questCleared = player.GetMapQuestFishState_Clear(this.m_qType - 7, 1);
                                        if (questCleared)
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
            // Fish album records. On ret 1 each entry pairs a fish id with a recorded size, and
            // best sizes in the fish tank are raised where a record beats them. The equipment list
            // is requested afterwards.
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
                    int entryCount = data.Count;
                    for (int index = 0; index < entryCount; index++)
                    {
                        Dictionary<string, object> entry = data[string.Concat(new object[]
                        {
                            string.Empty,
                            index
                        })] as Dictionary<string, object>;
                        this.list_fishAlbum.Add(new Result_6002.Result_6002_Data(long.Parse(entry["fishid"].ToString()), entry["fishrecord"].ToString()));
                    }
                    int recordCount = this.list_fishAlbum.Count;
                    if (recordCount > 0)
                    {
                        Player player = Player.Instance();
                        int fishId = 0;
                        float recordSize = 0f;
                        int fishIndex = 0;
                        for (int recordIndex = 0; recordIndex < recordCount; recordIndex++)
                        {
                            recordSize = float.Parse(this.list_fishAlbum[recordIndex].fishrecord.ToString());
                            fishId = int.Parse(this.list_fishAlbum[recordIndex].fishid.ToString());
                            // The album index comes from the original fish data looked up by id,
                            // not from the id itself.
                            fishIndex = (int)GlobalData.Instance().GetFishDataOriginal(fishId).index;
                            // Only improvements are kept. A recorded 35.2 replaces a stored best
                            // of 30.0, while 28.0 leaves it unchanged.
                            if (recordSize > player.FishTanks.GetBesFishSize(fishIndex))
                            {
                                player.FishTanks.SetBestSize(fishIndex, recordSize);
                            }
                        }
                    }
                }
                // The equipment list is requested whatever ret was, since this line is outside the
                // success check.
                this.Equip_List(-1);
                break;
            }
            // Energy and buff item refresh. On ret 1 the energy, its time and items 408 to 410 are
            // stored, the buff icons are refreshed and the energy alarm is reset.
            case 6003:
                result_Json_6003 = new Result_6003();
                result_Json_6003.ret = ret;
                switch (result_Json_6003.ret)
                {
                    case 1:
                        result_Json_6003.data.energy = int.Parse(data["energy"].ToString());
                        result_Json_6003.data.energyTime = data["energyTime"];
                        result_Json_6003.data.item408 = int.Parse(data["item408"].ToString());
                        result_Json_6003.data.item409 = int.Parse(data["item409"].ToString());
                        result_Json_6003.data.item410 = int.Parse(data["item410"].ToString());
                        Player player = Player.Instance();
                        player.Energy = result_Json_6003.data.energy;
                        player.EnergyTime = long.Parse(result_Json_6003.data.energyTime.ToString());
                        player.SetItem(408, result_Json_6003.data.item408);
                        player.SetItem(409, result_Json_6003.data.item409);
                        player.SetItem(410, result_Json_6003.data.item410);
                        this.mFriendEvent.mRF2UI_Control.SetBuffIcon(-1, true);
                        Player.Instance().SetEnergyAlarm();
                        break;
                }
                break;
            // Result of a normal catch. On ret 1 level, experience, money, buff items, energy and
            // world ranking are replaced, the battle result bar and level text are updated, and
            // daily missions are checked. Other codes change nothing.
            case 6004:
                result_Json_6004 = new Result_6004();
                result_Json_6004.ret = ret;
                switch (result_Json_6004.ret)
                {
                    case 1:
                    {
                        result_Json_6004.data.myLv = int.Parse(data["myLv"].ToString());
                        result_Json_6004.data.uExp = int.Parse(data["uExp"].ToString());
                        result_Json_6004.data.nExp = int.Parse(data["nExp"].ToString());
                        result_Json_6004.data.tExp = int.Parse(data["tExp"].ToString());
                        result_Json_6004.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_6004.data.bucks = int.Parse(data["bucks"].ToString());
                        result_Json_6004.data.album = int.Parse(data["album"].ToString());
                        result_Json_6004.data.worldRank = int.Parse(data["worldRank"].ToString());
                        List<object> itemAmounts = (List<object>)data["itemAmounts"];
                        result_Json_6004.data.itemAmount = new int[itemAmounts.Count];
                        for (int amountIndex = 0; amountIndex < itemAmounts.Count; amountIndex++)
                        {
                            result_Json_6004.data.itemAmount[amountIndex] = Convert.ToInt32(itemAmounts[amountIndex]);
                        }
                        result_Json_6004.data.myEnergy = int.Parse(data["myEnergy"].ToString());
                        result_Json_6004.data.myEnergyTime = data["myEnergyTime"];
                        Player player = Player.Instance();
                        // Rank is zero-based and myLv is one-based. Rank 4 with myLv 6 (5
                        // zero-based) is a level-up, so IsLevelUp is set and alarm 0 is cancelled.
                        // Equal values clear the flag.
                        if (player.Rank < result_Json_6004.data.myLv - 1)
                        {
                            player.IsLevelUp = true;
                            Support.cancelAlarm(0);
                        }
                        else
                        {
                            player.IsLevelUp = false;
                        }
                        player.rankMan.SetCurRank(result_Json_6004.data.myLv - 1, 0, 0);
                        player.CurExp = result_Json_6004.data.uExp;
                        player.NextExp = result_Json_6004.data.nExp;
                        player.TotalExp = result_Json_6004.data.tExp;
                        // For mGame_FishID 902 only the temporary display values change. For any
                        // other fish the real Coins and Bucks are set and the temporary values
                        // copied from them.
                        if ((int)mGame_FishID != 902)
                        {
                            player.Coins = result_Json_6004.data.SC;
                            player.GetTempCoins = (int)player.Coins;
                            player.Bucks = result_Json_6004.data.bucks;
                            player.GetTempBucks = (int)player.Bucks;
                        }
                        else
                        {
                            player.GetTempCoins = result_Json_6004.data.SC;
                            player.GetTempBucks = result_Json_6004.data.bucks;
                        }
                        for (int amountIndex = 0; amountIndex < result_Json_6004.data.itemAmount.Length; amountIndex++)
                        {
                            player.SetItem(408 + amountIndex, result_Json_6004.data.itemAmount[amountIndex]);
                        }
                        this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Bar_Slider.value = player.CurExp / player.NextExp;
                        // The level text shows Rank + 1, the one-based level, read after
                        // SetCurRank has applied the new rank.
                        this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Lv.text = (player.Rank + 1).ToString();
                        player.Energy = result_Json_6004.data.myEnergy;
                        player.EnergyTime = long.Parse(result_Json_6004.data.myEnergyTime.ToString());
                        Player.Instance().SetEnergyAlarm();
                        // Fish ids below 900 count toward daily missions: mission 2 in map mode 0
                        // and mission 3 in map mode 1.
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
                        // The previous world ranking is saved before it is overwritten, so the
                        // result screen can compare the two.
                        player.BeforeWorldRanking = player.WorldRanking;
                        player.WorldRanking = result_Json_6004.data.worldRank;
                        break;
                    }
                }
                break;
            // Same as 6004, with rival rank and points added. The rival update sits inside the
            // fish id below 900 check, so fish 900 and above leave rival points unchanged.
            case 6023:
                result_Json_6023 = new Result_6023();
                result_Json_6023.ret = ret;
                switch (result_Json_6023.ret)
                {
                    case 1:
                    {
                        result_Json_6023.data.myLv = int.Parse(data["myLv"].ToString());
                        result_Json_6023.data.uExp = int.Parse(data["uExp"].ToString());
                        result_Json_6023.data.nExp = int.Parse(data["nExp"].ToString());
                        result_Json_6023.data.tExp = int.Parse(data["tExp"].ToString());
                        result_Json_6023.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_6023.data.bucks = int.Parse(data["bucks"].ToString());
                        result_Json_6023.data.album = int.Parse(data["album"].ToString());
                        result_Json_6023.data.worldRank = int.Parse(data["worldRank"].ToString());
                        List<object> itemAmounts = (List<object>)data["itemAmounts"];
                        result_Json_6023.data.itemAmount = new int[itemAmounts.Count];
                        for (int amountIndex = 0; amountIndex < itemAmounts.Count; amountIndex++)
                        {
                            result_Json_6023.data.itemAmount[amountIndex] = Convert.ToInt32(itemAmounts[amountIndex]);
                        }
                        result_Json_6023.data.myEnergy = int.Parse(data["myEnergy"].ToString());
                        result_Json_6023.data.myEnergyTime = data["myEnergyTime"];
                        result_Json_6023.data.rivalRank = int.Parse(data["rivalRank"].ToString());
                        result_Json_6023.data.rivalPoint = int.Parse(data["rivalPoint"].ToString());
                        result_Json_6023.data.curRivalPoint = int.Parse(data["curRivalPoint"].ToString());
                        Player player = Player.Instance();
                        if (player.Rank < result_Json_6023.data.myLv - 1)
                        {
                            player.IsLevelUp = true;
                            Support.cancelAlarm(0);
                        }
                        else
                        {
                            player.IsLevelUp = false;
                        }
                        player.rankMan.SetCurRank(result_Json_6023.data.myLv - 1, 0, 0);
                        player.CurExp = result_Json_6023.data.uExp;
                        player.NextExp = result_Json_6023.data.nExp;
                        player.TotalExp = result_Json_6023.data.tExp;
                        if ((int)mGame_FishID != 902)
                        {
                            player.Coins = result_Json_6023.data.SC;
                            player.GetTempCoins = (int)player.Coins;
                            player.Bucks = result_Json_6023.data.bucks;
                            player.GetTempBucks = (int)player.Bucks;
                        }
                        else
                        {
                            player.GetTempCoins = result_Json_6023.data.SC;
                            player.GetTempBucks = result_Json_6023.data.bucks;
                        }
                        for (int amountIndex = 0; amountIndex < result_Json_6023.data.itemAmount.Length; amountIndex++)
                        {
                            player.SetItem(408 + amountIndex, result_Json_6023.data.itemAmount[amountIndex]);
                        }
                        this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Bar_Slider.value = player.CurExp / player.NextExp;
                        this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Lv.text = (player.Rank + 1).ToString();
                        player.Energy = result_Json_6023.data.myEnergy;
                        player.EnergyTime = long.Parse(result_Json_6023.data.myEnergyTime.ToString());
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
                        player.BeforeWorldRanking = player.WorldRanking;
                        player.WorldRanking = result_Json_6023.data.worldRank;
                        break;
                    }
                }
                break;
            // Selling the fish tank contents. On ret 1 the coin total and item 416 are set, and
            // every fish is removed from the tank.
            case 6005:
                result_Json_6005 = new Result_6005();
                result_Json_6005.ret = ret;
                switch (result_Json_6005.ret)
                {
                    case 1:
                        result_Json_6005.data.SC = int.Parse(data["SC"].ToString());
                        result_Json_6005.data.item416 = int.Parse(data["item416"].ToString());
                        Player player = Player.Instance();
                        player.Coins = result_Json_6005.data.SC;
                        player.SetItem(416, result_Json_6005.data.item416);
                        // The loop relies on RemoveFish(0) lowering GetFishCount each time it is
                        // called.
                        while (player.FishTanks.GetFishCount() > 0)
                        {
                            player.FishTanks.RemoveFish(0);
                        }
                        break;
                }
                break;
            // Rankings. With m_bResult_Rank set, the friend ranking for the result screen is
            // filled and the rival ranking (6024) is requested next. Otherwise the fish album
            // ranking is filled and shown.
            case 6006:
                result_Json_6006 = new Result_6006();
                result_Json_6006.ret = ret;
                switch (result_Json_6006.ret)
                {
                    case 1:
                        if (this.m_bResult_Rank)
                        {
                            if (RF2UI_Control.instance().result_RankList_friend == null)
                            {
                                RF2UI_Control.instance().result_RankList_friend = new List<Result_6006.Result_6006_Data>();
                            }
                            RF2UI_Control.instance().result_RankList_friend.Clear();
                            int rankCount = data.Count;
                            for (int index = 0; index < rankCount; index++)
                            {
                                Dictionary<string, object> entry = data[string.Concat(new object[]
                                {
                                    string.Empty,
                                    index
                                })] as Dictionary<string, object>;
                                RF2UI_Control.instance().result_RankList_friend.Add(new Result_6006.Result_6006_Data(entry["userid"].ToString(), entry["nickName"].ToString(), entry["fishrecord"].ToString(), entry["so_userid"].ToString(), int.Parse(entry["soType"].ToString())));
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
                            int rankCount = data.Count;
                            for (int index = 0; index < rankCount; index++)
                            {
                                Dictionary<string, object> entry = data[string.Concat(new object[]
                                {
                                    string.Empty,
                                    index
                                })] as Dictionary<string, object>;
                                this.mFriendEvent.mRF2UI_Control.AlbumRankingList.Add(new AlbumRankingData(long.Parse(entry["userid"].ToString()), entry["nickName"].ToString(), float.Parse(entry["fishrecord"].ToString()), entry["so_userid"].ToString(), int.Parse(entry["soType"].ToString())));
                            }
                            this.mFriendEvent.mRF2UI_Control.SetFishAlbumRank();
                        }
                        break;
                    // On failure the friend ranking holds only the player, built from
                    // facebook_Long_Id, NICKNAME and m_Fish_Lbs, and 6024 is still requested. The
                    // album ranking is shown as null instead.
                    default:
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
            // Rival ranking, stored in result_RankList_rival and reusing result_Json_6006. On
            // failure the list holds only the player, as in 6006. The result ranking view is shown
            // after either path.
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
                        int rankCount = data.Count;
                        for (int index = 0; index < rankCount; index++)
                        {
                            Dictionary<string, object> entry = data[string.Concat(new object[]
                            {
                                string.Empty,
                                index
                            })] as Dictionary<string, object>;
                            RF2UI_Control.instance().result_RankList_rival.Add(new Result_6006.Result_6006_Data(entry["userid"].ToString(), entry["nickName"].ToString(), entry["fishrecord"].ToString(), entry["so_userid"].ToString(), int.Parse(entry["soType"].ToString())));
                        }
                        break;
                    }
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
            // On ret 1 only result_Json_6007 is filled from data; no player or UI state changes
            // here.
            case 6007:
                result_Json_6007 = new Result_6007();
                result_Json_6007.ret = ret;
                switch (result_Json_6007.ret)
                {
                    case 1:
                        result_Json_6007.data.fishid = data["fishid"].ToString();
                        result_Json_6007.data.fishid = data["fishwe"].ToString();
                        break;
                }
                break;
            // On ret 1 only the count of item 408 is updated.
            case 6008:
                result_Json_6008 = new Result_6008();
                result_Json_6008.ret = ret;
                switch (result_Json_6008.ret)
                {
                    case 1:
                        result_Json_6008.data.item408 = int.Parse(data["item408"].ToString());
                        Player.Instance().SetItem(408, result_Json_6008.data.item408);
                        break;
                }
                break;
            // On ret 1 the lure count at game_rIndex is set to the server's rCount.
            case 6009:
                result_Json_6009 = new Result_6009();
                result_Json_6009.ret = ret;
                switch (result_Json_6009.ret)
                {
                    case 1:
                        result_Json_6009.data.rCount = int.Parse(data["rCount"].ToString());
                        Player.Instance().Inventory.SetLureCountByLongIndex(this.game_rIndex, result_Json_6009.data.rCount);
                        break;
                }
                break;
            // Daily mission sync. Slots 0 to 6 take mProgress1 to mProgress7 and getReward1 to
            // getReward7, one-based keys into zero-based slots. Slot 7 takes the all-challenge
            // values. Failure shows popup 31.
            case 6012:
            {
                this.result_Json_6012 = new Result_6012();
                this.result_Json_6012.ret = ret;
                if (this.result_Json_6012.ret == 1)
                {
                    this.result_Json_6012.data.mProgress1 = int.Parse(data["mProgress1"].ToString());
                    this.result_Json_6012.data.getReward1 = int.Parse(data["getReward1"].ToString());
                    this.result_Json_6012.data.mProgress2 = int.Parse(data["mProgress2"].ToString());
                    this.result_Json_6012.data.getReward2 = int.Parse(data["getReward2"].ToString());
                    this.result_Json_6012.data.mProgress3 = int.Parse(data["mProgress3"].ToString());
                    this.result_Json_6012.data.getReward3 = int.Parse(data["getReward3"].ToString());
                    this.result_Json_6012.data.mProgress4 = int.Parse(data["mProgress4"].ToString());
                    this.result_Json_6012.data.getReward4 = int.Parse(data["getReward4"].ToString());
                    this.result_Json_6012.data.mProgress5 = int.Parse(data["mProgress5"].ToString());
                    this.result_Json_6012.data.getReward5 = int.Parse(data["getReward5"].ToString());
                    this.result_Json_6012.data.mProgress6 = int.Parse(data["mProgress6"].ToString());
                    this.result_Json_6012.data.getReward6 = int.Parse(data["getReward6"].ToString());
                    this.result_Json_6012.data.mProgress7 = int.Parse(data["mProgress7"].ToString());
                    this.result_Json_6012.data.getReward7 = int.Parse(data["getReward7"].ToString());
                    this.result_Json_6012.data.allChallengeProgress = int.Parse(data["allChallengeProgress"].ToString());
                    this.result_Json_6012.data.getRewardAll = int.Parse(data["getRewardAll"].ToString());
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
            // Single buff item update. Only the amount whose item id (408 + position) equals
            // itemIndex is applied. For itemIndex 409 only position 1 is used, and the other
            // entries of itemAmounts keep their default 0.
            case 6013:
            {
                this.result_Json_6013 = new Result_6013();
                this.result_Json_6013.ret = ret;
                if (this.result_Json_6013.ret == 1)
                {
                    this.result_Json_6013.itemIndex = int.Parse(data["itemIndex"].ToString());
                    List<object> itemAmounts = (List<object>)data["itemAmounts"];
                    this.result_Json_6013.itemAmounts = new int[itemAmounts.Count];
                    Player player = Player.Instance();
                    for (int amountIndex = 0; amountIndex < itemAmounts.Count; amountIndex++)
                    {
                        int itemId = 408 + amountIndex;
                        if (this.result_Json_6013.itemIndex == itemId)
                        {
                            player.SetItem(itemId, Convert.ToInt32(itemAmounts[amountIndex]));
                            this.result_Json_6013.itemAmounts[amountIndex] = Convert.ToInt32(itemAmounts[amountIndex]);
                        }
                    }
                    // Buff icons are refreshed only when the item is one of 408, 409 and 410.
                    if (this.result_Json_6013.itemIndex >= 408 && this.result_Json_6013.itemIndex <= 410)
                    {
                        RF2UI_Control.instance().SetBuffIcon(-1, true);
                    }
                }
                break;
            }
            // Membership. On ret 1 VIP status is set when isMember is 1, together with the paid
            // and free end times.
            case 6014:
                result_Json_6014 = new Result_6014();
                result_Json_6014.ret = ret;
                switch (result_Json_6014.ret)
                {
                    case 1:
                        result_Json_6014.isMember = int.Parse(data["isMember"].ToString());
                        result_Json_6014.memberEndTime = long.Parse(data["memberEndTime"].ToString());
                        result_Json_6014.memberFreeEndTime = long.Parse(data["memberFreeEndTime"].ToString());
                        RF2UI_Control.instance().MemberShipGrp.SetVip(result_Json_6014.isMember == 1, result_Json_6014.memberEndTime, result_Json_6014.memberFreeEndTime);
                        break;
                }
                break;
            // Steps of one chain, shared by 7000 to 7004. A non-zero result moves on to the next
            // kind: 7002 requests 7003 and 7004 requests 7005. A result of 0, or a ret other than
            // 1, shows popup 31 and stops the chain.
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
                        result_Json_7000.data.result = int.Parse(data["result"].ToString());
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
            // Last step of the chain. A non-zero result requests 4001, and a result of 0 or a ret
            // other than 1 shows popup 31.
            case 7005:
                result_Json_7000 = new Result_7000();
                result_Json_7000.ret = ret;
                switch (result_Json_7000.ret)
                {
                    case 1:
                        result_Json_7000.data.result = int.Parse(data["result"].ToString());
                        switch (result_Json_7000.data.result)
                        {
                            case 0:
                                PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                                break;
                            default:
                                SetJsonData(4001, false, null);
                                break;
                        }
                        break;
                    default:
                        PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_OK, 31);
                        break;
                }
                break;
            // Tournament catch result. ret 1 and 2 both update the player as in 6004 and record
            // the new tournament rank and score. ret 2 also closes the current tournament.
            // CurrentTournament must exist, which 7100 or 7200 ensure.
            case 7102:
            {
                this.result_Json_7102 = new Result_7102();
                this.result_Json_7102.ret = ret;
                if (this.result_Json_7102.ret == 1 || this.result_Json_7102.ret == 2)
                {
                    Player player = Player.Instance();
                    this.result_Json_7102.data.myLv = int.Parse(data["myLv"].ToString());
                    this.result_Json_7102.data.uExp = int.Parse(data["uExp"].ToString());
                    this.result_Json_7102.data.nExp = int.Parse(data["nExp"].ToString());
                    this.result_Json_7102.data.tExp = int.Parse(data["tExp"].ToString());
                    this.result_Json_7102.data.SC = int.Parse(data["SC"].ToString());
                    this.result_Json_7102.data.bucks = int.Parse(data["bucks"].ToString());
                    this.result_Json_7102.data.album = int.Parse(data["album"].ToString());
                    this.result_Json_7102.data.myScore = float.Parse(data["myScore"].ToString());
                    this.result_Json_7102.data.myRank = int.Parse(data["myRank"].ToString());
                    this.result_Json_7102.data.worldRank = int.Parse(data["worldRank"].ToString());
                    // The old tournament rank is saved in BeforeTournamentRanking before it is
                    // replaced, so the result screen can show the change.
                    player.BeforeTournamentRanking = this.mFriendEvent.mRF2UI_Control.CurrentTournament.myRanking;
                    this.mFriendEvent.mRF2UI_Control.CurrentTournament.myRanking = this.result_Json_7102.data.myRank;
                    this.mFriendEvent.mRF2UI_Control.CurrentTournament.myScore = this.result_Json_7102.data.myScore;
                    // ret 2 marks the tournament closed by setting tIsOpen to false.
                    if (this.result_Json_7102.ret == 2)
                    {
                        this.mFriendEvent.mRF2UI_Control.CurrentTournament.tIsOpen = false;
                    }
                    List<object> itemAmounts = (List<object>)data["itemAmounts"];
                    this.result_Json_7102.data.itemAmount = new int[itemAmounts.Count];
                    for (int amountIndex = 0; amountIndex < itemAmounts.Count; amountIndex++)
                    {
                        this.result_Json_7102.data.itemAmount[amountIndex] = Convert.ToInt32(itemAmounts[amountIndex]);
                    }
                    this.result_Json_7102.data.myEnergy = int.Parse(data["myEnergy"].ToString());
                    this.result_Json_7102.data.myEnergyTime = data["myEnergyTime"];
                    if (player.Rank < this.result_Json_7102.data.myLv - 1)
                    {
                        player.IsLevelUp = true;
                        Support.cancelAlarm(0);
                    }
                    else
                    {
                        player.IsLevelUp = false;
                    }
                    player.rankMan.SetCurRank(this.result_Json_7102.data.myLv - 1, 0, 0);
                    player.CurExp = this.result_Json_7102.data.uExp;
                    player.NextExp = this.result_Json_7102.data.nExp;
                    player.TotalExp = this.result_Json_7102.data.tExp;
                    if ((int)mGame_FishID != 902)
                    {
                        player.Coins = this.result_Json_7102.data.SC;
                        player.GetTempCoins = (int)player.Coins;
                        player.Bucks = this.result_Json_7102.data.bucks;
                        player.GetTempBucks = (int)player.Bucks;
                    }
                    else
                    {
                        player.GetTempCoins = this.result_Json_7102.data.SC;
                        player.GetTempBucks = this.result_Json_7102.data.bucks;
                    }
                    for (int amountIndex = 0; amountIndex < this.result_Json_7102.data.itemAmount.Length; amountIndex++)
                    {
                        player.SetItem(408 + amountIndex, this.result_Json_7102.data.itemAmount[amountIndex]);
                    }
                    this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Bar_Slider.value = player.CurExp / player.NextExp;
                    this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Lv.text = (player.Rank + 1).ToString();
                    player.Energy = this.result_Json_7102.data.myEnergy;
                    player.EnergyTime = long.Parse(this.result_Json_7102.data.myEnergyTime.ToString());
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
                    player.BeforeWorldRanking = player.WorldRanking;
                    player.WorldRanking = this.result_Json_7102.data.worldRank;
                }
                break;
            }
            // Tournament catch result with rival points: the same as 7102 plus a rival update
            // inside the fish id below 900 check. 2060 requests this kind instead of 6023 while
            // m_bIsTournament is set.
            case 7402:
            {
                this.result_Json_7402 = new Result_7402();
                this.result_Json_7402.ret = ret;
                if (this.result_Json_7402.ret == 1 || this.result_Json_7402.ret == 2)
                {
                    Player player = Player.Instance();
                    this.result_Json_7402.data.myLv = int.Parse(data["myLv"].ToString());
                    this.result_Json_7402.data.uExp = int.Parse(data["uExp"].ToString());
                    this.result_Json_7402.data.nExp = int.Parse(data["nExp"].ToString());
                    this.result_Json_7402.data.tExp = int.Parse(data["tExp"].ToString());
                    this.result_Json_7402.data.SC = int.Parse(data["SC"].ToString());
                    this.result_Json_7402.data.bucks = int.Parse(data["bucks"].ToString());
                    this.result_Json_7402.data.album = int.Parse(data["album"].ToString());
                    this.result_Json_7402.data.myScore = float.Parse(data["myScore"].ToString());
                    this.result_Json_7402.data.myRank = int.Parse(data["myRank"].ToString());
                    this.result_Json_7402.data.worldRank = int.Parse(data["worldRank"].ToString());
                    this.result_Json_7402.data.rivalRank = int.Parse(data["rivalRank"].ToString());
                    this.result_Json_7402.data.rivalPoint = int.Parse(data["rivalPoint"].ToString());
                    this.result_Json_7402.data.curRivalPoint = int.Parse(data["curRivalPoint"].ToString());
                    player.BeforeTournamentRanking = this.mFriendEvent.mRF2UI_Control.CurrentTournament.myRanking;
                    this.mFriendEvent.mRF2UI_Control.CurrentTournament.myRanking = this.result_Json_7402.data.myRank;
                    this.mFriendEvent.mRF2UI_Control.CurrentTournament.myScore = this.result_Json_7402.data.myScore;
                    // As in 7102, ret 2 closes the current tournament after the new rank and score
                    // are stored.
                    if (this.result_Json_7402.ret == 2)
                    {
                        this.mFriendEvent.mRF2UI_Control.CurrentTournament.tIsOpen = false;
                    }
                    List<object> itemAmounts = (List<object>)data["itemAmounts"];
                    this.result_Json_7402.data.itemAmount = new int[itemAmounts.Count];
                    for (int amountIndex = 0; amountIndex < itemAmounts.Count; amountIndex++)
                    {
                        this.result_Json_7402.data.itemAmount[amountIndex] = Convert.ToInt32(itemAmounts[amountIndex]);
                    }
                    this.result_Json_7402.data.myEnergy = int.Parse(data["myEnergy"].ToString());
                    this.result_Json_7402.data.myEnergyTime = data["myEnergyTime"];
                    if (player.Rank < this.result_Json_7402.data.myLv - 1)
                    {
                        player.IsLevelUp = true;
                        Support.cancelAlarm(0);
                    }
                    else
                    {
                        player.IsLevelUp = false;
                    }
                    player.rankMan.SetCurRank(this.result_Json_7402.data.myLv - 1, 0, 0);
                    player.CurExp = this.result_Json_7402.data.uExp;
                    player.NextExp = this.result_Json_7402.data.nExp;
                    player.TotalExp = this.result_Json_7402.data.tExp;
                    if ((int)mGame_FishID != 902)
                    {
                        player.Coins = this.result_Json_7402.data.SC;
                        player.GetTempCoins = (int)player.Coins;
                        player.Bucks = this.result_Json_7402.data.bucks;
                        player.GetTempBucks = (int)player.Bucks;
                    }
                    else
                    {
                        player.GetTempCoins = this.result_Json_7402.data.SC;
                        player.GetTempBucks = this.result_Json_7402.data.bucks;
                    }
                    for (int amountIndex = 0; amountIndex < this.result_Json_7402.data.itemAmount.Length; amountIndex++)
                    {
                        player.SetItem(408 + amountIndex, this.result_Json_7402.data.itemAmount[amountIndex]);
                    }
                    this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Bar_Slider.value = player.CurExp / player.NextExp;
                    this.mFriendEvent.mRF2UI_Control.BattleResult_grp.Exp_Lv.text = (player.Rank + 1).ToString();
                    player.Energy = this.result_Json_7402.data.myEnergy;
                    player.EnergyTime = long.Parse(this.result_Json_7402.data.myEnergyTime.ToString());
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
                        // Rival rank and points are applied only for fish ids below 900, matching
                        // 6023.
                        this.mFriendEvent.mRF2UI_Control.rival_Manager.UpdatePoint(this.result_Json_7402.data.rivalRank, this.result_Json_7402.data.rivalPoint, this.result_Json_7402.data.curRivalPoint);
                    }
                    player.BeforeWorldRanking = player.WorldRanking;
                    player.WorldRanking = this.result_Json_7402.data.worldRank;
                }
                break;
            }
        }
    }
}
