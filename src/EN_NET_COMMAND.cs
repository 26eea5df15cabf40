/// <summary>
/// Server request codes, as SetJsonData takes them.
/// </summary>
public enum EN_NET_COMMAND
{
    ENC_SELL_EQUIP = 5020
}
