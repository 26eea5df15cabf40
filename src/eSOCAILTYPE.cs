/// <summary>
/// Login account type stored in GlobalData.login_SocialType (-2, first or unknown, has no name).
/// </summary>
public enum eSOCAILTYPE
{
    TYPE_NONE = -1,
    TYPE_FACEBOOK = 1,
    TYPE_GOOGLE = 2,
    TYPE_GAMECENTER = 3
}
