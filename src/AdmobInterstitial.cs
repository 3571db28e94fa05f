/*
 * Keeps an interstitial ad loaded for players whose VIP preference is 0 and shows it on request.
 * Start creates the ad and loads it. Every load also starts an 8-second check that loads again if
 * nothing has arrived, so retries continue until an ad is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GoogleMobileAds.Api;
using UnityEngine.UI;

public class AdmobInterstitial : MonoBehaviour {
    private void Awake() {
        if (PlayerPrefs.GetInt("VIP") == 0) {
            string appId = "YOUR_ADMOB_APP_ID";//AppID
            MobileAds.Initialize(appId);
        }
    }
    public InterstitialAd MyAd;
    void Start() {
        if (PlayerPrefs.GetInt("VIP") == 0) {
            string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
            MyAd = new InterstitialAd(adUnitId);
            LoadAd();
        }
    }
    public void LoadAd() {
        AdRequest Ad = new AdRequest.Builder().Build();
        MyAd.LoadAd(Ad);
        StartCoroutine(RRR());
    }
    IEnumerator RRR() {
        yield return new WaitForSeconds(8f);
        if (!MyAd.IsLoaded()) {
            LoadAd();
        }
    }
    public void ShowAd() {
        if (PlayerPrefs.GetInt("VIP") == 0) {
            if (MyAd.IsLoaded()) {
                MyAd.Show();
                // After a showing, the same 8-second check reloads the ad if it no longer reports
                // loaded.
                StartCoroutine(RRR());
            } else {
                LoadAd();
            }
        }
    }
}
