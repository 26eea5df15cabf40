/// <summary>
/// Purchase request for 6018: the constructor copies ShopInvenMgr's store version, event flag and
/// chosen package ID.
/// </summary>
public class Json_6018 : UnityJsonDataHeader
{
	public int storeVer;

	public int eventFlag;

	public int packageID;

	public Json_6018()
	{
		storeVer = ShopInvenMgr.Instance.storeVer;
		eventFlag = ShopInvenMgr.Instance.eventFlag;
		packageID = ShopInvenMgr.Instance.buyPackageID;
	}
}
