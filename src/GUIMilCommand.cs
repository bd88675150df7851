/*
 * Builds and edits a per-area military settings panel for the player's first country, using the
 * Map_Mode table of the current game mode. IniData walks areas 1 to 7 and queries each area's
 * cities to fill the city count, income, per-arm totals and the concentration-city dropdowns. If
 * the player owns nothing in an area, it hides and blanks that row instead. The four Btn handlers
 * write Recruit or Concentrate flags for one area, then call IniData and GOR.MAP.ReBuildMap so the
 * panel and map show the new rows. The shared ini flag blocks the handlers while IniData is
 * running.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIMilCommand : MonoBehaviour
{
	public GOR GOR;

	/// <summary>
	/// Each text and dropdown array is indexed by area slot 0 to 6 (Area 1 to 7), so each needs at
	/// least seven elements.
	/// </summary>
	public Text[] text0;
	public Text[] text1;
	public Text[] text2;
	public Text[] text3;
	public Text[] text4;
	public Text[] text5;
	public Text[] text6;
	public Text[] text7;
	public Text[] text8;
	public Text[] text9;
	public Text[] text10;
	public Text[] text11;

	public Dropdown[] dropdown0;
	public Dropdown[] dropdown1;
	public Dropdown[] dropdown_pos0;
	public Dropdown[] dropdown_pos1;

	/// <summary>
	/// IniData sets this to 1 while it runs and back to 0 at its end. Each Btn handler does nothing
	/// unless it is 0, so a handler invoked while the refresh assigns dropdown values writes
	/// nothing.
	/// </summary>
	public int ini;
	
	public void IniData()
	{
		// When iGameMode is 2, nothing is refreshed and ini is left unchanged.
		if(GOR.iGameMode!=2)
		{
			ini=1;
			//Area
			for(int a=0;a<7;a++)
			{
				// A returned row means the player owns at least one city in area a+1.
				// Convert.ToString turns a missing result into an empty string, which selects the
				// hide-and-blank branch below.
				GOR.ISE.DBCS("SELECT CityID FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and  CountryID="+GOR.iPlayerCountryID[0]+" limit 1");
				if(System.Convert.ToString(GOR.ISE.sqlObj)!=string.Empty)
				{
					dropdown_pos0[a].gameObject.SetActive(true);
					dropdown_pos1[a].gameObject.SetActive(true);
					int iCC=0;
					// iCC counts this area's cities flagged Concentrate=1. It later picks between
					// the None, single-city and >1 displays.
					GOR.ISE.DBCS("SELECT count(*) FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and CountryID="+GOR.iPlayerCountryID[0]+" and Concentrate=1");
					if(System.Convert.ToString(GOR.ISE.sqlObj)!=string.Empty)iCC=System.Convert.ToInt16(GOR.ISE.sqlObj);
					//基地
					GOR.ISE.DBCS("SELECT count(*) FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and CountryID="+GOR.iPlayerCountryID[0]);
					text0[a].text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.City[GOR.iL])+"："+System.Convert.ToString(GOR.ISE.sqlObj);

					// This looks for any city with Recruit=0. If none exists, every city in the
					// area has a non-zero Recruit, so the all-cities dropdowns show index 1 and
					// income reads + 0.
					GOR.ISE.DBCS("SELECT Recruit FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and CountryID="+GOR.iPlayerCountryID[0]+" and Recruit=0 limit 1");
					if(System.Convert.ToString(GOR.ISE.sqlObj)==string.Empty)
					{
						//不招募
						dropdown0[a].value=1;
						dropdown_pos0[a].value=1;
						//全體收入
						GOR.ISE.DBCS("SELECT sum(Business) FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and CountryID="+GOR.iPlayerCountryID[0]);
						text1[a].text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.Income[GOR.iL])+"+ 0";
						text1[a].color=new Color(1,1,0);
					}
					else
					{
						//招募
						dropdown0[a].value=0;
						dropdown_pos0[a].value=0;
						//全體收入
						GOR.ISE.DBCS("SELECT sum(Business) FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and CountryID="+GOR.iPlayerCountryID[0]+" and Recruit!=1");
						// Income is the area's Business sum over cities whose Recruit is not 1,
						// times 20, times the policy ratio as a percentage. For example, a sum of
						// 150 with iPlayerRRatio 50 gives 150*20*50*0.01 = 1500, shown as +1500.
						text1[a].text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.Income[GOR.iL])+"+"+(System.Convert.ToInt32(GOR.ISE.sqlObj)*20*GOR.GUIPolicy.iPlayerRRatio*0.01);//課稅比例
						text1[a].color=new Color(0,1,0);
					}

					// The five arm totals count only cities not flagged Concentrate=1, so a
					// concentration city's troops appear separately in text7 to text11.
					for(int b=0;b<5;b++)
					{
						GOR.ISE.DBCS("SELECT sum("+GOR.CFR.sArmsServicesName[b]+") FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and CountryID="+GOR.iPlayerCountryID[0]+" and Concentrate!=1");
						switch(b)
						{
							case 0:
								text2[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
								break;
							case 1:
								text3[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
								break;
							case 2:
								text4[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
								break;
							case 3:
								text5[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
								break;
							case 4:
								text6[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
								break;
						}
					}
					// Both city dropdowns are rebuilt with two empty entries and a None entry
					// ahead of the sorted city names. In the single and >1 cases, entry 0 is then
					// overwritten with the city name or the >1 label.
					dropdown1[a].options.Clear();
					Dropdown.OptionData mNewData=new Dropdown.OptionData();
					mNewData.text=string.Empty;
					dropdown1[a].options.Add(mNewData);
					mNewData=new Dropdown.OptionData();
					mNewData.text=string.Empty;
					dropdown1[a].options.Add(mNewData);
					mNewData=new Dropdown.OptionData();
					mNewData.text="None";
					dropdown1[a].options.Add(mNewData);
					dropdown_pos1[a].options.Clear();
					mNewData=new Dropdown.OptionData();
					mNewData.text=string.Empty;
					dropdown_pos1[a].options.Add(mNewData);
					mNewData=new Dropdown.OptionData();
					mNewData.text=string.Empty;
					dropdown_pos1[a].options.Add(mNewData);
					mNewData=new Dropdown.OptionData();
					mNewData.text="None";
					dropdown_pos1[a].options.Add(mNewData);
					GOR.ISE.DBCR("SELECT CityName"+GOR.iL+" FROM Map_Mode"+GOR.iGameMode+" where Area="+(a+1)+" and CountryID="+GOR.iPlayerCountryID[0]+" order by CityName"+GOR.iL);
					while(GOR.ISE.dbReader.Read())
					{
						mNewData=new Dropdown.OptionData();
						mNewData.text=GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["CityName"+GOR.iL].ToString());
						dropdown1[a].options.Add(mNewData);

						mNewData=new Dropdown.OptionData();
						mNewData.text=GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["CityName"+GOR.iL].ToString());
						dropdown_pos1[a].options.Add(mNewData);
					}
					// With no concentration city the captions read None, which the concentrate
					// handlers treat as a request to clear the flag.
					if(iCC==0)
					{
						dropdown1[a].captionText.text="None";

						dropdown_pos1[a].captionText.text="None";
						
						text7[a].text=string.Empty;
						text8[a].text=string.Empty;
						text9[a].text=string.Empty;
						text10[a].text=string.Empty;
						text11[a].text=string.Empty;
					}
					else if(iCC==1)
					{
						// Only indexes 0 to 4 have a text target; any further arm names are
						// queried but not shown.
						for(int b=0;b<GOR.CFR.sArmsServicesName.Length;b++)
						{
							GOR.ISE.DBCS("SELECT "+GOR.CFR.sArmsServicesName[b]+" FROM Map_Mode"+GOR.iGameMode+" where Area="+(a+1)+" and Concentrate=1 and CountryID="+GOR.iPlayerCountryID[0]);
							
							switch(b)
							{
								case 0:
									text7[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
									break;
								case 1:
									text8[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
									break;
								case 2:
									text9[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
									break;
								case 3:
									text10[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
									break;
								case 4:
									text11[a].text=GOR.CFR.sArmsServicesName[b]+"："+System.Convert.ToString(GOR.ISE.sqlObj);
									break;
							}
						}
						// The single flagged city's name becomes the caption and entry 0 of both
						// dropdowns. It passes through GetReversal, as the option texts do.
						GOR.ISE.DBCS("SELECT CityName"+GOR.iL+" FROM Map_Mode"+GOR.iGameMode+" where Area="+(a+1)+" and Concentrate=1 and CountryID="+GOR.iPlayerCountryID[0]);
						string sCity=GOR.SYS.GetReversal(GOR.iL,System.Convert.ToString(GOR.ISE.sqlObj));
						dropdown1[a].captionText.text=sCity;
						dropdown_pos1[a].captionText.text=sCity;
						dropdown1[a].options[0].text=sCity;
						dropdown_pos1[a].options[0].text=sCity;
					}
					else
					{
						// Several flagged cities can't be shown as one choice, so every field and
						// caption reads >1. The handlers also treat >1 as clearing.
						text7[a].text=">1";
						text8[a].text=">1";
						text9[a].text=">1";
						text10[a].text=">1";
						text11[a].text=">1";
						
						dropdown1[a].captionText.text=">1";
						dropdown_pos1[a].captionText.text=">1";
						dropdown1[a].options[0].text=">1";
						dropdown_pos1[a].options[0].text=">1";
					}
				}
				else
				{
					// Areas with no player city hide the position dropdowns and blank all twelve
					// texts, so values from an earlier refresh don't linger.
					dropdown_pos0[a].gameObject.SetActive(false);
					dropdown_pos1[a].gameObject.SetActive(false);
					text0[a].text=string.Empty;
					text1[a].text=string.Empty;
					text2[a].text=string.Empty;
					text3[a].text=string.Empty;
					text4[a].text=string.Empty;
					text5[a].text=string.Empty;
					text6[a].text=string.Empty;
					text7[a].text=string.Empty;
					text8[a].text=string.Empty;
					text9[a].text=string.Empty;
					text10[a].text=string.Empty;
					text11[a].text=string.Empty;
				}
			}
			ini=0;
		}
	}

	/// <summary>
	/// Applies the all-cities choice of dropdown0 for area slot a. Index 0 writes Recruit=0 and any
	/// other index writes Recruit=1 for every player city in that area; the panel and map are then
	/// rebuilt.
	/// </summary>
	public void BtnFullConcentrate(int a)//p1設定集中所有基地
	{
		if(ini==0)
		{
			GOR.ISE.DBCS("SELECT CityID FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and  CountryID="+GOR.iPlayerCountryID[0]+" limit 1");
			// Areas where the player owns no city are skipped, matching the hidden rows in
			// IniData.
			if(System.Convert.ToString(GOR.ISE.sqlObj)!=string.Empty)
			{
				int idx=dropdown0[a].value;
				if(idx==0)//不集中招募
				{
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Recruit=0 where Area = "+(a+1)+" and CountryID = "+GOR.iPlayerCountryID[0]);
				}
				else//集中招募
				{
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Recruit=1 where Area = "+(a+1)+" and CountryID = "+GOR.iPlayerCountryID[0]);
				}
				IniData();
				GOR.MAP.ReBuildMap();
			}
		}
	}
	public void BtnConcentrateCity(int a)//p1設定集中基地
	{
		if(ini==0)
		{
			GOR.ISE.DBCS("SELECT CityID FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and  CountryID="+GOR.iPlayerCountryID[0]+" limit 1");
			if(System.Convert.ToString(GOR.ISE.sqlObj)!=string.Empty)
			{
				// The caption decides the target rather than the selected index, because it holds
				// either a city name or an empty, None or >1 label.
				string s=dropdown1[a].captionText.text;
				if(s==string.Empty||s=="None" || s==">1")
				{
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Concentrate=0 where Area = "+(a+1)+" and CountryID = "+GOR.iPlayerCountryID[0]);
				}
				else
				{
					// All Concentrate flags in the area are cleared before one is set, so the
					// previous choice is not left flagged beside the new one.
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Concentrate=0 where Area = "+(a+1)+" and CountryID = "+GOR.iPlayerCountryID[0]);
					// The caption is passed through GetReversal again before matching on CityName,
					// and single quotes are doubled for the SQL string literal.
					GOR.ISE.DBCS("SELECT CityID FROM  Map_Mode"+GOR.iGameMode+"  where CityName"+GOR.iL+"='"+GOR.SYS.GetReversal(GOR.iL,s).Replace("'","''")+"'");
					string ID=System.Convert.ToString(GOR.ISE.sqlObj);
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Concentrate=1 where CityID = "+ID);
				}
				IniData();
				GOR.MAP.ReBuildMap();
			}
		}
	}
	/// <summary>
	/// Same flow as BtnFullConcentrate but driven by dropdown_pos0: index 0 writes Recruit=0 and
	/// any other index writes Recruit=1.
	/// </summary>
	public void BtnPosFullConcentrate(int a)//p2集中配置全部派駐基地
	{
		if(ini==0)
		{
			GOR.ISE.DBCS("SELECT CityID FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and  CountryID="+GOR.iPlayerCountryID[0]+" limit 1");
			if(System.Convert.ToString(GOR.ISE.sqlObj)!=string.Empty)
			{
				int idx=dropdown_pos0[a].value;
				if(idx==0)//派駐
				{
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Recruit=0 where Area = "+(a+1)+" and CountryID = "+GOR.iPlayerCountryID[0]);
				}
				else//不派駐
				{
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Recruit=1 where Area = "+(a+1)+" and CountryID = "+GOR.iPlayerCountryID[0]);
				}
				IniData();
				GOR.MAP.ReBuildMap();
			}
		}
	}
	/// <summary>
	/// Same flow as BtnConcentrateCity but reads the caption of dropdown_pos1.
	/// </summary>
	public void BtnPosConcentrateCity(int a)//p2配置派駐基地
	{
		if(ini==0)
		{
			GOR.ISE.DBCS("SELECT CityID FROM Map_Mode"+GOR.iGameMode+" where Area = "+(a+1)+" and  CountryID="+GOR.iPlayerCountryID[0]+" limit 1");
			if(System.Convert.ToString(GOR.ISE.sqlObj)!=string.Empty)
			{
				string s=dropdown_pos1[a].captionText.text;
				if(s==string.Empty||s=="None" || s==">1")
				{
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Concentrate=0 where Area = "+(a+1)+" and CountryID = "+GOR.iPlayerCountryID[0]);
				}
				else
				{
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Concentrate=0 where Area = "+(a+1)+" and CountryID = "+GOR.iPlayerCountryID[0]);
					GOR.ISE.DBCS("SELECT CityID FROM  Map_Mode"+GOR.iGameMode+"  where CityName"+GOR.iL+"='"+GOR.SYS.GetReversal(GOR.iL,s).Replace("'","''")+"'");
					string ID=System.Convert.ToString(GOR.ISE.sqlObj);
					GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Concentrate=1 where CityID = "+ID);
				}
				// IniData rebuilds dropdown1 and dropdown_pos1 from the same rows, so refreshing
				// here keeps both dropdown sets in step after either handler writes.
				IniData();
				GOR.MAP.ReBuildMap();
			}
		}
	}
}
