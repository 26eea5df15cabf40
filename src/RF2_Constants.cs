/// <summary>
/// Game-wide constants.
/// </summary>
public static class RF2_Constants
{
    // Highest upgrade level of rods and lines (InvenRod shows 20 and stops at level 19).
    public const int MAX_UPGRADE_LEVEL = 20;
}
