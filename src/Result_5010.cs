/// <summary>
/// Reply to 5010, recovering a lost lure: the bucks left.
/// </summary>
public class Result_5010 : Result_JsonBase
{
    public Result_5010_Data data = new Result_5010_Data();

    public class Result_5010_Data
    {
        public int coin { get; set; }
    }
}
