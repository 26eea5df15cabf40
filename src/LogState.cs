/// <summary>
/// What the rival battle round panel has to show for a round: nothing, a catch log or a best catch.
/// </summary>
public enum LogState
{
    None,
    Exist_LOG,
    Exist_Best
}
