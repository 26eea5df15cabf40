/// <summary>
/// Reply to 6007, putting a fish into the tank.
/// </summary>
public class Result_6007 : Result_JsonBase
{
    public Result_6007_Data data = new Result_6007_Data();

    public class Result_6007_Data
    {
        public string fishid { get; set; }
    }
}
