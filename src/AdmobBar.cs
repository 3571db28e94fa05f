/*
 * Shows a bottom banner ad only for players whose VIP preference is 0. Awake initializes the ads
 * SDK. OpenBanner(true) builds a new banner view and requests an ad for it, and OpenBanner(false)
 * destroys the current view.
 */
using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;
public class AdmobBar : MonoBehaviour {
    private BannerView bannerView;
    private void Awake() {
        // Any VIP value other than 0 leaves the SDK uninitialized, and the other methods then make
        // no ad calls either.
        if (PlayerPrefs.GetInt("VIP") == 0) {
            string appId = "YOUR_ADMOB_APP_ID";//AppID
            MobileAds.Initialize(appId);
        }
    }
    private void RequsetBanner() {
        if (PlayerPrefs.GetInt("VIP") == 0) {
            string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
            if (bannerView != null) bannerView.Destroy();
            bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }
    /// <summary>
    /// Opening again without closing first destroys the earlier view before replacing it.
    /// </summary>
    public void OpenBanner(bool Open) {
        if (PlayerPrefs.GetInt("VIP") == 0) {
            if (Open) {
                RequsetBanner();
            } else {
                bannerView.Destroy();
            }
        }
    }
}
