/*
 * Handles observer mode. ObserveIni hides the player-only UI: flags, money, headquarters and map
 * buttons, and the first four bottom menu buttons. ObserveUIData saves the current map position
 * for game mode 2.
 */
using UnityEngine;
using UnityEngine.UI;
public class Observe : MonoBehaviour {
    public GOR GOR;
    public GameObject ui_flag;
    public GameObject ui_flagAlliance;
    public GameObject ui_textMoney;
    public GameObject ui_textCountry;
    public GameObject ui_btnHeadquarters;
    public Image img_btnGlobalMap;
    public GameObject ui_btnMapCi;
    public GameObject[] ui_btnBottomMenu;
    public GameObject[] ui_GlobalMap;
    public GameObject ui_Menu;
    public GameObject ui_btnBottomOBSStop;
    public GameObject ui_MsgObserve;
    public GameObject ui_GlobalMapFlag;
    public Text text_OBSPclicy;
    public Text text_OBSDate;
    public void ObserveIni() {
        ui_flag.SetActive(false);
        ui_flagAlliance.SetActive(false);
        ui_textMoney.SetActive(false);
        ui_btnHeadquarters.SetActive(false);
        ui_btnMapCi.SetActive(false);
        // Only the first four entries of ui_btnBottomMenu are hidden; any further ones keep their
        // state.
        for (int i = 0; i < 4; i++) {
            ui_btnBottomMenu[i].SetActive(false);
        }
        ui_textCountry.SetActive(true);
    }
    public void ObserveUIData() {
        if (GOR.iGameMode == 2) {
            // Writes GOR.MAP.fMapX and fMapY to the System row of mode 2, the only mode for which
            // the position is saved.
            GOR.ISE.DBCN("UPDATE System SET x_axis =  " + (GOR.MAP.fMapX) + ",y_axis= " + (GOR.MAP.fMapY) + " where ModeID = 2");
        }
    }
}
