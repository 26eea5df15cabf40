/// <summary>
/// Achievement slots passed to Support.CheckAchievment, which uses the value as the index into its
/// twenty ACHIEVEMENT_ID_00..19 ids. The twenty achievements the game reports take those slots in
/// name order.
/// </summary>
public static class Achievement
{
    public const int AC_02 = 0;
    public const int AC_03 = 1;
    public const int AC_04 = 2;
    public const int AC_05 = 3;
    public const int AC_06 = 4;
    public const int AC_07 = 5;
    public const int AC_08 = 6;
    public const int AC_11 = 7;
    public const int AC_12 = 8;
    public const int AC_13 = 9;
    public const int AC_14 = 10;
    public const int AC_15 = 11;
    public const int AC_16 = 12;
    public const int AC_17 = 13;
    public const int AC_18 = 14;
    public const int AC_19 = 15;
    public const int AC_20 = 16;
    public const int AC_21 = 17;
    public const int AC_22 = 18;
    public const int AC_23 = 19;
}
