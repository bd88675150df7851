/*
 * Responds to a click on a city marker and, depending on GOR.iMapMode, fills the city information
 * panel or prepares a garrison or attack order for the selected army. OnMouseUp finds the shared
 * GOR object and takes the city ID from the parent object's name. It then calls CityInfoShow or
 * CityOrderShow. Both query the Map_Mode and Country_Mode tables for GOR.iGameMode through GOR.ISE
 * and write their results into GOR fields and GUIMapBuild widgets for later use. The city row is
 * held in ISE.dbReader while single values come back through DBCS into sqlObj, so each method
 * reads every city column it needs before it reuses dbReader.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EvenBuild : MonoBehaviour {

	/// <summary>
	/// Unity calls this when the mouse is released over this object's collider. The city ID is the
	/// parent object's name, so that name must parse as an Int16 for every map mode except 1.
	/// </summary>
	public void OnMouseUp () {
		string sName = transform.parent.name;

        // The "NewCity" marker has no city ID, so it ends here before any sound, menu or selection
        // change.
        if (sName == "NewCity")
        {
            return;
        }

        // GOR is looked up again on every click through the "GameSCR" tag rather than kept from an
        // earlier lookup.
        GOR = GameObject.FindWithTag("GameSCR").GetComponent<GOR>();
        GameObject.FindWithTag("Aud_Click").GetComponent<AudioSource>().Play();
        GOR.SYS.MainButtomMenuChildGroup(GOR.goNull);

        // In mode 1 the selected city ID is left unchanged, and the switch below does nothing for
        // that mode.
        if (GOR.iMapMode != 1)
        {
            GOR.iSelectCityID = Convert.ToInt16(sName);
        }

        // Mode 0 shows city information and mode 2 builds an army order. Any other mode only
        // updates the selected city ID.
        switch (GOR.iMapMode) {
            case 0:
                CityInfoShow();
                break;

            case 1:
                break;

            case 2:
                CityOrderShow();
                break;
        }
	}

	/// <summary>
	/// Shared game state. It is assigned in OnMouseUp, so CityInfoShow and CityOrderShow expect
	/// OnMouseUp to have run first.
	/// </summary>
	public GOR GOR;
    
    public void CityInfoShow() {
        int iPlayerAr = GOR.iPlayerCountryID[0];

        // Clears the alliance flag and text first, so a city with neither an alliance nor a
        // dominion does not keep the previous city's values.
        GOR.GUIMapBuild.img_allianceFlag.color = new Color(0f, 0f, 0f, 0f);
        GOR.GUIMapBuild.text_allaince.text = "";

        //顯示全滿區域賦予LunchScenes3觸碰事件
        GOR.goColFullScreen.SetActive(true);

        // Everything below the Read check depends on this city row. If no row matches, only the
        // armament list and the panel are shown at the end.
        GOR.ISE.DBCR("SELECT * FROM Map_Mode" + GOR.iGameMode + " where CityID =" + transform.parent.name);
        if (GOR.ISE.dbReader.Read())
        {
            GOR.iSelectCountryID = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("CountryID"));
            GOR.GUIMapBuild.img_cityFlag.sprite = GOR.img_allFlag[GOR.iSelectCountryID];
            GOR.GUIMapBuild.text_cityName.text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader["CityName" + GOR.iL].ToString());

            //城市資訊
            int iLivelihood = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Livelihood"));
            GOR.GUIMapBuild.text_cityLivelihood.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Livelihood[GOR.iL]) + iLivelihood;
            GOR.GUIMapBuild.slider_cityData[0].value = iLivelihood / 1000f;

            int iAgriculture = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Agriculture"));
            GOR.GUIMapBuild.ia = iAgriculture;
            GOR.GUIMapBuild.text_cityAgriculture.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Agriculture[GOR.iL]) + iAgriculture;
            GOR.GUIMapBuild.slider_cityData[1].value = iAgriculture / 1000f;

            int iIndustry = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Industry"));
            GOR.GUIMapBuild.ii = iIndustry;
            GOR.GUIMapBuild.text_cityIndustry.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Industry[GOR.iL]) + iIndustry;
            GOR.GUIMapBuild.slider_cityData[2].value = iIndustry / 1000f;

            int iBusiness = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Business"));
            GOR.GUIMapBuild.text_cityBusiness.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Business[GOR.iL]) + iBusiness;
            GOR.GUIMapBuild.slider_cityData[3].value = iBusiness / 1000f;

            //顯示間接徵收或招募
            int iCityRecruit = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Recruit"));
			int iAlliance = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Alliance"));
			// Later reads of dbReader continue on the city row, so DBCS calls here must leave
			// dbReader untouched.
			GOR.ISE.DBCS("SELECT Dominions FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + GOR.iSelectCountryID);
			int iDominions = Convert.ToInt16(GOR.ISE.sqlObj);

			// An alliance takes priority. The dominion owner's flag and name appear only when the
			// city's Alliance is 0 and its country's Dominions is non-zero.
			if (iAlliance != 0) {
				GOR.GUIMapBuild.img_allianceFlag.color = new Color(1f, 1f, 1f, 1f);
				GOR.GUIMapBuild.img_allianceFlag.sprite = GOR.img_allianceFlag [iAlliance];
				GOR.ISE.DBCS("SELECT Name" + GOR.iL + " FROM Alliance where ID =" + iAlliance);
				GOR.GUIMapBuild.text_allaince.text = GOR.SYS.GetReversal(GOR.iL, Convert.ToString(GOR.ISE.sqlObj));
			} else if (iDominions != 0) {
				GOR.GUIMapBuild.img_allianceFlag.color = new Color(1f, 1f, 1f, 1f);
				GOR.GUIMapBuild.img_allianceFlag.sprite = GOR.img_allFlag [iDominions];
				GOR.ISE.DBCS("SELECT CountryN" + GOR.iL + " FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + iDominions);
				GOR.GUIMapBuild.text_allaince.text = GOR.SYS.GetReversal(GOR.iL, Convert.ToString(GOR.ISE.sqlObj));
			}
            
            // The player's own city shows recruit control and order panels 1 and 2. Any other city
            // shows only order panel 0.
            if (GOR.iSelectCountryID == iPlayerAr)
            {
				if (iCityRecruit == 0)
				{
					// Income is Business × 20 × iPlayerRRatio × 0.01. For example, Business 300
					// with a ratio of 50 gives 3000. When recruiting is on, the income shown is 0.
					GOR.GUIMapBuild.text_cityIncome.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Income[GOR.iL]) + "+" + (iBusiness * 20 * GOR.GUIPolicy.iPlayerRRatio * 0.01);
					GOR.GUIMapBuild.toggle_cityRecruit.isOn = false;
				}
				else
				{
					GOR.GUIMapBuild.text_cityIncome.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Income[GOR.iL]) + 0;
					GOR.GUIMapBuild.toggle_cityRecruit.isOn = true;
				}
				GOR.GUIMapBuild.ui_cityRecruit.SetActive(true);
                GOR.GUIMapBuild.ui_cityOrder[0].SetActive(false);
                GOR.GUIMapBuild.ui_cityOrder[1].SetActive(true);
                GOR.GUIMapBuild.ui_cityOrder[2].SetActive(true);
            }
            else
            {
				// Foreign cities use a fixed rate: Business 300 gives 300 × 20 × 0.3 = 1800.
				GOR.GUIMapBuild.text_cityIncome.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Income[GOR.iL]) + "+" + (iBusiness * 20 * 0.3);
                GOR.GUIMapBuild.ui_cityRecruit.SetActive(false);
                GOR.GUIMapBuild.ui_cityOrder[0].SetActive(true);
                GOR.GUIMapBuild.ui_cityOrder[1].SetActive(false);
                GOR.GUIMapBuild.ui_cityOrder[2].SetActive(false);
            }
            
            //駐防軍
            GOR.iCityArmysNum[0] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Army"));
            GOR.iCityArmysNum[1] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Armor"));
            GOR.iCityArmysNum[2] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Fighter"));
            GOR.iCityArmysNum[3] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Warship"));
            GOR.iCityArmysNum[4] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Submarine"));
            GOR.iSelectArmyCityID = Convert.ToInt16(transform.parent.name);

            string sPlace = GOR.ISE.dbReader["Place"].ToString();
            // The port logo is hidden only when Place is "1" and the city has no warships and no
            // submarines. Any other place, or any naval unit, shows it.
            if (sPlace == "1" && GOR.iCityArmysNum[3] == 0 && GOR.iCityArmysNum[4] == 0)
            {
                GOR.GUIMapBuild.goLogoPort.SetActive(false);
            }
            else
            {
                GOR.GUIMapBuild.goLogoPort.SetActive(true);
            }

            // The city type text is built in three parts: the Place label, then the CityType
            // label, then the owning country's name.
            GOR.ISE.DBCS("SELECT L" + GOR.iL + " FROM TraText where Name = 'Place" + sPlace + "'");
            GOR.GUIMapBuild.text_cityType.text = GOR.SYS.GetReversal(GOR.iL, Convert.ToString(GOR.ISE.sqlObj));
            GOR.ISE.DBCS("SELECT L" + GOR.iL + " FROM TraText where Name = 'CityType" + GOR.ISE.dbReader["Type"].ToString() + "'");
            GOR.GUIMapBuild.text_cityType.text += " " + GOR.SYS.GetReversal(GOR.iL, Convert.ToString(GOR.ISE.sqlObj));

            float fxAxis = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
            float fyAxis = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
            GOR.vSelectCity = new Vector3(fxAxis, fyAxis, 0f);

            // This replaces dbReader's city row with the country row, so every city column has to
            // be read before this point.
            GOR.ISE.DBCR("SELECT CountryN" + GOR.iL + ",AArmamentID,RArmamentID,FArmamentID,NArmamentID,SArmamentID FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + GOR.iSelectCountryID);
            if (GOR.ISE.dbReader.Read())
            {
                //城府名稱+國家名稱
                GOR.GUIMapBuild.text_cityType.text += " " + GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader["CountryN" + GOR.iL].ToString());
                
                //顯示駐防軍
                GOR.ISE.DBCS("SELECT ID FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AArmamentID")));
                GOR.iSelectCityArmyID[0] = Convert.ToInt16(GOR.ISE.sqlObj);
                GOR.ISE.DBCS("SELECT ID FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("RArmamentID")));
                GOR.iSelectCityArmyID[1] = Convert.ToInt16(GOR.ISE.sqlObj);
                GOR.ISE.DBCS("SELECT ID FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("FArmamentID")));
                GOR.iSelectCityArmyID[2] = Convert.ToInt16(GOR.ISE.sqlObj);
                GOR.ISE.DBCS("SELECT ID FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("NArmamentID")));
                GOR.iSelectCityArmyID[3] = Convert.ToInt16(GOR.ISE.sqlObj);
                GOR.ISE.DBCS("SELECT ID FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("SArmamentID")));
                GOR.iSelectCityArmyID[4] = Convert.ToInt16(GOR.ISE.sqlObj);
            }
        }

        // These two calls run whether or not the city row was found, so the panel always opens.
        GOR.GUIMapBuild.ShowArmament();
        GOR.GUIMapBuild.ui_cityInfo.SetActive(true);
    }

    /// <summary>
    /// Relies on iSelectCityID set by OnMouseUp and on GOR.vSelectArmy already holding the selected
    /// army's position.
    /// </summary>
    public void CityOrderShow()
    {
        GOR.ISE.DBCR("SELECT * FROM Map_Mode" + GOR.iGameMode + " where CityID =" + GOR.iSelectCityID);
        // The Read result is not checked. The coordinate reads below assume the city row exists.
        GOR.ISE.dbReader.Read();

        float fxAxis = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
        float fyAxis = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
        GOR.vSelectCity = new Vector3(fxAxis, fyAxis, 0f);

        // The distance check passes if the city, or a copy of it shifted 16384 left in x, is
        // within range. For example, with an army at x 50 and a city at x 16400 on the same y, the
        // direct distance is 163.5, but the shifted copy is only 0.34 away.
        Vector3 vSelectArmyB = new Vector3(fxAxis - 16384f, fyAxis, 0f);
        float fRSCity = Vector3.Distance(GOR.vSelectCity, GOR.vSelectArmy) / 100;
        float fRSCityB = Vector3.Distance(vSelectArmyB, GOR.vSelectArmy) / 100;
        // Out of range: the double-click confirm button is hidden and the no-way message is shown
        // instead.
        if (fRSCity > GOR.fRadeRange && fRSCityB > GOR.fRadeRange)
        {
            GOR.btn_actEditDBlclickTrue.SetActive(false);
            GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.ArmyMNoWay[GOR.iL]);
            GOR.ui_msg.SetActive(true);
        }
        else
        {
            GOR.iSelectCityID = Convert.ToInt16(transform.parent.name);

            //選取目標城市判斷一下其聯盟和自治領的領土
            GOR.ISE.DBCS("SELECT CountryID FROM Map_Mode" + GOR.iGameMode + " where CityID =" + GOR.iSelectCityID);
            GOR.iSelectCountryID = Convert.ToInt16(GOR.ISE.sqlObj);
            // The second reader is used so dbReader keeps the target city row, which the attack
            // branch still reads for garrison counts.
            GOR.ISE.DBCR2("SELECT Alliance,Dominions FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
            GOR.ISE.dbReader2.Read();
            int iAlliance = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Alliance"));
            int iDominions = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Dominions"));

            GOR.ISE.DBCR2("SELECT Alliance,Dominions FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iSelectCountryID);
            GOR.ISE.dbReader2.Read();
            int iSelectAlliance = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Alliance"));
            int iSelectDominions = GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("Dominions"));

            // Action type 1 (garrison) applies to the player's own city. Type 2 (attack) applies
            // only to an enemy city.
            if (GOR.iSelectCountryID == GOR.iPlayerCountryID[0])
            {
                GOR.btn_actEditClickTrue.SetActive(true);
                GOR.goColFullScreen.SetActive(true);
                GOR.text_actEditClickTrue.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Garrisoned[GOR.iL]);
                GOR.iArmyActType = 1;
            }
            else if ((iAlliance == 0 || iAlliance != iSelectAlliance)
                    && iDominions != GOR.iSelectCountryID && iSelectDominions != GOR.iPlayerCountryID[0])
            {
                //允許攻擊
                GOR.btn_actEditClickTrue.SetActive(true);
                GOR.goColFullScreen.SetActive(true);
                GOR.text_actEditClickTrue.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Attack[GOR.iL]);
                GOR.iArmyActType = 2;

                //備戰部隊
                GOR.iCityArmysNum[0] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Army"));
                GOR.iCityArmysNum[1] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Armor"));
                GOR.iCityArmysNum[2] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Fighter"));
                GOR.iCityArmysNum[3] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Warship"));
                GOR.iCityArmysNum[4] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Submarine"));

                // dbReader is replaced with the target country's armament IDs after the garrison
                // counts have been copied.
                GOR.ISE.DBCR("SELECT AArmamentID,RArmamentID,FArmamentID,NArmamentID,SArmamentID FROM Country_Mode" + GOR.iGameMode + " where CountryID = " + GOR.iSelectCountryID);//顯示pop物件判斷兵種
                if (GOR.ISE.dbReader.Read())
                {
                    GOR.ISE.DBCS("SELECT Power FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AArmamentID")));
                    GOR.iCityArmysPower[0] = Convert.ToInt64(GOR.ISE.sqlObj);
                    GOR.ISE.DBCS("SELECT Power FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("RArmamentID")));
                    GOR.iCityArmysPower[1] = Convert.ToInt64(GOR.ISE.sqlObj);
                    GOR.ISE.DBCS("SELECT Power FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("FArmamentID")));
                    GOR.iCityArmysPower[2] = Convert.ToInt64(GOR.ISE.sqlObj);
                    GOR.ISE.DBCS("SELECT Power FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("NArmamentID")));
                    GOR.iCityArmysPower[3] = Convert.ToInt64(GOR.ISE.sqlObj);
                    GOR.ISE.DBCS("SELECT Power FROM Armament where ID = " + GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("SArmamentID")));
                    GOR.iCityArmysPower[4] = Convert.ToInt64(GOR.ISE.sqlObj);
                    // Total defending power is the sum of count × unit power over the five slots.
                    // For example, 10 Army at power 5 plus 2 Armor at power 20 gives 90.
                    GOR.iBeSelectArmyPower = GOR.iCityArmysNum[0] * GOR.iCityArmysPower[0] + GOR.iCityArmysNum[1] * GOR.iCityArmysPower[1] + GOR.iCityArmysNum[2] * GOR.iCityArmysPower[2] + GOR.iCityArmysNum[3] * GOR.iCityArmysPower[3] + GOR.iCityArmysNum[4] * GOR.iCityArmysPower[4];
                    // Raised to 1 so the stored power is never zero.
                    if (GOR.iBeSelectArmyPower == 0)
                    {
                        GOR.iBeSelectArmyPower = 1;
                    }
                }

                // Depends on the marker's child order: child 0 must carry a TextMesh and child 1 a
                // SpriteRenderer.
                GOR.textBeSelectArmyLoass = transform.parent.GetChild(0).GetComponent<TextMesh>();
                GOR.imageBeSelectCityFlag = transform.parent.GetChild(1).GetComponent<SpriteRenderer>();
            }
        }
    }
}
