/// <summary>
/// Reply to 4002, the notice check: a count and the notice text with its link.
/// </summary>
public class Result_4002 : Result_JsonBase
{
    public Result_4002_Data data = new Result_4002_Data();

    public class Result_4002_Data
    {
        public int pCount { get; set; }
        public string nBody { get; set; }
        public string nLink { get; set; }
    }
}
