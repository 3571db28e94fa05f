/*
 * Runs a rewarded video ad and pays out its reward, which is either a mana refill or doubled
 * battle loot depending on which button asked. When VIP is 0, Start subscribes to the shared video
 * instance's events and requests a first video. The mana button stays disabled until the loaded
 * event enables it. UserOptToWatchAd records the chosen reward and shows the video, or requests
 * one if none is ready. The rewarded event only sets a flag. The closed event pays out when that
 * flag is set, counts the watch in the ADWatch preference and requests the next video.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using GoogleMobileAds.Api;
public class AdmobGet : MonoBehaviour {
    public GameControl GameControl;
    public Text Report_Text;
    public isSettlement Settlement;
    public RewardBasedVideoAd rewardBasedVideo;
    [Header("【瑪娜補充】")]
    public _13_ManaTime ManaAdd;
    /// <summary>
    /// Set on each UserOptToWatchAd call and read when the video closes, so the most recent request
    /// picks the reward: true refills mana, false doubles the settlement loot.
    /// </summary>
    bool isMana;
    public Button ManaBtn;

    private void Awake() {
        if (PlayerPrefs.GetInt("VIP") == 0) {
            string appId = "YOUR_ADMOB_APP_ID";
            MobileAds.Initialize(appId);
        }
    }
    /// <summary>
    /// Only the rewarded event raises this flag. Each new request and each payout clears it, so a
    /// video closed before the reward fires pays nothing.
    /// </summary>
    bool prize = false;
    public void Start() {
        if (PlayerPrefs.GetInt("VIP") == 0) {
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            rewardBasedVideo.OnAdLoaded      += HandleRewardBasedVideoLoaded;            
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening      += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted      += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded     += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed       += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

            rewardBasedVideo = RewardBasedVideoAd.Instance;
            this.RequestRewardBasedVideo();
        }
    }
    /// <summary>
    /// The video is shared by every scene, so a destroyed component lets go of its handlers.
    /// </summary>
    private void OnDestroy() {
        if (rewardBasedVideo != null) {
            rewardBasedVideo.OnAdLoaded      -= HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening      -= HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted      -= HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded     -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed       -= HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
        }
    }
    private void RequestRewardBasedVideo() {
        if (PlayerPrefs.GetInt("VIP") == 0) {
            string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

            // Clearing the flag and disabling the mana button makes a new request start with no
            // pending reward and no clickable button, until the loaded handler enables it again.
            prize = false;
            ManaBtn.interactable = false;

            AdRequest request = new AdRequest.Builder().Build();
            this.rewardBasedVideo.LoadAd(request, adUnitId);
        }
    }
    public void UserOptToWatchAd(bool Mana) {
        isMana = Mana;
        // A VIP value of 999 skips the video and gives the reward straight away.
        if (PlayerPrefs.GetInt("VIP") == 999) {
            if (isMana) {
                ManaAdd.ManaAdd();
            } else {
                Settlement.WatchAD();
            }
        } else {
            // With no video ready, the press only starts a new request; the player has to press
            // again after it loads.
            if (this.rewardBasedVideo.IsLoaded()) {
                this.rewardBasedVideo.Show();
            } else {
                this.RequestRewardBasedVideo();
            }
        }
    }
    /// <summary>
    /// Requests again whenever no video is loaded, for any player whose VIP value is not 999. It
    /// does not check whether a request is already pending.
    /// </summary>
    public void checkingAD() {
        if (PlayerPrefs.GetInt("VIP") != 999) {
            if (!this.rewardBasedVideo.IsLoaded()) {
                Report_Text.text = "重新請求";
                this.RequestRewardBasedVideo();
            }
        }
    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
        Report_Text.text = "廣告請求成功";
        ManaBtn.interactable = true;
    }
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Report_Text.text = "廣告請求無法加載";
    }
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
        Report_Text.text = "顯示廣告時";
    }
    public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
        Report_Text.text = "廣告開始播放";
    }
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        Report_Text.text = "廣告關閉時";
        // The payout waits for the close event and depends on prize, so the rewarded event must
        // have fired earlier in the same showing.
        if (prize) {
            if (isMana) {
                ManaAdd.ManaAdd();
            } else {
                Settlement.WatchAD();
            }
            prize = false;

            // Each paid-out video adds one to ADWatch. Refresh_ADWatch then redraws the counter,
            // which it displays up to 35.
            PlayerPrefs.SetInt("ADWatch", PlayerPrefs.GetInt("ADWatch") + 1);
            GameControl.Refresh_ADWatch();
        }

        // The shown video is used up, so the button is disabled and another video is requested for
        // the next press.
        ManaBtn.interactable = false;
        this.RequestRewardBasedVideo();
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        Report_Text.text = "看完廣告獲得獎勵";
        prize = true;

    }
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        Report_Text.text = "廣告點擊導致用戶離開應用程序時調用";
    }
}
