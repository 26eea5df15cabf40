/// <summary>
/// Item id ranges of equipment. Reel item ids are the reel slot index plus 800.
/// </summary>
public enum EN_EQUIP_KIND
{
    EEK_REELSTART = 800
}
