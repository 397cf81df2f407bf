/*
 * Callback types for an animation finishing on a GameObject, a lerp step with an int, and a
 * property end.
 */
using UnityEngine;

public delegate void OnAnimComplete(GameObject go);

public delegate void OnLerpHandler(int num);

public delegate void OnPropEndHandler();
