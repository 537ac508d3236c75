/*
 * Sets up AdMob on start with a banner pinned to the bottom centre, and shows an interstitial on
 * request.
 */
using UnityEngine;

public class Adscript : MonoBehaviour {
    void Start() {
        // Initialize Admob
        admob.Admob.Instance().initAdmob("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID", "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_CENTER, 0);
    }

    public void ShowInterstitial() {
        //Näytä interstitial adi
        if (admob.Admob.Instance().isInterstitialReady()) {
            admob.Admob.Instance().showInterstitial();
        }
    }
}
