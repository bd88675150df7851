/*
 * Draws a horizontally wrapping world map, 16384 units wide, as a grid of 2048-unit tiles with 8
 * per row, and shows at most four tiles at a time. MapRefresh works out which tiles the four
 * corners of the view fall in, frees the slots that are no longer needed, and fills the freed
 * slots through CheckRepeatToAdd and MapUnitAdd. IniMapChildUnit then populates each new tile with
 * pooled city and army icons read from the database. The navigation methods set fMapX, fMapY and
 * iScale, then call ReBuildMap and ActEditQuit. The private scratch fields such as i, re, iURow
 * and uCenter are shared between methods.
 */
using UnityEngine;

public class MAP : MonoBehaviour {

    public GOR GOR;

    public GameObject[] go_mapUnit;
    public SpriteRenderer[] spr_mapUnitSprite;
    public UnityEngine.UI.Text textScale;
    public GameObject goPlayerFreeArmy;
    public GameObject[] MapLand;
    public GameObject MapLandColor;

    public int[] iMapUnit;
    public int[] iMapNewU;
    public int iW;
    public int iLSide;
    public int iRSide;
    public float iScale;
    public float iSysScale;
    public int iScaleVar;
    public float iScaleMax;
    public float iScaleMin;

    public float fMapX;
    public float fMapY;

    public GameObject ColliderFullScreen;

    public bool boolMapBigColor;
    public GameObject goMapBigColoer;

    private int i, x, re, iURow;
    private float e, b, c, d;
    private int place;
    private float xa, ya;
    private int countryID;
    private string cityID;
    private string cityName;
    private int iRecruit, iConcentrate, ipool,MCountryID;
    private string AID,Services,Number;
    private int Level;
    private string act;
    private int Action;
    private string a;

    public int iCCityPosID;

    private int iArmament;

    private int imap;
    private string domainNum,domainCountryID;
    private float domainCR, domainCG, domainCB;

    private Vector3 uCenter;
    private Vector3 sCenter;
    private Vector3 count;

    private Vector3 cCenter;

    /// <summary>
    /// Tints every domain sprite, but only while the big-color overlay is on. A domain held by a
    /// single country gets that country's color, and a domain split between countries gets a faint
    /// white.
    /// </summary>
    public void MapColorRefresh()
    {
        if(boolMapBigColor==true)
        {
            // Each child sprite's name is used directly as the DomainBig value in the queries. The
            // loop covers the first 48 MapLand entries.
            for (imap = 0; imap < 48; imap++)
            {
                for (i = 0; i < MapLand[imap].transform.childCount; i++)
                {
                    domainNum = MapLand[imap].transform.GetChild(i).name;

                    // The first country found in the domain becomes the reference country for the
                    // split check below.
                    GOR.ISE.DBCS("SELECT CountryID FROM Map_Mode" + GOR.iGameMode + " where DomainBig =" + domainNum + " limit 1 ");
                    domainCountryID = System.Convert.ToString(GOR.ISE.sqlObj);

                    // Any city in the same domain held by a different country makes the domain
                    // count as shared.
                    GOR.ISE.DBCR("SELECT CityID FROM Map_Mode" + GOR.iGameMode + " where DomainBig =" + domainNum + " and CountryID !=" + domainCountryID + " limit 1");
                    if (GOR.ISE.dbReader.Read() == true)
                    {
                        MapLand[imap].transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.14f);
                    }
                    else
                    {
                        GOR.ISE.DBCR("SELECT ColorR,ColorG,ColorB FROM Country_Mode" + GOR.iGameMode + " where CountryID =" + domainCountryID);
                        GOR.ISE.dbReader.Read();
                        // Colors are stored as 0–255 integers and scaled to Unity's 0–1 range. For
                        // example, 255,128,0 becomes 1, 0.502, 0.
                        domainCR = (GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ColorR"))) / 255.0f;
                        domainCG = (GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ColorG"))) / 255.0f;
                        domainCB = (GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ColorB"))) / 255.0f;

                        MapLand[imap].transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(domainCR, domainCG, domainCB, 0.31f);

                    }
                }
            }
        }
    }

    /// <summary>
    /// Recomputes the tiles the view needs from the map center (fMapX, fMapY) and the zoom. It
    /// drops loaded tiles that are no longer needed and loads the missing ones, so a small pan
    /// reuses tiles that are already built.
    /// </summary>
    public void MapRefresh()
    {

        // Gives the screen's half-width in the same units as the fixed 500 half-height, using
        // integer math. For example, 1920x1080 gives 960000/1080 = 888.
        iW = Screen.width * 500 / Screen.height;
        // Wraps the center once into the 0..16384 range, so -100 becomes 16284. Only a single wrap
        // happens per call.
        if (fMapX < 0)
        {
            fMapX = fMapX + 16384;
        }
        else if (fMapX > 16384)
        {
            fMapX = fMapX - 16384;
        }
        // The side flags mark a view that crosses the left or right map edge. They shift the
        // affected corner tiles to the other end of the same row: +7 turns column 0 into column 7,
        // and -8 turns column 8 into column 0.
        if (fMapX * iScale < iW)
        {
            iLSide = 1;
            iRSide = 0;
        }
        else if (fMapX * iScale > 16384 * iScale - iW)
        {
            iLSide = 0;
            iRSide = -1;
        }
        else
        {
            iLSide = 0;
            iRSide = 0;
        }

        // Corner tile index = column + row*8. With a center of (3000,2000), scale 1 and iW 888,
        // the corners give 9, 9, 1 and 1, and the duplicates are skipped later. Near the left
        // edge, (500-888)/2048 truncates to 0, and +7 then selects column 7.
        iMapNewU[0] = (int)((fMapX * iScale - iW) / (2048 * iScale)) + (int)((fMapY * iScale + 500) / (2048 * iScale)) * 8 + iLSide * 7;
        iMapNewU[1] = (int)((fMapX * iScale + iW) / (2048 * iScale)) + (int)((fMapY * iScale + 500) / (2048 * iScale)) * 8 + iRSide * 8;
        iMapNewU[2] = (int)((fMapX * iScale - iW) / (2048 * iScale)) + (int)((fMapY * iScale - 500) / (2048 * iScale)) * 8 + iLSide * 7;
        iMapNewU[3] = (int)((fMapX * iScale + iW) / (2048 * iScale)) + (int)((fMapY * iScale - 500) / (2048 * iScale)) * 8 + iRSide * 8;

        // 999 marks an empty slot. A slot whose tile is not among the four new corner tiles is
        // deactivated and freed.
        for (i = 0; i < 4; i++)
        {
            re = 1;
            if (iMapUnit[i] != 999)
            {
                for (x = 0; x < 4; x++)
                {
                    if (iMapUnit[i] == iMapNewU[x])
                        re = 0;
                }
                if (re == 1)
                {
                    GOR.SYS.GSetFalseALL(go_mapUnit[i]);
                    // Parks the freed tile object well to the right of the view until it is
                    // reused.
                    go_mapUnit[i].transform.position = new Vector3((10240 + iW) / 100f, 0, 0);
                    iMapUnit[i] = 999;
                }
            }
        }

        if (boolMapBigColor == true)
        {
            MapLandColor.transform.position = new Vector3(0 - fMapX * iScale / 100f, 0 - fMapY * iScale / 100f, 0);
           
        }

        // After the freeing pass, every occupied slot holds one of the new tiles. So each missing
        // tile always finds an empty slot.
        CheckRepeatToAdd(iMapNewU[0], iLSide);
        CheckRepeatToAdd(iMapNewU[1], iRSide);
        CheckRepeatToAdd(iMapNewU[2], iLSide);
        CheckRepeatToAdd(iMapNewU[3], iRSide);


    }

    /// <summary>
    /// Loads tile iM into the first empty slot, unless a slot already holds it. This is why
    /// repeated corner indices load a tile only once.
    /// </summary>
    public void CheckRepeatToAdd(int iM, int iSide)
    {
        re = 0;
        for (i = 0; i < 4; i++)
        {
            if (iMapUnit[i] == iM)
            {
                re = 1; break;
            }
        }
        if (re == 0)
        {
            for (i = 0; i < 4; i++)
            {
                if (iMapUnit[i] == 999)
                {
                    iMapUnit[i] = iM;
                    MapUnitAdd(i, iSide); break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the tile's sprite and name, then places it relative to the view center. For tile 9 at
    /// scale 1 the tile center is column 1 and row 1, which is (3072,3072) minus the view center,
    /// divided by 100 for world units.
    /// </summary>
    public void MapUnitAdd(int g, int iSide)
    {
        spr_mapUnitSprite[g].sprite = GOR.img_map_worldX6[iMapUnit[g]];
        go_mapUnit[g].name = System.Convert.ToString(iMapUnit[g]);
        iURow = iMapUnit[g] / 8;

        // A left-side tile (iSide 1) is moved one map width to the left, and a right-side tile
        // (iSide -1) one width to the right. This lets the wrapped column sit next to the visible
        // edge.
        uCenter = new Vector3((iMapUnit[g] - iURow * 8) * 2048 * iScale + 1024 * iScale - iSide*16384 * iScale, iURow * 2048 * iScale + 1024 * iScale, 0);
        sCenter = new Vector3(fMapX * iScale, fMapY * iScale, 0);
        count = uCenter - sCenter;
        go_mapUnit[g].transform.position = new Vector3(count.x / 100f, count.y / 100f, 0);
        IniMapChildUnit(g);
    }

    /// <summary>
    /// Fills tile slot u with the cities and armies whose coordinates fall strictly inside the
    /// tile's 2048-unit square. Each icon is placed at its offset from the tile center in unscaled
    /// map coordinates.
    /// </summary>
    public void IniMapChildUnit(int u)
    {
        iURow = iMapUnit[u] / 8;
        uCenter = new Vector3((iMapUnit[u] - iURow * 8) * 2048 + 1024, iURow * 2048 + 1024, 0);
        e = uCenter.x + 1024;
        b = uCenter.x - 1024;
        c = uCenter.y + 1024;
        d = uCenter.y - 1024;
        // For tile 9, e=4096, b=2048, c=4096 and d=2048. The comparisons are strict, so a point
        // lying exactly on a tile border matches neither tile.
        GOR.ISE.DBCR("SELECT x_axis,y_axis,Place,CountryID,CityID,Recruit,Concentrate,CityName" + GOR.iL+" FROM Map_Mode" + GOR.iGameMode + " where " + e + ">x_axis and x_axis>" + b + " and " + c + ">y_axis and y_axis>" + d + "");
        while (GOR.ISE.dbReader.Read() == true)
        {
            place = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Place"));
            xa = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
            ya = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
            countryID=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CountryID"));
            cityID = GOR.ISE.dbReader["CityID"].ToString();
            cityName =GOR.SYS.GetReversal(GOR.iL,GOR.ISE.dbReader["CityName" + GOR.iL].ToString());
            iRecruit = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Recruit"));
            iConcentrate = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Concentrate"));
            cCenter = new Vector3(xa, ya, 0);
            count = cCenter - uCenter;

            // The pool type must be set before iGetPoolNum, because it decides which component
            // lists a newly created icon is added to.
            GOR.POL.iSetPoolType = 2;
            ipool = GOR.POL.iGetPoolNum(GOR.POL.poolCityIcon, GOR.pre_spriteBuild);

            // The dot color follows a fixed priority. A concentrating city is red, then the
            // player's own recruiting city is green, a Place 1 city hides the dot, and any other
            // city is white.
            if (iConcentrate == 1)
            {
                GOR.POL.poolCityIcon[ipool].transform.GetChild(4).gameObject.SetActive(true);
                GOR.POL.poolCityDotSpriteR[ipool].color = new Color(1, 0, 0, 1);
            }
            else if (countryID == GOR.iPlayerCountryID[0] && iRecruit == 1 )
            {
                GOR.POL.poolCityIcon[ipool].transform.GetChild(4).gameObject.SetActive(true);
                GOR.POL.poolCityDotSpriteR[ipool].color = new Color(0, 1, 0, 1);
            }
            else if (place==1)
            {
                GOR.POL.poolCityIcon[ipool].transform.GetChild(4).gameObject.SetActive(false);
            }
            else
            {
                GOR.POL.poolCityIcon[ipool].transform.GetChild(4).gameObject.SetActive(true);
                GOR.POL.poolCityDotSpriteR[ipool].color = new Color(1, 1, 1, 1);
            }
            // The flag sprite is looked up directly by country ID.
            GOR.POL.poolCityFlagSpriteR[ipool].sprite = GOR.img_allFlag[countryID];

            GOR.POL.poolCityNaneSpriteR[ipool].text = cityName;
            // Parenting the icon to the tile makes it move with the tile. Local rotation and scale
            // are reset because a reused pooled icon may still carry an earlier parent's values.
            GOR.POL.poolCityIcon[ipool].transform.SetParent(go_mapUnit[u].transform);
            GOR.POL.poolCityIcon[ipool].transform.localRotation = Quaternion.identity;
            GOR.POL.poolCityIcon[ipool].transform.localPosition = new Vector3(count.x / 100f, count.y / 100f, 0);
            GOR.POL.poolCityIcon[ipool].transform.localScale = new Vector3(1, 1, 1);
            GOR.POL.poolCityIcon[ipool].transform.name = cityID;
        }

        // Armies use the same bounds as cities. The armament details come from a second reader, so
        // this outer reader stays positioned on its current row.
        GOR.ISE.DBCR("SELECT * FROM MapArmy_Mode" + GOR.iGameMode + " where " + e + ">x_axis and x_axis>" + b + " and " + c + ">y_axis and y_axis>" + d + "");
        while (GOR.ISE.dbReader.Read() == true)
        {
            xa = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
            ya = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
            MCountryID = GOR.ISE.dbReader.GetInt32(GOR.ISE.dbReader.GetOrdinal("CountryID"));
            AID = GOR.ISE.dbReader["ID"].ToString();
            Number=GOR.ISE.dbReader["Number"].ToString();
            act=GOR.ISE.dbReader["Action"].ToString();
            Action=GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("Action"));
            iArmament = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("ArmamentID"));
            GOR.ISE.DBCR2("SELECT Services,Level FROM Armament where ID=" + iArmament);
            if (GOR.ISE.dbReader2.Read() == true)
            {
                Services =GOR.ISE.dbReader2["Services"].ToString();
                Level = GOR.ISE.dbReader2.GetInt32(GOR.ISE.dbReader2.GetOrdinal("Level"));
            }
            cCenter = new Vector3(xa, ya, 0);
            count = cCenter - uCenter;

            GOR.POL.iSetPoolType = 1;
            ipool = GOR.POL.iGetPoolNum(GOR.POL.poolArmyIcon, GOR.pre_spriteArmy);

            // The label is the service text followed by the unit number, then the level symbol on
            // a second line, indexed by Level.
            GOR.POL.poolArmyNaneSpriteR[ipool].text = GOR.SYS.sGetSer(Services) + Number + "\n" + GOR.CFR.sArmsLevelSymbol[Level];
            GOR.POL.poolArmyFlagSpriteR[ipool].sprite = GOR.img_allFlag[MCountryID];

            GOR.POL.poolArmyArmamentSpriteR[ipool].sprite = GOR.img_armament[iArmament];

            // An army with Action 1 gets a white dot, and any other value gets a green dot.
            if (Action == 1)
            {
                GOR.POL.poolArmyDotSpriteR[ipool].color = new Color(1, 1, 1, 1);
             
            }
            else
            {
                GOR.POL.poolArmyDotSpriteR[ipool].color = new Color(0, 1, 0, 1);
            }
            GOR.POL.poolArmyIcon[ipool].transform.SetParent(go_mapUnit[u].transform);
            GOR.POL.poolArmyIcon[ipool].transform.localRotation = Quaternion.identity;
            GOR.POL.poolArmyIcon[ipool].transform.localPosition = new Vector3(count.x / 100f, count.y / 100f, 0);
            GOR.POL.poolArmyIcon[ipool].transform.localScale = new Vector3(1, 1, 1);
            // The object name stays "A" plus the army ID only while the Action text is "0".
            // Otherwise it is named "Over".
            if (act == "0")
            {
                GOR.POL.poolArmyIcon[ipool].transform.name = "A" + AID;
            }
            else
            {
                GOR.POL.poolArmyIcon[ipool].transform.name = "Over";
            }
        }
    }

    /// <summary>
    /// Clears all four slots and then refreshes. A jump to a distant position therefore rebuilds
    /// every tile instead of relying on MapRefresh's partial reuse.
    /// </summary>
    public void ReBuildMap()
    {
        for (i = 0; i < 4; i++)
        {
            GOR.SYS.GSetFalseALL(go_mapUnit[i]);
            go_mapUnit[i].transform.position = new Vector3((10240 + iW) / 100f, 0, 0);
            iMapUnit[i] = 999;
        }
        MapRefresh();
        // MapRefresh only moves the color layer, so the domain tints are recomputed here as well.
        if (boolMapBigColor == true)
        {
            MapColorRefresh();
        }
    }

    /// <summary>
    /// s 0 zooms out and s 1 zooms in by iScaleVar. Nothing happens once the limit in that
    /// direction is reached. The clamp keeps a step from overshooting iScaleMin or iScaleMax.
    /// </summary>
    public void MapScale(int s)
    {
        if (s == 0 && iScaleMin < iScale)
        {
            iScale = iScale - iScaleVar;
            iScale = Mathf.Clamp(iScale, iScaleMin, iScaleMax);
            transform.localScale = new Vector3(iScale, iScale, 1);
            textScale.text = "x" + iScale;
            MapRefresh();
        }
        else if (s == 1 && iScale < iScaleMax)
        {
            iScale = iScale + iScaleVar;
            iScale = Mathf.Clamp(iScale,iScaleMin,iScaleMax);
            transform.localScale = new Vector3(iScale, iScale, 1);
            textScale.text = "x" + iScale;
            MapRefresh();
        }
    }

    /// <summary>
    /// Centers the map for the current player at a default zoom of 2, never below iScaleMin. A
    /// country ID of 0 takes the start point from the System table in mode 2, or the fixed point in
    /// other modes.
    /// </summary>
    public void IniMapPosPlayer()
    {
        float a=2;
        if (GOR.iPlayerCountryID[0] == 0)
        {
            if(GOR.iGameMode==2)
            {
                GOR.ISE.DBCR("SELECT x_axis,y_axis FROM System  where ModeID=2 ");
                if (GOR.ISE.dbReader.Read() == true)
                {
                    fMapX = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
                    fMapY = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
                }
                // If the stored point is (0,0), or no row was read, the fixed point is used
                // instead. A stored point switches to zoom 1 and turns the big-color flag on.
                if (fMapX==0&&fMapY==0)
                {
                    fMapX = 8467.709f;
                    fMapY = 6470.147f;
                }
                else
                {
                    a = 1;
                    boolMapBigColor = true;
                }
            }
            else
            {
                fMapX = 8467.709f;
                fMapY = 6470.147f;
            }
        }
        else
        {
            GOR.ISE.DBCR("SELECT x_axis,y_axis FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0] + " and Capital=1 ");
            if (GOR.ISE.dbReader.Read() == true)
            {
                fMapX = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
                fMapY = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
            }
            else
            {
                // With no capital on record, the player's first city is used as the center and is
                // also written back as the capital. Later calls then find it through the first
                // query.
                GOR.ISE.DBCR("SELECT CityID,x_axis,y_axis FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0] + " limit 1 ");
                GOR.ISE.dbReader.Read();
                fMapX = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
                fMapY = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
                string sCap = GOR.ISE.dbReader["CityID"].ToString();
                GOR.ISE.DBCN("UPDATE Map_Mode" + GOR.iGameMode + " SET Capital=1 Where CityID=" + sCap);
            }
        }
        // The chosen zoom is applied only when it differs from the current one, which avoids
        // needless label and transform updates.
        if(a<iScaleMin)
        {
            a = iScaleMin;
        }
        if (iScale != a)
        {
            iScale = a;
            textScale.text = "x" + a;
            transform.localScale = new Vector3(a,a,1);
        }
        ReBuildMap();
        ActEditQuit();
    }

    /// <summary>
    /// Records in GOR whether the player has any army with Action 0 and shows or hides the matching
    /// object. For country ID 0, the previous state is left untouched.
    /// </summary>
    public void ChkPlayerFreeArmy()
    {
        if(GOR.iPlayerCountryID[0]!=0)
        {
            GOR.ISE.DBCR("SELECT x_axis FROM MapArmy_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0] + " and Action = 0 limit 1");
            if (GOR.ISE.dbReader.Read() == true)
            {
                GOR.iPlayerFreeArmy = 1;
                goPlayerFreeArmy.SetActive(true);
            }
            else
            {
                GOR.iPlayerFreeArmy = 0;
                goPlayerFreeArmy.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Jumps to the player's first army with Action 0 at zoom 2. It depends on iPlayerFreeArmy
    /// having been set by ChkPlayerFreeArmy.
    /// </summary>
    public void IniArmyPosPlayer()
    {
        if(GOR.iPlayerFreeArmy==1&&GOR.iPlayerCountryID[0] != 0)
        {
            GOR.ISE.DBCR("SELECT x_axis,y_axis FROM MapArmy_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0] + " and Action = 0 limit 1");
            GOR.ISE.dbReader.Read();
            fMapX = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
            fMapY = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
            if(iScale!=2)
            {
                iScale = 2;
                textScale.text = "x2";
                transform.localScale = new Vector3(2, 2, 1);
            }
            ReBuildMap();
            ActEditQuit();
        }
    }

    /// <summary>
    /// Steps down through the player's cities by CityID, with iCCityPosID as the exclusive upper
    /// bound. With cities 3, 7 and 12 and a start of 1000, successive calls visit 12, 7, 3, then 12
    /// again.
    /// </summary>
    public void CCityPosPlayer()
    {
        GOR.ISE.DBCR("SELECT CityID,x_axis,y_axis FROM Map_Mode" + GOR.iGameMode + " where CountryID=" + GOR.iPlayerCountryID[0] + " and CityID<" + iCCityPosID + " order by CityID DESC limit 1");
        if (GOR.ISE.dbReader.Read() == true)
        {
            iCCityPosID = GOR.ISE.dbReader.GetInt16(GOR.ISE.dbReader.GetOrdinal("CityID"));
            fMapX = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("x_axis"));
            fMapY = GOR.ISE.dbReader.GetFloat(GOR.ISE.dbReader.GetOrdinal("y_axis"));
            if (iScale != 2)
            {
                iScale = 2;
                textScale.text = "x2";
                transform.localScale = new Vector3(2, 2, 1);
            }
            ReBuildMap();
            ActEditQuit();
        }
        else if (iCCityPosID != 1000)
        {
            // Past the lowest ID it restarts once from 1000; a player with no city stays put.
            iCCityPosID = 1000;
            CCityPosPlayer();
        }
    }

    /// <summary>
    /// Closes the action-edit UI, returns the map to mode 0 and rechecks free armies. goNewArmy is
    /// hidden only when the mode was non-zero before the reset.
    /// </summary>
    public void ActEditQuit()
    {
        GOR.sp_rangeRader.SetActive(false);
        if (GOR.iMapMode != 0)
        {
            if (GOR.goNewArmy != null)
            {
                GOR.goNewArmy.SetActive(false);
            }
        }
        GOR.ui_actEdit.SetActive(false);
        GOR.btn_actEditDBlclickTrue.SetActive(false);
        GOR.btn_actEditClickTrue.SetActive(false);
        GOR.goColFullScreen.SetActive(false);
        GOR.iMapMode = 0;
        GOR.MAP.ChkPlayerFreeArmy();
    }

    /// <summary>
    /// Moves to one of seven preset points at zoom 1. Any other value keeps the current center but
    /// still resets the zoom and rebuilds.
    /// </summary>
    public void PosMapArea(int a)
    {
        switch (a)
        {
            case 1:
                fMapX = 4351.197f;
                fMapY = 5728.925f;
                break;
            case 2:
                fMapX = 5461.076f;
                fMapY = 3956.972f;
                break;
            case 3:
                fMapX = 14155.4f;
                fMapY = 3514.853f;
                break;
            case 4:
                fMapX = 9030.601f;
                fMapY = 4300.958f;
                break;
            case 5:
                fMapX = 8588.525f;
                fMapY = 6742.62f;
                break;
            case 6:
                fMapX = 10843;
                fMapY = 5575;
                break;
            case 7:
                fMapX = 13721.15f;
                fMapY = 5597.892f;
                break;
        }
        if (iScale!=1)
        {
            iScale = 1;
            textScale.text = "x1";
            transform.localScale = new Vector3(1, 1, 1);
        }
        ReBuildMap();
        ActEditQuit();
    }

    /// <summary>
    /// Turning the overlay off is immediate. Turning it on shows the loading UI first and defers
    /// the work by 0.1 seconds.
    /// </summary>
    public void SetBoolMapColor()
    {
        if(boolMapBigColor==true)
        {
            boolMapBigColor = false;
            goMapBigColoer.SetActive(false);
        }
        else
        {
            GOR.goUILoading.SetActive(true);
            // Invoke finds the method by its string name, so renaming ToShowBigMapColor stops this
            // call without a compile error.
            Invoke("ToShowBigMapColor",0.1f);

        }
    }

    /// <summary>
    /// Runs the domain tinting; ReBuildMap then tints again because the flag is now true. The
    /// loading UI is hidden after that.
    /// </summary>
    public void ToShowBigMapColor()
    {
        boolMapBigColor = true;
        goMapBigColoer.SetActive(true);
        MapColorRefresh();
        ReBuildMap();
          GOR.goUILoading.SetActive(false);
    }
}
