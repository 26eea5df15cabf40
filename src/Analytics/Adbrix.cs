/*
 * Wraps the Android analytics and LiveOps plugin in a singleton that survives scene loads. Awake
 * initialises the plugin and reports application start. Start opens a session and registers the
 * deep-link, LiveOps popup and coupon callbacks, and OnApplicationPause closes and reopens the
 * session as the app moves between background and foreground. The game calls the public methods to
 * set the user, submit coupons, show LiveOps popups and report first-time, retention, purchase,
 * buy and cohort events. Coupon results arrive through the callbacks and are shown as general
 * popups.
 */
using System;
using UnityEngine;
namespace Analytics
{

    public sealed class Adbrix : MonoSingleton<Adbrix> {

        public static bool isUseIgaworksRewardServer;

        public Adbrix() { }

        public static string appKeyIOS = "YOUR_IOS_APP_KEY";
        public static string hashKeyIOS = "YOUR_IOS_HASH_KEY";
        /// <summary>
        /// Write-only. Assigning the user ID registers it with the plugin, then initialises LiveOps
        /// and requests popup resources, so LiveOps setup happens only once a user is set.
        /// </summary>
        public string UserID
        {
            set
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setUserId(value);
                IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.initialize();
                IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
                IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.setNotificationIconStyle("ic_statusbar", null, "00000000");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
            }
        }

        private void Awake()
        {
            // Keeps this object alive across scene loads so the session and callback handling
            // persists.
            UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object)this.gameObject);

            // The plugin is initialised before any other plugin call, including the session start
            // in Start.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();
        }


        private void Start()
        {

            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
            // Handlers are assigned with "=", so each registration replaces the previous delegate
            // rather than adding to it.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnReceiveDeeplinkData = new IgaworksUnityAOS.IgaworksUnityPluginAOS.onReceiveDeeplinkData(mOnReceiveDeeplinkData);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.setLiveOpsPopupEventListener();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnLiveOpsCancelPopupBtnClick = new IgaworksUnityAOS.IgaworksUnityPluginAOS.onLiveOpsCancelPopupBtnClick(mOnLiveOpsPopupCancel);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnLiveOpsPopupClick = new IgaworksUnityAOS.IgaworksUnityPluginAOS.onLiveOpsPopupClick(mOnLiveOpsPopupClick);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnSendCouponSucceed = new IgaworksUnityAOS.IgaworksUnityPluginAOS.onSendCouponSucceed(mOnSendCouponSucceed);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnSendCouponFailed = new IgaworksUnityAOS.IgaworksUnityPluginAOS.onSendCouponFailed(mOnSendCouponFailed);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.setLiveOpsPopupEventListener();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnLiveOpsCancelPopupBtnClick = new IgaworksUnityAOS.IgaworksUnityPluginAOS.onLiveOpsCancelPopupBtnClick(mOnLiveOpsPopupCancel);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.OnLiveOpsPopupClick = new IgaworksUnityAOS.IgaworksUnityPluginAOS.onLiveOpsPopupClick(mOnLiveOpsPopupClick);
        }
        public void OpenLivePopup()
        {
            // Shows the LiveOps popup registered under this key.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.showPopUp("test_popup");
        }

        private void mOnLiveOpsPopupCancel()
        {
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ PopupCancel :::: call");
        }
        private void mOnLiveOpsPopupClick()
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!! PopupClick :::: call");
        }
        private void mOnReceiveDeeplinkData(string deeplink)
        {
            Debug.Log("deep link data:" + deeplink);
        }

        /// <summary>
        /// Sessions follow the foreground: pausing ends the session, and resuming starts a new one
        /// and resumes LiveOps.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                Debug.Log("go to Background");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
            }
            else
            {
                Debug.Log("go to Foreground");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
                IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.resume();
            }
        }

        //게임 종료
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Debug.Log("Adbrix OnDestroy");
        }

        public void CheckCoupon(string cvalue)
        {
            // Hyphens and spaces are stripped before submission, e.g. "AB12-CD34 EF" is sent as
            // "AB12CD34EF". The result arrives through the coupon callbacks.
            cvalue = cvalue.Replace("-", string.Empty);
            cvalue = cvalue.Replace(" ", string.Empty);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Coupon.checkCoupon(cvalue);
        }
        private void mOnSendCouponSucceed(string msg, int itemKey, string itemName, long quantity)
        {
            // Success shows general popup 10110 with an OK button; the item key, name and quantity
            // are only logged.
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10110, RF2UI_Popup_Control.PopupType.PB_OK);
            Debug.Log("msg:" + msg+ " itemKey:"+itemKey+ " itemname:"+itemName+ " quan:"+quantity);
        }

        private void mOnSendCouponFailed(string msg)
        {
            Debug.Log("msg:" + msg);
            // Failure shows general popup 10111; the message is only logged.
            RF2UI_Control.instance().popup_control.ShowGeneralPopup(10111, RF2UI_Popup_Control.PopupType.PB_OK);
        }

        private void HandleIgaworksCouponValidationDidComplete(string result)
        {
            // result is comma-separated with the status first. "1,..." shows the success popup
            // 10110, and any other number shows 10111; int.Parse throws if the first field is not
            // a number.
            string[] resultArray = result.Split(new char[] { ',' });
            int status = int.Parse(resultArray[0]);

            if (status == 1)
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(10110, RF2UI_Popup_Control.PopupType.PB_OK);
            }
            else
            {
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(10111, RF2UI_Popup_Control.PopupType.PB_OK);
            }
        }

        public void ADSetCallbackHandler(string gameOjbectName)
        {
        }

        public void AdbrixFirstTimeExperience(string activityName)
        {
            // Both overloads forward the activity name, with or without an extra parameter string.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName);
        }

        public void AdbrixFirstTimeExperience(string activityName, string param)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName, param);
        }

        public void AdbrixRetention(string activityName)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(activityName);
        }

        public void AdbrixRetention(string activityName, string param)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(activityName, param);
        }


        public void AdbrixPurchase(int productID)
        {
            // The order ID is "oid_", the user index, "_" and the current UTC time in
            // milliseconds.
            string orderId = "oid_" + GlobalData.Instance().UserIndexID.ToString() + "_"
                + GotchaUI.UtcNowMilliseconds.ToString();
            // Price and name are read from RechargePurchase, so that purchase state must be set
            // before this is called.
            int buyPrice = RechargePurchase.Instance.miBuyPrice;
            
            string productName = RechargePurchase.Instance.msBuyName;


            
            
            string[] ksProductNameArray = {"rivalfishing_google_100","rivalfishing_google_200","rivalfishing_google_600",
                "rivalfishing_google_1000","rivalfishing_google_2000","rivalfishing_google_member30","rivalfishing_google_member7"
                , "rivalfishing_google_specialpack"};
            
            string[] ksGoogleBucksNameArray = { "200_벅스","400_벅스", "1200_벅스 ",
                "2000_벅스","4000_벅스","멥버십_30일","멥버십_7일","스페셜패키지_" };
            
            string itemName = string.Empty;
            string itemNameForSearch = string.Empty;
            string itemCategory = string.Empty;
            // IDs 1–7 index both arrays at productID - 1. IDs 1–5 are reported as bucks and 6–7 as
            // membership, e.g. productID 6 gives the member30 entry.
            if(productID < 8)
            {
                itemName = ksProductNameArray[productID - 1];
                itemNameForSearch = ksGoogleBucksNameArray[productID - 1];
                itemCategory = productID<6 ? "bucks" : "membership";
            }
            else //특별패키지
            {
                // Any other ID is treated as a special package numbered from 1001. For example,
                // 1002 gives type 1, an item name ending "_specialpack_1", and a search name
                // ending "6_10", because the range runs from type*5+1 to type*5+5.
                int type = productID - 1001;
                itemName = ksProductNameArray[7]+ "_" + type.ToString();
                itemNameForSearch = ksGoogleBucksNameArray[7] + (type*5 + 1).ToString() + "_" + (type * 5 + 5).ToString();
                itemCategory = "special_package";
            }

            // Reported as a quantity of one, priced in Korean won.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase(orderId, itemName, itemNameForSearch, buyPrice, 1,
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, itemCategory);
        }

        public void AdbrixBuy(string activityName)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy(activityName);
        }

        public void AdbrixSetCustomCohort(int customCohortType, string activityName)
        {
            // The integer is cast straight to the plugin's cohort enum, so callers pass the enum's
            // numeric value.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable customCohorType = (IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable) (0 + customCohortType);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.setCustomCohort(customCohorType, activityName);
        }
        
        public void AdbrixPushEnable(bool val)
        {
            // Turns the LiveOps push service on or off.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.enableService(val);
        }
        
        public void ShowNotice()
        {
            // Shows the LiveOps popup registered under the notice key.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.showPopUp("fishing_rivals_notice");
        }
    }
}
