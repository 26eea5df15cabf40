/// <summary>
/// The social networks an account can be linked to. The values are the server's soType codes
/// (1 Facebook, 2 Google), which ranking and rival entries carry.
/// </summary>
public class SNSManager
{
    public enum eSnsType
    {
        Facebook = 1,
        Google = 2,
    }
}
