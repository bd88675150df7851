/*
 * Starts a game scene in a fixed order: open the database, initialize GOR and start music. It then
 * either enters observe mode or sets up the player's country, loads scenario data, positions the
 * map and runs the current date's history events. IniDataPlay reseeds the mode's tables when they
 * are empty and reads the date, money and alliance into the HUD. In mode 3 a hot-seat panel names
 * the current player's country.
 */
using System;
using System.Data;
using UnityEngine;
using UnityEngine.UI;

public class IniMain : MonoBehaviour
{
	public GOR GOR;

	public GameObject goColonialManage;

	public GameObject goHotSeatPlayerInfo;

	public Text text_hotSeatPlayerCountryName;

	public Image imgHotSeatPCFlag;

	private void Start()
	{
		GOR.ISE.DBConnection();
		GOR.goPtc_explode_01.SetActive(value: false);
		GOR.GORInitialize();
		// GameMusic 1 plays the mode's own track, larger values pick track value minus 2 (3 gives
		// BGM[1]), and 0 or less plays nothing.
		int iMusic = PlayerPrefs.GetInt("GameMusic");
		if (iMusic == 1)
		{
			GOR.BGM[GOR.iGameMode].Play();
		}
		else if (iMusic > 1)
		{
			GOR.BGM[iMusic - 2].Play();
		}
		if (PlayerPrefs.GetInt("FColonialManage") == 1)
		{
			goColonialManage.SetActive(value: true);
		}
		// Country 0 means there is no player country; outside mode 3 that switches to observe
		// mode.
		if (GOR.iPlayerCountryID[0] == 0 && GOR.iGameMode != 3)
		{
			GOR.Observe.ObserveIni();
		}
		else
		{
			GOR.img_playerFlag.sprite = GOR.img_allFlag[GOR.iPlayerCountryID[0]];
			GOR.GUIPolicy.IniCount();
			GOR.MAP.ChkPlayerFreeArmy();
		}
		IniDataPlay();
		GOR.MAP.IniMapPosPlayer();
		GOR.HistoryMain.ExeEven();
		if (GOR.iGameMode == 3)
		{
			GOR.goColFullScreen.SetActive(value: true);
			goHotSeatPlayerInfo.SetActive(value: true);
			imgHotSeatPCFlag.sprite = GOR.img_allFlag[GOR.iPlayerCountryID[0]];
			GOR.ISE.DBCS("SELECT CountryN" + GOR.iL + " FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + GOR.iPlayerCountryID[0]);
			text_hotSeatPlayerCountryName.text = GOR.SYS.GetReversal(GOR.iL, Convert.ToString(GOR.ISE.sqlObj));
		}
	}

	public void IniDataPlay()
	{
		GOR.ISE.DBCR("SELECT CountryID FROM Country_Mode" + GOR.iGameMode + " limit 1");
		GOR.ISE.DBCR2("SELECT CityID FROM Map_Mode" + GOR.iGameMode + " limit 1");
		// If either mode table has no rows, all three mode tables are passed to SqlCopy with their
		// _update counterparts.
		if (!GOR.ISE.dbReader.Read() || !GOR.ISE.dbReader2.Read())
		{
			GOR.ISE.SqlCopy("Country_Mode" + GOR.iGameMode, "Country_update");
			GOR.ISE.SqlCopy("Map_Mode" + GOR.iGameMode, "Map_update");
			GOR.ISE.SqlCopy("MapArmy_Mode" + GOR.iGameMode, "MapArmy_update");
		}
		// The date becomes "YYYY - MM", the exact form that History1914 and HistoryMain match
		// against.
		GOR.ISE.DBCS("SELECT strftime('%Y - %m',Date) as DD FROM System where ModeID =" + GOR.iGameMode);
		GOR.text_playerDate.text = Convert.ToString(GOR.ISE.sqlObj);
		// In mode 2 the money field shows the number of countries instead.
		if (GOR.iGameMode == 2)
		{
			GOR.ISE.DBCS("SELECT count(*) FROM Country_Mode" + GOR.iGameMode);
			if (Convert.ToString(GOR.ISE.sqlObj) != string.Empty)
			{
				GOR.text_playerMoney.text = Convert.ToString(GOR.ISE.sqlObj);
			}
		}
		else if (GOR.iPlayerCountryID[0] != 0)
		{
			GOR.ISE.DBCR("SELECT Money,Alliance FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
			if (GOR.ISE.dbReader.Read())
			{
				GOR.text_playerMoney.text = GOR.ISE.dbReader["Money"].ToString();
				int iAlliance = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Alliance"));
				// Alliance 0 hides the alliance flag; other values index img_allianceFlag.
				if (iAlliance == 0)
				{
					GOR.img_playerAllianceFlag.gameObject.SetActive(value: false);
				}
				else
				{
					GOR.img_playerAllianceFlag.gameObject.SetActive(value: true);
					GOR.img_playerAllianceFlag.sprite = GOR.img_allianceFlag[iAlliance];
				}
				GOR.img_playerAllianceFlag.sprite = GOR.img_allianceFlag[iAlliance];
			}
			else
			{
				// A player country with no row in Country_Mode is reset to 0, and observing
				// starts.
				GOR.iPlayerCountryID[0] = 0;
				GOR.Observe.ObserveIni();
			}
		}
	}

	public void BtnURLOpenMovie(int m)
	{
		// Opens one of two external pages for m 0 or 1, picking a different page on Chinese system
		// languages; other values do nothing.
		switch (m)
		{
		case 0:
			if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				Application.OpenURL("https://baike.baidu.com/item/%E8%A1%80%E6%88%98%E9%92%A2%E9%94%AF%E5%B2%AD/19783267?fr=aladdin");
			}
			else
			{
				Application.OpenURL("https://wikipedia.org/wiki/Hacksaw_Ridge");
			}
			break;
		case 1:
			if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				Application.OpenURL("https://baike.baidu.com/item/%E6%8B%AF%E6%95%91%E5%A4%A7%E5%85%B5%E7%91%9E%E6%81%A9/62804?fromtitle=Saving%20Private%20Ryan&fromid=5036170&fr=aladdin");
			}
			else
			{
				Application.OpenURL("https://wikipedia.org/wiki/Saving_Private_Ryan");
			}
			break;
		}
	}
}
