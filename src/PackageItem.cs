/*
 * Styles a package box by tinting its cap sprite. The discount badge, with its text and the value
 * as a percentage, is shown only when offValue is positive, so 20 shows "20%".
 */
using UnityEngine;

public class PackageItem : MonoBehaviour
{
    public UILabel labOffValue;
    public UILabel labOffText;
    public UISprite sprCap;
    public GameObject goOff;

    public void InitBox(Color color, int offValue)
    {
        sprCap.color = color;
        if (offValue > 0)
        {
            goOff.SetActive(true);
            labOffText.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(16);
            labOffValue.text = offValue.ToString() + "%";
        }
        else
        {
            goOff.SetActive(false);
        }
    }
}
