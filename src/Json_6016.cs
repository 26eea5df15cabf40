/// <summary>
/// Request for 6016 that carries the store version and event flag ShopInvenMgr currently holds.
/// </summary>
public class Json_6016 : UnityJsonDataHeader
{
	public int storeVer;

	public int eventFlag;

	public Json_6016()
	{
		storeVer = ShopInvenMgr.Instance.storeVer;
		eventFlag = ShopInvenMgr.Instance.eventFlag;
	}
}
