using System.Collections.Generic;

/// <summary>
/// Reply to 5016, the gacha screen sync: draw prices, the grade ranges of each draw kind, the
/// gacha panels to show and the tokens held.
/// </summary>
public class Result_5016 : Result_JsonBase
{
    public Result_5016_Data data;

    public class Result_5016_Data
    {
        public int token;
        public int eCoin;
        public int eBucks;
        public int newEBucks;

        /// <summary>
        /// Lowest (1) and highest (2) grade of the a, n and na draw kinds.
        /// </summary>
        public int a_type1;
        public int a_type2;
        public int n_type1;
        public int n_type2;
        public int na_type1;
        public int na_type2;

        /// <summary>
        /// Panel numbers to show, from 1, in display order.
        /// </summary>
        public List<int> screenList;
    }
}
