using UnityEngine;

/// <summary>
/// Base of a screen controller. uiObject is the root of the screen's UI: StartUI shows it and
/// EndUI hides it. A screen that needs more overrides both.
/// </summary>
public class UIControl : MonoBehaviour
{
    public GameObject uiObject;

    public virtual void StartUI()
    {
        uiObject.SetActive(true);
    }

    public virtual void EndUI()
    {
        uiObject.SetActive(false);
    }
}
