/// <summary>
/// Popup kinds that RF2UI_Popup_Control.DestoryPopup closes.
/// </summary>
public enum POPUP_KIND
{
    SETTING
}
