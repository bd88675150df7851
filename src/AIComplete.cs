/*
 * Finishes a simulated month once the AI pass in AIOperation has set the PlayerPrefs flag
 * AIOptExeStatus to 1. OptDoneUpdata clamps unit and economy values in Map_update, clears army
 * actions, moves the mode's date forward one month and copies the working *_update tables against
 * the per-mode tables. OptOver then redraws the map and UI and clears the flag. In mode 2 it keeps
 * the observer loop going by calling Operation again. In hot-seat mode 3 it hands control back to
 * the first occupied seat. The other methods switch the observer view between the city map and the
 * global map.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AIComplete : MonoBehaviour
{
	/// <summary>
	/// Shared hub through which every other component, database helper and UI object is reached.
	/// </summary>
	public GOR GOR;

	/// <summary>
	/// Set to 1 by ObserveStop and cleared by OptOver. While it is 0, OptOver in mode 2 starts the
	/// next AI turn.
	/// </summary>
	public int iObserveStop;

	/// <summary>
	/// 0 shows the rebuilt city map, 1 shows the global map. ObserveMapSwitch flips it.
	/// </summary>
	public int iMapShowType;

	/// <summary>
	/// World position of the global-map flag, saved before the flag is moved so the switch back can
	/// put it where it was.
	/// </summary>
	public Vector3 vGlobalMapFlag;

	public void OptDoneUpdata()
	{
		int optExeStatus = PlayerPrefs.GetInt("AIOptExeStatus", 0);
		// The month-end work runs only when OptStart finished and stored 1. Otherwise only the ad
		// checks and OptOver run.
		if (optExeStatus == 1)
		{
			// Negative counts are raised to 0 and oversized ones are lowered to a per-column cap,
			// so the values read next month stay in range.
			GOR.ISE.DBCN("UPDATE Map_update SET Army=0 where Army<0");
			GOR.ISE.DBCN("UPDATE Map_update SET Armor=0 where Armor<0");
			GOR.ISE.DBCN("UPDATE Map_update SET Fighter=0 where Fighter<0");
			GOR.ISE.DBCN("UPDATE Map_update SET Warship=0 where Warship<0");
			GOR.ISE.DBCN("UPDATE Map_update SET Submarine=0 where Submarine<0");
			GOR.ISE.DBCN("UPDATE Map_update SET Army=100000000 where Army>100000000");
			GOR.ISE.DBCN("UPDATE Map_update SET Armor=10000000 where Armor>10000000");
			GOR.ISE.DBCN("UPDATE Map_update SET Fighter=10000000 where Fighter>10000000");
			GOR.ISE.DBCN("UPDATE Map_update SET Warship=1000000 where Warship>1000000");
			GOR.ISE.DBCN("UPDATE Map_update SET Submarine=1000000 where Submarine>1000000");
			GOR.ISE.DBCN("UPDATE Map_update SET Livelihood=0 where Livelihood<0");
			GOR.ISE.DBCN("UPDATE Map_update SET Agriculture=0 where Agriculture<0");
			GOR.ISE.DBCN("UPDATE Map_update SET Industry=0 where Industry<0");
			GOR.ISE.DBCN("UPDATE Map_update SET Business=0 where Business<0");
			GOR.ISE.DBCN("UPDATE MapArmy_update SET Action = 0");
			// The date moves forward one calendar month for the current mode only. DateMonth still
			// holds the month read before this step.
			GOR.ISE.DBCN("UPDATE System SET Date=date(Date,'+1 month') where ModeID=" + GOR.iGameMode);
			// These are the same three table pairs as in OptStart, with the arguments in the
			// opposite order.
			GOR.ISE.SqlCopy("Country_Mode" + GOR.iGameMode, "Country_update");
			GOR.ISE.SqlCopy("Map_Mode" + GOR.iGameMode, "Map_update");
			GOR.ISE.SqlCopy("MapArmy_Mode" + GOR.iGameMode, "MapArmy_update");
			GOR.AIOperation.AIStatus = 1;
		}
		// Month 3 shows an ad through ADU and month 9 through ADG. Other months show none.
		if (GOR.AIOperation.DateMonth == 3)
		{
			GOR.ADU.Showad();
		}
		else if (GOR.AIOperation.DateMonth == 9)
		{
			GOR.ADG.ShowAD();
		}
		OptOver();
	}

	private void OptOver()
	{
		// GameStatus refreshes iGameStatus. Any nonzero status ends here, so the flag is not
		// cleared and neither observing nor hot-seat handling continues.
		GOR.SYS.GameStatus();
		if (GOR.SYS.iGameStatus != 0)
		{
			return;
		}
		if (iMapShowType == 0)
		{
			GOR.MAP.ReBuildMap();
		}
		else
		{
			GOR.GUIGlobalMap.ToShow();
		}
		GOR.IniMain.IniDataPlay();
		if (GOR.iGameMode != 2)
		{
			// The rewarded-ad button appears in months 12 and 5, but only if either ad network has
			// a video ready. ADU.iBtnADTpye records which month it was offered in.
			if ((GOR.AIOperation.DateMonth == 12 || GOR.AIOperation.DateMonth == 5) && (Advertisement.IsReady("rewardedVideo") || GOR.ADG.rewardBasedVideo.IsLoaded()))
			{
				GOR.ADU.iBtnADTpye = GOR.AIOperation.DateMonth;
				GOR.goRewardedADBtn.SetActive(value: true);
			}
			GOR.MAP.ChkPlayerFreeArmy();
			int situationShown = 0;
			// If any child of the situation panel is active, the panel is shown and the
			// full-screen cover stays up. If none is active, the cover is hidden.
			for (int i = 0; i < GOR.ui_situation_main.transform.childCount; i++)
			{
				if (GOR.ui_situation_main.transform.GetChild(i).gameObject.activeSelf)
				{
					situationShown = 1;
					GOR.ui_situation.SetActive(value: true);
					break;
				}
			}
			if (situationShown == 0)
			{
				GOR.goColFullScreen.SetActive(value: false);
			}
			GOR.ui_msgPolicyInfo.SetActive(value: false);
		}
		else if (iObserveStop == 0)
		{
			// In observer mode each finished month starts the next AI turn at once. ObserveStop
			// breaks this loop.
			GOR.AIOperation.Operation();
		}
		else
		{
			// Stopping the observer resets the flag and restores the menu and global map, leaving
			// the game idle until Operation is called again.
			iObserveStop = 0;
			GOR.Observe.ui_MsgObserve.SetActive(value: false);
			GOR.Observe.ui_Menu.SetActive(value: true);
			GOR.goColFullScreen.SetActive(value: false);
			GOR.GUIGlobalMap.goGlobalMapBG.SetActive(value: true);
			GOR.GUIGlobalMap.goGlobalDomain.SetActive(value: false);
		}
		GOR.HistoryMain.ExeEven();
		// Clearing the flag here means a repeated OptDoneUpdata will not advance the date a second
		// time.
		PlayerPrefs.SetInt("AIOptExeStatus", 0);
		if (GOR.iGameMode == 3)
		{
			// Picks the lowest seat from 1 to iPlayerHSNumber that holds a country. Seat 0 is then
			// loaded with that player's saved credit and country.
			for (int seat = 1; seat < GOR.CFR.iPlayerHSNumber + 1; seat++)
			{
				if (GOR.iPlayerCountryID[seat] != 0)
				{
					GOR.iHotSeatIDNum = seat;
					break;
				}
			}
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
	}

	/// <summary>
	/// Called from the observer's stop button. If the global map is up, it switches back to the
	/// city map first.
	/// </summary>
	public void ObserveStop()
	{
		iObserveStop = 1;
		GOR.Observe.ui_btnBottomOBSStop.SetActive(value: false);
		if (iMapShowType == 1)
		{
			ObserveMapSwitch();
		}
	}

	public void ObserveMapSwitch()
	{
		if (iMapShowType == 0)
		{
			iMapShowType = 1;
			GOR.Observe.img_btnGlobalMap.color = new Color(0f, 1f, 0f, 0.41f);
			GOR.Observe.ui_Menu.SetActive(value: true);
			// Going to the global map hides entries 1 to 7 and shows entry 0 in their place.
			for (int i = 1; i < 8; i++)
			{
				GOR.Observe.ui_GlobalMap[i].SetActive(value: false);
			}
			GOR.Observe.ui_GlobalMap[0].SetActive(value: true);
			vGlobalMapFlag = GOR.Observe.ui_GlobalMapFlag.transform.position;
			// The flag is parked at a fixed local offset. Its earlier world position was saved
			// just above.
			GOR.Observe.ui_GlobalMapFlag.transform.localPosition = new Vector3(0f, 195f, 0f);
		}
		else
		{
			iMapShowType = 0;
			GOR.Observe.img_btnGlobalMap.color = new Color(1f, 1f, 1f, 0.41f);
			GOR.Observe.ui_Menu.SetActive(value: false);
			GOR.Observe.ui_GlobalMapFlag.transform.position = vGlobalMapFlag;
			// The switch back shows entries 1 to 5 and hides entry 0. Exactly one of entries 6 and
			// 7 is then shown, chosen by GUIGlobalMap.iDomainType.
			for (int i = 1; i < 6; i++)
			{
				GOR.Observe.ui_GlobalMap[i].SetActive(value: true);
			}
			GOR.Observe.ui_GlobalMap[0].SetActive(value: false);
			if (GOR.GUIGlobalMap.iDomainType == 0)
			{
				GOR.Observe.ui_GlobalMap[6].SetActive(value: false);
				GOR.Observe.ui_GlobalMap[7].SetActive(value: true);
			}
			else
			{
				GOR.Observe.ui_GlobalMap[6].SetActive(value: true);
				GOR.Observe.ui_GlobalMap[7].SetActive(value: false);
			}
		}
	}
}
