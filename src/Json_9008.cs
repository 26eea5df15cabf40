/// <summary>
/// Request body for 9008, selling a fish from the fish tank: which tank slot, and the fish's id
/// and weight for the price. Filled by RF2UI_Control.GetSellFishPacket.
/// </summary>
public class Json_9008 : UnityJsonDataHeader
{
    public int f_id { get; set; }
    public string f_base_we { get; set; }
    public int fishtank_position { get; set; }
}
