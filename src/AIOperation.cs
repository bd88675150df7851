/*
 * Runs the AI half of each month. Operation first checks the game status. In hot-seat mode 3 it
 * moves to the next occupied seat, and only after the last seat does it start the AI pass; in
 * other modes it starts the pass at once. OptStart is a coroutine that pauses 0.1 s between steps
 * so the progress text can update. It copies the working *_update tables against the mode tables,
 * runs NumericalUpdata for income, growth, production and troop concentration, hands off to
 * AI_War, and finally sets the PlayerPrefs flag AIOptExeStatus that AIComplete.OptDoneUpdata
 * checks.
 */
using System;
using System.Collections;
using System.Data;
using UnityEngine;

public class AIOperation : MonoBehaviour
{
	public GOR GOR;

	public GameObject MessageBtn;

	/// <summary>
	/// Set to 0 when a turn starts and to 1 by AIComplete once the month is applied.
	/// </summary>
	public int AIStatus;

	/// <summary>
	/// Month number (1 to 12) parsed from the System date by NumericalUpdata. AIComplete uses it to
	/// pick ads.
	/// </summary>
	public int DateMonth;

	private WaitForSeconds WaitTime;

	/// <summary>
	/// Scratch buffer with five slots, refilled for each country row. 0 means that service has no
	/// armament.
	/// </summary>
	public int[] ArmamentID;

	/// <summary>
	/// Per-service multipliers, pasted as text straight into the production SQL.
	/// </summary>
	public string[] AIIndex;

	public void Operation()
	{
		GOR.SYS.GameStatus();
		if (GOR.SYS.iGameStatus == 0)
		{
			if (GOR.iGameMode == 3)
			{
				int lastSeatReached = 0;
				// Moves from the current seat to the next seat that holds a country. Example: with
				// 3 seats, seat 2 empty and seat 3 taken, starting at seat 1 selects seat 3.
				// Starting at seat 3 sets lastSeatReached, and the AI pass runs.
				for (int i = GOR.iHotSeatIDNum; i < GOR.CFR.iPlayerHSNumber + 1; i++)
				{
					if (i == GOR.CFR.iPlayerHSNumber)
					{
						lastSeatReached = 1;
						break;
					}
					if (GOR.iPlayerCountryID[i + 1] != 0)
					{
						GOR.iHotSeatIDNum = i + 1;
						break;
					}
				}
				if (lastSeatReached == 0)
				{
					GOR.iPlayerCredit[0] = PlayerPrefs.GetInt("PlayerCredit" + GOR.iHotSeatIDNum, 0);
					GOR.iPlayerCountryID[0] = PlayerPrefs.GetInt("PlayerCountryID" + GOR.iHotSeatIDNum, 0);
					GOR.img_playerFlag.sprite = GOR.img_allFlag[GOR.iPlayerCountryID[0]];
					GOR.GUIPolicy.IniCount();
					GOR.MAP.ChkPlayerFreeArmy();
					GOR.IniMain.IniDataPlay();
					GOR.MAP.IniMapPosPlayer();
					GOR.HistoryMain.ExeEven();
					GOR.goColFullScreen.SetActive(value: true);
					GOR.IniMain.goHotSeatPlayerInfo.SetActive(value: true);
					GOR.IniMain.imgHotSeatPCFlag.sprite = GOR.img_allFlag[GOR.iPlayerCountryID[0]];
					GOR.ISE.DBCS("SELECT CountryN" + GOR.iL + " FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + GOR.iPlayerCountryID[0]);
					GOR.IniMain.text_hotSeatPlayerCountryName.text = GOR.SYS.GetReversal(GOR.iL, Convert.ToString(GOR.ISE.sqlObj));
				}
				else
				{
					// Every human seat has moved, so the AI pass runs as in the other modes. Here
					// AIStatus is not reset.
					GOR.goColFullScreen.SetActive(value: true);
					GOR.ui_msgPolicyInfo.SetActive(value: true);
					WaitTime = new WaitForSeconds(0.1f);
					StartCoroutine(OptStart());
				}
			}
			else
			{
				AIStatus = 0;
				if (GOR.iGameMode == 2)
				{
					// The observer panel is set up only once per run. text_msgPolicyInfo is
					// redirected to the observer's label, so OptStart's progress text appears
					// there.
					if (!GOR.Observe.ui_MsgObserve.activeSelf)
					{
						GOR.Observe.ui_Menu.SetActive(value: false);
						GOR.Observe.ui_MsgObserve.SetActive(value: true);
						GOR.Observe.ui_btnBottomOBSStop.SetActive(value: true);
						GOR.text_msgPolicyInfo = GOR.Observe.text_OBSPclicy;
					}
				}
				else
				{
					GOR.goColFullScreen.SetActive(value: true);
					GOR.ui_msgPolicyInfo.SetActive(value: true);
				}
				WaitTime = new WaitForSeconds(0.1f);
				StartCoroutine(OptStart());
			}
		}
	}

	private IEnumerator OptStart()
	{
		GOR.text_msgPolicyInfo.text = "Start up country mission C1";
		yield return WaitTime;
		GOR.ISE.SqlCopy("Country_update", "Country_Mode" + GOR.iGameMode);
		GOR.ISE.SqlCopy("Map_update", "Map_Mode" + GOR.iGameMode);
		GOR.ISE.SqlCopy("MapArmy_update", "MapArmy_Mode" + GOR.iGameMode);
		GOR.text_msgPolicyInfo.text = "Fulfil the region mission U2";
		yield return WaitTime;
		NumericalUpdata();
		GOR.text_msgPolicyInfo.text = "Execute on troops mission W3";
		yield return WaitTime;
		GOR.AI_War.AIWarInitial();
		// This flag is what makes AIComplete.OptDoneUpdata apply the month-end work.
		PlayerPrefs.SetInt("AIOptExeStatus", 1);
	}

	public void NumericalUpdata()
	{
		// Reads the two-digit month into DateMonth and the "YYYY - MM" text into the observer's
		// date label.
		GOR.ISE.DBCR("SELECT strftime('%m',Date) as d,strftime('%Y - %m',Date) as DD FROM System WHERE ModeID =" + GOR.iGameMode);
		GOR.ISE.dbReader.Read();
		DateMonth = Convert.ToInt16(GOR.ISE.dbReader["D"].ToString());
		GOR.Observe.text_OBSDate.text = GOR.ISE.dbReader["DD"].ToString();
		// Income and growth run for each country row that matches sqlYesPlayerCountryID.
		GOR.ISE.DBCR("SELECT CountryID,LGDP,AGDP,IGDP,BGDP FROM Country_update where CountryID = " + GOR.sqlYesPlayerCountryID);
		while (GOR.ISE.dbReader.Read())
		{
			int countryID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
			GOR.ISE.DBCS("SELECT sum(Business) FROM Map_update where Recruit = 0 and CountryID = " + countryID);
			string businessText = Convert.ToString(GOR.ISE.sqlObj);
			// An empty result, as when the country has no matching cities, skips income.
			if (businessText != string.Empty)
			{
				int business = Convert.ToInt32(businessText);
				// Income is 20 × Business summed over cities with Recruit = 0, reduced by the
				// share spent on the four GDP settings. Example: business 50 and settings adding
				// to 40 give 1000 × 60 / 100 = 600. It is only added while Money is below 1e9.
				GOR.ISE.DBCN("UPDATE Country_update SET Money = Money+" + business * 20 + "*(100-LGDP-AGDP-IGDP-BGDP)/100 where CountryID = " + countryID + " and Money<1000000000");
			}
			// Each GDP setting becomes a per-city change through GDPadd. Cities at 1000 or more in
			// that stat are not changed.
			int livelihoodAdd = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("LGDP")));
			int agricultureAdd = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AGDP")));
			int industryAdd = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("IGDP")));
			int businessAdd = GDPadd(GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("BGDP")));
			GOR.ISE.DBCN("UPDATE Map_update SET Livelihood = Livelihood +" + livelihoodAdd + " where CountryID = " + countryID + " and Livelihood<1000");
			GOR.ISE.DBCN("UPDATE Map_update SET Agriculture = Agriculture +" + agricultureAdd + " where CountryID = " + countryID + " and Agriculture<1000");
			GOR.ISE.DBCN("UPDATE Map_update SET Industry = Industry +" + industryAdd + " where CountryID = " + countryID + " and Industry<1000");
			GOR.ISE.DBCN("UPDATE Map_update SET Business = Business +" + businessAdd + " where CountryID = " + countryID + " and Business<1000");
		}
		// Production runs for every country, not only the filtered set above.
		GOR.ISE.DBCR("SELECT CountryID,AArmamentID,RArmamentID,FArmamentID,NArmamentID,SArmamentID FROM Country_update");
		while (GOR.ISE.dbReader.Read())
		{
			int countryID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
			ArmamentID[0] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AArmamentID"));
			ArmamentID[1] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("RArmamentID"));
			ArmamentID[2] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("FArmamentID"));
			ArmamentID[3] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("NArmamentID"));
			ArmamentID[4] = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("SArmamentID"));
			for (int i = 0; i < 5; i++)
			{
				if (ArmamentID[i] == 0)
				{
					continue;
				}
				GOR.ISE.DBCS("SELECT Production FROM Armament where ID = " + ArmamentID[i]);
				float production = Convert.ToSingle(GOR.ISE.sqlObj);
				switch (i)
				{
				case 0:
				case 1:
				case 2:
					// Adds AIIndex[i] × Production, cast to int, to the service's column in
					// recruiting cities. Example: index "2" and production 1.5 add 3. Services 3
					// and 4 also require Place = 2.
					GOR.ISE.DBCN("UPDATE Map_update SET " + GOR.CFR.sArmsServicesName[i] + "=Cast((" + GOR.CFR.sArmsServicesName[i] + "+" + AIIndex[i] + "*" + production + ") as int) where CountryID =" + countryID + "  and Recruit=1");
					break;
				case 3:
				case 4:
					GOR.ISE.DBCN("UPDATE Map_update SET " + GOR.CFR.sArmsServicesName[i] + "=Cast((" + GOR.CFR.sArmsServicesName[i] + "+" + AIIndex[i] + "*" + production + ") as int) where CountryID =" + countryID + " and Recruit=1 and Place=2");
					break;
				}
			}
		}
		for (int j = 1; j < GOR.CFR.iPlayerHSNumber + 1; j++)
		{
			// For each hot-seat country, each city not marked Concentrate = 1 sends a share of its
			// units to the concentration cities in its Area.
			GOR.ISE.DBCR3("SELECT CityID,Area,Army,Armor,Fighter,Warship,Submarine FROM Map_update where CountryID= " + GOR.iPlayerCountryID[j] + " and Concentrate!=1");
			while (GOR.ISE.dbReader3.Read())
			{
				int cityID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CityID"));
				int army = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Army"));
				int area = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("Area"));
				int concentrateCount = 0;
				GOR.ISE.DBCS("SELECT count(*) FROM Map_update where Area = " + area + " and CountryID=" + GOR.iPlayerCountryID[j] + " and Concentrate=1");
				if (Convert.ToString(GOR.ISE.sqlObj) != string.Empty)
				{
					concentrateCount = Convert.ToInt16(GOR.ISE.sqlObj);
				}
				// With no concentration city in the Area, this city keeps its units.
				if (concentrateCount == 0)
				{
					continue;
				}
				if (army > 0 || army < 100000000)
				{
					// The sent share is split evenly and truncated. Example: army 1000 and two
					// concentration cities give each +125, and the source loses 250. The shares
					// are 25% army, 35% armor, 80% fighters and 50% warships and submarines.
					GOR.ISE.DBCN("UPDATE Map_update SET Army = Army+" + (long)(army * 0.25 / concentrateCount) + " Where CountryID= " + GOR.iPlayerCountryID[j] + " and Area = " + area + " and Concentrate=1");
					GOR.ISE.DBCN("UPDATE Map_update SET Army = Army-" + (long)(army * 0.25) + " Where  CityID = " + cityID);
				}
				int armor = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Armor"));
				if (armor > 0 || armor < 10000000)
				{
					GOR.ISE.DBCN("UPDATE Map_update SET Armor = Armor+" + (long)(armor * 0.35 / concentrateCount) + " Where CountryID= " + GOR.iPlayerCountryID[j] + " and Area = " + area + " and Concentrate=1");
					GOR.ISE.DBCN("UPDATE Map_update SET Armor = Armor-" + (long)(armor * 0.35) + " Where  CityID = " + cityID);
				}
				int fighter = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Fighter"));
				if (fighter > 0 || fighter < 10000000)
				{
					GOR.ISE.DBCN("UPDATE Map_update SET Fighter = Fighter+" + (long)(fighter * 0.8 / concentrateCount) + " Where CountryID= " + GOR.iPlayerCountryID[j] + " and Area = " + area + " and Concentrate=1");
					GOR.ISE.DBCN("UPDATE Map_update SET Fighter = Fighter-" + (long)(fighter * 0.8) + " Where  CityID = " + cityID);
				}
				int warship = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Warship"));
				if (warship > 0 || warship < 1000000)
				{
					GOR.ISE.DBCN("UPDATE Map_update SET Warship = Warship+" + (long)(warship * 0.5 / concentrateCount) + " Where CountryID= " + GOR.iPlayerCountryID[j] + " and Area = " + area + " and Concentrate=1");
					GOR.ISE.DBCN("UPDATE Map_update SET Warship = Warship-" + (long)(warship * 0.5) + " Where  CityID = " + cityID);
				}
				int submarine = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Submarine"));
				if (submarine > 0 || submarine < 1000000)
				{
					GOR.ISE.DBCN("UPDATE Map_update SET Submarine = Submarine+" + (long)(submarine * 0.5 / concentrateCount) + " Where CountryID= " + GOR.iPlayerCountryID[j] + " and Area = " + area + " and Concentrate=1");
					GOR.ISE.DBCN("UPDATE Map_update SET Submarine = Submarine-" + (long)(submarine * 0.5) + " Where  CityID = " + cityID);
				}
			}
		}
	}

	/// <summary>
	/// Maps a GDP setting to a per-month stat change: 0 gives −1, 10 gives 0, 20 gives 1, 30 gives
	/// 2, 40 gives 3. Any other value gives 0.
	/// </summary>
	public int GDPadd(int g)
	{
		int result = 0;
		switch (g)
		{
		case 0:
			result = -1;
			break;
		case 10:
			result = 0;
			break;
		case 20:
			result = 1;
			break;
		case 30:
			result = 2;
			break;
		case 40:
			result = 3;
			break;
		}
		return result;
	}
}
