// Stand-ins for the Unity Ads service and the AdMob plugin (neither is the real service): they keep
// what they were told, print one line when they show something, and show no real ads.
using System;

namespace UnityEngine.Advertisements {
    public static class Advertisement {
        internal static float showingUntil;

        public static int adsShown { get; internal set; }

        /// <summary>
        /// The service is up one second of engine time after the engine starts.
        /// </summary>
        public static bool isInitialized {
            get { return Time.time >= 1f; }
        }

        public static bool isShowing {
            get { return Time.time < showingUntil; }
        }

        public static bool IsReady() {
            return isInitialized;
        }

        /// <summary>
        /// Plays a video of 5 seconds.
        /// </summary>
        public static void Show() {
            showingUntil = Time.time + 5f;
            adsShown++;
            Console.WriteLine("Unity Ads stand-in: showing a 5 s video ad");
        }
    }
}

namespace admob {
    public enum AdSize {
        Banner
    }

    public enum AdPosition {
        BOTTOM_CENTER
    }

    public class Admob {
        internal static Admob instance;
        private bool interstitialLoaded;

        public AdPosition? bannerPosition { get; private set; }
        public int interstitialsShown { get; private set; }

        public static Admob Instance() {
            if (instance == null) {
                instance = new Admob();
            }
            return instance;
        }

        /// <summary>
        /// An interstitial counts as loaded once initialised.
        /// </summary>
        public void initAdmob(string bannerId, string interstitialId) {
            interstitialLoaded = true;
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY) {
            bannerPosition = position;
            Console.WriteLine("AdMob stand-in: showing a " + size + " banner at " + position);
        }

        public bool isInterstitialReady() {
            return interstitialLoaded;
        }

        /// <summary>
        /// Shows the loaded interstitial and uses it up.
        /// </summary>
        public void showInterstitial() {
            if (interstitialLoaded) {
                interstitialLoaded = false;
                interstitialsShown++;
                Console.WriteLine("AdMob stand-in: showing an interstitial");
            }
        }
    }
}
