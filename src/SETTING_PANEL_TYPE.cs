/// <summary>
/// Kind of settings panel. Setting_Phone_Panel keeps one in settingType; nothing reads it.
/// </summary>
public enum SETTING_PANEL_TYPE
{
    NONE
}
