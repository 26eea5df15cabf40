/// <summary>
/// Lock kind for ShopInven.SetLock: 0 open, 1 locked until a rank.
/// </summary>
public enum eStore_ListLock_Index
{
    OK = 0,
    CLASS = 1
}
