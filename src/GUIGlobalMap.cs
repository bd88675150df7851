/*
 * Colors every map domain by its owning country or alliance and fills a five-slot legend.
 * ShowGlobalDomain clears the legend and schedules ToShow one second later. ToShow tints each
 * child of goGlobalDomain from database queries, then shows that layer and hides the background.
 * It also rewrites each country's CityNum before ranking countries by it. DomainTypeChange
 * switches between country mode (0) and alliance mode (any other value) and hides the domain layer
 * until ToShow runs again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIGlobalMap : MonoBehaviour
{
	public GOR GOR;

	public GameObject goGlobalDomain;

	public GameObject goGlobalMapBG;

	public GameObject[] goTopColor;

	public Image[] img_countryFlag;
	public Text[] text_countryName;
	public Text text_countryTotal;

	/// <summary>
	/// 0 colors domains and the legend by country; any other value uses alliances. Set by
	/// DomainTypeChange and read by ToShow.
	/// </summary>
	public int iDomainType;
	/// <summary>
	/// Indexed directly by alliance ID from the database. The legend reads indices 1 to 8, so the
	/// array needs at least nine entries.
	/// </summary>
	public Color[] colorAlliance;
	public Image[] img_countryOBJFlag;
	public Image[] img_countryOBJColor;

	// Sets domain colors and top 5 powers or alliances
	public void ShowGlobalDomain()
	{
		// Empties the five legend slots at once so old names and flags do not show during the
		// one-second wait.
		for (int i = 0; i < 5; i++) {
			img_countryFlag [i].sprite = null;
			text_countryName [i].text = null;
		}
		Invoke ("ToShow", 1f);
	}

	/// <summary>
	/// Only switches mode and hides the domain layer. Nothing is recolored until ToShow runs, and
	/// ToShow turns the layer back on.
	/// </summary>
	public void DomainTypeChange(int t)
	{
		iDomainType = t;
		goGlobalDomain.SetActive (false);
		goGlobalMapBG.SetActive (true);
	}

	public void ToShow()
	{
		for (int i = 0; i < goGlobalDomain.transform.childCount; i++) {
			// Each child's GameObject name is used as the Domain value in the queries, so children
			// must be named with domain IDs.
			string ss_domainID = goGlobalDomain.transform.GetChild (i).name;
			string ss_countryID = string.Empty;
			if (iDomainType == 0) {
				// Takes one country in the domain, then looks for a city in the same domain owned
				// by another country. A hit marks a shared domain, which gets a white
				// half-transparent tint.
				GOR.ISE.DBCS ("SELECT CountryID FROM Map_Mode" + GOR.iGameMode + " where Domain =" + ss_domainID + " limit 1 ");
				ss_countryID = System.Convert.ToString (GOR.ISE.sqlObj);
				GOR.ISE.DBCR ("SELECT CityID FROM Map_Mode" + GOR.iGameMode + " where Domain =" + ss_domainID + " and CountryID !=" + ss_countryID + " limit 1");
				if (GOR.ISE.dbReader.Read ()) {
					goGlobalDomain.transform.GetChild (i).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0.5f);
				} else {
					GOR.ISE.DBCR ("SELECT ColorR,ColorG,ColorB FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + ss_countryID);
					GOR.ISE.dbReader.Read ();
					// Stored components run 0 to 255 and are scaled to 0 to 1. For example, 255
					// becomes 1.0 and 51 becomes 0.2.
					float ss_R = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("ColorR")) / 255f;
					float ss_G = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("ColorG")) / 255f;
					float ss_B = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("ColorB")) / 255f;
					goGlobalDomain.transform.GetChild (i).GetComponent<Image> ().color = new Color (ss_R, ss_G, ss_B, 0.5f);
				}

			} else {
				GOR.ISE.DBCS ("SELECT Alliance FROM Map_Mode" + GOR.iGameMode + " where Domain =" + ss_domainID + " limit 1 ");
				int ss_aID = System.Convert.ToInt16 (GOR.ISE.sqlObj);
				GOR.ISE.DBCR ("SELECT CityID FROM Map_Mode" + GOR.iGameMode + " where Domain =" + ss_domainID + " and Alliance !=" + ss_aID + " limit 1");
				if (ss_countryID == "0" || GOR.ISE.dbReader.Read ()) {
					// Domains where another alliance also holds a city get a pale cyan tint at
					// half alpha.
					goGlobalDomain.transform.GetChild (i).GetComponent<Image> ().color = new Color (0.8f, 1f, 1f, 0.5f);
				} else {
					// The alliance color is used as stored, including its own alpha.
					goGlobalDomain.transform.GetChild (i).GetComponent<Image> ().color = colorAlliance [ss_aID];
				}
			}
		}

		goGlobalDomain.SetActive (true);
		goGlobalMapBG.SetActive (false);


		// When iMapShowType is 1, the surviving count is not written and the text keeps its
		// previous value.
		if (GOR.AIComplete.iMapShowType != 1) {
			GOR.ISE.DBCS ("SELECT count(*) FROM Country_Mode" + GOR.iGameMode);
			if (System.Convert.ToString (GOR.ISE.sqlObj) != string.Empty) {
				text_countryTotal.text = "Surviving region ：" + System.Convert.ToString (GOR.ISE.sqlObj);
			}
		}

		// Get city counts and update
		GOR.ISE.DBCR ("SELECT * FROM Country_Mode" + GOR.iGameMode);
		// Recounts each country's rows in the map table and stores the count in CityNum, so the
		// ranking below uses the current map.
		while (GOR.ISE.dbReader.Read ()) {			
			int ss_id = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("CountryID"));
			GOR.ISE.DBCS ("SELECT count(*) FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + ss_id);
			if (System.Convert.ToString (GOR.ISE.sqlObj) != string.Empty) {
				int ss_cityNum = System.Convert.ToInt16 (GOR.ISE.sqlObj);
				GOR.ISE.DBCN ("UPDATE Country_Mode" + GOR.iGameMode + " SET CityNum = " + ss_cityNum + " Where CountryID =" + ss_id);
			}
		}
		if (iDomainType == 0) {
			// Takes the five countries with the most cities. Slots past the last returned row keep
			// the empty text and sprite set by ShowGlobalDomain.
			GOR.ISE.DBCR ("SELECT CountryID,CountryN" + GOR.iL + ",ColorR,ColorG,ColorB FROM Country_Mode" + GOR.iGameMode + " order by CityNum DESC limit 5");
			int t = 0;
			while (GOR.ISE.dbReader.Read ()) {
				text_countryName [t].text = GOR.SYS.GetReversal (GOR.iL, GOR.ISE.dbReader ["CountryN" + GOR.iL].ToString ());
				int id = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("CountryID"));
				// The flag array is indexed by CountryID.
				img_countryFlag [t].sprite = GOR.img_allFlag [id];
				float ss_R = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("ColorR")) / 255f;
				float ss_G = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("ColorG")) / 255f;
				float ss_B = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("ColorB")) / 255f;
				goTopColor [t].transform.GetComponent<RawImage> ().color = new Color (ss_R, ss_G, ss_B, 0.5f);
				t++;
				
			}
		} else {
			int t = 0;
			// Alliance ids 1 to 8 are checked in id order, not ranked by size. Only alliances that
			// still have a member country fill a slot, up to the five slots.
			for (int i = 1; i < 9 && t < 5; i++) {
				GOR.ISE.DBCR ("SELECT Alliance FROM Country_Mode" + GOR.iGameMode + " where Alliance=" + i + " limit 1");
				if (GOR.ISE.dbReader.Read ()) {
					GOR.ISE.DBCS ("SELECT Name" + GOR.iL + " FROM Alliance where ID=" + i);
					text_countryName [t].text = GOR.SYS.GetReversal (GOR.iL, System.Convert.ToString (GOR.ISE.sqlObj));
					img_countryFlag [t].sprite = GOR.img_allianceFlag [i];
					goTopColor [t].transform.GetComponent<RawImage> ().color = colorAlliance [i];	
					t++;
				}
			}
			// Unused legend slots get a neutral white half-transparent color; their names and
			// flags stay empty.
			for (int i = t; i < 5; i++) {
				goTopColor [i].transform.GetComponent<RawImage> ().color = new Color (1f, 1f, 1f, 0.5f);			
			}
		}
	}
}
