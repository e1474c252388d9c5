// Stand-in for the Heyzap ad service, which is not rebuilt: no ad is fetched or shown. Starting the
// service and showing an interstitial are written to the player log, and the display listener is
// told that the ad showed and hid, as the service would tell it.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int flags) { Debug.Log("Heyzap: started for " + publisherId); }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void show()
        {
            Debug.Log("Heyzap: interstitial ad shown");
            if (listener == null) return;
            listener("show", "default");
            listener("hide", "default");
        }
    }
}
