/*
 * Three pet states numbered Idle 0, Run 1 and Show 2.
 */
using UnityEngine;

public enum EPetState
{
    Idle,
    Run,
    Show
}
