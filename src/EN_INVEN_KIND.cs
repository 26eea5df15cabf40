/// <summary>
/// Equipment kind as the equip, repair and upgrade requests send it (0 rod, 1 line, 2 lure, 3 reel).
/// </summary>
public enum EN_INVEN_KIND
{
    EIK_ROD = 0,
    EIK_LINE = 1,
    EIK_LURE = 2,
    EIK_REEL = 3
}
