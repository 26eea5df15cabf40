/// <summary>
/// Reply to 5002, the owned equipment; the handler reads ret here and the items from the raw
/// data.
/// </summary>
public class Result_5002 : Result_JsonBase
{
}
