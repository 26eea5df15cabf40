/*
 * Defines a request that sends the stored login social type, account and id, and a response whose
 * data holds the same three fields.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Json_4023 : UnityJsonDataHeader
{
    public int socialType { get; set; }
    public string socialID { get; set; }
    public string userid { get; set; }
    public Json_4023()
    {
        socialType = GlobalData.Instance().login_SocialType;
        // socialID is filled from login_SocialAccount and userid from login_SocialID.
        socialID = GlobalData.Instance().login_SocialAccount;
        userid = GlobalData.Instance().login_SocialID;
    }
}

public class Result_4023 : Result_JsonBase
{
    public Result_4023_Inner data;

    public class Result_4023_Inner
    {
        public int socialType;
        public string socialID;
        public string userid;
    }
}
