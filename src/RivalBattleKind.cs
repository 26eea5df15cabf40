/// <summary>
/// Battle state of a rival league row. A row with no battle yet is one the player can challenge,
/// which is why NoBattle and CanBattle are the same state (the row shows the battle button).
/// </summary>
public enum RivalBattleKind
{
    NoBattle = 0,
    CanBattle = NoBattle,
    RequestBattle,
    ReceiveBattle,
    ViewResult,
    EndBattle_WIN,
    EndBattle_Lose,
    EndBattle_Draw,
    ExpiredTime
}
