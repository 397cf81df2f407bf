/*
 * Owns a GameObject that carries the AssetBundlePool and AssetBundleManager components and
 * survives scene loads, and forwards load requests to that pool component.
 */
using UnityEngine;

public class AssetBundlePoolMgr 
{
	private GameObject m_ABPoolObj;
	public AssetBundlePoolMgr() {
		m_ABPoolObj= new GameObject("AssetBundlePoolMgr");
		m_ABPoolObj.AddComponent(typeof(AssetBundlePool ) );
		m_ABPoolObj.AddComponent(typeof(AssetBundleManager)  );
		GameObject.DontDestroyOnLoad(m_ABPoolObj);
	}
	
	private AssetBundlePool _AssetBundlePool;

	/// <summary>
	/// Fetches the component lazily and caches it; the lookup repeats only while the cached
	/// reference is null.
	/// </summary>
	private AssetBundlePool m_AssetBundlePool
	{
		get
		{
			if (_AssetBundlePool == null)
			{
				_AssetBundlePool = m_ABPoolObj.GetComponent<AssetBundlePool>();
			}
			return _AssetBundlePool;
		}
	}

	/// <summary>
	/// Single-path loads get no failure handler here, so a failed load is only logged by the pool.
	/// </summary>
	public void GetAssetBundleByPath(string path,  AssetBundlePool.AssetBundlePoolCallback _callback, params object [] _param)
	{

		EldaRaCore.Log("PoolBegin");
		m_AssetBundlePool.GetAssetBundleByPath(path, _callback, null, _param);
	}
	
	public void GetAssetBundlesByPathList(string [] pathList,  AssetBundlePool.AssetBundlePoolCallbackS  _callback,  AssetBundlePool.FailureHandler _FailureHandler = null, params object [] _param)
	{
		m_AssetBundlePool.GetAssetBundlesByPath1(pathList,_callback, _FailureHandler, _param);
	}
	
	public void ClearAssetBundleByPath(string path)
	{
	}
	
	public void ClearAssetBundleByPath(ESubSys eSubSys)
	{
		
	}
	public void ABLoadingByESubSys(ESubSys  eSubSys,  AssetBundlePool.FailureHandler  _FailureHandler )
	{
		EldaRaCore.Log ("EnterAb");
		m_AssetBundlePool.ABLoadingByESubSys(eSubSys, _FailureHandler);
	}
}
