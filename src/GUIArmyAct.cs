/*
 * Carries out the player's army orders on the strategy map by writing them straight into per-mode
 * tables, whose names end in GOR.iGameMode, and then updating the scene objects that show the
 * armies. A double-click either places a new army drawn from a city's units or moves an existing
 * one. A single click dispatches to garrisoning, attacking a city or attacking another army, using
 * the selection already stored on GOR. The attack methods roll random losses for both sides, label
 * the attacker's map object, show an explosion and queue StopAttackParticle two seconds later to
 * clear it.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.Data;
using UnityEngine.Networking;

public class GUIArmyAct : MonoBehaviour  {
public GOR GOR;
/// <summary>
/// Set by the search loops to the last child they inspected, which is the matching army object when
/// one is found; StopAttackParticle later clears its loss label.
/// </summary>
public GameObject goSelectArmy;
/// <summary>
/// Filled by ArmyGarrisonCity from columns TID0..TID4 and TNum0..TNum4 of the garrisoning army's
/// row, so both need at least five elements.
/// </summary>
public int[] ti;
public int[] tn;
/// <summary>
/// Mode 1 creates a new army row from a city's units, mode 2 moves the selected army, and any other
/// mode only resets the new-army reference and leaves edit mode.
/// </summary>
public void ExeDblclick(){
switch(GOR.iMapMode)
{
case 1:
   string sSelectArmyServices = GOR.sSelectArmyServices;
    if(sSelectArmyServices != "Transport")
  {
    // The service name doubles as the Map_Mode column holding that unit type, so the city's stock
    // drops by the army size before the army row is inserted with Action = 1.
    GOR.ISE. DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET "+sSelectArmyServices+" = "+sSelectArmyServices+" -"+GOR.iSelectArmyNum+" where CityID = "+GOR.iSelectCityID);
    GOR.ISE.DBCN("INSERT INTO MapArmy_Mode"+GOR.iGameMode+" (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action) VALUES ("+ GOR.fSelectXaxis+","+GOR.fSelectYaxis+","+GOR.iPlayerCountryID[0]+","+GOR.iSelectCityID+","+GOR.iSelectArmamentID+","+GOR.iSelectArmyNum+",1 )");
   }else{
     // A transport carries up to five cargo slots, and a slot whose armament ID is 0 is empty.
     // Each filled slot's service is looked up so its count is taken from the matching city
     // column.
     for(int i=0;i<5;i++)
     {
          if( GOR.GUIMapBuild.iTransportArmamentID[i] != 0){
           GOR.ISE. DBCS("SELECT Services FROM Armament where ID = " +GOR.GUIMapBuild.iTransportArmamentID[i]);
              sSelectArmyServices = Convert.ToString(GOR.ISE.sqlObj);
              GOR.ISE. DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET "+sSelectArmyServices+" = "+sSelectArmyServices+" -"+GOR.GUIMapBuild.iTransportNumber[i]+" where CityID = "+GOR.iSelectCityID);
           }
     }
    // The cargo slots are stored on the army row itself, so garrisoning can return them to a city
    // later.
    GOR.ISE.DBCN("INSERT INTO MapArmy_Mode"+GOR.iGameMode+" (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action,TID0,TNum0,TID1,TNum1,TID2,TNum2,TID3,TNum3,TID4,TNum4) VALUES ("+ GOR.fSelectXaxis+","+GOR.fSelectYaxis+","+GOR.iPlayerCountryID[0]+","+GOR.iSelectCityID+",'"+GOR.iSelectArmamentID+"',"+GOR.iSelectArmyNum+",1 ,"+GOR.GUIMapBuild.iTransportArmamentID[0]+","+GOR.GUIMapBuild.iTransportNumber[0]+","+GOR.GUIMapBuild.iTransportArmamentID[1]+","+GOR.GUIMapBuild.iTransportNumber[1]+","+GOR.GUIMapBuild.iTransportArmamentID[2]+","+GOR.GUIMapBuild.iTransportNumber[2]+","+GOR.GUIMapBuild.iTransportArmamentID[3]+","+GOR.GUIMapBuild.iTransportNumber[3]+","+GOR.GUIMapBuild.iTransportArmamentID[4]+","+GOR.GUIMapBuild.iTransportNumber[4]+")");
   }
break;
case 2:
  float x = GOR.fSelectXaxis; 
  // Coordinates above 16384 are shifted back by that amount, for example 16500 becomes 116; the y
  // value is stored unchanged.
  if(x> 16384){
    x =GOR.fSelectXaxis-16384;
  }
  GOR.ISE.DBCN("UPDATE MapArmy_Mode"+GOR.iGameMode+" SET x_axis = "+x+",y_axis = "+GOR.fSelectYaxis+",Action = 1 where ID = " +GOR.iSelectArmyID);
  if(GOR.goSelectObject!= null){
  GOR.goSelectObject.SetActive(false);
  }
  break;
  default:
	break;
}
// Cleared in both branches, so a placed or moved army is not treated as still pending by later
// clicks.
GOR.goNewArmy = null;
GOR.MAP.ActEditQuit();
}

public void ExeClick(){
// Values other than 1, 2 and 3 do nothing.
switch(GOR.iArmyActType)
{
case 1:
ArmyGarrisonCity();
break;
case 2:
  ArmyAttackCity();
break;
case 3:
  ArmyAttackArmy();
break;
default:
	break;
}
}


/// <summary>
/// Merges the selected army into its city, refusing if the city would then exceed the unit cap, and
/// on success deletes the army row and rebuilds the map.
/// </summary>
public void ArmyGarrisonCity(){
string sSelectArmyServices = GOR.sSelectArmyServices;
int iReserveArmyNum = 0;
// Counts other armies of the same armament already assigned to this city, excluding the selected
// one.
GOR.ISE. DBCS ("SELECT sum(Number) FROM MapArmy_Mode"+GOR.iGameMode+" WHERE ID!=" +GOR.iSelectArmyID+" and ArmamentID = "+GOR.iSelectArmamentID+" and CityID = "+GOR.iSelectCityID);
string sqlLog = Convert.ToString(GOR.ISE.sqlObj);
// With no matching rows the sum comes back empty, so the reserve stays 0.
if(sqlLog != string.Empty){
iReserveArmyNum = Convert.ToInt32(sqlLog);
}
int iMaxArmy = 100000000;
int iSelectServicesNum = 0;
if(sSelectArmyServices != "Transport"){
GOR.ISE.DBCS ("SELECT "+sSelectArmyServices+" FROM Map_Mode"+GOR.iGameMode+" WHERE CityID = " +GOR.iSelectCityID);
  iSelectServicesNum = Convert.ToInt32(GOR.ISE.sqlObj);
 }else{
   // A transport has no single city column, so only the reserve and the army size count toward the
   // cap.
   iSelectServicesNum = 0;
 }
// For example, a reserve of 99,999,000 plus 800 in the city plus an army of 500 passes 100,000,000
// and shows the city-full message, leaving the army untouched.
if((iReserveArmyNum+iSelectServicesNum+GOR.iSelectArmyNum)>iMaxArmy){
		GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.CityArmyFull[GOR.iL]);
		GOR.ui_msg.SetActive(true);
		GOR.goColFullScreen.SetActive(true);
}
else{
if(sSelectArmyServices != "Transport"){
GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET "+sSelectArmyServices+"="+sSelectArmyServices+"+"+GOR.iSelectArmyNum+" where CityID = " +GOR.iSelectCityID);
}else{
     // The arrays are cleared first so values from a previous transport cannot leak into this one.
     for(int i=0;i<5;i++)
     {
      ti[i] = 0;
      tn[i] = 0;
     }
     GOR.ISE.DBCR("SELECT TID0,TNum0,TID1,TNum1,TID2,TNum2,TID3,TNum3,TID4,TNum4 FROM MapArmy_Mode"+GOR.iGameMode+" WHERE ID = "+GOR.iSelectArmyID);
              GOR.ISE.dbReader.Read();
              ti[0] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TID0"));
              ti[1] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TID1"));
              ti[2] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TID2"));
              ti[3] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TID3"));
              ti[4] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TID4"));
              tn[0] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TNum0"));
              tn[1] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TNum1"));
              tn[2] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TNum2"));
              tn[3] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TNum3"));
              tn[4] = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("TNum4"));
              // When the army shrank in battle, each cargo count is scaled by its share: cargo of
              // 300 and 100 (400 in all) on an army now of 200 gives p = 0.5, returning 150 and
              // 50.
              float p = 1;
              int TNum = tn[0]+tn[1]+tn[2]+tn[3]+tn[4];
              if(GOR.iSelectArmyNum != TNum){
               p = (float)GOR.iSelectArmyNum/TNum;
               }
              for(int i=0;i<5;i++)
     {
          if( ti[i] != 0){
           GOR.ISE. DBCS("SELECT Services FROM Armament where ID = " +ti[i]);
              sSelectArmyServices = Convert.ToString(GOR.ISE.sqlObj);
              // The int cast truncates, so fractional units are dropped.
              GOR.ISE. DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET "+sSelectArmyServices+"="+sSelectArmyServices+"+"+(int)(tn[i]*p)+" where CityID = "+GOR.iSelectCityID);
           }
     }
}
// Runs for both transports and other armies, but only when the cap check passed.
GOR.ISE.DBCN(" DELETE FROM MapArmy_Mode"+GOR.iGameMode+" Where ID ="+GOR.iSelectArmyID);
}
GOR.MAP.ReBuildMap();
GOR.MAP.ActEditQuit();
}

/// <summary>
/// Resolves an attack by the selected army on the selected city, writing losses for both sides and
/// transferring the city to the player when its defenders fall.
/// </summary>
public void ArmyAttackCity(){
   int iReBuildMap = 0;
   StarAttackParticle(GOR.vSelectCity,GOR.goSelectObject.transform.parent.transform);
	double rSelectArmyLoass;
	// Attacker loss scales with the defender-to-attacker power ratio, divided by 10 and multiplied
	// by a random factor starting at 0; a factor of 0 means no loss.
	rSelectArmyLoass = GOR.iSelectArmyNum * ((double)GOR.iBeSelectArmyPower/GOR.iSelectArmyPower)/10 *  UnityEngine.Random.Range(0,GOR.CFR.iLowAttackArmyRange);	
	long iBeSelectArmyNum = GOR.iCityArmysNum[0]+GOR.iCityArmysNum[1]+GOR.iCityArmysNum[2]+GOR.iCityArmysNum[3]+GOR.iCityArmysNum[4];
	// Starts at 1, so the displayed total and the capture test below count one more than the
	// summed losses.
	double rBeSelectArmyLoass = 1; 
         for(int i =0;i<5;i++){
	 GOR.publicIntArray[i] = 0;
	 // Each city service loses units in proportion to the attacker-to-defender power ratio,
	 // divided by that service's defense value and scaled by a random factor, then clamped so it
	 // never exceeds the units present.
	 GOR.publicIntArray[i] = GOR.iCityArmysNum[i] * ((double)GOR.iSelectArmyPower/GOR.iBeSelectArmyPower)/GOR.CFR.iCityArmsDefense[i] * UnityEngine.Random.Range(0,GOR.CFR.iHighAttackRange);
	  if(GOR.publicIntArray[i]>GOR.iCityArmysNum[i]){
	    GOR.publicIntArray[i] = GOR.iCityArmysNum[i];
	  }
	 rBeSelectArmyLoass = rBeSelectArmyLoass+ GOR.publicIntArray[i];
	 } 
	
         
         // Finds the attacker's object among the four loaded map units by the name "A" plus its ID
         // and writes its loss and remaining strength onto child text meshes 0 and 3.
         for(int i =0;i<4;i++){
	 if(GOR.MAP.iMapUnit[i] == GOR.iSelectArmyMapUnit){
	  for(int j =0;j< GOR.MAP.go_mapUnit[i].transform.childCount;j++){
	    goSelectArmy = GOR.MAP.go_mapUnit[i].transform.GetChild(j).gameObject;
	    // Objects named "Over" have already acted this turn and are skipped.
	    if(goSelectArmy.name != "Over"){
		   if(goSelectArmy.name == "A" + GOR.iSelectArmyID){
		     goSelectArmy.transform.GetChild(0).GetComponent<TextMesh>().text = "-"+(long)rSelectArmyLoass;
	             goSelectArmy.transform.GetChild(3).GetComponent<TextMesh>().text = GOR.SYS.sGetSer(GOR.sSelectArmyServices)+(GOR.iSelectArmyNum-(long)rSelectArmyLoass)+"\n"+GOR.CFR.sArmsLevelSymbol[GOR.iSelectArmyLv];
		     break;
		    }
	    }
	  }
	  break;
	 }
	}
	
		
        GOR.textBeSelectArmyLoass.text = "- "+(long)rBeSelectArmyLoass;		
	
	 
	  // Cancelling a pending call stops an earlier attack from clearing these labels before this
	  // attack's two seconds are up.
	  if (IsInvoking ("StopAttackParticle"))  { 
              CancelInvoke("StopAttackParticle"); 
          }
	Invoke("StopAttackParticle",2.0f);


       if(rSelectArmyLoass != 0){
	   // A loss equal to or larger than the army removes it; otherwise the army is shrunk, tinted
	   // white and renamed "Over" so the search loops ignore it.
	   if(rSelectArmyLoass >= GOR.iSelectArmyNum){ 
	     GOR.ISE.DBCN(" DELETE FROM MapArmy_Mode"+GOR.iGameMode+" Where ID ="+GOR.iSelectArmyID);
	     goSelectArmy.SetActive(false);
           }else{
	     GOR.ISE.DBCN("UPDATE MapArmy_Mode"+GOR.iGameMode+" SET Action = 1, Number = Number-"+(long)rSelectArmyLoass+" Where ID ="+GOR.iSelectArmyID);
		  goSelectArmy.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		  goSelectArmy.name = "Over";
	   }
	}
	  
	  if(rBeSelectArmyLoass != 0){
	  // The attacked country's policy and GDP weights are rewritten unless it is the no-player
	  // country.
	  GOR.ISE.DBCN("UPDATE Country_Mode"+GOR.iGameMode+" SET Policy=5,LGDP=10,AGDP=10,IGDP=20,BGDP=20  Where CountryID ="+GOR.iSelectCountryID +" and CountryID!="+GOR.sqlNoPlayerCountryID);
  	  // For example, 10 defenders all lost gives a total of 11, meeting the 10 present, so the
  	  // city is captured with all its units zeroed and the player's alliance applied.
  	  if(rBeSelectArmyLoass >= iBeSelectArmyNum){
                GOR.ISE.DBCS("SELECT Alliance FROM Country_Mode"+GOR.iGameMode+" where CountryID ="+GOR.iPlayerCountryID[0]);
		int iAlliance = Convert.ToInt16(GOR.ISE.sqlObj);
          GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Alliance="+iAlliance+",Capital=0,CountryID = "+GOR.iPlayerCountryID[0]+",Army = 0,Armor = 0,Fighter = 0,Warship = 0,Submarine=0,Recruit=0 Where CityID = "+GOR.iSelectCityID);
          iReBuildMap = 1;

                  GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.AttackCityWin[GOR.iL]);
		  GOR.ui_msg.SetActive(true);
		  GOR.imageBeSelectCityFlag.sprite = GOR.img_allFlag[GOR.iPlayerCountryID[0]];
				  GOR.goColFullScreen.SetActive(true);
                // If the defeated country has no city left, its country row and all its armies are
                // deleted.
                GOR.ISE.DBCR("SELECT CountryID FROM Map_Mode"+GOR.iGameMode+" where  CountryID = "+GOR.iSelectCountryID);
	   if(!GOR.ISE.dbReader.Read()){
		       GOR.ISE.DBCN(" DELETE FROM Country_Mode"+GOR.iGameMode+" Where CountryID ="+GOR.iSelectCountryID);
		       GOR.ISE.DBCN(" DELETE FROM MapArmy_Mode"+GOR.iGameMode+" Where CountryID ="+GOR.iSelectCountryID);
		       // In mode 3 the eliminated country is also removed from the player slots
		       // 1..iPlayerHSNumber, both in memory and in PlayerPrefs.
		       if(GOR.iGameMode ==3){
			  for(int i =1;i<GOR.CFR.iPlayerHSNumber+1;i++){
			        if(GOR.iPlayerCountryID[i] == GOR.iSelectCountryID){
			          GOR.iPlayerCountryID[i] = 0;
				       PlayerPrefs.SetInt("PlayerCountryID"+i, 0);
				      break;
			        }
		          }
		       }
                      }
	      }else{
	     // Without capture, each service is zeroed when its loss reached its count, otherwise
	     // reduced by the truncated loss, and services with no loss get no update.
	     for(int i =0;i<5;i++){
		    if(GOR.publicIntArray[i] >= GOR.iCityArmysNum[i]){
			   GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET "+GOR.CFR.sArmsServicesName[i]+" = 0 Where  CityID = "+GOR.iSelectCityID);
		      }else{
			  if(GOR.publicIntArray[i]!= 0){
			   GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET "+GOR.CFR.sArmsServicesName[i]+" = "+GOR.CFR.sArmsServicesName[i]+" -"+(long)GOR.publicIntArray[i]+" Where  CityID = "+GOR.iSelectCityID);
			  }
	     }
            }
         }
        }
        GOR.MAP.ActEditQuit();
        // The map is rebuilt only after a capture, since only then does a city change owner.
        if(iReBuildMap == 1){
         GOR.MAP.ReBuildMap();
        }

}

/// <summary>
/// Resolves a fight between the selected army and another army, using the same loss formula for
/// both sides with the power ratio inverted.
/// </summary>
public void ArmyAttackArmy(){
   StarAttackParticle(GOR.vBeSelectArmy,GOR.goSelectObject.transform.parent.transform);
	double rSelectArmyLoass = GOR.iSelectArmyNum * ((double)GOR.iBeSelectArmyPower/GOR.iSelectArmyPower)/10 *  UnityEngine.Random.Range(0,GOR.CFR.iLowAttackArmyRange);
	double rBeSelectArmyLoass;
	// A zero count is raised to 1 in the shared array so the defender's loss is not forced to 0.
	if(GOR.iCityArmysNum[0] == 0) { GOR.iCityArmysNum[0] = 1;}
	rBeSelectArmyLoass = GOR.iCityArmysNum[0] * ((double)GOR.iSelectArmyPower/GOR.iBeSelectArmyPower)/10 * UnityEngine.Random.Range(0,GOR.CFR.iLowAttackArmyRange);
	
         for(int i =0;i<4;i++){
	 if(GOR.MAP.iMapUnit[i] == GOR.iSelectArmyMapUnit){
	  for(int j =0;j< GOR.MAP.go_mapUnit[i].transform.childCount;j++){
	    goSelectArmy = GOR.MAP.go_mapUnit[i].transform.GetChild(j).gameObject;
	    if(goSelectArmy.name != "Over"){
		   if(goSelectArmy.name == "A" + GOR.iSelectArmyID){
		     goSelectArmy.transform.GetChild(0).GetComponent<TextMesh>().text = "-"+(long)rSelectArmyLoass;
	             goSelectArmy.transform.GetChild(3).GetComponent<TextMesh>().text = GOR.SYS.sGetSer(GOR.sSelectArmyServices)+(GOR.iSelectArmyNum-(long)rSelectArmyLoass)+"\n"+GOR.CFR.sArmsLevelSymbol[GOR.iSelectArmyLv];
		     break;
		    }
	    }
	  }
	  break;
	 }
	}
	
        GOR.textBeSelectArmyLoass.text = "-"+(long)rBeSelectArmyLoass;		
	// Shows the defender's remaining strength with its service symbol and level symbol.
	GOR.textBeSelectArmyNum.text = GOR.SYS.sGetSer(GOR.sBeSelectArmyServices)+(GOR.iBeSelectArmyNum-(long)rBeSelectArmyLoass)+"\n"+GOR.CFR.sArmsLevelSymbol[GOR.iBeSelectArmyLv];	
	
	 
	  if (IsInvoking ("StopAttackParticle"))  { 
              CancelInvoke("StopAttackParticle"); 
          }
	Invoke("StopAttackParticle",2.0f);
	
       if(rSelectArmyLoass != 0){
	   if(rSelectArmyLoass >= GOR.iSelectArmyNum){ 
	     GOR.ISE.DBCN(" DELETE FROM MapArmy_Mode"+GOR.iGameMode+" Where ID ="+GOR.iSelectArmyID);
	     goSelectArmy.SetActive(false);
           }else{
	     GOR.ISE.DBCN("UPDATE MapArmy_Mode"+GOR.iGameMode+" SET Action = 1, Number = Number-"+(long)rSelectArmyLoass+" Where ID ="+GOR.iSelectArmyID);
		  goSelectArmy.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		  goSelectArmy.name = "Over";
	   }
	}
	
	  if(rBeSelectArmyLoass != 0){
  	  // The defender row is deleted when its loss covers its count, and GOR.goSelectObject is
  	  // hidden as the defender's object; otherwise only its Number drops and its Action stays as
  	  // it was.
  	  if(rBeSelectArmyLoass >= GOR.iCityArmysNum[0]){
	     GOR.ISE.DBCN(" DELETE FROM MapArmy_Mode"+GOR.iGameMode+" Where ID ="+GOR.iBeSelectArmyID);
	     GOR.goSelectObject.SetActive(false);
           }else{
	     GOR.ISE.DBCN("UPDATE MapArmy_Mode"+GOR.iGameMode+" SET Number = Number-"+(long)rBeSelectArmyLoass+" Where ID ="+GOR.iBeSelectArmyID);
	  }
       }
        GOR.MAP.ActEditQuit();
}
/// <summary>
/// Ends the selected army's turn without acting by setting Action = 1.
/// </summary>
public void AmryStandby(){
     for(int i =0;i<4;i++){
	 if(GOR.MAP.iMapUnit[i] == GOR.iSelectArmyMapUnit){
	  for(int j =0;j< GOR.MAP.go_mapUnit[i].transform.childCount;j++){
	    goSelectArmy = GOR.MAP.go_mapUnit[i].transform.GetChild(j).gameObject;
	    if(goSelectArmy.name != "Over"){
		   if(goSelectArmy.name == "A" + GOR.iSelectArmyID){
		     break;
		    }
	    }
	  }
	  break;
	 }
	}
      GOR.ISE.DBCN("UPDATE MapArmy_Mode"+GOR.iGameMode+" SET Action = 1 where ID = " +GOR.iSelectArmyID);
 // Outside map mode 1 the object is also tinted white and renamed "Over" so it is skipped by later
 // searches.
 if(GOR.iMapMode != 1){
         goSelectArmy.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
         goSelectArmy.name = "Over";
 }
        GOR.MAP.ActEditQuit();
}
public void StarAttackParticle(Vector3 vSelectObject,Transform vSelectMapUnit)
{
 // The effect is placed halfway between the attacker and the target.
 float mid_X = GOR.vSelectArmy.x +(vSelectObject.x - GOR.vSelectArmy.x)/2;
 float mid_Y = GOR.vSelectArmy.y +(vSelectObject.y - GOR.vSelectArmy.y)/2;

 Vector3 vPreAxis;	 
 Vector3 vNewAxis;	 
 Vector3 vMidAxis;	 
 // Map coordinates are scaled by iScale and offset by the scaled map origin, then divided by 100
 // for the world position: a midpoint x of 15 with iScale 2 and fMapX 5 gives (30 - 10) / 100 =
 // 0.2.
 vPreAxis = new Vector3(GOR.MAP.fMapX*GOR.MAP.iScale,GOR.MAP.fMapY*GOR.MAP.iScale, 0.0f);	 
	 vMidAxis = new Vector3(mid_X*GOR.MAP.iScale,mid_Y*GOR.MAP.iScale, 0.0f);	 
		 vNewAxis= vMidAxis-vPreAxis;               
       GOR.goPtc_explode_01.transform.position =  new Vector3(vNewAxis.x/100 ,vNewAxis.y/100,0);
       GOR.goPtc_explode_01.SetActive(true);
       GOR.audio_explode.Play();


}

/// <summary>
/// Runs through Invoke two seconds after an attack and clears the effect and both loss labels.
/// </summary>
public void StopAttackParticle(){
       GOR.goPtc_explode_01.SetActive(false);
       if(GOR.textBeSelectArmyLoass!= null){
         GOR.textBeSelectArmyLoass.text = null;
       }
       if(goSelectArmy!= null){
         goSelectArmy.transform.GetChild(0).GetComponent<TextMesh>().text = null;
       }
    }
}
