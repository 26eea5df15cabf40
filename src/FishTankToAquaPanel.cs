using UnityEngine;
using JsonFx.Json;

/// <summary>
/// The fish tank's panel for moving a fish to the aquarium. It shows whether the aquarium has a
/// free slot, can be extended (with the price message and a buy button), or is at its limit.
/// Buying a slot here goes through AquariumUI, which calls OpenAquaComplete when it is done.
/// Moving sends the tank's last fish (9002, body from RF2UI_Control.GetAddAquaPacket).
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
    /// Move button: the reply's fish joins the aquarium and leaves the tank, and the panel closes.
    /// </summary>
    public void OnClickMove()
    {
        RF2UI_Control.instance().facebook_json.SetJsonData(9002, true, OnMoveDone);
    }

    void OnMoveDone(string wwwdata)
    {
        Result_9002 result = JsonReader.Deserialize<Result_9002>(wwwdata);
        if (result.ret != 1)
        {
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
            return;
        }
        Player.Instance().Energy = result.data.energy;
        foreach (AquaSlotData data in result.data.aqua_list)
            AquariumUI.Instance.AddFish(data);
        FishTank tank = Player.Instance().FishTanks;
        tank.RemoveFish(tank.GetFishCount() - 1);
        RF2UI_Control.instance().CloseFishTankToAqua();
        RF2UI_Control.instance().SetPlayerFishTankInfo();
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
