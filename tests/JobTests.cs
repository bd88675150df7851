/*
 * Drives the game through the Player host as a user would. Each test opens a Session and sends it
 * command lines through Run: method calls such as "IniStart.NewGame 1", "set" for widget values,
 * and "click", "dblclick", "drag", "wait" and "buy". Afterwards it checks the scene, widget state,
 * PlayerPrefs and the SQL tables of the session's database. Session.Campaign starts a campaign as
 * the named country before the body runs, and Sql edits tables directly to build cases the menus
 * can't reach. Run returns what was printed, so some tests assert on output lines beginning with
 * "> " or on the absence of "error".
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, driven through the Player as a user would (France is
/// country 2; Paris is city 14, Verdun 20, Metz 110; army 1 is French, armies 2 and 3 German).
/// </summary>
public class JobTests
{
    /// <summary>
    /// Finds a map marker by name, counting only an active object with more than four children. An
    /// object of that name that is inactive or has four or fewer children gives null, which later
    /// tests read as the marker having gone.
    /// </summary>
    static GameObject Marker(string name) => GameObject.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.transform.childCount > 4);

    [Fact]
    public void FirstStartCopiesTheDatabaseOnceAndTakesTheDeviceLanguage()
    {
        // The lang argument sets the locale the session starts under; here it is French.
        using (var s = new Session(lang: "fr_FR.UTF-8"))
        {
            // On first start the database file exists in the session folder, and the continue
            // button is hidden because no game has a date yet.
            Assert.True(File.Exists(Path.Combine(s.Dir, "Data9.db")));
            Assert.False(s.Script<IniStart>().goBtn_continuance.activeSelf);
            // The default of 555 can't be a real language index, so passing here means the
            // Language key was actually written (3 for French).
            Assert.Equal(3, PlayerPrefs.GetInt("Language", 555));
            Assert.Equal("French", I2.Loc.SetLanguage.CurrentLanguage);
            // A changed music choice and a saved date must both survive Restart, which shows the
            // database is not copied again over the edited one.
            s.Run("set IniStart.dropdown_gameMusic 4");
            s.Sql("UPDATE System SET Date = '1914-05-01' WHERE ModeID = 0");
            s.Restart();
            Assert.True(s.Script<IniStart>().goBtn_continuance.activeSelf);
            Assert.Equal(4, s.Script<IniStart>().dropdown_gameMusic.value);
            Assert.Equal("1914-05-01", s.Scalar("SELECT Date FROM System WHERE ModeID = 0"));
        }
        // A second Session under a Swedish locale must not inherit the first session's Language of
        // 3.
        using (var s = new Session(lang: "sv_SE.UTF-8"))
        {
            // The debug text still names the detected language, but Swedish has no match, so the
            // preference becomes 0 and the language English.
            Assert.Equal("Swedish", s.Script<IniStart>().text_debug.text);
            Assert.Equal(0, PlayerPrefs.GetInt("Language", 555));
            Assert.Equal("English", I2.Loc.SetLanguage.CurrentLanguage);
        }
    }

    [Fact]
    public void NewCampaignCopiesTheSourcesAndArmsThePlayer()
    {
        // Starting a campaign as France fills Country_Mode0 with 86 countries and Map_Mode0 with
        // 387 cities, and sets the date to 1914-01-01.
        using (var s = new Session().Campaign("France"))
        {
            Assert.Equal(2, PlayerPrefs.GetInt("PlayerCountryID0", 0));
            Assert.Equal(86, s.Long("SELECT count(*) FROM Country_Mode0"));
            Assert.Equal(387, s.Long("SELECT count(*) FROM Map_Mode0"));
            Assert.Equal(5, s.Long("SELECT Policy FROM Country_Mode0 WHERE CountryID = 2"));
            // No French city starts with recruiting switched on.
            Assert.Equal(0, s.Long("SELECT count(*) FROM Map_Mode0 WHERE CountryID = 2 AND Recruit = 1"));
            Assert.Equal("1914-01-01", s.Scalar("SELECT Date FROM System WHERE ModeID = 0"));
        }
    }

    [Fact]
    public void RandomMapDealsEveryCityAndDropsCountriesWithout()
    {
        using (var s = new Session())
        {
            // Mode 1 is the random map. Choosing Serbia and calling NewData goes straight to the
            // Main scene.
            s.Run("IniStart.NewGame 1");
            s.Run("set IniStart.dropdown_country " + s.Index(s.Script<IniStart>().dropdown_country, "Serbia"), "IniStart.NewData");
            Assert.Equal("Main", s.Host.Scene);
            // Every city is dealt to a country ID from 1 to 86, and any country left without a
            // city is dropped from Country_Mode1.
            Assert.Equal(0, s.Long("SELECT count(*) FROM Map_Mode1 WHERE CountryID NOT BETWEEN 1 AND 86"));
            Assert.Equal(0, s.Long("SELECT count(*) FROM Country_Mode1 c WHERE NOT EXISTS (SELECT 1 FROM Map_Mode1 m WHERE m.CountryID = c.CountryID)"));
            // Random maps start with no alliances at all.
            Assert.Equal(0, s.Long("SELECT count(*) FROM Country_Mode1 WHERE Alliance != 0"));
            // Serbia is country 19, as the hot-seat test also shows, so the chosen country must
            // hold at least one city.
            Assert.True(s.Long("SELECT count(*) FROM Map_Mode1 WHERE CountryID = 19") > 0);
        }
    }

    [Fact]
    public void ObserverGameStartsAtOnceWithoutACountry()
    {
        using (var s = new Session())
        {
            // Mode 2 is the observer game: LoadScene enters Main with player country 0 and the
            // flag hidden.
            s.Run("IniStart.NewGame 2", "IniStart.LoadScene");
            Assert.Equal("Main", s.Host.Scene);
            Assert.Equal(0, s.Script<GOR>().iPlayerCountryID[0]);
            Assert.False(s.Script<Observe>().ui_flag.activeSelf);
            // In observer mode the money label shows the number of countries in Country_Mode2, not
            // a sum of money.
            Assert.Equal(s.Long("SELECT count(*) FROM Country_Mode2").ToString(), s.Script<GOR>().text_playerMoney.text);
        }
    }

    [Fact]
    public void HotSeatRefusesDuplicatesThenStartsWithEachSeat()
    {
        using (var s = new Session())
        {
            // ini is kept in a local because the same IniStart instance is read after several
            // Runs.
            IniStart ini = s.Script<IniStart>();
            s.Run("IniStart.NewGame 3");
            // Two seats on France are refused: the warning text shows and the scene stays on
            // Start.
            s.Run("set IniStart.dropdown_countryHS[0] " + s.Index(ini.dropdown_countryHS[0], "France"),
                "set IniStart.dropdown_countryHS[1] " + s.Index(ini.dropdown_countryHS[1], "France"), "IniStart.NewHotSeatGame");
            Assert.True(ini.ReCountryText.gameObject.activeSelf);
            Assert.Equal("Start", s.Host.Scene);
            // Seat 0 stays France, so a valid set is France, German Empire and Serbia.
            s.Run("set IniStart.dropdown_countryHS[1] " + s.Index(ini.dropdown_countryHS[1], "German Empire"),
                "set IniStart.dropdown_countryHS[2] " + s.Index(ini.dropdown_countryHS[2], "Serbia"), "IniStart.NewHotSeatGame");
            Assert.Equal("Main", s.Host.Scene);
            // Seats 0 to 2 are stored under PlayerCountryID1 to PlayerCountryID3, giving France 2,
            // German Empire 10 and Serbia 19.
            Assert.Equal(new[] { 2, 10, 19 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("PlayerCountryID" + i, 0)));
            Assert.True(s.Script<IniMain>().goHotSeatPlayerInfo.activeSelf);
            Assert.Equal("France", s.Script<IniMain>().text_hotSeatPlayerCountryName.text);
        }
    }

    [Fact]
    public void ContinueShowsTheSlotsAndLoadsASavedGame()
    {
        using (var s = new Session().Campaign("France"))
        {
            // LoadMenu 1 returns to the start menu. LoadGameInfo then fills one text per save
            // slot.
            s.Run("SYS.LoadMenu 1", "IniStart.LoadGameInfo");
            Text[] slots = s.Script<IniStart>().text_LoadGameMode;
            // Slot 0 shows start and current month, the country, and its alliance on three lines;
            // the other three slots read "None".
            Assert.Equal("1914 . 01  >>>  1914 . 01\nFrance\nTriple Entente", slots[0].text);
            Assert.Equal(new[] { "None", "None", "None" }, slots.Skip(1).Select(t => t.text));
            // Loading empty slot 1 does nothing, so the scene stays on Start; slot 0 enters Main
            // as France.
            s.Run("IniStart.LoadGame 1");
            Assert.Equal("Start", s.Host.Scene);
            s.Run("IniStart.LoadGame 0");
            Assert.Equal("Main", s.Host.Scene);
            Assert.Equal(2, s.Script<GOR>().iPlayerCountryID[0]);
            // After a random map as Serbia, a look at the hot-seat menu leaves slot 0 France's.
            s.Run("SYS.LoadMenu 1", "IniStart.NewGame 1");
            s.Run("set IniStart.dropdown_country " + s.Index(s.Script<IniStart>().dropdown_country, "Serbia"), "IniStart.NewData");
            // Opening the hot-seat menu (NewGame 3) after a Serbian random map must not rewrite
            // slot 0, so loading it again still gives France.
            s.Run("SYS.LoadMenu 1", "IniStart.NewGame 3", "IniStart.LoadGameInfo", "IniStart.LoadGame 0");
            Assert.Equal(2, s.Script<GOR>().iPlayerCountryID[0]);
        }
    }

    [Fact]
    public void MusicAndLanguageChoicesAreKept()
    {
        using (var s = new Session())
        {
            // Music choice 3 plays BGM[1] at once. Language choice 8 is German, and both are
            // written to PlayerPrefs.
            s.Run("set IniStart.dropdown_gameMusic 3", "set IniStart.dropdown_language 8");
            Assert.Equal(3, PlayerPrefs.GetInt("GameMusic", 0));
            Assert.True(s.Script<IniStart>().BGM[1].isPlaying);
            Assert.Equal(8, PlayerPrefs.GetInt("Language", 0));
            Assert.Equal("German", I2.Loc.SetLanguage.CurrentLanguage);
        }
    }

    [Fact]
    public void LinksTutorialAndQuit()
    {
        using (var s = new Session())
        {
            // Link buttons don't open anything; the host prints "> url" and the address, which Run
            // returns for Contains.
            Assert.Contains("> url https://twitter.com/ExampleStudio", s.Run("IniStart.BtnURLOpen"));
            Assert.Contains("> url https://play.google.com/store/apps/details?id=com.example.gps", s.Run("IniStart.BtnURLMoreGame 2"));
            // The tutorial has its own scene; LoadMenu 0 leads from it back to Start.
            s.Run("IniStart.LoadTutorial");
            Assert.Equal("Tutorial", s.Host.Scene);
            s.Run("SYS.LoadMenu 0");
            Assert.Equal("Start", s.Host.Scene);
            // GameQuit sets Host.Quit, the flag that ends the read loop in Program.Main.
            s.Run("IniStart.GameQuit");
            Assert.True(s.Host.Quit);
        }
    }

    [Fact]
    public void PurchasesAnswerUnpaidUnlessPaidAndTheConchUnionAddsKeyWest()
    {
        using (var s = new Session())
        {
            // The purchase-status buttons alone, with nothing bought, must leave every status
            // panel hidden.
            Assert.False(s.Script<IAPConfig>().ui_BuyError.activeSelf);
            s.Run("IAPConfig.CloseADPermanent", "IAPConfig.CloseADAWeek", "IAPConfig.ConchUnion");
            Assert.False(s.Script<IniStart>().ui_ADBuyedPermanent1.activeSelf || s.Script<IniStart>().ui_ADBuyedWeek.activeSelf || s.Script<IniStart>().ui_ConchStatus.activeSelf);
            // An unpaid purchase shows "Purchase failure" and writes no key containing "Status" to
            // the session's PlayerPrefs.txt.
            s.Run("buy Close AD A Week");
            Assert.True(s.Script<IAPConfig>().ui_BuyError.activeSelf);
            Assert.Equal("Purchase failure", s.Script<IAPConfig>().text_BuyError.text);
            Assert.DoesNotContain("Status", File.ReadAllText(Path.Combine(s.Dir, "PlayerPrefs.txt")));
            // PayNextPurchase lets the next purchase succeed, so buying the Conch Union sets
            // ConchStatus to 1 and shows its panel.
            UnityEngine.Purchasing.Billing.PayNextPurchase();
            s.Run("buy Conch Union");
            Assert.Equal(1, PlayerPrefs.GetInt("ConchStatus", 0));
            Assert.True(s.Script<IniStart>().ui_ConchStatus.activeSelf);
            // After that purchase the new-game country list offers the union, and Map_Source holds
            // Key West under country 87.
            s.Run("IniStart.NewGame 0");
            Assert.Contains(s.Script<IniStart>().dropdown_country.options, o => o.text == "Conch International Union");
            Assert.Equal(1, s.Long("SELECT count(*) FROM Map_Source WHERE CountryID = 87 AND CityName0 = 'Key West'"));
        }
    }

    [Fact]
    public void EnteringTheGameShowsDateMoneyFlagAndTheCapital()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Entering a French campaign shows the date as "1914 - 01", France's money, and the
            // flag sprite at img_allFlag[2].
            GOR gor = s.Script<GOR>();
            Assert.Equal("1914 - 01", gor.text_playerDate.text);
            Assert.Equal(s.Scalar("SELECT Money FROM Country_Mode0 WHERE CountryID = 2").ToString(), gor.text_playerMoney.text);
            Assert.Same(gor.img_allFlag[2], gor.img_playerFlag.sprite);
            // The map opens centred on Paris: fMapX equals city 14's x_axis, and markers exist for
            // city 14 and army 1 ("A1").
            Assert.Equal(s.Float("SELECT x_axis FROM Map_Mode0 WHERE CityID = 14"), gor.MAP.fMapX);
            Assert.NotNull(Marker("14"));
            Assert.NotNull(Marker("A1"));
        }
    }

    [Fact]
    public void MapZoomDragAreasCitiesArmiesAndColours()
    {
        using (var s = new Session().Campaign("France"))
        {
            MAP map = s.Script<MAP>();
            // MapScale 1 sets the zoom to 3. At that zoom a 108-pixel drag lowers fMapX by 100/3,
            // about 33.3; the check rounds to one decimal place.
            s.Run("MAP.MapScale 1");
            Assert.Equal(3f, map.iScale);
            float x = map.fMapX;
            s.Run("drag 108 0");
            Assert.Equal(x - 100f / 3, map.fMapX, 1);
            // A pinch while the first finger moves 300 pixels, then one finger drags on 108.
            EvenMapUnit unit = s.Script<EvenMapUnit>();
            // The pinch starts with one touch moving at the centre and a second touch beginning
            // 200 pixels to its right. The mouse moves 300 pixels while both touches are down.
            Vector3 centre = new Vector3(960, 540, 0);
            Input.mousePosition = centre;
            unit.OnMouseDown();
            Input.touches.Add(new Touch { position = centre, phase = TouchPhase.Moved });
            Input.touches.Add(new Touch { position = centre + new Vector3(200, 0, 0), phase = TouchPhase.Began });
            Input.mousePosition = centre + new Vector3(300, 0, 0);
            unit.OnMouseDrag();
            // With the touches cleared, the next drag counts from the last pointer position: 408
            // minus 300 is 108 pixels, so the move is again 100/3.
            Input.touches.Clear();
            x = map.fMapX;
            Input.mousePosition = centre + new Vector3(408, 0, 0);
            unit.OnMouseDrag();
            Assert.Equal(x - 100f / 3, map.fMapX, 1);
            // Area 5 puts the map at x 8588.525, the same spot the polygon-button test reaches
            // with a tap.
            s.Run("MAP.PosMapArea 5");
            Assert.Equal(8588.525f, map.fMapX);
            // CCityPosPlayer and IniArmyPosPlayer centre on one of the player's cities and on army
            // 1 respectively.
            s.Run("MAP.CCityPosPlayer");
            Assert.Equal(2, s.Long("SELECT CountryID FROM Map_Mode0 WHERE CityID = " + map.iCCityPosID));
            s.Run("MAP.IniArmyPosPlayer");
            Assert.Equal(s.Float("SELECT x_axis FROM MapArmy_Mode0 WHERE ID = 1"), map.fMapX);
            // The colour layer is switched on after a short wait. France's land sprite, the child
            // named "2", then has alpha 0.31.
            s.Run("MAP.SetBoolMapColor", "wait 0.2");
            Assert.True(map.goMapBigColoer.activeSelf);
            Assert.Equal(0.31f, map.MapLand.SelectMany(g => Enumerable.Range(0, g.transform.childCount).Select(g.transform.GetChild))
                .First(t => t.name == "2").GetComponent<SpriteRenderer>().color.a);
            // With all of France's cities given to country 10, centring on a player city must not
            // print an error.
            s.Sql("UPDATE Map_Mode0 SET CountryID = 10 WHERE CountryID = 2");
            Assert.DoesNotContain("error", s.Run("MAP.CCityPosPlayer"));
        }
    }

    [Fact]
    public void ClickingACityShowsItsPanel()
    {
        using (var s = new Session().Campaign("France"))
        {
            // "click 20" clicks Verdun's marker and opens the city panel for it.
            s.Run("click 20");
            GUIMapBuild b = s.Script<GUIMapBuild>();
            Assert.True(b.ui_cityInfo.activeSelf);
            Assert.Equal("Verdun", b.text_cityName.text);
            Assert.Equal("Rifle Infantry", b.text_cityArmamentName[0].text);
            // The number label uses a full-width colon, so the expected text must keep that exact
            // character.
            Assert.Equal("Number：" + s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 20"), b.text_cityArmamentNumber[0].text);
        }
    }

    [Fact]
    public void CityOrdersRecruitingCapitalAndConcentration()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Recruiting sets Recruit to 1 and the panel then shows "Income: 0".
            s.Run("click 20", "GUIMapBuild.CityArmyRecruit");
            Assert.Equal(1, s.Long("SELECT Recruit FROM Map_Mode0 WHERE CityID = 20"));
            Assert.Equal("Income: 0", s.Script<GUIMapBuild>().text_cityIncome.text);
            // The command menu's H and C buttons make Verdun the capital and the concentration
            // city.
            s.Run("GUIMapBuild.CityArmyMilCommand", "GUIMapBuild.CityMilCommandH", "GUIMapBuild.CityMilCommandC");
            Assert.Equal(20, s.Long("SELECT CityID FROM Map_Mode0 WHERE CountryID = 2 AND Capital = 1"));
            Assert.Equal(1, s.Long("SELECT Concentrate FROM Map_Mode0 WHERE CityID = 20"));
        }
    }

    [Fact]
    public void RaisingAnArmyFromACityTakesTheTroopsOut()
    {
        using (var s = new Session().Campaign("France"))
        {
            long before = s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 20");
            // Opens the transport menu for the first entry, sets 1000 troops, shows the move range
            // and double-clicks a map point inside it, then carries out the order.
            s.Run("click 20", "GUIMapBuild.ToggleArmyTransportAdd 0", "set GUIMapBuild.slider_cityArmyMoveChoiceNumber 1000",
                "GUIMapBuild.CityArmyMoveRangeRaderShow", "dblclick 8400 6480", "GUIArmyAct.ExeDblclick");
            // The 1000 troops leave the city's Army count and become a new field army (armament 3,
            // Action 1) tied to city 20.
            Assert.Equal(before - 1000, s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 20"));
            Assert.Equal(1, s.Long("SELECT count(*) FROM MapArmy_Mode0 WHERE CountryID = 2 AND CityID = 20 AND Number = 1000 AND ArmamentID = 3 AND Action = 1"));
        }
    }

    [Fact]
    public void MovingAFieldArmy()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Army 1 is sent to the double-clicked point. Its x lands there to one decimal and it
            // is marked as having acted.
            s.Run("click A1", "dblclick 8428.7 6506.75", "GUIArmyAct.ExeDblclick");
            Assert.Equal(8428.7f, s.Float("SELECT x_axis FROM MapArmy_Mode0 WHERE ID = 1"), 1);
            Assert.Equal(1, s.Long("SELECT Action FROM MapArmy_Mode0 WHERE ID = 1"));
            // Once army 1 has acted, Marker no longer finds "A1".
            Assert.Null(Marker("A1"));
        }
    }

    [Fact]
    public void GarrisoningAnArmyInAnOwnCity()
    {
        using (var s = new Session().Campaign("France"))
        {
            long before = s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 20");
            // Clicking an own city with army 1 selected and running ExeClick removes the army row
            // and adds its 40000 troops to Verdun.
            s.Run("click A1", "click 20", "GUIArmyAct.ExeClick");
            Assert.Equal(0, s.Long("SELECT count(*) FROM MapArmy_Mode0 WHERE ID = 1"));
            Assert.Equal(before + 40000, s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 20"));
        }
    }

    [Fact]
    public void AttackingAnEnemyCity()
    {
        using (var s = new Session(3).Campaign("France"))
        {
            // Without an alliance, a dominion's city is still no target.
            s.Sql("UPDATE Country_Mode0 SET Alliance = 0 WHERE CountryID = 2; UPDATE Country_Mode0 SET Dominions = 2 WHERE CountryID = 32");
            s.Run("click A1", "click 211");
            Assert.NotEqual(2, s.Script<GOR>().iArmyActType);
            Assert.False(s.Script<GOR>().btn_actEditClickTrue.activeSelf);
            long before = s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 110");
            // ActEditQuit clears the selection before the valid target, Metz (city 110), gives act
            // type 2.
            s.Run("MAP.ActEditQuit", "click A1", "click 110");
            Assert.Equal(2, s.Script<GOR>().iArmyActType);
            s.Run("GUIArmyAct.ExeClick");
            Assert.True(s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 110") < before);
            // Attacking Metz lowers its Army, and Germany's Policy is 5 afterwards.
            Assert.Equal(5, s.Long("SELECT Policy FROM Country_Mode0 WHERE CountryID = 10"));
        }
    }

    [Fact]
    public void AttackingAnEnemyArmy()
    {
        using (var s = new Session(3).Campaign("France"))
        {
            // An enemy army as target gives act type 3.
            s.Run("click A1", "click A2");
            Assert.Equal(3, s.Script<GOR>().iArmyActType);
            s.Run("GUIArmyAct.ExeClick");
            // The loss label is negative, so TrimStart removes the "-". Army 2 starts with 45000,
            // so its Number must fall by exactly that loss.
            long loss = long.Parse(s.Script<GOR>().textBeSelectArmyLoass.text.TrimStart('-'));
            Assert.True(loss > 0);
            Assert.Equal(45000 - loss, s.Long("SELECT Number FROM MapArmy_Mode0 WHERE ID = 2"));
        }
    }

    [Fact]
    public void StandingByAndLeavingTheOrder()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Selecting an army shows the order panel and its range display; ActEditQuit hides
            // both and puts the map mode back to 0.
            s.Run("click A1");
            Assert.True(s.Script<GOR>().ui_actEdit.activeSelf && s.Script<GOR>().sp_rangeRader.activeSelf);
            s.Run("MAP.ActEditQuit");
            Assert.Equal(0, s.Script<GOR>().iMapMode);
            Assert.False(s.Script<GOR>().ui_actEdit.activeSelf || s.Script<GOR>().sp_rangeRader.activeSelf);
            // Standing by also counts as acting: Action becomes 1 and the marker is gone.
            s.Run("click A1", "GUIArmyAct.AmryStandby");
            Assert.Equal(1, s.Long("SELECT Action FROM MapArmy_Mode0 WHERE ID = 1"));
            Assert.Null(Marker("A1"));
        }
    }

    [Fact]
    public void EndingTheTurnAdvancesTheMonthAndPaysIncome()
    {
        using (var s = new Session().Campaign("France"))
        {
            long money = s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2");
            // Operation ends the turn; the wait lets it finish. The month moves to February in
            // both the database and the date label.
            s.Run("AIOperation.Operation", "wait 30");
            Assert.Equal("1914-02-01", s.Scalar("SELECT Date FROM System WHERE ModeID = 0"));
            Assert.Equal("1914 - 02", s.Script<GOR>().text_playerDate.text);
            Assert.True(s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2") > money);
            Assert.False(s.Script<GOR>().ui_msgPolicyInfo.activeSelf);
            // After the turn AIOptExeStatus reads 0. With a default of 1, the key must have been
            // written.
            Assert.Equal(0, PlayerPrefs.GetInt("AIOptExeStatus", 1));
        }
    }

    [Fact]
    public void ObserverTurnsRunUntilStopped()
    {
        using (var s = new Session())
        {
            // An observer game runs turns by itself once started. ObserveMapSwitch then shows the
            // first global map.
            s.Run("IniStart.NewGame 2", "IniStart.LoadScene", "AIOperation.Operation", "wait 25", "AIComplete.ObserveMapSwitch");
            Assert.True(s.Script<Observe>().ui_GlobalMap[0].activeSelf);
            s.Run("AIComplete.ObserveStop", "wait 15");
            string date = (string)s.Scalar("SELECT Date FROM System WHERE ModeID = 2");
            // Dates are stored as yyyy-mm-dd, so ordinal string comparison orders them correctly;
            // at least two months must have passed.
            Assert.True(string.CompareOrdinal(date, "1914-03-01") >= 0);
            Assert.True(s.Script<Observe>().ui_Menu.activeSelf);
            // After the stop a further 30 seconds must leave the date unchanged. ObserveUIData
            // stores the map x, which must match fMapX to one decimal.
            s.Run("wait 30", "Observe.ObserveUIData");
            Assert.Equal(date, s.Scalar("SELECT Date FROM System WHERE ModeID = 2"));
            Assert.Equal(s.Script<MAP>().fMapX, s.Float("SELECT x_axis FROM System WHERE ModeID = 2"), 1);
        }
    }

    [Fact]
    public void PolicySharesAndTheOverBudgetRefusal()
    {
        using (var s = new Session().Campaign("France"))
        {
            GUIPolicy p = s.Script<GUIPolicy>();
            // Policy tab 2 with choice 4 sets IGDP to 40 and leaves "20%" to share out.
            s.Run("GUIPolicy.IniCount", "GUIPolicy.MenuSwitch 2", "set GUIPolicy.toggle_playerRatio[4] true");
            Assert.Equal(40, s.Long("SELECT IGDP FROM Country_Mode0 WHERE CountryID = 2"));
            Assert.Equal("20%", p.text_playerRemainRatio.text);
            // The same choice on tab 1 would exceed the budget. It is refused with a message, AGDP
            // stays 10, and choice 1 stays selected.
            s.Run("GUIPolicy.MenuSwitch 1", "set GUIPolicy.toggle_playerRatio[4] true");
            Assert.Equal(10, s.Long("SELECT AGDP FROM Country_Mode0 WHERE CountryID = 2"));
            Assert.Equal("Over budget: only 20% of the budget is left.", s.Script<GOR>().text_msg.text);
            Assert.True(p.toggle_playerRatio[1].isOn);
        }
    }

    [Fact]
    public void UpgradingAndBuyingArmaments()
    {
        using (var s = new Session().Campaign("France"))
        {
            GUIArmament a = s.Script<GUIArmament>();
            long money = s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2");
            s.Run("GUIArmament.IniData", "GUIArmament.SelectArmamaentData 2");
            Assert.Equal(new[] { s.Float("SELECT Power FROM Armament WHERE ID = 13"), s.Float("SELECT Defense FROM Armament WHERE ID = 13") },
                a.sliderArmamentInfo.Select(b => b.value));
            // The upgrade needs the confirm dialog's true button. FArmamentID then becomes 14 and
            // money drops by exactly iUPMoney.
            s.Run("GUIArmament.SelectArmamaentUPData", "GUIArmament.ArmamentUpgrade", "GUIMsgSelect.ButtonTrue");
            Assert.Equal(14, s.Long("SELECT FArmamentID FROM Country_Mode0 WHERE CountryID = 2"));
            Assert.Equal(money - a.iUPMoney, s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2"));
            // The path clicks child 4 of row 0 in panel 2, which selects Guards Infantry for
            // purchase. Confirming sets AArmamentID to 5.
            s.Run("GUIArmament.SelectArmamaentData 0", "GUIArmament.ShowArmamaentBuy", "click GUIArmament.goPanelArmament[2]/#0/4");
            Assert.Equal("Guards Infantry", a.text_armamentInfoBuy[0].text);
            s.Run("GUIArmament.ArmamentUpgrade", "GUIMsgSelect.ButtonTrue");
            Assert.Equal(5, s.Long("SELECT AArmamentID FROM Country_Mode0 WHERE CountryID = 2"));
        }
    }

    [Fact]
    public void LeavingFoundingAndInvitingAlliances()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Leaving the alliance keeps the opened child menu visible, clears Alliance for France
            // and its dominions, and sets PlayerCredit0 to 2.
            s.Run("GUIAlliance.BanAlliance SYS.ui_mainButtomMenuChildGroup[1]", "GUIAlliance.AllianceOut", "GUIMsgSelect.ButtonTrue");
            Assert.True(s.Script<SYS>().ui_mainButtomMenuChildGroup[1].activeSelf);
            Assert.Equal(0, s.Long("SELECT count(*) FROM Country_Mode0 WHERE Alliance != 0 AND (CountryID = 2 OR Dominions = 2)"));
            Assert.Equal(2, PlayerPrefs.GetInt("PlayerCredit0", 0));
            // Joining the first listed alliance makes Paris's map row show Alliance 3.
            s.Run("GUIAlliance.ShowCAlliance", "GUIAlliance.AllianceJoin 0", "GUIMsgSelect.ButtonTrue");
            Assert.Equal(3, s.Long("SELECT Alliance FROM Map_Mode0 WHERE CityID = 14"));
            s.Run("GUIAlliance.AllianceInvitation");
            Transform row = s.Script<GUIListItem>().ui_goCountryListAI_main.transform.GetChild(0);
            // Column 9 of the first invitation row holds the soldier figure, read before the two
            // armies are added.
            double soldiers = double.Parse(row.GetChild(9).GetComponent<Text>().text);
            // A field army of each side's own weapon counts: the United States' infantry, France's tanks.
            s.Sql("INSERT INTO MapArmy_Mode0 (x_axis, y_axis, CountryID, CityID, ArmamentID, Number, Action) VALUES (4000, 5000, 4, 0, 3, 100000, 0), (8400, 6480, 2, 20, 10, 1000000, 0)");
            s.Run("GUIAlliance.AllianceInvitation");
            row = s.Script<GUIListItem>().ui_goCountryListAI_main.transform.GetChild(0);
            // After the two new field armies the figure must rise by exactly 1, to two decimals,
            // and column 10 must read "21%".
            Assert.Equal(soldiers + 1, double.Parse(row.GetChild(9).GetComponent<Text>().text), 2);
            Assert.Equal("21%", row.GetChild(10).GetComponent<Text>().text);
            // Column 11 is the envoy button; confirming it and running the animation ends the
            // invitation.
            s.Run("click GUIListItem.ui_goCountryListAI_main/#0/11");
            Assert.Equal("Send an envoy? A refused country waits five years.", s.Script<GOR>().text_msgSelect.text);
            s.Run("GUIMsgSelect.ButtonTrue", "EvenPublicAnim.AnimExe");
            int invited = s.Script<GUIListItem>().iAInviteCountryID[0];
            // The outcome of an invitation is not fixed, so either joining alliance 3 or a
            // Relation of 1914 is accepted.
            Assert.True(s.Long("SELECT Alliance FROM Country_Mode0 WHERE CountryID = " + invited) == 3
                || s.Long("SELECT Relation FROM Country_Mode0 WHERE CountryID = " + invited) == 1914);
            // Countries 11 to 16 get alliances 3 to 8 (11 minus 8 is 3, 16 minus 8 is 8), so that
            // every alliance panel has members.
            s.Sql("UPDATE Country_Mode0 SET Alliance = CountryID - 8 WHERE CountryID BETWEEN 11 AND 16");
            Assert.DoesNotContain("error", s.Run("GUIAlliance.ShowAlliance"));
            Assert.All(s.Script<GUIAlliance>().goAlliances, g => Assert.True(g.activeSelf));
        }
    }

    [Fact]
    public void CountryRankingPages()
    {
        using (var s = new Session().Campaign("France"))
        {
            GUIListItem list = s.Script<GUIListItem>();
            // Ranking page 0 lists the Russian Empire first, in column 10 of the first row, on
            // page "1/9".
            s.Run("GUIListItem.ReadListContent 0");
            Assert.Equal("Russian Empire", list.ui_goCountryList_main.transform.GetChild(0).GetChild(10).GetComponent<Text>().text);
            Assert.Equal("1/9", list.text_page.text);
            // PagaChange only picks the page; PagaRefresh has to follow for the label to show
            // "2/9".
            s.Run("GUIListItem.PagaChange 2", "GUIListItem.PagaRefresh");
            Assert.Equal("2/9", list.text_page.text);
        }
    }

    [Fact]
    public void FreeingAColonyAndSettingADominionsTarget()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Luxembourg's cities go to France and its country row is deleted, so it appears as
            // option 1 among France's colonies.
            s.Sql("UPDATE Map_Mode0 SET CountryID = 2 WHERE CountryID = 32; DELETE FROM Country_Mode0 WHERE CountryID = 32");
            s.Run("GUIAlliance.CountryList");
            Assert.Equal("Luxembourg", s.Script<GUIAlliance>().dropdown_country.options[1].text);
            // Freeing it brings back country 32 with Alliance 1 and gives it back its city.
            s.Run("set GUIAlliance.dropdown_country 1", "GUIAlliance.ColoniesRenew");
            Assert.Equal(1, s.Long("SELECT Alliance FROM Country_Mode0 WHERE CountryID = 32"));
            Assert.Equal(32, s.Long("SELECT CountryID FROM Map_Mode0 WHERE CityName0 = 'Luxembourg'"));
            GUIColony c = s.Script<GUIColony>();
            s.Run("GUIColony.RegionList");
            // Algeria (75) aimed at the German Empire (10) stores EnemyRegion 10 and Policy 5.
            s.Run("set GUIColony.dropdown_country " + s.Index(c.dropdown_country, "Algeria"),
                "set GUIColony.dropdown_enemyRegion " + s.Index(c.dropdown_enemyRegion, "German Empire"), "GUIColony.SetEnemyRegion");
            Assert.Equal(10, s.Long("SELECT EnemyRegion FROM Country_Mode0 WHERE CountryID = 75"));
            Assert.Equal(5, s.Long("SELECT Policy FROM Country_Mode0 WHERE CountryID = 75"));
            // Madagascar (81) with the same enemy choice stores EnemyRegion 0.
            s.Run("set GUIColony.dropdown_country " + s.Index(c.dropdown_country, "Madagascar"), "GUIColony.SetEnemyRegion");
            Assert.Equal(0, s.Long("SELECT EnemyRegion FROM Country_Mode0 WHERE CountryID = 81"));
        }
    }

    [Fact]
    public void MilitaryCommandByArea()
    {
        using (var s = new Session().Campaign("France"))
        {
            GUIMilCommand m = s.Script<GUIMilCommand>();
            // Row 4 of the command menu covers Area 5, which holds ten French cities.
            s.Run("GUIMilCommand.IniData");
            Assert.Equal("City：10", m.text0[4].text);
            // Option 1 of the first dropdown switches recruiting on for every French city in that
            // area.
            s.Run("set GUIMilCommand.dropdown0[4] 1");
            Assert.Equal(0, s.Long("SELECT count(*) FROM Map_Mode0 WHERE CountryID = 2 AND Area = 5 AND Recruit = 0"));
            // Picking Verdun in the second dropdown makes it the concentration city and keeps it
            // as the caption.
            s.Run("set GUIMilCommand.dropdown1[4] " + s.Index(m.dropdown1[4], "Verdun"));
            Assert.Equal(1, s.Long("SELECT Concentrate FROM Map_Mode0 WHERE CityID = 20"));
            Assert.Equal("Verdun", m.dropdown1[4].captionText.text);
        }
    }

    [Fact]
    public void WorldMapByCountryAndByAlliance()
    {
        using (var s = new Session().Campaign("France"))
        {
            GUIGlobalMap g = s.Script<GUIGlobalMap>();
            // The wait lets the domain view open. Sorted by country, Russian Empire comes first.
            s.Run("GUIGlobalMap.ShowGlobalDomain", "wait 1");
            Assert.True(g.goGlobalDomain.activeSelf);
            Assert.Equal("Russian Empire", g.text_countryName[0].text);
            // DomainTypeChange 1 closes the view, and reopening it lists alliances, Triple Entente
            // first.
            s.Run("GUIGlobalMap.DomainTypeChange 1");
            Assert.False(g.goGlobalDomain.activeSelf);
            s.Run("GUIGlobalMap.ShowGlobalDomain", "wait 1");
            Assert.Equal("Triple Entente", g.text_countryName[0].text);
            // With alliances 3 to 8 in use, row 4 must carry alliance 5's Name0.
            s.Sql("UPDATE Country_Mode0 SET Alliance = CountryID - 8 WHERE CountryID BETWEEN 11 AND 16");
            Assert.DoesNotContain("error", s.Run("GUIGlobalMap.ShowGlobalDomain", "wait 1"));
            Assert.Equal(s.Scalar("SELECT Name0 FROM Alliance WHERE ID = 5"), g.text_countryName[4].text);
        }
    }

    [Fact]
    public void HistoryEventsAndTheJulyCrisis()
    {
        using (var s = new Session().Campaign("France"))
        {
            HistoryMain h = s.Script<HistoryMain>();
            // A new campaign opens with the history panel. The second page is its last, so the
            // next button hides.
            Assert.True(h.obj_EventPanel.activeSelf);
            Assert.StartsWith("1914 begins", h.text_Event.text);
            s.Run("HistoryMain.EventTextNext");
            Assert.StartsWith("Every ruler", h.text_Event.text);
            Assert.False(h.btn_EventTextNext.activeSelf);
            // ExeEven with "1914 - 07" runs the July event. It sets Policy 5 for Serbia and for
            // every member of alliance 2.
            s.Run("HistoryMain.Quit", "History1914.ExeEven 1914 - 07");
            Assert.Equal(5, s.Long("SELECT Policy FROM Country_Mode0 WHERE CountryID = 19"));
            Assert.Equal(0, s.Long("SELECT count(*) FROM Country_Mode0 WHERE Alliance = 2 AND Policy != 5"));
        }
    }

    [Fact]
    public void RewardedAdsAddMoney()
    {
        using (var s = new Session().Campaign("France"))
        {
            // The date is set to May before ending the turn, and afterwards the reward button is
            // visible.
            s.Sql("UPDATE System SET Date = '1914-05-01' WHERE ModeID = 0");
            s.Run("AIOperation.Operation", "wait 30");
            Assert.True(s.Script<GOR>().goRewardedADBtn.activeSelf);
            long money = s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2");
            // The reward is paid even though the reload after the video fails.
            GoogleMobileAds.Api.RewardBasedVideoAd.failNextLoad = true; // the reload after the video finds no ad
            Assert.Contains("> ad rewarded video rewarded", s.Run("ADUnity.ShowRewardedADBtn"));
            // The reward adds 15000 money, shows the second ad text panel and hides the button.
            Assert.Equal(money + 15000, s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2"));
            Assert.True(s.Script<GUITextGroup>().goTextPanelAD[1].activeSelf);
            Assert.False(s.Script<GOR>().goRewardedADBtn.activeSelf);
            s.Sql("UPDATE System SET Date = '1914-12-01' WHERE ModeID = 0");
            // After a December turn the reward comes through the "Finished" path, which also pays
            // 15000.
            s.Run("AIOperation.Operation", "wait 30");
            money = s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2");
            Assert.Contains("> ad rewardedVideo Finished", s.Run("ADUnity.ShowRewardedADBtn"));
            Assert.Equal(money + 15000, s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2"));
        }
    }

    [Fact]
    public void CodePadCopiesTheGameIntoObserverMode()
    {
        using (var s = new Session().Campaign("France"))
        {
            // The code pad takes six digits. The accepted code copies the game into mode 2, with
            // no player, all 86 countries and the date reset to 1914-01-01, then returns to Start.
            s.Run("CFS.ShowPassBtn", "CFS.SystemClick 1", "CFS.SystemClick 9", "CFS.SystemClick 1", "CFS.SystemClick 4", "CFS.SystemClick 0", "CFS.SystemClick 3");
            Assert.Equal("Start", s.Host.Scene);
            Assert.Equal(86, s.Long("SELECT count(*) FROM Country_Mode2"));
            Assert.Equal(0, s.Long("SELECT PlayerCountryID FROM System WHERE ModeID = 2"));
            Assert.Equal("1914-01-01", s.Scalar("SELECT Date FROM System WHERE ModeID = 2"));
        }
    }

    [Fact]
    public void MenusPanelsAndSceneMoves()
    {
        using (var s = new Session().Campaign("France"))
        {
            GOR gor = s.Script<GOR>();
            SYS sys = s.Script<SYS>();
            // GSetTrue and GSetActive show panels. MainButtomMenuGroup leaves only group 1 of the
            // five shown.
            s.Run("SYS.GSetTrue GOR.ui_msg", "SYS.GSetActive GOR.ui_gameWin", "SYS.MainButtomMenuGroup SYS.ui_mainButtomMenuGroup[1]", "SYS.MainButtomMenuChildGroup SYS.ui_mainButtomMenuChildGroup[2]");
            Assert.True(gor.ui_msg.activeSelf && gor.ui_gameWin.activeSelf);
            Assert.Equal(new[] { false, true, false, false, false }, sys.ui_mainButtomMenuGroup.Select(g => g.activeSelf));
            Assert.True(sys.ui_mainButtomMenuChildGroup[2].activeSelf);
            // The map unit is found by its value 28 in iMapUnit. Hiding it removes Paris's marker
            // until Main is loaded again.
            s.Run("SYS.GSetFalse GOR.ui_msg", "SYS.GSetFalseALL MAP.go_mapUnit[" + Array.IndexOf(s.Script<MAP>().iMapUnit, 28) + "]");
            Assert.False(gor.ui_msg.activeSelf);
            Assert.Null(Marker("14"));
            // The first MsgBtnFullColActive keeps the panel shown and the second hides it, so the
            // calls toggle.
            s.Run("SYS.GSetTrue GOR.goColFullScreen", "SYS.FullColSet 1", "SYS.MsgBtnFullColActive");
            Assert.True(gor.goColFullScreen.activeSelf);
            s.Run("SYS.MsgBtnFullColActive");
            Assert.False(gor.goColFullScreen.activeSelf);
            s.Run("SYS.LoadMain");
            Assert.Equal("Main", s.Host.Scene);
            Assert.NotNull(Marker("14"));
            // GameQuit 1 sets Host.Quit, just as the start menu's quit does.
            s.Run("SYS.GameQuit 1");
            Assert.True(s.Host.Quit);
        }
    }

    [Fact]
    public void PolygonButtonsTakeOnlyTapsInside()
    {
        using (var s = new Session().Campaign("France"))
        {
            MAP map = s.Script<MAP>();
            // A tap at 10,10 on area button 5 leaves the zoom at 2.
            s.Run("click AreaButton5 10 10");
            Assert.Equal(2f, map.iScale);
            // A tap at 200,180 moves to area 5's position and sets the zoom to 1.
            s.Run("click AreaButton5 200 180");
            Assert.Equal(8588.525f, map.fMapX);
            Assert.Equal(1f, map.iScale);
        }
    }
}
