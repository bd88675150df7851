/*
 * Holds four public string arrays for history text; this class has no logic of its own.
 */
using UnityEngine;

public class LangHistory : MonoBehaviour {

    public string[] HS191401;
    public string[] HS191403;
    public string[] HS191406;
    public string[] HS191408;
}
