/*
 * Appends digits pressed on a button pad to a text field and, when the whole text equals one of
 * three fixed codes, changes saved game data and reloads the Start scene. ModeChangeObserve copies
 * one mode's date and Country, Map and MapArmy tables over another mode through GOR.ISE, then
 * closes the database before the scene load.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class CFS : MonoBehaviour
{
    public GOR GOR;

    public GameObject btnPassWord;
    public Text text_pass;

    public void ShowPassBtn()
    {
        // Flips both objects' visibility and empties the text, so each entry starts from nothing.
        btnPassWord.SetActive(!btnPassWord.activeSelf);
        text_pass.gameObject.SetActive(!text_pass.gameObject.activeSelf);
        text_pass.text = string.Empty;
    }
    public void SystemClick(int i)
    {
        // Digits pile up without limit and must equal a code exactly; only ShowPassBtn clears a
        // wrong entry.
        text_pass.text += i;
        switch (text_pass.text)
        {
            case "191403":
                if (GOR.iGameMode!=2)
                {
                    // Overwrites mode 2 with the current mode, e.g. mode 0 calls
                    // ModeChangeObserve(2, 0).
                    ModeChangeObserve(2, GOR.iGameMode);
                }
                break;

            case "419103":
                if (GOR.iGameMode != 2)
                {
                    ModeChangeObserve(GOR.iGameMode, 2);
                }
                break;

            case "14150101":
                PlayerPrefs.SetInt("FColonialManage", 1);
                GOR.ISE.db.Close();
                SceneManager.LoadScene("Start");
                break;
        }
    }

    /// <summary>
    /// iData is the mode overwritten and iGoTo the source, since SqlCopy empties its first table
    /// and refills it from the second.
    /// </summary>
    void ModeChangeObserve(int iData,int iGoTo)
    {
        GOR.goUILoading.SetActive(true);
        string sqlP = string.Empty;
        switch (iData)
        {
            case 2:
                GOR.ISE.DBCS("SELECT strftime('%Y-%m-%d',Date) as DD FROM System where ModeID =" + iGoTo);
                sqlP = Convert.ToString(GOR.ISE.sqlObj);
                // Only mode 2's row also gets PlayerCountryID reset to 0.
                GOR.ISE.DBCN("UPDATE System SET Date=date('"+ sqlP + "'),PlayerAllianceCredit = 3,PlayerCountryID = 0 where ModeID =" + iData);
                break;

            default:
                GOR.ISE.DBCS("SELECT strftime('%Y-%m-%d',Date) as DD FROM System where ModeID =" + iGoTo);
                sqlP = Convert.ToString(GOR.ISE.sqlObj);
                GOR.ISE.DBCN("UPDATE System SET Date=date('" + sqlP + "'),PlayerAllianceCredit = 3 where ModeID =" + iData);
                break;
        }
        GOR.ISE.SqlCopy("Country_Mode" + iData, "Country_Mode" + iGoTo);
        GOR.ISE.SqlCopy("Map_Mode" + iData, "Map_Mode" + iGoTo);
        GOR.ISE.SqlCopy("MapArmy_Mode" + iData, "MapArmy_Mode" + iGoTo);
        GOR.ISE.db.Close();
        SceneManager.LoadScene("Start");
    }
}
