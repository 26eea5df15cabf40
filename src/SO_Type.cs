/// <summary>
/// Social account type of a ranking entry (GlobalData.login_SocialType numbering: 1 Facebook, 2 Google).
/// </summary>
public enum SO_Type
{
    FACEBOOK = 1,
    GOOGLE = 2
}
