/*
 * Shows dated story events in mode 0 as a paged panel. ExeEven first runs History1914's triggers,
 * then loads the first EventMain1914 row for the current date. iEventTextOrder holds the next
 * page's OrderID, and each EventTextNext call shows that page and checks whether another follows.
 * A situation panel hidden when the panel opens is remembered in iWarSituation so that Quit can
 * restore it.
 */
using System;
using System.Data;
using UnityEngine;
using UnityEngine.UI;

public class HistoryMain : MonoBehaviour
{
	public GOR GOR;

	public GameObject obj_EventPanel;

	public RawImage img_Event;

	public Text text_Event;

	public GameObject btn_EventTextNext;

	public int iEventTextOrder;

	public int iEventImage;

	public int iWarSituation;

	public void ExeEven()
	{
		// History triggers run in every mode except 1, unless the AIOptExeStatus preference, which
		// defaults to 1, holds another value.
		if (GOR.iGameMode != 1 && PlayerPrefs.GetInt("AIOptExeStatus", 1) == 1)
		{
			GOR.History1914.ExeEven(GOR.text_playerDate.text);
		}
		if (GOR.iGameMode != 0)
		{
			return;
		}
		// Quotes in the date are doubled so it forms a valid SQL string literal; the text comes
		// from the TextT column for language iL.
		GOR.ISE.DBCR(string.Concat("SELECT Image,TextT", GOR.iL, " FROM EventMain1914 where Date = '", GOR.text_playerDate.text.Replace("'", "''"), "' limit 1"));
		if (GOR.ISE.dbReader.Read())
		{
			iEventImage = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Image"));
			// Image 0 means no picture; other values load EventMain1914/<number> from Resources.
			if (iEventImage != 0)
			{
				img_Event.texture = (Texture2D)Resources.Load("EventMain1914/" + iEventImage);
				img_Event.gameObject.SetActive(value: true);
			}
			else
			{
				img_Event.gameObject.SetActive(value: false);
			}
			text_Event.text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader["TextT" + GOR.iL].ToString());
			obj_EventPanel.SetActive(value: true);
			GOR.goColFullScreen.SetActive(value: true);
			if (GOR.ui_situation.activeSelf)
			{
				iWarSituation = 1;
				GOR.ui_situation.SetActive(value: false);
			}
			// The first page is read without an OrderID filter, so paging continues from OrderID
			// 2; the Next button shows only if that row exists.
			iEventTextOrder = 2;
			GOR.ISE.DBCR("SELECT OrderID FROM EventMain1914 where Date = '" + GOR.text_playerDate.text.Replace("'", "''") + "' and OrderID = " + iEventTextOrder + " limit 1");
			if (GOR.ISE.dbReader.Read())
			{
				btn_EventTextNext.SetActive(value: true);
			}
			else
			{
				btn_EventTextNext.SetActive(value: false);
			}
		}
	}

	public void EventTextNext()
	{
		GOR.ISE.DBCR(string.Concat("SELECT Image,TextT", GOR.iL, " FROM EventMain1914 where Date = '", GOR.text_playerDate.text.Replace("'", "''"), "' and OrderID = ", iEventTextOrder, " limit 1"));
		if (GOR.ISE.dbReader.Read())
		{
			text_Event.gameObject.SetActive(value: false);
			int iImage = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Image"));
			if (iImage != 0)
			{
				if (iImage != iEventImage)
				{
					img_Event.gameObject.SetActive(value: false);
					iEventImage = iImage;
				}
				img_Event.texture = (Texture2D)Resources.Load("EventMain1914/" + iImage);
				img_Event.gameObject.SetActive(value: true);
			}
			else
			{
				img_Event.gameObject.SetActive(value: false);
			}
			text_Event.text = GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader["TextT" + GOR.iL].ToString());
			// Advances after showing the page, so the lookup below probes the page after this one.
			iEventTextOrder++;
			text_Event.gameObject.SetActive(value: true);
			GOR.ISE.DBCR("SELECT OrderID FROM EventMain1914 where Date = '" + GOR.text_playerDate.text.Replace("'", "''") + "' and OrderID = " + iEventTextOrder + " limit 1");
			if (GOR.ISE.dbReader.Read())
			{
				btn_EventTextNext.SetActive(value: true);
			}
			else
			{
				btn_EventTextNext.SetActive(value: false);
			}
		}
		else
		{
			btn_EventTextNext.SetActive(value: false);
		}
	}

	public void Quit()
	{
		if (iWarSituation == 1)
		{
			GOR.ui_situation.SetActive(value: true);
			iWarSituation = 0;
		}
	}
}
