using UnityEngine;

/// <summary>
/// Quick item slot on the tension gauge. It opens once a fight has pulled the line out past the
/// bite distance and closes when the fight ends; the tutorial (talk 12) highlights it and points
/// at the power item.
/// </summary>
public class BattleQuickItem : MonoBehaviour
{
    /// <summary>
    /// The power item button (item 417); the tutorial places its own copy at this position.
    /// </summary>
    public GameObject PowerItem;

    /// <summary>
    /// Highlight shown around the slot while the tutorial readies it.
    /// </summary>
    public GameObject goFocus;

    /// <summary>
    /// The slot's item buttons.
    /// </summary>
    public GameObject goItemWindow;

    public void TurnOn()
    {
        goItemWindow.SetActive(true);
        gameObject.SetActive(true);
    }

    public void TurnOff()
    {
        goFocus.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Tutorial steps: (true, false) readies the slot with the highlight on and the items hidden,
    /// (false, true) goes back to the items, and (false, false) clears both.
    /// </summary>
    public void SetFocus(bool bFocus, bool bShowItems)
    {
        goFocus.SetActive(bFocus);
        goItemWindow.SetActive(bShowItems);
    }
}
