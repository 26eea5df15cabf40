/// <summary>
/// Server request codes, as SetJsonData takes them: 7301 answers with Result_7301 (weekly
/// championship) and 7302 with Result_7302 (hall of fame).
/// </summary>
public enum Protocol_Client_Type
{
    Actitvity_ChamptionShip_Weekly = 7301,
    Activity_ChamptionShip_HOF = 7302
}
