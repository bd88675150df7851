using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the Player in a fresh save folder: commands go in as the Player takes them; the
/// screen, the scripts and the save's Data9.db and PlayerPrefs are read back.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    public Host Host { get; private set; }

    public Session(int seed = 1914, string lang = "en_US.UTF-8")
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        UnityEngine.Random.InitState(seed);
        Host = new Host(Dir, output);
    }

    // Starts the Player again on the same save folder.
    public void Restart() => Host = new Host(Dir, output);

    public string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines) Host.Run(line);
        return output.ToString().Substring(start);
    }

    public T Script<T>() where T : MonoBehaviour => Host.Script<T>();

    // The dropdown index of a country in the Start scene's lists.
    public int Index(UnityEngine.UI.Dropdown d, string name) => d.options.FindIndex(o => o.text == name);

    // A 1914 campaign (mode 0) as the named country.
    public Session Campaign(string country)
    {
        Run("IniStart.NewGame 0");
        Run("set IniStart.dropdown_country " + Index(Script<IniStart>().dropdown_country, country), "IniStart.NewData");
        Assert.True(Host.Scene == "Main", output.ToString());
        return this;
    }

    // A three-player game on one device (mode 3) with these countries in seats 1 to 3.
    public Session HotSeat(params string[] countries)
    {
        Run("IniStart.NewGame 3");
        for (int i = 0; i < 3; i++)
            Run("set IniStart.dropdown_countryHS[" + i + "] " + Index(Script<IniStart>().dropdown_countryHS[i], countries[i]));
        Run("IniStart.NewHotSeatGame");
        Assert.True(Host.Scene == "Main", output.ToString());
        return this;
    }

    public object Scalar(string sql)
    {
        using (var db = new SqliteConnection("Data Source=" + Path.Combine(Dir, "Data9.db")))
        {
            db.Open();
            SqliteCommand cmd = db.CreateCommand();
            cmd.CommandText = sql;
            return cmd.ExecuteScalar();
        }
    }

    public long Long(string sql) => Convert.ToInt64(Scalar(sql));

    public float Float(string sql) => Convert.ToSingle(Scalar(sql));

    // Sets up a game state through the game's own connection, whose open readers would lock out another.
    public void Sql(string sql) => Host.Script<ISE>().DBCN(sql);

    public void Dispose()
    {
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
