/*
 * Drives the start menu: on first run it copies the bundled SQLite database into persistent
 * storage, then restores saved music, language, ad and conch settings from PlayerPrefs. It lets
 * the player start a new game in one of four modes, or resume the saved game of a mode. A new game
 * copies the mode's tables from the source tables, records the chosen countries in the System
 * table and in PlayerPrefs, optionally randomises city ownership, and loads the Main scene.
 * Database access goes through ISE, whose connection is closed before any scene change or quit.
 * iL, iGameMode and the iSelectCountry arrays are shared state that the UI callbacks set and the
 * game-starting methods read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;
using System;
public class IniStart : MonoBehaviour {

	public I2.Loc.SetLanguage IniSetLanguage;
	public ISE ISE;
	public SYS SYS;
	public CFR CFR;
	public DataVerExe DataVerExe;
	public SqliteConnection db;
	public string sqlStr;
	public SqliteCommand dbCmd;
	public SqliteDataReader dbReader;
	public AudioSource[] BGM;
	public GameObject ui_loading,ui_meassage,ui_countrySelect,ui_ConchStatus;
	public Dropdown dropdown_country;
	public Dropdown[] dropdown_countryHS;
	public Dropdown dropdown_language,dropdown_gameMusic;
	public GameObject goBtn_continuance;
	public Text text_debug;
	public Text[] text_LoadGameMode;
	public Text ReCountryText;
	public GameObject ui_ADBuyedWeek,ui_ADBuyedPermanent1;
	public Text text_ADBuyWeekTime;
	/// <summary>
	/// Chosen country ID per player; slot 0 is the single player, slots 0 to 2 are the hot-seat
	/// players.
	/// </summary>
	public int[] iSelectCountryID;	

	public int iGameVersion;
	public int iGameMode;
	/// <summary>
	/// Language index matching SetLAN's cases; after each switch it is reset to 0 when above 12,
	/// because the localized name columns only run from CountryN0 to CountryN12.
	/// </summary>
	public int iL;
	/// <summary>
	/// Per save slot (index = mode), values read by LoadGameInfo and written to PlayerPrefs by
	/// LoadGame.
	/// </summary>
	public int[] iGameModeCountryID;
	public int[] iPlayerAllianceCredit;
	/// <summary>
	/// Each of these three arrays maps a position in one country dropdown to a country ID; entry 0
	/// belongs to the blank first option and is never written by CountryList.
	/// </summary>
	public int[] iSelectCountryArray0;
	public int[] iSelectCountryArray1;
	public int[] iSelectCountryArray2;
	/// <summary>
	/// Index into BGM of the track currently selected.
	/// </summary>
	int iM;
	/// <summary>
	/// Set to 1 while Start runs, so that GameMusicSwitch ignores calls made while the saved values
	/// are being loaded into the dropdowns.
	/// </summary>
	int iniS;

	// Use this for initialization
	void Start () {
		iniS=1;

		CFR.ConfigIni();
		// The database is copied out of the app bundle only when no copy exists yet, so later runs
		// keep the saved games stored in it.
		string filepath = Application.persistentDataPath + "/Data9.db";
		if(!System.IO.File.Exists(filepath))
		{
			// The jar:file URL with !/assets/ is the Android form for reading a file packed inside
			// the APK.
			WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/Data9.db");
			//以下2段程式作用為等待DB載入完成
			bool dbLocked = true;
			// The loop spins until the read has finished, so the bytes are complete before they
			// are written.
			while(dbLocked) 
			{ 
				if (loadDB.isDone)  // wait for create 
				{
					dbLocked = false; 
				}   
			}

			// then save to Application.persistentDataPath
			System.IO.File.WriteAllBytes(filepath, loadDB.bytes);
		}
		db = new SqliteConnection("Data Source="+filepath);
		ISE.DBConnection();
		iGameVersion=PlayerPrefs.GetInt("GameVersion",0);
		// When the stored version differs from 220, the continue button is hidden and 220 is
		// stored; later launches then show it again.
		if(iGameVersion!=220){
			goBtn_continuance.SetActive(false);
			PlayerPrefs.SetInt("GameVersion",220);
		}
		else
		{
			goBtn_continuance.SetActive(true);
		}
		// Stored music value: 0 means off, 1 means BGM[0], and n of 2 or more means BGM[n-2]. For
		// example, 3 becomes iM=1. When music is off, iM stays 0.
		iM=PlayerPrefs.GetInt("GameMusic",1);
		dropdown_gameMusic.value=iM;
		if(iM==1)
		{
			iM=0;
		}
		else if(iM>1)
		{
			iM=iM-2;
		}
		// 555 marks a language that has never been chosen; the system language is then mapped to a
		// SetLAN index and saved.
		iL=PlayerPrefs.GetInt("Language",555);
		if(iL==555)
		{
			text_debug.text=Convert.ToString(Application.systemLanguage);
			switch(Application.systemLanguage)
			{
				case SystemLanguage.ChineseSimplified:
					iL=1;
					break;
				case SystemLanguage.Chinese:
					iL=2;
					break;
				case SystemLanguage.ChineseTraditional:
					iL=2;
					break;
				case SystemLanguage.French:
					iL=3;
					break;
				case SystemLanguage.Spanish:
					iL=4;
					break;
				case SystemLanguage.Portuguese:
					iL=5;
					break;
				case SystemLanguage.Russian:
					iL=6;
					break;
				case SystemLanguage.Arabic:
					iL=7;
					break;
				case SystemLanguage.German:
					iL=8;
					break;
				case SystemLanguage.Japanese:
					iL=9;
					break;
				case SystemLanguage.Turkish:
					iL=10;
					break;
				case SystemLanguage.Korean:
					iL=11;
					break;
				case SystemLanguage.Italian:
					iL=12;
					break;
				case SystemLanguage.Indonesian:
					iL=13;
					break;
				case SystemLanguage.Polish:
					iL=14;
					break;
				case SystemLanguage.Unknown:
					iL=15;
					break;
				case SystemLanguage.Thai:
					iL=16;
					break;
				case SystemLanguage.Vietnamese:
					iL=17;
					break;
				case SystemLanguage.Dutch:
					iL=19;
					break;
				case SystemLanguage.Greek:
					iL=20;
					break;
				case SystemLanguage.Czech:
					iL=21;
					break;
				case SystemLanguage.Bulgarian:
					iL=22;
					break;
				case SystemLanguage.Slovak:
					iL=23;
					break;
				case SystemLanguage.Hungarian:
					iL=26;
					break;
				default:
					iL=0;
					break;
			}
			PlayerPrefs.SetInt("Language",iL);
		}
		SetLAN(iL);
		dropdown_language.value=iL;
		// Only the column index is clamped; the dropdown keeps the full language index.
		if(iL>12)
		{
			iL=0;
		}
		// ADStatus 1 shows the permanent purchase panel. ADStatus 2 is a seven-day purchase: once
		// 7 or more days have passed since the stored date it is reset to 0; otherwise the panel
		// shows the date range, for example the purchase date through the date 7 days later.
		int iS=PlayerPrefs.GetInt("ADStatus",0);
		if(iS==1)
		{
			ui_ADBuyedPermanent1.SetActive(true);
		}
		else if(iS==2)
		{
			string wADBuyDateTime=Convert.ToString(PlayerPrefs.GetString("ADBuyeDateTime","2017-11-24"));
			DateTime dateTime=Convert.ToDateTime(wADBuyDateTime);
			TimeSpan sp = DateTime.Now.Subtract(dateTime);
			if(sp.Days>=7)
			{
				PlayerPrefs.SetInt("ADStatus",0);
			}
			else
			{
				ui_ADBuyedWeek.SetActive(true);
				text_ADBuyWeekTime.text=dateTime.ToShortDateString()+" - "+dateTime.AddDays(7).ToShortDateString();
			}
		}
		if(PlayerPrefs.GetInt("ConchStatus",0)!=0)
		{
			ui_ConchStatus.SetActive(true);
		}
		iniS=0;
	}

//功能區
	public void NewGame(int m)
	{
		// Mode 3 is hot seat: all CFR.iPlayerHSNumber selections are cleared and the three player
		// dropdowns are filled. Mode 2 needs no country choice, so no list is built for it.
		PlayerPrefs.SetInt("GameMode",m);
		iGameMode=m;
		if(m==3)
		{
			for(int k=0;k<CFR.iPlayerHSNumber;k++)
			{
				iSelectCountryID[k]=0;

			}
			CountryList(1);
			CountryList(2);
			CountryList(3);
		}
		else
		{
			iSelectCountryID[0]=0;
			if(m!=2)
			{
				CountryList(0);
			}
			ui_meassage.SetActive(true);
		}
	}
	public void NewHotSeatGame()
	{
		// At least one player must have picked a country, and all three dropdown values must be
		// distinct. For example, values 0,0,5 count as a duplicate because the two blank picks are
		// equal, so ReCountryText is shown instead of starting.
		if(dropdown_countryHS[0].value!=0 || dropdown_countryHS[1].value!=0 || dropdown_countryHS[2].value!=0)
		{
			if(dropdown_countryHS[0].value==dropdown_countryHS[1].value  || dropdown_countryHS[0].value==dropdown_countryHS[2].value  || dropdown_countryHS[1].value==dropdown_countryHS[2].value )
			{
				ReCountryText.gameObject.SetActive(true);
			}
			else
			{
				NewData();	
			}
		}
	}
	public void LoadScene()
	{
		// Mode 2 starts straight away with no player country; the other modes first open the
		// country selection panel.
		if(iGameMode==2)
		{
			iSelectCountryID[0]=0;
			NewData();
		}
		else
		{
			ui_countrySelect.SetActive(true);
		}
	}
	public void LoadGameInfo()
	{
		// k counts System rows in query order and is used as the mode slot, so the rows are
		// expected in mode order 0 to 3.
		int k=0;
		string iStartDate=string.Empty;
		string iDate=string.Empty;
		string iDate2=string.Empty;
		string iCountryName=string.Empty;
		string iAllianceName=string.Empty;
		int iCountryID=0;
		int iPlayerAllianceCredit=0;
		int iAlliance=0;

		ISE.DBCR("SELECT strftime('%Y . %m',StartDate) as SD,strftime('%Y . %m',Date) as DD,strftime('%Y',Date) as D,PlayerCountryID,PlayerAllianceCredit FROM System");
		while (ISE.dbReader.Read()) 
		{
			iDate2=ISE.dbReader["D"].ToString();
			// A year of 1913 marks a slot with no save; its text becomes "None", which LoadGame
			// then refuses.
			if(iDate2!="1913")
			{
				iDate=ISE.dbReader["DD"].ToString();
				iStartDate=ISE.dbReader["SD"].ToString();
				iCountryName=string.Empty;
				iAllianceName=string.Empty;
				iCountryID=ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("PlayerCountryID"));
				iPlayerAllianceCredit=ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("PlayerAllianceCredit"));
				if(k!=3)
				{
					iGameModeCountryID[k]=iCountryID;
					this.iPlayerAllianceCredit[k]=iPlayerAllianceCredit;
				}
				else
				{
					// For the hot-seat slot the values come from PlayerPrefs, taken from the first
					// player slot whose stored value is non-zero.
					for(int g=1;g<CFR.iPlayerHSNumber+1;g++)
					{
						iGameModeCountryID[k]=PlayerPrefs.GetInt("PlayerCredit"+g,3);
						if(iGameModeCountryID[k]!=0)
						{
							this.iPlayerAllianceCredit[k]=PlayerPrefs.GetInt("PlayerCountryID"+g,0);
							break;
						}
					}
				}
				if(k!=2)
				{
					if(k==3)
					{
						int rCountryID=0;
						// The query string starts with CountryID=0 and adds one OR clause per
						// player. For example, players 5 and 12 give "CountryID=0 or CountryID=5
						// or CountryID=12". Names are labelled P1, P2 and so on in the order the
						// query returns them.
						string wCountryID="0";
						for(int g=1;g<CFR.iPlayerHSNumber+1;g++)
						{
							rCountryID=PlayerPrefs.GetInt("PlayerCountryID"+g,0);
							if(rCountryID!=0)
							{
								wCountryID+=" or CountryID="+rCountryID;
							}
						}
						ISE.DBCR2("SELECT CountryN"+iL+" FROM  Country_Mode"+k+" where CountryID="+wCountryID);
						int b=1;
						while (ISE.dbReader2.Read()) 
						{
							iCountryName+="P"+b+"."+SYS.GetReversal(iL,ISE.dbReader2["CountryN"+iL].ToString())+"   ";
							b+=1;
						}
						text_LoadGameMode[k].text=iStartDate+"  >>>  "+iDate+"\n"+iCountryName;
					}
					else
					{
						ISE.DBCR2("SELECT CountryN"+iL+",Alliance FROM  Country_Mode"+k+" where CountryID="+iCountryID);
						if (ISE.dbReader2.Read()) 
						{
							iCountryName=ISE.dbReader2["CountryN"+iL].ToString();
							iAlliance=ISE.dbReader2.GetInt16(ISE.dbReader2.GetOrdinal("Alliance"));
							// Alliance 0 means no alliance, so no name is looked up.
							if(iAlliance!=0)
							{
								ISE.DBCS("SELECT Name"+iL+" FROM Alliance WHERE ID = "+iAlliance);
								iAllianceName=SYS.GetReversal(iL,Convert.ToString(ISE.sqlObj));
							}
							iCountryName=SYS.GetReversal(iL,iCountryName);
						}
						text_LoadGameMode[k].text=iStartDate+"  >>>  "+iDate+"\n"+iCountryName+"\n"+iAllianceName;
					}
				}
				else
				{
					// Slot 2 shows only the start and current dates, because that mode has no
					// player country.
					text_LoadGameMode[k].text=iStartDate+"  >>>  "+iDate;
				}
			}
			else
			{
				text_LoadGameMode[k].text="None";
			}
			k+=1;
		}
	}
	public void LoadGame(int m)
	{
		// "None" is the marker for an empty slot that LoadGameInfo writes.
		if(text_LoadGameMode[m].text!="None")
		{
			PlayerPrefs.SetInt("GameMode",m);
			if(m!=3)
			{
				// The Main scene reads the single player's country and credit from PlayerPrefs
				// slot 0; hot-seat values are already stored in slots 1 and up.
				PlayerPrefs.SetInt("PlayerCountryID0",iGameModeCountryID[m]);
				PlayerPrefs.SetInt("PlayerCredit0",iPlayerAllianceCredit[m]);
			}
			ui_loading.SetActive(true);
			// The database connection is closed before every scene load or quit in this class.
			ISE.db.Close();
			SceneManager.LoadScene("Main");
		}
	}
	public void GameMusicSwitch()
	{
		if(iniS==0)
		{
			PlayerPrefs.SetInt("GameMusic",dropdown_gameMusic.value);
			int wG=dropdown_gameMusic.value;
			// Dropdown value 0 stops the current track, value 1 plays BGM[0], and value n plays
			// BGM[n-2]. The old track is stopped first so that only one plays at a time.
			if( wG==0)
			{
				BGM[iM].Stop();
			}
			else if(wG==1)
			{
				BGM[iM].Stop();
				BGM[0].Play();
				iM=0;
			}
			else
			{
				BGM[iM].Stop();
				iM=wG-2;
				BGM[iM].Play();
			}
		}
	}
	public void LanguageSwitch()
	{
		PlayerPrefs.SetInt("Language",dropdown_language.value);
		iL=dropdown_language.value;
		SetLAN(iL);
		if(iL>12)
		{
			iL=0;
		}
	}

	/// <summary>
	/// Turns a language index into the language name that the I2 SetLanguage component applies; an
	/// index without a case leaves the name empty.
	/// </summary>
	public void SetLAN(int x){
		string ObjLan = string.Empty;
		switch (x)
		{
			case 0:
				ObjLan = "English";
				break;
			case 1:
				ObjLan = "Chinese (Simplified)";
				break;
			case 2:
				ObjLan = "Chinese (Traditional)";
				break;
			case 3:
				ObjLan = "French";
				break;
			case 4:
				ObjLan = "Spanish";
				break;
			case 5:
				ObjLan = "Portuguese";
				break;
			case 6:
				ObjLan = "Russian";
				break;
			case 7:
				ObjLan = "Arabic";
				break;
			case 8:
				ObjLan = "German";
				break;
			case 9:
				ObjLan = "Japanese";
				break;
			case 10:
				ObjLan = "Turkish";
				break;
			case 11:
				ObjLan = "Korean";
				break;
			case 12:
				ObjLan = "Italian";
				break;
			case 13:
				ObjLan = "Indonesian";
				break;
			case 14:
				ObjLan = "Polish";
				break;
			case 15:
				ObjLan = "Persian";
				break;
			case 16:
				ObjLan = "Thai";
				break;
			case 17:
				ObjLan = "Vietnamese";
				break;
			case 18:
				ObjLan = "Albanian";
				break;
			case 19:
				ObjLan = "Dutch";
				break;
			case 20:
				ObjLan = "Greek";
				break;
			case 21:
				ObjLan = "Czech";
				break;
			case 22:
				ObjLan = "Bulgariaa";
				break;
			case 23:
				ObjLan = "Slovak";
				break;
			case 24:
				ObjLan = "Croatian";
				break;
			case 25:
				ObjLan = "Bosnian";
				break;
			case 26:
				ObjLan = "Hungarian";
				break;
		}
		IniSetLanguage._Language = ObjLan;
		IniSetLanguage.ApplyLanguage();
	}
	public void CountryListSelect(int iA)
	{
		// Case 1 reads iSelectCountryArray0 because CountryList(1) fills that array through its
		// default branch.
		switch(iA)
		{
			case 0:
				iSelectCountryID[0]=iSelectCountryArray0[dropdown_country.value];
				break;
			case 1:
				iSelectCountryID[0]=iSelectCountryArray0[dropdown_countryHS[0].value];
				break;
			case 2:
				iSelectCountryID[1]=iSelectCountryArray1[dropdown_countryHS[1].value];
				break;
			case 3:
				iSelectCountryID[2]=iSelectCountryArray2[dropdown_countryHS[2].value];
				break;
		}
	}
	public void CountryList(int dtype)
	{
		// dtype 0 uses the single-player dropdown, and 1 to 3 use hot-seat dropdowns 0 to 2.
		Dropdown wDropdown=dropdown_country;
		switch(dtype)
		{
		case 1:
			wDropdown=dropdown_countryHS[0];
			break;
		case 2:
			wDropdown=dropdown_countryHS[1];
			break;
		case 3:
			wDropdown=dropdown_countryHS[2];
			break;
		default:
			break;
		}
		wDropdown.value=0;
		// Position 0 is a blank option, so dropdown value 0 means no selection and list entries
		// start at 1.
		wDropdown.options.Clear();
		Dropdown.OptionData wOptionData=new Dropdown.OptionData();
		wOptionData.text=string.Empty;
        wDropdown.options.Add(wOptionData);
		// ConchStatus 1 adds country 87 and its city to the source tables if they are missing,
		// then moves to status 2 so this is not repeated. Status 0 removes them if present. Status
		// 2 leaves the tables unchanged.
		if(PlayerPrefs.GetInt("ConchStatus",0)==1)
		{
			ISE.DBCR("SELECT CountryID FROM Country_Source where CountryID=87");
			if (!ISE.dbReader.Read()) 
			{
				ISE.DBCN("INSERT INTO Country_source(CountryID,CountryN0,CountryN1,CountryN2,CountryN3,CountryN4,CountryN5,CountryN6,CountryN7,CountryN8,CountryN9,CountryN10,CountryN11,CountryN12,Policy,Popular,Money,LGDP,AGDP,IGDP,BGDP,AArmamentID,RArmamentID,FArmamentID,NArmamentID,SArmamentID,ColorR,ColorG,ColorB,Alliance) VALUES (87,'Conch International Union','海螺国际联盟','海螺國際聯盟','Union internationale conque','Unión Internacional Concha','União Internacional da Concha','Международный союз Раковин','قوقع الاتحاد الدولي','Conch International Union','巻き貝国際連合','Conch Uluslararası Birliği','조가 비 국제 연합','conchiglia unione internazionale',3,60,0,10,20,20,20,1,6,11,20,25,0,102,204,0)");
				ISE.DBCN("INSERT INTO Map_Source (Alliance,Area,Capital,Domain,x_axis,y_axis,CountryID,CityName0,CityName1,CityName2,CityName3,CityName4,CityName5,CityName6,CityName7,CityName8,CityName9,CityName10,CityName11,CityName12,Place,Livelihood,Agriculture,Industry,Business,Army,Fighter,Warship,Submarine,Recruit) VALUES (0,1,1,112,4417.644,5250.096,87,'Key West','基韦斯特','基韋斯特','Key West','Key West','Key West','Key West','Key West','Key West','Key West','Key West','Key West','Key West',2,60,70,1000,70,30000,50,10,10,0)");
			}
			PlayerPrefs.SetInt("ConchStatus",2);
		}
		else if(PlayerPrefs.GetInt("ConchStatus",0)==0)
		{
			ISE.DBCR("SELECT CountryID FROM Country_Source where CountryID=87");
			if (ISE.dbReader.Read()) 
			{
				ISE.DBCN(" DELETE FROM Country_source Where CountryN0='Conch International Union'");
				ISE.DBCN(" DELETE FROM Map_source Where CityName0 ='Key West'");
			}
		}
		if(iL>12)
		{
			iL=0;
		}
		int wI=1;
		// Countries are sorted by their localized name, and each row's ID is stored at the same
		// index as its dropdown option, so the ID arrays must be longer than the number of
		// countries.
		ISE.DBCR("SELECT CountryID,CountryN"+iL+" FROM Country_Source order by CountryN"+iL);
		while (ISE.dbReader.Read()) 
		{
			wOptionData=new Dropdown.OptionData();
			wOptionData.text=SYS.GetReversal(iL,ISE.dbReader["CountryN"+iL].ToString());
			wDropdown.options.Add(wOptionData);
			switch(dtype)
			{
			case 2:
				iSelectCountryArray1[wI]=ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("CountryID"));
				break;
			case 3:
				iSelectCountryArray2[wI]=ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("CountryID"));
				break;
			default:
				iSelectCountryArray0[wI]=ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("CountryID"));
				break;
			}
			wI+=1;
		}
	}
	public void NewData()
	{
		// A single-player game needs a chosen country; modes 2 and 3 proceed without that check.
		if(iSelectCountryID[0]!=0 || iGameMode==2 || iGameMode==3)
		{
			// Each call pairs one of the mode's tables with its source table, before any of the
			// mode-specific edits below.
			ISE.SqlCopy("Country_Mode"+iGameMode,"Country_source");
			ISE.SqlCopy("Map_Mode"+iGameMode,"Map_source");
			ISE.SqlCopy("MapArmy_Mode"+iGameMode,"MapArmy_source");
			if(iGameMode!=3)
			{
				ISE.DBCN("UPDATE System SET PlayerAllianceCredit = 3,PlayerCountryID = "+iSelectCountryID[0]+" where ModeID ="+iGameMode);
				PlayerPrefs.SetInt("PlayerCredit0",3);
				PlayerPrefs.SetInt("PlayerCountryID0",iSelectCountryID[0]);
			}
			else
			{
				// Every pass updates the same System row, so the last hot-seat player's country
				// remains there; PlayerPrefs keeps one entry per player.
				for(int k=1;k<(CFR.iPlayerHSNumber+1);k++)
				{
					ISE.DBCN("UPDATE System SET PlayerAllianceCredit = 3,PlayerCountryID = "+iSelectCountryID[k-1]+" where ModeID ="+iGameMode);
					PlayerPrefs.SetInt("PlayerCredit"+k,3);
					PlayerPrefs.SetInt("PlayerCountryID"+k,iSelectCountryID[k-1]);

				}
			}
			// When country 87 was unlocked (status 2) but no player picked it, it is removed from
			// both the source and the mode tables, and the status goes back to 1, so CountryList
			// adds it again next time.
			if(PlayerPrefs.GetInt("ConchStatus",0)==2 && iSelectCountryID[0]!=87 && iSelectCountryID[1]!=87 && iSelectCountryID[2]!=87)
			{
				PlayerPrefs.SetInt("ConchStatus",1);
				ISE.DBCN(" DELETE FROM Country_source Where CountryN0='Conch International Union'");
				ISE.DBCN(" DELETE FROM Map_source Where CityName0 ='Key West'");
				ISE.DBCN(" DELETE FROM Country_Mode"+iGameMode+" Where CountryN0='Conch International Union'");
				ISE.DBCN(" DELETE FROM Map_Mode"+iGameMode+" Where CityName0 ='Key West'");
			}
			// Every mode except 0 gets a randomised map in IniRegion. Mode 0 only has the player's
			// Policy and Recruit values and the start date set.
			if(iGameMode!=0)
			{
				IniRegion();
			}
			else
			{
				ISE.DBCN("UPDATE Country_Mode"+iGameMode+" SET Policy=5 where CountryID="+iSelectCountryID[0]);
				ISE.DBCN("UPDATE Map_Mode"+iGameMode+" SET Recruit=0 where CountryID="+iSelectCountryID[0]);
				ISE.DBCN("UPDATE System SET Date=date('1914-01-01') where ModeID ="+iGameMode);
				if(iGameMode==3)
				{
					for(int k=0;k<CFR.iPlayerHSNumber;k++)
					{
						ISE.DBCN("UPDATE Country_Mode"+iGameMode+" SET Policy=5 where CountryID="+iSelectCountryID[k]);
						ISE.DBCN("UPDATE Map_Mode"+iGameMode+" SET Recruit=0 where CountryID="+iSelectCountryID[k]);
					}
				}
				ui_loading.SetActive(true);
				ISE.db.Close();
				SceneManager.LoadScene("Main");
			}
		}
	}
	/// <summary>
	/// Randomises the map for the current mode, then makes sure each player country owns a city,
	/// removes countries left without cities, resets the player countries, and loads Main.
	/// </summary>
	void IniRegion()
	{
		ISE.DBCN("UPDATE Country_Mode"+iGameMode+" SET Alliance=0");
		// Country 87 keeps its own armament IDs.
		ISE.DBCN("UPDATE Country_Mode"+iGameMode+" SET Enemy1=0,Enemy2=0,AArmamentID=1,RArmamentID=6,FArmamentID=11,NArmamentID=16,SArmamentID=21 where CountryID!=87");
		ISE.DBCR("SELECT  CityName0,CityID FROM Map_Mode"+iGameMode);
		while (ISE.dbReader.Read()) 
		{
			var wCityID=ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("CityID"));
			string wCityName=ISE.dbReader["CityName0"].ToString();
			// Random.Range with int arguments excludes the upper bound, so cities go to countries
			// 1 to 86 and armies range from 0 to 100000. Each city takes the alliance of the
			// country it is given.
			var wRandomC=UnityEngine.Random.Range(1, 87);
			ISE.DBCS("SELECT Alliance FROM Country_Mode"+iGameMode+" where CountryID="+wRandomC);
			int wRandomA=Convert.ToInt16(ISE.sqlObj);
			int wRandomR=UnityEngine.Random.Range(0, 100001);
			if(wCityName=="Key West")
			{
				wRandomC=87;
			}
			// The WHERE clause leaves the Key West row unchanged, so setting wRandomC to 87 for it
			// has no effect on the table.
			ISE.DBCN("UPDATE Map_Mode"+iGameMode+" SET CountryID="+wRandomC+",Alliance="+wRandomA+",Livelihood=0,Agriculture=0,Industry=0,Business=0,Army="+wRandomR+",Armor=0,Fighter=0,Warship=0,Submarine=0 where CityName0 !='Key West' and CityID="+wCityID);
		}
		if(iGameMode!=2)
		{
			// When the chosen country drew no city, it is given city 271 with no capital flag and
			// no alliance. Hot-seat players 2 and up get their city from CFR.iPlayerHSCityID
			// instead.
			ISE.DBCR("SELECT CityID FROM Map_Mode"+iGameMode+" where CountryID="+iSelectCountryID[0]+" limit 1");
			if (iSelectCountryID[0]!=0 && !ISE.dbReader.Read()) 
			{
				ISE.DBCN("UPDATE Map_Mode"+iGameMode+" SET CountryID="+iSelectCountryID[0]+",Capital=0,Alliance=0 where CityID=271");
			}
			if(iGameMode==3)
			{
				for(int k=1;k<CFR.iPlayerHSNumber;k++)
				{
					ISE.DBCR("SELECT CityID FROM Map_Mode"+iGameMode+" where CountryID="+iSelectCountryID[k]+" limit 1");
					if (iSelectCountryID[k]!=0 && !ISE.dbReader.Read()) 
					{
						ISE.DBCN("UPDATE Map_Mode"+iGameMode+" SET CountryID="+iSelectCountryID[k]+",Capital=0,Alliance=0 where CityID="+CFR.iPlayerHSCityID[k]);
					}
				}
			}
		}
		// Countries that own no city after the shuffle are deleted from the mode's country table.
		ISE.DBCR("SELECT CountryID FROM Country_Mode"+iGameMode);
		while (ISE.dbReader.Read()) 
		{
			var wCountryID=ISE.dbReader.GetInt16(ISE.dbReader.GetOrdinal("CountryID"));
			ISE.DBCR2("SELECT CityID FROM Map_Mode"+iGameMode+" where CountryID="+wCountryID+" limit 1");
			if (!ISE.dbReader2.Read()) 
			{
				ISE.DBCN(" DELETE FROM Country_Mode"+iGameMode+" Where CountryID ="+wCountryID);
			}
		}
		// Player countries get Policy 0 and no alliance, and their cities get Recruit 0.
		ISE.DBCN("UPDATE Country_Mode"+iGameMode+" SET Policy=0,Alliance=0 where CountryID="+iSelectCountryID[0]);
		ISE.DBCN("UPDATE Map_Mode"+iGameMode+" SET Alliance=0,Recruit=0 where CountryID="+iSelectCountryID[0]);
		ISE.DBCN("UPDATE System SET Date=date('1914-01-01') where ModeID ="+iGameMode);
		if(iGameMode==3)
		{
			for(int k=1;k<CFR.iPlayerHSNumber;k++)
			{
				ISE.DBCN("UPDATE Country_Mode"+iGameMode+" SET Policy=0,Alliance=0 where CountryID="+iSelectCountryID[k]);
				ISE.DBCN("UPDATE Map_Mode"+iGameMode+" SET Alliance=0,Recruit=0 where CountryID="+iSelectCountryID[k]);
			}
		}
		ui_loading.SetActive(true);
		ISE.db.Close();
		SceneManager.LoadScene("Main");
	}
	public void BtnURLOpen()
	{
		// Only the two Simplified and generic Chinese system languages get the first page; every
		// other language, Traditional Chinese included, gets the second.
		switch(Application.systemLanguage)
		{
			case SystemLanguage.ChineseSimplified:
				Application.OpenURL("http://weibo.com/1000000000");
				break;
			case SystemLanguage.Chinese:
				Application.OpenURL("http://weibo.com/1000000000");
				break;
			default:
				Application.OpenURL("https://twitter.com/ExampleStudio");
				break;
		}
	}
	public void BtnURLMoreGame(int i)
	{
		// Index 0 to 2 picks a store page; other values open nothing.
		switch(i)
		{
			case 0:
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ww");
				break;
			case 1:
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sdw");
				break;
			case 2:
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gps");
				break;
		}
	}
	public void GameQuit()
	{
		// The connection is closed before quitting, as it is before each scene load.
		ISE.db.Close();
		Application.Quit();
	}
	public void LoadTutorial()
	{
		ui_loading.SetActive(true);
		ISE.db.Close();
		SceneManager.LoadScene("Tutorial");
	}
}
