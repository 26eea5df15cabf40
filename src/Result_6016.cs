/*
 * Reply to 6016: the package store list, where each entry gives one package's rod, line and lure
 * contents, its bucks price and its discount, plus the store version and event flag that
 * ShopInvenMgr keeps for later requests.
 */
using System.Collections.Generic;

public class PackageData
{
	public int packageID;

	public string packageName;

	public int rodID;

	public int lineID;

	public int lureID;

	public int lureCount;

	public int bucks;

	public int eventBucks;

	public int sale;
}

public class Result_6016 : Result_JsonBase
{
	public Result_6016_Inner data;

	public class Result_6016_Inner
	{
		public List<PackageData> packageStoreList;

		public int storeVer;

		public int eventFlag;
	}
}
