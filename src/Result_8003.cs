/*
 * Reply to the 8003 package check: package index, image URL, price and a list of product ID and
 * count pairs.
 */
using System.Collections.Generic;
public class Result_8003 : Result_JsonBase
{
	public Result_8003_Data data;
	#region Inner Class

	public class Result_8003_Data
	{
		public int pIndex;
		public string URL;
		public int price;
		public List<ContentList> pList;
	}

	public class ContentList
	{
		public int pID;
		public int pCount;
	}
	#endregion
}
