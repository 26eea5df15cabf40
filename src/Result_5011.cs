/// <summary>
/// Reply to 5011; only ret is read.
/// </summary>
public class Result_5011 : Result_JsonBase
{
}
