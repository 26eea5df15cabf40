/// <summary>
/// Reply to the 6018 purchase: the new bucks and coin balances, and the rod, line and lure granted,
/// which NextGetItemPackage shows one at a time.
/// </summary>
public class Result_6018 : Result_JsonBase
{
	public Result_6018_Inner data;

	public class Result_6018_Inner
	{
		public int myBucks;

		public int myCoin;

		public int rod_id;

		public long rod_index;

		public int line_id;

		public long line_index;

		public int lure_id;

		public long lure_index;

		public int lure_count;

		public int plus_rod_coin;

		public int plus_line_coin;
	}
}
