/*
 * Builds paged country lists of ten rows each, ordered by CityNum descending, from pooled row
 * objects. In list type 1, only countries with no alliance and no dominion owner are shown, as
 * alliance invitation candidates. Other list types show all countries. ReadListContent must run
 * first because it sets the filter, list type and page count, refreshes CityNum and draws page 1;
 * the paging methods reuse that state. Invite rows get a success chance built from troop-strength
 * scores, and AInviteExe rolls against it, updates the alliance tables and redraws the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIListItem : MonoBehaviour
{
	public GOR GOR;
	public GameObject ui_goCountryList_main;
	public GameObject pre_countryListItem;
	public Text text_page;

	public GameObject ui_goCountryListAI_main;
	public GameObject pre_countryListItemAI;
	public Text text_pageAI;

	/// <summary>
	/// Grows by 30 per drawn row and sets the list content height.
	/// </summary>
	public int iPanelHeight;
	public int iPageAll;
	public int iPageNow;
	/// <summary>
	/// WHERE clause appended to every list query; empty for the full list. ReadListContent sets it,
	/// and the paging methods reuse it.
	/// </summary>
	private string dbA;
	private int iListType;
	/// <summary>
	/// Indexed by pool slot, the same number given to each invite button as iBtnID, so these arrays
	/// must be as large as the invite item pool.
	/// </summary>
	public int[] iAInviteCountryID;
	public int[] iAInviteSuccess;
	/// <summary>
	/// AInviteExe rolls only when this is nonzero and resets it to 0 after every roll.
	/// </summary>
	public int iAInviteExe;


	public void ReadListContent (int t)
	{
		iListType = t;
		iPageNow = 1;
		if (t == 1) {
			dbA = " where Alliance=0 and Dominions=0";
		} else {
			dbA = string.Empty;
		}
		GOR.ISE.DBCS ("SELECT count(*) FROM Country_Mode" + GOR.iGameMode + dbA);
		if (System.Convert.ToString (GOR.ISE.sqlObj) != string.Empty) {
			int ss_cityNum = System.Convert.ToInt16 (GOR.ISE.sqlObj);
			// Page count is the row count divided by ten, rounded up. For example, 25 rows give
			// 25/10+1 = 3 pages, and 20 rows give a remainder of 0, so 2 pages.
			iPageAll = ss_cityNum / 10 + 1;
			int ss_last = ss_cityNum % 10;
			if (ss_last == 0) {
				iPageAll = ss_cityNum / 10;
			}
		}
		// Refreshes CityNum from the map table for the filtered countries before they are sorted
		// by it.
		GOR.ISE.DBCR ("SELECT * FROM Country_Mode" + GOR.iGameMode + dbA);
		while (GOR.ISE.dbReader.Read ()) {			
			int ss_id = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("CountryID"));
			GOR.ISE.DBCS ("SELECT count(*) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + ss_id);
			if (System.Convert.ToString (GOR.ISE.sqlObj) != string.Empty) {
				int ss_cityNum = System.Convert.ToInt16 (GOR.ISE.sqlObj);
				GOR.ISE.DBCN ("UPDATE Country_Mode" + GOR.iGameMode + " SET CityNum = " + ss_cityNum + " Where CountryID =" + ss_id);
			}
		}
		string str = "SELECT * FROM Country_Mode" + GOR.iGameMode + dbA + " order by CityNum DESC limit 10";
		if (t == 1) {
			ReadDataAI (str);
		} else {
			ReadData (str);
		}
	}

	// Read from db and create country list item from pool list
	public void ReadData (string sqlstr)
	{
		iPanelHeight = 0;
		GOR.SYS.GSetFalseALL (ui_goCountryList_main);
		GOR.ISE.DBCR (sqlstr);
		while (GOR.ISE.dbReader.Read ()) {			
			// The content rect is resized on every row, so its final height is 30 times the number
			// of rows.
			iPanelHeight = iPanelHeight + 30;
			GOR.POL.iSetPoolType = 0;
			// iSetPoolType is set to 0 before each request; the returned value indexes
			// poolCountryInfoItem.
			int poolRm = GOR.POL.iGetPoolNum (GOR.POL.poolCountryInfoItem, pre_countryListItem);
			GOR.POL.poolCountryInfoItem [poolRm].GetComponent<RectTransform> ().SetParent (ui_goCountryList_main.GetComponent<RectTransform> ());
			GOR.POL.poolCountryInfoItem [poolRm].transform.localScale = new Vector3 (1, 1, 1);
			ui_goCountryList_main.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0f, iPanelHeight);
			GOR.POL.poolCountryInfoItem [poolRm].transform.localPosition = new Vector3 (0f, 0f, 0f);

			int ss_id = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("CountryID"));
			int ss_ca = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Alliance"));
			// Alliance 0 means no alliance, so the flag image is made fully transparent. Otherwise
			// it is made opaque and given the alliance flag.
			if (ss_ca == 0) {
				GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (8).GetComponent<Image> ().color = new Color (0, 0, 0, 0);

			} else {
				GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (8).GetComponent<Image> ().color = new Color (1, 1, 1, 1);
				GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (8).GetComponent<Image> ().sprite = GOR.img_allianceFlag [ss_ca];
			}
			// Children are addressed by fixed index (8 to 15), so the row prefab's child order
			// must match.
			GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (9).GetComponent<Image> ().sprite = GOR.img_allFlag [ss_id];
			GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (10).GetComponent<Text> ().text = GOR.SYS.GetReversal (GOR.iL, GOR.ISE.dbReader ["CountryN" + GOR.iL].ToString ());
			GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (11).GetComponent<Text> ().text = GOR.ISE.dbReader ["CityNum"].ToString ();
			// Each branch total is the sum of that unit column over the country's map rows, plus
			// the MapArmy numbers under the country's armament ID for that branch.
			long ss_A = GetArmyDataCity ("Army", ss_id);
			long ss_R = GetArmyDataCity ("Armor", ss_id);
			long ss_F = GetArmyDataCity ("Fighter", ss_id);
			long ss_N = GetArmyDataCity ("Warship", ss_id);
			long ss_M_A = GetArmyDataMap (GOR.ISE.dbReader ["AArmamentID"].ToString (), ss_id);
			long ss_M_R = GetArmyDataMap (GOR.ISE.dbReader ["RArmamentID"].ToString (), ss_id);
			long ss_M_F = GetArmyDataMap (GOR.ISE.dbReader ["FArmamentID"].ToString (), ss_id);
			long ss_M_N = GetArmyDataMap (GOR.ISE.dbReader ["NArmamentID"].ToString (), ss_id);
			GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (12).GetComponent<Text> ().text = System.Convert.ToString (ss_A + ss_M_A);
			GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (13).GetComponent<Text> ().text = System.Convert.ToString (ss_R + ss_M_R);
			GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (14).GetComponent<Text> ().text = System.Convert.ToString (ss_F + ss_M_F);
			GOR.POL.poolCountryInfoItem [poolRm].transform.GetChild (15).GetComponent<Text> ().text = System.Convert.ToString (ss_N + ss_M_N);
		}
		text_page.text = iPageNow + "/" + iPageAll;
	}

	// Alliance invite list
	public void ReadDataAI (string sqlstr)
	{
		iPanelHeight = 0;
		GOR.SYS.GSetFalseALL (ui_goCountryListAI_main);
		GOR.ISE.DBCR (sqlstr);
		// The player's totals are computed once, before the loop, from iPlayerCountryID[0].
		long ss_A = GetArmyDataCity ("Army", GOR.iPlayerCountryID [0]);
		long ss_R = GetArmyDataCity ("Armor", GOR.iPlayerCountryID [0]);
		long ss_F = GetArmyDataCity ("Fighter", GOR.iPlayerCountryID [0]);
		long ss_N = GetArmyDataCity ("Warship", GOR.iPlayerCountryID [0]);
		long ss_S = GetArmyDataCity ("Submarine", GOR.iPlayerCountryID [0]);
		// The player's map armies are counted by the player's own armament IDs.
		GOR.ISE.DBCR2 ("SELECT * FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID [0]);
		GOR.ISE.dbReader2.Read ();
		long ss_M_A = GetArmyDataMap (GOR.ISE.dbReader2 ["AArmamentID"].ToString (), GOR.iPlayerCountryID [0]);
		long ss_M_R = GetArmyDataMap (GOR.ISE.dbReader2 ["RArmamentID"].ToString (), GOR.iPlayerCountryID [0]);
		long ss_M_F = GetArmyDataMap (GOR.ISE.dbReader2 ["FArmamentID"].ToString (), GOR.iPlayerCountryID [0]);
		long ss_M_N = GetArmyDataMap (GOR.ISE.dbReader2 ["NArmamentID"].ToString (), GOR.iPlayerCountryID [0]);
		long ss_M_S = GetArmyDataMap (GOR.ISE.dbReader2 ["SArmamentID"].ToString (), GOR.iPlayerCountryID [0]);
		// The strength score weights the unit branches 1, 10, 100, 1000 and 1000 and scales by
		// 0.00001 to two decimals. For example, 50,000 army and 2,000 armor give 70,000 × 0.00001
		// = 0.7.
		double ss_testSoldier = System.Math.Round ((ss_A + ss_M_A + (ss_R + ss_M_R) * 10 + (ss_F + ss_M_F) * 100 + (ss_N + ss_M_N) * 1000 + (ss_S + ss_M_S) * 1000) * 0.00001, 2);
		GOR.ISE.DBCS ("SELECT count(*) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID [0]);
		// Land bonus is the player's city count divided by 200, rounded to one decimal, times 10.
		// For example, 300 cities give 1.5 × 10 = 15.
		double ss_tLand = (System.Math.Round ((System.Convert.ToInt16 (GOR.ISE.sqlObj)) / 200f, 1)) * 10;
		while (GOR.ISE.dbReader.Read ()) {	
			iPanelHeight = iPanelHeight + 30;
			GOR.POL.iSetPoolType = 0;
			int poolRm = GOR.POL.iGetPoolNum (GOR.POL.poolCountryInfoItemAI, pre_countryListItemAI);
			GOR.POL.poolCountryInfoItemAI [poolRm].GetComponent<RectTransform> ().SetParent (ui_goCountryListAI_main.GetComponent<RectTransform> ());
			GOR.POL.poolCountryInfoItemAI [poolRm].transform.localScale = new Vector3 (1, 1, 1);
			ui_goCountryListAI_main.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0f, iPanelHeight);
			GOR.POL.poolCountryInfoItemAI [poolRm].transform.localPosition = new Vector3 (0f, 0f, 0f);

			int ss_id = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("CountryID"));
			// Relation holds a year: it is set to the current year on a refused invitation and
			// reset to 0 on joining.
			int ss_rela = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Relation"));
			GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (6).GetComponent<Image> ().sprite = GOR.img_allFlag [ss_id];
			GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (7).GetComponent<Text> ().text = GOR.SYS.GetReversal (GOR.iL, GOR.ISE.dbReader ["CountryN" + GOR.iL].ToString ());
			GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (8).GetComponent<Text> ().text = GOR.ISE.dbReader ["CityNum"].ToString ();
			GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (11).GetComponent<EvenPublicBtn> ().iType = 0;
			// The pool slot becomes the button ID, so AInviteExe can look up this row's country
			// and chance.
			GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (11).GetComponent<EvenPublicBtn> ().iBtnID = poolRm;
			iAInviteCountryID [poolRm] = ss_id;
			GOR.ISE.DBCS ("SELECT strftime('%Y',Date) as DD FROM System where ModeID =" + GOR.iGameMode);
			int ss_presentYear = System.Convert.ToInt16 (GOR.ISE.sqlObj);
			// The invite button appears only when at least five years have passed since Relation.
			// Otherwise the year it becomes available is shown; for example, Relation 2010 shows
			// 2015.
			if (ss_presentYear >= ss_rela + 5) {
				GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (11).gameObject.SetActive (true);
				GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (12).gameObject.SetActive (false);
			} else {
				GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (11).gameObject.SetActive (false);
				GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (12).gameObject.SetActive (true);
				GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (12).GetComponent<Text> ().text = System.Convert.ToString (ss_rela + 5);
			}
			// The same variables are reused for the candidate's own totals.
			ss_A = GetArmyDataCity ("Army", ss_id);
			ss_R = GetArmyDataCity ("Armor", ss_id);
			ss_F = GetArmyDataCity ("Fighter", ss_id);
			ss_N = GetArmyDataCity ("Warship", ss_id);
			ss_S = GetArmyDataCity ("Submarine", ss_id);
			ss_M_A = GetArmyDataMap (GOR.ISE.dbReader ["AArmamentID"].ToString (), ss_id);
			ss_M_R = GetArmyDataMap (GOR.ISE.dbReader ["RArmamentID"].ToString (), ss_id);
			ss_M_F = GetArmyDataMap (GOR.ISE.dbReader ["FArmamentID"].ToString (), ss_id);
			ss_M_N = GetArmyDataMap (GOR.ISE.dbReader ["NArmamentID"].ToString (), ss_id);
			ss_M_S = GetArmyDataMap (GOR.ISE.dbReader ["SArmamentID"].ToString (), ss_id);
			double ss_getSoldier = System.Math.Round ((ss_A + ss_M_A + (ss_R + ss_M_R) * 10 + (ss_F + ss_M_F) * 100 + (ss_N + ss_M_N) * 1000 + (ss_S + ss_M_S) * 1000) * 0.00001, 2);
			GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (9).GetComponent<Text> ().text = System.Convert.ToString (ss_getSoldier);
			// Country 72 always shows 1%, and its roll uses 1%.
			if (ss_id != 72) {
				// Chance is the player's score over the candidate's, rounded to one decimal, times
				// 10. A 3.0 vs 2.0 ratio gives 15%. Ratios above 2 give more than 20 and are
				// replaced by 20 plus the land bonus, e.g. 20 + 15 = 35.
				double ss_getLand = (System.Math.Round ((ss_testSoldier / ss_getSoldier), 1)) * 10;
				if (ss_getLand > 20) {
					ss_getLand = 20 + ss_tLand;
				}
				// The cast drops any fraction of the chance.
				iAInviteSuccess [poolRm] = (int)ss_getLand;
				GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (10).GetComponent<Text> ().text = ss_getLand + "%";
			} else {
				iAInviteSuccess [poolRm] = 1;
				GOR.POL.poolCountryInfoItemAI [poolRm].transform.GetChild (10).GetComponent<Text> ().text = "1%";
			}
		}
		text_pageAI.text = iPageNow + "/" + iPageAll;
	}

	private long GetArmyDataCity (string type,int cid)
	{
		long ss_getData = 0;
		// Sums one unit column over all map rows of the country. An empty result leaves 0.
		GOR.ISE.DBCS ("SELECT sum(" + type + ") FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + cid);
		if (System.Convert.ToString (GOR.ISE.sqlObj) != string.Empty) {
			ss_getData = System.Convert.ToInt64 (GOR.ISE.sqlObj);
		}
		return ss_getData;
	}

	private long GetArmyDataMap (string aid,int cid)
	{
		long ss_getData = 0;
		// Sums Number in the map army table for one armament ID and country. An empty result
		// leaves 0.
		GOR.ISE.DBCS ("SELECT sum(Number) FROM MapArmy_Mode" + GOR.iGameMode + " where ArmamentID='" + aid + "' and CountryID=" + cid);
		if (System.Convert.ToString (GOR.ISE.sqlObj) != string.Empty) {
			ss_getData = System.Convert.ToInt64 (GOR.ISE.sqlObj);
		}
		return ss_getData;
	}

	// Alliance invite country
	public void AInviteExe (int iBtnID)
	{
		GOR.EvenPublicAnim.iAnimID = iBtnID;
		// Without a pending invite, a selection message with type 3 is shown and the method
		// returns before any roll.
		if (iAInviteExe == 0) {
			GOR.GUIMsgSelect.e = 3;
			GOR.text_msgSelect.text = GOR.SYS.GetReversal (GOR.iL, GOR.LangSystem.AllianceCooling [GOR.iL]);
			GOR.ui_msgSelect.SetActive (true);
			return;
		}
		// The roll is 0 to 100 inclusive. It succeeds when greater than 100 minus the chance, so a
		// 15% chance succeeds on 86 to 100, and 1% only on 100.
		int ss_R = UnityEngine.Random.Range (0, 101);
		if (ss_R > 100 - iAInviteSuccess [iBtnID]) {
			GOR.text_msg.text = GOR.SYS.GetReversal (GOR.iL, GOR.LangSystem.AllianceJoinSuccess [GOR.iL]);
			GOR.ISE.DBCS ("SELECT Alliance FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + GOR.iPlayerCountryID [0]);
			int ss_alliance = System.Convert.ToInt16 (GOR.ISE.sqlObj);
			// The candidate and every country it holds as a dominion join the player's alliance
			// with Relation reset to 0. The map rows of the candidate and then of each dominion
			// are given the alliance.
			GOR.ISE.DBCN ("UPDATE Country_Mode" + GOR.iGameMode + " SET Alliance = " + ss_alliance + ",Relation = 0 where CountryID = " + iAInviteCountryID [iBtnID] + " or Dominions =" + iAInviteCountryID [iBtnID]);
			GOR.ISE.DBCN ("UPDATE Map_Mode" + GOR.iGameMode + " SET Alliance=" + ss_alliance + " where CountryID =" + iAInviteCountryID [iBtnID]);

			GOR.ISE.DBCR ("SELECT CountryID FROM Country_Mode" + GOR.iGameMode + " where Dominions = " + iAInviteCountryID [iBtnID]);
			while (GOR.ISE.dbReader.Read ()) {
				int ss_id = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("CountryID"));
				GOR.ISE.DBCN ("UPDATE Map_Mode" + GOR.iGameMode + " SET Alliance=" + ss_alliance + " where CountryID =" + ss_id);
			}
		} else {			
			GOR.text_msg.text = GOR.SYS.GetReversal (GOR.iL, GOR.LangSystem.NoAlliance [GOR.iL]);

			GOR.ISE.DBCS ("SELECT strftime('%Y',Date) as DD FROM System where ModeID =" + GOR.iGameMode);
			string ss_year = System.Convert.ToString (GOR.ISE.sqlObj);
			// A refusal stores the current year in Relation, which hides the invite button for
			// five years in ReadDataAI.
			GOR.ISE.DBCN ("UPDATE Country_Mode" + GOR.iGameMode + " SET Relation = " + ss_year + " where CountryID = " + iAInviteCountryID [iBtnID]);
		}
		// Clears the pending invite, shows the result message and redraws the current page so
		// chances and buttons are current.
		iAInviteExe = 0;
		GOR.LoadingSlider.SetActive (false);
		GOR.SYS.iMsgColActive = 1;
		GOR.ui_msg.SetActive (true);
		PagaRefresh ();
	}

	public void PagaRefresh ()
	{
		// The offset skips ten rows per earlier page; page 3 starts at offset 20.
		string sqlstr = "SELECT * FROM Country_Mode" + GOR.iGameMode + dbA + " order by CityNum DESC limit 10 offset " + (iPageNow - 1) * 10;
		if (iListType == 1) {
			ReadDataAI (sqlstr);
		} else {
			ReadData (sqlstr);
		}
	}

	public void PagaChange (int ipageType)
	{
		// 1 moves back a page and 2 moves forward, each only within 1 to iPageAll. Any other value
		// does nothing.
		switch (ipageType) {
		case 1:
			if (iPageNow != 1) {
				iPageNow -= 1;
				string sqlstr2 = "SELECT * FROM Country_Mode" + GOR.iGameMode + dbA + " order by CityNum DESC limit 10 offset " + (iPageNow - 1) * 10;
				if (iListType == 1) {
					ReadDataAI (sqlstr2);
				} else {
					ReadData (sqlstr2);
				}
			}
			break;
		case 2:
			if (iPageNow < iPageAll) {
				iPageNow += 1;
				string sqlstr3 = "SELECT * FROM Country_Mode" + GOR.iGameMode + dbA + " order by CityNum DESC limit 10 offset " + (iPageNow - 1) * 10;
				if (iListType == 1) {
					ReadDataAI (sqlstr3);
				} else {
					ReadData (sqlstr3);
				}
			}
			break;
		default:
			break;
		}
	}
}
