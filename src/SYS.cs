/*
 * Switches scenes, toggles UI panels, decides whether a match is lost or won, and offers small
 * helpers for unit codes, radar range and reversed text. It works through the shared GOR
 * reference: GOR.ISE holds the database connection and reader that GameStatus queries, and GOR
 * supplies the game mode, player country IDs, and the full-screen blocker and result panels.
 * LoadMain always closes the GOR.ISE database before loading, while LoadMenu and GameQuit close it
 * only when passed 1. The two FullCol flags let one button press leave the blocker up once before
 * a later press hides it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using GoogleMobileAds;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api;
using TMPro;

public class SYS : MonoBehaviour
{
    public GOR GOR;
    public int iGameStatus;
    /// <summary>
    /// While nonzero, the matching button press only resets this flag instead of hiding
    /// GOR.goColFullScreen.
    /// </summary>
    public int iMsgColActive;
    public int iColActive;
    public GameObject ui_loading;
    public GameObject[] ui_mainButtomMenuGroup;
    public GameObject[] ui_mainButtomMenuChildGroup;
    #region 場景
    public void LoadMenu(int s) {
        // The loading overlay is shown before LoadScene, so it stays visible while the scene
        // changes.
        ui_loading.SetActive(true);
        if (s == 1) GOR.ISE.db.Close();
        SceneManager.LoadScene("Start");
    }
    public void LoadMain() {
        ui_loading.SetActive(true);
        GOR.ISE.db.Close();
        SceneManager.LoadScene("Main");
    }
    public void GameQuit(int s) {
        if (s == 1) GOR.ISE.db.Close();
        Application.Quit();
    }
    #endregion
    #region 畫面
    public void GSetTrue(GameObject GO) {
        GO.SetActive(true);
    }
    public void GSetFalse(GameObject GO) {
        GO.SetActive(false);
    }
    public void GSetActive(GameObject GO) {
        GO.SetActive(!GO.activeSelf);
    }
    public void GSetFalseALL(GameObject GO) {
        // Only direct children are deactivated; GO itself and deeper descendants keep their own
        // active flags.
        for (int i = 0; i < GO.transform.childCount; i++) {
            GameObject ui= GO.transform.GetChild(i).gameObject;
            ui.SetActive(false);
        }
    }

    public void MainButtomMenuGroup(GameObject GO) {
        int number = ui_mainButtomMenuGroup.Length;
        // Every panel in the group is hidden first, so GO ends up the only visible one, even when
        // GO is itself in the array.
        for (int i = 0; i < number; i++) {
            ui_mainButtomMenuGroup[i].SetActive(false);
        }
        GO.SetActive(true);
    }

    public void MainButtomMenuChildGroup(GameObject GO) {
        int number = ui_mainButtomMenuChildGroup.Length;
        for (int i = 0; i < number; i++) {
            ui_mainButtomMenuChildGroup[i].SetActive(false);
        }
        GO.SetActive(true);
    }
    #endregion
    #region 遊戲狀態
    //0:遊戲進行 1:Game Over 2:Game Win
    public void GameStatus() {
        if (GOR.iGameMode == 2) {
            iGameStatus = 0;
            // Mode 2 treats the first row of the country table as the player; the result of Read
            // is not checked.
            GOR.ISE.DBCR("SELECT CountryID,Alliance,Dominions FROM Country_Mode" + GOR.iGameMode + " limit 1");
            GOR.ISE.dbReader.Read();
            int iCountryID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
            int iAlliance = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Alliance"));
            int iDominions = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Dominions"));
            // Looks for any country that is not the player, not the player's overlord (Dominions)
            // and not the player's vassal. Finding none is a win: e.g. for player 3 with Dominions
            // 0, rows 3 and 5 (Dominions 3) are both excluded, so the status becomes 2.
            GOR.ISE.DBCR("SELECT CountryID FROM Country_Mode" + GOR.iGameMode + " Where CountryID!=" + iCountryID + " and CountryID!=" + iDominions + " and Dominions!=" + iCountryID + "  limit 1");
            if (!GOR.ISE.dbReader.Read()) {
                iGameStatus = 2;
            } else {
                if (iAlliance != 0) {
                    // Alliance 0 means no alliance, so this check is skipped. Otherwise the player
                    // also wins when no row has a different Alliance value.
                    GOR.ISE.DBCR("SELECT Alliance FROM Country_Mode" + GOR.iGameMode + " Where Alliance!=" + iAlliance + " limit 1");
                    if (!GOR.ISE.dbReader.Read()) {
                        iGameStatus = 2;
                    }
                }
            }
        } else {
            iGameStatus = 0;
            int iCountryID = 0;
            // Slot 0 holds the human player. If it is zero, the first nonzero ID in slots 1 to
            // iPlayerHSNumber is used, and iCountryID stays 0 when all of them are empty.
            if (GOR.iPlayerCountryID[0] != 0) {
                iCountryID = GOR.iPlayerCountryID[0];
            } else {
                for (int i = 1; i < GOR.CFR.iPlayerHSNumber + 1; i++) {
                    if (GOR.iPlayerCountryID[i] != 0) {
                        iCountryID = GOR.iPlayerCountryID[i];
                        break;
                    }
                }
            }

            GOR.ISE.DBCR("SELECT Alliance,Dominions FROM Country_Mode" + GOR.iGameMode + " Where CountryID=" + GOR.sqlYesPlayerCountryID);
            // No row for GOR.sqlYesPlayerCountryID means the player has no country left, so the
            // status becomes 1 (game over).
            if (GOR.ISE.dbReader.Read() == false) {
                iGameStatus = 1;
            } else {
                // In mode 3, Alliance and Dominions come from iCountryID's row; other modes read
                // them from the row found by the previous query.
                if (GOR.iGameMode == 3) {
                    GOR.ISE.DBCR("SELECT Alliance,Dominions FROM Country_Mode" + GOR.iGameMode + " Where CountryID=" + iCountryID);
                    GOR.ISE.dbReader.Read();
                }

                int iAlliance = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Alliance"));
                int iDominions = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Dominions"));

                GOR.ISE.DBCR("SELECT CountryID FROM Country_Mode" + GOR.iGameMode + " Where CountryID!=" + iCountryID + " and CountryID!=" + iDominions + " and Dominions!=" + iCountryID + "  limit 1");
                if (!GOR.ISE.dbReader.Read()) {
                    iGameStatus = 2;
                } else {
                    if (iAlliance != 0) {
                        GOR.ISE.DBCR("SELECT Alliance FROM Country_Mode" + GOR.iGameMode + " Where Alliance!=" + iAlliance + " limit 1");
                        if (!GOR.ISE.dbReader.Read()) {
                            iGameStatus = 2;
                        }
                    }
                }
            }
        }
        switch (iGameStatus) {
            case 1:
                // Game over clears the slot-0 country both in PlayerPrefs and in memory.
                PlayerPrefs.SetInt("PlayerCountryID0", 0);
                GOR.iPlayerCountryID[0] = 0;
                GOR.ui_gameOver.SetActive(true);
                GOR.goColFullScreen.SetActive(true);
                break;
            case 2:
                GOR.ui_gameWin.SetActive(true);
                GOR.goColFullScreen.SetActive(true);
                break;
            default:
                break;
        }
    }
    #endregion
    #region FullCol
    public void FullColSet(int x) { 
        // Any nonzero x sets the flag to 1.
        if (x==0) iMsgColActive = 0; 
        else iMsgColActive = 1;
    }
    public void MsgBtnFullColActive() {
        // With the flag at 1, the first press only resets it and the blocker stays; the next press
        // hides it.
        if (iMsgColActive == 0) GOR.goColFullScreen.SetActive(false); else iMsgColActive = 0;
    }
    public void BtnFullColActive() {
        if (iColActive == 0) GOR.goColFullScreen.SetActive(false); else iColActive = 0;
    }
    #endregion
    #region 常用功能
    //兵種縮寫
    public string sGetSer(string s) { 
        string sfinal=string.Empty;
        // Any unit name not listed falls through and returns an empty string.
        switch (s) {
            case "Army":sfinal = "A";break;
            case "Armor":sfinal = "R";break;
            case "Fighter":sfinal = "F";break;
            case "Warship":sfinal = "N";break;
            case "Submarine":sfinal = "S";break;
            case "Transport":sfinal = "T";break;
        }
        return sfinal;
    }

    //雷達範圍
    public void IniRangeRader(string s) {//原始範圍
        // rRange is the radar radius at scale 1. For example, Fighter gives 2.04 × 1.5 = 3.06 and
        // Army or Armor 1.02; unlisted units keep scale 1 and 2.04.
        float rRange = 2.04f, rSizeArmy = 0.5f, rSizeFighter = 1.5f, rSizeTransport = 1.5f;
        if (s == "Army" || s == "Armor") {
            GOR.sp_rangeRader.transform.localScale = new Vector3(rSizeArmy, rSizeArmy, 1);
            GOR.fRadeRange = rRange * rSizeArmy;
        }else if (s == "Fighter") {
            GOR.sp_rangeRader.transform.localScale = new Vector3(rSizeFighter, rSizeFighter, 1);
            GOR.fRadeRange = rRange * rSizeFighter;
        }else if (s == "Transport") {
            GOR.sp_rangeRader.transform.localScale = new Vector3(rSizeTransport, rSizeTransport, 1);
            GOR.fRadeRange = rRange * rSizeTransport;
        }else {
            GOR.sp_rangeRader.transform.localScale = new Vector3(1, 1, 1);
            GOR.fRadeRange = rRange;
        }
    }

    public string GetReversal(int iL, string input) {
        string result=input;
        // Characters are reversed one UTF-16 unit at a time, so "abc" becomes "cba"; any other iL
        // returns the input unchanged.
        if (iL==7 || iL == 15) {//阿拉伯對語言字倒數
            result = string.Empty;
            for (int i = input.Length - 1; i >= 0; i--) {
                result += input[i];
            }
        }
        return result;
    }
    #endregion
}
