/*
 * Builds a request payload whose identity fields are chosen by the stored login social type. It
 * also carries today's date value from RF2Facebook_Json.nowDateToInt and the nickname read from
 * nickInput.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Json_4022 : UnityJsonDataHeader
{
    public string userid { get; set; }
    public int socialType { get; set; }
    public string username { get; set; }
    public string firstname { get; set; }
    public int today { get; set; }
    public string nickName;


    public Json_4022()
    {      
        socialType = GlobalData.Instance().login_SocialType;
        // For -1 the identity fields get fixed placeholder strings. Any social type other than -1,
        // 1, 2 or 3 leaves userid, username and firstname null.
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
            userid = Social.localUser.id;
            username = Social.localUser.userName;
            firstname = "0";
        }
        else if (socialType == 3)
        {
            userid = Support.GetGameCenterID();
            username = Support.GetGameCenterUserName();
            firstname = "0";
        }
        // today and nickName are filled after the branch, whatever the social type.
        today = RF2Facebook_Json.nowDateToInt();
        nickName = FaceBookID_Login_NGUI.Instance.nickInput.value;
    }
}
