/*
 * Runs the economic policy panel for the player's country, reading and writing the Country_Mode
 * and Map_Mode tables of the current game mode. IniCount loads the four sector ratios and money,
 * picks an economic-state label, and shows the bonuses, the unassigned share and the income from
 * non-recruit cities. MenuSwitch picks one sector, fills its texts and its top-five city list, and
 * ticks the toggle for its stored ratio. GDPToggleSelect saves a new ratio when the unassigned
 * share allows it. It depends on iPlayerRatio and iPlayerRRatio, so IniCount and MenuSwitch must
 * run before any toggle is used.
 */
using System;
using System.Data;
using System.Data.Common;
using UnityEngine;
using UnityEngine.UI;
public class GUIPolicy : MonoBehaviour {
    public GOR GOR;
    public RawImage[] imgMenu;
    public RawImage imgInsert;
    public Texture[] imgInsertGroup;
    public Toggle[] toggle_playerRatio;
    public Text text_playerLRatio;
    public Text text_playerARatio;
    public Text text_playerIRatio;
    public Text text_playerBRatio;
    public Text text_playerLivelihoodAdd;
    public Text text_playerAgricultureAdd;
    public Text text_playerIndustryAdd;
    public Text text_playerBusinessAdd;
    public Text text_playerRemainRatio;
    public Text text_playerNotReCity;
    public Text text_playerTotalIncome;
    public Text text_playerIncome;
    public Text text_policyTitle;
    public Text text_policy;
    public Text text_policyEState;
    public Slider slider_popular;
    public Slider[] slider_topCity;
    public Text[] text_topCity;
    public int iSerRatio;
    public string sSer;
    public string sType;
    public int iPlayerRatio;
    public int iPlayerPRatio;
    public int iPlayerARatio;
    public int iPlayerIRatio;
    public int iPlayerBRatio;
    public int iPlayerRRatio;
    public void IniCount() {
        // Stays 0 when no country row is read, which makes the remaining share 100%.
        int a = 0;
        GOR.ISE.DBCR("SELECT Money,LGDP,AGDP,IGDP,BGDP FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
        while (GOR.ISE.dbReader.Read()) {
            iPlayerPRatio = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("LGDP"));
            iPlayerARatio = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AGDP"));
            iPlayerIRatio = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("IGDP"));
            iPlayerBRatio = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("BGDP"));
            int Money = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Money"));
            int CityCount = 1;
            GOR.ISE.DBCS("SELECT count(*) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
            // Keeps CityCount at 1 when the count comes back empty.
            if (Convert.ToString(GOR.ISE.sqlObj) != string.Empty) { CityCount = Convert.ToInt16(GOR.ISE.sqlObj); }
            GOR.ISE.DBCS("SELECT strftime('%Y',Date) as DD FROM System where ModeID =" + GOR.iGameMode);
            int iYeer = Convert.ToInt16(GOR.ISE.sqlObj);
            // Years since 1914 from the mode's System date; iYeer is that value capped at 100.
            int iFirstYear = iYeer - 1914;
            if (iFirstYear > 100) { iYeer = 100; } else { iYeer = iFirstYear; }
            // Example: 5 cities, year 1924 (iYeer 10, factor 1 + 10/10 = 2), Money 1,200,000 gives
            // iEState 1,200,000 - 10*5*10000*2 = 200,000. That is above 5*10000*2 = 100,000, so
            // the PolicyEDepression text is shown.
            int iEState = Money - iFirstYear * CityCount * 10000 * (1 + iYeer / 10);
            if (iEState > (CityCount * 10000 * (1 + iYeer / 10))) {
                text_policyEState.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyEDepression[GOR.iL]);
            } else if (iEState > (CityCount * 1000 * (1 + iYeer / 10))) {
                text_policyEState.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyERecession[GOR.iL]);
            } else if (iEState < (CityCount * 1000 * (1 + iYeer / 10))) {
                switch (iPlayerBRatio) {
                    case 0:
                        text_policyEState.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyERecession[GOR.iL]);
                        break;
                    case 10:
                    case 20:
                        text_policyEState.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyENormal[GOR.iL]);
                        break;
                    default:
                        text_policyEState.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyEProsperity[GOR.iL]);
                        break;

                }
            }
            text_playerLRatio.text = iPlayerPRatio + "%";
            text_playerARatio.text = iPlayerARatio + "%";
            text_playerIRatio.text = iPlayerIRatio + "%";
            text_playerBRatio.text = iPlayerBRatio + "%";
            text_playerLivelihoodAdd.text = RatioConvertToAdd(iPlayerPRatio);
            text_playerAgricultureAdd.text = RatioConvertToAdd(iPlayerARatio);
            text_playerIndustryAdd.text = RatioConvertToAdd(iPlayerIRatio);
            text_playerBusinessAdd.text = RatioConvertToAdd(iPlayerBRatio);
            // Sum of the four sector percentages; the part of 100 not yet assigned is shown next.
            a = iPlayerPRatio + iPlayerARatio + iPlayerIRatio + iPlayerBRatio;
            text_playerRemainRatio.text = (100 - a) + "%";
        }

        GOR.ISE.DBCS("SELECT count(*) FROM Map_Mode" + GOR.iGameMode + " where Recruit=0 and CountryID=" + GOR.iPlayerCountryID[0]);
        string ss = Convert.ToString(GOR.ISE.sqlObj);
        if (ss != string.Empty) {
            text_playerNotReCity.text = ss;
        }
        else {
            text_playerNotReCity.text = "0";
        }
        int CLoss = 0;
        // SUM over no rows converts to an empty string, which leaves CLoss at 0.
        GOR.ISE.DBCS("SELECT sum(Business) FROM Map_Mode" + GOR.iGameMode + " where Recruit=0 and CountryID=" + GOR.iPlayerCountryID[0]);
        ss = Convert.ToString(GOR.ISE.sqlObj);
        if (ss != string.Empty) {
            CLoss = Convert.ToInt32(ss);
        }
        double GDPRatio = 0;
        // Example: ratios 10+20+10+20 leave 40, so GDPRatio is 0.4; CLoss 500 shows total +10000
        // and income +4000.
        iPlayerRRatio = 100 - a;
        GDPRatio = iPlayerRRatio * 0.01;
        text_playerTotalIncome.text = "+" + CLoss * 20;
        text_playerIncome.text = "+" + (CLoss * 20 * GDPRatio);
    }
    /// <summary>
    /// s is the sector index 0 to 3 (livelihood, agriculture, industry, business). It sets the
    /// column sSer and the Map_Mode column sType that the queries below and GDPToggleSelect use.
    /// </summary>
    public void MenuSwitch(int s) {
        imgInsert.texture = imgInsertGroup[s];
        GOR.GUIMsgSelect.iBuyServices = s;
        switch (s) {
            case 0:
                sSer = "LGDP";
                sType = "Livelihood";
                iPlayerRatio = iPlayerPRatio;
                text_policyTitle.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyLNote[GOR.iL]);
                text_policy.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyL[GOR.iL]);
                break;
            case 1:
                sSer = "AGDP";
                sType = "Agriculture";
                iPlayerRatio = iPlayerARatio;
                text_policyTitle.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyANote[GOR.iL]);
                text_policy.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyA[GOR.iL]);
                break;
            case 2:
                sSer = "IGDP";
                sType = "Industry";
                iPlayerRatio = iPlayerIRatio;
                text_policyTitle.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyINote[GOR.iL]);
                text_policy.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyI[GOR.iL]);
                break;
            case 3:
                sSer = "BGDP";
                sType = "Business";
                iPlayerRatio = iPlayerBRatio;
                text_policyTitle.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyBNote[GOR.iL]);
                text_policy.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.PolicyB[GOR.iL]);
                break;
            default:
                break;
        }
        // Language strings hold a literal backslash-n, which is turned into a real line break
        // here.
        text_policyTitle.text = text_policyTitle.text.Replace("\\n", "\n");
        text_policy.text = text_policy.text.Replace("\\n", "\n");
        for (int i = 0; i < 4; i++) {
            imgMenu[i].color = new Color(0f, 0f, 0f, 0.41f);
        }
        // Dims all four menu tabs, then highlights the selected one.
        imgMenu[s].color = new Color(0f, 0.2f, 0.6f, 1f);

        GOR.ISE.DBCS("SELECT " + sSer + " FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + GOR.iPlayerCountryID[0]);
        iSerRatio = Convert.ToInt16(GOR.ISE.sqlObj);
        // Clears all five rows first, so fewer than five cities leave the extra rows blank.
        for (int i = 0; i < 5; i++) {
            text_topCity[i].text = " ";
            slider_topCity[i].value = 0;
        }
        if (sType == "Science") {
            for (int i = 0; i < 5; i++) {
                text_topCity[i].text = " ";
                slider_topCity[i].value = 0;
            }
        }
        else {
            // Takes the five cities with the highest value in the sector column, using the
            // CityName column for language GOR.iL.
            GOR.ISE.DBCR("SELECT CityName" + GOR.iL + "," + sType + " FROM Map_Mode" + GOR.iGameMode + " where CountryID =" + GOR.iPlayerCountryID[0] + " order by " + sType + " DESC limit 5");
            int j = 0;
            while (GOR.ISE.dbReader.Read()) {
                float SerValue = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal(sType));
                text_topCity[j].text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader["CityName" + GOR.iL].ToString()) + " : " + SerValue;
                // The slider shows the value divided by 1000, e.g. 450 gives 0.45.
                slider_topCity[j].value = SerValue / 1000;
                j++;
            }
        }
        // Toggle index is the stored ratio in tens, e.g. 30 ticks toggle 3.
        toggle_playerRatio[iSerRatio / 10].isOn = true;
    }
    /// <summary>
    /// Acts only when toggle i is turned on and differs from the current ratio. This guard also
    /// stops the re-entry caused by setting isOn again when a change is rejected.
    /// </summary>
    public void GDPToggleSelect(int i) {
        if (toggle_playerRatio[i].isOn && i * 10 != iPlayerRatio) {
            int Ratio = i * 10;
            int GDPChange = 0;
            switch (i) {
                case 0:
                    GDPChange = Ratio - iPlayerRatio;
                    break;
                case 1:
                    GDPChange = Ratio - iPlayerRatio;
                    break;
                case 2:
                    GDPChange = Ratio - iPlayerRatio;
                    break;
                case 3:
                    GDPChange = Ratio - iPlayerRatio;
                    break;
                case 4:
                    GDPChange = Ratio - iPlayerRatio;
                    break;
                default:
                    break;
            }
            // Example: current 10 with 20 unassigned; choosing 40 needs 30 more and is rejected,
            // while choosing 30 needs exactly 20 and is saved. Lowering a ratio gives a negative
            // change and is always accepted.
            if (GDPChange > iPlayerRRatio) {
                GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.MsgGDP1[GOR.iL]) + iPlayerRRatio + GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.MsgGDP2[GOR.iL]);
                GOR.SYS.iMsgColActive = 1; GOR.ui_msg.SetActive(true); GOR.goColFullScreen.SetActive(true);
                // Puts the toggle back on the current ratio after the message is shown.
                toggle_playerRatio[iPlayerRatio / 10].isOn = true;
            }
            else {
                GOR.ISE.DBCN("UPDATE Country_Mode" + GOR.iGameMode + " SET " + sSer + "=" + Ratio + " where CountryID = " + GOR.iPlayerCountryID[0]);
                iPlayerRatio = Ratio;
            }
            // Recomputes iPlayerRRatio and the display in either case.
            IniCount();
        }
    }
    /// <summary>
    /// Maps a ratio to its bonus text: 0 gives "-1", each further 10 adds one up to 40 giving "+3",
    /// and any other value gives an empty string.
    /// </summary>
    public string RatioConvertToAdd(int g) {
        string s = string.Empty;
        switch (g) {
            case 0:
                s = "-1";
                break;
            case 10:
                s = "+0";
                break;
            case 20:
                s = "+1";
                break;
            case 30:
                s = "+2";
                break;
            case 40:
                s = "+3";
                break;
            default:
                break;
        }
        return s;
    }
}
