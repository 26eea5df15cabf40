/// <summary>
/// Reply to 4016, the album quest claim: how many rewards have been taken.
/// </summary>
public class Result_4016 : Result_JsonBase
{
    public Result_4016_Data data = new Result_4016_Data();

    public class Result_4016_Data
    {
        public int get_count { get; set; }
    }
}
