/*
 * Shows a rank-up popup with the trophy sprite for the player's current rank, and tells whether a
 * rank change crosses into a higher trophy tier.
 */
using UnityEngine;

public class GotchaUpPopup : MonoBehaviour
{
    public GameObject goRootWindow;

    public UILabel labInfoTxt;

    public UISprite sprGradeTrophy;

    public int beforeRank;
    public int currentRank;

    public void ShowPopup()
    {
        labInfoTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_RankUp(2);
        string[] names = new string[8] { "pico_bronze1", "pico_bronze2", "pico_silver1", "pico_silver2", "pico_goldrank1", "pico_goldrank2", "pico_bossFisher", "pico_crazyman" };
        int Rank = Player.Instance().Rank;
        int LvInfo = 0;

        // Five ranks share a sprite, and ranks 39 and up use the last one. Example: rank 12 gives
        // 12 / 5 = 2, "pico_silver1".
        if (Rank < 39)
        {
            LvInfo = Rank / 5;
        }
        else
        {
            LvInfo = 7;
        }
        sprGradeTrophy.spriteName = names[LvInfo];
        sprGradeTrophy.MakePixelPerfect();

        this.gameObject.SetActive(true);
        goRootWindow.SetActive(true);

        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
    }

    public void ClosePopup()
    {
        goRootWindow.SetActive(false);
        this.gameObject.SetActive(false);

        // Closing hands control back to popup_control.AfterRankUp.
        RF2UI_Control.instance().popup_control.AfterRankUp();
    }

    public void OnClickClose()
    {
        ClosePopup();
    }

    /// <summary>
    /// True when currentRank falls in a higher five-rank tier than beforeRank, with both tiers
    /// capped at 4, so any change among ranks 20 and up returns false. Example: 9 to 10 gives tiers
    /// 1 and 2, true.
    /// </summary>
    public bool IsGotchaUp()
    {
        int beforeLv = beforeRank / 5;
        int currentLv = currentRank / 5;

        if (beforeLv >= 4)
        {
            beforeLv = 4;
        }

        if (currentLv >= 4)
        {
            currentLv = 4;
        }

        return currentLv > beforeLv;
    }
}
