/// <summary>
/// Reply to 4015; the handler reads ret here and the rest from the raw data.
/// </summary>
public class Result_4015 : Result_JsonBase
{
}
