// Stand-in for the IGAWorks / Adbrix Android plugin (IgaworksUnityAOS): analytics, LiveOps and coupon calls are written to the log only; nothing leaves the machine and every coupon check fails.
using UnityEngine;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public delegate void onReceiveDeeplinkData(string deeplink);
        public delegate void onLiveOpsCancelPopupBtnClick();
        public delegate void onLiveOpsPopupClick();
        public delegate void onSendCouponSucceed(string msg, int itemKey, string itemName, long quantity);
        public delegate void onSendCouponFailed(string msg);

        public enum CohortVariable
        {
            COHORT_1,
            COHORT_2,
            COHORT_3
        }

        /// <summary>
        /// Only OnSendCouponFailed is ever raised here; the real plugin raises these from the
        /// native side.
        /// </summary>
        public static onReceiveDeeplinkData OnReceiveDeeplinkData;
        public static onLiveOpsCancelPopupBtnClick OnLiveOpsCancelPopupBtnClick;
        public static onLiveOpsPopupClick OnLiveOpsPopupClick;
        public static onSendCouponSucceed OnSendCouponSucceed;
        public static onSendCouponFailed OnSendCouponFailed;

        private static void Log(string call)
        {
            Debug.Log("[IGAWorks] " + call);
        }

        public static void InitPlugin()
        {
            Log("InitPlugin");
        }

        public static class Common
        {
            public static void startApplication()
            {
                Log("startApplication");
            }

            public static void startSession()
            {
                Log("startSession");
            }

            public static void endSession()
            {
                Log("endSession");
            }

            public static void setUserId(string userId)
            {
                Log("setUserId " + userId);
            }
        }

        public static class Adbrix
        {
            public enum Currency
            {
                KR_KRW,
                US_USD,
                JP_JPY
            }

            public static void firstTimeExperience(string activityName)
            {
                Log("firstTimeExperience " + activityName);
            }

            public static void firstTimeExperience(string activityName, string param)
            {
                Log("firstTimeExperience " + activityName + " " + param);
            }

            public static void retention(string activityName)
            {
                Log("retention " + activityName);
            }

            public static void retention(string activityName, string param)
            {
                Log("retention " + activityName + " " + param);
            }

            public static void buy(string activityName)
            {
                Log("buy " + activityName);
            }

            public static void purchase(string orderId, string productId, string productName, double price, int quantity, Currency currency, string category)
            {
                Log("purchase " + orderId + " " + productId + " " + productName + " " + price + " x" + quantity + " " + currency + " " + category);
            }

            public static void setCustomCohort(CohortVariable cohortVariable, string cohort)
            {
                Log("setCustomCohort " + cohortVariable + " " + cohort);
            }
        }

        public static class LiveOps
        {
            public static void initialize()
            {
                Log("LiveOps.initialize");
            }

            public static void resume()
            {
                Log("LiveOps.resume");
            }

            public static void requestPopupResource()
            {
                Log("LiveOps.requestPopupResource");
            }

            public static void setNotificationIconStyle(string smallIcon, string largeIcon, string argb)
            {
                Log("LiveOps.setNotificationIconStyle " + smallIcon);
            }

            public static void setLiveOpsPopupEventListener()
            {
                Log("LiveOps.setLiveOpsPopupEventListener");
            }

            public static void showPopUp(string spaceKey)
            {
                Log("LiveOps.showPopUp " + spaceKey);
            }

            public static void enableService(bool enable)
            {
                Log("LiveOps.enableService " + enable);
            }
        }

        public static class Coupon
        {
            // No coupon server is reached, so every code is answered as failed.
            public static void checkCoupon(string coupon)
            {
                Log("Coupon.checkCoupon " + coupon);
                if (OnSendCouponFailed != null)
                {
                    OnSendCouponFailed("Coupon service is not available");
                }
            }
        }
    }
}
