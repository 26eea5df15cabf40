/// <summary>
/// Reply to 6009, using a lure: the count of that lure left.
/// </summary>
public class Result_6009 : Result_JsonBase
{
    public Result_6009_Data data = new Result_6009_Data();

    public class Result_6009_Data
    {
        public int rCount { get; set; }
    }
}
