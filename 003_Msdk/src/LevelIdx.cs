/*
 * Level indices start at 2 for LOBBY and count up to FAMILY_NIGHT at 5; TypeMax equals
 * int.MaxValue.
 */
using Engine.Utility;
using UnityEngine;
using UnityEngine.Rendering;

public enum LevelIdx
{
	LOBBY = 2,
	LOBBY_NIGHT,
	FAMILY,
	FAMILY_NIGHT,
	TypeMax = 2147483647
}
