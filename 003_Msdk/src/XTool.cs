/// <summary>
/// Callback to show a tip by index at a Vector3 position.
/// </summary>
public delegate void OnShowTip(int index, UnityEngine.Vector3 pos);
