/*
 * Plays Unity Ads videos and decides between Unity Ads and Google ads (GOR.ADG) for each request.
 * For rewarded ads, ShowRewardedADBtn tries Unity Ads first when iBtnADTpye is 12 and Google first
 * for any other value, and falls back to the other provider. HandleShowResult pays the same
 * amounts as the Google handlers: 15000 when finished, 1000 when failed, nothing when skipped. It
 * refreshes play data after every result.
 */
using UnityEngine;
using UnityEngine.UI;
public class ADUnity : MonoBehaviour {
    public GOR GOR;
    public int iBtnADTpye;
    private int ADStatus;
    private UnityEngine.Advertisements.ShowOptions options;
    private string gameId = "YOUR_UNITY_ADS_GAME_ID";
    private void Start() {
        ADStatus = PlayerPrefs.GetInt("ADStatus", 0);
        if (UnityEngine.Advertisements.Advertisement.isSupported) {
            // The second argument turns test mode off. On unsupported platforms Initialize is
            // skipped, so isInitialized checks below stay false.
            UnityEngine.Advertisements.Advertisement.Initialize(gameId, false);
        }
    }

    public void ShowRewardedADBtn() {
        if (iBtnADTpye == 12) {
            if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")) {
                ShowRewardedAD();
            }
            else {
                GOR.ADG.ShowRewardAD();
            }
        }
        else {
            if (GOR.ADG.rewardBasedVideo.IsLoaded()) {
                GOR.ADG.ShowRewardAD();
            }
            else {
                // Falls back even when Unity Ads is not ready; ShowRewardedAD checks readiness
                // itself and still hides the button.
                ShowRewardedAD();
            }
        }
    }
    public void Showad() {
        // Only this class's own copy of ADStatus, read in Start, is checked; ShowAD on the Google
        // side checks its copy again.
        if (ADStatus == 0) {
            if (UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.IsReady("video")) {
                UnityEngine.Advertisements.Advertisement.Show("video");
            } else if (GOR.ADG.interstitial.IsLoaded()) {
                GOR.ADG.ShowAD();
            }
        }
    }
    public void ShowRewardedAD() {
        if (UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")) {
            options = new UnityEngine.Advertisements.ShowOptions();
            // HandleShowResult is the only place rewards are paid for Unity Ads.
            options.resultCallback = HandleShowResult;
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
        }
        GOR.goRewardedADBtn.SetActive(false);
    }
    public void HandleShowResult(UnityEngine.Advertisements.ShowResult result) {
        switch (result) {
            case UnityEngine.Advertisements.ShowResult.Finished:
                GOR.ISE.DBCN("UPDATE Country_Mode" + GOR.iGameMode + " SET Money = Money+15000 where CountryID = " + GOR.iPlayerCountryID[0]);
                GOR.ui_PanelText.SetActive(true);
                GOR.GUITextGroup.goTextPanelAD[1].SetActive(true);
                GOR.GUITextGroup.goTextPanelAD[0].SetActive(false);
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                GOR.ISE.DBCN("UPDATE Country_Mode" + GOR.iGameMode + " SET Money = Money+1000 where CountryID = " + GOR.iPlayerCountryID[0]);
                GOR.GUITextGroup.goTextPanelAD[0].SetActive(true);
                GOR.GUITextGroup.goTextPanelAD[1].SetActive(false);
                GOR.ui_PanelText.SetActive(true);
                break;
            default:
                break;
        }
        // Runs for every result, Skipped included, so play data is refreshed even when nothing was
        // paid.
        GOR.IniMain.IniDataPlay();
    }
}
