/// <summary>
/// Shared game definitions.
/// </summary>
public static class Def
{
    /// <summary>
    /// Map difficulty as CheckOpenMap takes it: a map id's hundreds digit, 0 normal and 1 hard
    /// (hard maps are stage + 100).
    /// </summary>
    public enum DIFFCULT_LEVEL
    {
        NORMAL = 0,
        HARD = 1
    }
}
