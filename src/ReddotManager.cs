using UnityEngine;

/// <summary>
/// Shows the red notification dots on the lobby and battle menu buttons: on the gotcha buttons
/// while a free draw or a bonus box is waiting, on the inventory buttons while a rod or line can
/// be upgraded.
/// </summary>
public class ReddotManager : MonoSingleton<ReddotManager>
{
    /// <summary>
    /// UTC milliseconds at which the next free normal / special draw opens; the server sends them
    /// with every gotcha result. Zero means a free draw is open.
    /// </summary>
    public long normalGotchaTime;
    public long specialGotchaTime;

    public GameObject[] gotchaRedDots = new GameObject[0];
    public GameObject[] invenRedDots = new GameObject[0];

    /// <summary>
    /// Runs once the login data has arrived: both dots are worked out from the current state.
    /// </summary>
    public void Init()
    {
        SetRedDot(GotchaUI.UtcNowMilliseconds);
        SetInvenRedDot();
    }

    public void SetRedDot(long now)
    {
        bool freeDraw = normalGotchaTime <= now || specialGotchaTime <= now;
        bool bonusBox = (int)Player.Instance().GaPoint >= GotchaUI.GotchaGaPoint;
        SetActive(gotchaRedDots, freeDraw || bonusBox);
    }

    /// <summary>
    /// Refreshes the inventory's cached upgrade flags, which the shop reads right after this.
    /// </summary>
    public void SetInvenRedDot()
    {
        SetActive(invenRedDots, Player.Instance().Inventory.CheckCanUpgrade());
    }

    void SetActive(GameObject[] dots, bool show)
    {
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i].SetActive(show);
        }
    }
}
