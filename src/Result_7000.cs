/// <summary>
/// Reply to 7000 to 7005, the cloud save steps: result 0 is a failure, anything else moves on to
/// the next step.
/// </summary>
public class Result_7000 : Result_JsonBase
{
    public Result_7000_Data data = new Result_7000_Data();

    public class Result_7000_Data
    {
        public int result { get; set; }
    }
}
