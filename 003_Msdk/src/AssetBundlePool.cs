/*
 * Loads asset bundles by path through the core resource manager and reports results through
 * delegates, either one object at a time or as a dictionary for a list of paths. A single load
 * wraps the caller's callback in a CallbackParam and returns through TLoadCallBack. A list load
 * shares one ListCallbackParam across all its requests, and ListOneCallback collects the results
 * until the expected count is reached. GetABTypeByPath gets each path's asset type from the
 * AssetBundleLoadPathMap data map, and sub-system loading takes its path list from the same map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundlePool : MonoBehaviour
{
	public delegate void AssetBundlePoolCallback(UnityEngine.Object gbAb, params System.Object[] _param);
	public delegate void AssetBundlePoolCallbackS(Dictionary< string, UnityEngine.Object> Dic, FailureHandler _FailureHandler, params System.Object[] _param);
	public delegate void FailureHandler (bool _bool);

    public class CallbackParam
    {
        public AssetBundlePoolCallback _callback;
        public System.Object[] _param;
        public CallbackParam(AssetBundlePoolCallback _vcallback, System.Object[] _vparam)
        {
            _callback = _vcallback;
            _param = _vparam;
        }
    }
    
   /// <summary>
   /// Shared state for one list load: _cout is the number of paths requested and _Dic fills as each
   /// load finishes, so _Dic.Count reaching _cout marks completion.
   /// </summary>
   public class ListCallbackParam
   {
	   public	AssetBundlePoolCallbackS _callback;
	   public	Dictionary< string, UnityEngine.Object> _Dic;
	   public	FailureHandler _FailureHandler;
	   public	System.Object [] _param;
	   public	int _cout;		
	   public ListCallbackParam (int _vcout , AssetBundlePoolCallbackS _vcallback, Dictionary< string, UnityEngine.Object>  _vDic, FailureHandler  _vFailureHandler,params System.Object [] _vparam)
	   {
		   _cout = _vcout;
		   _callback = _vcallback;
		   _Dic = _vDic;
		   _FailureHandler = _vFailureHandler;
		   _param = _vparam;
	   }
   }

   /// <summary>
   /// Returns -1 when the path is empty or the map is not loaded; callers cast the result to
   /// AssetType without checking it.
   /// </summary>
   public static int GetABTypeByPath(string _path)
	{
		if( string.IsNullOrEmpty(_path) )
		{
			return -1;
		}
		AssetBundleLoadPathMap map1 = TGLocalDataManager.getInstance().GetDataMap<AssetBundleLoadPathMap>();
		if( map1 == null )
		{
			return -1;
		}

		return map1.GetTpyeByPath(_path) ;
    }

	
	
	
   /// <summary>
   /// Passes the path, the failure handler and the wrapped callback as trailing arguments in that
   /// order; TLoadCallBack reads them back at positions 0, 1 and 2.
   /// </summary>
   private  void LoadBundle(string _assetPath, AssetBundlePoolCallback _callback, FailureHandler  _FailureHandler,    params System.Object [] _param)
   {
		int _aType = AssetBundlePool.GetABTypeByPath(_assetPath);
		CallbackParam _CallbackParam = new CallbackParam(_callback, _param);
		EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(_assetPath, (AssetType)_aType, TLoadCallBack, _assetPath, _FailureHandler, _CallbackParam);
	}

    /// <summary>
    /// A null bundle calls the failure handler with true, logs the path and skips the caller's
    /// callback; with fewer than three arguments nothing happens.
    /// </summary>
    private void TLoadCallBack(UnityEngine.Object bundle, params System.Object [] _param)
    {
        if(_param.Length >= 3)
        {
            String _path = _param[0] as String;
            FailureHandler _FailureHandler = null;
	    	if(bundle == null)
	    	{
				_FailureHandler = _param[1] as FailureHandler;
				if(null!=_FailureHandler)
				{
					_FailureHandler(true);
				}
		    	EldaRaCore.LogError("  ----AB 资源有问题，请确认下Bundle 资源 ----Path = "+ _path);
		    	return ;
	    	}
            CallbackParam _CallbackParam = _param[2] as CallbackParam;
            if(_CallbackParam!=null)
            {
                _CallbackParam._callback(bundle,_CallbackParam._param);
            }
			_CallbackParam = null;
            
        }
    }
    public void GetAssetBundlesByPath1(String [] pathList1, AssetBundlePoolCallbackS _callback, FailureHandler _FailureHandler, params System.Object [] _param) 
	{
		
		Dictionary< string, UnityEngine.Object> _Dic = new Dictionary< string, UnityEngine.Object>(); 

		// An empty list finishes at once: the handler runs and the callback receives an empty
		// dictionary.
		if(pathList1.Length < 1)
		{
			if( _FailureHandler != null )
			{
				_FailureHandler(true);
			}
			_callback(_Dic ,_FailureHandler, _param);
			return;
		}

		// Every request gets the same ListCallbackParam, so all completions write into one
		// dictionary.
		ListCallbackParam _CallbackParam = new ListCallbackParam(pathList1.Length, _callback, _Dic, _FailureHandler,  _param);

		for(int i = 0; i < pathList1.Length; i++)
		{
			int _aType = AssetBundlePool.GetABTypeByPath(pathList1[i]) ;

			EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(pathList1[i], (AssetType)_aType , ListOneCallback, _CallbackParam, pathList1[i]);
		}
		
	}

    /// <summary>
    /// Expects the ListCallbackParam at index 0 and the path at index 1, matching the order used in
    /// GetAssetBundlesByPath1. A null object calls the handler and returns without adding an entry.
    /// </summary>
    public void ListOneCallback(UnityEngine.Object gbAb, params System.Object [] _param)
    {
        if (_param.Length >= 2)
        {

			var _CallbackParam = _param[0] as ListCallbackParam;

			string _path = (string)_param[1];

            if (_CallbackParam != null)
            {
				if(gbAb == null)
		    	{
					var _FailureHandler = _CallbackParam._FailureHandler;
					if(null!=_FailureHandler)
					{
						_FailureHandler(true);
					}

					EldaRaCore.LogError("  ----AB 资源有问题，请确认下Bundle 资源 ----Path = "+ _path);
		    		return ;
	    		}

				// Results are keyed by path; a repeated path replaces the earlier object instead
				// of adding a key.
				if(!_CallbackParam._Dic.ContainsKey(_path))
				{
					_CallbackParam._Dic.Add(_path, gbAb);
				}
				else
				{
					_CallbackParam._Dic[_path] = gbAb;
					Debug.Log("data is already in dic");
				}

		    	// With three paths, _cout is 3 and the final callback runs on the completion that
		    	// brings the dictionary to three entries; the handler runs just before it.
		    	if(_CallbackParam._cout == _CallbackParam._Dic.Count)
				{	
					
					var _FailureHandler = _CallbackParam._FailureHandler;
					if(null!=_FailureHandler)
					{
						_FailureHandler(true);
					}

					EldaRaCore.Log ("poolcallBack");
					_CallbackParam._callback(_CallbackParam._Dic,_CallbackParam._FailureHandler, _CallbackParam._param);
					_CallbackParam = null;
				}
            }
        }
        else
        {
            Debug.Log("_param is not all");
        }
    }
	
	
   public void GetAssetBundleByPath(string path,  AssetBundlePoolCallback _callback,  FailureHandler _FailureHandler, params System.Object [] _param)
   {
		LoadBundle(path, _callback, _FailureHandler, _param);
   }

	/// <summary>
	/// Looks up the paths registered for the sub-system (cast to byte for the map) and loads them
	/// as one list; a missing map only calls the handler.
	/// </summary>
	public void ABLoadingByESubSys(ESubSys eSubSys,  FailureHandler  _FailureHandler)
	{
		List<string> pathList = null;
		AssetBundleLoadPathMap map1 = TGLocalDataManager.getInstance().GetDataMap<AssetBundleLoadPathMap>();
		if( map1 == null )
		{
			if( _FailureHandler != null )
			{
				_FailureHandler(true);
			}
			return ;
		}

		pathList = map1.GetPathListBySubSys((byte)eSubSys);		

		var _pathList = pathList.ToArray();
		if(  _pathList.Length <= 0 && _FailureHandler != null)
		{
			_FailureHandler(true);
		}

		GetAssetBundlesByPath1(_pathList, ABLoadingByESubSysCallbackSa, _FailureHandler, null);

	}

    /// <summary>
    /// Completion for sub-system loads: the loaded objects are not used here, only the handler is
    /// called with true.
    /// </summary>
    public void ABLoadingByESubSysCallbackSa(Dictionary< string, UnityEngine.Object>  Dic, FailureHandler _FailureHandler, params System.Object[] _param)
	{
		if(null != _FailureHandler)
		{
			_FailureHandler(true);
		}

	}

	


}
