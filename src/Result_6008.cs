/// <summary>
/// Reply to 6008: the count of item 408 held.
/// </summary>
public class Result_6008 : Result_JsonBase
{
    public Result_6008_Data data = new Result_6008_Data();

    public class Result_6008_Data
    {
        public int item408 { get; set; }
    }
}
