/*
 * Holds an index of asset and bundle records read from a bundleinfo.bytes table and answers
 * lookups by asset path or bundle name. Each public lookup except BundleIsInSDCard first calls
 * InitBundleData, which loads the table on the first call only; later calls reuse the in-memory
 * dictionaries. Keys are lower-cased, so lookups ignore case.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class AssetIndexMgr : Singleton<AssetIndexMgr> {
    private string path;
    private Dictionary<string,BundleData.BundleData> m_bundlesInfo;
    private Dictionary<string,BundleData.AssetData> m_assetsInfo;

    
	public List<string> _bundleName;
   	
	private Dictionary<string, int> m_updateAsset;

	private bool m_bInited;
	private List<string> m_sdCardList;
	
	/// <summary>
	/// Bundle types for which GetBundleName returns a name; assets of any other type get an empty
	/// name.
	/// </summary>
	private List<BundleData.BundleType> loadFromBundle;
	public AssetIndexMgr()
    {
        path = string.Empty;
        m_bundlesInfo = new Dictionary<string, BundleData.BundleData>();
        m_assetsInfo = new Dictionary<string, BundleData.AssetData>();
		_bundleName = new List<string>();
		m_updateAsset = new Dictionary<string, int>();
		m_sdCardList = new List<string>();
		
		List<BundleData.BundleType>  _loadFromBundle = new List<BundleData.BundleType>(); 
		_loadFromBundle.Add(BundleData.BundleType.SCENE );
		_loadFromBundle.Add(BundleData.BundleType.EFFECT );
		_loadFromBundle.Add(BundleData.BundleType.MODEL );
		_loadFromBundle.Add(BundleData.BundleType.UI );
		_loadFromBundle.Add(BundleData.BundleType.MATERIALS );
		_loadFromBundle.Add(BundleData.BundleType.SOUND );
		_loadFromBundle.Add(BundleData.BundleType.CODE );
		_loadFromBundle.Add(BundleData.BundleType.COMMON );
		loadFromBundle = _loadFromBundle;
    }

    /// <summary>
    /// m_bInited is set before the read, so a missing or unreadable table is not retried: the
    /// dictionaries stay empty and lookups return their defaults.
    /// </summary>
    public void InitBundleData()
    {
		if( m_bInited )
		{
			return;
		}
		m_sdCardList.Clear();
		
		m_bInited = true;

		byte[] datas = null;

		string bundlePath1 = string.Empty;

		if( UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
		{
			bundlePath1 = Application.streamingAssetsPath + "/Bundle/Android/Update/bundleinfo.bytes";
		}
		else if(UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
		{
			bundlePath1 = Application.dataPath + "/Raw/Bundle/IOS/Update/bundleinfo.bytes";
			// Reads the whole file in one call; any exception, such as a missing file, is logged
			// and leaves datas null.
			try{
				FileStream fs=File.OpenRead(bundlePath1);
				datas = new byte[fs.Length];
				fs.Read(datas,0,datas.Length);
				fs.Seek(0, SeekOrigin.Begin);
				if(null!=fs)
				{
					fs.Close();
				}
				
			}catch(System.Exception)
			{
				Debug.Log("bundleinfo.bytes is null");

			}
		}

		else
		{
			// On Android the file sits inside the APK, so it is fetched through a jar:file URL
			// with WWW, and the loop waits until the request completes; an error leaves datas
			// null.
			bundlePath1 = string.Format("{0}{1}{2}", "jar:file://", Application.dataPath, "!/assets/Bundle/Android/Update/bundleinfo.bytes");
			try{
			WWW _www1 = new WWW(bundlePath1);

			while(!_www1.isDone)
			{
			}
			
			if(string.IsNullOrEmpty(_www1.error))
			{
				datas = _www1.bytes;
			}
			}catch(System.Exception)
			{
				Debug.Log("bundleinfo.bytes is null");
				
			}
		}

		if(datas == null)
		{
			return;
		}
	
		{
				
		using (var memStream = new MemoryStream(datas))
        {
			BundleData.ProtoSerializer protoSerializer = new BundleData.ProtoSerializer();

            BundleData.BundleDatatable datatable = protoSerializer.Deserialize(memStream, null, typeof( BundleData.BundleDatatable))as BundleData.BundleDatatable;
            // Asset entries are keyed by lower-cased asset path; if two entries share a key, the
            // first one is kept.
            for (int i = 0; i < datatable.assets.Count; i++)
            {

				if(!m_assetsInfo.ContainsKey(datatable.assets[i].assetPath.ToLower()))
                {
					
					// Both the search text and the path are lower-cased, so the match
					// ignores case.
					if(datatable.assets[i].assetPath.ToLower().Contains("RResources/".ToLower()))
					{
						// These paths are also recorded in _bundleName, lower-cased and in table
						// order.
						_bundleName.Add(datatable.assets[i].assetPath.ToLower());
					}
					
                    m_assetsInfo.Add(datatable.assets[i].assetPath.ToLower(), datatable.assets[i]);
                }
            }
            // Bundle entries are keyed by lower-cased bundle name, and the first entry for a name
            // wins.
            for (int i = 0; i < datatable.bundles.Count; i++)
            {
	            if(!m_bundlesInfo.ContainsKey(datatable.bundles[i].bundleName.ToLower()))
	            {
	                m_bundlesInfo.Add(datatable.bundles[i].bundleName.ToLower(), datatable.bundles[i]);
	            }
            }
        }
		}
    }

	
    /// <summary>
    /// Returns empty for unknown assets and for assets whose type is outside loadFromBundle;
    /// otherwise returns the bundle name as stored in the table.
    /// </summary>
    public string GetBundleName(string assetPath)
    {
        
		InitBundleData();
        string key = assetPath.ToLower();
        if (m_assetsInfo.ContainsKey(key))
        {
			if(!loadFromBundle.Contains( m_assetsInfo[key].bundleType))
			{
				
				return string.Empty;
			}
			 return m_assetsInfo[key].bundleName;
        }
        return string.Empty;
    }

    /// <summary>
    /// For a known asset this returns the stored list itself, not a copy; an unknown asset gets a
    /// new empty list.
    /// </summary>
    public List<string> GetBaseDependencies(string assetPath)
    {
        
		InitBundleData();
        string key = assetPath.ToLower();
        if (m_assetsInfo.ContainsKey(key))
        {
            return m_assetsInfo[key].baseDependencies;
        }
        return new List<string>();
    }

    public List<string> GetNormalDependencies(string assetPath)
    {
        
		InitBundleData();
        string key = assetPath.ToLower();
        if (m_assetsInfo.ContainsKey(key))
        {
            return m_assetsInfo[key].normalDependencies;
        }
        return new List<string>();
    }

    /// <summary>
    /// Chooses a folder by bundle type and appends the name as passed plus
    /// UncleConfig.AssetBundleExt; a UI bundle "Hero" yields UIPath + "Hero" + the extension.
    /// Unknown names and unmapped types return empty.
    /// </summary>
    public string GetBundlePath(string bundleName)
    {
        
		InitBundleData();
        string key = bundleName.ToLower();
		string path1 = string.Empty;
        if (m_bundlesInfo.ContainsKey(key))
        {
			
            switch (m_bundlesInfo[key].bundleType)
            {
                case BundleData.BundleType.SCENE:
					path1 = UncleConfig.ScenePath;
                    break;
                case BundleData.BundleType.EFFECT:
					path1 = UncleConfig.EffectPath;
                    break;
                case BundleData.BundleType.MODEL:
					path1 = UncleConfig.ModelPath;
                    break;
                case BundleData.BundleType.UI:
					path1 = UncleConfig.UIPath;
                    break;
				case BundleData.BundleType.SOUND:
				path1 = UncleConfig.SoundPath;
                    break;
                case BundleData.BundleType.CODE:
					path1 = UncleConfig.BytesPath;
                    break;
				case BundleData.BundleType.COMMON:
					path1 = UncleConfig.CommonPath;
                    break;
				case BundleData.BundleType.MATERIALS:
					path1 = UncleConfig.MaterialPath;
                    break;
               
                default:
					path1 = string.Empty;
                    break;
            }
        }
		if(path1 == string.Empty)
		{
			return path1;
		}
		
		path1 = string.Format("{0}{1}{2}", path1, bundleName, UncleConfig.AssetBundleExt );
        return path1;
    }


    /// <summary>
    /// Unknown assets report COMMON rather than failing.
    /// </summary>
    public BundleData.BundleType GetBundleType(string assetPath)
    {
		InitBundleData();
        BundleData.AssetData data;
        if (m_assetsInfo.TryGetValue(assetPath.ToLower(), out data))
        {
            return data.bundleType;
        }
        return BundleData.BundleType.COMMON;
    }

    /// <summary>
    /// Returns the asset path with the table's original casing, or empty if the name is unknown.
    /// </summary>
    public string GetBundleAssetPath(string _name)
    {
		InitBundleData();
        string path = string.Empty;
		string _aName = _name.ToLower();
		if(m_assetsInfo.ContainsKey(_aName))
		{
			path = m_assetsInfo[_aName].assetPath;
		}
		return path;
    }
	
	/// <summary>
	/// Matches by substring against each stored entry, so a short name can match a longer path;
	/// unlike the other lookups it does not load the table.
	/// </summary>
	public bool BundleIsInSDCard(string _name)
	{
		for( int i=0;i<m_sdCardList.Count;i++ )
		{
			if( m_sdCardList[i].Contains(_name) )
			{
				return true;
			}
		}
		return false;
	}
}
