/*
 * Repeatedly loads asset bundles. Start creates an AssetBundleManager and initializes
 * AssetIndexMgr's bundle data. Update then forces a collection and loads every listed bundle once
 * every 150 frames, about five seconds at the 30 fps target. The begin and end buttons start and
 * stop this cycle.
 */
using UnityEngine;

public class text : MonoBehaviour 
{
	private AssetBundleManager _ger;
	private int _num = 0;
	private int _index=0;
	private bool _isOK = true;

	private void Start () 
	{
		Application.targetFrameRate = 30;
		GameObject obj= new GameObject();
		_ger = obj.AddComponent<AssetBundleManager>();
		AssetIndexMgr.Instance.InitBundleData();
 	}
	private void Update () 
	{
		if(!_isOK)
			return;
		_num ++;
		if(_num >= 150)
		{
			_num = 0;
			System.GC.Collect();

			if(AssetIndexMgr.Instance._bundleName.Count == 0)
				return;
			for(int i = 0;i<AssetIndexMgr.Instance._bundleName.Count;i++)
			{
				_ger.LoadBundleInmmin(AssetIndexMgr.Instance._bundleName[i]);
			}
		}
	}
	
	private void clear()
	{
		_ger.ClearBundle();
	}

	private void OnGUI()
	{
		if(GUI.Button(new Rect(50 ,50,200 ,30),"begin"))
		{
			_isOK = true;
		}
		if(GUI.Button(new Rect(200 ,50,200 ,30),"end"))
		{
			_isOK = false;
		}
	}
}
