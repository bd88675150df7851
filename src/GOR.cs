/*
 * Holds shared references, prefabs, UI objects and selection state that other scripts read and
 * write, and sets up per-session player data in GORInitialize. That method reads the game mode,
 * the player credit and country slots, and the language from PlayerPrefs, then builds two SQL
 * condition fragments from the player country IDs. CFR and MAP must be assigned before it runs,
 * because it calls CFR.ConfigIni first and uses CFR.iPlayerHSNumber and MAP's scale fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class GOR : MonoBehaviour {
    public ISE ISE;
    public SYS SYS;
    public MAP MAP;
    public POL POL;
    public CFR CFR;

    public HistoryMain HistoryMain;
    public History1914 History1914;

    public IniMain IniMain;
    public GUIPolicy GUIPolicy;
    public LangSystem LangSystem;
    public LangHistory LangHistory;
    public AIWar AI_War;
    public ADUnity ADU;
    public ADGoogle ADG;
    public GUIMsgSelect GUIMsgSelect;
    public GUIMapBuild GUIMapBuild;
    public GUIGlobalMap GUIGlobalMap;
    public AIOperation AIOperation;
    public AIComplete AIComplete;
    public GUIListItem GUIListItem;
    public GUITextGroup GUITextGroup;
    public Observe Observe;
    public GUIArmament GUIArmament;
    public EvenPublicAnim EvenPublicAnim;

    public AudioSource[] BGM;//0台灣大学校史馆，1选择国家，2地图，3出征前，4战争中，5战争中激烈的，6胜利，7失败。
    public AudioSource audio_explode;

    public Texture2D mapTopographic;
    public GameObject pre_spriteMapUnit;
    public GameObject pre_spriteArmy;
    public GameObject pre_spriteBuild;
    public Sprite[] img_map_worldX6;
    public GameObject sp_rangeRader;
    public GameObject goPtc_explode_01;
    public Sprite[] img_allianceFlag;
    public Sprite[] img_allFlag;

    public GameObject LoadingSlider;
    public GameObject goNull;
    public GameObject goColFullScreen;
    public GameObject goUILoading;

    //UI
    public GameObject ui_msg;
    public Text text_msg;

    public GameObject ui_msgSelect;
    public Text text_msgSelect;

    public GameObject ui_gameWin;
    public GameObject ui_gameOver;

    public GameObject ui_msgPolicyInfo;
    public Text text_msgPolicyInfo;

    public GameObject ui_PanelText;
    public GameObject goRewardedADBtn;

    public Image img_playerFlag;
    public Image img_playerAllianceFlag;
    public Text text_playerDate;
    public Text text_playerMoney;

    public GameObject ui_actEdit;//中间确认按钮界面
    public GameObject btn_actEditDBlclickTrue;//中间确认按钮界面
    public GameObject ui_actEditClick;//单击的确认按钮界面
    public GameObject btn_actEditClickTrue;//单击的确认按钮界面
    public Text text_actEditClickTrue;//单击的确认文本

    public GameObject ui_situation;
    public GameObject ui_situation_main;
    public RectTransform ui_situation_mainRectT;
    public GameObject pre_situation_con;

    public Sprite[] img_armament;

    public double[] publicIntArray;
    public int iGameMode;//0表示角色扮演，1表示作弊，2表示2016，3表示彩蛋多人
    /// <summary>
    /// Slot 0 holds the active player; slots 1 to CFR.iPlayerHSNumber hold hot-seat players, so
    /// this array and iPlayerCountryID need at least iPlayerHSNumber + 1 entries, and at least 2.
    /// </summary>
    public int[] iPlayerCredit;
    public int[] iPlayerCountryID;
    public int iL;//有语种差异
    public int iMapMode;
    /// <summary>
    /// Set in game mode 3 to the slot index copied into slot 0.
    /// </summary>
    public int iHotSeatIDNum;
    public float fRadeRange;//玩家国家雷达范围
    public int iSelectCountryID;
    /// <summary>
    /// Both strings begin with a bare country ID, so they form conditions only after a
    /// "CountryID!=" or "CountryID=" prefix.
    /// </summary>
    public string sqlNoPlayerCountryID;
    public string sqlYesPlayerCountryID;

    public int[] ArmamentID;

    //单击或者选择进攻时候
    public int iSelectArmyLv;
    public int iSelectArmyID;//军队表格的key
    public int iSelectArmamentID;//军队表格的Armament
    public int iSelectArmyCityID;
    public long iSelectArmyPower;
    public int iSelectArmyNum;
    public int iSelectArmyMapUnit;
    public string sSelectArmyServices;
    public Vector3 vSelectArmy;
    //正在被选中的。
    public int iBeSelectArmyID;
    public int iBeSelectArmyLv;
    public long iBeSelectArmyPower;
    public int iBeSelectArmyNum;
    public string sBeSelectArmyServices;
    public Vector3 vBeSelectArmy;
    public TextMesh textBeSelectArmyNum;
    public TextMesh textBeSelectArmyLoass;

    public int iSelectCityID;
    public int[] iCityArmysNum;
    public long[] iCityArmysPower;
    public int[] iSelectCityArmyID;
    public Vector3 vSelectCity;//正在被选中的城点。
    public SpriteRenderer imageBeSelectCityFlag;

    public GameObject goSelectObject;//选中的组件物体
    public GameObject goNewArmy;

    public float fSelectXaxis;
    public float fSelectYaxis;

    public int iArmyActType;//0攻击，1空袭敌人0级，2空袭敌人1级，3人口征募，4建设军队,5发展科技,6放生军队,7部队运送扩充器件5级,8部队运送扩充器件10级,9部队运送物资

    //玩家自驻
    public int iPlayerFreeArmy;
    
    public void GORInitialize()
    {
        // Must run first: the hot-seat loops below read CFR.iPlayerHSNumber.
        CFR.ConfigIni();
        // Equals the aspect ratio divided by 2. At 1920x1080 it is 0.889, so it becomes 0. At
        // 2400x1000 it is 1.2, so iScaleMin rises by 0.2.
        MAP.iSysScale = Screen.width * 10f / Screen.height / 20f;
        if (MAP.iSysScale>1f)
        {
            MAP.iScaleMin = MAP.iScaleMin + MAP.iSysScale - 1f;
        }
        else
        {
            MAP.iSysScale = 0f;
        }
        iGameMode = PlayerPrefs.GetInt("GameMode", 0);


        if (iGameMode == 2)
        {
            iPlayerCountryID[0] = 0;
        }
        else if(iGameMode == 3)
        {
            // Missing keys default to credit 3 and country 0, where 0 marks an empty slot.
            for(int i = 1;i < CFR.iPlayerHSNumber + 1;i++)
            {
                iPlayerCredit[i] = PlayerPrefs.GetInt("PlayerCredit" + i , 3);
                iPlayerCountryID[i] = PlayerPrefs.GetInt("PlayerCountryID" + i, 0);
            }
            // The first slot with a nonzero country becomes the active player in slot 0. If every
            // slot is 0, slot 0 and iHotSeatIDNum keep their earlier values.
            for (int i = 1; i < CFR.iPlayerHSNumber + 1; i++)
            {
                if (iPlayerCountryID[i]!=0)
                {
                    iHotSeatIDNum = i;
                    iPlayerCredit[0] = PlayerPrefs.GetInt("PlayerCredit" + i, 0);
                    iPlayerCountryID[0] = PlayerPrefs.GetInt("PlayerCountryID" + i, 0);
                    break;
                }
            }
        }
        else
        {
            iPlayerCredit[0] = PlayerPrefs.GetInt("PlayerCredit0", 0);
            iPlayerCountryID[0] = PlayerPrefs.GetInt("PlayerCountryID0", 0);
        }
        iL = PlayerPrefs.GetInt("Language", 0);
        // Values above 12 fall back to 0.
        if (iL > 12) iL = 0;
        sqlNoPlayerCountryID = "" + iPlayerCountryID[0];
        sqlYesPlayerCountryID = "" + iPlayerCountryID[0];
        if(iGameMode == 3)
        {
            // Each occupied slot, including the one already in slot 0, adds a clause. With
            // countries 5, 0 and 7, sqlNoPlayerCountryID becomes "5 and CountryID!=5 and
            // CountryID!=7" and sqlYesPlayerCountryID becomes "5 or CountryID=5 or CountryID=7".
            for (int i = 1; i < CFR.iPlayerHSNumber + 1;i++)
            {
                if (iPlayerCountryID[i] != 0)
                {
                    sqlNoPlayerCountryID = sqlNoPlayerCountryID + " and CountryID!=" + iPlayerCountryID[i];
                    sqlYesPlayerCountryID = sqlYesPlayerCountryID + " or CountryID=" + iPlayerCountryID[i];
                }
            }
        }
        else
        {            
            // Outside mode 3, slot 1 mirrors slot 0, so code reading slot 1 sees the single
            // player.
            iPlayerCountryID[1] = iPlayerCountryID[0];
        }     

        // Replaces whatever prefab was assigned to this field before.
        pre_spriteMapUnit = (GameObject)Resources.Load("Prefabs/SpriteMapUnit", typeof(GameObject));

    }
}
