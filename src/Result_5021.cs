/// <summary>
/// Reply to 5021, where ratio is a percentage that ShopInvenMgr scales by 0.01.
/// </summary>
public class Result_5021 : Result_JsonBase
{
	public Result_5021_Data data;

	public class Result_5021_Data
	{
		public int ratio;
	}
}
