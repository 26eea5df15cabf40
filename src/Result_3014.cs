/// <summary>
/// Reply to 3014, receiving every gift at once: the new balances after the gifts were added.
/// </summary>
public class Result_3014 : Result_JsonBase
{
    public Result_3014_Data data = new Result_3014_Data();

    public class Result_3014_Data
    {
        public int coin { get; set; }
        public int SC { get; set; }
        public int energy { get; set; }
    }
}
