/*
 * Request body whose user fields are filled at construction from GlobalData.login_SocialType: -1
 * sends the fixed values "-1" and "0", 1 the stored Facebook data, 2 the Google Play Games local
 * user and 3 the Game Center user.
 */
using UnityEngine;

using JsonFx.Json;

public class Json_4024 : UnityJsonDataHeader
{
    public Json_4024()
    {
        socialType = GlobalData.Instance().login_SocialType;

        if (socialType == -1)
        {
            userid = "-1";
            username = "0";
            firstname = "0";
        }
        else if (socialType == 1)
        {
            userid = RF2UI_Control.instance().GetFaceBookUserID_Long.ToString();
            username = GlobalData.Instance().FACEBOOKNAME;
            firstname = RF2UI_Control.instance().GetUserFirstName;
        }
        else if (socialType == 2)
        {
            userid = UnityEngine.Social.localUser.id;
            username = UnityEngine.Social.localUser.userName;
            firstname = "0";
        }
        else if (socialType == 3)
        {
            userid = Support.GetGameCenterID();
            username = Support.GetGameCenterUserName();
            firstname = "0";
        }
    }

    /// <summary>
    /// These stay null when login_SocialType is none of -1, 1, 2 or 3.
    /// </summary>
    public string userid { get; set; }
    public int socialType { get; set; }
    public string username { get; set; }
    public string firstname { get; set; }
}
