/// <summary>
/// Reply to 4013; the handler reads ret here and the rest from the raw data.
/// </summary>
public class Result_4013 : Result_JsonBase
{
}
