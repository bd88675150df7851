/*
 * Stores the UI text for each language. Each field is an array indexed by the language number
 * GOR.iL; GUIPolicy reads entries such as PolicyL[GOR.iL] and passes them through
 * GOR.SYS.GetReversal before display.
 */
using UnityEngine;
public class LangSystem : MonoBehaviour {

    /// <summary>
    /// GUIPolicy puts the unassigned percentage between these two parts when it rejects a ratio
    /// change.
    /// </summary>
    public string[] MsgGDP1;
    public string[] MsgGDP2;
    #region PolicyTitleLanguage
    public string[] PolicyLTitle;
    public string[] PolicyATitle;
    public string[] PolicyITitle;
    public string[] PolicyBTitle;
    public string[] PolicySTitle;
    #endregion
    #region PolicyLanguage
    /// <summary>
    /// MenuSwitch puts these body texts in text_policy for sectors 0 to 3; literal backslash-n
    /// sequences become line breaks there.
    /// </summary>
    public string[] PolicyL;
    public string[] PolicyA;
    public string[] PolicyI;
    public string[] PolicyB;
    public string[] PolicyS;
    #endregion
    #region PolicyNoteLanguage
    /// <summary>
    /// MenuSwitch puts these into text_policyTitle, not the Title arrays above.
    /// </summary>
    public string[] PolicyLNote;
    public string[] PolicyANote;
    public string[] PolicyINote;
    public string[] PolicyBNote;
    #endregion
    #region PolicyEState
    /// <summary>
    /// IniCount chooses one of these four labels from the money surplus and the business ratio.
    /// </summary>
    public string[] PolicyEProsperity;
    public string[] PolicyENormal;
    public string[] PolicyERecession;
    public string[] PolicyEDepression;
    #endregion
    #region BuyArmy

    public string[] ArmyBuyOK;
    public string[] ArmyBuyNoMoney;
    public string[] ArmyBuy1;
    public string[] ArmyBuy2;
    #endregion

    #region GUIObserve
    public string[] Popularity;
    public string[] Livelihood;
    public string[] Agriculture;
    public string[] Industry;
    public string[] Business;
    public string[] Income;
    #endregion
    public string[] CityAlliance;
    #region ArmyOperation
    public string[] Number;
    public string[] Production;

    public string[] ArmysMoveNo;
    public string[] ArmysMoveNoLand;
    public string[] NavyMoveNoSea;
    public string[] ArmyMNoWay;
    public string[] ArmyMToClose;
    public string[] ArmyMTooFar;

    public string[] Attack;
    public string[] Garrisoned;
    public string[] AttackCityWin;
    public string[] Total;

    #endregion

    #region Alliance

    public string[] NoAlliance;

    public string[] HaveAlliance;

    public string[] AllianceJoinWarring;
    public string[] AllianceJoinFail;
    public string[] AllianceJoinSuccess;
    public string[] AllianceCooling;
    public string[] AllianceQuit;

    public string[] NoMoreAlliance;

    public string[] AllianceMoneyEd;

    #endregion
    #region AIOperation

    public string[] AIOperation;
    #endregion
    public string[] CityArmyFull;
    public string[] ColonysResumeSuccess;

    public string[] BanAlliance;
    public string[] TakeOver;
    public string[] City;
}
