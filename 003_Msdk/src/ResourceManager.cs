/*
 * Keeps a path-keyed cache of loaded Unity objects in front of three loaders: a ResourceLoader, a
 * WWWBundleLoader and an AssetBundleManager. Initiate must run first to build the name-to-path
 * index. It also supplies the per-path wait times. Most lookups resolve a name to a path, check
 * the cache, load on a miss, and store the result through AddToMap. Entries given a wait time
 * expire through Update, ticking once per second. Other entries stay until ReleaseResource,
 * ClearResources(true) or a forced clear removes them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Cache entry. RemainSec -1 means it never expires on its own; a positive value counts down once
/// per Update pass, and reaching 0 marks it for removal.
/// </summary>
public class ResourceInfo
{
    public UnityEngine.Object Res;

    public int RemainSec;
}

public class GameResourceMgr {
    const float checkRemainTick = 1f;

    ResourceLoader m_loader;
    WWWBundleLoader m_bundleLoader;
    /// <summary>
    /// Maps a bare file name, the text after the last '/', to its full configured path; filled by
    /// Initiate.
    /// </summary>
    Dictionary<string, string> m_nameToPathDic;
    AssetBundleManager m_assetBundleMgr;
    Dictionary<string, ResourceInfo> m_pathToResourceMap;
    AssetBundleLoadPathMap m_pathMap;
    private float m_preTime = 0f;
    /// <summary>
    /// Scratch list that lets Update collect expired keys during enumeration and remove them
    /// afterwards, since a Dictionary cannot be modified inside foreach.
    /// </summary>
    private List<string> m_clearResList = new List<string>();
    private HashSet<string> m_resourcesPathRedirect = null;
    //资源类型和desc值映射
    private Dictionary<int,Type> m_typeDic;

    public GameResourceMgr()
    {
        // A persistent host GameObject keeps the three loader components alive across scene loads.
        GameObject go = new GameObject();
        GameObject.DontDestroyOnLoad(go);
        m_loader = go.AddComponent<ResourceLoader>();
        m_bundleLoader = go.AddComponent<WWWBundleLoader>();
        m_assetBundleMgr = go.AddComponent<AssetBundleManager>();
        m_nameToPathDic = new Dictionary<string,string>();
        m_pathToResourceMap = new Dictionary<string,ResourceInfo>();
        m_preTime = Time.time;
        // Asset types absent here, such as AT_Atlas, fall back to UnityEngine.Object in
        // AnsycGetResourceByPath.
        m_typeDic = new Dictionary<int,Type>(){
            {(int)AssetType.AT_Audio,typeof(AudioClip)},
            {(int)AssetType.AT_Default,typeof(GameObject)},
            {(int)AssetType.AT_Clip,typeof(AnimationClip)},
            {(int)AssetType.AT_Controller,typeof(RuntimeAnimatorController)},
            {(int)AssetType.AT_Effect,typeof(GameObject)},
            {(int)AssetType.AT_Element,typeof(GameObject)},
            {(int)AssetType.AT_FxMaterial,typeof(Material)},
            {(int)AssetType.AT_Font,typeof(GameObject)},
            {(int)AssetType.AT_HitEffect,typeof(GameObject)},
            {(int)AssetType.AT_Model,typeof(GameObject)},
            {(int)AssetType.AT_Skill,typeof(GameObject)},
            {(int)AssetType.AT_Sprt,typeof(GameObject)},
            {(int)AssetType.AT_Texture,typeof(Texture2D)},
            {(int)AssetType.AT_UI,typeof(GameObject)},
            {(int)AssetType.AT_Unit,typeof(GameObject)},
            {(int)AssetType.AT_Weapon,typeof(GameObject)}
        };
    }

    public void Initiate()
    {
        ResourcePathStore pathStore = TGLocalDataManager.GetLocalDataMap<ResourcePathStore>();
        if (pathStore != null)
        {
            foreach (KeyValuePair<string, ResourceType> pathDataPair in pathStore.m_resourcePathList)
            {
                // Key "UI/Hero/Icon" gives name "Icon", and a key with no '/' gives LastIndexOf
                // -1, so the whole key is used; names must be unique, as Dictionary.Add throws on
                // a duplicate key.
                string name = pathDataPair.Key.Substring( pathDataPair.Key.LastIndexOf("/")+1 );
                m_nameToPathDic.Add( name, pathDataPair.Key );
            }
        }

        // Until this is set, AddToMap finds no wait times and caches every entry with no expiry.
        m_pathMap = TGLocalDataManager.GetLocalDataMap<AssetBundleLoadPathMap>();
    }

    //每秒倒计时，释放到期的资源
    public void Update()
    {
        // Runs at most once per second of Time.time. An entry cached with wait 3 goes 3→2→1→0 over
        // three passes and is removed in the pass that reaches 0. Entries at -1 are never counted
        // down.
        if ((Time.time - m_preTime) >= checkRemainTick)
        {
            m_preTime = Time.time;
            foreach (KeyValuePair<string, ResourceInfo> tmp in m_pathToResourceMap)
            {
                if (tmp.Value.RemainSec > 0)
                {
                    tmp.Value.RemainSec -= 1;
                }
                if (tmp.Value.RemainSec == 0)
                {
                    m_clearResList.Add(tmp.Key);
                }
            }
            RemoveResPathList(m_clearResList);
            m_clearResList.Clear();
        }
    }

    /// <summary>
    /// 加载检查是否有更新的配置好的路径的资源
    /// </summary>
    /// <param name="filefullName">文件全名</param>
    /// <param name="defaultPath">默认路径(Resources目录下的资源名)</param>
    /// <param name="loaded">回调</param>
    [System.Obsolete("use NewMethod LoadResCheckUpdate")]
    public void LoadTextureCheckUpdate( string filefullName, string defaultPath, OnResourceLoaded<Texture2D> loaded, bool forceAssetBundle = true )
    {
        // With forceAssetBundle, "a.png" becomes "a.assetbundle" before the updated-file lookup;
        // if none is found, defaultPath is loaded synchronously instead.
        filefullName = forceAssetBundle ? Path.ChangeExtension( filefullName, "assetbundle" ) : filefullName;

        string url = StreamingAssetUrl.GetFileReadPathCheckAllDic( filefullName );
        if ( string.IsNullOrEmpty( url ) )
        {
            if ( null != loaded )
            {
                loaded( GetResourceByPath<Texture2D>( defaultPath ) );
            }
        }
        else
        {
            m_bundleLoader.LoadTextureByPath( url, loaded );
        }
    }

    public void LoadResCheckUpdate( string filefullName, string defaultPath, AssetType type, OnResourceLoaded<UnityEngine.Object> loaded, bool forceAssetBundle = true )
    {
        // An empty defaultPath falls back to filefullName, which then also serves as the cache
        // key.
        defaultPath = string.IsNullOrEmpty( defaultPath ) ? filefullName : defaultPath;
        // A cache hit calls loaded at once, without looking for an updated bundle.
        UnityEngine.Object obj = GetCatchResByPath<UnityEngine.Object>( defaultPath );
        if ( null != obj )
        {
            loaded( obj );
        }
        else
        {
            filefullName = forceAssetBundle ? Path.ChangeExtension( filefullName, "assetbundle" ) : filefullName;

            string url = StreamingAssetUrl.GetFileReadPathCheckAllDic( filefullName );
            // No updated file exists, so defaultPath goes through the normal async load, which
            // also caches it.
            if ( string.IsNullOrEmpty( url ) )
            {
                AnsycGetResourceByPath( defaultPath, type, delegate( UnityEngine.Object obj2, object[] param )
                {
                    if ( loaded != null )
                    {
                        loaded( obj2 );
                    }
                } );
            }
            else
            {
                m_bundleLoader.WWWLoadAnsyc( url, delegate( WWW www )
                    {
                        if ( null != www.assetBundle )
                        {
                            if ( null != loaded )
                            {
                                // 图集资源
                                if ( null != www.assetBundle.mainAsset )
                                {
                                    // For atlases the bundle's main asset is a GameObject, and its
                                    // UIAtlas component is what gets cached and passed on. If that
                                    // GameObject has no UIAtlas, loaded is not called.
                                    if ( type == AssetType.AT_Atlas )
                                    {
                                        GameObject go = www.assetBundle.mainAsset as GameObject;
                                        if ( null != go )
                                        {
                                            UIAtlas atlas = go.GetComponent<UIAtlas>();
                                            if ( null != atlas )
                                            {
                                                AddToMap( atlas, defaultPath );
                                                loaded( atlas );
                                            }

                                            // Unload(false) frees the bundle but keeps objects
                                            // already loaded from it, so the cached atlas stays
                                            // usable; the return skips the second Unload below.
                                            www.assetBundle.Unload( false );

                                            return;
                                        }
                                    }

                                    // Other main assets are cached under defaultPath, so the next
                                    // call hits the cache.
                                    AddToMap( www.assetBundle.mainAsset, defaultPath );
                                    loaded( www.assetBundle.mainAsset );
                                }
                                // 其他类型资源
                                else
                                {
                                    loaded( www.assetBundle.mainAsset );
                                }
                            }

                            www.assetBundle.Unload( false );
                        }
                    } );
            }
        }
    }

    /// <summary>
    /// Returns null when the path is not cached or the cached object is not a T.
    /// </summary>
    private T GetCatchResByPath<T>(string resourcePath) where T : UnityEngine.Object
    {
        T res = default(T);
        if (m_pathToResourceMap.ContainsKey(resourcePath))
        {
            res = m_pathToResourceMap[resourcePath].Res as T;
        }
        return res;
    }

    public T GetCatcheResourceByPath<T>(string resourcePath) where T : UnityEngine.Object
    {
        T res = default(T);
        return res;
    }

    public T GetCatcheResourceByName<T>( string resourceName ) where T : UnityEngine.Object
    {
        T res = default(T);
        return res;
    }

    public string GetPathByName( string name )
    {
        // Unregistered names come back unchanged, so callers may pass either a bare name or a full
        // path.
        string result = name;

        if ( m_nameToPathDic.ContainsKey( name ) )
        {
            result = m_nameToPathDic[ name ];
        }

        return result;
    }

    public void LoadText( string textPath, string fileName, LoadFileDelegate loadTextDelegate )
    {
        // Starts the coroutine through EldaRaCore, so the bytes reach loadTextDelegate later, not
        // during this call.
        EldaRaCore.GetIntance().StartMyCoroutine( GetWWWBytes( textPath, fileName, loadTextDelegate ) );
    }

    public void LoadScriptableObject( string path, string fileName, LoadLoaclFileDelegate callback )
    {
        // Loads synchronously; the callback runs within this call and receives null if nothing
        // loaded.
        UnityEngine.Object obj = m_bundleLoader.LoadMainAssetSync<UnityEngine.Object>( path );
        if ( callback != null )
        {
            callback( fileName, obj == null ? null : obj );
        }
    }

    private IEnumerator GetWWWBytes( string path, string fileName, LoadFileDelegate callback )
    {
        WWW www = new WWW( path );
        
        // Yielding the WWW suspends the coroutine until the request finishes.
        yield return www;
        
        byte[] bytes = www.bytes;

        // When the request yields no bytes, the path is retried as a local file. Read errors are
        // swallowed, so the callback may still receive null; the callback runs in every case.
        if ( null == bytes )
        {
            EldaRaCore.LogError("csv "+path+"not found");
            if( File.Exists( path ) )
            {
                try
                {
                    bytes = File.ReadAllBytes( path );
                }
                catch(Exception)
                {
                }
            }
        }

        if ( callback != null )
        {
            callback( fileName, bytes );
        }
    }

    public T GetResourceByName< T >( string resourceName ) where T : UnityEngine.Object
    {
        T res = default( T );
        if( string.IsNullOrEmpty( resourceName ) )
        {
            EldaRaCore.LogError( "Debug  :string.IsNullOrEmpty(resourceName)" );
        }
        else
        {
            // The name resolves to its path first, so a registered name and its full path share
            // one cache entry.
            string path = GetPathByName( resourceName );
            UnityEngine.Object obj = GetResourceByPath<T>( path );
            if ( obj != null )
            {
                res = obj as T;
            }
        }
        if ( res == null )
        {
            UnityEngine.Debug.LogWarning( resourceName + " not founded" );
        }
        return res;
    }

    public T GetResourceByPath<T> ( string resourcePath ) where T : UnityEngine.Object
    {
        T res = default ( T );
        if ( string.IsNullOrEmpty( resourcePath ) )
        {
            EldaRaCore.LogError( "Debug  :string.IsNullOrEmpty(resourceName)" );
        }
        else
        {
            res = GetCatchResByPath<T>( resourcePath );
            if ( res == null )
            {
                // Clips held in a bundle load from there. If that does not give a T that is an
                // AnimationClip, the ordinary loader is tried with the same path.
                if ( m_assetBundleMgr.AssetsIsInBundle( AssetType.AT_Clip, resourcePath ) )
                {
                    res = m_assetBundleMgr.TempLoadClip( resourcePath ) as T;
                    if ( res is AnimationClip )
                    {

                    }
                    else
                    {
                        res = m_loader.Load<T>( resourcePath );
                    }
                }
                else
                {
                    res = m_loader.Load<T>( resourcePath );
                }
                // AddToMap ignores null, so a failed load is not cached and is retried on the next
                // call.
                AddToMap( res == null ? default ( T ) : res, resourcePath );
            }
        }

        if ( res == null )
        {
            UnityEngine.Debug.LogWarning( resourcePath + " not founded" );
        }
        return res;

    }

    public void AnsycGetResourceByPath( string resourceName, AssetType type, AssetBundleManager.BundleLoadedCallback callBack, params object[] paras )
    {
        // Cache hits and the non-bundle branch call back before returning; only the bundle branch
        // may call back later.
        string path = GetPathByName( resourceName );
        UnityEngine.Object obj = GetCatchResByPath<UnityEngine.Object>( path );
        if ( obj != null )
        {
            if ( callBack != null )
            {
                callBack( obj, paras );
            }
        }
        else if ( m_assetBundleMgr.AssetsIsInBundle( type, path ) )
        {
            // The lambda expects parm to hold the caller's paras as its first element and path as
            // its last, matching the paras and path passed here, and caches under that path.
            m_assetBundleMgr.LoadDiffBundleAsync( type, path,
                    ( UnityEngine.Object obj2, object[] parm ) =>
                    {
                        if ( obj2 != null )
                        {
                            AddToMap( obj2, parm[ parm.Length - 1 ] as string );
                        }
                        if ( callBack != null )
                        {
                            callBack( obj2, parm[ 0 ] as object[] );
                        }
                    }, paras, path );
        }
        else
        {
            Type loadType = typeof(UnityEngine.Object);
            if(m_typeDic.ContainsKey((int)type))
            {
                loadType = m_typeDic[(int)type];
            }
            // Audio is looked up by asset path under the fixed audio folder, trying .ogg first and
            // .mp3 only if that returns null.
            if ( type == AssetType.AT_Audio )
            {
                obj = m_loader.LoadAssetAtPath(string.Format("{0}{1}.ogg",
                    "Assets/RResources/Audio/", path), loadType);
                if (obj == null)
                {
                    obj = m_loader.LoadAssetAtPath(string.Format("{0}{1}.mp3",
                    "Assets/RResources/Audio/", path), loadType);
                }
            }
            else
            {
                obj = m_loader.Load(path,loadType);
            }

            // A failed load still calls back, with null, so callers must handle a null object.
            AddToMap( obj == null ? null : obj, path );
            if ( callBack != null )
            {
                callBack( obj == null ? null : obj, paras );
            }
        }
    }

    /// <summary>
    /// Caches under the path registered for normalPath rather than _assetPath, so later lookups by
    /// the normal name hit the cache.
    /// </summary>
    public void NewLoadBundleAsync( string normalPath, string _assetPath, AssetBundleManager.BundleLoadedCallback _cb, params object[] _param)
    {
        m_assetBundleMgr.NewLoadBundleAsync(_assetPath, (UnityEngine.Object obj, object[] parm) =>
        {
            if (obj != null)
            {
                AddToMap(obj, GetPathByName( normalPath ));
            }
            if (_cb != null)
            {
                _cb(obj,parm);
            }
        }, _param);
    }

    public void NewLoadBundleAsync( string normalPath,AssetType _type, string _bundleName, AssetBundleManager.BundleLoadedCallback _cb, params object[] _param)
    {
        m_assetBundleMgr.NewLoadBundleAsync(_type, _bundleName,(UnityEngine.Object obj, object[] parm) =>
        {
            if (obj != null)
            {
                AddToMap(obj, GetPathByName( normalPath ));
            }
            if (_cb != null)
            {
                _cb(obj,parm);
            }
        }, _param);
    }

    public void LoadDiffBundleAsync( string assetPath, AssetBundleManager.BundleLoadedCallback _cb )
    {
        // The cache key comes from assetPath through GetRealStr and name lookup, while the bundle
        // is loaded by the raw assetPath. Both branches pass new object[] { assetPath } as the
        // callback's params.
        string resultString = GetPathByName( BattleResourceCollect.GetRealStr( assetPath ) );
        UnityEngine.Object obj = GetCatchResByPath<UnityEngine.Object>( resultString );
        if ( obj != null )
        {
            if ( _cb != null )
            {
                _cb( obj, new object[] { assetPath } );
            }
        }
        else
        {
            m_assetBundleMgr.LoadDiffBundleAsync( assetPath, ( UnityEngine.Object obj2, object[] parm ) =>
            {
                if ( obj2 != null )
                {
                    AddToMap( obj2, resultString );
                }
                if ( _cb != null )
                {
                    _cb( obj2, new object[] { assetPath } );
                }
            }, false );
        }
    }

    /// <summary>
    /// Replaces any existing entry for the path, which restarts its countdown. Paths listed in
    /// m_pathMap get its m_waitSec; all others get -1, meaning no expiry.
    /// </summary>
    private void AddToMap( UnityEngine.Object res, string resPath )
    {
        if ( res != null )
        {
            ResourceInfo info = new ResourceInfo();
            info.Res = res;
            info.RemainSec = -1;
            if ( m_pathMap != null )
            {
                AssetBundleLoadPathNode pathData = m_pathMap.GetDataByPath( resPath );
                if ( pathData != null )
                {
                    info.RemainSec = pathData.m_waitSec;
                }
            }

            m_pathToResourceMap[ resPath ] = info;
        }
    }

    public void AddResourceByName( string resName, UnityEngine.Object res )
    {
        AddToMap( res, GetPathByName( resName ) );
    }

    public void AddResourceByPath( string path, UnityEngine.Object res )
    {
        AddToMap( res, path );
    }

    public void WWWLoadAnsyc( string path, System.Action<WWW> result )
    {
        m_bundleLoader.WWWLoadAnsyc( path, result );
    }

    public void WWWLoadAnsycWithWaitSec( string path, int waitSec, System.Action<WWW> result )
    {
        m_bundleLoader.WWWLoadAnsycWithWaitSec( path, waitSec, result );
    }

    public void ReleaseResource( string resourceName )
    {
        string resourcePath = GetPathByName( resourceName );
        // Only entries without a countdown (-1) are removed here; timed entries are left for
        // Update to expire.
        if ( m_pathToResourceMap.ContainsKey( resourcePath ) && (m_pathToResourceMap[resourcePath].RemainSec == -1))
        {
            m_pathToResourceMap.Remove( resourcePath );
        }
    }

    public void ClearResources( bool clear = false )
    {
        if ( clear )
        {
            //清理所有强制不清理的资源
            List<string> tmp = new List<string>();
            foreach (KeyValuePair<string, ResourceInfo> pair in m_pathToResourceMap)
            {
                // Timed entries are kept and go on counting down in Update.
                if (pair.Value.RemainSec == -1)
                {
                    tmp.Add(pair.Key);
                }
            }
            RemoveResPathList( tmp );
        }
    }

    private void RemoveResPathList( List<string> removeList )
    {
        if ( removeList == null )
        {
            return;
        }
        for ( int i = 0; i < removeList.Count; i++ )
        {
            m_pathToResourceMap.Remove( removeList[ i ] );
        }
    }

    public void ForceClearRes( List<string> resourcePathList )
    {
        string resourcePath = string.Empty;
        for ( int i = 0; i < resourcePathList.Count; i++ )
        {
            // Entries are removed whatever their countdown; Resources.UnloadUnusedAssets then
            // frees assets no longer referenced anywhere, which dropping these references may
            // allow.
            resourcePath = GetPathByName( resourcePathList[ i ] );
            if ( m_pathToResourceMap.ContainsKey( resourcePath ) )
            {
                m_pathToResourceMap.Remove( resourcePath );
            }
        }
        Resources.UnloadUnusedAssets();
    }

    public void ForceClearAll()
    {
        // Empties the whole cache, including timed entries, before unloading unused assets and
        // clearing the bundles held by the AssetBundleManager.
        m_pathToResourceMap.Clear();
        Resources.UnloadUnusedAssets();
        m_assetBundleMgr.ClearBundle();
    }

    public void ClearAllBundle()
    {
        m_assetBundleMgr.ClearBundle();
    }
}
