/*
 * Rule tests that drive the game through Session, a Player run in a fresh temporary save folder
 * with a seeded random generator. A test starts a 1914 campaign or a three-seat hot-seat game,
 * edits the save through the game's own connection with Sql, and issues the Player's commands with
 * Run. It then checks Data9.db rows, script fields, on-screen text and PlayerPrefs. PlayerPrefs is
 * shared between runs, and Session's assembly attribute turns off parallel test runs. A few tests
 * skip Session and call component methods directly on bare GameObjects.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and refusals the jobs rest on (France is country 2, Luxembourg country 32
/// with its one city 211).
/// </summary>
public class RuleTests
{
    [Fact]
    public void TextRulesReverseArabicAndPersianAndAbbreviateServices()
    {
        // The component is added to a bare GameObject with no scene or save behind it, so these
        // calls need only their arguments.
        SYS sys = new GameObject().AddComponent<SYS>();
        // Language index 7, the one the reversed-name test sets on IniStart.dropdown_language,
        // reverses the text. Index 0 returns it unchanged.
        Assert.Equal("cba", sys.GetReversal(7, "abc"));
        Assert.Equal("abc", sys.GetReversal(0, "abc"));
        // The names map to the letters in order. Cavalry has no letter and gives an empty string.
        Assert.Equal(new[] { "A", "R", "F", "N", "S", "T", "" },
            new[] { "Army", "Armor", "Fighter", "Warship", "Submarine", "Transport", "Cavalry" }.Select(sys.sGetSer));
    }

    [Fact]
    public void GdpSharesMapToGrowthStepsAndUnlistedSharesGiveNothing()
    {
        // Shares go up in steps of ten. From 0 to 40 the step is share/10 − 1, so 30 gives 2. 50
        // is outside the table and gives 0 in both AI scripts and an empty string in the GUI.
        int[] shares = { 0, 10, 20, 30, 40, 50 };
        Assert.Equal(new[] { -1, 0, 1, 2, 3, 0 }, shares.Select(new GameObject().AddComponent<AIOperation>().GDPadd));
        Assert.Equal(new[] { -1, 0, 1, 2, 3, 0 }, shares.Select(new GameObject().AddComponent<AIWar>().GDPadd));
        // This is the same table as signed text, where a zero step still shows "+0".
        Assert.Equal(new[] { "-1", "+0", "+1", "+2", "+3", "" }, shares.Select(new GameObject().AddComponent<GUIPolicy>().RatioConvertToAdd));
    }

    [Fact]
    public void ACountryThatLosesItsLastCityToThePlayerIsRemoved()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Luxembourg's only city is left with a single army unit and nothing else, so the
            // attack on it succeeds.
            s.Sql("UPDATE Map_Mode0 SET Army = 1, Armor = 0, Fighter = 0, Warship = 0, Submarine = 0 WHERE CityID = 211");
            // The Player selects army A1, clicks city 211 and then runs GUIArmyAct.ExeClick, in
            // that order.
            s.Run("click A1", "click 211", "GUIArmyAct.ExeClick");
            Assert.Equal("The city is taken!", s.Script<GOR>().text_msg.text);
            Assert.Equal(2, s.Long("SELECT CountryID FROM Map_Mode0 WHERE CityID = 211"));
            // Once Luxembourg holds no city, its Country_Mode0 row is gone.
            Assert.Equal(0, s.Long("SELECT count(*) FROM Country_Mode0 WHERE CountryID = 32"));
        }
    }

    [Fact]
    public void AHotSeatCountryThatLosesItsLastCityInTheAiTurnLeavesItsSeat()
    {
        using (var s = new Session())
        {
            s.HotSeat("France", "German Empire", "Serbia");
            // The attacker is the lowest-numbered country that holds none of the three seats (2,
            // 10 and 19).
            long ai = s.Long("SELECT min(CountryID) FROM Country_Mode3 WHERE CountryID NOT IN (2, 10, 19)");
            long city = s.Long("SELECT min(CityID) FROM Map_Mode3 WHERE CountryID = 19");
            // Serbia keeps only its lowest city, which is stripped of troops and recruits. Its
            // other cities go to the attacker, which gets Policy 5, that city as Enemy1, and a
            // 1000-strong army placed 10 units off it on each axis.
            s.Sql("UPDATE Map_Mode3 SET CountryID = " + ai + " WHERE CountryID = 19 AND CityID != " + city +
                "; UPDATE Map_Mode3 SET Army = 0, Armor = 0, Fighter = 0, Warship = 0, Submarine = 0, Recruit = 0 WHERE CityID = " + city +
                "; UPDATE Country_Mode3 SET Policy = 5, Enemy1 = " + city + " WHERE CountryID = " + ai +
                "; INSERT INTO MapArmy_Mode3 (x_axis, y_axis, CountryID, CityID, ArmamentID, Number, Action) SELECT x_axis + 10, y_axis + 10, " + ai + ", CityID, 1, 1000, 0 FROM Map_Mode3 WHERE CityID = " + city);
            // The three Operation calls hand the turn on past the three seats, as in the
            // turn-order test below. The wait lets the AI turn play out.
            s.Run("AIOperation.Operation", "AIOperation.Operation", "AIOperation.Operation", "wait 30");
            Assert.Equal(0, s.Long("SELECT count(*) FROM Country_Mode3 WHERE CountryID = 19"));
            // The default of −1 makes the check fail if the key was never written. It passes only
            // if the seat's key was set to 0.
            Assert.Equal(0, PlayerPrefs.GetInt("PlayerCountryID3", -1));
        }
    }

    [Fact]
    public void GameIsLostWithoutThePlayersCountryAndWonWhenOnlyAlliesAreLeft()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Deleting the player's own country row is enough for one turn to end the game.
            s.Sql("DELETE FROM Country_Mode0 WHERE CountryID = 2");
            s.Run("AIOperation.Operation");
            Assert.True(s.Script<GOR>().ui_gameOver.activeSelf);
            Assert.False(s.Script<GOR>().ui_msgPolicyInfo.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("PlayerCountryID0", -1));
        }
        using (var s = new Session().Campaign("France"))
        {
            // Only countries with Alliance 1 remain, so the turn should report a win and not a
            // loss.
            s.Sql("DELETE FROM Country_Mode0 WHERE Alliance != 1");
            s.Run("AIOperation.Operation");
            Assert.True(s.Script<GOR>().ui_gameWin.activeSelf);
            Assert.False(s.Script<GOR>().ui_gameOver.activeSelf);
        }
    }

    [Fact]
    public void IncomeStopsAtTheMoneyCapGrowthAtAThousandAndTroopsAreClamped()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Money starts at the cap. City 20 starts at 1000 industry and city 14 at 999 with a
            // negative army, so each limit is met in one turn.
            s.Sql("UPDATE Country_Mode0 SET Money = 1000000000 WHERE CountryID = 2; UPDATE Map_Mode0 SET Industry = 1000 WHERE CityID = 20; UPDATE Map_Mode0 SET Industry = 999, Army = -5 WHERE CityID = 14");
            s.Run("AIOperation.Operation", "wait 30");
            Assert.Equal(1000000000, s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2"));
            Assert.Equal(1000, s.Long("SELECT Industry FROM Map_Mode0 WHERE CityID = 20"));
            // City 14 grows from 999 but stops at 1000 and does not overshoot.
            Assert.Equal(1000, s.Long("SELECT Industry FROM Map_Mode0 WHERE CityID = 14"));
            // The army count of −5 is clamped up to 0.
            Assert.Equal(0, s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 14"));
        }
    }

    [Fact]
    public void DoubleClicksOutOfRangeTooCloseOrOffTheArmysTerrainAreRefused()
    {
        using (var s = new Session().Campaign("France"))
        {
            // The same GOR instance is read after each step, so its fields reflect the latest
            // refusal.
            GOR gor = s.Script<GOR>();
            // With A1 selected, this point lies beyond its reach.
            s.Run("click A1", "dblclick 8728.7 6506.75");
            Assert.Equal("Out of range.", gor.text_msg.text);
            Assert.False(gor.btn_actEditDBlclickTrue.activeSelf);
            // This point is in range but sits too close to a city or an army.
            s.Run("dblclick 8440 6530");
            Assert.Equal("Too close to a city or an army.", gor.text_msg.text);
            Assert.False(gor.btn_actEditDBlclickTrue.activeSelf);
            // Edit mode is quit first. City 19 is then selected with transport row 0 ticked, its
            // move range is shown, and the target point is one that land troops cannot enter.
            s.Run("MAP.ActEditQuit", "click 19", "GUIMapBuild.ToggleArmyTransportAdd 0", "GUIMapBuild.CityArmyMoveRangeRaderShow", "dblclick 7930 6501.7");
            Assert.Equal("Land troops cannot go there.", gor.text_msg.text);
            Assert.False(gor.btn_actEditDBlclickTrue.activeSelf);
        }
    }

    [Fact]
    public void EnemyArmiesOutOfRangeAndAlliedArmiesCannotBeAttacked()
    {
        using (var s = new Session().Campaign("France"))
        {
            s.Run("click A1", "click A5");
            Assert.Equal("Out of range.", s.Script<GOR>().text_msg.text);
            // A refused target leaves the action type at 0.
            Assert.Equal(0, s.Script<GOR>().iArmyActType);
            // Army 7 is moved close to A1, so the next refusal comes from the alliance and not
            // from range. The map is rebuilt after the edit.
            s.Sql("UPDATE MapArmy_Mode0 SET x_axis = 8470, y_axis = 6560 WHERE ID = 7");
            s.Run("MAP.ActEditQuit", "MAP.ReBuildMap", "click A1", "click A7");
            Assert.Equal(0, s.Script<GOR>().iArmyActType);
            Assert.False(s.Script<GOR>().btn_actEditClickTrue.activeSelf);
        }
    }

    [Fact]
    public void TransportsCarrySeveralWeaponsAndKeepTheCargo()
    {
        using (var s = new Session().Campaign("France"))
        {
            // City 20's army and armour are read beforehand so the amounts carried can be checked
            // against them.
            long army = s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 20"), armor = s.Long("SELECT Armor FROM Map_Mode0 WHERE CityID = 20");
            s.Run("click 20", "GUIMapBuild.ToggleArmyTransportAdd 0", "GUIMapBuild.ToggleArmyTransportAdd 1",
                "set GUIMapBuild.slider_TransportArmamet[0] 500", "set GUIMapBuild.slider_TransportArmamet[1] 100");
            // The total is 500 + 100. The label's colon is full-width and must match exactly.
            Assert.Equal("Total：600", s.Script<GUIMapBuild>().text_TransportTotalNumber.text);
            s.Run("GUIMapBuild.CityArmyTransportRangeRaderShow", "dblclick 8400 6480", "GUIArmyAct.ExeDblclick");
            // One new army row of 600 holds both loads: cargo slot 0 has 500 of ID 3 and slot 1
            // has 100 of ID 10.
            Assert.Equal(1, s.Long("SELECT count(*) FROM MapArmy_Mode0 WHERE ArmamentID = 26 AND Number = 600 AND TID0 = 3 AND TNum0 = 500 AND TID1 = 10 AND TNum1 = 100"));
            // The city loses exactly the amounts loaded.
            Assert.Equal(army - 500, s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 20"));
            Assert.Equal(armor - 100, s.Long("SELECT Armor FROM Map_Mode0 WHERE CityID = 20"));
            // In another city, the two weapons unticked and ticked again: the armour row starts at
            // that city's 100, the value its slider still held.
            s.Sql("UPDATE Map_Mode0 SET Armor = 100 WHERE CityID = 19");
            // The toggles untick row 1, untick row 0, then tick row 0 and tick row 1 again.
            s.Run("click 19", "GUIMapBuild.ToggleArmyTransportAdd 1", "GUIMapBuild.ToggleArmyTransportAdd 0", "GUIMapBuild.ToggleArmyTransportAdd 0", "GUIMapBuild.ToggleArmyTransportAdd 1");
            // The total is city 19's full army plus the 100 the armour slider kept.
            Assert.Equal("Total：" + (s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 19") + 100), s.Script<GUIMapBuild>().text_TransportTotalNumber.text);
        }
    }

    [Fact]
    public void TheAiTakesACityWithItsSurvivorsAloneAndDropsATargetItHolds()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Ten Dutch militia (and one far away) against Luxembourg's one cavalry; Spain sent against its own city.
            s.Sql("UPDATE Map_Mode0 SET Army = 0, Armor = 1, Fighter = 0, Warship = 0, Submarine = 0, Recruit = 0 WHERE CityID = 211" +
                "; UPDATE Country_Mode0 SET Policy = 5, Enemy1 = 211 WHERE CountryID = 9" +
                "; INSERT INTO MapArmy_Mode0 (x_axis, y_axis, CountryID, CityID, ArmamentID, Number, Action) SELECT x_axis + 10, y_axis + 10, 9, 211, 1, 10, 0 FROM Map_Mode0 WHERE CityID = 211" +
                "; INSERT INTO MapArmy_Mode0 (x_axis, y_axis, CountryID, CityID, ArmamentID, Number, Action) VALUES (13000, 4000, 9, 0, 1, 1, 0)" +
                "; UPDATE Country_Mode0 SET Policy = 5, Enemy2 = (SELECT min(CityID) FROM Map_Mode0 WHERE CountryID = 7) WHERE CountryID = 7");
            // One AI turn is played, and the wait lets the battle and the move into the city
            // finish.
            s.Run("AIOperation.Operation", "wait 30");
            Assert.Equal(9, s.Long("SELECT CountryID FROM Map_Mode0 WHERE CityID = 211"));
            Assert.Equal(0, s.Long("SELECT Armor FROM Map_Mode0 WHERE CityID = 211"));
            // At most nine of the ten troops enter the city. The far-off single unit is not
            // counted in.
            Assert.InRange(s.Long("SELECT Army FROM Map_Mode0 WHERE CityID = 211"), 0, 9);
            long target = s.Long("SELECT Enemy1 FROM Country_Mode0 WHERE CountryID = 7");
            // Spain's new target is set and is not one of its own cities.
            Assert.True(target != 0 && s.Long("SELECT CountryID FROM Map_Mode0 WHERE CityID = " + target) != 7);
        }
    }

    [Fact]
    public void NamesShownReversedFindTheirCityAndCountryAgain()
    {
        using (var s = new Session())
        {
            // The language is set before the campaign starts, so every name in the lists is shown
            // reversed and is looked up in that form.
            s.Run("set IniStart.dropdown_language 7");
            s.Campaign("ecnarF");
            GUIMilCommand m = s.Script<GUIMilCommand>();
            // IniData fills the dropdowns that Index then searches.
            s.Run("GUIMilCommand.IniData");
            s.Run("set GUIMilCommand.dropdown1[4] " + s.Index(m.dropdown1[4], "nudreV"));
            // Picking a reversed city name still lands on city 20.
            Assert.Equal(1, s.Long("SELECT Concentrate FROM Map_Mode0 WHERE CityID = 20"));
            GUIColony c = s.Script<GUIColony>();
            // RegionList fills the country and region lists before they are searched.
            s.Run("GUIColony.RegionList");
            s.Run("set GUIColony.dropdown_country " + s.Index(c.dropdown_country, "aireglA"),
                "set GUIColony.dropdown_enemyRegion " + s.Index(c.dropdown_enemyRegion, "eripmE namreG"), "GUIColony.SetEnemyRegion");
            // Both reversed names resolve: country 75 gets enemy region 10.
            Assert.Equal(10, s.Long("SELECT EnemyRegion FROM Country_Mode0 WHERE CountryID = 75"));
        }
    }

    [Fact]
    public void ChosenCountriesThatDrawNoCityGetTheFallbackCities()
    {
        // The seed fixes the random draw of cities. The check is that the fallback city goes to
        // the chosen country.
        using (var s = new Session(0))
        {
            s.Run("IniStart.NewGame 1");
            s.Run("set IniStart.dropdown_country " + s.Index(s.Script<IniStart>().dropdown_country, "Luxembourg"), "IniStart.NewData");
            // City 271 is Luxembourg's in mode 1.
            Assert.Equal(32, s.Long("SELECT CountryID FROM Map_Mode1 WHERE CityID = 271"));
        }
        using (var s = new Session(120))
        {
            s.HotSeat("France", "German Empire", "Serbia");
            // With seed 120, city 97 goes to Serbia in the hot-seat save.
            Assert.Equal(19, s.Long("SELECT CountryID FROM Map_Mode3 WHERE CityID = 97"));
        }
    }

    [Fact]
    public void HotSeatTurnsPassFromSeatToSeatThenToTheAi()
    {
        using (var s = new Session())
        {
            // The first Operation passes the turn from seat 1 (France) to seat 2, the German
            // Empire (10), and shows its name.
            s.HotSeat("France", "German Empire", "Serbia").Run("AIOperation.Operation");
            Assert.Equal(10, s.Script<GOR>().iPlayerCountryID[0]);
            Assert.Equal("German Empire", s.Script<IniMain>().text_hotSeatPlayerCountryName.text);
            s.Run("AIOperation.Operation");
            Assert.Equal(19, s.Script<GOR>().iPlayerCountryID[0]);
            // After seat 3 the AI plays. When the wait ends, the turn is back with France and the
            // date reads 1914-02-01.
            s.Run("AIOperation.Operation", "wait 30");
            Assert.Equal(2, s.Script<GOR>().iPlayerCountryID[0]);
            Assert.Equal("1914-02-01", s.Scalar("SELECT Date FROM System WHERE ModeID = 3"));
        }
    }

    [Fact]
    public void TheWeeklyAdRemovalRunsOutAfterSevenDays()
    {
        using (var s = new Session())
        {
            // Status 2 with a purchase time two days old should keep the weekly panel.
            PlayerPrefs.SetInt("ADStatus", 2);
            PlayerPrefs.SetString("ADBuyeDateTime", DateTime.Now.AddDays(-2).ToString());
            // Restart starts the Player again on the same folder, so the start-up check reads the
            // prefs set above.
            s.Restart();
            Assert.True(s.Script<IniStart>().ui_ADBuyedWeek.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("ADStatus", 0));
            PlayerPrefs.SetString("ADBuyeDateTime", DateTime.Now.AddDays(-8).ToString());
            s.Restart();
            Assert.False(s.Script<IniStart>().ui_ADBuyedWeek.activeSelf);
            // After eight days the panel is hidden and the status is reset. The default of 2 makes
            // a missing key fail the check.
            Assert.Equal(0, PlayerPrefs.GetInt("ADStatus", 2));
        }
    }

    [Fact]
    public void ARewardedAdThatFailsStillPaysTheSmallerSumAndASkippedOneNothing()
    {
        using (var s = new Session().Campaign("France"))
        {
            // Starting in December lets the turn reach the point where the rewarded ad is offered.
            s.Sql("UPDATE System SET Date = '1914-12-01' WHERE ModeID = 0");
            s.Run("AIOperation.Operation", "wait 30");
            // Money is read after the turn's income, so each later check compares only ad rewards.
            long money = s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2");
            UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Skipped;
            s.Run("ADUnity.ShowRewardedADBtn");
            // A skipped ad pays nothing.
            Assert.Equal(money, s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2"));
            UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Failed;
            s.Run("ADUnity.ShowRewardedADBtn");
            // A failed ad still pays 1000.
            Assert.Equal(money + 1000, s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2"));
            GoogleMobileAds.Api.RewardBasedVideoAd.failNext = true;
            s.Run("ADGoogle.ShowRewardAD", "wait 0");
            // A failed Google rewarded video also pays 1000 and opens the first AD text panel.
            Assert.Equal(money + 2000, s.Long("SELECT Money FROM Country_Mode0 WHERE CountryID = 2"));
            Assert.True(s.Script<GUITextGroup>().goTextPanelAD[0].activeSelf);
        }
    }

    [Fact]
    public void TheMonthAdvancesAcrossTheYearAndAdsComeInTheirMonths()
    {
        using (var s = new Session().Campaign("France"))
        {
            s.Sql("UPDATE System SET Date = '1914-12-01' WHERE ModeID = 0");
            s.Run("AIOperation.Operation", "wait 30");
            // The turn rolls December into January of the next year.
            Assert.Equal("1915-01-01", s.Scalar("SELECT Date FROM System WHERE ModeID = 0"));
            Assert.Equal("1915 - 01", s.Script<GOR>().text_playerDate.text);
            Assert.True(s.Script<GOR>().goRewardedADBtn.activeSelf);
            s.Sql("UPDATE System SET Date = '1915-03-01' WHERE ModeID = 0");
            // Run returns only the output written during these commands, so the March turn itself
            // must log the finished ad video.
            Assert.Contains("> ad video Finished", s.Run("AIOperation.Operation", "wait 30"));
        }
    }
}
