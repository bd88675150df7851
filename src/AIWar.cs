/*
 * Runs one AI turn over a SQLite-backed game state that is reached through GOR.ISE and its three
 * readers. AIWarInitial resets the situation UI and starts the WarStart coroutine. WarStart
 * deletes countries that own no city, lets each country try one armament purchase, then walks the
 * Country_update rows and calls DispatchTroops on each, pausing between countries so the status
 * text can redraw. DispatchTroops reads its inputs from the row that GOR.ISE.dbReader currently
 * holds, so it only works while WarStart's loop keeps that reader on a row. The fields act as
 * per-country and per-army scratch state that these methods share.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Mono.Data.Sqlite;

/// <summary>
/// Most public fields are overwritten for each country or army during a run. They hold working
/// values rather than settings.
/// </summary>
public class AIWar : MonoBehaviour
{
	/// <summary>
	/// Every method dereferences this hub, so it must be assigned before AIWarInitial is called.
	/// </summary>
	public  GOR GOR;
	/// <summary>
	/// Holds the index of the pooled situation item that SitConAdd styled last. DispatchTroops
	/// writes that item's text right after the call.
	/// </summary>
	public int ipool;

	public int ArmyNumber;
	/// <summary>
	/// Equals the army's Number multiplied by the Power of its armament, or of its cargo when the
	/// armament is a transport.
	/// </summary>
	public long ArmyATK;
	/// <summary>
	/// Holds the summed defence of the target city: the count of each service multiplied by the
	/// defender country's armament Power for that service.
	/// </summary>
	public long EArmyATK;
	/// <summary>
	/// Holds the MapArmy_update ID of the army being processed. It is kept as a string and spliced
	/// straight into the UPDATE and DELETE statements.
	/// </summary>
	public string DTID;
	public int CouID;
	public int CouDominions;
	public int CouEnemyRegion;
	public int Enemy1;
	public int Enemy2;
	public int ECouID;	
	public string CouName;
	public string ECouName;
	public string ECitName;
	/// <summary>
	/// Holds the height of the situation list content. It grows by 26 for each message, and
	/// AIWarInitial resets it.
	/// </summary>
	public int ConHeight = 0;
	/// <summary>
	/// Holds the Services value of the current army's armament. It doubles as a Map_update column
	/// name when survivors join a captured city.
	/// </summary>
	public string AS;
	public int iArmamentID;
	public int CAlliance;
	/// <summary>
	/// Holds the city chosen by the nearest-target search, where 0 means no candidate was found.
	/// </summary>
	public int SECity;
	public int Policy;

	/// <summary>
	/// Created in AIWarInitial and yielded between steps so the status text updates during the run.
	/// </summary>
	WaitForSeconds WaitTime;
	/// <summary>
	/// The slots run in the order A, R, F, N, S. This order lines up index for index with
	/// GOR.CFR.sArmsServicesName and GOR.CFR.sASNA.
	/// </summary>
	public int[] ArmamentID = new int[5];
	public int[] EArmamentID = new int[5];

	public void AIWarInitial()
	{
		ConHeight = 0;
		// Rewinds the pool index so the messages of this turn start from the first pooled
		// situation item.
		GOR.POL.index = 0;
		CleadInfo ();
		WaitTime = new WaitForSeconds (0.12f);
		// The UI is cleared before the coroutine starts, so the first status message appears on an
		// empty panel.
		StartCoroutine (WarStart());
	}
	IEnumerator WarStart()
	{
		GOR.text_msgPolicyInfo.text = "Execute on troops mission BA4";
		yield return WaitTime;
		// Pruning runs before Arms and the dispatch loop, so countries without cities are neither
		// armed nor dispatched.
		ClearNullConuntry ();
		Arms();		
		//攻擊/轉移_轉移兵隊
		GOR.ISE.DBCR ("SELECT * FROM Country_update where CountryID!="+GOR.sqlNoPlayerCountryID);
		while (GOR.ISE.dbReader.Read ()) {		
			CouName = GOR.SYS.GetReversal (GOR.iL, GOR.ISE.dbReader ["CountryN"+GOR.iL].ToString ());
			GOR.text_msgPolicyInfo.text = CouName +" " + GOR.SYS.GetReversal (GOR.iL, GOR.LangSystem.AIOperation[GOR.iL]);
			yield return WaitTime;
			DispatchTroops ();
		}
		GOR.text_msgPolicyInfo.text = "Implement the region mission C6";
		yield return WaitTime;
		// Reached once, after every country row has been dispatched.
		GOR.AIComplete.OptDoneUpdata ();
	}
	public void CleadInfo()
	{
		//關閉UI介面
		GOR.SYS.GSetFalseALL (GOR.ui_situation_main);
		GOR.MAP.ActEditQuit ();
		GOR.goColFullScreen.SetActive(true);
	}
	public void CPolicy()
	{	
		
	}
	/// <summary>
	/// Appends one message row to the situation list. A c of 1 gives an opaque dark-red tint, and
	/// any other value gives a translucent grey-blue.
	/// </summary>
	public void SitConAdd(int c)
	{
		ConHeight = ConHeight + 26;
		// The index is read before indexPoolNum runs, so the styling below targets the item at the
		// pre-call index.
		ipool = GOR.POL.index;
		//創造訊息條目
		GOR.POL.iSetPoolType = 3;
		GOR.POL.indexPoolNum (GOR.POL.poolSituationItem, GOR.pre_situation_con);
		if (c == 1) {			
			GOR.POL.poolSituationItemyImage [ipool].color = new Color(0.6f,0,0,1);
		} else {	
			GOR.POL.poolSituationItemyImage [ipool].color = new Color(0.4f,0.4f,0.6f,0.6f);
		}
		// SetParent keeps world transform by default, so scale and local position are reset
		// afterwards to sit the item cleanly inside the list.
		GOR.POL.poolSituationItemyRectT [ipool].SetParent (GOR.ui_situation_mainRectT);
		GOR.POL.poolSituationItem [ipool].transform.localScale = new Vector3 (1f, 1f, 1f);
		// Only the height is driven here. The width delta stays 0, so the width follows the
		// anchors.
		GOR.ui_situation_mainRectT.sizeDelta = new Vector2 (0f, ConHeight);
		GOR.POL.poolSituationItem [ipool].transform.localPosition = new Vector3 (0f, 0f, 0f);
	}
	/// <summary>
	/// Removes each country, and its field armies, that has no row left in Map_update.
	/// </summary>
	void ClearNullConuntry()
	{
		GOR.ISE.DBCR("SELECT CountryID FROM Country_update");
		while(GOR.ISE.dbReader.Read())
		{
			int iCouID =GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
			// The query uses limit 1 because only existence matters. A failed Read means the
			// country owns zero cities.
			GOR.ISE.DBCR2("SELECT CityID FROM Map_update where CountryID="+iCouID+" limit 1");
			if(!GOR.ISE.dbReader2.Read())
			{
				GOR.ISE.DBCN(" DELETE FROM Country_update Where CountryID ="+iCouID);
				GOR.ISE.DBCN(" DELETE FROM MapArmy_update Where CountryID ="+iCouID);
			}
		}
	}
	/// <summary>
	/// For each country, tries services in order 0 to 4 and buys at most one upgrade per turn,
	/// because the loop breaks after the first purchase. The source manufacturer is the one that
	/// made the current armament. If the country itself makes a stronger model in that service, it
	/// buys its own instead. Example: current Power 50 from manufacturer 3, and country 8 makes a
	/// Power-60 model, so iwarmnf becomes 8. A Price of 12 gives 1,200,000, so Money of 2,000,000
	/// buys it and leaves 800,000.
	/// </summary>
	void Arms()
	{
		GOR.ISE.DBCR ("SELECT CountryID,Alliance,Money,AArmamentID,RArmamentID,FArmamentID,NArmamentID,SArmamentID,EnemyRegion FROM Country_update where CountryID!="+GOR.sqlNoPlayerCountryID);
		while (GOR.ISE.dbReader.Read ()) {
			int iAlliance = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Alliance"));
			CouID = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("CountryID"));
			int iMoney = GOR.ISE.dbReader.GetInt32 (GOR.ISE.dbReader.GetOrdinal ("Money"));
			ArmamentID[0] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("AArmamentID"));
			ArmamentID[1] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("RArmamentID"));
			ArmamentID[2] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("FArmamentID"));
			ArmamentID[3] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("NArmamentID"));
			ArmamentID[4] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("SArmamentID"));
			for (int i = 0; i < 5; i++) {
				int uarms = 0;
				int iwarpower = 0;
				int iwarmnf = 0;
				GOR.ISE.DBCR2 ("SELECT Power,ManufacturerID FROM Armament where ID=" + ArmamentID[i]);
				// If the current armament ID has no row, power and manufacturer both stay 0, so
				// any model with Power above 0 qualifies.
				if (GOR.ISE.dbReader2.Read ()) {
					iwarpower = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Power"));
					iwarmnf = GOR.ISE.dbReader2.GetInt16 (GOR.ISE.dbReader2.GetOrdinal ("ManufacturerID"));
				}
				// This query is only an existence test for a stronger home-made model in this
				// service.
				GOR.ISE.DBCR2 ("SELECT Power FROM Armament where ManufacturerID="+CouID+" and Services='"+GOR.CFR.sArmsServicesName [i]+"' and Power>"+iwarpower+" limit 1");
				if (GOR.ISE.dbReader2.Read ()) {
					iwarmnf = CouID;
				}
				// limit 1 takes the first matching row, which is any stronger model rather than
				// necessarily the strongest.
				GOR.ISE.DBCR2 ("SELECT ID,Price,Power FROM Armament where  ManufacturerID=" + iwarmnf + " and Services='" + GOR.CFR.sArmsServicesName [i] + "' and Power>" + iwarpower + " limit 1");
				if (GOR.ISE.dbReader2.Read ()) {
					// Price is stored in scaled units and multiplied by 100000 to compare with
					// Money. The comparison is strict, so equal money does not buy.
					int iprice = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Price")) * 100000;
					iwarpower = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Power"));
					if (iMoney > iprice) {
						int iarms = GOR.ISE.dbReader2.GetInt16 (GOR.ISE.dbReader2.GetOrdinal ("ID"));
						GOR.ISE.DBCN ("UPDATE Country_update SET " + GOR.CFR.sASNA [i] + "ArmamentID = " + iarms + ",Money = Money-" + iprice + " Where CountryID =" + CouID);
						uarms = 1;
						// A country in an alliance, meaning a nonzero Alliance, also hands the new
						// model free to its allies, excluding itself and the sqlNoPlayerCountryID
						// country.
						if (iAlliance != 0) {
							GOR.ISE.DBCR3 ("SELECT CountryID,"+GOR.CFR.sASNA [i]+"ArmamentID FROM Country_update where Alliance = "+iAlliance+" and CountryID!="+CouID+" and CountryID!="+GOR.sqlNoPlayerCountryID);
							while (GOR.ISE.dbReader3.Read ()) {
								int iArmCouID = 0;
								int iCouID = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("CountryID"));
								GOR.ISE.DBCS ("SELECT count(*) FROM Map_update where CountryID="+iCouID);
								// A null count converts to an empty string, and in that case the
								// ally's city count stays 0.
								if (System.Convert.ToString (GOR.ISE.sqlObj) != string.Empty) {
									iArmCouID = System.Convert.ToInt16 (GOR.ISE.sqlObj);
								}
								// Only allies owning fewer than 5 cities receive the gift, and
								// only when their current model in this service is weaker.
								if (iArmCouID < 5) {
									int iwar = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal (GOR.CFR.sASNA [i] + "ArmamentID"));
									GOR.ISE.DBCS("SELECT Power FROM Armament where ID = "+iwar);
									int dbArmPower = System.Convert.ToInt32 (GOR.ISE.sqlObj);
									if (dbArmPower < iwarpower) {								
										GOR.ISE.DBCN ("UPDATE Country_update SET " + GOR.CFR.sASNA [i] + "ArmamentID = " + iarms + " Where CountryID =" + iCouID);	
									}
								}
							}
						}
					}
				}
				if (uarms == 1) {
					uarms = 0;
					break;
				}
			}
		}
	}
	/// <summary>
	/// Handles one country row: it collects income, grows city sectors, then runs the war logic
	/// only when Policy is 5. The war logic chooses a target city, resolves or moves each field
	/// army, and when the country has no field armies it deploys and reinforces from its own
	/// cities.
	/// </summary>
	public void DispatchTroops()
	{
		Policy = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Policy"));
		CouID = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("CountryID"));
		CouDominions = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Dominions"));
		CouEnemyRegion = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("EnemyRegion"));
		// SUM returns NULL when the country owns no cities, which converts to an empty string and
		// skips the income update.
		GOR.ISE.DBCS ("SELECT sum(Business) FROM Map_update where CountryID = "+CouID);
		string dbsum = System.Convert.ToString (GOR.ISE.sqlObj);
		if (dbsum != string.Empty) {
			int dbsum2 = System.Convert.ToInt32 (dbsum);
			// SQLite evaluates this with integer arithmetic. Example: Business sum 300 with rates
			// 10, 10, 20, 20 gives 6000*40/100 = 2400 added. Income stops once Money reaches
			// 1,000,000,000.
			GOR.ISE.DBCN ("UPDATE Country_update SET Money = Money+"+ dbsum2 * 20 +"*(100-LGDP-AGDP-IGDP-BGDP)/100 where CountryID = "+CouID+" and Money<1000000000");
		}		
		// Each GDP rate maps to a per-turn change for that sector. The change is applied only to
		// this country's cities whose value is still below 1000.
		int iLGDP = GDPadd (GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("LGDP")));
		int iAGDP = GDPadd (GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("AGDP")));
		int iIGDP = GDPadd (GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("IGDP")));
		int iBGDP = GDPadd (GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("BGDP")));

		GOR.ISE.DBCN ("UPDATE Map_update SET Livelihood = Livelihood +"+ iLGDP +" where CountryID = "+CouID+" and Livelihood<1000");
		GOR.ISE.DBCN ("UPDATE Map_update SET Agriculture = Agriculture +"+ iAGDP +" where CountryID = "+CouID+" and Agriculture<1000");
		GOR.ISE.DBCN ("UPDATE Map_update SET Industry = Industry +"+ iIGDP +" where CountryID = "+CouID+" and Industry<1000");
		GOR.ISE.DBCN ("UPDATE Map_update SET Business = Business +"+ iBGDP +" where CountryID = "+CouID+" and Business<1000");

		if (Policy == 5) {
			Enemy1 = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Enemy1"));
			Enemy2 = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Enemy2"));
			int MyAlliance = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Alliance"));
			// A nonzero Enemy2 takes priority over Enemy1 as the target city ID.
			if (Enemy2 != 0) {
				Enemy1 = Enemy2;
			}
			CAlliance = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("Alliance"));
		
			// If the stored target now belongs to this country or to an ally, both targets are
			// cleared so that a fresh search runs below.
			GOR.ISE.DBCR2 ("SELECT Alliance,CountryID FROM Map_update where CityID="+Enemy1);
			if (Enemy1 != 0 && GOR.ISE.dbReader2.Read ()) {
				int iTestAlliance = GOR.ISE.dbReader2.GetInt16 (GOR.ISE.dbReader2.GetOrdinal ("Alliance"));
				int iTestCountryID = GOR.ISE.dbReader2.GetInt16 (GOR.ISE.dbReader2.GetOrdinal ("CountryID"));
				if(CouID == iTestCountryID || (CAlliance!=0 && CAlliance==iTestAlliance)){
					Enemy1=0;
					Enemy2=0;
				}
			}

			if (Enemy1 == 0 && Enemy2 != 0) {
				Enemy1 = Enemy2;
			} else if (Enemy1 == 0) {				
				GOR.ISE.DBCR2 ("SELECT CityID,x_axis,y_axis FROM Map_update where CountryID= " + CouID);
				SECity = 0;
				float iz = 16500;
				while (GOR.ISE.dbReader2.Read ()) {
					float iax = GOR.ISE.dbReader2.GetFloat (GOR.ISE.dbReader2.GetOrdinal ("x_axis"));
					float iay = GOR.ISE.dbReader2.GetFloat (GOR.ISE.dbReader2.GetOrdinal ("y_axis")); 
					Vector3 ai = new Vector3 (iax, iay, 0);
					//檢查敵國境內/非同盟/非領地/非同個父母的其他城市
					if(CouEnemyRegion==0){
						if (CAlliance == 0) {
							GOR.ISE.DBCR3("SELECT CityID,CountryID,x_axis,y_axis FROM Map_update where CountryID != " + CouID);
						} else {
							GOR.ISE.DBCR3("SELECT CityID,CountryID,x_axis,y_axis FROM Map_update where CountryID != " + CouID +" and Alliance!= "+ CAlliance);
						}
						while(GOR.ISE.dbReader3.Read()){
							int iCountryID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CountryID"));
							GOR.ISE.DBCS("SELECT Dominions FROM Country_update Where CountryID="+iCountryID);
							int dbDominions = System.Convert.ToInt16(GOR.ISE.sqlObj);
							// Reads the Policy of country 72 again for every candidate, because
							// the filter below treats that country specially.
							GOR.ISE.DBCS("SELECT Policy FROM Country_update Where CountryID= 72");
							int dbPolicy = System.Convert.ToInt16(GOR.ISE.sqlObj);						
							//排除巴哈帝国政策是第五诸侯国
							//排除已經在自己同個國家裡
							if((iCountryID==72 && dbPolicy==5) || (iCountryID!=72 && CouDominions!=iCountryID && dbDominions != CouID)){
								int iCityID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CityID"));
								float bx = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("x_axis"));
								float by = GOR.ISE.dbReader3.GetFloat(GOR.ISE.dbReader3.GetOrdinal("y_axis"));

								Vector3 bi = new Vector3 (bx, by, 0);
								float iw = Vector3.Distance (ai, bi);							
								if (iw < iz) {
									iz = iw;
									SECity = iCityID;
								}
							}
						}
					}else{
						GOR.ISE.DBCR3("SELECT Alliance FROM Country_update where CountryID="+CouEnemyRegion);						
						if(GOR.ISE.dbReader3.Read()){
							int dbArmAlliance = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("Alliance"));
							if (dbArmAlliance != 0 && CAlliance == dbArmAlliance) {
								// The EnemyRegion country is an ally, so the region is reset in
								// the database. This branch adds no candidates this turn.
								GOR.ISE.DBCN ("UPDATE Country_update SET EnemyRegion = 0 Where CountryID =" + CouID);
							} else {
								GOR.ISE.DBCR3 ("SELECT CityID,x_axis,y_axis FROM Map_update where CountryID = " + CouEnemyRegion);
								while (GOR.ISE.dbReader3.Read ()) {
									int iCityID = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("CityID"));
									float bx = GOR.ISE.dbReader3.GetFloat (GOR.ISE.dbReader3.GetOrdinal ("x_axis"));
									float by = GOR.ISE.dbReader3.GetFloat (GOR.ISE.dbReader3.GetOrdinal ("y_axis"));
									Vector3 bi = new Vector3 (bx, by, 0);
									float iw = Vector3.Distance (ai, bi);
									if (iw < iz) {
										iz = iw;
										SECity = iCityID;
									}
								}
							}
						}else{
							// The EnemyRegion country no longer has a Country_update row, so the
							// region is reset.
							GOR.ISE.DBCN ("UPDATE Country_update SET EnemyRegion = 0 Where CountryID =" + CouID);
						}
					}
				}
				// The result is persisted even when it is 0. A 0 means no war action this turn.
				GOR.ISE.DBCN ("UPDATE Country_update SET Enemy1 = " + SECity + " Where CountryID =" + CouID);
				Enemy1 = SECity;
			}
			if (Enemy1 != 0) {
				GOR.ISE.DBCR2 ("SELECT * FROM MapArmy_update where CountryID = " + CouID);
				while (GOR.ISE.dbReader2.Read ()) {
					DTID = GOR.ISE.dbReader2 ["ID"].ToString ();
					ArmyNumber = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Number"));
					long ATK = 0;
					string bAS = "Army";
					//判斷攻擊力
					int iTID = 0;
					iArmamentID = GOR.ISE.dbReader2.GetInt16 (GOR.ISE.dbReader2.GetOrdinal ("ArmamentID"));
					GOR.ISE.DBCR3 ("SELECT Services,Power FROM Armament where ID = " + iArmamentID);
					if (GOR.ISE.dbReader3.Read ()) {
						AS = GOR.ISE.dbReader3 ["Services"].ToString ();
						ATK = GOR.ISE.dbReader3.GetInt32 (GOR.ISE.dbReader3.GetOrdinal ("Power"));
						//判斷運輸隊攻擊力
						if (AS == "Transport") {
							iTID = GOR.ISE.dbReader2.GetInt16 (GOR.ISE.dbReader2.GetOrdinal ("TID0"));
							GOR.ISE.DBCR3 ("SELECT Services,Power FROM Armament where ID=" + iTID);
							if (GOR.ISE.dbReader3.Read ()) {
								bAS = GOR.ISE.dbReader3 ["Services"].ToString ();
								ATK = GOR.ISE.dbReader3.GetInt32 (GOR.ISE.dbReader3.GetOrdinal ("Power"));
							}
						}
					}
					ArmyATK = ArmyNumber * ATK;
					float MX = GOR.ISE.dbReader2.GetFloat (GOR.ISE.dbReader2.GetOrdinal ("x_axis"));
					float MY = GOR.ISE.dbReader2.GetFloat (GOR.ISE.dbReader2.GetOrdinal ("y_axis"));
					float E1MX;
					float E1MY;
					// If the target city row is gone, the army neither fights nor moves.
					GOR.ISE.DBCR3 ("SELECT * FROM Map_update where CityID="+Enemy1);
					if (GOR.ISE.dbReader3.Read ()) {
						E1MX = GOR.ISE.dbReader3.GetFloat (GOR.ISE.dbReader3.GetOrdinal ("x_axis"));
						E1MY = GOR.ISE.dbReader3.GetFloat (GOR.ISE.dbReader3.GetOrdinal ("y_axis"));
						ECitName = GOR.SYS.GetReversal (GOR.iL, GOR.ISE.dbReader3 ["CityName"+GOR.iL].ToString ());
						ECouID = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("CountryID"));
						// An army inside a ±150 box around the target on both axes fights. Any
						// army outside that box moves.
						if (MX > E1MX - 150 && MX < E1MX + 150 && MY > E1MY - 150 && MY < E1MY + 150) {
							// Defender counts are stored in the order Army, Armor, Fighter,
							// Warship, Submarine, matching the service index used below.
							GOR.iCityArmysNum [0] = GOR.ISE.dbReader3.GetInt32 (GOR.ISE.dbReader3.GetOrdinal ("Army"));//兵力數
							GOR.iCityArmysNum [1] = GOR.ISE.dbReader3.GetInt32 (GOR.ISE.dbReader3.GetOrdinal ("Armor"));
							GOR.iCityArmysNum [2] = GOR.ISE.dbReader3.GetInt32 (GOR.ISE.dbReader3.GetOrdinal ("Fighter"));
							GOR.iCityArmysNum [3] = GOR.ISE.dbReader3.GetInt32 (GOR.ISE.dbReader3.GetOrdinal ("Warship"));
							GOR.iCityArmysNum [4] = GOR.ISE.dbReader3.GetInt32 (GOR.ISE.dbReader3.GetOrdinal ("Submarine"));
							//入侵部隊
							GOR.ISE.DBCR3 ("SELECT * FROM Country_update where CountryID = " + GOR.ISE.dbReader3 ["CountryID"].ToString ());
							GOR.ISE.dbReader3.Read ();
							ECouName = GOR.SYS.GetReversal (GOR.iL, GOR.ISE.dbReader3 ["CountryN"+GOR.iL].ToString ());

							EArmamentID [0] = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("AArmamentID"));
							EArmamentID [1] = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("RArmamentID"));
							EArmamentID [2] = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("FArmamentID"));
							EArmamentID [3] = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("NArmamentID"));
							EArmamentID [4] = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("SArmamentID"));
							GOR.ISE.DBCS("SELECT Power FROM Armament where ID = "+EArmamentID [0]);
							long EArmyPower_Army = System.Convert.ToInt64 (GOR.ISE.sqlObj);

							GOR.ISE.DBCS("SELECT Power FROM Armament where ID = "+EArmamentID [1]);
							long EArmyPower_Armor = System.Convert.ToInt64 (GOR.ISE.sqlObj);

							GOR.ISE.DBCS("SELECT Power FROM Armament where ID = "+EArmamentID [2]);
							long EArmyPower_Fighter = System.Convert.ToInt64 (GOR.ISE.sqlObj);

							GOR.ISE.DBCS("SELECT Power FROM Armament where ID = "+EArmamentID [3]);
							long EArmyPower_Warship = System.Convert.ToInt64 (GOR.ISE.sqlObj);

							GOR.ISE.DBCS("SELECT Power FROM Armament where ID = "+EArmamentID [4]);
							long EArmyPower_Submarine = System.Convert.ToInt64 (GOR.ISE.sqlObj);

							EArmyATK = GOR.iCityArmysNum [0] * EArmyPower_Army + GOR.iCityArmysNum [1] * EArmyPower_Armor + GOR.iCityArmysNum [2] * EArmyPower_Fighter + GOR.iCityArmysNum [3] * EArmyPower_Warship  +  GOR.iCityArmysNum [4] * EArmyPower_Submarine;
							// Flooring at 1 keeps the division on the next line finite for an
							// undefended city.
							if (EArmyATK == 0) {
								EArmyATK = 1;
							}
							// Attacker losses scale with the defence-to-attack ratio. Example:
							// 1000 troops, EArmyATK 20000, ArmyATK 50000 and a random draw of 3
							// give 1000*0.4/10*3 = 120 lost. A draw of 0 means no loss.
							double pubVariety_AA = ArmyNumber * ((double)EArmyATK / ArmyATK) / 10 * Random.Range (0, GOR.CFR.iLowAttackArmyRange);
							long iCA = GOR.iCityArmysNum [0] + GOR.iCityArmysNum [1] + GOR.iCityArmysNum [2] + GOR.iCityArmysNum [3] + GOR.iCityArmysNum [4];
							// The sum starts at 1, so capture needs total losses of at least iCA -
							// 1. A city with no defenders is always captured.
							double pubVariety_BA = 1;
							// Each defending service loses its count times the attack-to-defence
							// ratio, divided by that service's defence factor, times a random
							// draw. The loss is capped at the service count.
							for (int i = 0; i < 5; i++) {	
								GOR.publicIntArray [i] = 0;
								GOR.publicIntArray [i] = GOR.iCityArmysNum [i] * ((double)ArmyATK / EArmyATK) / GOR.CFR.iCityArmsDefense [i] * Random.Range (0, GOR.CFR.iHighAttackRange);
								if (GOR.publicIntArray [i] > GOR.iCityArmysNum [i]) {
									GOR.publicIntArray [i] = GOR.iCityArmysNum [i];
								}
								pubVariety_BA = pubVariety_BA + GOR.publicIntArray [i];
							}
							//創建訊息
							if (GOR.iGameMode != 2) {
								if (ECouID == GOR.iPlayerCountryID [0]) {
									SitConAdd (1);
								} else {
									SitConAdd (0);
								}
								GOR.POL.poolSituationItemyName [ipool].text = CouName + " " + GOR.SYS.GetReversal (GOR.iL, GOR.LangSystem.Attack[GOR.iL]) + " " + ECouName + " " + ECitName + " " + GOR.SYS.GetReversal (GOR.iL, GOR.LangSystem.City[GOR.iL]);
							}
							//扣兵隊
							if (pubVariety_AA != 0) {
								// Losses at or above the army size delete the army row. Otherwise
								// the truncated loss is subtracted.
								if (pubVariety_AA >= ArmyNumber) {
									GOR.ISE.DBCN (" DELETE FROM MapArmy_update Where ID ="+DTID);					
								} else {
									GOR.ISE.DBCN ("UPDATE MapArmy_update SET Number = Number-" + (long)(pubVariety_AA) + " Where ID ="+DTID);
								}
							}
							//扣城市兵力
							if (pubVariety_BA != 0) {
								if (pubVariety_BA >= iCA) {
									//占領城市＋兵隊
									GOR.ISE.DBCN ("UPDATE Map_update SET Alliance="+MyAlliance+",Capital=0,CountryID = " + CouID + ",Army = 0,Armor = 0,Fighter = 0,Warship = 0,Submarine=0,Recruit=1,Concentrate=0 Where CityID = " + Enemy1);
									if (GOR.iGameMode != 2) {
										GOR.POL.poolSituationItemyName [ipool].text = GOR.POL.poolSituationItemyName [ipool].text +","+ GOR.SYS.GetReversal (GOR.iL, GOR.LangSystem.TakeOver[GOR.iL]);
									}
									GOR.ISE.DBCR3 ("SELECT CountryID FROM Map_update where  CountryID = " + ECouID);
									// If the defender has no cities left, it is deleted. In mode
									// 3, the hot-seat slot holding it is cleared in memory and in
									// PlayerPrefs.
									if (!GOR.ISE.dbReader3.Read ()) {
										GOR.ISE.DBCN (" DELETE FROM Country_update Where CountryID =" + ECouID);
										GOR.ISE.DBCN (" DELETE FROM MapArmy_update Where CountryID =" + ECouID);
										if(GOR.iGameMode==3){
											for(int i=1;i<GOR.CFR.iPlayerHSNumber+1;i++){
												if(GOR.iPlayerCountryID[i]==ECouID){
													GOR.iPlayerCountryID[0]=0;
													GOR.iPlayerCountryID[i]=0;
													PlayerPrefs.SetInt("PlayerCountryID"+i,0);
													break;
												}
											}
										}
									}
									// Example: 1000 troops with 120.7 lost leave 880 survivors.
									// They are added to the city column named by the service, or
									// by the cargo service for a transport.
									long iSurvivor = pubVariety_AA >= ArmyNumber ? 0 : ArmyNumber - (long)pubVariety_AA;
									if(AS=="Transport"){
										GOR.ISE.DBCN ("UPDATE Map_update SET "+bAS+" = "+bAS+" +" + iSurvivor + " Where CityID = "+Enemy1);
									}else{
										GOR.ISE.DBCN ("UPDATE Map_update SET "+AS+" = "+AS+" +" + iSurvivor + " Where CityID = "+Enemy1);							
									}
									GOR.ISE.DBCN (" DELETE FROM MapArmy_update Where ID =" + DTID);
									//Enemy1刪除
									GOR.ISE.DBCN ("UPDATE Country_update SET Enemy1=0 Where Enemy1 = "+Enemy1);
								} else {
									//扣城市兵力
									for (int i = 0; i < 5; i++) {
										if (GOR.publicIntArray [i] >= GOR.iCityArmysNum [i]) {
											// A service whose loss reaches its count is zeroed
											// outright. A service with a zero loss is left
											// untouched.
											GOR.ISE.DBCN ("UPDATE Map_update SET " + GOR.CFR.sArmsServicesName [i] + " = 0 Where  CityID = " + Enemy1);
										} else if (GOR.publicIntArray [i] != 0) {
											GOR.ISE.DBCN ("UPDATE Map_update SET " + GOR.CFR.sArmsServicesName [i] + " = " + GOR.CFR.sArmsServicesName [i] + " -" + (long)(GOR.publicIntArray [i]) + " Where  CityID = " + Enemy1);
										}
									}
									//戰爭破壞GDP
									GOR.ISE.DBCN("UPDATE Country_update SET Policy=5,LGDP=10,AGDP=10,IGDP=20,BGDP=20 where CountryID ="+ECouID+" and CountryID!="+GOR.sqlNoPlayerCountryID);
								}
							}
						} else {
							Vector3 av = new Vector3 (MX, MY, 0);
							Vector3 bv = new Vector3 (E1MX, E1MY, 0);
							float cv = Vector3.Distance (av, bv);
							// The army steps 150 units toward the target: new = pos + (target -
							// pos)*150/cv. It is scaled by 0.05 to sample the topographic map.
							// Example: (0,0) toward (300,400) gives cv 500, a new position of
							// (90,120) and pixel (4,6). Outside the box, cv is at least 150, so it
							// is never 0.
							int iX = (int)((((E1MX - MX) * 150) + (MX * cv)) * 0.05 / cv);
							int iY = (int)((((E1MY - MY) * 150) + (MY * cv)) * 0.05 / cv);
							// The database applies the same step to its stored coordinates, so the
							// row and the sampled pixel agree.
							GOR.ISE.DBCN ("UPDATE MapArmy_update SET x_axis = (("+E1MX+"-x_axis)*150+x_axis*"+cv+")/"+cv+",y_axis = (("+E1MY+"-y_axis)*150+y_axis*"+cv+")/"+cv+" Where ID ="+DTID);
							Color tAailable = GOR.mapTopographic.GetPixel (iX, iY);
							//判斷靠岸
							if (AS == "Army" || AS == "Armor") {
								if (System.Math.Round (tAailable.b) == 1) {//山區
									GOR.ISE.DBCN ("UPDATE MapArmy_update SET ArmamentID=27,Number="+ArmyNumber+",TID0="+iArmamentID+",TNum0="+ArmyNumber+" Where ID = " + DTID);
									continue;
								}
							}
							// A naval unit on a pixel whose green rounds to 1 is rewrapped the
							// same way, as armament 26.
							if (AS == "Warship" || AS == "Submarine") {
								if (System.Math.Round (tAailable.g) == 1) {//水域
									GOR.ISE.DBCN ("UPDATE MapArmy_update SET ArmamentID=26,Number="+ArmyNumber+",TID0="+iArmamentID+",TNum0="+ArmyNumber+" Where ID = " + DTID);
									continue;
								}
							}
							//判斷登岸
							if (AS == "Transport" && iArmamentID == 26) {
								if (System.Math.Round (tAailable.b) == 1) {
									GOR.ISE.DBCN ("UPDATE MapArmy_update SET ArmamentID=TID0,Number=TNum0,TID0=0,TNum0=0 Where ID = "+DTID);
								}
							}else if (AS == "Transport" && iArmamentID == 27) {
								if (System.Math.Round (tAailable.g) == 1) {
									GOR.ISE.DBCN ("UPDATE MapArmy_update SET ArmamentID=TID0,Number=TNum0,TID0=0,TNum0=0 Where ID ="+DTID);
								}
							}
						}
					}
				}
				//投放部隊//皇帝＆第五諸侯國開戰投放兵力
				GOR.ISE.DBCR2 ("SELECT * FROM MapArmy_update where CountryID = " + CouID+" limit 1");
				SECity=0;
				if (!GOR.ISE.dbReader2.Read ()) {
					GOR.ISE.DBCR2 ("SELECT * FROM Map_update where CityID = " + Enemy1);
					// Enemy1 is nonzero here, but the Read result is not checked before the
					// columns are taken.
					GOR.ISE.dbReader2.Read ();
					int iPlace = GOR.ISE.dbReader2.GetInt16 (GOR.ISE.dbReader2.GetOrdinal ("Place"));
					float iax = GOR.ISE.dbReader2.GetFloat (GOR.ISE.dbReader2.GetOrdinal ("x_axis"));
					float iay = GOR.ISE.dbReader2.GetFloat (GOR.ISE.dbReader2.GetOrdinal ("y_axis")); 
					Vector3 ai = new Vector3 (iax, iay, 0);
					GOR.ISE.DBCR3 ("SELECT CityID,x_axis,y_axis FROM Map_update where CountryID= " + CouID);
					int dbCityID=0;					
					float iw;
					// iz is reused as the distance from the target to the nearest own city. The iz
					// < 450 check below depends on it.
					float iz = 16500;
					while (GOR.ISE.dbReader3.Read ()) {
						int ibCityID = GOR.ISE.dbReader3.GetInt16 (GOR.ISE.dbReader3.GetOrdinal ("CityID"));
						float bx = GOR.ISE.dbReader3.GetFloat (GOR.ISE.dbReader3.GetOrdinal ("x_axis"));
						float by = GOR.ISE.dbReader3.GetFloat (GOR.ISE.dbReader3.GetOrdinal ("y_axis"));
						Vector3 bi = new Vector3 (bx, by, 0);
						iw = Vector3.Distance (ai, bi);
						if (iw < iz) {
							iz = iw;
							dbCityID = ibCityID;
						}
					}	
					// If the country owns no city, dbCityID stays 0 and this lookup finds no row.
					GOR.ISE.DBCR2 ("SELECT * FROM Map_update where CityID = " + dbCityID);
					GOR.ISE.dbReader2.Read ();
					int iMPlace = GOR.ISE.dbReader2.GetInt16 (GOR.ISE.dbReader2.GetOrdinal ("Place"));
					int iArmy = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Army"));
					int iArmor = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Armor"));
					int iFighter = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Fighter"));
					int iWarship = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Warship"));
					int iSubmarine = GOR.ISE.dbReader2.GetInt32 (GOR.ISE.dbReader2.GetOrdinal ("Submarine"));
					float nX = GOR.ISE.dbReader2.GetFloat (GOR.ISE.dbReader2.GetOrdinal ("x_axis"));
					float nY = GOR.ISE.dbReader2.GetFloat (GOR.ISE.dbReader2.GetOrdinal ("y_axis"));
					// These values come from the outer country row, which is why this method must
					// run while WarStart's reader sits on it.
					ArmamentID [0] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("AArmamentID"));
					ArmamentID [1] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("RArmamentID"));
					ArmamentID [2] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("FArmamentID"));
					ArmamentID [3] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("NArmamentID"));
					ArmamentID [4] = GOR.ISE.dbReader.GetInt16 (GOR.ISE.dbReader.GetOrdinal ("SArmamentID"));
					// A target Place of 1 sends Army at 60% and Armor at 50%. A Place of 2 sends
					// Warship at 70% and Submarine at 50%, plus Army at 70% when the nearest own
					// city is under 450 away. Each service needs more than 2 units. Example: 1000
					// Army sends 600 and keeps 400.
					if (iPlace == 1) {
						if (iArmy > 2) {
							// Spawn points are jittered by -45 to 44 on each axis, because the
							// integer Random.Range excludes its maximum.
							float va = nX + Random.Range (-45, 45);
							float vb = nY + Random.Range (-45, 45);
							int vmX = (int)(va * 0.05);
							int vmY = (int)(vb * 0.05);
							if (System.Math.Round (GOR.mapTopographic.GetPixel (vmX, vmY).b) == 1) {//山區
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action,TID0,TNum0) VALUES ("+va+","+vb+","+CouID+","+dbCityID+",27,"+(long)(iArmy * 0.6)+",0 ,"+ArmamentID[0]+","+(long)(iArmy * 0.6)+")");
							}else{
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action) VALUES ("+va+","+vb+","+CouID+","+dbCityID+","+ArmamentID[0]+","+(long)(iArmy * 0.6)+",0 )");
							}
							GOR.ISE.DBCN("UPDATE Map_update SET Army="+ (long)(iArmy * 0.4) +" Where  CityID = "+dbCityID);
						}
						if (iArmor > 2) {
							float va = nX + Random.Range (-45, 45);
							float vb = nY + Random.Range (-45, 45);
							int vmX = (int)(va * 0.05);
							int vmY = (int)(vb * 0.05);
							if (System.Math.Round (GOR.mapTopographic.GetPixel (vmX, vmY).b) == 1) {//山區
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action,TID0,TNum0) VALUES ("+va+","+vb+","+CouID+","+dbCityID+",27,"+(long)(iArmor * 0.5)+",0 ,"+ArmamentID[1]+","+(long)(iArmor * 0.5)+")");
							}else{
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action) VALUES ("+va+","+vb+","+CouID+","+dbCityID+","+ArmamentID[1]+","+(long)(iArmor * 0.5)+",0 )");
							}
							GOR.ISE.DBCN("UPDATE Map_update SET Armor="+ (long)(iArmor * 0.5) +" Where  CityID = "+dbCityID);
						}
					} else if (iPlace == 2) {
						if (iWarship > 2) {
							float va = nX + Random.Range (-45, 45);
							float vb = nY + Random.Range (-45, 45);
							int vmX = (int)(va * 0.05);
							int vmY = (int)(vb * 0.05);
							// Naval units are wrapped in 26 unless their spawn pixel's blue rounds
							// to 1, in which case they spawn as their own model.
							if (System.Math.Round (GOR.mapTopographic.GetPixel (vmX, vmY).b) == 1) {
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action) VALUES ("
									+va+","+vb+","+CouID+","+dbCityID+","+ArmamentID[3]+","+(long)(iWarship * 0.7)+",0 )");
							}else{
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action,TID0,TNum0) VALUES ("
									+va+","+vb+","+CouID+","+dbCityID+",26,"+(long)(iWarship * 0.7)+",0 ,"+ArmamentID[3]+","+(long)(iWarship * 0.7)+")");
							}				
							GOR.ISE.DBCN("UPDATE Map_update SET Warship="+ (long)(iWarship * 0.3) +" Where  CityID = "+dbCityID);
						}
						if (iSubmarine > 2) {
							float va = nX + Random.Range (-45, 45);
							float vb = nY + Random.Range (-45, 45);
							int vmX = (int)(va * 0.05);
							int vmY = (int)(vb * 0.05);
							if (System.Math.Round (GOR.mapTopographic.GetPixel (vmX, vmY).b) == 1) {
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action) VALUES ("+va+","+vb+","+CouID+","+dbCityID+","+ArmamentID[4]+","+(long)(iSubmarine * 0.5)+",0 )");
							}else{
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action,TID0,TNum0) VALUES ("+va+","+vb+","+CouID+","+dbCityID+",26,"+(long)(iSubmarine * 0.5)+",0 ,"+ArmamentID[4]+","+(long)(iSubmarine * 0.5)+")");
							}
							GOR.ISE.DBCN("UPDATE Map_update SET Submarine="+ (long)(iSubmarine * 0.5) +" Where  CityID = "+dbCityID);
						}
						if (iz < 450 && iArmy > 2) {
							float va = nX + Random.Range (-45, 45);
							float vb = nY + Random.Range (-45, 45);
							int vmX = (int)(va * 0.05);
							int vmY = (int)(vb * 0.05);
							if (System.Math.Round (GOR.mapTopographic.GetPixel (vmX, vmY).b) == 1) {//山區
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action,TID0,TNum0) VALUES ("+va+","+vb+","+CouID+","+dbCityID+",27,"+(long)(iArmy * 0.7)+",0 ,"+ArmamentID[0]+","+(long)(iArmy * 0.7)+")");
							}else{
								GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action) VALUES ("+va+","+vb+","+CouID+","+dbCityID+","+ArmamentID[0]+","+(long)(iArmy * 0.7)+",0 )");
							}
							GOR.ISE.DBCN("UPDATE Map_update SET Army="+ (long)(iArmy * 0.3) +" Where  CityID = "+dbCityID);
						}
					}
					// Fighters deploy at 80% regardless of Place and without any terrain check.
					if (iFighter > 2) {
						GOR.ISE.DBCN("INSERT INTO MapArmy_update (x_axis,y_axis,CountryID,CityID,ArmamentID,Number,Action) VALUES ("+(nX + Random.Range (-45, 45))+","+(nY + Random.Range (-45, 45))+","+CouID+","+dbCityID+","+ArmamentID[2]+","+(long)(iFighter * 0.8)+",0 )");					
						GOR.ISE.DBCN("UPDATE Map_update SET Fighter="+ (long)(iFighter * 0.2) +" Where  CityID = "+dbCityID);
					}

					//增援部隊
					GOR.ISE.DBCR3("SELECT CityID,Army,Armor,Fighter,Warship,Submarine FROM Map_update where CityID != "+dbCityID+" and CountryID= "+CouID);
					while(GOR.ISE.dbReader3.Read()){
						int iCityID = GOR.ISE.dbReader3.GetInt16(GOR.ISE.dbReader3.GetOrdinal("CityID"));			
						iArmy = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Army"));
						if (iArmy > 0 && iArmy < 100000000) {
							GOR.ISE.DBCN ("UPDATE Map_update SET Army = Army+" + (long)(iArmy * 0.25) + " Where  CityID = " + dbCityID);
							GOR.ISE.DBCN ("UPDATE Map_update SET Army = Army-" + (long)(iArmy * 0.25) + " Where  CityID = " + iCityID);
						}
						iArmor = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Armor"));
						if (iArmor > 0 && iArmor < 10000000) {
							GOR.ISE.DBCN ("UPDATE Map_update SET Armor = Armor+" + (long)(iArmor * 0.35) + " Where  CityID = " + dbCityID);
							GOR.ISE.DBCN ("UPDATE Map_update SET Armor = Armor-" + (long)(iArmor * 0.35) + " Where  CityID = " + iCityID);
						}
						iFighter = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Fighter"));
						if (iFighter > 0 && iFighter < 10000000) {
							GOR.ISE.DBCN ("UPDATE Map_update SET Fighter = Fighter+" + (long)(iFighter * 0.8) + " Where  CityID = " + dbCityID);
							GOR.ISE.DBCN ("UPDATE Map_update SET Fighter = Fighter-" + (long)(iFighter * 0.8) + " Where  CityID = " + iCityID);
						}
						if (iMPlace == 2) {
							iWarship = GOR.ISE.dbReader3.GetInt32 (GOR.ISE.dbReader3.GetOrdinal ("Warship"));
							if (iWarship > 0 && iWarship < 1000000) {
								GOR.ISE.DBCN ("UPDATE Map_update SET Warship = Warship+" + (long)(iWarship * 0.5) + " Where  CityID = " + dbCityID);
								GOR.ISE.DBCN ("UPDATE Map_update SET Warship = Warship-" + (long)(iWarship * 0.5) + " Where  CityID = " + iCityID);
							}
							iSubmarine = GOR.ISE.dbReader3.GetInt32(GOR.ISE.dbReader3.GetOrdinal("Submarine"));
							if (iSubmarine > 0 && iSubmarine < 1000000) {
								GOR.ISE.DBCN ("UPDATE Map_update SET Submarine = Submarine+" + (long)(iSubmarine * 0.5) + " Where  CityID = " + dbCityID);
								GOR.ISE.DBCN ("UPDATE Map_update SET Submarine = Submarine-" + (long)(iSubmarine * 0.5) + " Where  CityID = " + iCityID);
							}
						}
					}
				}
			}		
		}
	}
	/// <summary>
	/// Maps a GDP rate to a yearly sector change: 0 gives -1, 10 gives 0, 20 gives 1, 30 gives 2
	/// and 40 gives 3. Any other value gives 0.
	/// </summary>
	public int GDPadd(int g){
		int o=0;
		switch(g){
		case 0:
			o=-1;
			break;
		case 10:
			o=0;
			break;
		case 20:
			o=1;
			break;
		case 30:
			o=2;
			break;
		case 40:
			o=3;
			break;
		}
		return o;
	}
}
