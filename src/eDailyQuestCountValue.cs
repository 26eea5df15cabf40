/// <summary>
/// Value sent with a daily mission report when its reward is claimed (0 while only progressing).
/// </summary>
public enum eDailyQuestCountValue
{
    COUNT_VALUE = 1
}
