/*
 * Handles a confirm dialog's accept button; the caller sets e, str and the matching argument field
 * before ButtonTrue runs. For e 1 it runs the statement in str and refreshes the armament screens,
 * and for e 2 it runs str and applies an alliance to the player and its dominions.
 */
using UnityEngine;

public class GUIMsgSelect : MonoBehaviour
{
	public GOR GOR;

	public GUIArmament GUIArmament;
	
	/// <summary>
	/// Any e other than 1, 2 or 3 makes ButtonTrue do nothing.
	/// </summary>
	public int e;
	public string str;
	public int iBuyServices;
	public int iAlliance;
	
	public void ButtonTrue()
	{
		switch(e)
		{
			case 1:
				BuyArmysUpdate(iBuyServices);
				break;
			case 2:
				AllianceJoinUpdate(iAlliance);
				break;
			case 3://劇情戰鬥
				GOR.EvenPublicAnim.iType=0;
				GOR.LoadingSlider.SetActive(true);
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// The parameter is not read; the statement executed is whatever str holds.
	/// </summary>
	public void BuyArmysUpdate(int iBuyServices)
	{
		string s=str;//V1.87 防卡
		GOR.ISE.DBCN(s);//寫入資料庫
		
		GOR.text_msg.text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.ArmyBuyOK[GOR.iL]);
		GOR.ui_msg.SetActive(true);
		GOR.goColFullScreen.SetActive(true);
		GOR.IniMain.IniDataPlay();
		GUIArmament.IniData();
		GUIArmament.SelectArmamaentData(GUIArmament.iSID);
	}
	
	public void	AllianceJoinUpdate(int iAlliance)
	{
		GOR.ISE.DBCN(str);
		GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Alliance="+iAlliance+" where CountryID ="+GOR.iPlayerCountryID[0]);
		// Countries whose Dominions equals the player's country get the same Alliance value on
		// their map rows.
		GOR.ISE.DBCR("SELECT CountryID FROM Country_Mode"+GOR.iGameMode+" where Dominions = "+GOR.iPlayerCountryID[0]);
		while(GOR.ISE.dbReader.Read()){
			int iCountryID=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
			GOR.ISE.DBCN("UPDATE Map_Mode"+GOR.iGameMode+" SET Alliance="+iAlliance+" where CountryID ="+iCountryID);
		}

		// Leaving an alliance (iAlliance 0) costs one credit, written both in memory and to
		// PlayerPrefs under a key suffixed with iHotSeatIDNum. For example, a credit of 5 becomes
		// 4 in both places.
		int iPlayerCreditTemp=GOR.iPlayerCredit[0];
		if(iAlliance==0)
		{
			GOR.img_playerAllianceFlag.gameObject.SetActive(false);
			GOR.text_msg.text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.AllianceQuit[GOR.iL]);
			GOR.iPlayerCredit[0]=GOR.iPlayerCredit[0]-1;
			PlayerPrefs.SetInt("PlayerCredit"+GOR.iHotSeatIDNum,(iPlayerCreditTemp-1));
        }
		else
		{
			GOR.img_playerAllianceFlag.gameObject.SetActive(true);
			GOR.text_msg.text=GOR.SYS.GetReversal(GOR.iL,GOR.LangSystem.AllianceJoinSuccess[GOR.iL]);
			GOR.img_playerAllianceFlag.sprite=GOR.img_allianceFlag[iAlliance];
        }
		GOR.ui_msg.SetActive(true);
		GOR.goColFullScreen.SetActive(true);

	}
}
