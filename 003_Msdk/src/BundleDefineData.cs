/*
 * Declares a Unity Object callback and a record of asset path, bundle name, type, load flag and
 * callback.
 */
using UnityEngine;

public delegate void objectCallback(Object obj);

//定义的数据
public class BundleDefineData
{
    public objectCallback cb;
    public string assetPath = string.Empty;
    public string bundleName = string.Empty;
    public BundleType type = BundleType.BT_Base;
    public bool isLoad = false;
}
