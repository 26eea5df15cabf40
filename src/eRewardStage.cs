/// <summary>
/// Reward icon index (SetRewardPopupIcon: 0 coin, 1 bucks shown as a diamond, 7 energy). NONE
/// marks a mission with no reward kind.
/// </summary>
public enum eRewardStage
{
    NONE = -1,
    DIAMOND = 1
}
