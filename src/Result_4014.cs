/// <summary>
/// Reply to 4014; the handler reads ret here and the rest from the raw data.
/// </summary>
public class Result_4014 : Result_JsonBase
{
}
