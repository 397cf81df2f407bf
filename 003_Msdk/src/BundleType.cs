/*
 * Four bundle kinds from an explicit zero, BT_None through BT_Main as 3.
 */
using UnityEngine;


public enum BundleType
{
    BT_None = 0,
    BT_Normal,
    BT_Base,
    BT_Main,
}
