/*
 * Runs asset bundle loads as Unity coroutines for an AssetBundleManager. Each loaded bundle goes
 * into one of the manager's three dictionaries, and progress is reported through the manager's
 * status table, waiting-callback lists and component lists. Each public Start method keeps the
 * manager passed on first use, cancels whatever this component was running and starts one
 * coroutine, so a component carries one load at a time. Single-request coroutines fetch through
 * WWW and CreateFromMemoryImmediate or through CreateFromFile, and add this component to the
 * manager's m_ienumList when they finish. List coroutines handle their entries in order and count
 * each finished entry through StopAllCorotine, which moves the component from m_ienumListPool to
 * m_ienumList once the count reaches the list length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A MonoBehaviour, so its load routines can run as coroutines; all of them share the cached
/// manager and the two list counters below.
/// </summary>
public class CoroutinerStatus : MonoBehaviour
{
    /// <summary>
    /// Number of entries the current list load must finish. The list Start methods set it from the
    /// list count, and StopAllCorotine compares against it.
    /// </summary>
    int m_stopCoroutineMaxNum = 0;
    /// <summary>
    /// Entries finished so far in the current list load. It is reset to 0 on each list start and
    /// set to -1 for an empty list, so the single StopAllCorotine call in that case lands exactly
    /// on 0.
    /// </summary>
    int m_stopCoroutineCurrNum = 0;
    /// <summary>
    /// Manager every coroutine reads and writes. It is assigned only while still null, so a later
    /// Start call that passes a different manager keeps the first one.
    /// </summary>
    AssetBundleManager _mgr;

    #region start  one coroutiner

    //---------------------------------------start one co-------------------

    public void StartThisCoroutine( AssetBundleManager mgr , string _assetPath , string _bundleName , BundleType _type , objectCallback _cb = null )
    {
        // Only the first manager passed in is kept; later arguments are ignored once _mgr is set.
        if (null == _mgr)
        {
            _mgr = mgr;
        }

        // Cancels any load still running on this component before starting the new one. A
        // half-finished earlier request stops wherever it was waiting and gets no further
        // callbacks from this component.
        StopAllCoroutines();
        StartCoroutine(StartLoadBundle(_assetPath , _bundleName , _type , _cb));
    }

    /// <summary>
    /// Overload for a single OneBundleData request fetched through WWW from the data's own path.
    /// Its waiting callbacks live on the data object rather than on the manager's path table.
    /// </summary>
    public void StartThisCoroutine( AssetBundleManager mgr , AssetBundleManager.OneBundleData _data , objectCallback _cb = null )
    {
        if (null == _mgr)
        {
            _mgr = mgr;
        }

        StopAllCoroutines();
        StartCoroutine(StartLoadBundle(_data , _cb));
    }

    /// <summary>
    /// Same request shape as the overload above, but the bundle is read synchronously with
    /// CreateFromFile inside the coroutine.
    /// </summary>
    public void StartThisBundleCoroutine( AssetBundleManager mgr , AssetBundleManager.OneBundleData _data , objectCallback _cb = null )
    {
        if (null == _mgr)
        {
            _mgr = mgr;
        }

        StopAllCoroutines();
        StartCoroutine(StartLoadFileBundle(_data , _cb));
    }

    /// <summary>
    /// List overload: all entries are loaded in order by one coroutine, and each one is counted
    /// through StopAllCorotine.
    /// </summary>
    public void StartThisCoroutine(AssetBundleManager mgr, List<BundleDefineData> _bundleDataList )
    {
        if (null == _mgr)
        {
            _mgr = mgr;
        }

        // The counters must be set before the coroutine starts. StartCoroutine runs the body up to
        // its first yield at once, and for an empty list that first step already calls
        // StopAllCorotine.
        m_stopCoroutineMaxNum = _bundleDataList.Count;
        m_stopCoroutineCurrNum = 0;

        StopAllCoroutines();
        StartCoroutine(StartLoadBundle(_bundleDataList));
    }

    /// <summary>
    /// File-based list loader; the counters are reset exactly as for the WWW list loader.
    /// </summary>
    public void StartThisBundleCoroutine(AssetBundleManager mgr, List<BundleDefineData> _bundleDataList)
    {
        if (null == _mgr)
        {
            _mgr = mgr;
        }

        m_stopCoroutineMaxNum = _bundleDataList.Count;
        m_stopCoroutineCurrNum = 0;

        StopAllCoroutines();
        StartCoroutine(StartLoadFileBundle(_bundleDataList));
    }

    /// <summary>
    /// Leaves the list counters and the cached manager alone; it only replaces any running load
    /// with a delayed callback.
    /// </summary>
    public void StartClearBundleCoroutine( VoidDelegate _cb )
    {
        StopAllCoroutines();
        StartCoroutine(StartClearBundle(_cb));
    }

    IEnumerator StartClearBundle( VoidDelegate _cb )
    {
        // The callback fires after one second of scaled game time. It never fires if another Start
        // call on this component cancels it first.
        yield return new WaitForSeconds(1);

        if (null != _cb)
        {
            _cb();
        }
    }


    /// <summary>
    /// Loads one bundle for a base, normal or main request. The URL is first built from the index
    /// path for _bundleName, but the main case recomputes both name and URL from _assetPath. Each
    /// branch that completes calls _cb with this component and adds the component to m_ienumList.
    /// </summary>
    IEnumerator StartLoadBundle( string _assetPath , string _bundleName , BundleType _type , objectCallback _cb = null )
    {
        // Counted once per run, as soon as StartThisCoroutine starts the coroutine, because the
        // body runs up to its first yield during that call.
        _mgr.currIEunNum++;
        string _path = AssetIndexMgr.Instance.GetBundlePath(_bundleName);
        // Worked out up front for the base and normal cases; the main case overwrites both _path
        // and _str.
        string _str = _mgr.GetPlatformStreamingAssetsPath(_path);
        switch (_type)
        {
            case BundleType.BT_Base:

                // A download starts only when the manager reports no loaded bundle for the name
                // and the name is not claimed in m_loadedBundlePath. Otherwise the else branch
                // reuses what exists and skips the download.
                if (null == _mgr.IsBundleLoaded(_bundleName) && !_mgr.m_loadedBundlePath.Contains(_bundleName))
                {
                    // The claim and the BS_Loading status are written before the yield. A request
                    // for the same name that arrives during the download then takes the else
                    // branch instead of fetching the file a second time.
                    _mgr.m_loadedBundlePath.Add(_bundleName);
                    _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loading);
                    WWW www = new WWW(_str);
                    yield return www;

                    if (string.IsNullOrEmpty(www.error))
                    {
                        if (www.isDone)
                        {
                            // The bundle is built from the downloaded bytes in one blocking call
                            // after the download has finished.
                            AssetBundle _bundle = AssetBundle.CreateFromMemoryImmediate(www.bytes);
                            if (null != _bundle)
                            {
                                // An existing entry is overwritten, so the dictionary holds the
                                // newest bundle object for the name.
                                if (_mgr.m_BaseBundles.ContainsKey(_bundleName))
                                {
                                    _mgr.m_BaseBundles[_bundleName] = _bundle;
                                }
                                else
                                {
                                    _mgr.m_BaseBundles.Add(_bundleName , _bundle);
                                }
                            }
                            else
                            {
                                // A null bundle releases the claim so a later request can try the
                                // name again. The status is still set to BS_Loaded below, so the
                                // status alone does not tell success from failure.
                                RemoveBundle(_bundleName);
                            }

                            _mgr.ReplaceBundlePathType(_assetPath , _bundleName ,
                                        _type , BundleStatus.BS_Loaded);
                            // _cb receives this component, not the bundle; the bundle itself is
                            // reached through the manager's dictionaries.
                            if (null != _cb) _cb(this);
                            // Hands this component to the manager's m_ienumList once its request
                            // has been answered.
                            _mgr.m_ienumList.Add(this);

                            // Disposed only after the bytes have been turned into a bundle and
                            // every notification has run.
                            www.Dispose();
                        }
                    }
                    else
                    {
                        // On a download error the claim is released and the request is still
                        // reported with BS_Loaded, the same as a success.
                        EldaRaCore.Log(www.error);
                        RemoveBundle(_bundleName);
                            _mgr.ReplaceBundlePathType(_assetPath , _bundleName , 
                            _type , BundleStatus.BS_Loaded);
                           if (null != _cb) _cb(this);
                        _mgr.m_ienumList.Add(this);

                        www.Dispose();
                    }
                }
                else
                {
                    // Reached when the name is already loaded or claimed. If none of the three
                    // dictionaries holds it, only the caller is notified and the coroutine ends
                    // without changing the status.
                    if (!_mgr.m_BaseBundles.ContainsKey(_bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_bundleName) && !_mgr.m_NormalBundles.ContainsKey(_bundleName))
                    {
                         if (null != _cb) _cb(this);
                        _mgr.m_ienumList.Add(this);
                        yield break;
                    }
                    _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loaded);
                     if (null != _cb) _cb(this);
                    _mgr.m_ienumList.Add(this);
                }

                break;

            // Same flow as the base case, except that the bundle goes into m_NormalBundles.
            case BundleType.BT_Normal:

				if (null == _mgr.IsBundleLoaded(_bundleName) && !_mgr.m_loadedBundlePath.Contains(_bundleName))
                {
                    _mgr.m_loadedBundlePath.Add(_bundleName);
                    _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loading);
                    WWW www = new WWW(_str);
                    yield return www;

                    if (string.IsNullOrEmpty(www.error))
                    {
                        if (www.isDone)
                        {
                            AssetBundle _bundle = AssetBundle.CreateFromMemoryImmediate(www.bytes);

                            if (null != _bundle)
                            {
                                if(_mgr.m_NormalBundles.ContainsKey(_bundleName))
                                {
                                    _mgr.m_NormalBundles[_bundleName] = _bundle;
                                }
                                else
                                {
                                    _mgr.m_NormalBundles.Add(_bundleName , _bundle);
                                }
                            }
                            else
                            {
                                RemoveBundle(_bundleName);
                            }
                            _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loaded);
                           if (null != _cb) _cb(this);
                            _mgr.m_ienumList.Add(this);
                        }

                        www.Dispose();
                    }
                    else
                    {
                        Debug.Log(www.error);
                        RemoveBundle(_bundleName);
                        _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loaded);
                       if (null != _cb) _cb(this);
                        _mgr.m_ienumList.Add(this);
                        www.Dispose();
                    }
                }
                else
                {
                    if (!_mgr.m_BaseBundles.ContainsKey(_bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_bundleName) && !_mgr.m_NormalBundles.ContainsKey(_bundleName))
                    {
                         if (null != _cb) _cb(this);
                        _mgr.m_ienumList.Add(this);
                        yield break;
                    }
                    _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loaded);
                     if (null != _cb) _cb(this);
                    _mgr.m_ienumList.Add(this);
                }

                break;

            // Main requests are driven by the asset path. The bundle name comes from the clip
            // search when the path contains BundlePath.CliploadPath, and from the asset index
            // otherwise.
            case BundleType.BT_Main:

                if (_assetPath.Contains(BundlePath.CliploadPath))
                {
                    _bundleName = ReturnRealBundleName(_assetPath);
                }
                else
                {
                    _bundleName = AssetIndexMgr.Instance.GetBundleName(_assetPath);
                }

                // Path and URL are rebuilt from the resolved name, replacing the ones computed
                // earlier from the passed-in _bundleName.
                _path = AssetIndexMgr.Instance.GetBundlePath(_bundleName);

                // A path of exactly ".bundle" is treated as no bundle for this asset. Every
                // callback waiting on the asset path receives null, the status is set to BS_Loaded
                // and no download happens.
                if(_path == ".bundle")
                {
                    if (_mgr.m_BundlePath.ContainsKey(_assetPath))
                    {
                        // cb and _params are parallel lists on the manager's entry for this asset
                        // path; callback i always receives parameter i.
                        List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_assetPath].cb;

                        for(int i = 0 ; i < cb.Count ; i ++)
                        {
                            if (null != cb[i])
                                cb[i](null , _mgr.m_BundlePath[_assetPath]._params[i]);
                        }

                        // Clearing after the loop means each queued callback runs once for this
                        // load and is not run again by a later one.
                        _mgr.m_BundlePath[_assetPath].cb.Clear();
                    }

                    _mgr.ReplaceBundlePathType(_assetPath , _bundleName ,
                            _type , BundleStatus.BS_Loaded);
                       if (null != _cb) _cb(this);
                    _mgr.m_ienumList.Add(this);
                    yield break;
                }

                _str = _mgr.GetPlatformStreamingAssetsPath(_path);

                // Kept so the else branch can load the asset out of a bundle the manager already
                // holds.
                AssetBundle _loadedBundle = _mgr.IsBundleLoaded(_bundleName);
                if ( null == _loadedBundle
                    && !_mgr.m_loadedBundlePath.Contains(_bundleName)
                    )
                {
                    _mgr.m_loadedBundlePath.Add(_bundleName);
                    _mgr.ReplaceBundlePathType(_assetPath , _bundleName , 
                        _type , BundleStatus.BS_Loading);
                    WWW www = new WWW(_str);
                    yield return www;

                    if (string.IsNullOrEmpty(www.error))
                    {

                        if (www.isDone)
                        {

                            AssetBundle assetbundle = AssetBundle.CreateFromMemoryImmediate(www.bytes);

                            if (null != assetbundle)
                            {

                                // Main bundles are stored under the asset path, not under the
                                // bundle name.
                                if (_mgr.m_MainBundles.ContainsKey(_assetPath))
                                {
                                    _mgr.m_MainBundles[_assetPath] = assetbundle;
                                }
                                else
                                {
                                    _mgr.m_MainBundles.Add(_assetPath , assetbundle);
                                }
                            }
                            else
                            {
                                RemoveBundle(_bundleName);
                            }
                            // Callbacks waiting on this asset get the asset loaded from the new
                            // bundle by its full asset path, or null if the bundle could not be
                            // built.
                            if (_mgr.m_BundlePath.ContainsKey(_assetPath))
                            {
                                List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_assetPath].cb;

                                for (int i = 0; i < cb.Count; i++)
                                {
                                    if (null != cb[i])
                                        cb[i](null != assetbundle ? assetbundle.Load(_assetPath) : null, _mgr.m_BundlePath[_assetPath]._params[i]);
                                }

                                _mgr.m_BundlePath[_assetPath].cb.Clear();
                            }
                            _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loaded);
                           if (null != _cb) _cb(this);
                            _mgr.m_ienumList.Add(this);

                            www.Dispose();
                        }
                    }
                    else
                    {
                        // Download failure: the claim is released and every waiting callback
                        // receives null before the status changes to BS_Loaded.
                        Debug.Log(www.error + "  "  + _assetPath);
                        RemoveBundle(_bundleName);
                        if (_mgr.m_BundlePath.ContainsKey(_assetPath))
                        {
                            List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_assetPath].cb;

                            for (int i = 0; i < cb.Count; i++)
                            {
                                if (null != cb[i])
                                    cb[i](null , _mgr.m_BundlePath[_assetPath]._params[i]);
                            }

                            _mgr.m_BundlePath[_assetPath].cb.Clear();
                        }
                        _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loaded);
                       if (null != _cb) _cb(this);
                        _mgr.m_ienumList.Add(this);
                        www.Dispose();
                    }

                }
                else
                {
                    // The name is claimed but stored in none of the three dictionaries; _cb is
                    // called and the component is listed in m_ienumList at this point.
                    if (!_mgr.m_BaseBundles.ContainsKey(_bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_bundleName) && !_mgr.m_NormalBundles.ContainsKey(_bundleName))
                    {
                         if (null != _cb) _cb(this);
                        _mgr.m_ienumList.Add(this);
                        yield return false;
                    }

                    // Waiting callbacks are served from the bundle already held instead of
                    // downloading it again.
                    if (_mgr.m_BundlePath.ContainsKey(_assetPath))
                    {
                        List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_assetPath].cb;
                        Object _obj = null;
                        // _loadedBundle is null when the name is only in flight and not yet loaded.
                        // Callers then receive a null object.
                        if (null != _loadedBundle)
                        {
                            _obj = _loadedBundle.Load(_assetPath);

                            if (null == _obj)
                            {
                                // Fallback lookup by file name. For "ui/icons/sword" the text
                                // after the last slash is "sword"; a path with no slash gives
                                // LastIndexOf -1, so the start index is 0 and the whole path is
                                // used.
                                _obj = _loadedBundle.Load(_assetPath.Substring(_assetPath.LastIndexOf("/") + 1));
                            }
                        }

                        for (int i = 0; i < cb.Count; i++)
                        {
                            if (null != cb[i])
                                cb[i](_obj , _mgr.m_BundlePath[_assetPath]._params[i]);
                        }

                        _mgr.m_BundlePath[_assetPath].cb.Clear();
                    }
                    _mgr.ReplaceBundlePathType(_assetPath , _bundleName , _type , BundleStatus.BS_Loaded);
                     if (null != _cb) _cb(this);
                    _mgr.m_ienumList.Add(this);
                }

                break;
        }
    }

    /// <summary>
    /// Loads a list of requests one after another in a single coroutine. Each entry is copied,
    /// resolved, loaded or reused, and its own callback is called with this component.
    /// StopAllCorotine is called once for each handled entry, and only that method adds the
    /// component to m_ienumList, once the count reaches the list length.
    /// </summary>
    IEnumerator StartLoadBundle( List<BundleDefineData> _bundleDataList )
    {
        _mgr.currIEunNum++;
        // Empty list: the counter becomes -1, so the single StopAllCorotine call raises it to 0.
        // That equals the maximum of 0 and retires the component at once.
        if (_bundleDataList.Count == 0)
        {
            m_stopCoroutineCurrNum = -1;
            StopAllCorotine();
            yield return true;
        }

        for (int i = 0; i < _bundleDataList.Count; i++)
        {
            // Path and URL come from the entry's listed bundle name; the main case recomputes
            // them.
            string _path = AssetIndexMgr.Instance.GetBundlePath(_bundleDataList[i].bundleName);
            string _str = _mgr.GetPlatformStreamingAssetsPath(_path);

            // The entry is copied into a fresh object, so resolving the bundle name for a main
            // request changes only the copy and not the caller's list.
            BundleDefineData _item = new BundleDefineData();
            _item.assetPath = _bundleDataList[i].assetPath;
            _item.bundleName = _bundleDataList[i].bundleName;
            _item.cb = _bundleDataList[i].cb;
            _item.type = _bundleDataList[i].type;
            _item.isLoad = _bundleDataList[i].isLoad;

            switch (_item.type)
            {
                case BundleType.BT_Base:

					if (null == _mgr.IsBundleLoaded(_item.bundleName) && !_mgr.m_loadedBundlePath.Contains(_item.bundleName))
                    {
                        _mgr.m_loadedBundlePath.Add(_item.bundleName);
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loading);
                        WWW www = new WWW(_str);
                        // Entries are processed strictly in order; the loop does not move on until
                        // this download finishes.
                        yield return www;

                        if (string.IsNullOrEmpty(www.error))
                        {
                            if (www.isDone)
                            {
                                AssetBundle _bundle = AssetBundle.CreateFromMemoryImmediate(www.bytes);
                                if (null != _bundle)
                                {
                                    if (_mgr.m_BaseBundles.ContainsKey(_item.bundleName))
                                    {
                                        _mgr.m_BaseBundles[_item.bundleName] = _bundle;
                                    }
                                    else
                                    {
                                        _mgr.m_BaseBundles.Add(_item.bundleName , _bundle);
                                    }
                                }
                                else
                                {
                                    RemoveBundle(_item.bundleName);
                                }

                                    _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                                if (null != _item.cb) _item.cb(this);
                                www.Dispose();
                               // Counts this entry as finished. On the last entry the count meets
                               // m_stopCoroutineMaxNum, and the component leaves the pool and
                               // joins m_ienumList.
                               StopAllCorotine();

                            }
                        }
                        else
                        {
                            EldaRaCore.Log(www.error);
                            RemoveBundle(_item.bundleName);
                                _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                           if (null != _item.cb) _item.cb(this);
                            www.Dispose();
                           StopAllCorotine();
                        }
                    }
                    else
                    {
                        // Claimed but not yet stored: the entry's callback runs and the entry is
                        // counted. The loop then moves to the next entry with no status change.
                        if (!_mgr.m_BaseBundles.ContainsKey(_item.bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_item.bundleName) && !_mgr.m_NormalBundles.ContainsKey(_item.bundleName))
                        {
                            if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                            continue;
                        }
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                       if (null != _item.cb) _item.cb(this);
                       StopAllCorotine();
                    }

                    break;


                // Same flow as the base entry case, with the bundle going into m_NormalBundles.
                case BundleType.BT_Normal:

					if (null == _mgr.IsBundleLoaded(_item.bundleName) && !_mgr.m_loadedBundlePath.Contains(_item.bundleName))
                    {
                        _mgr.m_loadedBundlePath.Add(_item.bundleName);
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loading);
                        WWW www = new WWW(_str);
                        yield return www;

                        if (string.IsNullOrEmpty(www.error))
                        {
                            if (www.isDone)
                            {
                                AssetBundle _bundle = AssetBundle.CreateFromMemoryImmediate(www.bytes);

                                if (null != _bundle)
                                {
                                    if (_mgr.m_NormalBundles.ContainsKey(_item.bundleName))
                                    {
                                        _mgr.m_NormalBundles[_item.bundleName] = _bundle;
                                    }
                                    else
                                    {
                                        _mgr.m_NormalBundles.Add(_item.bundleName , _bundle);
                                    }
                                }
                                else
                                {
                                    RemoveBundle(_item.bundleName);
                                }
                                _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                               if (null != _item.cb) _item.cb(this);
                                www.Dispose();
                               StopAllCorotine();
                            }
                        }
                        else
                        {
                            EldaRaCore.Log(www.error);
                            RemoveBundle(_item.bundleName);
                            _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                           if (null != _item.cb) _item.cb(this);
                            www.Dispose();
                           StopAllCorotine();
                        }
                    }
                    else
                    {
                        if (!_mgr.m_BaseBundles.ContainsKey(_item.bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_item.bundleName) && !_mgr.m_NormalBundles.ContainsKey(_item.bundleName))
                        {
                             if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                            continue;
                        }
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                         if (null != _item.cb) _item.cb(this);
                       StopAllCorotine();
                    }

                    break;

                // Main entries resolve their real bundle name from the asset path as in the
                // single-request loader, then rebuild path and URL from it.
                case BundleType.BT_Main:

                    if (_item.assetPath.Contains(BundlePath.CliploadPath))
                    {
                        _item.bundleName = ReturnRealBundleName(_item.assetPath);
                    }
                    else
                    {
                        _item.bundleName = AssetIndexMgr.Instance.GetBundleName(_item.assetPath);
                    }

                    _path = AssetIndexMgr.Instance.GetBundlePath(_item.bundleName);
                    _str = _mgr.GetPlatformStreamingAssetsPath(_path);

                    // No bundle for this asset: waiting callbacks get null, the entry is counted
                    // and the loop continues without a download.
                    if (_path == ".bundle")
                    {
                        if (_mgr.m_BundlePath.ContainsKey(_item.assetPath))
                        {
                            List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_item.assetPath].cb;

                            for (int j = 0; j < cb.Count; j++)
                            {
                                if (null != cb[j])
                                    cb[j](null , _mgr.m_BundlePath[_item.assetPath]._params[j]);
                            }

                            _mgr.m_BundlePath[_item.assetPath].cb.Clear();
                        }
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                       if (null != _item.cb) _item.cb(this);
                       StopAllCorotine();
                        continue;
                    }

                    AssetBundle _loadedBundle = _mgr.IsBundleLoaded(_item.bundleName);
                    if (null == _loadedBundle && !_mgr.m_loadedBundlePath.Contains(_item.bundleName))
                    {
                        _mgr.m_loadedBundlePath.Add(_item.bundleName);
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loading);
                        WWW www = new WWW(_str);
                        yield return www;

                        if (string.IsNullOrEmpty(www.error))
                        {
                            if (www.isDone)
                            {
                                AssetBundle _assetbundle = AssetBundle.CreateFromMemoryImmediate(www.bytes);

                                if (null != _assetbundle)
                                {

                                    // As in the single-request loader, the new main bundle is
                                    // stored under the asset path.
                                    if (_mgr.m_MainBundles.ContainsKey(_item.assetPath))
                                    {
                                        _mgr.m_MainBundles[_item.assetPath] = _assetbundle;
                                    }
                                    else
                                    {
                                        _mgr.m_MainBundles.Add(_item.assetPath , _assetbundle);
                                    }
                                }
                                else
                                {
                                    RemoveBundle(_item.bundleName);
                                }

                                // Unlike the single-request loader, the asset is looked up once
                                // before the callbacks run, first by full asset path and then by
                                // the file name after the last slash.
                                if (_mgr.m_BundlePath.ContainsKey(_item.assetPath))
                                {
                                    Object _obj = null;
                                    if (null != _assetbundle)
                                    {
                                        _obj = _assetbundle.Load(_item.assetPath);

                                        if (null == _obj)
                                        {
                                            _obj = _assetbundle.Load(_item.assetPath.Substring(_item.assetPath.LastIndexOf("/") + 1));
                                        }
                                    }

                                    List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_item.assetPath].cb;

                                    for (int j = 0; j < cb.Count; j++)
                                    {
                                        if (null != cb[j])
                                            cb[j](_obj , _mgr.m_BundlePath[_item.assetPath]._params[j]);
                                    }

                                    _mgr.m_BundlePath[_item.assetPath].cb.Clear();
                                }
                                _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                               if (null != _item.cb) _item.cb(this);
                                www.Dispose();
                               StopAllCorotine();
                            }
                        }
                        else
                        {
                            // Failure path: the claim is released, waiting callbacks receive null,
                            // the status is set to BS_Loaded and the entry is counted.
                            EldaRaCore.Log(www.error + "  " + _item.assetPath);
                            RemoveBundle(_item.bundleName);
                            if (_mgr.m_BundlePath.ContainsKey(_item.assetPath))
                            {
                                List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_item.assetPath].cb;

                                for (int j = 0; j < cb.Count; j++)
                                {
                                    if (null != cb[j])
                                        cb[j](null , _mgr.m_BundlePath[_item.assetPath]._params[j]);
                                }

                                _mgr.m_BundlePath[_item.assetPath].cb.Clear();
                            }
                            _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                           if (null != _item.cb) _item.cb(this);
                            www.Dispose();
                           StopAllCorotine();
                        }

                    }
                    else
                    {
                        if (!_mgr.m_BaseBundles.ContainsKey(_item.bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_item.bundleName) && !_mgr.m_NormalBundles.ContainsKey(_item.bundleName))
                        {
                             if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                            continue;
                        }
                        // Serves waiting callbacks from the bundle the manager already holds,
                        // using the same two-step asset lookup.
                        if (_mgr.m_BundlePath.ContainsKey(_item.assetPath))
                        {
                            List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_item.assetPath].cb;
                            Object _obj = null;

                            if (null != _loadedBundle)
                            {
                                _obj = _loadedBundle.Load(_item.assetPath);

                                if (null == _obj)
                                {
                                    _obj = _loadedBundle.Load(_item.assetPath.Substring(_item.assetPath.LastIndexOf("/") + 1));
                                }
                            }
                            for (int j = 0; j < cb.Count; j++)
                            {
                                if (null != cb[j])
                                    cb[j](_obj , _mgr.m_BundlePath[_item.assetPath]._params[j]);
                            }

                            _mgr.m_BundlePath[_item.assetPath].cb.Clear();
                        }
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                         if (null != _item.cb) _item.cb(this);
                       StopAllCorotine();
                    }

                    break;
            }

        }

    }

    /// <summary>
    /// File-based counterpart of the list loader. Each bundle is opened synchronously with
    /// CreateFromFile, and the loop contains no yield, so a non-empty list is processed in full
    /// during the StartCoroutine call that starts it.
    /// </summary>
    IEnumerator StartLoadFileBundle( List<BundleDefineData> _bundleDataList )
    {
        _mgr.currIEunNum++;
        if (_bundleDataList.Count == 0)
        {
            m_stopCoroutineCurrNum = -1;
            StopAllCorotine();
            yield return true;
        }

        for (int i = 0; i < _bundleDataList.Count; i++)
        {
            // The begin: and end: log lines use the listed name, not the resolved one. Entries
            // that leave through continue never log end:.
            Debug.Log("begin:" + _bundleDataList[i].bundleName + " " + _bundleDataList[i].type);
            string _path = AssetIndexMgr.Instance.GetBundlePath(_bundleDataList[i].bundleName);
            string _str = _mgr.GetPlatformStreamingAssetsPath(_path);

            BundleDefineData _item = new BundleDefineData();
            _item.assetPath = _bundleDataList[i].assetPath;
            _item.bundleName = _bundleDataList[i].bundleName;
            _item.cb = _bundleDataList[i].cb;
            _item.type = _bundleDataList[i].type;
            _item.isLoad = _bundleDataList[i].isLoad;

            switch (_item.type)
            {
                case BundleType.BT_Base:
					if (null == _mgr.IsBundleLoaded(_item.bundleName) && !_mgr.m_loadedBundlePath.Contains(_item.bundleName))
                    {
                        _mgr.m_loadedBundlePath.Add(_item.bundleName);
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loading);
                        // Blocking read from the computed path; a null result takes the error
                        // branch, which releases the claim.
                        AssetBundle _bundle = AssetBundle.CreateFromFile(_str);
                        if (null != _bundle)
                        {
                            if (_mgr.m_BaseBundles.ContainsKey(_item.bundleName))
                            {
                                _mgr.m_BaseBundles[_item.bundleName] = _bundle;
                            }
                            else
                            {
                                _mgr.m_BaseBundles.Add(_item.bundleName , _bundle);
                            }

                            _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                            if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();

                        }
                        else
                        {
                            // Logged as an error here, whereas the download loaders report a
                            // failed WWW with a plain log call.
                            EldaRaCore.LogError("can not open " + _str);
                            RemoveBundle(_item.bundleName);
                                _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName, _item.type , BundleStatus.BS_Loaded);
                           if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                        }
                    }
                    else
                    {
                        if (!_mgr.m_BaseBundles.ContainsKey(_item.bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_item.bundleName) && !_mgr.m_NormalBundles.ContainsKey(_item.bundleName))
                        {
                             if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                            continue;
                        }
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                         if (null != _item.cb) _item.cb(this);
                       StopAllCorotine();
                    }

                    break;

                case BundleType.BT_Normal:
					if (null == _mgr.IsBundleLoaded(_item.bundleName) && !_mgr.m_loadedBundlePath.Contains(_item.bundleName))
                    {
                        _mgr.m_loadedBundlePath.Add(_item.bundleName);
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loading);
                        AssetBundle _bundle = AssetBundle.CreateFromFile(_str);

                        if (null != _bundle)
                        {
                            if (_mgr.m_NormalBundles.ContainsKey(_item.bundleName))
                            {
                                _mgr.m_NormalBundles[_item.bundleName] = _bundle;
                            }
                            else
                            {
                                _mgr.m_NormalBundles.Add(_item.bundleName , _bundle);
                            }
                            _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                           if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                        }
                        else
                        {
                            EldaRaCore.LogError("can not open " + _str);
                            RemoveBundle(_item.bundleName);
                            _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                           if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                        }
                    }
                    else
                    {
                        if (!_mgr.m_BaseBundles.ContainsKey(_item.bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_item.bundleName) && !_mgr.m_NormalBundles.ContainsKey(_item.bundleName))
                        {
                             if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                            continue;
                        }
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                         if (null != _item.cb) _item.cb(this);
                       StopAllCorotine();
                    }

                    break;
                // Main entries resolve their name from the asset path the same way as in the other
                // loaders.
                case BundleType.BT_Main:

                    if (_item.assetPath.Contains(BundlePath.CliploadPath))
                    {
                        _item.bundleName = ReturnRealBundleName(_item.assetPath);
                                            
                    }
                    else
                    {
                        _item.bundleName = AssetIndexMgr.Instance.GetBundleName(_item.assetPath);
                    }

                    _path = AssetIndexMgr.Instance.GetBundlePath(_item.bundleName);
                    _str = _mgr.GetPlatformStreamingAssetsPath(_path);

                    // Besides ".bundle", an empty path also counts as no bundle here.
                    if (_path == ".bundle" || _path == string.Empty)
                    {
                        if (_mgr.m_BundlePath.ContainsKey(_item.assetPath))
                        {
                            List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_item.assetPath].cb;

                            for (int j = 0; j < cb.Count; j++)
                            {
                                if (null != cb[j])
                                    cb[j](null , _mgr.m_BundlePath[_item.assetPath]._params[j]);
                            }

                            _mgr.m_BundlePath[_item.assetPath].cb.Clear();
                        }
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                       if (null != _item.cb) _item.cb(this);
                       StopAllCorotine();
                        continue;
                    }

                    AssetBundle _loadedBundle = _mgr.IsBundleLoaded(_item.bundleName);
                    if (null == _loadedBundle && !_mgr.m_loadedBundlePath.Contains(_item.bundleName))
                    {
                        _mgr.m_loadedBundlePath.Add(_item.bundleName);
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loading);
                        AssetBundle _mainbundle = AssetBundle.CreateFromFile(_str);
                        if (null != _mainbundle)
                        {
                            // The new bundle is stored in m_MainBundles under the resolved bundle
                            // name.
                            if (_mgr.m_MainBundles.ContainsKey(_item.assetPath))
                            {
                                _mgr.m_MainBundles[_item.bundleName] = _mainbundle;
                            }
                            else
                            {
                                _mgr.m_MainBundles.Add(_item.bundleName , _mainbundle);
                            }

                            // The asset is looked up by full path, then by the file name after the
                            // last slash, before any waiting callback runs.
                            Object _obj = null;
                            if (null != _mainbundle)
                            {
                                _obj = _mainbundle.Load(_item.assetPath);
                                if (null == _obj)
                                {
                                    _obj = _mainbundle.Load(_item.assetPath.Substring(_item.assetPath.LastIndexOf("/") + 1));
                                }
                            }

                            if (_mgr.m_BundlePath.ContainsKey(_item.assetPath))
                            {
                                List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_item.assetPath].cb;

                                for (int j = 0; j < cb.Count; j++)
                                {
                                    if (null != cb[j])
                                        cb[j](_obj , _mgr.m_BundlePath[_item.assetPath]._params[j]);
                                }

                                _mgr.m_BundlePath[_item.assetPath].cb.Clear();
                            }
                            _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                           if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();

                        }
                        else
                        {
                            // Open failure: the claim is released, waiting callbacks get null, the
                            // status becomes BS_Loaded and the entry is counted.
                            EldaRaCore.LogError("can not open " + _str);
                            RemoveBundle(_item.bundleName);
                            if (_mgr.m_BundlePath.ContainsKey(_item.assetPath))
                            {
                                List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_item.assetPath].cb;

                                for (int j = 0; j < cb.Count; j++)
                                {
                                    if (null != cb[j])
                                        cb[j](null , _mgr.m_BundlePath[_item.assetPath]._params[j]);
                                }

                                _mgr.m_BundlePath[_item.assetPath].cb.Clear();
                            }
                            _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                           if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();

                        }
                    }
                    else
                    {
                        if (!_mgr.m_BaseBundles.ContainsKey(_item.bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_item.bundleName) && !_mgr.m_NormalBundles.ContainsKey(_item.bundleName))
                        {
                             if (null != _item.cb) _item.cb(this);
                           StopAllCorotine();
                            continue;
                        }
                        if (_mgr.m_BundlePath.ContainsKey(_item.assetPath))
                        {
                            List<AssetBundleManager.BundleLoadedCallback> cb = _mgr.m_BundlePath[_item.assetPath].cb;
                            Object _obj = null;

                            if (null != _loadedBundle)
                            {
                                _obj = _loadedBundle.Load(_item.assetPath);

                                if (null == _obj)
                                {
                                    _obj = _loadedBundle.Load(_item.assetPath.Substring(_item.assetPath.LastIndexOf("/") + 1));
                                    // A third lookup, by the bundle name itself, is tried only in
                                    // this reuse branch.
                                    if(null == _obj)
                                    {
                                        _obj = _loadedBundle.Load(_item.bundleName);
                                    }

                                }
                            }
                            for (int j = 0; j < cb.Count; j++)
                            {
                                if (null != cb[j])
                                    cb[j](_obj , _mgr.m_BundlePath[_item.assetPath]._params[j]);
                            }

                            _mgr.m_BundlePath[_item.assetPath].cb.Clear();
                        }
                        _mgr.ReplaceBundlePathType(_item.assetPath , _item.bundleName , _item.type , BundleStatus.BS_Loaded);
                         if (null != _item.cb) _item.cb(this);
                       StopAllCorotine();
                    }


                    break;
            }
            Debug.Log("end:" + _bundleDataList[i].bundleName + " " + _bundleDataList[i].type);

        }

    }

    public void AddBundleInPool()
    {
    }

    /// <summary>
    /// Loads one bundle described by OneBundleData through WWW, using _data.path as given. It does
    /// not claim the name in m_loadedBundlePath or touch the manager's status table, and a loaded
    /// bundle always goes into m_NormalBundles. The callbacks waiting on _data receive the asset
    /// whose name matches the bundle name.
    /// </summary>
    IEnumerator StartLoadBundle( AssetBundleManager.OneBundleData _data , objectCallback _cb = null )
    {
        _mgr.currIEunNum++;
		if (null == _mgr.IsBundleLoaded(_data.bundleName) && !_mgr.m_loadedBundlePath.Contains(_data.bundleName))
        {
            // The path is used directly, not passed through GetPlatformStreamingAssetsPath as in
            // the other loaders.
            WWW www = new WWW(_data.path);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {

                if (www.isDone)
                {

                    AssetBundle _bundle = AssetBundle.CreateFromMemoryImmediate(www.bytes);

                    if (null != _bundle)
                    {
                        if (_mgr.m_NormalBundles.ContainsKey(_data.bundleName))
                        {
                            _mgr.m_NormalBundles[_data.bundleName] = _bundle;
                        }
                        else
                        {
                            _mgr.m_NormalBundles.Add(_data.bundleName , _bundle);
                        }
                    }
                    else
                    {
                        RemoveBundle(_data.bundleName);
                    }

                    // _data.cb and _data._params are parallel. Each callback gets the asset loaded
                    // by the bundle name, or null if the bundle could not be built.
                    for (int i = 0; i < _data.cb.Count; i++)
                    {
                        _data.cb[i](null != _bundle ? _bundle.Load(_data.bundleName) : null , _data._params[i] != null ? _data._params[i] : null);
                    }

                    _data.cb.Clear();
                    // Once the callbacks have been cleared, the request's status is set to 2.
                    _data.status = 2;

                    if (null != _cb) _cb(this);
                    _mgr.m_ienumList.Add(this);

                    www.Dispose();
                }

            }
            else
            {
                EldaRaCore.Log(www.error);
                RemoveBundle(_data.bundleName);

                for (int i = 0; i < _data.cb.Count; i++)
                {
                    _data.cb[i](null , _data._params[i] != null ? _data._params[i] : null);
                }
                _data.cb.Clear();
                _data.status = 2;

                if (null != _cb) _cb(this);
                _mgr.m_ienumList.Add(this);

                www.Dispose();
            }
        }
        else
        {
            // Already loaded or claimed: if no dictionary holds the name, only _cb runs, and the
            // callbacks on _data stay queued with their status unchanged.
            if (!_mgr.m_BaseBundles.ContainsKey(_data.bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_data.bundleName) && !_mgr.m_NormalBundles.ContainsKey(_data.bundleName))
            {
                if (null != _cb) _cb(this);
                _mgr.m_ienumList.Add(this);
                yield break;
            }
            // Otherwise each waiting callback gets the asset loaded out of the bundle the manager
            // returns for the name.
            for (int i = 0; i < _data.cb.Count; i++)
            {
                _data.cb[i](_mgr.IsBundleLoaded(_data.bundleName).Load(_data.bundleName) , _data._params[i] != null ? _data._params[i] : null);
            }
            _data.cb.Clear();
            _data.status = 2;

            if (null != _cb) _cb(this);
            _mgr.m_ienumList.Add(this);
        }
    }

    /// <summary>
    /// Synchronous counterpart of the loader above. The bundle is opened with CreateFromFile, and
    /// the only yield is the yield break, so the whole request completes within the StartCoroutine
    /// call.
    /// </summary>
    IEnumerator StartLoadFileBundle( AssetBundleManager.OneBundleData _data , objectCallback _cb = null )
    {
        _mgr.currIEunNum++;
		if (null == _mgr.IsBundleLoaded(_data.bundleName) && !_mgr.m_loadedBundlePath.Contains(_data.bundleName))
        {
            // The path is used as given on _data, as in the WWW version.
            AssetBundle _bundle = AssetBundle.CreateFromFile(_data.path);

            if (null != _bundle)
            {
                if (_mgr.m_NormalBundles.ContainsKey(_data.bundleName))
                {
                    _mgr.m_NormalBundles[_data.bundleName] = _bundle;
                }
                else
                {
                    _mgr.m_NormalBundles.Add(_data.bundleName , _bundle);
                }

                for (int i = 0; i < _data.cb.Count; i++)
                {
                    _data.cb[i](_bundle.Load(_data.bundleName) , _data._params[i] != null ? _data._params[i] : null);
                }

                _data.cb.Clear();
                _data.status = 2;

                if (null != _cb) _cb(this);

                _mgr.m_ienumList.Add(this);
            }
            else
            {
                // Reports the failure through Debug.LogError, where the list file loader uses
                // EldaRaCore.LogError.
                Debug.LogError("can not open " + _data.path);
                RemoveBundle(_data.bundleName);

                for (int i = 0; i < _data.cb.Count; i++)
                {
                    _data.cb[i](null , _data._params[i] != null ? _data._params[i] : null);
                }

                _data.cb.Clear();
                _data.status = 2;

                if (null != _cb) _cb(this);

                _mgr.m_ienumList.Add(this);
            }
        }
        else
        {
            if (!_mgr.m_BaseBundles.ContainsKey(_data.bundleName) &&
                        !_mgr.m_MainBundles.ContainsKey(_data.bundleName) && !_mgr.m_NormalBundles.ContainsKey(_data.bundleName))
            {
                if (null != _cb) _cb(this);
                _mgr.m_ienumList.Add(this);
                yield break;
            }
            for (int i = 0; i < _data.cb.Count; i++)
            {
                _data.cb[i](_mgr.IsBundleLoaded(_data.bundleName).Load(_data.bundleName) , _data._params[i] != null ? _data._params[i] : null);
            }

            _data.cb.Clear();
            _data.status = 2;

            if (null != _cb) _cb(this);
            _mgr.m_ienumList.Add(this);
        }

    }

    //---------------------------------------start one co-------------------

    #endregion

    void StopAllCorotine()
    {
        // Counts one finished list entry. When the count equals m_stopCoroutineMaxNum, the
        // component leaves the manager's pool list, joins m_ienumList and stops all its
        // coroutines; for a list of three, the third call makes the count 3 and retires it. The
        // check is for exact equality, so further calls after that do nothing more.
        m_stopCoroutineCurrNum++;
        if (m_stopCoroutineCurrNum == m_stopCoroutineMaxNum)
        {
            _mgr.m_ienumListPool.Remove(this);
            _mgr.m_ienumList.Add(this);
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Resolves the bundle name for an animation clip path. The full path is looked up first. If
    /// the index returns an empty string, the file name after the last slash is tried under
    /// BundlePath.CliploadPath in four fixed subfolders in order, and the first non-empty result is
    /// returned. For "x/y/Walk", the tries are the full path, then CliploadPath +
    /// "BattleAnimationClips/Walk", then the boss, NPC and pet folders. If all of them fail, the
    /// result is empty.
    /// </summary>
    public string ReturnRealBundleName( string _str )
    {
        // The original path is kept because _str is reused for each lookup result.
        string _assetPath = _str;
        _str = AssetIndexMgr.Instance.GetBundleName(_str);

        #region modle Animation
        if (_str == string.Empty)
        {
            _str = _assetPath.Substring(_assetPath.LastIndexOf("/") + 1);
            _str = BundlePath.CliploadPath + "BattleAnimationClips/" + _str;
            _str = AssetIndexMgr.Instance.GetBundleName(_str);
        }

        if (_str == string.Empty)
        {
            _str = _assetPath.Substring(_assetPath.LastIndexOf("/") + 1);
            _str = BundlePath.CliploadPath + "BossAnimtion/" + _str;
            _str = AssetIndexMgr.Instance.GetBundleName(_str);
        }

        if (_str == string.Empty)
        {
            _str = _assetPath.Substring(_assetPath.LastIndexOf("/") + 1);
            _str = BundlePath.CliploadPath + "Npc_AutoAnimation/" + _str;
            _str = AssetIndexMgr.Instance.GetBundleName(_str);
        }

        if (_str == string.Empty)
        {
            _str = _assetPath.Substring(_assetPath.LastIndexOf("/") + 1);
            _str = BundlePath.CliploadPath + "PetAnimation/" + _str;
            _str = AssetIndexMgr.Instance.GetBundleName(_str);
        }

        #endregion 

        return _str;

    }

    void RemoveBundle( string _str )
    {
        // Walks backward so RemoveAt does not shift entries not yet visited. Every copy of the
        // name is removed, not just the first.
        for (int i = _mgr.m_loadedBundlePath.Count - 1; i >= 0; i--)
        {
            if (_mgr.m_loadedBundlePath[i] == _str)
            {
                _mgr.m_loadedBundlePath.RemoveAt(i);
            }
        }
    }
}
