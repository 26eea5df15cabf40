/// <summary>
/// Reply to the mail claim (request 4025); ret and error are read, and the item index comes
/// from the raw data.
/// </summary>
public class Result_4011 : Result_JsonBase
{
}
