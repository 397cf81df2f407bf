/*
 * A MonoBehaviour that lets code which is not a component start coroutines through
 * StartCoroutines. It also draws a debug button that loads an atlas asynchronously through the
 * resource manager and instantiates the asset when the callback fires.
 */
using UnityEngine;
using System.Collections;
using Proto;

public class CoroutinesMono : MonoBehaviour {

	void Start () {
       
    }

    public void StartCoroutines(IEnumerator _tr)
    {
        StartCoroutine(_tr);
    }

    static AssetBundleManager.BundleLoadedCallback loadedCallback;
    public void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 200, 20), "Meet the flashing button"))
        {
            // The empty object array is passed as the callback's extra parameters, and the
            // callback does not read them.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Share_Atlas1", AssetType.AT_Atlas, delegate (Object _asset, object[] _params)
            {
                Instantiate(_asset);
            }, new object[0]);
        }
    }
}
