/// <summary>
/// Keys into the "Store" text table (UI_SystemFont.GetStore_Equip). The numbers are the ones the
/// shop and inventory files pass directly for the same labels (InvenRod beside InvenLine, ShopLure
/// beside InvenLure). EQUIP, MIX_REEL, BUY_AMOUNT and UNIT have no such counterpart and take keys
/// no file uses.
/// </summary>
public enum eStore_Equip_Index
{
    COST = 5,
    UPGRADE = 6,
    LEVEL = 7,
    MAX = 8,
    PURCHASE = 9,
    MIX_LURE = 10,
    LURE_EFFECT = 11,
    EQUIPPING = 13,
    OWN = 14,
    MAX_RATE = 15,
    EQUIP_LOCK_LEVEL = 21,
    EQUIP = 25,
    MIX_REEL = 26,
    BUY_AMOUNT = 27,
    UNIT = 31,
    NONE_EFFECT = 32,
    UNLOCK = 34
}
