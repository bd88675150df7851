/*
 * Shows Google Mobile Ads interstitials and rewarded videos, and falls back to Unity Ads through
 * GOR.ADU when no interstitial is ready. Start reads the ad-removal flag, initializes the SDK and
 * preloads one ad of each kind. A rewarded video credits the player's country 15000 money when it
 * completes or 1000 when it fails to load. Each of those outcomes shows a result panel and then
 * calls GOR.IniMain.IniDataPlay.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
public class ADGoogle : MonoBehaviour {
    public GOR GOR;
    /// <summary>
    /// Copied once from PlayerPrefs "ADStatus" in Start and never written here. IAPConfig stores 1
    /// or 2 after a purchase, and only 0 lets interstitials load or show, so a purchase takes
    /// effect at the next Start.
    /// </summary>
    private int ADStatus;
    // interstitial
    public InterstitialAd interstitial;
    private AdRequest requestVideo;


    // rewarded video
    private AdRequest requestRewardedVideo;
    public RewardBasedVideoAd rewardBasedVideo;
    private string appId = "YOUR_ADMOB_APP_ID";
    private string adUnitIdInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    private string adUnitIdRewardedVideo = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
    private void Start() {
        ADStatus = PlayerPrefs.GetInt("ADStatus", 0);
        MobileAds.Initialize(appId);
        RequestInterstitial();
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();
    }
    public void RequestInterstitial() {
        // When ADStatus is not 0 no interstitial is created, so interstitial stays null; ShowAD
        // tests ADStatus first so that IsLoaded is never called on it.
        if (ADStatus == 0) {
            interstitial = new InterstitialAd(adUnitIdInterstitial);
            requestVideo = new AdRequest.Builder().Build();
            interstitial.LoadAd(requestVideo);
        }
    }

    public void ShowAD() {
        if (ADStatus == 0 && interstitial.IsLoaded()) {
            interstitial.Show();
            // The close handler goes on the ad object that was just shown; HandleOnAdClosed then
            // builds a new InterstitialAd, which is subscribed when it is shown in turn.
            interstitial.OnAdClosed += HandleOnAdClosed;
        }
        else if (UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.IsReady("video")) {
            GOR.ADU.Showad();
        }
    }
    public void HandleOnAdClosed(object sender, EventArgs args) {
        RequestInterstitial();
    }

    public void RequestRewardBasedVideo() {
        requestRewardedVideo = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(requestRewardedVideo, adUnitIdRewardedVideo);
    }

    public void ShowRewardAD() {
        if (rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
            // RewardBasedVideoAd.Instance is one shared object, so each handler is removed before
            // it is added; this keeps one subscription per handler however often this method runs.
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        }
        // The reward button is hidden even when no video was loaded and nothing was shown.
        GOR.goRewardedADBtn.SetActive(false);
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        // Full reward: adds 15000 to Money for the player's country in the current mode's table,
        // then shows panel 1 and hides panel 0.
        GOR.ISE.DBCN("UPDATE Country_Mode" + GOR.iGameMode + " SET Money = Money+15000 where CountryID = " + GOR.iPlayerCountryID[0]);
        GOR.ui_PanelText.SetActive(true);
        GOR.GUITextGroup.goTextPanelAD[1].SetActive(true);
        GOR.GUITextGroup.goTextPanelAD[0].SetActive(false);
        GOR.IniMain.IniDataPlay();
    }
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        // Failed-load consolation of 1000, shown with panel 0 instead of panel 1.
        GOR.ISE.DBCN("UPDATE Country_Mode" + GOR.iGameMode + " SET Money = Money+1000 where CountryID = " + GOR.iPlayerCountryID[0]);
        GOR.GUITextGroup.goTextPanelAD[0].SetActive(true);
        GOR.GUITextGroup.goTextPanelAD[1].SetActive(false);
        GOR.ui_PanelText.SetActive(true);
        GOR.IniMain.IniDataPlay();
    }
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        // Loads the next video as soon as this one closes; a failure of that reload pays nothing.
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        RequestRewardBasedVideo();
    }
}
