/*
 * Applies a scripted history step: when the date text is exactly "1914 - 07" (the format IniMain
 * reads from the database), it sets Policy to 5 for the listed countries and for alliances 1 and
 * 2.
 */
using UnityEngine;

public class History1914 : MonoBehaviour
{
	public GOR GOR;

	public void ExeEven(string iDate)
	{
		string text = iDate;
		if (text == "1914 - 07")
		{
			GOR.ISE.DBCN("UPDATE Country_Mode" + GOR.iGameMode + " SET Policy=5 where  CountryID = 1 or CountryID = 2 or CountryID = 3 or CountryID = 10 or CountryID = 15  or CountryID = 19  or CountryID = 33  or CountryID = 34  ");
			GOR.ISE.DBCN("UPDATE Country_Mode" + GOR.iGameMode + " SET Policy=5 where  Alliance = 1 or Alliance = 2 ");
		}
	}
}
