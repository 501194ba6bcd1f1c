// Stand-in for the Unity Ads service (UnityEngine.Advertisements), only what ShowInterstitialAds
// calls: there is no ad network here, so an ad shown is announced on standard output and counted.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int shownCount { get; internal set; }

        public static void Show()
        {
            shownCount++;
            Console.WriteLine("[ad] interstitial shown");
        }
    }
}
