/// <summary>
/// Reply to 6005, selling fish: the coins held and the count of item 416 left.
/// </summary>
public class Result_6005 : Result_JsonBase
{
    public Result_6005_Data data = new Result_6005_Data();

    public class Result_6005_Data
    {
        public int SC { get; set; }
        public int item416 { get; set; }
    }
}
