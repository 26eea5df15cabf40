/// <summary>
/// Tab of the championship popup. Weekly and LastWeek both show the weekly (7301) reply, Hof the
/// hall of fame (7302) reply.
/// </summary>
public enum Champs_Type
{
    Weekly,
    LastWeek,
    Hof
}
