/// <summary>
/// Reply to 4009: the version of the shop price table.
/// </summary>
public class Result_4009 : Result_JsonBase
{
    public Result_4009_Data data = new Result_4009_Data();

    public class Result_4009_Data
    {
        public int ver { get; set; }
    }
}
