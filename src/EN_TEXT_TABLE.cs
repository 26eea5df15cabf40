/// <summary>
/// General popup message ids (ShowGeneralPopup), the same ids MyInven passes as numbers for the
/// same situations.
/// </summary>
public enum EN_TEXT_TABLE
{
    ETT_PAGE_INVENTORY_NEED_COINS = 27,
    ETT_PAGE_SHOP_NOT_REPAIR_ITEM = 29,
    ETT_MESSAGE_FAIL = 32,
    ETT_MESSAGE_UNSELLLURE = 10128
}
