/*
 * Shows and changes the player country's armament for five military services, reading everything
 * through GOR.ISE queries on the current game mode's tables. IniData fills the city statistics and
 * the five service slots, and caches each slot's level, description, money and city count.
 * SelectArmamaentData(t) sets iSID, the service index that the upgrade lookup, the buy list and
 * the upgrade command all rely on. SelectArmamaentUPData or ShowArmamentInfo then sets
 * iUPArmamentID and iUPMoney, which ArmamentUpgrade reads. ShowArmamaentBuy, ReadItemData and
 * PagaChange list allied countries with stronger armament in the selected service, ten per page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GUIArmament : MonoBehaviour
{
    public GOR GOR;
    public RawImage[] goMenu;
    public Image img_activeIMG;
    public Text text_activeTypeName;
    public Text text_activeLevel;
    public Text text_activePrice;
    public Text text_activeInfo;
    public Image img_upgradeIMG;
    public Text text_upgradeTypeName;
    public Text text_upgradeLevel;
    public Text text_upgradePrice;
    public Text text_upgradeInfo;

    /// <summary>
    /// Armament level per service slot, indexed 0 to 4 like ArmamentID; a zero makes
    /// SelectArmamaentData show the slot as "None".
    /// </summary>
    public int[] iLevel;
    public Text[] text_cityData;

    public GameObject[] goArmament;
    public GameObject[] goArmamentNull;
    public Image[] imgArmament;
    public Image[] imgArmamentPType;
    public Image[] imgArmamentFlag;
    public Sprite[] spriteArmamentPType;
    public GameObject[] imgArmamentUPCBTn;
    public GameObject[] imgArmamentUPPBTn;
    public Text[] text_armamentName;
    public Text[] text_armamentModel;
    public Text[] text_armamentLevel;
    public Text[] text_armamentProduction;
    public Slider[] slider_armamentATK;
    public Slider[] slider_armamentDEF;
    /// <summary>
    /// Armament IDs read from the A, R, F, N and S columns of Country_Mode in that order; 0 means
    /// the service has no armament.
    /// </summary>
    public int[] ArmamentID;
    /// <summary>
    /// Country money read in IniData; ArmamentUpgrade compares it with iUPMoney.
    /// </summary>
    public int iMoney;
    public GameObject[] goPanelArmament;

    public int iSelectArmamentID;
    public string[] sArmamentDESC;

    public Text[] text_armamentInfo;
    public Slider[] sliderArmamentInfo;
    public Image[] imgArmamentInfo;

    /// <summary>
    /// Armament chosen for upgrade or purchase; 0 means no candidate, and ArmamentUpgrade then does
    /// nothing.
    /// </summary>
    public int iUPArmamentID;
    /// <summary>
    /// Price of the candidate in iUPArmamentID, set together with it.
    /// </summary>
    public int iUPMoney;
    public Text[] text_armamentInfoUP;
    public Image[] imgArmamentInfoUP;

    //購買列表
    public int iPageAll;
    /// <summary>
    /// One-based current page of the buy list; iPageAll is its page count.
    /// </summary>
    public int iPageNow;
    /// <summary>
    /// Player's alliance ID (0 means none, and no list is built), the player's current armament ID
    /// for the selected service, and that armament's Power, which is the threshold for the buy
    /// list.
    /// </summary>
    public int ipca;
    public int iaid;
    public int iapw;
    public GameObject pre_armamentListItem;
    public Text text_page;

    /// <summary>
    /// Armament ID per list item, indexed by the pool slot number given to each item's button, not
    /// by row position.
    /// </summary>
    public int[] iBuyArmamentID;
    public Text[] text_armamentInfoBuy;
    public Slider[] sliderArmamentInfoBuy;
    public Image[] imgArmamentInfoBuy;

    public int iSID;//選取哪一軍種
    public int iSerLevel;
    public string sServices;
    public string sSer;
    /// <summary>
    /// Number of cities the player owns; divisor for production and tax figures and multiplier in
    /// every price.
    /// </summary>
    public int iCityNum;
    public int iPlayerMoney;

    public void IniData()
    {
        int i;
        int iR = 0;
        Int64 iowd = 0;
        Int64 iowa = 0;
        Int64 iowb = 0;
        //全部清空
        for (i = 0; i < 5; i++)
        {
            // Each query below writes its cell only when it returns a value, so a missing figure
            // stays at "0".
            text_cityData[i].text = "0";
        }

        //產能
        GOR.ISE.DBCS("SELECT sum(Industry) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
        // A sum over no matching rows returns SQL NULL, and Convert.ToString turns that into an
        // empty string, so the check skips the cell.
        if(Convert.ToString(GOR.ISE.sqlObj)!= System.String.Empty)
        {
            iowd = Convert.ToInt64(GOR.ISE.sqlObj);
            text_cityData[0].text = "" + iowd;
        }
        //農產
        GOR.ISE.DBCS("SELECT sum(Agriculture) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
        if (Convert.ToString(GOR.ISE.sqlObj) != System.String.Empty)
        {
            iowa = Convert.ToInt64(GOR.ISE.sqlObj);
            text_cityData[0].text = "" + iowd;
        }
        //商業
        GOR.ISE.DBCS("SELECT sum(Business) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
        if (Convert.ToString(GOR.ISE.sqlObj) != System.String.Empty)
        {
            iowb = Convert.ToInt64(GOR.ISE.sqlObj);
            text_cityData[1].text = "" + iowb;
        }
        //城市數
        GOR.ISE.DBCS("SELECT count(*) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
        if (Convert.ToString(GOR.ISE.sqlObj) != System.String.Empty)
        {
            iCityNum = Convert.ToInt16(GOR.ISE.sqlObj);
            text_cityData[2].text = "" + iCityNum;
        }
        //動員數
        GOR.ISE.DBCS("SELECT count(*) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0] + " and Recruit=1");
        if (Convert.ToString(GOR.ISE.sqlObj) != System.String.Empty)
        {
            iR = Convert.ToInt16(GOR.ISE.sqlObj);
            text_cityData[3].text = "" + iR;
        }
        //稅收
        GOR.ISE.DBCR("SELECT Money,LGDP,AGDP,IGDP,BGDP FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
        if (GOR.ISE.dbReader.Read())
        {
            iPlayerMoney = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Money"));
            int iLGDP = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("LGDP"));
            int iAGDP = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AGDP"));
            int iIGDP = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("IGDP"));
            int iBGDP = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("BGDP"));
            int isdgp = iLGDP + iAGDP + iIGDP + iBGDP;
            // Share left after the four GDP percentages; e.g. 10+20+15+5=50 gives 0.5, and a sum
            // above 100 gives a negative share.
            double isk = (100 - isdgp) * 0.01;
            // Business sum × 20 × share × recruiting cities / city count; e.g. 1000 × 20 × 0.5 × 3
            // / 6 = 5000.
            text_cityData[4].text = "" + (int)((iowb * 20 * (isk) * iR) / iCityNum);
        }

        //軍備
        GOR.ISE.DBCR("SELECT Money,AArmamentID,RArmamentID,FArmamentID,NArmamentID,SArmamentID FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
        if (GOR.ISE.dbReader.Read())
        {
            iMoney = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Money"));
            ArmamentID[0] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AArmamentID"));
            ArmamentID[1] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("RArmamentID"));
            ArmamentID[2] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("FArmamentID"));
            ArmamentID[3] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("NArmamentID"));
            ArmamentID[4] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("SArmamentID"));
            for (i = 0; i < 5; i++)
            {
                // A zero ID leaves that slot's objects in whatever state they already had.
                if (ArmamentID[i] != 0)
                {
                    GOR.ISE.DBCR("SELECT * FROM Armament where ID = " + ArmamentID[i]);
                    if (GOR.ISE.dbReader.Read())
                    {
                        iLevel[i] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Level"));//裝備等級
                        // Sprites are indexed directly by armament ID.
                        imgArmament[i].sprite = GOR.img_armament[ArmamentID[i]];//裝備圖片
                        text_armamentName[i].text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader["Name" + GOR.iL].ToString());//裝備名稱
                        text_armamentModel[i].text = GOR.ISE.dbReader["Model"].ToString();//裝備型號
                        text_armamentLevel[i].text = GOR.CFR.sArmsLevelSymbol[iLevel[i]];//裝備等級
                        sArmamentDESC[i] = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader["Info" + GOR.iL].ToString());//裝備說明
                        float idScount = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("Production"));
                        // Slot 0 scales with agriculture, the others with business; e.g.
                        // Production 0.5, sum 2000, iR 3, 6 cities gives "MP：+500 / Monthly".
                        if (i == 0)
                        {
                            text_armamentProduction[i].text = "MP：+" + (int)((idScount * iowa * iR) / iCityNum) + " / Monthly";
                        }
                        else
                        {
                            text_armamentProduction[i].text = "MP：+" + (int)((idScount * iowb * iR) / iCityNum) + " / Monthly";
                        }
                        slider_armamentATK[i].value = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Power"));//裝備攻擊
                        slider_armamentDEF[i].value = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Defense"));//裝備防禦
                        int iFID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ManufacturerID"));
                        // A manufacturer of 0 or the player's own country counts as domestic: no
                        // flag and the first button. Otherwise the maker's flag and the second
                        // button are shown. SelectArmamaentData later reads this flag's active
                        // state.
                        if (iFID == 0 || iFID == GOR.iPlayerCountryID[0])
                        {
                            imgArmamentPType[i].sprite = spriteArmamentPType[0];
                            imgArmamentFlag[i].gameObject.SetActive(false);
                            imgArmamentUPCBTn[i].SetActive(true);
                            imgArmamentUPPBTn[i].SetActive(false);
                        }
                        else
                        {
                            imgArmamentPType[i].sprite = spriteArmamentPType[1];
                            imgArmamentFlag[i].sprite = GOR.img_allFlag[iFID];
                            imgArmamentFlag[i].gameObject.SetActive(true);
                            imgArmamentUPCBTn[i].SetActive(false);
                            imgArmamentUPPBTn[i].SetActive(true);
                        }
                    }

                    // The slot is switched on even when no Armament row was found for the ID.
                    goArmament[i].SetActive(true);
                    goArmamentNull[i].SetActive(false);
                }
            }
        }
    }

    //選取裝備顯示列表
    public void SelectArmamaentData(int t)
    {
        // Clearing the candidate keeps ArmamentUpgrade inert until an upgrade or a buy item is
        // loaded for the newly selected service.
        iUPArmamentID = 0;
        iSID = t;
        // Level 0 is taken as an empty slot, so the detail panel is blanked.
        if (iLevel[t] == 0)
        {
            imgArmamentInfo[0].gameObject.SetActive(false);
            imgArmamentInfo[1].gameObject.SetActive(false);
            text_armamentInfo[0].text = "None";
            text_armamentInfo[1].text = "None";
            text_armamentInfo[2].text = "";
            text_armamentInfo[3].text = "";
            sliderArmamentInfo[0].value = 0;
            sliderArmamentInfo[1].value = 0;
        }
        else
        {
            imgArmamentInfo[0].gameObject.SetActive(true);
            imgArmamentInfo[0].sprite = imgArmament[t].sprite;
            // Whether the maker flag appears follows the flag state IniData set for this slot.
            if (imgArmamentFlag[t].gameObject.activeSelf)
            {
                imgArmamentInfo[1].gameObject.SetActive(true);
                imgArmamentInfo[1].sprite = imgArmamentFlag[t].sprite;
            }
            else
            {
                imgArmamentInfo[1].gameObject.SetActive(false);
            }
            text_armamentInfo[0].text = text_armamentName[t].text;
            text_armamentInfo[1].text = "Model：" + text_armamentModel[t].text;
            text_armamentInfo[2].text = "Level：" + text_armamentLevel[t].text;
            text_armamentInfo[3].text = sArmamentDESC[t];
            sliderArmamentInfo[0].value = slider_armamentATK[t].value;
            sliderArmamentInfo[1].value = slider_armamentDEF[t].value;
        }
    }

    //選取裝備升級裝備
    public void SelectArmamaentUPData()
    {
        int iap = 0;
        int iapf = 0;
        // dbReader2 is used here, so dbReader is left alone; if no row is found, both power and
        // maker stay 0.
        GOR.ISE.DBCR2("SELECT Power,ManufacturerID FROM Armament where ID=" + ArmamentID[iSID]);
        if (GOR.ISE.dbReader2.Read())
        {
            iap = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Power"));
            iapf = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("ManufacturerID"));
        }
        // If the player's own country makes any stronger armament for this service, the maker
        // switches to the player; otherwise the current maker is kept. The query has no ordering,
        // so it takes whichever single row comes back first.
        GOR.ISE.DBCR2("SELECT Power FROM Armament where ManufacturerID=" + GOR.iPlayerCountryID[0] + " and Services='" + GOR.CFR.sArmsServicesName[iSID] + "' and Power>" + iap + " limit 1");//找是否有比較強的
        if (GOR.ISE.dbReader2.Read())
        {
            iapf = GOR.iPlayerCountryID[0];
        }
        // Candidate: an armament from the chosen maker in the same service with higher Power than
        // the current one.
        GOR.ISE.DBCR2("SELECT ID,Price,Model,Level,Power,Defense,Name" + GOR.iL + ",Info" + GOR.iL + " FROM Armament where " + " ManufacturerID=" + iapf + " and Services='" + GOR.CFR.sArmsServicesName[iSID] + "' and Power>" + iap + " limit 1");
        if (GOR.ISE.dbReader2.Read())
        {
            iUPArmamentID = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("ID"));
            text_armamentInfoUP[5].text = "ATK：" + GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Power"));
            text_armamentInfoUP[6].text = "DEF：" + GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Defense"));
            text_armamentInfoUP[0].text = GOR.ISE.dbReader2["Model"].ToString();
            text_armamentInfoUP[1].text = GOR.CFR.sArmsLevelSymbol[GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Level"))];
            text_armamentInfoUP[2].text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader2["Name" + GOR.iL].ToString());
            text_armamentInfoUP[3].text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader2["Info" + GOR.iL].ToString());

            GOR.ISE.DBCS("SELECT strftime('%Y',Date) as DD FROM System where ModeID =" + GOR.iGameMode);//年份
            int iyear = Convert.ToInt16(GOR.ISE.sqlObj);
            // Years since 1914, capped at 100 in iyp2 for the multiplier; 1 + iyp2/10 uses integer
            // division.
            int iyp = iyear - 1914;
            int iyp2;
            if (iyp > 100) { iyp2 = 100; } else { iyp2 = iyp; }

            // Money above a year-scaled reserve; e.g. 1939 gives iyp 25 and factor 3, so with 6
            // cities the reserve is 25×6×10000×3 = 4,500,000, and 5,000,000 money leaves 500,000.
            int iAtkmoney = iPlayerMoney - (iyp * iCityNum * 10000 * (1 + iyp2 / 10));
            if (iAtkmoney < 0) { iAtkmoney = 0; }

            // Price × cities × 5000 plus 80% of that surplus; e.g. Price 3, 6 cities: 90,000 +
            // 400,000 = 490,000.
            iUPMoney = (GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Price")) * iCityNum * 5000) + (int)(iAtkmoney * 0.8);
            text_armamentInfoUP[4].text = "M:" + iUPMoney;//價格
            imgArmamentInfoUP[0].gameObject.SetActive(true);
            imgArmamentInfoUP[0].sprite = GOR.img_armament[iUPArmamentID];
            // The flag is shown only for a foreign maker, using the same rule as IniData.
            if (iapf == 0 || iapf == GOR.iPlayerCountryID[0])
            {
                imgArmamentInfoUP[1].gameObject.SetActive(false);
            }
            else
            {
                imgArmamentInfoUP[1].sprite = GOR.img_allFlag[iapf];
                imgArmamentInfoUP[1].gameObject.SetActive(true);
            }
        }
        else
        {
            // With no stronger armament, the panel shows "None" and iUPArmamentID stays 0 from the
            // selection step.
            text_armamentInfoUP[5].text = "";
            text_armamentInfoUP[6].text = "";
            text_armamentInfoUP[0].text = "";
            text_armamentInfoUP[1].text = "";
            text_armamentInfoUP[2].text = "None";
            text_armamentInfoUP[3].text = "";
            text_armamentInfoUP[4].text = "None";
            imgArmamentInfoUP[0].gameObject.SetActive(false);
            imgArmamentInfoUP[1].gameObject.SetActive(false);
        }

    }

    //裝備升級
    public void ArmamentUpgrade()
    {
        // Does nothing until SelectArmamaentUPData or ShowArmamentInfo has set a candidate.
        if (iUPArmamentID != 0)
        {
            GOR.SYS.iMsgColActive = 1;
            if (iMoney < iUPMoney)//沒錢
            {
                GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.ArmyBuyNoMoney[GOR.iL]);
                GOR.ui_msg.SetActive(true);
                GOR.goColFullScreen.SetActive(true);
            }
            else
            {
                // Only builds the UPDATE and stores it on GOR.GUIMsgSelect with a count of 1;
                // nothing runs here. The column name is the sASNA prefix for iSID plus
                // "ArmamentID", matching the columns read in IniData, and the price is taken off
                // Money in the same statement.
                GOR.GUIMsgSelect.e = 1;//執行一次指令呼叫的數量
                GOR.GUIMsgSelect.str = "UPDATE Country_Mode" + GOR.iGameMode + " SET " + GOR.CFR.sASNA[iSID] + "ArmamentID = " + iUPArmamentID + ",Money = Money-" + iUPMoney + " Where CountryID =" + GOR.iPlayerCountryID[0];
                GOR.text_msgSelect.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.ArmyBuy1[GOR.iL]) + iUPMoney + GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.ArmyBuy2[GOR.iL]);
                GOR.ui_msgSelect.SetActive(true);
                // Closes the upgrade window and its sub-panels before the confirmation dialog is
                // shown.
                goPanelArmament[1].SetActive(false);//裝備升級視窗
                goPanelArmament[3].SetActive(false);//裝備升級
                goPanelArmament[4].SetActive(false);//裝備升級要幹什麼
                GOR.goColFullScreen.SetActive(true);
            }
        }
    }

    //顯示裝備購買
    public void ShowArmamaentBuy()
    {
        // Each new listing starts on page 1.
        iPageNow = 1;//目前頁數
        GOR.ISE.DBCR("SELECT Alliance," + GOR.CFR.sASNA[iSID] + "ArmamentID FROM Country_Mode" + GOR.iGameMode + " where CountryID = " + GOR.iPlayerCountryID[0]);
        if (GOR.ISE.dbReader.Read())
        {
            ipca = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Alliance"));
            iaid = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal(GOR.CFR.sASNA[iSID] + "ArmamentID"));
            GOR.ISE.DBCS("SELECT Power FROM Armament where ID = " + iaid);
            // Power of the player's current armament becomes iapw, the threshold the list filters
            // by.
            iapw = Convert.ToInt32(GOR.ISE.sqlObj);
        }
        if (ipca != 0)
        {
            // Rewrites every alliance member's APower for this service from their current
            // armament, so the count and list below compare against current values.
            GOR.ISE.DBCR("SELECT CountryID," + GOR.CFR.sASNA[iSID] + "ArmamentID FROM Country_Mode" + GOR.iGameMode + " where Alliance = " + ipca);
            while (GOR.ISE.dbReader.Read())
            {
                int icid = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
                int iarmid = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal(GOR.CFR.sASNA[iSID] + "ArmamentID"));
                GOR.ISE.DBCS("SELECT Power FROM Armament where ID = " + iarmid);
                GOR.ISE.DBCN("UPDATE Country_Mode" + GOR.iGameMode + " SET " + GOR.CFR.sASNA[iSID] + "APower = " + Convert.ToInt32(GOR.ISE.sqlObj) + " where CountryID = " + icid);
            }
            GOR.ISE.DBCS("SELECT count(*) FROM Country_Mode" + GOR.iGameMode + " where Alliance= " + ipca + " and " + GOR.CFR.sASNA[iSID] + "APower >" + iapw + "  and CountryID != " + GOR.iPlayerCountryID[0]);
            if (Convert.ToString(GOR.ISE.sqlObj) != System.String.Empty)
            {
                int idmaxpa = Convert.ToInt16(GOR.ISE.sqlObj);
                // Ceiling of count/10: 23 gives 3 pages, 20 gives 2, 0 gives 0, which blocks
                // paging.
                iPageAll = (idmaxpa / 10) + 1;
                int idsy = idmaxpa % 10;
                if (idsy == 0)
                {
                    iPageAll = (idmaxpa / 10);
                }
            }
            // First page of stronger allied armament, largest countries by CityNum first.
            string istr = "SELECT * FROM Country_Mode" + GOR.iGameMode + " where Alliance= " + ipca + " and " + GOR.CFR.sASNA[iSID] + "APower >" + iapw + "  and CountryID != " + GOR.iPlayerCountryID[0] + "  order by CityNum DESC limit 10";
            ReadItemData(istr);
        }
    }
    // 讀取CountryMode 裡的 道具資訊執行顯示
    public void ReadItemData(string sqlstr)
    {
        // Run on the list container before it is refilled from the pool.
        GOR.SYS.GSetFalseALL(goPanelArmament[2]);
        GOR.ISE.DBCR(sqlstr);
        while (GOR.ISE.dbReader.Read())
        {
            GOR.POL.iSetPoolType = 0;
            // Each row takes a pooled item, is parented under the list panel, and has its scale
            // and position reset.
            int i = GOR.POL.iGetPoolNum(GOR.POL.poolArmamentItem, pre_armamentListItem);
            GOR.POL.poolArmamentItem[i].GetComponent<RectTransform>().SetParent(goPanelArmament[2].GetComponent<RectTransform>());
            GOR.POL.poolArmamentItem[i].transform.localScale = new Vector3(1f, 1f, 1f);
            GOR.POL.poolArmamentItem[i].transform.localPosition = new Vector3(0f, 0f, 0f);
            int iCID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));//國家ID
            GOR.POL.poolArmamentItem[i].transform.GetChild(0).GetComponent<Image>().sprite = GOR.img_allFlag[iCID];//國旗
            int iArmamentID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal(GOR.CFR.sASNA[iSID] + "ArmamentID"));//軍備ID
            // dbReader2 is used so the outer loop over dbReader keeps its place.
            GOR.ISE.DBCR2("SELECT Level,Model,Price FROM Armament where ID = " + iArmamentID);
            if (GOR.ISE.dbReader2.Read())
            {
                GOR.POL.poolArmamentItem[i].transform.GetChild(1).GetComponent<Text>().text = GOR.ISE.dbReader2["Model"].ToString();//型號
                GOR.POL.poolArmamentItem[i].transform.GetChild(2).GetComponent<Text>().text = GOR.CFR.sArmsLevelSymbol[GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Level"))]; ;//等級
                // Price is Price × cities × 1000, the same formula ShowArmamentInfo charges; e.g.
                // Price 3 with 6 cities shows M:18000.
                GOR.POL.poolArmamentItem[i].transform.GetChild(3).GetComponent<Text>().text = "M:" + GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Price")) * iCityNum * 1000;//價格 已全面使用城市數來判斷價格
            }
            GOR.POL.poolArmamentItem[i].transform.GetChild(4).GetComponent<EvenPublicBtn>().iType = 1;
            // The button's ID is the pool index, which is why iBuyArmamentID is stored under that
            // same index.
            GOR.POL.poolArmamentItem[i].transform.GetChild(4).GetComponent<EvenPublicBtn>().iBtnID = i;
            iBuyArmamentID[i] = iArmamentID;
        }
        text_page.text = (iPageNow) + "/" + iPageAll;
    }
    //換頁
    public void PagaChange(int ipageType)
    {
        // 1 is previous and 2 is next; both stop at the ends or on an empty list and rebuild the
        // query from the stored alliance, threshold and iSID, with offset (page−1)×10, e.g. page 3
        // gives offset 20.
        switch (ipageType)
        {
            case 1:
                if (iPageAll != 0 && iPageNow != 1)
                {
                    iPageNow -= 1;
                    string istr = "SELECT * FROM Country_Mode" + GOR.iGameMode + " where Alliance= " + ipca + " and " + GOR.CFR.sASNA[iSID] + "APower >" + iapw + "  and CountryID != " + GOR.iPlayerCountryID[0] + "  order by CityNum DESC limit 10 offset " + (iPageNow - 1) * 10;
                    ReadItemData(istr);
                }
                break;
            case 2:
                if (iPageAll != 0 && iPageNow != iPageAll)
                {
                    iPageNow += 1;
                    string istr = "SELECT * FROM Country_Mode" + GOR.iGameMode + " where Alliance= " + ipca + " and " + GOR.CFR.sASNA[iSID] + "APower >" + iapw + "  and CountryID != " + GOR.iPlayerCountryID[0] + "  order by CityNum DESC limit 10 offset " + (iPageNow - 1) * 10;
                    ReadItemData(istr);
                }
                break;
            default:
                break;
        }
    }

    //顯示裝備購買內容
    public void ShowArmamentInfo(int iBtnID)
    {
        // Looks up the item by the pool slot ID from its button.
        GOR.ISE.DBCR2("SELECT Price,Model,Level,Power,ManufacturerID,Defense,Name" + GOR.iL + ",Info" + GOR.iL + " FROM Armament where " + " ID=" + iBuyArmamentID[iBtnID]);
        if (GOR.ISE.dbReader2.Read())
        {
            // Replaces any upgrade candidate, so ArmamentUpgrade then buys this item at the list
            // price.
            iUPArmamentID = iBuyArmamentID[iBtnID];
            sliderArmamentInfoBuy[0].value = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Power"));
            sliderArmamentInfoBuy[1].value = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Defense"));
            text_armamentInfoBuy[1].text = "Model：" + GOR.ISE.dbReader2["Model"].ToString();
            text_armamentInfoBuy[2].text = "Level：" + GOR.CFR.sArmsLevelSymbol[GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Level"))];
            text_armamentInfoBuy[0].text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader2["Name" + GOR.iL].ToString());
            text_armamentInfoBuy[3].text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader2["Info" + GOR.iL].ToString());
            iUPMoney = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Price")) * iCityNum * 1000;
            int ifid = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("ManufacturerID"));
            imgArmamentInfoBuy[0].sprite = GOR.img_armament[iUPArmamentID];
            if (ifid == 0 || ifid == GOR.iPlayerCountryID[0])
            {
                imgArmamentInfoBuy[1].gameObject.SetActive(false);
            }
            else
            {
                imgArmamentInfoBuy[1].sprite = GOR.img_allFlag[ifid];
                imgArmamentInfoBuy[1].gameObject.SetActive(true);
            }
            // Opens panel 4 only when the armament row was found.
            goPanelArmament[4].SetActive(true);
        }
    }
}
