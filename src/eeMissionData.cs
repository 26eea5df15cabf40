/// <summary>
/// Field numbers DailyMissionEvent.GetMissionData takes for a mission's row (field n - 1 of the data).
/// </summary>
public enum eeMissionData
{
    REWARD_KIND = 2,
    REWARD_VALUE = 3
}
