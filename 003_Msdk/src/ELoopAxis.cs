/*
 * Three axis values, x 0, y 1, z 2, matching Vector3's index order.
 */
using UnityEngine;

public enum ELoopAxis
{
    x,
    y,
    z
}
