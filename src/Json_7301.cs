/// <summary>
/// Request body for the weekly championship ranking. The week kind is read from the open
/// ChampionShipPopup when the request is built, so its rankType must be set before
/// SetJsonData(7301): the current week or the last one.
/// </summary>
public class Json_7301 : UnityJsonDataHeader
{
    public int type;

    public Json_7301()
    {
        type = ChampionShipPopup.Instance.rankType;
    }
}
