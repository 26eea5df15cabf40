/// <summary>
/// Reply to a package purchase: the new bucks, energy and coin totals, the amounts added, and the
/// index, ID and count of any rod, line and lure granted.
/// </summary>
public class Result_8004 : Result_JsonBase
	{
		public Result_8004_Inner data;

		#region Inner Class

		public class Result_8004_Inner
		{
			public int bucks;
			public int energy;
			public int coin;

			public int add_bucks;
			public int add_energy;
			public int add_coin;

			public long rodIndex;
			public long lineIndex;
			public long lureIndex;

			public int rodID;
			public int lineID;
			public int lureID;
			
			public int rodCount;
			public int lineCount;
			public int lureCount;
		}

#endregion
	}
