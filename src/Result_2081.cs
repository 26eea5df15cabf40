/*
 * Response whose data hides the base field and lists AssetInfo entries, each with assetVer,
 * fileID, size and URL.
 */
using UnityEngine;
using System.Collections.Generic;



public class Result_2081 : Result_JsonBase
{    
	public new Result_2081_Data data;

	public class Result_2081_Data
	{
		public List<AssetInfo> asset_list;
	}

	public class AssetInfo
	{
		public int assetVer;
		public int fileID;
		public int size;
		public string URL;
	}
}
