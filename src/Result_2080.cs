/*
 * Response whose data hides the base field, giving assetVer, size and URL.
 */
using UnityEngine;

public class Result_2080 : Result_JsonBase
{    
	public new Result_2080_Inner data;

	public class Result_2080_Inner
	{
		public int assetVer;
		public int size;
		public string URL;
	}
}
