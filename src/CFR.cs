/*
 * Sets fixed game configuration: three player city IDs, two attack ranges, and per-branch arrays
 * whose entries line up by index.
 */
using UnityEngine;
public class CFR : MonoBehaviour {
    public int iPlayerHSNumber;
    public int[] iPlayerHSCityID;
    public int iHighAttackRange;
    public int iLowAttackArmyRange;
    public int[] iCityArmsDefense;
    public string[] sArmsServicesName;
    public string[] sASNA;
    public string[] sArmsLevelSymbol;
    public void ConfigIni() {
        iPlayerHSNumber = 3;
        iPlayerHSCityID = new int[3] { 271, 208, 97 };
        iHighAttackRange = 10;
        iLowAttackArmyRange = 6;
        // Index i means the same branch in iCityArmsDefense, sArmsServicesName and sASNA; for
        // example, index 0 is "Army", "A", defense 30.
        iCityArmsDefense = new int[5] { 30, 20, 20, 20, 20 };
        sArmsServicesName = new string[5] { "Army", "Armor", "Fighter", "Warship", "Submarine" };
        sASNA = new string[5] { "A", "R", "F", "N", "S" };
        // Indexed by level: level 0 has no symbol and level 3 shows three stars.
        sArmsLevelSymbol = new string[6] { "", "★", "★★", "★★★", "★★★★", "★★★★★" };
    }
}
