/*
 * Holds process-wide static flags and a failure counter that any script can read or set without a
 * component reference.
 */
using System;
using UnityEngine;

[Serializable]
public class GameVars : MonoBehaviour
{
    [NonSerialized]
    public static bool isLoggedIn;
    [NonSerialized]
    public static int timesFailed;
    [NonSerialized]
    public static bool closeBtnClicked;
    [NonSerialized]
    public static bool removeAds;
    [NonSerialized]
    public static bool unlockAllLevels;
}
