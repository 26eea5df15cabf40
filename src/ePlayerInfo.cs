/// <summary>
/// Keys into the "PlayerInfo" text table (UI_SystemFont.GetPlayerInfo); ShopLure passes the same
/// numbers for the power and tension bonus captions.
/// </summary>
public enum ePlayerInfo
{
    POWER = 4,
    TENSION = 5
}
