/*
 * A delegate type taking an OnLevelLoaded value and returning nothing.
 */
using UnityEngine;

public delegate void FamilyListChangeLevel(OnLevelLoaded levelLoaded);
