/// <summary>
/// Progress step a daily mission report adds.
/// </summary>
public enum eDailyQuestCount
{
    COUNT_ADD = 1
}
