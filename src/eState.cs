/// <summary>
/// Fishing phase. StateManager indexes its systems by this value, so state_Idle..state_FinishRivalBattle
/// follow the order it adds cSystemIdle..cSystemFinishRivalBattle. A negative state leaves the
/// manager idle. state_Throw is the cast: states up to it can be cut short when a rival battle
/// ends. state_Battle_Ready has no system and is never entered.
/// </summary>
public enum eState
{
    state_None = -1,
    state_Idle = 0,
    state_Cast,
    state_Lure,
    state_Battle,
    state_Catch,
    state_Failed,
    state_Result,
    state_Reward,
    state_Pause,
    state_HelpPause,
    state_RivalBattleResult,
    state_FinishRivalBattle,
    state_Battle_Ready,
    state_Throw = state_Cast
}
