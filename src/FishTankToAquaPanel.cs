using UnityEngine;

/// <summary>
/// The fish tank's panel for moving a fish to the aquarium. It shows whether the aquarium has a
/// free slot, can be extended (with the price message and a buy button), or is at its limit.
/// Buying a slot here goes through AquariumUI, which calls OpenAquaComplete when it is done.
/// </summary>
public class FishTankToAquaPanel : MonoBehaviour
{
    public UILabel labMessage;
    public GameObject goOpenSlotBtn;
    public GameObject goFull;

    void OnEnable()
    {
        Refresh();
    }

    public void OnClickOpenSlot()
    {
        AquariumUI.Instance.ClickOpenSlot(AquariumUI.Instance.GetCurrentSlotCount() + 1, true);
    }

    /// <summary>
    /// The new slot is counted by now, so the panel shows the free slot.
    /// </summary>
    public void OpenAquaComplete()
    {
        Refresh();
    }

    void Refresh()
    {
        int state = AquariumUI.Instance.EmptySlotState();
        goOpenSlotBtn.SetActive(state == 1);
        goFull.SetActive(state == 2);
        labMessage.text = state == 1 ? AquariumUI.Instance.GetOpenSlotPoupMsg() : string.Empty;
    }
}
