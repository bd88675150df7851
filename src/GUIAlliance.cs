/*
 * Runs the alliance and colony panels by reading and writing the per-mode Country_Mode and
 * Map_Mode tables through GOR.ISE, filling fixed UI slots from query results and reporting through
 * the shared message dialogs. Joining or leaving an alliance does not update the tables here. It
 * stores an UPDATE string in GOR.GUIMsgSelect with e set to 2 and opens the select dialog. Colony
 * restoration takes three calls in order: CountryList fills the dropdown and the parallel
 * iSelectCountryArray, CountryListSelect turns the chosen index into an ID, and ColoniesRenew
 * creates that country and hands it back the player's cities that belonged to it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GUIAlliance : MonoBehaviour
{
	public GOR GOR;
	public GameObject goCountrySelect, goCountryListAI;
	public GameObject[] goAlliances;
	public Text[] text_allianceName;
	public Text[] text_allianceInfo;
	public Image[] img_allianceFlag;
	public GameObject[] goCAlliances;
	public Text[] text_cAllianceName;
	public Text[] text_cAllianceInfo;
	public Image[] img_cAllianceFlag;
	public Dropdown dropdown_country;
	
	/// <summary>
	/// Alliance ID shown in each visible slot, indexed like goAlliances; AllianceJoin looks up the
	/// ID by the slot index it receives.
	/// </summary>
	public int[] iAlliance;
	/// <summary>
	/// Candidate alliance IDs that ShowCAlliance tests; only candidates with no member country are
	/// displayed.
	/// </summary>
	public int[] iCAlliance;
	public int iSelectCountryID;
	/// <summary>
	/// Maps a dropdown option index to a CountryID; CountryList writes from index 1 upward because
	/// index 0 is the blank option.
	/// </summary>
	public int[] iSelectCountryArray;
	
	public void BanAlliance(GameObject go)
	{
		// A zero Dominions value opens the menu group for go; any other value shows the
		// BanAlliance message instead.
		GOR.ISE.DBCS("SELECT Dominions FROM Country_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0]);
		int iTempHI=System.Convert.ToInt16(GOR.ISE.sqlObj);
		if(iTempHI==0)
		{
			GOR.SYS.MainButtomMenuChildGroup(go);
			return;
		}

		GOR.SYS.iMsgColActive=1;
		GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.BanAlliance[GOR.iL]);
		GOR.ui_msg.SetActive(true);
	}

	/// <summary>
	/// Lists alliances 1 to 8 that have at least one member, packed into the first free slot, up
	/// to the five slots.
	/// </summary>
	public void ShowAlliance()
	{
		int i,j;
		
		i=0;
		// All five slots are hidden first so slots from an earlier call do not stay visible when
		// fewer alliances qualify.
		for(j=i;j<5;j++)
		{
			goAlliances[j].SetActive(false);
		}
		for(j=1;j<9 && i<5;j++)
		{
			// limit 1 makes this an existence check: one row is enough to show alliance j has a
			// member.
			GOR.ISE.DBCR("SELECT Alliance FROM Country_Mode"+GOR.iGameMode+" where Alliance="+j+" limit 1");
			if(GOR.ISE.dbReader.Read())
			{
				GOR.ISE.DBCR("SELECT Name"+GOR.iL+",Info"+GOR.iL+" FROM Alliance where ID="+j);
				GOR.ISE.dbReader.Read();

				text_allianceName[i].text=GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["Name"+GOR.iL].ToString());
				text_allianceInfo[i].text=GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["Info"+GOR.iL].ToString());
				
				// The flag is indexed by alliance ID j, not slot i; with members only in alliances
				// 2 and 5, slot 0 shows flag 2 and slot 1 shows flag 5.
				img_allianceFlag[i].sprite=GOR.img_allianceFlag[j];
				
				goAlliances[i].SetActive(true);

				iAlliance[i]=j;

				i++;
			}
		}
	}

	public void ShowCAlliance()
	{
		int i,j;
		
		i=0;
		for(j=i;j<5;j++)
		{
			goCAlliances[j].SetActive(false);
		}
		// All five candidates are walked, but i counts only the shown ones, so skipped candidates
		// leave no gap in the slots.
		for(j=0;j<5;j++)
		{
			// This is the opposite test to ShowAlliance: a candidate is shown only when no country
			// in this mode carries its ID.
			GOR.ISE.DBCR("SELECT Alliance FROM Country_Mode"+GOR.iGameMode+" where Alliance="+iCAlliance[j]+" limit 1");
			if(!GOR.ISE.dbReader.Read())
			{
				GOR.ISE.DBCR("SELECT Name"+GOR.iL+",Info"+GOR.iL+" FROM Alliance where ID="+iCAlliance[j]);
				GOR.ISE.dbReader.Read();

				text_cAllianceName[i].text=GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["Name"+GOR.iL].ToString());
				text_cAllianceInfo[i].text=GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["Info"+GOR.iL].ToString());

				img_cAllianceFlag[i].sprite=GOR.img_allianceFlag[iCAlliance[j]];
				
				goCAlliances[i].SetActive(true);

				iAlliance[i]=iCAlliance[j];

				i++;
			}
		}
	}
	
	public void AllianceJoin(int a)
	{
		// Alliance 0 means no alliance, and joining is offered only from that state.
		GOR.ISE.DBCS("SELECT Alliance FROM Country_Mode"+GOR.iGameMode+" where CountryID="+GOR.iPlayerCountryID[0]);
		if(System.Convert.ToInt16(GOR.ISE.sqlObj)==0)
		{
			// Credit must be positive; zero or negative credit produces AllianceJoinFail.
			int iTempHI=GOR.iPlayerCredit[0];
			if(iTempHI>0)
			{
				GOR.GUIMsgSelect.iAlliance=iAlliance[a];
				GOR.GUIMsgSelect.e=2;
				// The WHERE clause covers the player's country and every country whose Dominions
				// equals the player's ID, so they all change alliance together.
				GOR.GUIMsgSelect.str="UPDATE Country_Mode"+GOR.iGameMode+" SET Alliance = "+iAlliance[a]+" where Dominions="+GOR.iPlayerCountryID[0]+" or CountryID = "+GOR.iPlayerCountryID[0];
				GOR.text_msgSelect.text=GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.AllianceJoinWarring[GOR.iL]);
				GOR.ui_msgSelect.SetActive(true);
				
				return;
			}
			
			GOR.text_msg.text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.AllianceJoinFail[GOR.iL]);
			GOR.ui_msg.SetActive(true);
			return;
		}

		GOR.text_msg.text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.HaveAlliance[GOR.iL]);
		GOR.ui_msg.SetActive(true);
	}

	public void AllianceOut()
	{
		GOR.ISE.DBCS("SELECT Alliance FROM Country_Mode"+GOR.iGameMode+" where CountryID="+GOR.iPlayerCountryID[0]);
		if(System.Convert.ToInt16(GOR.ISE.sqlObj)==0)
		{
			GOR.text_msg.text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.NoAlliance[GOR.iL]);
			GOR.ui_msg.SetActive(true);
			return;
		}
		
		// Alliance 0 with the same WHERE clause as joining takes the player and its dominions out
		// together.
		GOR.GUIMsgSelect.iAlliance=0;
		GOR.GUIMsgSelect.e=2;
		GOR.GUIMsgSelect.str="UPDATE Country_Mode"+GOR.iGameMode+" SET Alliance = 0 where Dominions="+GOR.iPlayerCountryID[0]+" or CountryID = "+GOR.iPlayerCountryID[0];
		GOR.text_msgSelect.text=GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.AllianceJoinWarring[GOR.iL]);
		GOR.ui_msgSelect.SetActive(true);
	}
	
	public void AllianceInvitation()
	{
		GOR.ISE.DBCS("SELECT Alliance FROM Country_Mode"+GOR.iGameMode+" where CountryID="+GOR.iPlayerCountryID[0]);
		if(System.Convert.ToInt16(GOR.ISE.sqlObj)==0)
		{
			GOR.text_msg.text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.NoAlliance[GOR.iL]);
			GOR.ui_msg.SetActive(true);
			return;
		}
		
		// Invitations need membership; the full-screen cover and AI country list open, and the
		// list is filled by ReadListContent with argument 1.
		GOR.goColFullScreen.SetActive(true);
		goCountryListAI.SetActive(true);
		GOR.GUIListItem.ReadListContent(1);

	}
	
	public void CountryListSelect()
	{
		// Dropdown option indexes line up with iSelectCountryArray entries written by CountryList,
		// including the blank option at index 0.
		iSelectCountryID=iSelectCountryArray[dropdown_country.value];
	}

	public void CountryList()
	{
		// The dropdown is reset to a single blank option and the selected ID is cleared, so
		// ColoniesRenew does nothing until a real country is picked.
		dropdown_country.value=0;
		dropdown_country.options.Clear();
		Dropdown.OptionData Data_Option=new Dropdown.OptionData();
		Data_Option.text=string.Empty;
		dropdown_country.options.Add(Data_Option);
		iSelectCountryID=0;

		int i;
		
		GOR.ISE.DBCR("SELECT CountryID,CountryN"+GOR.iL+" FROM Country_Source order by CountryN"+GOR.iL);
		i=1;
		while(GOR.ISE.dbReader.Read())
		{
			int iTempHI=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
			// A result of 0 is taken to mean the country has no Country_Mode row in this game
			// mode.
			GOR.ISE.DBCS("SELECT CountryID FROM Country_Mode"+GOR.iGameMode+" where CountryID="+iTempHI);
			if(System.Convert.ToInt16(GOR.ISE.sqlObj)==0)
			{
				// Such a country is listed only if at least one of its source cities is now held
				// by the player; the break stops at the first match so each country is added once.
				GOR.ISE.DBCR2("SELECT CityID FROM Map_Source where CountryID="+iTempHI);
				while(GOR.ISE.dbReader2.Read())
				{
					int iTempHI2=GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("CityID"));
					GOR.ISE.DBCS("SELECT CityID FROM Map_Mode"+GOR.iGameMode+" where CityID="+iTempHI2+" and CountryID="+GOR.iPlayerCountryID[0]);
					if(System.Convert.ToInt16(GOR.ISE.sqlObj)!=0)
					{
						Data_Option=new Dropdown.OptionData();
						Data_Option.text=GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["CountryN"+GOR.iL].ToString());
						dropdown_country.options.Add(Data_Option);
						
						// Option i and iSelectCountryArray[i] stay paired because the blank option
						// takes index 0 and i starts at 1.
						iSelectCountryArray[i]=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
						
						i++;
						
						break;
					}
				}
			}
		}
	}

	public void ColoniesRenew()
	{
		int i;
		
		// An ID of 0 means nothing was chosen, so the call does nothing.
		if(iSelectCountryID!=0)
		{
			// The player's alliance and five armament IDs are read here, and the loop below
			// replaces each armament ID with a weaker one for the new country.
			GOR.ISE.DBCR("SELECT Alliance,AArmamentID,RArmamentID,FArmamentID,NArmamentID,SArmamentID FROM Country_Mode"+GOR.iGameMode+" where CountryID="+GOR.iPlayerCountryID[0]);
			GOR.ISE.dbReader.Read();
			
			int iTempAlliance=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Alliance"));
			GOR.ArmamentID[0]=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("AArmamentID"));
			GOR.ArmamentID[1]=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("RArmamentID"));
			GOR.ArmamentID[2]=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("FArmamentID"));
			GOR.ArmamentID[3]=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("NArmamentID"));
			GOR.ArmamentID[4]=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("SArmamentID"));
			
			// Every one of the five slots is downgraded.
			for(i=0;i<5;i++)
			{
				int ArmamentPower=0;
				int ArmamentManufacturerID=0;
				
				GOR.ISE.DBCR2("SELECT Power,Price,ManufacturerID FROM Armament where ID="+GOR.ArmamentID[i]);
				if(GOR.ISE.dbReader2.Read())
				{
					ArmamentPower=GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Power"));
					ArmamentManufacturerID=GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("ManufacturerID"));
				}

				// Takes the strongest weapon of the same maker and service with lower power. With no
				// lower entry, or when the current ID was not found (maker 0, power 0), the slot
				// keeps the player's own weapon.
				GOR.ISE.DBCR2("SELECT ID FROM Armament where  ManufacturerID="+ArmamentManufacturerID+" and Services='"+GOR.CFR.sArmsServicesName[i]+"' and Power<"+ArmamentPower+" order by Power DESC limit 1");
				if(GOR.ISE.dbReader2.Read())
				{
					GOR.ArmamentID[i]=GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("ID"));
				}
			}

			GOR.ISE.DBCR("SELECT * FROM Country_Source where CountryID="+iSelectCountryID);
			GOR.ISE.dbReader.Read();
			
			// Names are read from every language column, 0 to 12, and single quotes are doubled so
			// each name fits inside a quoted SQL literal.
			string str=GOR.ISE.dbReader["CountryN0"].ToString().Replace("'","''");

			string iStr1=GOR.ISE.dbReader["CountryN1"].ToString().Replace("'","''");
			string iStr2=GOR.ISE.dbReader["CountryN2"].ToString().Replace("'","''");
			string iStr3=GOR.ISE.dbReader["CountryN3"].ToString().Replace("'","''");
			string iStr4=GOR.ISE.dbReader["CountryN4"].ToString().Replace("'","''");
			string iStr5=GOR.ISE.dbReader["CountryN5"].ToString().Replace("'","''");
			string iStr6=GOR.ISE.dbReader["CountryN6"].ToString().Replace("'","''");
			string iStr7=GOR.ISE.dbReader["CountryN7"].ToString().Replace("'","''");
			string iStr8=GOR.ISE.dbReader["CountryN8"].ToString().Replace("'","''");
			string iStr9=GOR.ISE.dbReader["CountryN9"].ToString().Replace("'","''");
			string iStr10=GOR.ISE.dbReader["CountryN10"].ToString().Replace("'","''");
			string iStr11=GOR.ISE.dbReader["CountryN11"].ToString().Replace("'","''");
			string iStr12=GOR.ISE.dbReader["CountryN12"].ToString().Replace("'","''");			
			
			str = str.Replace("'","'");
			
			int ColorR=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ColorR"));
			int ColorG=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ColorG"));
			int ColorB=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ColorB"));
			
			// The new country starts with fixed values (Policy 5, Money 0, LGDP 10, AGDP 20, IGDP
			// 20, BGDP 10), the downgraded armaments, its source colour and the player's alliance.
			GOR.ISE.DBCN("INSERT INTO Country_Mode"+GOR.iGameMode+"(CountryID,CountryN0,CountryN1,CountryN2,CountryN3,CountryN4,CountryN5,CountryN6,CountryN7,CountryN8,CountryN9,CountryN10,CountryN11,CountryN12,Policy,Money,LGDP,AGDP,IGDP,BGDP,AArmamentID,RArmamentID,FArmamentID,NArmamentID,SArmamentID,ColorR,ColorG,ColorB,Alliance) VALUES ("+iSelectCountryID+",'"+str+"','"+iStr1+"','"+iStr2+"','"+iStr3+"','"+iStr4+"','"+iStr5+"','"+iStr6+"','"+iStr7+"','"+iStr8+"','"+iStr9+"','"+iStr10+"','"+iStr11+"','"+iStr12+"',5,0,10,20,20,10,"+GOR.ArmamentID[0]+","+GOR.ArmamentID[1]+","+GOR.ArmamentID[2]+","+GOR.ArmamentID[3]+","+GOR.ArmamentID[4]+","+ColorR+","+ColorG+","+ColorB+","+iTempAlliance+")");
			
			// Every source city of the country that the player still holds is handed over, with
			// Capital 0, Recruit 1 and Concentrate 0.
			GOR.ISE.DBCR2("SELECT CityID FROM Map_Source where CountryID="+iSelectCountryID);
			
			while(GOR.ISE.dbReader2.Read())
			{
				int iCityID=GOR.ISE.dbReader2.GetInt16(GOR.ISE.dbReader2.GetOrdinal("CityID"));
				GOR.ISE.DBCS("SELECT CityID FROM Map_Mode"+GOR.iGameMode+" where CityID="+iCityID+" and CountryID="+GOR.iPlayerCountryID[0]);
				if(System.Convert.ToInt16(GOR.ISE.sqlObj)!=0)
				{
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET CountryID = "+iSelectCountryID+",Capital=0,Recruit=1,Concentrate=0 where CityID="+iCityID);
				}
			}
			
			// After the tables change, the map and play data are rebuilt, and CountryList runs
			// again so the restored country leaves the dropdown and the selection returns to 0.
			GOR.MAP.ReBuildMap();
			
			GOR.IniMain.IniDataPlay();
			
			CountryList();
	
			GOR.SYS.iMsgColActive=1;
			GOR.text_msg.text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.ColonysResumeSuccess[GOR.iL]);
			GOR.ui_msg.SetActive(true);
		}
	}    
}
