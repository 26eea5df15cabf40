/// <summary>
/// Daily mission quest type before it is read from the mission data.
/// </summary>
public enum eDailyQuestType
{
    NONE = 0
}
