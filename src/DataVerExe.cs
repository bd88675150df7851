using UnityEngine;

/// <summary>
/// Sits in the Start scene beside IniStart, which holds a reference to it and calls nothing on it.
/// </summary>
public class DataVerExe : MonoBehaviour
{
}
