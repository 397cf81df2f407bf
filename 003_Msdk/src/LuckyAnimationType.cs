/*
 * Two animation kinds, Wash at 0 and Turn at 1.
 */
using UnityEngine;

public enum LuckyAnimationType
{
	Wash,
	Turn
}
