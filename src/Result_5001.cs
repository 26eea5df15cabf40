/// <summary>
/// Reply to 5001, one upgrade: the balances after paying, the item's new use count and the gacha
/// tokens gained and held.
/// </summary>
public class Result_5001 : Result_JsonBase
{
    public Result_5001_Data data = new Result_5001_Data();

    public class Result_5001_Data
    {
        public int SC { get; set; }
        public int coin { get; set; }
        public int curCount { get; set; }
        public int getToken { get; set; }
        public int token { get; set; }
    }
}
