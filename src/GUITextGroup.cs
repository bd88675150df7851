/*
 * Holds the ad-result panels that the ad classes switch: index 1 for the full reward, index 0 for
 * the failed-load payout.
 */
using UnityEngine;
public class GUITextGroup : MonoBehaviour {
    public GameObject[] goTextPanelAD;
}
