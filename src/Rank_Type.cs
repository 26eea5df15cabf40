/// <summary>
/// Which weekly championship ranking the popup asked for: the current week or last week.
/// </summary>
public enum Rank_Type
{
    DavyRank,
    Lastweek
}
