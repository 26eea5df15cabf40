/// <summary>
/// Basic game data definitions.
/// </summary>
public static class RF2_BasicStructure
{
    /// <summary>
    /// Reward item ids; the timer item's id is the number in its name.
    /// </summary>
    public enum ItemID
    {
        ITEM_TIMER_300 = 300
    }
}
