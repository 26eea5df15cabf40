/// <summary>
/// Social account type of a friend (GlobalData.login_SocialType numbering: 1 Facebook, 2 Google).
/// </summary>
public enum MeType
{
    GOOGLE = 2
}
