/// <summary>
/// Ad network asked for by AdManager.ShowAd.
/// </summary>
public enum AdType
{
    VUNGLE
}
