/// <summary>
/// Reply to 4005; only ret is read.
/// </summary>
public class Result_4005 : Result_JsonBase
{
}
