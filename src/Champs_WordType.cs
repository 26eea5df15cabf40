/// <summary>
/// Keys into the "Champ" text table (UI_SystemFont.GetChamp). LastWeek is 4, the key LoadingTip
/// uses for its last-week champions caption; key 7 is the rival result caption, so it is skipped.
/// </summary>
public enum Champs_WordType
{
    Weekly = 0,
    Hof = 1,
    Ranking = 2,
    Score = 3,
    LastWeek = 4,
    LocalInfo = 5,
    NoHofText = 6
}
