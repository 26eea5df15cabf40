using UnityEngine;

/// <summary>
/// The flick gauge of the battle: a round bar and a percentage that FlickAction fills, and a
/// burst that plays when the flick power mode starts.
/// </summary>
public class VFX_FlickSuccess : MonoBehaviour
{
    public UISprite sprite_round_bar;
    public UILabel label_Percentage_Value;

    public GameObject _Success_grp;
    public TweenScale _Success_Scale;

    public void SetFlickSucceEnable()
    {
        _Success_grp.SetActive(true);
        _Success_Scale.ResetToBeginning();
        _Success_Scale.PlayForward();
    }

    /// <summary>
    /// Hides the burst and empties the gauge, so the next show starts from zero.
    /// </summary>
    public void SetFlickSucceDisable()
    {
        _Success_grp.SetActive(false);
        _Success_Scale.ResetToBeginning();
        sprite_round_bar.fillAmount = 0f;
        label_Percentage_Value.text = "0";
    }
}
