/*
 * Lets the player pick one of their dominion countries and assign it an enemy country, then stores
 * that choice in Country_Mode. RegionList fills the two dropdowns, CountryListSelect turns a
 * chosen caption back into a country ID, and SetEnemyRegion writes the result. The two selected
 * IDs are shared between these calls, so RegionList must run first and SetEnemyRegion acts on
 * whatever the last selections left.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Data;
using UnityEngine.Networking;

public class GUIColony : MonoBehaviour {
public GOR GOR;
public Dropdown dropdown_country;
public Dropdown dropdown_enemyRegion;
public int iSelectCountryID;
public int iSelectEnemyID;
private Dropdown.OptionData op;
/// <summary>
/// Both lists start with a blank entry at index 0, and the enemy list also has "None" at index 1;
/// both selected IDs reset to 0.
/// </summary>
public void RegionList(){
dropdown_country.value = 0;
dropdown_country.options.Clear();
   op = new Dropdown.OptionData();
   op.text = string.Empty;
  dropdown_country.options.Add (op);

dropdown_enemyRegion.value = 0;
dropdown_enemyRegion.options.Clear();
   op = new Dropdown.OptionData();
   op.text = string.Empty;
  dropdown_enemyRegion.options.Add (op);

      iSelectEnemyID = 0;
      op = new Dropdown.OptionData () { text = "None" };
      dropdown_enemyRegion.options.Add (op);

        iSelectCountryID = 0;
  // Only countries whose Dominions equals the player's country are offered, sorted by the name
  // column for language iL.
  GOR.ISE.DBCR ("SELECT CountryID,CountryN"+GOR.iL+" FROM Country_Mode"+GOR.iGameMode+" where Dominions="+GOR.iPlayerCountryID[0]+"  order by CountryN"+GOR.iL);
    while(GOR.ISE.dbReader.Read()){
      op = new Dropdown.OptionData ();
      op.text = GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["CountryN"+GOR.iL].ToString());
      dropdown_country.options.Add (op);
    }

  GOR.ISE.DBCS ("SELECT Alliance FROM Country_Mode"+GOR.iGameMode+" where CountryID="+GOR.iPlayerCountryID[0]);
  int iAlliance = Convert.ToInt16(GOR.ISE.sqlObj);
  string sAlliance = string.Empty; 
     // With an alliance of 0 no alliance filter is added, so every other country can be chosen as
     // an enemy.
     if(iAlliance != 0){
      sAlliance = " and Alliance!="+iAlliance; 
     }
   GOR.ISE.DBCR ("SELECT CountryID,CountryN"+GOR.iL+" FROM Country_Mode"+GOR.iGameMode+" where CountryID!="+GOR.iPlayerCountryID[0]+sAlliance+" order by CountryN"+GOR.iL);
    while(GOR.ISE.dbReader.Read()){
      op = new Dropdown.OptionData ();
      op.text = GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["CountryN"+GOR.iL].ToString());
      dropdown_enemyRegion.options.Add (op);
    }
  
}
   
/// <summary>
/// x of 0 reads the country dropdown and any other value reads the enemy dropdown.
/// </summary>
public void CountryListSelect(int x){
       string sCountryN = string.Empty;
       if(x == 0){
          sCountryN = dropdown_country.captionText.text;
        }else{
          sCountryN = dropdown_enemyRegion.captionText.text ; 
       }
       if(sCountryN != null){
          // Quotes are doubled for the SQL literal, for example O'Hara becomes O''Hara.
          sCountryN = GOR.SYS.GetReversal(GOR.iL,sCountryN).Replace("'", "''");
       }
    GOR.ISE.DBCR ("SELECT CountryID FROM  Country_Mode"+GOR.iGameMode+" where CountryN"+GOR.iL+"= '"+sCountryN+"'");
           if(GOR.ISE.dbReader.Read ()){
	          int iCountryID  = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
                 if(x == 0){
		       iSelectCountryID = iCountryID;  
		         // Choosing a country also loads its stored enemy and shows that enemy's name in
		         // the enemy caption, or a blank one when none is set.
		         GOR.ISE.DBCS ("SELECT EnemyRegion FROM Country_Mode"+GOR.iGameMode+" where CountryID="+iCountryID);
		           int iEnemyRegion = Convert.ToInt16(GOR.ISE.sqlObj);
		           iSelectEnemyID = iEnemyRegion;
		             if(iEnemyRegion != 0){
		                GOR.ISE.DBCS ("SELECT CountryN"+GOR.iL+" FROM Country_Mode"+GOR.iGameMode+" where CountryID="+iEnemyRegion);
		                      dropdown_enemyRegion.captionText.text = GOR.SYS.GetReversal(GOR.iL,Convert.ToString(GOR.ISE.sqlObj));
	                    }else{
		                 dropdown_enemyRegion.captionText.text  = string.Empty;
	                    }
	          }else{
		          iSelectEnemyID = iCountryID;  
		   }
	    }else{
	         // A caption that matches no country name, such as the blank entry, or "None" unless a
	         // country carries that name, resets the matching ID to 0.
	         if(x == 0){
		          iSelectCountryID = 0;
		 }else{
		          iSelectEnemyID = 0;
		}
	  }
} 

public void SetEnemyRegion(){
	   // Nothing is written until a dominion is chosen. An enemy ID writes policy 5 with its GDP
	   // weights and clears Enemy1 and Enemy2; an ID of 0 writes policy 4 and clears EnemyRegion.
	   if(iSelectCountryID != 0){
            if(iSelectEnemyID != 0){
                        GOR.ISE.DBCN("UPDATE Country_Mode"+GOR.iGameMode+" SET Policy=5,LGDP=10,AGDP=20,IGDP=20,BGDP=10,Enemy1=0,Enemy2=0,EnemyRegion = "+iSelectEnemyID+" where CountryID="+iSelectCountryID);
                 }else{
                   GOR.ISE.DBCN("UPDATE Country_Mode"+GOR.iGameMode+" SET Policy=4,LGDP=10,AGDP=10,IGDP=30,BGDP=10,EnemyRegion = 0 where CountryID="+iSelectCountryID);
                 }
			       GOR.SYS.iMsgColActive = 1;
			              GOR.text_msg.text = "√ Completed";
		     		  GOR.ui_msg.SetActive(true);
                }
}

}
