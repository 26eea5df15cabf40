/*
 * Holds the request and response data for message 5020. The request copies ShopInven.Instance's
 * SellItemType, SellItemID and SellItemCount when it is constructed, so those values must be set
 * before the object is built.
 */
using LitJson;

public class Json_5020 : UnityJsonDataHeader
{
    public int type { get; set; }
    public int rID { get; set; }
    public int scount { get; set; }

    public Json_5020()
    {
        type = ShopInven.Instance.SellItemType;
        rID = ShopInven.Instance.SellItemID;
        scount = ShopInven.Instance.SellItemCount;
    }
}

public class Result_5020 : Result_JsonBase
{
    public class Result_5020_Data
    {
        public int rCount;	//보유개수
        public int SC;	//재화id
    }
    public Result_5020_Data data;
}
