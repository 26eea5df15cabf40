using System.Collections.Generic;

/// <summary>
/// Reply to 4008, the shop price table: one entry per shop index with its sale flag, price and
/// range index.
/// </summary>
public class Result_4008 : Result_JsonBase
{
    public List<Result_4008_Data> storeData = new List<Result_4008_Data>();

    public class Result_4008_Data
    {
        public Result_4008_Data(int mShopIndex, int mSales, int mPrice, int mRangeIndex)
        {
            shopindex = mShopIndex;
            sales = mSales;
            price = mPrice;
            rangeIndex = mRangeIndex;
        }

        public int shopindex { get; set; }
        public int sales { get; set; }
        public int price { get; set; }
        public int rangeIndex { get; set; }
    }

    /// <summary>
    /// Returns { sales, price, rangeIndex } for a shop index, or null when the table has no entry
    /// for it.
    /// </summary>
    public int[] GetStoreInfo_Sales_Price(int shopIndex)
    {
        Result_4008_Data item = storeData.Find(t => t.shopindex == shopIndex);
        if (item == null)
        {
            return null;
        }
        return new int[] { item.sales, item.price, item.rangeIndex };
    }
}
