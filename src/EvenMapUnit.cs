/*
 * Pans and pinch-zooms the map from input on this tile, keeping MAP's logical position in step
 * with the moved tiles. A drag with one pointer shifts MAP.fMapX/fMapY and each loaded tile, with
 * a vertical clamp; two touches rescale the tiles' parent instead. Both paths end in
 * MAP.MapRefresh.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class EvenMapUnit : MonoBehaviour
{
	public MAP MAP;

	public GameObject go_Map;

	public Vector3 vMouseDownPos;

	public Vector3 vMousePos;

	public float lastDis;

	public Text Tst;

	public float scaleDump = 0.1f;

	private Touch t1;

	private Touch t2;

	private int iMapColoer;

	private Vector3 vMouseCount;

	private Vector3 vdp;

	public void OnMouseDown()
	{
		this.ConvertMousePos(out this.vMouseDownPos);
		if (this.MAP.GOR.goPtc_explode_01.activeSelf)
		{
			this.MAP.GOR.goPtc_explode_01.SetActive(value: false);
		}
	}

	public void OnMouseDrag()
	{
		if (Input.touchCount > 1)
		{
			// The press position follows the pinch, so a finger left on the map drags on from here.
			this.ConvertMousePos(out this.vMouseDownPos);
			this.t1 = Input.GetTouch(0);
			this.t2 = Input.GetTouch(1);
			if (this.t2.phase == TouchPhase.Began)
			{
				// A new second finger only records the starting spread; zooming waits for a later
				// frame in which both fingers move.
				this.lastDis = Vector2.Distance(this.t1.position, this.t2.position);
				return;
			}
			if (this.t1.phase == TouchPhase.Moved && this.t2.phase == TouchPhase.Moved)
			{
				float fDis = Vector2.Distance(this.t1.position, this.t2.position);
				// Each qualifying frame steps iScale by iScaleVar*scaleDump in the pinch
				// direction, whatever the distance moved, then clamps it.
				if (Mathf.Abs(fDis - this.lastDis) > 0.1f)
				{
					if (fDis - this.lastDis > 0f)
					{
						this.MAP.iScale += this.MAP.iScaleVar * this.scaleDump;
					}
					else
					{
						this.MAP.iScale -= this.MAP.iScaleVar * this.scaleDump;
					}
					this.MAP.iScale = Mathf.Clamp(this.MAP.iScale, this.MAP.iScaleMin, this.MAP.iScaleMax);
					base.transform.parent.transform.localScale = new Vector3(this.MAP.iScale, this.MAP.iScale, 1f);
					this.MAP.textScale.text = "x" + this.MAP.iScale;
					this.lastDis = fDis;
					this.MAP.MapRefresh();
				}
				return;
			}
			return;
		}
		this.ConvertMousePos(out this.vMousePos);
		// The delta is press minus current position, so dragging right lowers fMapX while the
		// tiles move right. Moves of 0.05 or less are ignored.
		this.vMouseCount = this.vMouseDownPos - this.vMousePos;
		if (!(Vector2.Distance(this.vMouseDownPos, this.vMousePos) <= 0.05f))
		{
			// Uses the same world-to-map factor as ArmyShow: a delta of 1 at iScale 2 shifts the
			// map 50 units.
			this.MAP.fMapX = this.MAP.fMapX + this.vMouseCount.x * 100f / this.MAP.iScale;
			this.MAP.fMapY = this.MAP.fMapY + this.vMouseCount.y * 100f / this.MAP.iScale;
			for (int i = 0; i < 4; i++)
			{
				// Slots holding 999 have no tile and are skipped.
				if (this.MAP.iMapUnit[i] != 999)
				{
					this.MAP.go_mapUnit[i].transform.position = this.MAP.go_mapUnit[i].transform.position - this.vMouseCount;
				}
			}
			if (this.MAP.GOR.iMapMode != 0)
			{
				this.MAP.GOR.sp_rangeRader.transform.position = this.MAP.GOR.sp_rangeRader.transform.position - this.vMouseCount;
			}
			// fMapY is clamped to 501..11787, and tiles snap to ±(1024*iScale-501)/100, which is
			// 5.23 at iScale 1.
			if (this.MAP.fMapY < 500.0)
			{
				this.MAP.fMapY = 501f;
				for (int j = 0; j < 4; j++)
				{
					if (this.MAP.iMapUnit[j] != 999)
					{
						this.MAP.go_mapUnit[j].transform.position = new Vector3(this.MAP.go_mapUnit[j].transform.position.x, (1024f * this.MAP.iScale - 501f) / 100f);
					}
				}
			}
			else if (this.MAP.fMapY > 11788.0)
			{
				this.MAP.fMapY = 11787f;
				for (int k = 0; k < 4; k++)
				{
					if (this.MAP.iMapUnit[k] != 999)
					{
						this.MAP.go_mapUnit[k].transform.position = new Vector3(this.MAP.go_mapUnit[k].transform.position.x, (0f - (1024f * this.MAP.iScale - 501f)) / 100f);
					}
				}
			}
			this.MAP.MapRefresh();
			// The press point advances so the next drag event applies only new movement.
			this.vMouseDownPos = this.vMousePos;
		}
	}
}
