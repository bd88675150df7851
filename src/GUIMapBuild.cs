/*
 * Drives the city panel: it reads the selected city's row from the Map_Mode table for the current
 * game mode, plus Armament rows, through the shared GOR object, and fills up to five armament
 * slots. Recruiting, capital and concentrate choices are written back with SQL UPDATE statements,
 * followed by a map rebuild. Clicking armament toggles runs ToggleArmyTransportAdd, which moves
 * between a single-unit march panel and a multi-row transport panel. UIChange switches panel
 * states. The slot arrays, iTransportArmamentID and iTransportNumber must stay in step with the
 * toggles. The two RangeRader methods copy the chosen army into GOR fields, place the range sprite
 * at the city and set GOR.iMapMode to 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class GUIMapBuild : MonoBehaviour 
{
    public GOR GOR;
    public GameObject ui_cityInfo;      //城市UI介面
    public GameObject ui_cityRecruit;   //城市UI介面->征兵畫面
    public GameObject[] ui_cityOrder;   //城市UI介面->指揮部
    public GameObject[] ui_ArmyTransportChoiced;  //城市UI介面->軍隊運輸選擇
    public GameObject ui_cityArmyMoveChoice;      //城市UI介面->軍隊行軍選擇
    public GameObject ui_cityArmyTransport;       //城市UI介面->跨海運輸選擇
    public GameObject ui_cityArmyMilCommand;      //城市UI介面->軍事指揮介面
    public Toggle toggle_milCommandH;             //城市UI介面->軍事指揮介面->首都標定
    public Toggle toggle_milCommandC;             //城市UI介面->軍事指揮介面->作戰標定
    public GameObject goLogoPort;                 //港口標誌

    public Image img_cityFlag;
    public Text text_cityName;
    public Text text_cityType;
    public Text text_cityLivelihood;
    public Text text_cityAgriculture;
    public Text text_cityIndustry;
    public Text text_cityBusiness;
    public Text text_cityIncome;
    public Slider[] slider_cityData;
    public Toggle toggle_cityRecruit;
    public Image[] img_armament;                //兵器照片
    public Text[] text_cityArmamentLevel;       //兵器階級
    public Text[] text_cityArmamentName;        //兵器名稱
    public Text[] text_cityArmamentProduction;  //兵器產出
    public Text[] text_cityArmamentNumber;      //兵器數量
    public Slider[] slider_TransportArmamet;    //要求運輸的Slider
    public Toggle[] toggle_cityArmament;        //兵器選取toggle

    public Slider slider_cityArmyMoveChoiceNumber;
    public Text text_cityArmyMoveChoiceNumber;
    public Text text_cityArmyChoeceName;
    public Text text_cityArmyChoeceLevel;
    public Text text_cityArmyChoecePower;
    public Image img_choiceArmament;
    public GameObject[] goArmamentItem;

    public Image[] img_TransportArmamet;    //被選中要求運輸的兵器
    public Text[] text_TransportName;
    public Text[] text_TransportLevel;
    public Text[] text_TransportNumber;
    /// <summary>
    /// Level read from the Armament table for each slot; it indexes GOR.CFR.sArmsLevelSymbol when
    /// slot labels and transport rows are built.
    /// </summary>
    public int[] iCALevel;                  //兵器階級變數

    public Text text_TransportTotalNumber;

    public Image img_allianceFlag;
    public Text text_allaince;

    /// <summary>
    /// Count chosen on the march slider; CityArmyMoveSliderNumber and ToggleArmyTransportAdd keep
    /// it equal to transport row 0.
    /// </summary>
    public int iSelectArmyNum;
    public int ia;
    public int ii;
    /// <summary>
    /// Set to the slot index shown in the march panel; the transport branch of
    /// ToggleArmyTransportAdd uses it once to restore that slot's slider, then sets it back to 999.
    /// </summary>
    public int mt;                      //行軍兵器的索引，999表示無
    /// <summary>
    /// Kept as text because it is only shown in the "Power：" label.
    /// </summary>
    public string[] iAPower;            //兵器威力
    public string sArmamentName;        //兵器名稱
    /// <summary>
    /// CityArmyTransportSliderNumber does nothing unless this is 0.
    /// </summary>
    public int sliderTChange;           //運輸slider數值是否能更改
    /// <summary>
    /// A value of 0 marks a transport row as free; rows are filled and cleared together with
    /// ui_ArmyTransportChoiced.
    /// </summary>
    public int[] iTransportArmamentID;  //運輸軍隊ID
    /// <summary>
    /// Sum of iTransportNumber over active rows only; recomputed by UpdateTransportTotal.
    /// </summary>
    public int iTransportTotalNumber;   //運輸軍隊總數量
    public int[] iTransportNumber;      //運輸軍隊數量

    //顯示兵器
    public void ShowArmament()
    {
        // Hiding every slot first means slots skipped by the loop below stay hidden, even if their
        // sprite and texts still hold an earlier city's values.
        UIChange(0);   
        int ab = 0, ac = 0;

        // Recruit is 1 while the city is recruiting; any other value leaves both multipliers at 0.
        GOR.ISE.DBCS("SELECT Recruit FROM Map_Mode" + GOR.iGameMode + " where CityID =" + GOR.iSelectCityID);
        int iRecruit = Convert.ToInt16(GOR.ISE.sqlObj);
        if (iRecruit == 1)
        {
            // Slot 0's production is scaled by ia and slots 1 to 4 by ii; without recruiting every
            // slot shows "+0".
            ab = ii;
            ac = ia;
        }
        for (int i = 0; i < 5; i++)
        {
            int abc = 0;
            if (i == 0)
            {
                abc = ac;
            }
            else
            {
                abc = ab;
            }

            // A slot is filled only when both its army ID and its army count are nonzero.
            if (GOR.iSelectCityArmyID[i] != 0 && GOR.iCityArmysNum[i] != 0)
            {
                //兵種
                GOR.ISE.DBCR("SELECT Level,Power,Production,Name" + GOR.iL + ",Power FROM Armament where ID = " + GOR.iSelectCityArmyID[i]);
                if (GOR.ISE.dbReader.Read())
                {
                    img_armament[i].sprite=GOR.img_armament[GOR.iSelectCityArmyID[i]];
                    // Level must be a valid index into sArmsLevelSymbol, since it is used as one
                    // on the next line.
                    iCALevel[i]=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Level"));
                    text_cityArmamentLevel[i].text=GOR.CFR.sArmsLevelSymbol[iCALevel[i]];
                    iAPower[i] = GOR.ISE.dbReader["Power"].ToString();
                    text_cityArmamentName[i].text=GOR.SYS.GetReversal(GOR.iL, GOR.ISE.dbReader["Name" + GOR.iL].ToString());
                    // The product is truncated by the int cast: multiplier 10 with Production 1.5
                    // shows "+15", while multiplier 1 with Production 0.9 shows "+0".
                    text_cityArmamentProduction[i].text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Production[GOR.iL]) + "：+" + (int)(abc * GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("Production")));
                    text_cityArmamentNumber[i].text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + GOR.iCityArmysNum[i];
                    goArmamentItem[i].SetActive(true);
                }
            }
        }
    }

    //點擊toggle決定是否徵兵
    public void CityArmyRecruit()
    {
        // Only cities of the player's first country (index 0) can change recruiting; for other
        // cities the click has no effect.
        if (GOR.iSelectCountryID == GOR.iPlayerCountryID[0])        //若選擇的城市為玩家所屬
        {
            // The handler decides the new state from the toggle's current isOn, flips it itself
            // and writes the matching Recruit value.
            if (GOR.GUIMapBuild.toggle_cityRecruit.isOn == false)   //若沒有在徵兵
            {
                GOR.GUIMapBuild.toggle_cityRecruit.isOn = true;    //設toggle等於true

                //1.讀取Recruit並設為1(徵兵)
                GOR.ISE.DBCN("UPDATE Map_Mode" + GOR.iGameMode + " SET Recruit=1 where CityID=" + GOR.iSelectCityID);

                // While recruiting, the income label shows the income text followed by 0.
                GOR.GUIMapBuild.text_cityIncome.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Income[GOR.iL]) + 0;
            }
            else
            {
                GOR.GUIMapBuild.toggle_cityRecruit.isOn = false;   //設toggle等於false
                //1.讀取Recruit並設為0(停止徵兵)
                GOR.ISE.DBCN("UPDATE Map_Mode" + GOR.iGameMode + " SET Recruit=0 where CityID=" + GOR.iSelectCityID);

                //2.讀取Business並計算收入
                GOR.ISE.DBCR("SELECT Business FROM Map_Mode" + GOR.iGameMode + " where CityID =" + GOR.iSelectCityID);
                GOR.ISE.dbReader.Read();
                int iBusiness = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("Business"));

                // Income is Business × 20 × the player's ratio ÷ 100; for example Business 50 with
                // ratio 30 gives 50 × 20 × 30 × 0.01 = 300.
                double iIncome = iBusiness * 20 * GOR.GUIPolicy.iPlayerRRatio * 0.01;
                GOR.GUIMapBuild.text_cityIncome.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Income[GOR.iL]) + "+" + iIncome;
            }
            // After the database write, play data is reloaded, the map rebuilt and the slots
            // redrawn, so production figures reflect the new Recruit value.
            GOR.IniMain.IniDataPlay();
            GOR.MAP.ReBuildMap();
            ShowArmament();
        }
    }

    //顯示城市指揮
    public void CityArmyMilCommand()
    {
        // UIChange turns the command panel off before switching modes, so the panel has to be
        // enabled again here.
        UIChange(4);    //開啟城市指揮的UI介面
        ui_cityArmyMilCommand.SetActive(true);

        GOR.ISE.DBCR("SELECT Concentrate,Capital FROM Map_Mode" + GOR.iGameMode + " where CityID =" + GOR.iSelectCityID);
        GOR.ISE.dbReader.Read();
        // Both flags come from one row; a value of 1 turns the matching toggle on, and any other
        // value turns it off.
        int iConcentrate = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Concentrate"));
        int iCapital = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Capital"));

        if (iCapital==1)
        {
            toggle_milCommandH.isOn=true;
        }
        else
        {
            toggle_milCommandH.isOn=false;
        }

        if (iConcentrate == 1)
        {
            toggle_milCommandC.isOn = true;
        }
        else
        {
            toggle_milCommandC.isOn = false;
        }        
    }

    //點擊toggle將城市設為首都
    public void CityMilCommandH()
    {
        // The capital toggle only switches on: clicking while it is on changes nothing, so the
        // capital moves only when another city is picked.
        if (toggle_milCommandH.isOn == false)
        {
            toggle_milCommandH.isOn = true;
            // Clearing the country's current capital must come before flagging the selected city;
            // in the reverse order, the first UPDATE would also clear the new capital when the
            // city belongs to that country.
            GOR.ISE.DBCN("UPDATE Map_Mode" + GOR.iGameMode + " SET Capital=0 where CountryID = " + GOR.iPlayerCountryID[0] + " and Capital=1");
            GOR.ISE.DBCN("UPDATE Map_Mode" + GOR.iGameMode + " SET Capital=1 where CityID = " + GOR.iSelectCityID);
        }     
    }

    //點擊toggle決定是否作戰標定
    public void CityMilCommandC()
    {
        // The concentrate flag flips both ways; the map is rebuilt afterwards so its marker
        // follows the stored value.
        if (toggle_milCommandC.isOn == true)
        {
            toggle_milCommandC.isOn = false;
            GOR.ISE.DBCN("UPDATE Map_Mode" + GOR.iGameMode + " SET Concentrate=0 where CityID = " + GOR.iSelectCityID);
        }
        else
        {
            toggle_milCommandC.isOn = true;
            GOR.ISE.DBCN("UPDATE Map_Mode" + GOR.iGameMode + " SET Concentrate=1 where CityID = " + GOR.iSelectCityID);
        }
        GOR.MAP.ReBuildMap();
    }

    public void CityArmyMoveSliderNumber()
    {
        // The slider value is copied to this field, to GOR and to transport row 0, so marching and
        // transport agree on the amount.
        iSelectArmyNum = Convert.ToInt32(slider_cityArmyMoveChoiceNumber.value);
        text_cityArmyMoveChoiceNumber.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + iSelectArmyNum;
        GOR.iSelectArmyNum = iSelectArmyNum;

        iTransportNumber[0] = iSelectArmyNum;
        text_TransportNumber[0].text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + iSelectArmyNum;
    }

    /// <summary>
    /// t is the slot index of the moved slider. The matching transport row is found by comparing
    /// sprites rather than IDs, so the first row with the same sprite wins.
    /// </summary>
    public void CityArmyTransportSliderNumber(int t)
    {
        if (sliderTChange == 0)                                 //若為0則功能正常執行
        {            
            for (int i = 0; i < 5; i++)
            {
                if (ui_ArmyTransportChoiced[i].activeSelf)              //若資料運輸兵種格被啟動
                {
                    if (img_TransportArmamet[i].sprite == img_armament[t].sprite)   //若選課的兵器種類 等於 被選擇運輸之兵器種類
                    {
                        iTransportNumber[i] = (int)slider_TransportArmamet[t].value;
                        text_TransportNumber[i].text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + iTransportNumber[i];
                        
                        //若數值為0，則自動關閉(關閉的是數字後的選取項目，若關閉選取項目，則下方運輸數值也會被關閉)
                        if (text_TransportNumber[i].text==(GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL])+"：0")) {
                            ToggleArmyTransportAdd(t);
                        }
                        break;
                    }
                }
            }
            // The total is recomputed even when no row matched.
            UpdateTransportTotal();
        }
    }

    //更新顯示數字
    public void UpdateTransportTotal( )
    {
        // Example: rows 0 and 2 active with 30 and 12 give 42; an inactive row is skipped even if
        // iTransportNumber still holds an old count.
        int iTotalNumber = 0;
        for (int i = 0; i < 5; i++)
        {
            if (ui_ArmyTransportChoiced[i].activeSelf)              //若資料運輸兵種格被啟動
            {
                iTotalNumber=iTotalNumber+iTransportNumber[i];
            }
        }
        iTransportTotalNumber = iTotalNumber;
        text_TransportTotalNumber.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Total[GOR.iL]) + "：" + iTotalNumber;
    }

    //開啟兵器
    public void ToggleArmyTransportAdd(int t)
    {
        // tc counts the checked toggles before this click changes anything, so it includes slot t
        // when t is already on.
        int tc =0;
        for (int i = 0; i < 5; i++)
        {
            if (toggle_cityArmament[i].isOn == true)
            {
                tc=tc+1;
            }
        }

        // Deciding by tc: clicking the only checked slot resets everything (mode 3). Clicking one
        // of two checked slots, or the first slot when none is checked, gives the march panel. Any
        // other click goes to the transport branch.
        if (toggle_cityArmament[t].isOn == true&&tc==1)
        {
            UIChange(3);
        }
        else if ((toggle_cityArmament[t].isOn == true && tc == 2) || (toggle_cityArmament[t].isOn == false && tc == 0))
        {
            UIChange(1);

            // From two checked slots down to one: the clicked slot is unchecked and its row freed,
            // then the remaining checked slot is moved into row 0 and the march panel.
            if (toggle_cityArmament[t].isOn == true)
            {
                toggle_cityArmament[t].isOn = false;
                slider_TransportArmamet[t].gameObject.SetActive(false);

                for (int i = 0; i < 5;i++)
                {
                    if (ui_ArmyTransportChoiced[i].activeSelf)              //若資料運輸兵種格被啟動
                    {
                        if (img_TransportArmamet[i].sprite == img_armament[t].sprite)   //若選課的兵器種類 等於 被選擇運輸之兵器種類
                        {
                            iTransportArmamentID[i] = 0;
                            ui_ArmyTransportChoiced[i].SetActive(false);
                            slider_TransportArmamet[t].gameObject.SetActive(false);
                            break;
                        }
                    }
                }

                //若關閉toggle後，軍隊列表中還有其他toggle被選中；則運輸欄位則由該部隊數值填充
                for (int i = 0; i < 5; i++)
                {
                    if (toggle_cityArmament[i].isOn == true)                    //尋找被設為啟動的toggle項目
                    {
                        iTransportArmamentID[0] = GOR.iSelectCityArmyID[i];
                        img_TransportArmamet[0].sprite = img_armament[i].sprite;
                        text_TransportName[0].text = text_cityArmamentName[i].text;
                        text_TransportLevel[0].text = GOR.CFR.sArmsLevelSymbol[iCALevel[i]];
                        // The remaining slot's amount comes from its transport slider, so a
                        // partial transport amount carries over into the march slider.
                        iTransportNumber[0] = (int)slider_TransportArmamet[i].value;
                        text_TransportNumber[0].text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + iTransportNumber[0];
                        slider_TransportArmamet[i].gameObject.SetActive(false);
                        
                        slider_cityArmyMoveChoiceNumber.maxValue = GOR.iCityArmysNum[i];
                        slider_cityArmyMoveChoiceNumber.value = iTransportNumber[0];
                        iSelectArmyNum = iTransportNumber[0];
                        text_cityArmyChoeceName.text = text_cityArmamentName[i].text;
                        text_cityArmyChoeceLevel.text = text_cityArmamentLevel[i].text;                      
                        img_choiceArmament.sprite = img_armament[i].sprite;
                        text_cityArmyChoecePower.text = "Power：" + iAPower[i];
                        text_cityArmyMoveChoiceNumber.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + iTransportNumber[0];
                        GOR.sSelectArmyServices = GOR.CFR.sArmsServicesName[i];
                        GOR.iSelectArmyLv = iCALevel[i];
                        GOR.iSelectArmamentID = GOR.iSelectCityArmyID[i];
                        // Records which slot is in the march panel, so a later transport click can
                        // restore its own slider.
                        mt = i;
                        break;
                    }
                }

            }
            else
            {
                // First selection: both sliders range from 0 to the slot's count and start at full
                // count; for example, a count of 40 gives 0..40 set at 40.
                toggle_cityArmament[t].isOn = true;

                slider_cityArmyMoveChoiceNumber.maxValue = GOR.iCityArmysNum[t];
                slider_cityArmyMoveChoiceNumber.value = GOR.iCityArmysNum[t];

                slider_TransportArmamet[t].maxValue = GOR.iCityArmysNum[t];
                slider_TransportArmamet[t].value = GOR.iCityArmysNum[t];
                iSelectArmyNum = GOR.iCityArmysNum[t];

                //轉換指揮兵器數值欄位
                text_cityArmyChoeceName.text = text_cityArmamentName[t].text;
                text_cityArmyChoeceLevel.text = text_cityArmamentLevel[t].text;
                img_choiceArmament.sprite = img_armament[t].sprite;
                text_cityArmyChoecePower.text = "Power：" + iAPower[t];
                text_cityArmyMoveChoiceNumber.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + GOR.iCityArmysNum[t];

                //初始件

                ui_ArmyTransportChoiced[0].SetActive(true);
                iTransportArmamentID[0] = GOR.iSelectCityArmyID[t];
                img_TransportArmamet[0].sprite = img_armament[t].sprite;
                text_TransportName[0].text = text_cityArmamentName[t].text;
                text_TransportLevel[0].text = GOR.CFR.sArmsLevelSymbol[iCALevel[t]];
                iTransportNumber[0] = GOR.iCityArmysNum[t];
                text_TransportNumber[0].text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + GOR.iCityArmysNum[t];

                //後續用組
                GOR.sSelectArmyServices = GOR.CFR.sArmsServicesName[t];
                GOR.iSelectArmyLv = iCALevel[t];
                GOR.iSelectArmamentID = GOR.iSelectCityArmyID[t];
                mt = t;

            }
        }
        else
        {
            UIChange(2);
            // Restores the march slot's slider from row 0's count, so an amount set on the march
            // slider carries into transport mode.
            if (mt!=999)
            {                
                slider_TransportArmamet[mt].gameObject.SetActive(true);
                slider_TransportArmamet[mt].value = iTransportNumber[0];
                mt = 999;
            }           
            // Only a slot whose count label is not "：0" is added, into the first inactive row. If
            // all five rows are active, nothing changes and the toggle stays off.
            if (toggle_cityArmament[t].isOn == false && text_cityArmamentNumber[t].text != (GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：0"))
            {
                for (int i = 0; i < 5; i++)
                {
                    if (ui_ArmyTransportChoiced[i].activeSelf == false)//檢查第幾個空位為空，則該空位由目前點擊項目填充
                    {                    
                        ui_ArmyTransportChoiced[i].SetActive(true);
                        iTransportArmamentID[i] = GOR.iSelectCityArmyID[t];
                        img_TransportArmamet[i].sprite=img_armament[t].sprite;
                        text_TransportName[i].text=text_cityArmamentName[t].text;
                        text_TransportLevel[i].text=GOR.CFR.sArmsLevelSymbol[iCALevel[t]];                        
                        // The row starts at the city's full count, which becomes the slider's maximum.
                        iTransportNumber[i] = GOR.iCityArmysNum[t];
                        text_TransportNumber[i].text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：" + iTransportNumber[i];
                        
                        toggle_cityArmament[t].isOn = true;
                        slider_TransportArmamet[t].gameObject.SetActive(true);
                        slider_TransportArmamet[t].maxValue = GOR.iCityArmysNum[t];
                        slider_TransportArmamet[t].value = GOR.iCityArmysNum[t];                        
                        break;
                    }
                }
            }
            else if (toggle_cityArmament[t].isOn == true)
            {
                // Unchecking in transport mode frees the row whose sprite matches slot t and hides
                // t's slider.
                toggle_cityArmament[t].isOn = false;
                for (int i = 0; i < 5; i++)
                {
                    if (ui_ArmyTransportChoiced[i].activeSelf == true)              //若資料運輸兵種格被啟動
                    {
                        if (img_TransportArmamet[i].sprite == img_armament[t].sprite)   //若選課的兵器種類 等於 被選擇運輸之兵器種類
                        {
                            iTransportArmamentID[i] = 0;
                            ui_ArmyTransportChoiced[i].SetActive(false);
                            slider_TransportArmamet[t].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
            }
            UpdateTransportTotal();
        }
    }

    //城市UI介面切換
    public void UIChange(int c)
    {
        // The command panel is hidden for every mode; CityArmyMilCommand enables it again after
        // calling mode 4.
        ui_cityArmyMilCommand.SetActive(false);
        switch(c)
        {
            // Mode 0 also hides the slot items themselves and is used before ShowArmament redraws
            // them.
            case 0:
                //模式一開啟城市UI面板
                ui_cityArmyMoveChoice.SetActive(false);
                ui_cityArmyTransport.SetActive(false);
                for (int i = 0; i < 5; i++)
                {
                    toggle_cityArmament[i].gameObject.SetActive(false);
                    slider_TransportArmamet[i].gameObject.SetActive(false);
                    goArmamentItem[i].SetActive(false);
                }
            break;

            // Modes 1 and 2 only swap the march and transport panels, leaving toggles, sliders and
            // rows as they are.
            case 1:
                //模式二開啟城市UI面板->行軍介面
                ui_cityArmyMoveChoice.SetActive(true);
                ui_cityArmyTransport.SetActive(false);
            break;

            case 2:
                //模式三開啟城市UI面板->運輸介面
                ui_cityArmyMoveChoice.SetActive(false);
                ui_cityArmyTransport.SetActive(true);
            break;

            // Mode 3 frees every row, zeroes every ID, shows and unchecks all toggles and zeroes
            // both labels. iTransportNumber is left as is; inactive rows are ignored when totals
            // are computed.
            case 3:
                //模式四 兵種行軍 運輸介面回歸初始
                ui_cityArmyMoveChoice.SetActive(false);
                ui_cityArmyTransport.SetActive(false);
                for (int i = 0; i < 5; i++)
                {
                    ui_ArmyTransportChoiced[i].SetActive(false);
                    slider_TransportArmamet[i].gameObject.SetActive(false);
                    toggle_cityArmament[i].gameObject.SetActive(true);
                    toggle_cityArmament[i].isOn = false;
                    iTransportArmamentID[i] = 0;
                }
                text_TransportTotalNumber.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Total[GOR.iL]) + "：0";
            // These "：0" labels are what the two RangeRader methods test to refuse an empty
            // selection.
            text_cityArmyMoveChoiceNumber.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL]) + "：0";
                break;

            // Mode 4 hides the toggles and sliders but keeps the slot items visible.
            case 4:
                //城市指揮 指揮列表消失
                ui_cityArmyMoveChoice.SetActive(false);
                ui_cityArmyTransport.SetActive(false);
                for (int i = 0; i < 5; i++)
                {
                    toggle_cityArmament[i].gameObject.SetActive(false);
                    slider_TransportArmamet[i].gameObject.SetActive(false);
                }
                break;
        }   
    }

    //顯示行軍範圍
    public void CityArmyMoveRangeRaderShow()
    {
        // An empty selection is detected through the label text and shows the no-move message
        // instead of the range.
        if (text_cityArmyMoveChoiceNumber.text ==(GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Number[GOR.iL])+"：0"))
        {            
            GOR.SYS.iMsgColActive = 1;
            GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.ArmysMoveNo[GOR.iL]);
            GOR.ui_msg.SetActive(true);
        }
        else
        {
            // The city position minus the map offset, divided by 100, becomes the sprite's local
            // position; a city at (500,300) with map offset (100,100) gives (4,2).
            Vector3 vCS = new Vector3(GOR.MAP.fMapX, GOR.MAP.fMapY, 0);
            Vector3 vPoint = GOR.vSelectCity - vCS;
            
            GOR.sp_rangeRader.SetActive(true);
            GOR.sp_rangeRader.transform.localPosition = new Vector3(vPoint.x / 100, vPoint.y / 100, 0);
            // The range uses the service name that ToggleArmyTransportAdd last stored in
            // GOR.sSelectArmyServices.
            GOR.SYS.IniRangeRader(GOR.sSelectArmyServices);
            ui_cityArmyMoveChoice.SetActive(false);
            GOR.GUIMapBuild.ui_cityInfo.SetActive(false);          
            GOR.goColFullScreen.SetActive(false);
            GOR.ui_actEdit.SetActive(true);
            // The city panels are hidden and the action editor shown before the map switches to
            // mode 1.
            GOR.iMapMode = 1;
        }
    }

    //顯示運輸範圍
    public void CityArmyTransportRangeRaderShow()
    {
        // Same refusal as marching, but it tests the transport total label.
        if (text_TransportTotalNumber.text == (GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.Total[GOR.iL]) + "：0"))
        {            
            GOR.SYS.iMsgColActive = 1;
            GOR.text_msg.text = GOR.SYS.GetReversal(GOR.iL, GOR.LangSystem.ArmysMoveNo[GOR.iL]);
            GOR.ui_msg.SetActive(true);
        }
        else
        {
            // Transport uses fixed values instead of a slot's: armament ID 26, level 1, service
            // "Transport", with the count taken from the total of the active rows.
            GOR.iSelectArmamentID=26;
            GOR.sSelectArmyServices = "Transport";          
            GOR.iSelectArmyLv = 1;
            GOR.iSelectArmyNum = iTransportTotalNumber;
            
            Vector3 vCS = new Vector3(GOR.MAP.fMapX, GOR.MAP.fMapY, 0);
            Vector3 vPoint = GOR.vSelectCity - vCS;
            GOR.sp_rangeRader.SetActive(true);
            GOR.sp_rangeRader.transform.localPosition = new Vector3(vPoint.x / 100, vPoint.y / 100, 0);
            GOR.SYS.IniRangeRader("Transport");
            ui_cityArmyMoveChoice.SetActive(false);
            GOR.GUIMapBuild.ui_cityInfo.SetActive(false);
            GOR.goColFullScreen.SetActive(false);
            GOR.ui_actEdit.SetActive(true);
            GOR.iMapMode = 1;
        }
    }
}
