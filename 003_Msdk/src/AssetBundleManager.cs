/*
 * Caches Unity AssetBundles in three tiers (base dependencies, normal dependencies and main
 * bundles) and fills them in two ways. Synchronous loads go through LoadBundle, which loads any
 * missing base dependencies, then normal ones, then the main bundle. LoadBundleInmmin pulls one
 * asset, unloads that bundle and schedules InmminInvortCleanBundle, which drops main and normal
 * bundles left untouched for 0.2 seconds. Queued loads are recorded by AddBundlePath and
 * NewLoadBundleAsync in m_BundlePath and m_OneBundlePath with per-bundle status values; an update
 * pass (_Update, ListUpdate or _Update1), called repeatedly, hands items not yet started to
 * CoroutinerStatus components on a shared persistent GameObject, within the limits IENUMERATORMAX
 * and LOADMAXNUM. When a pass finds every queued item finished, it clears the queues, unloads
 * every cached bundle and stops the coroutine components; Start must have run first because it
 * creates that GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AssetBundleManager : MonoBehaviour
{

    /// <summary>
    /// Callback shape for LoadBundleAsync, which hands over the bundle itself rather than an asset
    /// loaded from it.
    /// </summary>
    public delegate void BundleLoadCallback(AssetBundle bundle);
    /// <summary>
    /// Callback shape for queued loads: the loaded object plus the params array given with the
    /// request, which the queue entries store in matching positions.
    /// </summary>
    public delegate void BundleLoadedCallback(UnityEngine.Object bundle, params object[] _params);

    /// <summary>
    /// The figure's model that a role is built on, by profession (the slot machine shows
    /// profession 3's).
    /// </summary>
    public static string getRoleBuildAssetName(int profession)
    {
        // The int is cast to EPlayerProfession without a range check; C# accepts any int in an
        // enum cast, so an undefined value is passed on unchanged.
        return PubMethod.GetPlayerResByProfession((GameClient.EPlayerProfession)profession);
    }
    /// <summary>
    /// Compared with IENUMERATORMAX in every update pass: below it, a new CoroutinerStatus
    /// component is added for the work; at or above it, an idle component is taken from
    /// m_ienumList, or the item waits for a later pass if none is idle.
    /// </summary>
    public int currIEunNum = 0;
    /// <summary>
    /// Queue of multi-bundle requests keyed by the requested path; each value records the status of
    /// every dependency and of the main bundle, and holds the callbacks waiting on it.
    /// </summary>
    public Dictionary<string, BundlePathData> m_BundlePath = new Dictionary<string, BundlePathData>();
    /// <summary>
    /// Bundle name mapped to the last realtimeSinceStartup at which it was loaded or found by
    /// IsBundleLoaded; only normal and main bundles get entries, so base bundles are never dropped
    /// by the timed clean.
    /// </summary>
    private Dictionary<string, float> assetsBeginTimeList = new Dictionary<string, float>();
    private Dictionary<string, List<string>> m_effectBundleName = new Dictionary<string, List<string>>();
    private float m_deleteTime;
    /// <summary>
    /// Scratch references and key snapshots for the update passes; each pass overwrites them before
    /// reading them.
    /// </summary>
    private BundlePathData m_currBundle;
    private string[] _keyList;
    private string[] _baseKeyList;
    private string[] _normalKeyList;
    private int _indexNum;
    /// <summary>
    /// Idle CoroutinerStatus components that a pass may reuse once the running count reaches
    /// IENUMERATORMAX; a reused component is removed from the front of this list.
    /// </summary>
    public List<CoroutinerStatus> m_ienumList = new List<CoroutinerStatus>();
    /// <summary>
    /// Components handed a batch by _Update1; on a clear step they are stopped and moved back to
    /// m_ienumList.
    /// </summary>
    public List<CoroutinerStatus> m_ienumListPool = new List<CoroutinerStatus>();
    private Dictionary<string, AssetBundle> m_Bundles = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Per-tier caches keyed by bundle name. A null value is a placeholder for a bundle whose
    /// indexed path is empty or only the extension; IsBundleLoaded removes such placeholders when
    /// it meets them, so the next load tries again.
    /// </summary>
    public Dictionary<string, AssetBundle> m_BaseBundles = new Dictionary<string, AssetBundle>();
    public Dictionary<string, AssetBundle> m_NormalBundles = new Dictionary<string, AssetBundle>();
    public Dictionary<string, AssetBundle> m_MainBundles = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// (int)BundleData.BundleType mapped to the asset paths loaded as main bundles of that type,
    /// read by UnLoadAllBundles(type).
    /// </summary>
    private Dictionary<int, List<string>> m_BundleList = new Dictionary<int, List<string>>();
    public List<string> m_loadedBundlePath = new List<string>();
    /// <summary>
    /// Effect paths and their callbacks, kept in step by index with cbList; ListUpdate requests
    /// each again after its clear step and then empties both lists.
    /// </summary>
    private List<string> effectList = new List<string>();
    private List<BundleLoadedCallback> cbList = new List<BundleLoadedCallback>();
    /// <summary>
    /// During a pass these point at the current queue entry's own status maps, not at copies, so a
    /// write through them would change the entry.
    /// </summary>
    private Dictionary<string, int> m_normalPath = new Dictionary<string, int>();
    private Dictionary<string, int> m_basePath = new Dictionary<string, int>();
    /// <summary>
    /// Queue entry for one requested path: the status of each base and normal dependency as
    /// (int)BundleStatus, the main bundle's status, and the waiting callbacks with their params.
    /// </summary>
    public class BundlePathData
    {
        public string mainPath;
        public BundleStatus mainType;
        /// <summary>
        /// Dependency name mapped to (int)BundleStatus; AddBundlePath starts each at BS_Disable and
        /// ReplaceBundlePathType moves it on.
        /// </summary>
        public Dictionary<string, int> basePath = new Dictionary<string, int>();
        public Dictionary<string, int> normalPath = new Dictionary<string, int>();
        // 2上一层参数列表
        public List<object[]> _params = new List<object[]>();
        /// <summary>
        /// Parallel to _params: the callback at index i goes with the params at index i.
        /// </summary>
        public List<BundleLoadedCallback> cb = new List<BundleLoadedCallback>();
    }
    private void Start()
    {
        // The GameObject that carries every CoroutinerStatus component is created once and kept
        // across scene loads by DontDestroyOnLoad; the update passes add components to it without
        // a null check.
        if (CoroutinerObj == null)
        {
            CoroutinerObj = new GameObject("CoroutinerGameObject");
            DontDestroyOnLoad(CoroutinerObj);
        }
    }

    public List<OneBundleData> m_OneBundlePath = new List<OneBundleData>();
    /// <summary>
    /// Queue entry for one standalone bundle, matched by type and bundleName, with the callbacks
    /// and params waiting on it in matching positions.
    /// </summary>
    public class OneBundleData
    {
        public AssetType type;
        public string path;
        public string bundleName;
        /// <summary>
        /// 0 means not started; a pass sets 1 just before handing the entry to a coroutine so that
        /// the next pass does not start it again; any value other than 2 blocks the clear step.
        /// </summary>
        public int status;
        public List<object[]> _params = new List<object[]>();
        public List<BundleLoadedCallback> cb = new List<BundleLoadedCallback>();
    }
    public void LoadBundleAsync(string assetPath, BundleLoadCallback cb)
    {
        // Runs synchronously despite the name: the bundle is loaded and cb is called before this
        // returns, receiving null when LoadBundle finds no bundle name or no file.
        AssetBundle bundle = LoadBundle(assetPath);
        cb(bundle);
    }

    public void NewLoadBundleAsync(String _assetPath, BundleLoadedCallback _cb, params object[] _param)
    {
        // Only queues the request; the callback runs later from the queue, or at once if the path
        // is already queued and its main bundle is cached (see AddBundlePath).
        AddBundlePath(_assetPath, _cb, _param);


    }
    public void NewLoadBundleAsync(String _assetPath, BundleLoadedCallback _cb)
    {
        // Passing null for the params argument gives a null array, so the stored params entry is
        // null rather than an empty array.
        AddBundlePath(_assetPath, _cb, null);


    }
    public void LoadDiffBundleAsync(string assetPath, BundleLoadedCallback _cb, bool _isEffect = false)
    {
        string _path = assetPath;
        var _tempCb = _cb;
        // Replace changes every occurrence, e.g. "Effect/Hit" becomes "Effect/BattleParticle/Hit";
        // other paths are queued unchanged.
        if (_path.Contains("Effect/"))
        {
            string _tmpName = _path;
            _path = _path.Replace("Effect/", "Effect/BattleParticle/");
            // The wrapper lets a null _cb be queued without failing when the queue calls it, and
            // forwards the params the queue stored, which is null here.
            AddBundlePath(_path, (_asset, _params) =>
            {
                if (_tempCb != null)
                {
                    _tempCb(_asset, _params);

                }

            }

            , null);

        }
        else
        {
            AddBundlePath(_path, (_asset, _params) =>
            {
                if (_tempCb != null)
                {
                    _tempCb(_asset, _params);

                }

            }
                       , null);
        }
    }

    public void LoadDiffBundleAsync(AssetType _type, string assetPath, BundleLoadedCallback _cb, params object[] _param)
    {

        // Synchronous: the type prefix from GetRealPath is added and the asset is loaded and
        // returned through _cb within this call.
        string _path = GetRealPath(_type, assetPath);
        m_deleteTime = Time.realtimeSinceStartup;
        // With a null _cb nothing is loaded at all, not just not reported.
        if (_cb != null)
        {
            _cb(LoadBundleInmmin(_path), _param);
        }

    }
    public UnityEngine.Object TempLoadClip(string assetPath)
    {
        // Adds the clip prefix and loads synchronously; the result is null when no bundle is
        // found, and a clean of old bundles is scheduled either way.
        string _path = GetRealPath(AssetType.AT_Clip, assetPath);
        return LoadBundleInmmin(_path);

    }

    /// <summary>
    /// 新bundle管理机制
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_bundleName"></param>
    /// <param name="_cb"></param>
    /// <param name="_param"></param>
    public void NewLoadBundleAsync(AssetType _type, string _bundleName, BundleLoadedCallback _cb, params object[] _param)
    {
        // Types other than atlas, clip and Fxb leave the path empty. Example: AT_Clip with "hero"
        // gives the model root plus "MODEL_hero_ANIM.bundle", and AT_Fxb gives
        // "MODEL_hero_TX.bundle".
        string _path = string.Empty;
        switch (_type)
        {
            case AssetType.AT_Atlas:
                _path = string.Format("{0}{1}{2}", GetPlatformStreamingAssetsPath(BundlePath.AtlasLoadPath), _bundleName, ".bundle");
                break;
            case AssetType.AT_Clip:
                _path = string.Format("{0}{1}{2}{3}", GetPlatformStreamingAssetsPath(BundlePath.ModelLoadPath), "MODEL_", _bundleName, "_ANIM.bundle");
                break;
            case AssetType.AT_Fxb:
                _path = string.Format("{0}{1}{2}{3}", GetPlatformStreamingAssetsPath(BundlePath.ModelLoadPath), "MODEL_", _bundleName, "_TX.bundle");
                break;
        }
        {
            // Ensures a "ui_common" entry is queued before the requested bundle; on the first call
            // after a clear it is added ahead of it, and the passes walk the list in order. It has
            // the default type and no callbacks.
            bool _loadingUiCommon = false;
            for (int i = 0; i < m_OneBundlePath.Count; i++)
            {
                if (m_OneBundlePath[i].bundleName == "ui_common")
                {
                    _loadingUiCommon = true;
                }
            }
            if (!_loadingUiCommon)
            {
                OneBundleData _oneBundleData = new OneBundleData();
                _oneBundleData.path = string.Format("{0}{1}{2}", GetPlatformStreamingAssetsPath(BundlePath.CommonLoadPath), "ui_common", ".bundle");
                _oneBundleData.bundleName = "ui_common";
                m_OneBundlePath.Add(_oneBundleData);
            }
        }
        {
            // Same for "all_shader": at most one such entry is added per call, and only when none
            // is in the list.
            bool _loadingShader = false;
            for (int i = 0; i < m_OneBundlePath.Count; i++)
            {
                if (m_OneBundlePath[i].bundleName == "all_shader")
                {
                    _loadingShader = true;
                }
            }
            if (!_loadingShader)
            {
                OneBundleData _oneBundleData = new OneBundleData();
                _oneBundleData.path = string.Format("{0}{1}{2}", GetPlatformStreamingAssetsPath(BundlePath.CommonLoadPath), "all_shader", ".bundle");
                _oneBundleData.bundleName = "all_shader";
                m_OneBundlePath.Add(_oneBundleData);
            }
        }
        // A repeat request for the same type and name only appends its callback and params to the
        // existing entry, so one load serves every caller.
        bool _isExist = false;
        for (int i = 0; i < m_OneBundlePath.Count; i++)
        {
            if (m_OneBundlePath[i].type == _type && m_OneBundlePath[i].bundleName == _bundleName)
            {

                _isExist = true;
                m_OneBundlePath[i].cb.Add(_cb);
                m_OneBundlePath[i]._params.Add(_param);

            }
        }
        if (!_isExist)
        {

            OneBundleData _oneBundleData = new OneBundleData();
            _oneBundleData.type = _type;
            _oneBundleData.path = _path;
            _oneBundleData.bundleName = _bundleName;
            _oneBundleData.cb.Add(_cb);
            _oneBundleData._params.Add(_param);
            m_OneBundlePath.Add(_oneBundleData);

        }
    }
    public string GetPlatformStreamingAssetsPath(string _path)
    {
             // Bundles reported to be on the SD card are read from the writable version folder;
             // all others are read from inside the application package's assets. Both branches use
             // the Android bundle folder.
             if (Singleton<AssetIndexMgr>.Instance.BundleIsInSDCard(_path))
             {
                 return string.Format("{0}{1}{2}{3}", string.Empty, StreamingAssetUrl.WriteVersionUrl, "/Bundle/Android", _path);
             }

             return string.Format("{0}{1}{2}{3}", string.Empty, UnityEngine.Application.dataPath, "!assets/Bundle/Android", _path);
    }
    /// <summary>
    /// IENUMERATORMAX limits how many new coroutine components a pass adds; LOADMAXNUM limits how
    /// many items one batch in ListUpdate or _Update1 carries.
    /// </summary>
    public int IENUMERATORMAX = 5;
    public int LOADMAXNUM=5;
    /// <summary>
    /// Per-item pass: each dependency, main bundle or standalone bundle still at BS_Disable or
    /// status 0 gets its own coroutine start; unlike ListUpdate and _Update1, normal dependencies
    /// are started without waiting for the base ones.
    /// </summary>
    public void _Update()
    {


        // With both queues empty nothing runs, so the clear step below is never reached on an
        // empty manager.
        if (m_BundlePath.Count == 0 && m_OneBundlePath.Count == 0)
        {
            return;
        }
        // The keys are copied to an array so the loop does not hold an enumerator over
        // m_BundlePath while coroutines are started.
        _keyList = new string[m_BundlePath.Count];
        m_BundlePath.Keys.CopyTo(_keyList, 0);
        // Assumed true and made false by any unfinished item; only a pass that sees everything
        // loaded reaches the clear step.
        m_isClear = true;

        for (int i = 0; i < _keyList.Length; i++)
        {
            // Tracks whether every dependency of the current entry is BS_Loaded, which gates the
            // start of its main bundle.
            m_isLoad = true;

            m_currBundle = m_BundlePath[_keyList[i]];

            _baseKeyList = new string[m_currBundle.basePath.Count];
            m_currBundle.basePath.Keys.CopyTo(_baseKeyList, 0);
            for (int j = 0; j < _baseKeyList.Length; j++)
            {



                m_basePath = m_currBundle.basePath;
                if (m_basePath[_baseKeyList[j]] != (int)BundleStatus.BS_Loaded)
                {
                    m_isLoad = false;
                    m_isClear = false;
                }




                // Below the cap a new component is added for each BS_Disable dependency; above it,
                // an idle component is reused, at most one per item visited while the idle list
                // lasts.
                if ( currIEunNum< IENUMERATORMAX)
                {
                    if (m_basePath[_baseKeyList[j]] == (int)BundleStatus.BS_Disable)
                    {
                        CoroutinerStatus _cs = CoroutinerObj.AddComponent<CoroutinerStatus>();
                        _cs.StartThisCoroutine(this, _keyList[i], _baseKeyList[j], BundleType.BT_Base, ObjCB);
                    }
                }
                else
                {
                    if (m_ienumList.Count>0&&
                        m_basePath[_baseKeyList[j]] == (int)BundleStatus.BS_Disable)
                    {
                        m_ienumList[0].StartThisCoroutine(this, _keyList[i], _baseKeyList[j], BundleType.BT_Base, ObjCB);
                        m_ienumList.RemoveAt(0);
                    }
                }
            }

            // Normal dependencies are examined in the same pass as base ones, whatever the base
            // ones' status.
            _normalKeyList = new string[m_currBundle.normalPath.Count];
            m_currBundle.normalPath.Keys.CopyTo(_normalKeyList, 0);
            for (int j = 0; j < _normalKeyList.Length; j++)
            {
                m_normalPath = m_currBundle.normalPath;
                if (m_normalPath[_normalKeyList[j]] != (int)BundleStatus.BS_Loaded)
                {
                    m_isLoad = false;
                    m_isClear = false;
                }
                //可以加载
                  if (currIEunNum < IENUMERATORMAX)

                {
                    if (m_normalPath[_normalKeyList[j]] == (int)BundleStatus.BS_Disable)
                    {
                        CoroutinerStatus _cs = CoroutinerObj.AddComponent<CoroutinerStatus>();
                        _cs.StartThisCoroutine(this, _keyList[i], _normalKeyList[j], BundleType.BT_Normal, ObjCB);
                    }
                }else{
					if (m_ienumList.Count >0&&m_normalPath[_normalKeyList[j]] == (int)BundleStatus.BS_Disable)
					{
						m_ienumList[0].StartThisCoroutine(this, _keyList[i], _normalKeyList[j], BundleType.BT_Normal, ObjCB);
						m_ienumList.RemoveAt(0);
					}

                }
            }


            // The main bundle is considered only once all its dependencies are BS_Loaded;
            // otherwise m_isClear is already false.
            if (m_isLoad)
            {
                if (m_currBundle.mainType != BundleStatus.BS_Loaded)
                {
                    m_isClear = false;
                }

                if (currIEunNum < IENUMERATORMAX)
                {
                    if (m_currBundle.mainType == BundleStatus.BS_Disable)
                    {
                        CoroutinerStatus _cs = CoroutinerObj.AddComponent<CoroutinerStatus>();
                        // For the main bundle the requested path is passed as both the asset path
                        // and the bundle name.
                        _cs.StartThisCoroutine(this, _keyList[i], _keyList[i], BundleType.BT_Main, ObjCB);
                    }
                }
                else
                {
                    if ( m_ienumList.Count>0&&
                        m_currBundle.mainType == BundleStatus.BS_Disable)
                    {
                        m_ienumList[0].StartThisCoroutine(this, _keyList[i], _keyList[i], BundleType.BT_Main, ObjCB);
                        m_ienumList.RemoveAt(0);
                    }
                }
            }

        }

        // Standalone bundles are started here; status goes to 1 before the start so that an entry
        // is never started twice from status 0.
        for (int i = 0; i < m_OneBundlePath.Count; i++)
        {
            if (currIEunNum < IENUMERATORMAX)
            {

                if (m_OneBundlePath[i].status == 0)
                {
                    m_OneBundlePath[i].status = 1;
                    CoroutinerStatus _cs = CoroutinerObj.AddComponent<CoroutinerStatus>();
                    _cs.StartThisCoroutine(this, m_OneBundlePath[i], ObjCB);
                }
            }
            else
            {

                if (m_ienumList.Count > 0 && m_OneBundlePath[i].status == 0)
                {

                    m_OneBundlePath[i].status = 1;
                    m_ienumList[0].StartThisCoroutine(this, m_OneBundlePath[i], ObjCB);
                    m_ienumList.RemoveAt(0);
                }
            }
   
        }
        // Any standalone entry not at 2 keeps the queues alive.
        for (int i = 0; i < m_OneBundlePath.Count; i++)
        {
            if (m_OneBundlePath[i].status != 2)
            {
                m_isClear = false;
            }
        }

        // Everything queued is finished: the queues are dropped, every cached bundle is unloaded
        // with Unload(false), and coroutines are stopped.
        if (m_isClear)
        {
            m_BundlePath.Clear();
            UnLoadAllBundles();
            m_loadedBundlePath.Clear();
            m_OneBundlePath.Clear();
            StopAllCoroutines();
            // Walks backwards so RemoveAt does not shift entries not yet visited; each component
            // is stopped and returned to the idle list.
            for (int i = m_ienumListPool.Count - 1; i >= 0; i--)
            {
                m_ienumListPool[i].StopAllCoroutines();
                m_ienumList.Add(m_ienumListPool[i]);
                m_ienumListPool.RemoveAt(i);
            }
        }


    }
    /// <summary>
    /// Batched pass: collects every item ready to start into one list and hands at most LOADMAXNUM
    /// of them to a single coroutine. Normal dependencies are collected only after all base ones
    /// are loaded, and the main bundle only after all dependencies are.
    /// </summary>
    public void ListUpdate()
    {

        if (m_BundlePath.Count == 0 && m_OneBundlePath.Count == 0)
        {
            return;
        }
        List<BundleDefineData> _list = new List<BundleDefineData>();
        _keyList = new string[m_BundlePath.Count];
        m_BundlePath.Keys.CopyTo(_keyList, 0);
        m_isClear = true;
        for (int i = 0; i < _keyList.Length; i++)
        {
            m_isLoad = true;

            m_currBundle = m_BundlePath[_keyList[i]];


            _baseKeyList = new string[m_currBundle.basePath.Count];
            m_currBundle.basePath.Keys.CopyTo(_baseKeyList, 0);
            for (int j = 0; j < _baseKeyList.Length; j++)
            {



                m_basePath = m_currBundle.basePath;
                if (m_basePath[_baseKeyList[j]] != (int)BundleStatus.BS_Loaded)
                {
                    m_isClear = false;
                    m_isLoad = false;
                }
                if (m_basePath[_baseKeyList[j]] == (int)BundleStatus.BS_Disable)
                {
                    BundleDefineData _bundleData = new BundleDefineData();
                    _bundleData.assetPath = _keyList[i];
                    _bundleData.bundleName = _baseKeyList[j];
                    _bundleData.type = BundleType.BT_Base;
                    _bundleData.cb = ObjCB;
                    _bundleData.isLoad = false;
                    _list.Add(_bundleData);

                }
            }
            // Skipping normal dependencies here while a base one is unloaded means a requested
            // path loads in three stages across passes: base, then normal, then main.
            if (m_isLoad)
            {
                _normalKeyList = new string[m_currBundle.normalPath.Count];
                m_currBundle.normalPath.Keys.CopyTo(_normalKeyList, 0);
                for (int j = 0; j < _normalKeyList.Length; j++)
                {
                    m_normalPath = m_currBundle.normalPath;
                    if (m_normalPath[_normalKeyList[j]] != (int)BundleStatus.BS_Loaded)
                    {
                        m_isClear = false;
                        m_isLoad = false;
                    }
                    if (m_normalPath[_normalKeyList[j]] == (int)BundleStatus.BS_Disable)
                    {

                        BundleDefineData _bundleData = new BundleDefineData();
                        _bundleData.assetPath = _keyList[i];
                        _bundleData.bundleName = _normalKeyList[j];
                        _bundleData.type = BundleType.BT_Normal;
                        _bundleData.cb = ObjCB;
                        _bundleData.isLoad = false;
                        _list.Add(_bundleData);

                    }
                }
            }
            if (m_isLoad)
            {
                if (m_currBundle.mainType != BundleStatus.BS_Loaded)
                {
                    m_isClear = false;
                }
                if (m_currBundle.mainType == BundleStatus.BS_Disable)
                {
                    BundleDefineData _bundleData = new BundleDefineData();
                    _bundleData.assetPath = _keyList[i];
                    _bundleData.bundleName = _keyList[i];
                    _bundleData.type = BundleType.BT_Main;
                    _bundleData.cb = ObjCB;
                    _bundleData.isLoad = false;
                    _list.Add(_bundleData);


                }
            }
        }
        // At most one batch is started per pass, on a new component below the cap or on the first
        // idle one above it; with neither available the list is dropped and rebuilt on the next
        // pass.
        if (_list.Count>0)
        {
            if (currIEunNum < IENUMERATORMAX)
            {
                CoroutinerStatus _cs = CoroutinerObj.AddComponent<CoroutinerStatus>();
                // Example: eight ready items with LOADMAXNUM 5 start the first five; the other
                // three are not touched here and, while still BS_Disable, are collected again on a
                // later pass.
                if (_list.Count<=LOADMAXNUM)
                {
                    _cs.StartThisCoroutine(this, _list);
                }
                else
                {
                    List<BundleDefineData> _newlist=new List<BundleDefineData>();
                    for (int i = 0; i < _list.Count; i++)
                    {
                        if (i<LOADMAXNUM)
                        {
                            _newlist.Add(_list[i]);
                        }
                    }
                    _cs.StartThisCoroutine(this, _newlist);
                }
            }
            else
            {
                if (m_ienumList.Count>0)
                {
                    if (_list.Count <= LOADMAXNUM)
                    {
                        m_ienumList[0].StartThisCoroutine(this, _list);
                        m_ienumList.RemoveAt(0);
                    }
                    else
                    {
                        List<BundleDefineData> _newlist = new List<BundleDefineData>();
                        for (int i = 0; i < _list.Count; i++)
                        {
                            if (i < LOADMAXNUM)
                            {
                                _newlist.Add(_list[i]);
                            }
                        }
                        m_ienumList[0].StartThisCoroutine(this, _newlist);
                        m_ienumList.RemoveAt(0);
                    }

                }

            }
        }


        for (int i = 0; i < m_OneBundlePath.Count; i++)
        {

            if (currIEunNum < IENUMERATORMAX)
            {

                if (m_OneBundlePath[i].status == 0)
                {
                    m_OneBundlePath[i].status = 1;
                    CoroutinerStatus _cs = CoroutinerObj.AddComponent<CoroutinerStatus>();
                    _cs.StartThisCoroutine(this, m_OneBundlePath[i], ObjCB);
                }
            }
            else
            {

                if (m_OneBundlePath[i].status == 0 && m_ienumList.Count > 0)
                {
                    m_OneBundlePath[i].status = 1;
                    m_ienumList[0].StartThisCoroutine(this, m_OneBundlePath[i], ObjCB);
                    m_ienumList.RemoveAt(0);
                }
            }
        }
        for (int i = 0; i < m_OneBundlePath.Count; i++)
        {
            if (m_OneBundlePath[i].status != 2)
            {
                m_isClear = false;
            }
        }

        if (m_isClear)
        {
            m_BundlePath.Clear();
            UnLoadAllBundles();
            m_loadedBundlePath.Clear();
            m_OneBundlePath.Clear();
            StopAllCoroutines();
            _list.Clear();
            // After the clear, each queued effect path is logged and requested again with the
            // callback at the same index, so the request enters the now empty m_BundlePath.
            for (int i = 0; i < effectList.Count; i++)
            {
                EldaRaCore.LogError(effectList[i]);
                LoadDiffBundleAsync(effectList[i], cbList[i], true);
            }
            if(effectList.Count!=0){ 
                effectList.Clear(); cbList.Clear();
            }
        }
    }

    /// <summary>
    /// Passed as the completion callback to every coroutine start; its body is empty, so anything
    /// returned through it is discarded.
    /// </summary>
    private void ObjCB(System.Object _obj)
    {
    }

    #region 新bundle管理机制
    /// <summary>
    /// Batched pass like ListUpdate, but it starts work through StartThisBundleCoroutine and
    /// records each component it uses in m_ienumListPool, so the clear step can stop them and move
    /// them back to m_ienumList.
    /// </summary>
    public void _Update1()
    {
        if (m_BundlePath.Count == 0 && m_OneBundlePath.Count == 0)
        {
            return;
        }
        List<BundleDefineData> _list = new List<BundleDefineData>();
        _keyList = new string[m_BundlePath.Count];
        m_BundlePath.Keys.CopyTo(_keyList, 0);
        m_isClear = true;
        for (int i = 0; i < _keyList.Length; i++)
        {
            m_isLoad = true;

            m_currBundle = m_BundlePath[_keyList[i]];


            _baseKeyList = new string[m_currBundle.basePath.Count];
            m_currBundle.basePath.Keys.CopyTo(_baseKeyList, 0);
            for (int j = 0; j < _baseKeyList.Length; j++)
            {



                m_basePath = m_currBundle.basePath;
                if (m_basePath[_baseKeyList[j]] != (int)BundleStatus.BS_Loaded)
                {
                    m_isClear = false;
                    m_isLoad = false;
                }
                if (m_basePath[_baseKeyList[j]] == (int)BundleStatus.BS_Disable)
                {
                    BundleDefineData _bundleData = new BundleDefineData();
                    _bundleData.assetPath = _keyList[i];
                    _bundleData.bundleName = _baseKeyList[j];
                    _bundleData.type = BundleType.BT_Base;
                    _bundleData.cb = ObjCB;
                    _bundleData.isLoad = false;
                    _list.Add(_bundleData);

                }
            }
            if (m_isLoad)
            {
                _normalKeyList = new string[m_currBundle.normalPath.Count];
                m_currBundle.normalPath.Keys.CopyTo(_normalKeyList, 0);
                for (int j = 0; j < _normalKeyList.Length; j++)
                {
                    m_normalPath = m_currBundle.normalPath;
                    if (m_normalPath[_normalKeyList[j]] != (int)BundleStatus.BS_Loaded)
                    {
                        m_isClear = false;
                        m_isLoad = false;
                    }
                    if (m_normalPath[_normalKeyList[j]] == (int)BundleStatus.BS_Disable)
                    {

                        BundleDefineData _bundleData = new BundleDefineData();
                        _bundleData.assetPath = _keyList[i];
                        _bundleData.bundleName = _normalKeyList[j];
                        _bundleData.type = BundleType.BT_Normal;
                        _bundleData.cb = ObjCB;
                        _bundleData.isLoad = false;
                        _list.Add(_bundleData);

                    }
                }
            }
            if (m_isLoad)
            {
                if (m_currBundle.mainType != BundleStatus.BS_Loaded)
                {
                    m_isClear = false;
                }
                if (m_currBundle.mainType == BundleStatus.BS_Disable)
                {

                    BundleDefineData _bundleData = new BundleDefineData();
                    _bundleData.assetPath = _keyList[i];
                    _bundleData.bundleName = _keyList[i];
                    _bundleData.type = BundleType.BT_Main;
                    _bundleData.cb = ObjCB;
                    _bundleData.isLoad = false;
                    _list.Add(_bundleData);


                }
            }
        }
        if (_list.Count > 0)
        {
            if (currIEunNum < IENUMERATORMAX)
            {
                CoroutinerStatus _cs = CoroutinerObj.AddComponent<CoroutinerStatus>();
                if (_list.Count <= LOADMAXNUM)
                {
                    // Registered before the start so the component is tracked for the clear step
                    // even if the work finishes at once.
                    m_ienumListPool.Add(_cs);
                    _cs.StartThisBundleCoroutine(this, _list);
                }
                else
                {
                    List<BundleDefineData> _newlist = new List<BundleDefineData>();
                    for (int i = 0; i < _list.Count; i++)
                    {
                        if (i < LOADMAXNUM)
                        {
                            _newlist.Add(_list[i]);
                        }
                    }
                    m_ienumListPool.Add(_cs);
                    _cs.StartThisBundleCoroutine(this, _newlist);
                }
            }
            else
            {
                if (m_ienumList.Count > 0)
                {
                    if (_list.Count <= LOADMAXNUM)
                    {
                        m_ienumListPool.Add(m_ienumList[0]);
                        m_ienumList[0].StartThisBundleCoroutine(this, _list);
                        m_ienumList.RemoveAt(0);
                    }
                    else
                    {
                        List<BundleDefineData> _newlist = new List<BundleDefineData>();
                        for (int i = 0; i < _list.Count; i++)
                        {
                            if (i < LOADMAXNUM)
                            {
                                _newlist.Add(_list[i]);
                            }
                        }
                        m_ienumListPool.Add(m_ienumList[0]);
                        m_ienumList[0].StartThisBundleCoroutine(this, _newlist);
                        m_ienumList.RemoveAt(0);
                    }

                }

            }
        }


        // Standalone bundles are still started one per component, outside the LOADMAXNUM batch.
        for (int i = 0; i < m_OneBundlePath.Count; i++)
        {

            if (currIEunNum < IENUMERATORMAX)
            {

                if (m_OneBundlePath[i].status == 0)
                {
                    m_OneBundlePath[i].status = 1;
                    CoroutinerStatus _cs = CoroutinerObj.AddComponent<CoroutinerStatus>();
                    _cs.StartThisBundleCoroutine(this, m_OneBundlePath[i], ObjCB);

                }
            }
            else
            {

                if (m_OneBundlePath[i].status == 0 && m_ienumList.Count > 0)
                {

                    m_OneBundlePath[i].status = 1;
                    m_ienumList[0].StartThisBundleCoroutine(this, m_OneBundlePath[i], ObjCB);
                    m_ienumList.RemoveAt(0);

                }
            }
        }
        for (int i = 0; i < m_OneBundlePath.Count; i++)
        {
            if (m_OneBundlePath[i].status != 2)
            {

                m_isClear = false;
            }
        }

        if (m_isClear)
        {

            m_BundlePath.Clear();
            UnLoadAllBundles();
            m_loadedBundlePath.Clear();
            m_OneBundlePath.Clear();
            StopAllCoroutines();
            _list.Clear();
            // Stops the work on every component this pass handed out and returns them all to the
            // idle list for reuse after the clear.
            for (int i = m_ienumListPool.Count - 1; i >= 0; i--)
            {
                m_ienumListPool[i].StopAllCoroutines();
                m_ienumList.Add(m_ienumListPool[i]);
                m_ienumListPool.RemoveAt(i);
            }
        }
    }
    #endregion


    /// <summary>
    /// Results of the latest pass, recomputed from scratch each time a pass runs.
    /// </summary>
    private bool m_isClear = false;
    private bool m_isLoad = false;
    /// <summary>
    /// Set in Start; every CoroutinerStatus component used by the passes lives on this object.
    /// </summary>
    private GameObject CoroutinerObj;


    public T LoadBundleInmmin<T>(string assetPath) where T : UnityEngine.Object
    {
        // Loads the bundle and its dependencies synchronously, takes the asset named by assetPath,
        // and casts with as, so a wrong type gives null as well as a missing bundle.
        AssetBundle _bundle = LoadBundle(assetPath);
        if (_bundle != null)
        {
            T _obj = _bundle.Load(assetPath) as T;
            // Unload(false) frees the bundle's data but keeps the loaded asset; the dictionary
            // entry remains and is cleared later by IsBundleLoaded or the unload methods.
            _bundle.Unload(false);
            return _obj;
        }
        return null;
    }
    public UnityEngine.Object LoadBundleInmmin(string assetPath)
    {
        AssetBundle _bundle = LoadBundle(assetPath);
        if (_bundle != null)
        {

            UnityEngine.Object _obj = _bundle.Load(assetPath);
            _bundle.Unload(false);
            // Invoke finds the method by name, so renaming InmminInvortCleanBundle stops the
            // delayed clean without a compile error. A clean is scheduled on both the found and
            // not-found paths.
            Invoke("InmminInvortCleanBundle", 0.2f);
            return _obj;
        }
        Invoke("InmminInvortCleanBundle", 0.2f);
        return null;

    }
    public void InmminInvortCleanBundle()
    {
        // Drops bundles whose timestamp is at least 0.2 seconds old; IsBundleLoaded refreshes the
        // timestamp, so a bundle used again within that time survives this run.
        if (assetsBeginTimeList.Count == 0)
        {
            return;
        }
        List<string> _bundleList = new List<string>();
        var _itor = assetsBeginTimeList.GetEnumerator();

        while (_itor.MoveNext())
        {

            // Example: a bundle stamped at 10.0 and checked at 10.2 gives 0.2 ≥ 0.2 and is
            // unloaded; one stamped at 10.1 stays until a later clean.
            if (Time.realtimeSinceStartup - _itor.Current.Value >= 0.2f)
            {
                _bundleList.Add(_itor.Current.Key);
                // A name is looked up in both the main and normal caches, since timestamps come
                // from both; a name in neither is simply dropped from the timing list.
                UnloadMainBundle(_itor.Current.Key, false);
                UnloadNormalBundle(_itor.Current.Key, false);
            }

        }
        // Timing entries are removed after the loop because changing a Dictionary while
        // enumerating it throws; the unload calls above do not touch assetsBeginTimeList.
        for (int i = 0; i < _bundleList.Count; i++)
        {
            if (assetsBeginTimeList.ContainsKey(_bundleList[i]))
            {
                assetsBeginTimeList.Remove(_bundleList[i]);
            }
        }
        _bundleList.Clear();
        _bundleList = null;
    }

    public AssetBundle LoadBundle(string assetPath)
    {
        //因为现在所有的资源都是通过加载bundle实现的，我们需要通过assetPath取得bundleName

        string bundleName = Singleton<AssetIndexMgr>.Instance.GetBundleName(assetPath);
        // An asset the index does not know yields null with a warning rather than an exception.
        if (string.IsNullOrEmpty(bundleName))
        {
            EldaRaCore.LogWarning(string.Format("LoadBundle empty! assetPath is {0}", assetPath));
            return null;
        }

        // A hit in any tier under the bundle name is returned as is, with no dependency check.
        AssetBundle mainBundle = IsBundleLoaded(bundleName);


        if (mainBundle == null)
        {
            // Dependencies are loaded before the main bundle so they are present when assets are
            // loaded from it.
            LoadBaseDependencies(assetPath);
            LoadNormalDependencies(assetPath);
            LoadMainBundle(assetPath);
            // LoadMainBundle always stores a value under bundleName when it gets this far,
            // possibly a null placeholder, in which case null is returned and the placeholder is
            // dropped on the next lookup.
            mainBundle = m_MainBundles[bundleName];
        }

        return mainBundle;
    }
    private void RemoveBundle(OneBundleData _data)
    {
        // Walks backwards so RemoveAt does not skip the entry after a removed one; every entry
        // matching both type and name is removed.
        for (int i = m_OneBundlePath.Count - 1; i >= 0; i--)
        {
            if (m_OneBundlePath[i].type == _data.type && m_OneBundlePath[i].bundleName == _data.bundleName)
            {
                m_OneBundlePath.RemoveAt(i);
            }
        }

    }

    public BundlePathData AddBundlePath(string _bundleName, BundleLoadedCallback _cb, params object[] _param)
    {


        // A path already queued either answers at once or joins the waiting callbacks; it never
        // creates a second entry.
        if (m_BundlePath.ContainsKey(_bundleName))
        {
            // When the main bundle is cached under this same string the callback runs
            // synchronously, with null for a placeholder and otherwise the asset of that name
            // loaded from the bundle.
            if (m_MainBundles.ContainsKey(_bundleName))
            {
                if (null == m_MainBundles[_bundleName])
                {
                    _cb(null, _param);
                }
                else {
                    _cb(m_MainBundles[_bundleName].Load(_bundleName), _param);
                }

            }
            else
            {
                // Not yet loaded: the callback and its params are appended at matching positions
                // to the existing entry.
                m_BundlePath[_bundleName].cb.Add(_cb);
                m_BundlePath[_bundleName]._params.Add(_param == null ? null : _param);
            }
            return m_BundlePath[_bundleName];
        }
        else
        {
            // A new entry lists every base and normal dependency from the index at BS_Disable,
            // skipping duplicate names; the main status keeps its default and the entry is picked
            // up by the next update pass.
            BundlePathData _tempBundleData = new BundlePathData();
            List<string> _basePathList = Singleton<AssetIndexMgr>.Instance.GetBaseDependencies(_bundleName);
            for (int i = 0; i < _basePathList.Count; i++)
            {


                if (!_tempBundleData.basePath.ContainsKey(_basePathList[i]))
                {

                    _tempBundleData.basePath.Add(_basePathList[i], (int)BundleStatus.BS_Disable);
                }
            }
            List<string> _normalPathList = Singleton<AssetIndexMgr>.Instance.GetNormalDependencies(_bundleName);
            for (int i = 0; i < _normalPathList.Count; i++)
            {


                if (!_tempBundleData.normalPath.ContainsKey(_normalPathList[i]))
                {
                    _tempBundleData.normalPath.Add(_normalPathList[i], (int)BundleStatus.BS_Disable);
                }
            }



            _tempBundleData.cb.Add(_cb);
            _tempBundleData._params.Add(_param == null ? null : _param);
            m_BundlePath.Add(_bundleName, _tempBundleData);
            return _tempBundleData;
        }

    }

    /// <summary>
    /// Moves one item of a queued path to a new status; nothing happens for an unknown path or for
    /// a dependency name the entry does not list.
    /// </summary>
    public void ReplaceBundlePathType(string _assetPath, string _bundleName, BundleType _type, BundleStatus _isLoad = BundleStatus.BS_Loading)
    {
        if (m_BundlePath.ContainsKey(_assetPath))
        {
            switch (_type)
            {
                case BundleType.BT_Base:
                    if (m_BundlePath[_assetPath].basePath.ContainsKey(_bundleName))
                    {
                        m_BundlePath[_assetPath].basePath[_bundleName] = (int)_isLoad;
                    }
                    break;
                case BundleType.BT_Normal:
                    if (m_BundlePath[_assetPath].normalPath.ContainsKey(_bundleName))
                    {
                        m_BundlePath[_assetPath].normalPath[_bundleName] = (int)_isLoad;
                    }
                    break;
                case BundleType.BT_Main:
                    // The main status is set without a name check, since each entry has exactly
                    // one main bundle.
                    m_BundlePath[_assetPath].mainType = _isLoad;
                    break;
                default:
                    break;
            }
        }
    }



    //加载依赖的bundle
    private void LoadBaseDependencies(string assetPath)
    {
        // Base dependencies are loaded synchronously and get no timestamp, so they stay cached
        // until UnLoadAllBundles.
        List<string> assetBundleList = Singleton<AssetIndexMgr>.Instance.GetBaseDependencies(assetPath);

        for (int i = 0; i < assetBundleList.Count; i++)
        {
            // A null result from IsBundleLoaded means any null placeholder under this name has
            // just been removed, so the Add below does not meet an existing key.
            if (IsBundleLoaded(assetBundleList[i]) == null)
            {
                string _path = Singleton<AssetIndexMgr>.Instance.GetBundlePath(assetBundleList[i]);
                // An empty path or one equal to the bare extension means there is no file; a null
                // placeholder is stored so this lookup does not load it again.
                if (_path == string.Empty || _path == UncleConfig.AssetBundleExt)
                {
                    m_BaseBundles.Add(assetBundleList[i], null);
                }
                else
                {
                    m_BaseBundles.Add(assetBundleList[i], AssetBundle.CreateFromFile(GetPlatformStreamingAssetsPath(_path)));
                }
            }
        }
    }
  
    //加载依赖的bundle
    private void LoadNormalDependencies(string assetPath)
    {
        // Same as for base dependencies, except that loaded normal bundles are timestamped so the
        // timed clean can drop them.
        List<string> assetBundleList = Singleton<AssetIndexMgr>.Instance.GetNormalDependencies(assetPath);

        for (int i = 0; i < assetBundleList.Count; i++)
        {
            if (IsBundleLoaded(assetBundleList[i]) == null)
            {
                string _path = Singleton<AssetIndexMgr>.Instance.GetBundlePath(assetBundleList[i]);
                if (_path == string.Empty || _path == UncleConfig.AssetBundleExt)
                {
                    m_NormalBundles.Add(assetBundleList[i], null);
                }
                else
                {
                    m_NormalBundles.Add(assetBundleList[i], AssetBundle.CreateFromFile(GetPlatformStreamingAssetsPath(_path)));
                    // The timestamp is set or refreshed when the bundle is created.
                    if (assetsBeginTimeList.ContainsKey(assetBundleList[i]))
                    {
                        assetsBeginTimeList[assetBundleList[i]] = Time.realtimeSinceStartup;
                    }
                    else
                    {
                        assetsBeginTimeList.Add(assetBundleList[i], Time.realtimeSinceStartup);
                    }
                }
            }
        }
    }


    private void LoadMainBundle(string assetPath)
    {
        string bundleName = Singleton<AssetIndexMgr>.Instance.GetBundleName(assetPath);
        // An asset without a bundle name is logged and skipped; LoadBundle has already returned
        // before this for such a path.
        if (string.IsNullOrEmpty(bundleName))
        {
            EldaRaCore.LogError(string.Format("LoadMainBundle Path Error{0}", assetPath));
            return;
        }
       
        if (IsBundleLoaded(bundleName) == null)
        {
            BundleData.BundleType bundleType = Singleton<AssetIndexMgr>.Instance.GetBundleType(assetPath);

            // The asset path is recorded under its bundle type before the file is opened, so
            // placeholders are recorded too and UnLoadAllBundles(type) will visit them.
            if (!m_BundleList.ContainsKey((int)bundleType))
            {
                m_BundleList.Add((int)bundleType, new List<string>());
            }
            m_BundleList[(int)bundleType].Add(assetPath);

            string _main = Singleton<AssetIndexMgr>.Instance.GetBundlePath(bundleName);

            if (_main == string.Empty || _main == UncleConfig.AssetBundleExt)
            {
                m_MainBundles.Add(bundleName, null);
            }
            else
            {

                // The main bundle is opened from the platform path and timestamped for the timed
                // clean.
                m_MainBundles.Add(bundleName, AssetBundle.CreateFromFile(GetPlatformStreamingAssetsPath(_main)));
                if (assetsBeginTimeList.ContainsKey(bundleName))
                {
                    assetsBeginTimeList[bundleName] = Time.realtimeSinceStartup;
                }
                else
                {
                    assetsBeginTimeList.Add(bundleName, Time.realtimeSinceStartup);
                }
            }
        }
    }

    public void UnloadMainBundle(string bundleName, bool unloadAllLoadedObjects)
    {


        // A name missing from the cache is ignored; a null placeholder is removed without an
        // Unload call.
        AssetBundle _bundle;


        if (m_MainBundles.TryGetValue(bundleName, out _bundle))
        {
            if (_bundle != null)
            {
                _bundle.Unload(unloadAllLoadedObjects);
            }
            m_MainBundles.Remove(bundleName);
        }
    }

    private void UnloadNormalBundle(string bundleName, bool unloadAllLoadedObjects)
    {
        // Same rules as UnloadMainBundle, for the normal-dependency cache.
        AssetBundle _bundle;


        if (m_NormalBundles.TryGetValue(bundleName, out _bundle))
        {

            if (_bundle != null)
            {
                _bundle.Unload(unloadAllLoadedObjects);
            }
            m_NormalBundles.Remove(bundleName);
        }
    }

    /// <summary>
    /// 根据Type卸载已经加载的mainBundle
    /// </summary>
    /// <param name="type"></param>
    public void UnLoadAllBundles(BundleData.BundleType type)
    {
        List<string> _bundlelist;
        // Unloads the main bundle and normal dependencies of every asset path recorded under this
        // type, then forgets the type; base bundles stay, and a normal dependency shared with
        // another type's bundle is unloaded too and reloaded on its next use.
        if (m_BundleList.TryGetValue((int)type, out _bundlelist))
        {
            for (int i = 0; i < _bundlelist.Count; i++)
            {
                UnloadMainBundle(Singleton<AssetIndexMgr>.Instance.GetBundleName(_bundlelist[i]), false);
                List<string> assetBundleList = Singleton<AssetIndexMgr>.Instance.GetNormalDependencies(_bundlelist[i]);

                for (int j = 0; j < assetBundleList.Count; j++)
                {
                    UnloadNormalBundle(assetBundleList[j], false);
                }
            }
            m_BundleList.Remove((int)type);
        }

    }
    public void UnLoadAllBundles()
    {
        // Every tier is unloaded with Unload(false), which leaves objects already loaded from the
        // bundles alive, then emptied; timestamps are left in place and the timed clean later
        // finds no cache entry for them and drops them.
        var _itor = m_MainBundles.GetEnumerator();
        while (_itor.MoveNext())
        {
            if (_itor.Current.Value != null)
            {
                _itor.Current.Value.Unload(false);

            }
        }
        m_MainBundles.Clear();

        _itor = m_NormalBundles.GetEnumerator();
        while (_itor.MoveNext())
        {
            if (_itor.Current.Value != null)
            {
                _itor.Current.Value.Unload(false);

            }
        }
        m_NormalBundles.Clear();
        _itor = m_BaseBundles.GetEnumerator();
        while (_itor.MoveNext())
        {
            if (_itor.Current.Value != null)
            {
                _itor.Current.Value.Unload(false);

            }
        }
        m_BaseBundles.Clear();

        m_BundleList.Clear();

        // Frees loaded assets that are no longer referenced now that the bundles are released.
        Resources.UnloadUnusedAssets();
    }

    public AssetBundle IsBundleLoaded(string bundleName)
    {

        AssetBundle _bundle;
        // Tiers are searched base, normal, then main, and the first real bundle wins. A stored
        // value that compares equal to null, whether a placeholder or a Unity object that no
        // longer exists, is removed along with its timestamp, and the search goes on.
        if (m_BaseBundles.TryGetValue(bundleName, out _bundle))
        {
            if (_bundle == null)
            {
                m_BaseBundles.Remove(bundleName);
            }
            else
            {
                return _bundle;
            }


        }
        if (m_NormalBundles.TryGetValue(bundleName, out _bundle))
        {
            if (_bundle == null)
            {
                m_NormalBundles.Remove(bundleName);
                if (assetsBeginTimeList.ContainsKey(bundleName))
                {
                    assetsBeginTimeList.Remove(bundleName);

                }
            }
            else
            {
                // A hit in the normal or main tier refreshes its timestamp, which postpones the
                // timed clean for that bundle.
                if (assetsBeginTimeList.ContainsKey(bundleName))
                {
                    assetsBeginTimeList[bundleName] = Time.realtimeSinceStartup;

                }
                return _bundle;
            }

        }
        if (m_MainBundles.TryGetValue(bundleName, out _bundle))
        {
            if (_bundle == null)
            {
                m_MainBundles.Remove(bundleName);
                if (assetsBeginTimeList.ContainsKey(bundleName))
                {
                    assetsBeginTimeList.Remove(bundleName);
                }
            }
            else
            {
                if (assetsBeginTimeList.ContainsKey(bundleName))
                {
                    assetsBeginTimeList[bundleName] = Time.realtimeSinceStartup;

                }
                return _bundle;
            }

        }

        return null;
    }

    public bool AssetsIsInBundle(AssetType _type, string _path)
    {
        // The asset counts as bundled unless the index returns an empty string for the
        // type-prefixed path.
        if (string.Empty == Singleton<AssetIndexMgr>.Instance.GetBundleAssetPath(
            GetRealPath(_type, _path)
            ))
        {
            return false;
        }
        return true;

    }

    public string GetRealPath(AssetType _type, string _path)
    {

        // Adds the folder prefix for the type, e.g. AT_Audio with "hit" gives SoundPath + "hit";
        // AT_Pet and AT_Riding share PetPath, and types with no case return the path unchanged.
        switch (_type)
        {

            case AssetType.AT_Audio:
                _path = string.Format("{0}{1}", BundlePath.SoundPath, _path);
                break;
            case AssetType.AT_Clip:
                _path = string.Format("{0}{1}", BundlePath.CliploadPath, _path);
                break;
            case AssetType.AT_Effect:
                _path = string.Format("{0}{1}", BundlePath.effectPath, _path);
                break;
            case AssetType.AT_Fxb:
                _path = string.Format("{0}{1}", BundlePath.FBXLoadPath, _path);
                break;
            case AssetType.AT_Material:
                _path = string.Format("{0}{1}", BundlePath.MaterialPath, _path);
                break;
            case AssetType.AT_Opera:
                _path = string.Format("{0}{1}", BundlePath.OperaPath, _path);
                break;
            case AssetType.AT_Pet:
                _path = string.Format("{0}{1}", BundlePath.PetPath, _path);
                break;
            case AssetType.AT_Player:
                _path = string.Format("{0}{1}", BundlePath.ModelPath, _path);
                break;
            case AssetType.AT_Riding:
                _path = string.Format("{0}{1}", BundlePath.PetPath, _path);
                break;
            case AssetType.AT_Ui:
                _path = string.Format("{0}{1}", BundlePath.UiPath, _path);
                break;
            case AssetType.AT_Weapon:
                _path = string.Format("{0}{1}", BundlePath.WeaponPath, _path);
                break;
            case AssetType.AT_Wings:
                _path = string.Format("{0}{1}", BundlePath.WingPath, _path);
                break;

        }
        return _path;
    }

    public void ClearBundle()
    {
        // The same reset as a pass's clear step, done on demand: queued requests are dropped
        // without their callbacks being called, every cached bundle is unloaded, and pooled
        // components are stopped and returned to the idle list.
        m_BundlePath.Clear();
        UnLoadAllBundles();
        m_loadedBundlePath.Clear();
        m_OneBundlePath.Clear();
        StopAllCoroutines();
        for (int i = m_ienumListPool.Count - 1; i >= 0; i--)
        {
            m_ienumListPool[i].StopAllCoroutines();
            m_ienumList.Add(m_ienumListPool[i]);
            m_ienumListPool.RemoveAt(i);
        }
    }

}
