/*
 * Wraps one SQLite connection to Data9.db in the app's persistent data folder. DBConnection must
 * run before any other method. dbCmd0 serves writes, scalar reads and table copies. The other four
 * commands each keep their own reader, so up to four result sets can stay open at once.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class ISE : MonoBehaviour
{
    //数据库参数
    public SqliteConnection db;
    public SqliteCommand dbCmd0;
    public SqliteCommand dbCmd;
    public SqliteDataReader dbReader; //仅作为查询查询查询

    public SqliteCommand dbCmd2;
    public SqliteDataReader dbReader2; //仅作为查询查询查询

    public SqliteCommand dbCmd3;
    public SqliteDataReader dbReader3; //仅作为查询查询查询

    public SqliteCommand dbCmd4;
    public SqliteDataReader dbReader4; //仅作为查询查询查询

    public string sqlStr;
    public object sqlObj;

    public void DBConnection()
    {
        db = new SqliteConnection("Data Source=" + Application.persistentDataPath + "/Data9.db");
        db.Open();
        dbCmd0 = db.CreateCommand();
        dbCmd = db.CreateCommand();
        dbCmd2 = db.CreateCommand();
        dbCmd3 = db.CreateCommand();
        dbCmd4 = db.CreateCommand();
    }
    //table的复制
    public void DBTableCopy(string t, string ts)
    {
        // "where 1 = 0" matches no rows, so t gets ts's columns but no data.
        dbCmd0.CommandText = "create table " + t + " as select * from " + ts + " where 1 = 0";
        dbCmd0.ExecuteNonQuery();
    }
    //修改整表
    public void SqlCopy(string d, string f)
    {
        // Replaces all of d's rows with f's. SELECT * needs both tables to have the same column
        // count and order.
        dbCmd0.CommandText = " DELETE FROM " + d;
        dbCmd0.ExecuteNonQuery();
        dbCmd0.CommandText = " INSERT INTO " + d + " SELECT * FROM " + f;        
        dbCmd0.ExecuteNonQuery();
    }
    //有返回正常查询
    public void DBCR(string s)
    {
        // Reusing a slot closes its previous reader, so callers must finish reading it first. The
        // new reader stays open in dbReader for the caller.
        if (dbReader != null) dbReader.Close();
        dbCmd.CommandText = s;
        dbReader = dbCmd.ExecuteReader();
    }

    public void DBCR2(string s)
    {
        if (dbReader2 != null) dbReader2.Close();
        dbCmd2.CommandText = s;
        dbReader2 = dbCmd2.ExecuteReader();
    }

    public void DBCR3(string s)
    {
        if (dbReader3 != null) dbReader3.Close();
        dbCmd3.CommandText = s;
        dbReader3 = dbCmd3.ExecuteReader();
    }

    public void DBCR4(string s)
    {
        if (dbReader4 != null) dbReader4.Close();
        dbCmd4.CommandText = s;
        dbReader4 = dbCmd4.ExecuteReader();
    }
    //没返回正常查询
    public void DBCN(string s)
    {
        dbCmd0.CommandText = s;
        dbCmd0.ExecuteNonQuery();
    }
    //取第一个字段的值
    public void DBCS(string s)
    {
        dbCmd0.CommandText = s;
        // The first column of the first row stays in sqlObj until the next DBCS call. CFS reads it
        // right after calling this.
        sqlObj = dbCmd0.ExecuteScalar();
    }
}
