/*
 * Drives one row of the friend UI. SetFriendData binds a Result_3002 entry, shows the buttons that
 * fit the row's friendType, and starts a coroutine that loads the friend's profile picture from
 * Facebook or Google. OnBtn turns the clicked button's GameObject name into a server request
 * through facebook_json.SetJsonData. It first copies the target's userIndex and username into
 * Friend_Panel.Instance, where request classes such as Json_3008 read them in their constructors.
 * Most replies arrive as a JSON string in a matching On...Return callback, which updates this row
 * or asks Friend_Panel to rebuild. Downloaded pictures go into a static dictionary that every row
 * shares, keyed by social ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

    //=============================================================================
    // Friend_Panel
    //=============================================================================

    public class FriendID : MonoBehaviour
    {
        [HideInInspector]
        public long friendID = 0;
        public GameObject sendPresentBtn;
        public GameObject presentOffBtn;
        public GameObject presentOnBtn;
        public GameObject sendAllPresentBtn;
        public GameObject sendAllPresentDisable;
        public GameObject friendDeleteBtn;
        public GameObject addRequest;
        public GameObject addRequestWait;
        public UISprite present_State;
        public UILabel nickName;
        public UILabel lv;
        public UILabel exp;
        public UILabel lastPacket;
        public UILabel rank;
        public UITexture picture;
        /// <summary>
        /// Set by the owner before SetFriendData runs. It chooses the button layout there and the
        /// branch taken in OnBtn and OnAddRequestReturn.
        /// </summary>
        public Friend_Type friendType;
        /// <summary>
        /// Static, so every row shares one value. The accept and reject buttons set it just before
        /// the 3009 request, and OnAcceptRequestReturn reads it when the reply arrives.
        /// </summary>
        public static bool isAccept = false;

        /// <summary>
        /// Null until SetFriendData runs, and OnEnable skips the picture load while it is null. The
        /// entry is the same object held in Friend_Panel's cached packet, so edits to sendtime or
        /// requestFriend here are seen by the panel.
        /// </summary>
        Result_3002.Result_3002_Data friendData = null;
        /// <summary>
        /// Mutually exclusive button groups; SetBtnState shows one of them. Indices used in this
        /// file: 0 after a present was sent today, 1 when one can still be sent, and 2 or 3 for
        /// Facebook rows without or with a pending request.
        /// </summary>
        public GameObject[] btnState;

        /// <summary>
        /// Stops the picture coroutine from starting twice for the same data. SetFriendData clears
        /// it, and OnEnable or SetFriendData sets it when they start a load.
        /// </summary>
        private bool isLoadProfile = false;
        /// <summary>
        /// Saved when the delete is sent so OnDeleteFriendReturn can drop the right cached picture
        /// after the reply. A soType other than 1 or 2 leaves the ID empty, and nothing is removed.
        /// </summary>
        private int m_iDelFriendSoType = -1;
        private string m_strDelFrienSoID = string.Empty;
        /// <summary>
        /// Kept for OnClickEquipInfo, which opens the equipment popup by nickname rather than by
        /// index.
        /// </summary>
        private string mStrUserNickName = string.Empty;

        static Dictionary<string,int> uw = null;

        /// <summary>
        /// Dispatches on the clicked object's name, so renaming a button in the prefab disconnects
        /// it from here. Branches write the target into Friend_Panel before SetJsonData because the
        /// request body is read from there and not passed in.
        /// </summary>
        public void OnBtn(GameObject go)
        {
            switch(go.name)
            {
                case "SendPresentBtn":
                    if(friendType == Friend_Type.GameFriend)
                    {
                        // sendtime holds the nowDateToInt value of the last present sent. If it
                        // equals today, a popup is shown instead of a second request.
                        if(friendData.sendtime == RF2Facebook_Json.nowDateToInt())
                        {
                            RF2UI_Control.instance().facebook_json.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(
                                65 , RF2UI_Popup_Control.PopupType.PB_OK);
                            return;
                        }

                        Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
                        Friend_Panel.Instance.FIND_NICKNAME = friendData.username;
                        RF2UI_Control.instance().facebook_json.SetJsonData(3003, true, OnSendPresentReturn);
                    }
                    else if(friendType == Friend_Type.FacebookFriend)
                    {
                        // On a Facebook row the same button sends the friend request (3008)
                        // instead of a present. If requestFriend is already true, the popup
                        // replaces a resend.
                        if(friendData.requestFriend == true)
                        {
                            RF2UI_Control.instance().facebook_json.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(
                                76 , RF2UI_Popup_Control.PopupType.PB_OK);
                            return;
                        }
                        Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
                        Friend_Panel.Instance.FIND_NICKNAME = friendData.username;
                        RF2UI_Control.instance().facebook_json.SetJsonData(3008, true, OnAddRequestReturn);
                    }
                break;

                case "FriendDeleteBtn":
                    if(friendType == Friend_Type.GameFriend)
                    {
                        Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
                        // soType 1 keys the picture cache as f_ plus fuserid and soType 2 as g_
                        // plus so_userid, the same keys the picture coroutines use.
                        m_iDelFriendSoType = friendData.soType;
                        m_strDelFrienSoID = string.Empty;
                        if(friendData.soType == 1)
                        {
                            m_strDelFrienSoID = "f_" + friendData.fuserid.ToString();
                        }
                        else if(friendData.soType == 2)
                        {
                            m_strDelFrienSoID = "g_" + friendData.so_userid;
                        }
                        RF2UI_Control.instance().facebook_json.SetJsonData(3010, true, OnDeleteFriendReturn);
                    }
                break;
                
                // Both state buttons send the same 4007 request. On success the shown state is
                // re-read from result_Json_4020, not flipped here.
                case "PresentStateOnBtn":
                case "PresentStateOffBtn":
                    RF2UI_Control.instance().facebook_json.SetJsonData(4007, true, OnMessageOnOffReturn);
                break;

                case "SendAddRequestBtn":
                    Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
                    Friend_Panel.Instance.FIND_NICKNAME = friendData.username;
                    RF2UI_Control.instance().facebook_json.SetJsonData(3008, true, OnAddRequestReturn);
                break;

                case "WaitAddRequestBtn":
                    RF2UI_Control.instance().facebook_json.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(
                            76 , RF2UI_Popup_Control.PopupType.PB_OK);
                break;

                // Accept and reject share the 3009 request and its callback; only the static
                // isAccept differs. Clearing requestListPacket makes the next 3011 build in
                // Friend_Panel show noRequest unless the packet is filled again.
                case "AcceptAddRequest":
                    isAccept = true;
                    Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
                    Friend_Panel.Instance.requestListPacket = null;
                    RF2UI_Control.instance().facebook_json.SetJsonData(3009, true, OnAcceptRequestReturn);
                break;

                case "RejectAddRequest":
                    isAccept = false;
                    Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
                    Friend_Panel.Instance.requestListPacket = null;
                    RF2UI_Control.instance().facebook_json.SetJsonData(3009, true, OnAcceptRequestReturn);
                break;

            }
        }

        /// <summary>
        /// Activates btnState[num] and hides every other entry, skipping null slots. A num outside
        /// the array hides them all.
        /// </summary>
        void SetBtnState(int num)
        {
            for (int i = 0; i < btnState.Length; i++)
            {
                if(btnState[i] != null)
                    btnState[i].SetActive(num == i);
            }
        }

        /// <summary>
        /// Reads the player's own flag from the cached 4020 result: 1 shows the On button, and any
        /// other value shows the Off button.
        /// </summary>
        void SetPresentOnOffState()
        {
            if (RF2UI_Control.instance().facebook_json.result_Json_4020.data.message == 1)
            {
                presentOnBtn.SetActive(true);
                presentOffBtn.SetActive(false);
            }
            else
            {
                presentOnBtn.SetActive(false);
                presentOffBtn.SetActive(true);
            }
        }

        /// <summary>
        /// Only ret 1 counts as success. The cached picture is dropped first, then OpenFriendPanel
        /// sets bResetGameFriend, so the game friend list is fetched again.
        /// </summary>
        void OnDeleteFriendReturn(string wwwdata)
        {
            Result_3010 ret = JsonFx.Json.JsonReader.Deserialize<Result_3010>(wwwdata);
            if(ret.ret == 1)
            {
                if (m_iDelFriendSoType == 1 || m_iDelFriendSoType == 2)
                {
                    DeleteFriendPics(m_strDelFrienSoID);
                }
                Friend_Panel.Instance.OpenFriendPanel();
            }
        }

        /// <summary>
        /// ret 1 and 2 are both handled as sent. Storing today in sendtime updates the shared list
        /// entry, so this row moves to state 0 and CheckSendAllPresent stops counting this friend.
        /// </summary>
        void OnSendPresentReturn(string wwwdata)
        {
            Result_3003 ret = JsonFx.Json.JsonReader.Deserialize<Result_3003>(wwwdata);
            if(ret.ret == 1 || ret.ret == 2)
            {
                friendData.sendtime = RF2Facebook_Json.nowDateToInt();
                SetBtnState(0);
                Friend_Panel.Instance.ResetPresentPoint();
                Friend_Panel.Instance.CheckSendAllPresent();
            }
        }

        void OnMessageOnOffReturn(string wwwdata)
        {
            Result_JsonBase ret = JsonFx.Json.JsonReader.Deserialize<Result_JsonBase>(wwwdata);
            if(ret.ret == 1)
            {
                SetPresentOnOffState();
            }
        }

        /// <summary>
        /// Recommended rows swap the add button for the waiting marker. Facebook rows move to state
        /// 3 and set requestFriend, so a second tap shows the popup. Other row types get no visible
        /// change.
        /// </summary>
        void OnAddRequestReturn(string wwwdata)
        {
            Result_JsonBase ret = JsonFx.Json.JsonReader.Deserialize<Result_JsonBase>(wwwdata);
            if(ret.ret == 1)
            {
                if(friendType == Friend_Type.RecommandFriend)
                {
                    addRequest.SetActive(false);
                    addRequestWait.SetActive(true);
                }
                else if(friendType == Friend_Type.FacebookFriend)
                {
                    SetBtnState(3);
                    friendData.requestFriend = true;
                }
            }
        }

        /// <summary>
        /// On a failed ret nothing is updated, and requestListPacket stays cleared from the button
        /// handler.
        /// </summary>
        void OnAcceptRequestReturn(string wwwdata)
        {
            Result_3009 ret = JsonFx.Json.JsonReader.Deserialize<Result_3009>(wwwdata);
            if(ret.ret == 1)
            {
                // Flags the game friend list for rebuild and bumps the count, only when this row
                // was an accept.
                if(isAccept)
                {
                    Friend_Panel.Instance.bResetGameFriend = true;
                    Friend_Panel.Instance.AddGameFriendCount();
                }

                // 친구가 되면 바로 선물 하도록 3011을 날려 준다..
                RF2UI_Control.instance().facebook_json.SetJsonData(3011, false, null);
            }
        }

        //++++++++++++++++++++++++++++++++++++++++++++++
        // Friends Picture
        //++++++++++++++++++++++++++++++++++++++++++++++
        static Dictionary<string, Texture2D> friendPics = new Dictionary<string, Texture2D>();

        /// <summary>
        /// Checks the shared cache first. On a miss it downloads the Facebook Graph picture for
        /// fuserid, then caches and shows it. If the download has an error, the row keeps the
        /// placeholder set in SetFriendData and nothing is cached, so the next bind tries again.
        /// </summary>
        IEnumerator SetFacebookPicture()
        {
            string socialID = "f_" + friendData.fuserid.ToString();
            Texture2D tex = GetFriendPics(socialID);
            if(tex == null)
            {
                WWW www = new WWW("https://graph.facebook.com/" + friendData.fuserid.ToString() + "/picture");
                yield return www;
                if(string.IsNullOrEmpty(www.error))
                {
                    AddFriendPics(socialID, www.texture);
                    picture.mainTexture = www.texture;
                }
                
                www.Dispose();
                www = null;
            }
            else
            {
                picture.mainTexture = (Texture2D)tex;
            }
        }

        /// <summary>
        /// Works in two requests. The first asks the Google+ people endpoint for only the image
        /// field and reads image.url from its JSON. The second downloads that URL as a texture. If
        /// the first request fails, pUrl stays null and the second is skipped.
        /// </summary>
        IEnumerator SetGooglePicture()
        {
            string socialID = "g_" + friendData.so_userid;
            Texture2D tex = GetFriendPics(socialID);
            if(tex == null)
            {
                string pUrl = null;
                WWW pWW = new WWW("https://www.googleapis.com/plus/v1/people/" + friendData.so_userid + "?fields=image&key=YOUR_GOOGLE_API_KEY");
                yield return pWW;
                if(string.IsNullOrEmpty(pWW.error))
                {
                    Result_GoogleProfile googleProfile = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(pWW.text);
                    pUrl = googleProfile.image.url;
                }
                pWW.Dispose();
                pWW = null;

                if(pUrl != null)
                {
                    WWW www = new WWW(pUrl);
                    yield return www;
                    if(string.IsNullOrEmpty(www.error))
                    {
                        AddFriendPics(socialID, www.texture);
                        picture.mainTexture = www.texture;
                    }
                    
                    www.Dispose();
                    www = null;
                }
            }
            else
            {
                picture.mainTexture = (Texture2D)tex;
            }
        }

        /// <summary>
        /// Covers rows that receive data while inactive; SetFriendData starts the load itself for
        /// rows that are already active.
        /// </summary>
        void OnEnable()
        {
            if(friendData != null)
            {
                if(isLoadProfile == false)
                {
                    isLoadProfile = true;
                    if(friendData.soType == 2) 
                    {
                        StartCoroutine(SetGooglePicture());
                    }
                    else 
                    {
                        StartCoroutine(SetFacebookPicture());
                    }
                }
            }
        }

        /// <summary>
        /// Stops any picture download so a hidden or reused row does not receive a texture later.
        /// </summary>
        void OnDisable()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// Skips rows whose rank label is not assigned.
        /// </summary>
        public void SetRank(int rank)
        {
            if(this.rank != null)
                this.rank.text = rank.ToString();
        }

        /// <summary>
        /// Rebinds the row. It stops any load for the previous data and sets the placeholder
        /// texture before the type-specific layout, so a reused row does not keep the last friend's
        /// picture. The rank argument reaches the label only for Myinfo, GameFriend and
        /// FacebookFriend rows.
        /// </summary>
        public void SetFriendData(Result_3002.Result_3002_Data data, int rank = 0)
        {
            isLoadProfile = false;
            StopAllCoroutines();

            friendData = data;
            mStrUserNickName = friendData.username;
            nickName.text =mStrUserNickName;
            lv.text = "LV " + friendData.userLv;
            exp.text = "XP " + friendData.totalExp;
            if(lastPacket != null)
            {
                if(friendData.lastPacketTime > 0)
                {
                    lastPacket.text = FPTimeZone.GetDate(friendData.lastPacketTime);
                    lastPacket.gameObject.SetActive(true);
                }
                else
                {
                    lastPacket.gameObject.SetActive(false);
                }
            }
            
            picture.mainTexture = RF2UI_Control.instance().Facebook_notImage;
            switch(friendType)
            {
                case Friend_Type.RecommandFriend:
                    bool isSend = friendData.requestFriend;
                    addRequest.SetActive(!isSend);
                    addRequestWait.SetActive(isSend);
                break;

                case Friend_Type.Myinfo:
                    SetPresentOnOffState();
                    this.rank.text = rank.ToString();
                break;

                case Friend_Type.GameFriend:
                    // The player's own entry in the game list gets no delete, present or off
                    // button.
                    if(friendData.userIndex == GlobalData.Instance().UserIndexID)
                    {
                        friendDeleteBtn.SetActive(false);
                        presentOffBtn.SetActive(false);
                        sendPresentBtn.SetActive(false);
                    }
                    else
                    {
                        friendDeleteBtn.SetActive(true);
                        // message 0 shows presentOffBtn and 1 shows sendPresentBtn; any other
                        // value hides both. Example: sendtime equal to today gives state 0,
                        // otherwise state 1.
                        presentOffBtn.SetActive(friendData.message == 0);
                        sendPresentBtn.SetActive(friendData.message == 1);
                        SetBtnState(
                            friendData.sendtime == RF2Facebook_Json.nowDateToInt() ? 0 : 1
                            );
                    }
                    this.rank.text = rank.ToString(); 
                break;

                case Friend_Type.FacebookFriend:
                    friendDeleteBtn.SetActive(false);
                    presentOffBtn.SetActive(false);
                    // Facebook friends who are already game friends get no send button.
                    // IsGameFriend scans friendListPacket, so that list must be loaded first.
                    sendPresentBtn.SetActive(
                        Friend_Panel.Instance.IsGameFriend(friendData.userIndex) == false
                        );
                    
                    SetBtnState(friendData.requestFriend == true ? 3 : 2);
                    this.rank.text = rank.ToString(); 
                break;
            }
            if(friendData != null)
            {
                // Starts the picture here only when the row is active. Inactive rows start it from
                // OnEnable.
                if(NGUITools.GetActive(gameObject) == true)
                {
                    if(isLoadProfile == false)
                    {
                        isLoadProfile = true;
                        if(friendData.soType == 2) 
                        {
                            StartCoroutine(SetGooglePicture());
                        }
                        else 
                        {
                            StartCoroutine(SetFacebookPicture());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches between the active and disabled send-all visuals. It also re-enables the
        /// collider that Friend_Panel.SendAllPresent turns off while its request is pending.
        /// </summary>
        public void SetSendAllBtn(bool possSend)
        {
            sendAllPresentBtn.SetActive(possSend);
            sendAllPresentDisable.SetActive(!possSend);
            sendAllPresentBtn.GetComponent<Collider>().enabled = true;
        }

        /// <summary>
        /// Removing an entry drops this dictionary's reference, then Resources.UnloadUnusedAssets
        /// asks Unity to free assets that nothing else references.
        /// </summary>
        public static void DeleteFriendPics(string fid)
        {
            if (fid.Equals("f_-1") == true)
            {
                return;
            }

            if (friendPics.ContainsKey(fid) == true)
            {
                friendPics.Remove(fid);
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// Inserts or overwrites, so a repeated download for the same ID replaces the earlier
        /// texture.
        /// </summary>
        public static void AddFriendPics(string fid, Texture2D tex)
        {
            if(friendPics.ContainsKey(fid) == true)
            {
                friendPics[fid] = tex;
            }
            else
            {
                friendPics.Add(fid, tex);
            }
        }

        /// <summary>
        /// Returns null on a miss, which the picture coroutines take as the signal to download.
        /// </summary>
        public static Texture2D GetFriendPics(string fid)
        {
            if(friendPics.ContainsKey(fid) == true)
            {
                return friendPics[fid];
            }
            return null;
        }


        #region 장착장비
        public void OnClickEquipInfo()
        {
            RF2UI_Control.instance().popup_control.ShowFriendEquip(mStrUserNickName);
        }
        #endregion 
    }

//-------------------------------------------------------------
// Wrap Content
//-------------------------------------------------------------
public class FriendWrapContent : UIWrapContent
{
}
