/*
 * Defines the request and response shapes for one server exchange. Json_4020 gathers a
 * Facebook-based identity, today's date value and the nickname from nickInput. Result_4020
 * receives under data a player's profile, counter and timer fields, VIP state, eleven numbered
 * item counts and a list of ranked players.
 */
using UnityEngine;
using System.Collections.Generic;

public class Json_4020 : UnityJsonDataHeader
{
    public long userid { get; set; }
    public string username { get; set; }
    public string firstname { get; set; }
    public int today{ get; set; }
    public string nickName;

    public Json_4020()
    {
        // The name fields are set before the id check so that the placeholder branch can overwrite
        // them. When FACEBOOKID is "-1", userid ends as -1 and username and firstname as "0".
        username = GlobalData.Instance().FACEBOOKNAME;
        firstname = RF2UI_Control.instance().GetUserFirstName;
        today = RF2Facebook_Json.nowDateToInt();
        nickName = FaceBookID_Login_NGUI.Instance.nickInput.value;

        string fbid = GlobalData.Instance().FACEBOOKID;
        // Equals is called on fbid itself, so FACEBOOKID must be non-null when this object is
        // constructed.
        if (fbid.Equals("-1"))
        {
            userid = -1;
            username = "0";
            firstname = "0";
        }
        else
        {
            // Unlike Json_4022, userid here is a long taken straight from GetFaceBookUserID_Long
            // rather than a string.
            userid = RF2UI_Control.instance().GetFaceBookUserID_Long;
        }
    }
}

/// <summary>
/// One entry of best_user_list. It identifies a player by socialID together with socialType rather
/// than by a numeric user index.
/// </summary>
public class BestUserData
{
    public int spot;
    public int point;
    public string nickName;
    public string country;
    public int userLv;
    public string socialID;
    public int socialType;
}

public class Result_4020 : Result_JsonBase
{
    public Result_4020_Data data;

    public class Result_4020_Data
    {
        public int userindex;
        public string nickName;
        public int userLv;
        public int userExp;
        public int nextExp;
        public int totalExp;
        public int message;
        public int SC;
        public int energy;
        public long energyTime;
        public int gauge;
        public int coin;
        public int fishTank;
        public int tempUpgrade;
        public int fPoint;
        public int gaPoint;
        public int token;
        public string fishid;
        public string fishwe;
        public int tEnd;
        public int syncData;

        public int vipUse;

        public long vipEndTime;
        public long vipFreeEndTime;
        public int remainDay;
        public int vipMax;


        public int item408;
        public int item409;
        public int item410;
        public int item411;
        public int item412;
        public int item413;
        public int item414;
        public int item415;
        public int item416;
        public int item417;
        public int item418;

        public List<BestUserData> best_user_list;
    }
}
