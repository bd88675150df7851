/*
 * Records in-app purchase results in PlayerPrefs. "ADStatus" is set to 1 for permanent ad removal
 * or 2 for one week; the ad classes read it at their next Start.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPConfig : MonoBehaviour {
    public GameObject ui_ADBuyedWeek;
    public Text text_ADBuyWeekTime;
    public GameObject ui_ADBuyedPermanent1;
    public GameObject ui_BuyError;
    public GameObject ui_ConchStatus;
    public Text text_BuyError;
    public void Fulfill(Product product) {
        if (product != null) {
            switch (product.definition.id) {
                case "v1.0 Series Close AD Permanent":
                    break;
                case "Close AD A Week":
                    break;
                default:
                    break;
            }
        }
    }
    public void CloseADAWeek() {
        // If ads are already removed for good, only the confirmation panel is shown and no date is
        // stored.
        if (PlayerPrefs.GetInt("ADStatus", 0) == 1) {
            ui_ADBuyedWeek.SetActive(true);
        }
        else {
            DateTime nowTime = DateTime.Now;
            // The purchase moment is saved as a local-time string, and the panel shows the span
            // from today to seven days later.
            PlayerPrefs.SetString("ADBuyeDateTime", nowTime.ToString());
            ui_ADBuyedWeek.SetActive(true);
            text_ADBuyWeekTime.text = nowTime.ToShortDateString().ToString() + " - " + nowTime.AddDays(7).ToShortDateString().ToString();
            PlayerPrefs.SetInt("ADStatus", 2);
        }
    }
    public void CloseADPermanent() {
        PlayerPrefs.SetInt("ADStatus", 1); ui_ADBuyedPermanent1.SetActive(true);
    }
    public void ConchUnion() {
        // Sets ConchStatus to 1 unless it is already 2, so a status of 2 is never lowered.
        if (PlayerPrefs.GetInt("ConchStatus", 0) != 2) {
            PlayerPrefs.SetInt("ConchStatus", 1);
            ui_ConchStatus.SetActive(true);
        }
    }
    public void BuyFailed() {
        // Shows the stored "Message" text, or "Purchase failure" when none is stored.
        text_BuyError.text = PlayerPrefs.GetString("Message", "Purchase failure");
    }
}
