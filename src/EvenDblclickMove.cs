/*
 * Turns a double click on the map into a previewed army position and checks it in stages. OnGUI
 * chooses the reference point by map mode. ArmyShow converts the mouse to map units, enforces the
 * range limit across the horizontal wrap, places a pooled icon on the tile under the point and
 * stores the point in GOR before calling LandCheck. LandCheck matches the terrain to the army's
 * service and then calls ReCheck, which rejects spots near a city or another army. Each rejection
 * hides the preview and shows a localized message.
 */
using System;
using System.Globalization;
using UnityEngine;

public class EvenDblclickMove : MonoBehaviour
{
	public GOR GOR;

	/// <summary>
	/// Pool slot taken in ArmyShow; LandCheck restyles that same icon through it.
	/// </summary>
	public int ipool;

	private void OnGUI()
	{
		Event current = Event.current;
		if (current.isMouse && current.clickCount == 2)
		{
			if (this.GOR.goNewArmy != null)
			{
				this.GOR.goNewArmy.SetActive(value: false);
			}
			// Modes 1 and 2 measure range from the selected city or army; other modes only hide
			// the old preview.
			switch (this.GOR.iMapMode)
			{
			case 1:
				this.ArmyShow(this.GOR.vSelectCity);
				break;
			case 2:
				this.ArmyShow(this.GOR.vSelectArmy);
				break;
			}
		}
	}

	public void ArmyShow(Vector3 vSelectObject)
	{
		Vector3 vMapPos = new Vector3(this.GOR.MAP.fMapX, this.GOR.MAP.fMapY, 0f);
		Vector3 vWorldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The offset in map units is the world offset times 100/iScale: mouse world x 2, iScale 1
		// and fMapX 8000 give target x 8200.
		Vector3 vOffset = new Vector3(vWorldMouse.x * 100f / this.GOR.MAP.iScale, vWorldMouse.y * 100f / this.GOR.MAP.iScale, 0f);
		Vector3 vTarget = vMapPos + vOffset;
		// The map repeats every 16384 units horizontally, so copies one width to the left and
		// right are also measured. The move is refused only if all three, divided by 100, exceed
		// fRadeRange.
		Vector3 vTargetLeft = new Vector3(vTarget.x - 16384f, vTarget.y, 0f);
		Vector3 vTargetRight = new Vector3(vTarget.x + 16384f, vTarget.y, 0f);
		float fDist = Vector3.Distance(vTarget, vSelectObject) / 100f;
		float fDistLeft = Vector3.Distance(vTargetLeft, vSelectObject) / 100f;
		float fDistRight = Vector3.Distance(vTargetRight, vSelectObject) / 100f;
		if (!(fDist <= this.GOR.fRadeRange) && !(fDistLeft <= this.GOR.fRadeRange) && !(fDistRight <= this.GOR.fRadeRange))
		{
			this.GOR.btn_actEditDBlclickTrue.SetActive(value: false);
			this.GOR.text_msg.text = this.GOR.SYS.GetReversal(this.GOR.iL, this.GOR.LangSystem.ArmyMNoWay[this.GOR.iL]);
			this.GOR.ui_msg.SetActive(value: true);
			this.GOR.goColFullScreen.SetActive(value: false);
			return;
		}
		// Folds x into 0..16384 (for example -100 becomes 16284) before the tile lookup.
		if (vTarget.x < 0f)
		{
			vTarget.x += 16384f;
		}
		else if (vTarget.x > 16384f)
		{
			vTarget.x -= 16384f;
		}
		// Tiles are 2048 units square, 8 per row, so (5000, 3000) gives 2 + 1*8 = 10. The loop
		// then swaps that tile number for the iMapUnit slot holding it.
		int iUnit = (int)(vTarget.x / 2048f) + (int)(vTarget.y / 2048f) * 8;
		for (int i = 0; i < 4; i++)
		{
			if (this.GOR.MAP.iMapUnit[i] == iUnit)
			{
				iUnit = i;
				break;
			}
		}
		// Tile 10 is row 1, column 2, with centre (5120, 3072), so the point above sits at local
		// (-1.2, -0.72) after dividing by 100.
		int iUnitRow = this.GOR.MAP.iMapUnit[iUnit] / 8;
		Vector3 vUnitCenter = new Vector3((this.GOR.MAP.iMapUnit[iUnit] - iUnitRow * 8) * 2048f + 1024f, iUnitRow * 2048f + 1024f, 0f);
		Vector3 vLocal = vTarget - vUnitCenter;
		this.GOR.POL.iSetPoolType = 1;
		this.ipool = this.GOR.POL.iGetPoolNum(this.GOR.POL.poolArmyIcon, this.GOR.pre_spriteArmy);
		this.GOR.POL.poolArmyFlagSpriteR[this.ipool].sprite = this.GOR.img_allFlag[this.GOR.iPlayerCountryID[0]];
		this.GOR.POL.poolArmyDotSpriteR[this.ipool].color = new Color(1f, 1f, 1f, 1f);
		this.GOR.POL.poolArmyNaneSpriteR[this.ipool].text = this.GOR.SYS.sGetSer(this.GOR.sSelectArmyServices) + this.GOR.iSelectArmyNum + "\n" + this.GOR.CFR.sArmsLevelSymbol[this.GOR.iSelectArmyLv];
		this.GOR.POL.poolArmyArmamentSpriteR[this.ipool].sprite = this.GOR.img_armament[this.GOR.iSelectArmamentID];
		this.GOR.goNewArmy = this.GOR.POL.poolArmyIcon[this.ipool];
		this.GOR.goNewArmy.transform.SetParent(this.GOR.MAP.go_mapUnit[iUnit].transform);
		this.GOR.goNewArmy.transform.localRotation = Quaternion.identity;
		this.GOR.goNewArmy.transform.localPosition = new Vector3(vLocal.x / 100f, vLocal.y / 100f, 0f);
		this.GOR.goNewArmy.transform.localScale = new Vector3(1f, 1f, 1f);
		this.GOR.goNewArmy.name = "Over";
		this.GOR.fSelectXaxis = vTarget.x;
		this.GOR.fSelectYaxis = vTarget.y;
		this.GOR.btn_actEditClickTrue.SetActive(value: false);
		this.LandCheck(vTarget);
	}

	public void LandCheck(Vector3 vArmyPos)
	{
		// One texel covers 20 map units: x 8200 reads column 410.
		int x = (int)(vArmyPos.x * 0.05);
		int y = (int)(vArmyPos.y * 0.05);
		Color pixel = this.GOR.mapTopographic.GetPixel(x, y);
		// Water (blue rounding to 1) is tested first, so a texel that is also green counts as
		// water. Transport, Fighter, Warship and Submarine may end there.
		if (Math.Round(pixel.b) == 1.0 && (this.GOR.sSelectArmyServices == "Transport" || this.GOR.sSelectArmyServices == "Fighter" || this.GOR.sSelectArmyServices == "Warship" || this.GOR.sSelectArmyServices == "Submarine"))
		{
			// Mode 2 keeps the army's level, so a level 1 Transport is refused on water.
			if (this.GOR.iMapMode == 2)
			{
				if (this.GOR.iSelectArmyLv == 1 && this.GOR.sSelectArmyServices == "Transport")
				{
					if (this.GOR.goNewArmy != null)
					{
						this.GOR.goNewArmy.SetActive(value: false);
					}
					this.GOR.btn_actEditDBlclickTrue.SetActive(value: false);
					this.GOR.goColFullScreen.SetActive(value: false);
					this.GOR.text_msg.text = this.GOR.SYS.GetReversal(this.GOR.iL, this.GOR.LangSystem.ArmysMoveNoLand[this.GOR.iL]);
					this.GOR.ui_msg.SetActive(value: true);
				}
				else
				{
					this.ReCheck();
				}
			}
			else
			{
				// In any other mode a Transport becomes armament 27, level 2, and its pooled icon
				// and label are refreshed through ipool.
				if (this.GOR.sSelectArmyServices == "Transport")
				{
					this.GOR.iSelectArmamentID = 27;
					this.GOR.iSelectArmyLv = 2;
					this.GOR.POL.poolArmyArmamentSpriteR[this.ipool].sprite = this.GOR.img_armament[27];
					this.GOR.POL.poolArmyNaneSpriteR[this.ipool].text = this.GOR.SYS.sGetSer(this.GOR.sSelectArmyServices) + this.GOR.iSelectArmyNum + "\n" + this.GOR.CFR.sArmsLevelSymbol[this.GOR.iSelectArmyLv];
				}
				this.ReCheck();
			}
		}
		else if (Math.Round(pixel.g) == 1.0 && (this.GOR.sSelectArmyServices == "Transport" || this.GOR.sSelectArmyServices == "Fighter" || this.GOR.sSelectArmyServices == "Army" || this.GOR.sSelectArmyServices == "Armor"))
		{
			// Land (green) mirrors water for Transport, Fighter, Army and Armor: in mode 2 a level
			// 2 Transport is refused, otherwise a Transport becomes armament 26, level 1.
			if (this.GOR.iMapMode == 2)
			{
				if (this.GOR.iSelectArmyLv == 2 && this.GOR.sSelectArmyServices == "Transport")
				{
					if (this.GOR.goNewArmy != null)
					{
						this.GOR.goNewArmy.SetActive(value: false);
					}
					this.GOR.btn_actEditDBlclickTrue.SetActive(value: false);
					this.GOR.goColFullScreen.SetActive(value: false);
					this.GOR.text_msg.text = this.GOR.SYS.GetReversal(this.GOR.iL, this.GOR.LangSystem.NavyMoveNoSea[this.GOR.iL]);
					this.GOR.ui_msg.SetActive(value: true);
				}
				else
				{
					this.ReCheck();
				}
				return;
			}
			if (this.GOR.sSelectArmyServices == "Transport")
			{
				this.GOR.iSelectArmamentID = 26;
				this.GOR.iSelectArmyLv = 1;
				this.GOR.POL.poolArmyArmamentSpriteR[this.ipool].sprite = this.GOR.img_armament[26];
				this.GOR.POL.poolArmyNaneSpriteR[this.ipool].text = this.GOR.SYS.sGetSer(this.GOR.sSelectArmyServices) + this.GOR.iSelectArmyNum + "\n" + this.GOR.CFR.sArmsLevelSymbol[this.GOR.iSelectArmyLv];
			}
			this.ReCheck();
		}
		else
		{
			// Army and Armor refused here get the no-land message; every other service gets the
			// no-sea one.
			if (this.GOR.goNewArmy != null)
			{
				this.GOR.goNewArmy.SetActive(value: false);
			}
			this.GOR.btn_actEditDBlclickTrue.SetActive(value: false);
			this.GOR.goColFullScreen.SetActive(value: false);
			if (this.GOR.sSelectArmyServices == "Army" || this.GOR.sSelectArmyServices == "Armor")
			{
				this.GOR.text_msg.text = this.GOR.SYS.GetReversal(this.GOR.iL, this.GOR.LangSystem.ArmysMoveNoLand[this.GOR.iL]);
			}
			else
			{
				this.GOR.text_msg.text = this.GOR.SYS.GetReversal(this.GOR.iL, this.GOR.LangSystem.NavyMoveNoSea[this.GOR.iL]);
			}
			this.GOR.ui_msg.SetActive(value: true);
		}
	}

	public void ReCheck()
	{
		// Invariant culture keeps '.' as the decimal separator in the SQL text on any locale.
		string fMaxX = (this.GOR.fSelectXaxis + 20f).ToString(CultureInfo.InvariantCulture);
		string fMinX = (this.GOR.fSelectXaxis - 20f).ToString(CultureInfo.InvariantCulture);
		string fMaxY = (this.GOR.fSelectYaxis + 20f).ToString(CultureInfo.InvariantCulture);
		string fMinY = (this.GOR.fSelectYaxis - 20f).ToString(CultureInfo.InvariantCulture);
		// A city in Map_Mode or an army in MapArmy_Mode strictly within 20 units of the stored
		// point, on both axes, rejects the spot.
		this.GOR.ISE.DBCR("SELECT x_axis FROM Map_Mode" + this.GOR.iGameMode + " Where " + fMaxX + ">x_axis and x_axis>" + fMinX + " and " + fMaxY + ">y_axis and y_axis>" + fMinY + " limit 1");
		this.GOR.ISE.DBCR2("SELECT x_axis FROM MapArmy_Mode" + this.GOR.iGameMode + " Where " + fMaxX + ">x_axis and x_axis>" + fMinX + " and " + fMaxY + ">y_axis and y_axis>" + fMinY + " limit 1");
		if (this.GOR.ISE.dbReader.Read() || this.GOR.ISE.dbReader2.Read())
		{
			if (this.GOR.goNewArmy != null)
			{
				this.GOR.goNewArmy.SetActive(value: false);
			}
			this.GOR.btn_actEditDBlclickTrue.SetActive(value: false);
			this.GOR.goColFullScreen.SetActive(value: false);
			this.GOR.text_msg.text = this.GOR.SYS.GetReversal(this.GOR.iL, this.GOR.LangSystem.ArmyMToClose[this.GOR.iL]);
			this.GOR.ui_msg.SetActive(value: true);
		}
		else
		{
			// Only a spot that passes every check enables the confirm button and the full-screen
			// blocker.
			this.GOR.btn_actEditDBlclickTrue.SetActive(value: true);
			this.GOR.goColFullScreen.SetActive(value: true);
		}
	}
}
