using UnityEngine;
using Mono.Data.Sqlite;
using System;

/// <summary>
/// Click handler of a field army marker (child 4 of GOR.pre_spriteArmy). In map mode 0 it selects
/// one of the player's armies for an order; in map mode 2 it makes another country's army the
/// target of an attack.
/// </summary>
public class EvenArmy : MonoBehaviour {

	public void OnMouseUp () {
		string sName = transform.parent.name;

        // Armies that have acted this turn are named "Over" and take no order.
        if (sName == "Over")
        {
            return;
        }

        GOR = GameObject.FindWithTag("GameSCR").GetComponent<GOR>();
        GameObject.FindWithTag("Aud_Click").GetComponent<AudioSource>().Play();
        GOR.SYS.MainButtomMenuChildGroup(GOR.goNull);

        // The marker is named "A" + the army's ID in MapArmy_Mode.
        int iArmyID = Convert.ToInt32(sName.Substring(1));
        switch (GOR.iMapMode) {
            case 0:
                ArmySelect(iArmyID);
                break;

            case 1:
                break;

            case 2:
                ArmyTargetShow(iArmyID);
                break;
        }
	}

	public GOR GOR;

    /// <summary>
    /// Reads one army row with its armament; the ID goes in as a parameter.
    /// </summary>
    SqliteDataReader ReadArmy(int iArmyID)
    {
        SqliteCommand cmd = GOR.ISE.db.CreateCommand();
        cmd.CommandText = "SELECT a.x_axis,a.y_axis,a.CountryID,a.ArmamentID,a.Number,m.Services,m.Level,m.Power FROM MapArmy_Mode" + GOR.iGameMode + " a JOIN Armament m ON m.ID = a.ArmamentID WHERE a.ID = @ID";
        cmd.Parameters.AddWithValue("@ID", iArmyID);
        return cmd.ExecuteReader();
    }

    /// <summary>
    /// Selects one of the player's own armies and shows its range, as
    /// GUIMapBuild.CityArmyMoveRangeRaderShow does for a new army; map mode 2 then waits for a
    /// double-click (move), a city (garrison or attack) or an enemy army (attack).
    /// </summary>
    public void ArmySelect(int iArmyID)
    {
        using (SqliteDataReader reader = ReadArmy(iArmyID))
        {
            if (!reader.Read() || reader.GetInt32(reader.GetOrdinal("CountryID")) != GOR.iPlayerCountryID[0])
            {
                return;
            }
            GOR.iSelectArmyID = iArmyID;
            GOR.iSelectArmamentID = reader.GetInt32(reader.GetOrdinal("ArmamentID"));
            GOR.iSelectArmyNum = reader.GetInt32(reader.GetOrdinal("Number"));
            GOR.sSelectArmyServices = reader["Services"].ToString();
            GOR.iSelectArmyLv = reader.GetInt32(reader.GetOrdinal("Level"));
            // Strength is the troop count times the armament's Power, as for a city's garrison.
            GOR.iSelectArmyPower = (long)GOR.iSelectArmyNum * reader.GetInt32(reader.GetOrdinal("Power"));
            GOR.vSelectArmy = new Vector3(reader.GetFloat(reader.GetOrdinal("x_axis")), reader.GetFloat(reader.GetOrdinal("y_axis")), 0f);
        }
        // The marker's parent is the map tile it sits on, named by the tile index.
        GOR.iSelectArmyMapUnit = Convert.ToInt32(transform.parent.parent.name);
        GOR.goSelectObject = transform.parent.gameObject;

        Vector3 vCS = new Vector3(GOR.MAP.fMapX, GOR.MAP.fMapY, 0);
        Vector3 vPoint = GOR.vSelectArmy - vCS;
        GOR.sp_rangeRader.SetActive(true);
        GOR.sp_rangeRader.transform.localPosition = new Vector3(vPoint.x / 100, vPoint.y / 100, 0);
        GOR.SYS.IniRangeRader(GOR.sSelectArmyServices);
        GOR.goColFullScreen.SetActive(false);
        GOR.ui_actEdit.SetActive(true);
        GOR.iMapMode = 2;
    }

    /// <summary>
    /// Makes another country's army the target of the selected army, with the range, alliance and
    /// dominion checks of EvenBuild.CityOrderShow.
    /// </summary>
    public void ArmyTargetShow(int iArmyID)
    {
        int iCountryID;
        string sServices;
        int iNumber, iLevel, iPower;
        Vector3 vArmy;
        using (SqliteDataReader reader = ReadArmy(iArmyID))
        {
            if (!reader.Read())
            {
                return;
            }
            iCountryID = reader.GetInt32(reader.GetOrdinal("CountryID"));
            iNumber = reader.GetInt32(reader.GetOrdinal("Number"));
            sServices = reader["Services"].ToString();
            iLevel = reader.GetInt32(reader.GetOrdinal("Level"));
            iPower = reader.GetInt32(reader.GetOrdinal("Power"));
            vArmy = new Vector3(reader.GetFloat(reader.GetOrdinal("x_axis")), reader.GetFloat(reader.GetOrdinal("y_axis")), 0f);
        }
        if (iCountryID == GOR.iPlayerCountryID[0])
        {
            return;
        }

        // Range is measured in hundreds of map units, also to the copy one map-width to the left.
        Vector3 vArmyB = new Vector3(vArmy.x - 16384f, vArmy.y, 0f);
        float fRSArmy = Vector3.Distance(vArmy, GOR.vSelectArmy) / 100;
        float fRSArmyB = Vector3.Distance(vArmyB, GOR.vSelectArmy) / 100;
        if (fRSArmy > GOR.fRadeRange && fRSArmyB > GOR.fRadeRange)
        {
            GOR.btn_actEditDBlclickTrue.SetActive(false);
            GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.ArmyMNoWay[GOR.iL]);
            GOR.ui_msg.SetActive(true);
            return;
        }

        int[] iAlliance = new int[2];
        int[] iDominions = new int[2];
        int[] iCountry = { GOR.iPlayerCountryID[0], iCountryID };
        for (int i = 0; i < 2; i++)
        {
            SqliteCommand cmd = GOR.ISE.db.CreateCommand();
            cmd.CommandText = "SELECT Alliance,Dominions FROM Country_Mode" + GOR.iGameMode + " where CountryID = @ID";
            cmd.Parameters.AddWithValue("@ID", iCountry[i]);
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    iAlliance[i] = reader.GetInt32(reader.GetOrdinal("Alliance"));
                    iDominions[i] = reader.GetInt32(reader.GetOrdinal("Dominions"));
                }
            }
        }
        // An ally's or a dominion's army cannot be attacked.
        if (iAlliance[0] != 0 && (iAlliance[0] == iAlliance[1] || iDominions[0] == iCountryID || iDominions[1] == GOR.iPlayerCountryID[0]))
        {
            return;
        }

        GOR.iBeSelectArmyID = iArmyID;
        GOR.iBeSelectArmyNum = iNumber;
        GOR.iBeSelectArmyLv = iLevel;
        GOR.sBeSelectArmyServices = sServices;
        GOR.iBeSelectArmyPower = (long)iNumber * iPower;
        if (GOR.iBeSelectArmyPower == 0)
        {
            GOR.iBeSelectArmyPower = 1;
        }
        GOR.vBeSelectArmy = vArmy;
        // ArmyAttackArmy reads the defender's count from iCityArmysNum[0] and updates the marker's
        // label (child 3) and loss text (child 0).
        GOR.iCityArmysNum[0] = iNumber;
        GOR.textBeSelectArmyNum = transform.parent.GetChild(3).GetComponent<TextMesh>();
        GOR.textBeSelectArmyLoass = transform.parent.GetChild(0).GetComponent<TextMesh>();
        GOR.goSelectObject = transform.parent.gameObject;

        GOR.btn_actEditClickTrue.SetActive(true);
        GOR.goColFullScreen.SetActive(true);
        GOR.text_actEditClickTrue.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Attack[GOR.iL]);
        GOR.iArmyActType = 3;
    }
}
