// Stand-in for the Percent SDK's CrossPromotion component: cross-promotion ads (printed, counted
// as shown), the privacy window (printed) and the "extra data" of the publisher's remote settings,
// read from the GAME_SDK_SETTINGS file (see SJ/SdkSettings.cs) half a second after Start, as if
// fetched; then onLoadData is raised. `instance` is the live component; one is made (kept across
// scene loads) when none exists.
using System.Collections;
using Boomlagoon.JSON;
using UnityEngine;

namespace Percent
{
    public class CrossPromotion : MonoBehaviour
    {
        public delegate void OnLoadDataDelegate(bool isSuccess);

        private static CrossPromotion sInstance;

        public static CrossPromotion instance
        {
            get
            {
                if (sInstance == null) new GameObject("CrossPromotion").AddComponent<CrossPromotion>();
                return sInstance;
            }
        }

        public event OnLoadDataDelegate onLoadData;

        /// The settings file's "extraData" object once loaded; null when there is none.
        public static JSONObject ExtraData { get; private set; }

        /// Number of cross-promotion ads shown.
        public static int AdsShown { get; private set; }

        void Awake()
        {
            sInstance = this;
            DontDestroyOnLoad(gameObject);
        }

        void Start() { StartCoroutine(LoadData()); }

        private IEnumerator LoadData()
        {
            yield return new WaitForSecondsRealtime(0.5f);
            ExtraData = JSONObject.Parse(SdkSettings.ExtraData());
            Debug.Log("CrossPromotion: extra data " + (ExtraData != null ? ExtraData.ToString() : "none"));
            if (onLoadData != null) onLoadData(ExtraData != null);
        }

        public static void showAds(bool value)
        {
            if (!value) return;
            AdsShown++;
            Debug.Log("CrossPromotion.showAds: cross-promotion ad shown");
        }

        public static void addShowAdsToQueue()
        {
            Debug.Log("CrossPromotion.addShowAdsToQueue: queued");
            showAds(true);
        }

        public static void showPrivacyWindow(bool value)
        {
            Debug.Log("CrossPromotion.showPrivacyWindow(" + value + ")");
        }
    }
}
