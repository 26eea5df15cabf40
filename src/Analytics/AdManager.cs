using UnityEngine;

namespace Analytics
{
    /// <summary>
    /// Video ads for the free gotcha draw and the free-bucks reward. The server sends the ad
    /// status, the wait between ads and the bucks an ad pays (request 2020). No ad network is
    /// linked in this build, so no ad is ever loaded and a shown ad answers not completed.
    /// </summary>
    public sealed class AdManager : MonoSingleton<AdManager>
    {
        public int ADRewardValue;

        public int adStatus;
        public int adTime;

        public void SetAdStatus(int status, int time)
        {
            adStatus = status;
            adTime = time;
        }

        /// <summary>
        /// True only when an ad has been loaded. Nothing loads ads in this build, so it is never
        /// ready, whether or not the server's ad status is checked too.
        /// </summary>
        public bool GetIsReady(bool checkStatus)
        {
            return false;
        }

        /// <summary>
        /// Reports the ad as not watched to the gotcha screen, which then re-enables its button.
        /// </summary>
        public void ShowAd(AdType type)
        {
            Debug.Log("AdManager: no " + type + " ad to show");
            if (GotchaUI.Instance != null)
            {
                GotchaUI.Instance.AfterShowAd(false);
            }
        }
    }
}
