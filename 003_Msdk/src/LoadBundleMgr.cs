/*
 * Callback type receiving a loaded AssetBundle together with its bundle name.
 */
using UnityEngine;

public delegate void LoadBundleDelegate(string bundleName, AssetBundle bundle);
