/// <summary>
/// Server reply codes in a reply's ret field.
/// </summary>
public enum ErrorType
{
    IS_OK = 1
}
