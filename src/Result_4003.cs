/// <summary>
/// Reply to 4003: a notice text and its link.
/// </summary>
public class Result_4003 : Result_JsonBase
{
    public Result_4003_Data data = new Result_4003_Data();

    public class Result_4003_Data
    {
        public string nBody { get; set; }
        public string nLink { get; set; }
    }
}
