/*
 * Runs the startup and per-server hot update of data files as a chain of asynchronous WWW
 * callbacks. It reads the packaged version string and prepares a persistent folder named after it.
 * It then refreshes net_config.json from the config server and compares the locally recorded
 * ResourceVersion.xml with the server's list, downloading each file whose MD5 differs or whose
 * file is missing. The same comparison pipeline runs for a chosen server id into a separate server
 * folder, picked through m_curWriteFilePath and m_localUpdateVersionXmlPath. Fields carry the
 * lists, the cursor and the retry state between callbacks, so one run must end before another
 * starts; most paths end in FinishCall, which invokes and clears the caller's callback.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;
using System.Xml;

/// <summary>
/// Single shared updater; StartConfigLoadAndCheckUpdate, StartServerUpdate and CheckNeedDownLoadApk
/// each store their callback in m_finishCall, replacing whatever callback was stored before.
/// </summary>
public class ResourceUpdateManager
{
    /// <summary>
    /// 根据versionxml文件检查需要更新的资源文件,更新下载,(覆盖)保存,并修改versionxml文件.
    /// </summary>
    private const string m_updateResVersionXmlName = "ResourceVersion.xml";
    /// <summary>
    /// Assigned only inside GetInstance on first use.
    /// </summary>
    private static ResourceUpdateManager _instance;
    /// <summary>
    /// List checkResByIndex walks: parsed from the server's version XML, or the local record itself
    /// when the server answers "null" but recorded files are missing.
    /// </summary>
    private List<ResourceData> serverResList;
    /// <summary>
    /// Copy of hadUpdateResList used as the lookup of what is already on disk while serverResList
    /// is walked.
    /// </summary>
    private List<ResourceData> locationResList;
    /// <summary>
    /// Entries parsed from the local ResourceVersion.xml; UpdateItem replaces or appends each
    /// server entry that gets queued for download.
    /// </summary>
    private List<ResourceData> hadUpdateResList;
    /// <summary>
    /// Base address from the file-URL service; loadNewRes appends each entry's fileServerName to it
    /// to form the download URL.
    /// </summary>
    private string m_downLoadFileUrl = string.Empty;
    /// <summary>
    /// Where the new resource list is written when the run ends; set by FinishNetConfigCall for the
    /// version folder or by StartServerUpdate for the server folder.
    /// </summary>
    private string m_localUpdateVersionXmlPath = string.Empty;
    /// <summary>
    /// Folder that downloaded files are written into and checked against; same two setters as the
    /// path above.
    /// </summary>
    private string m_curWriteFilePath = string.Empty;

    /// <summary>
    /// Cursor into serverResList; advanced after each skipped or successfully saved file and reset
    /// at the start of a server update.
    /// </summary>
    private int resIndex;

    /// <summary>
    /// Set once any download starts; replaceResVersionXml writes the server list as the new local
    /// record only when this is true.
    /// </summary>
    private bool hasUpdate;

    private string loadingResName;

    private float loadingProgress;

    private int m_serverId = 0;

    /// <summary>
    /// Collects the ResourceData of each file saved during a run; FinishCall empties it.
    /// </summary>
    private List<ResourceData> finishedResList = new List<ResourceData>(); 

    public bool loadComplete;

    public string version;

    public NetConfigData m_netConfigData;

    /// <summary>
    /// Response holding the server version XML, kept so its bytes can be saved as the new local
    /// record after every download has succeeded.
    /// </summary>
    private WWW m_versionFile;

    /// <summary>
    /// MD5 of the net config currently in use, sent to the server so it can tell whether a newer
    /// one exists.
    /// </summary>
    private string m_netConfigMD5 = string.Empty;
	
	Action m_finishCall;

    private TextDialogUI m_textDialog;

    /// <summary>
    /// False for the first attempt, which uses a 10 second wait; set after a failure so the next
    /// request uses the alternate URL from NetServerLocation.
    /// </summary>
    private bool m_useSpecialPort = false;

    private string m_versionServerBaseUrl = string.Empty;
    private List<ResourceData> specialServerReLoadResList;

    /// <summary>
    /// Sum of downloaded byte counts, included in GetDownFileMsg.
    /// </summary>
    private long m_downTotalBytes;

    private string m_downFileMsgUrl;

    /// <summary>
    /// Once set, StartServerUpdate finishes immediately without checking anything.
    /// </summary>
    private bool m_skipCheckDown;

    /// <summary>
    /// Counts retries accepted through mode-0 dialogs; after two, the retry button quits as well.
    /// Reset only by StartConfigLoadAndCheckUpdate.
    /// </summary>
    private int m_maxTimesToSkip;

    /// <summary>
    /// Second '|' field of the APK answer that marks the update as optional rather than forced.
    /// </summary>
    private const string RECOMMEND_URL_PRE = "Recommend";
    /// <summary>
    /// Throws when a shared instance already exists; GetInstance is the intended way to obtain one.
    /// </summary>
    public ResourceUpdateManager()
    {
        if (_instance != null)
            throw new Exception("单例!!!!!!!!!!!!!!!!!!!");
    }
    /// <summary>
    /// 获取
    /// </summary>
    /// <returns></returns>
    public static ResourceUpdateManager GetInstance()
    {
        if (null == _instance)
        {
            _instance = new ResourceUpdateManager();
        }
        return _instance;
    }
    public void StartConfigLoadAndCheckUpdate(Action finishCall)
    {
        // Resets the per-session retry and byte counters before the chain starts; the chain
        // continues in OnStartConfigFinish once the start config is loaded.
        m_finishCall = finishCall;
        m_useSpecialPort = false;
        m_downTotalBytes = 0;
        m_maxTimesToSkip = 0;
        LoadingUIMgr.GetInstance().ShowLoading(true, false);
        LoadingUIMgr.GetInstance().setLoadingTips("读取版本信息");
        LoadingUIMgr.GetInstance().SetLoadingProgress(0.05f);
        TGLocalDataManager.getInstance().LoadStartConfig(OnStartConfigFinish);
    }
    void OnStartConfigFinish()
    {
        GetLocalVersionAndNetUrl();
    }
    /// <summary>
    /// 获取本地Version,并根据Version替换更新NetConfig的地址
    /// </summary>
    private void GetLocalVersionAndNetUrl()
    {
        // Cleared first so a failed or empty read leaves version empty, which skips the folder
        // preparation below.
        version = string.Empty;
        //读取本地resSetting的Version,并加入到NetConfig中
        string localPath = StreamingAssetUrl.GetLocalDataPath("version_config.xml");
        EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(localPath, GetVersionWWWFinish);
    }

    void GetVersionWWWFinish(WWW www)
    {
        if(!string.IsNullOrEmpty(www.error))
        {
            EldaRaCore.LogError("版本号读取错误 ： "+ www.error);
        }
        else
        {
            XmlDocument doc = new XmlDocument();
            // No resolver, so the XML parser fetches no external DTDs or entities.
            doc.XmlResolver = null;
            string tempStr = Encoding.UTF8.GetString(www.bytes);
            doc.LoadXml(tempStr);
            if (doc.DocumentElement == null || doc.DocumentElement.IsEmpty)
            {
                EldaRaCore.LogError("version_config.xml error");
            }
            else if(doc.DocumentElement != null)
            {
                version = doc.DocumentElement.GetAttribute("version_str");            
            }
            else
            {
                EldaRaCore.LogError("version_config.xml没有找到 version 项");
            }       
        }
        // Runs even when version is empty, so the write paths are always set before later steps
        // use them.
        StreamingAssetUrl.SetVersionUrl(version);//设置StreamingAssetUrl.version

        if(!string.IsNullOrEmpty(version))
        {
            string path = StreamingAssetUrl.PathCombine(Application.persistentDataPath, version);
            if (!Directory.Exists(path))
            {
                try
                {
                    // The version folder is created together with its diff subfolders only the
                    // first time this version runs.
                    Directory.CreateDirectory(path);
                    ConfigUtlis.CreateDiffDirectory(path);
                }
                catch(System.Exception ex)
                {
                    EldaRaCore.LogError(ex.ToString());
                    // Mode 1 shows no dialog: it sets m_skipCheckDown and fires the finish
                    // callback, so the update check is abandoned.
                    ShowTextAndClose("创建文件更新目录失败,请检查设置，是否继续？");
                    return;
                }              
            }

            if (Directory.Exists(Application.persistentDataPath))
            {
                string[] dirs = Directory.GetDirectories(Application.persistentDataPath);
                try
                {
                    for (int i = 0; i < dirs.Length; ++i)
                    {
                        string dirName = Path.GetFileName(dirs[i]);
                        // Removes leftover patch folders of other versions: any sibling whose name
                        // contains a dot and differs from the current version is deleted
                        // recursively, so with version "1.2" a folder "1.1" goes.
                        if (dirName != null && dirName != version && dirName.Contains(".")) // 删除前版本的补丁
                        {
                            Directory.Delete(dirs[i], true);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    EldaRaCore.LogError(e.ToString());
                }
            }
        }
        
        // Server config readers are pointed at the version write folder before any update runs.
        ServerConfigLoader.SetReadFilePath(StreamingAssetUrl.WriteVersionUrl);
        StartCheckUpdate();
    }
    private void StartCheckUpdate()
    {
        LoadingUIMgr.GetInstance().setLoadingTips("检测文件更新...");
        resIndex = 0;
        hasUpdate = false;
        loadingResName = string.Empty;
        loadingProgress = 0;
        loadComplete = false;
        GetLocalNetConfig(); 
    }
    void GetLocalNetConfig()
    {
        // The false form of the path is used for the File.Exists check and the default form for
        // the WWW load; the downloaded copy wins over the packaged StreamingAssets copy.
        string baseUrl = StreamingAssetUrl.GetPersistentVersionPath("net_config.json", false);//已下载保存的netconfig文件路径，如果存在则加载这个
        string localPath = StreamingAssetUrl.GetLocalDataPath("net_config.json");//在streamingassets下面的文件地址，作为默认地址
        if (File.Exists(baseUrl))
        {
            localPath = StreamingAssetUrl.GetPersistentVersionPath("net_config.json");
        }
        EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(localPath, GetLocalNetConfigWWWFinish);
    }
    void GetLocalNetConfigWWWFinish(WWW www)
    {
        string md5 = string.Empty;
		if(!string.IsNullOrEmpty(www.error))
		{
			EldaRaCore.LogError("本地netConfig错误: " + www.error);
            // Mode 0: the retry button reloads the local file up to two times in total, after
            // which either button quits the application.
            ShowText("读取本地文件失败，是否重试?", www.error, (bool isOK) =>
            {
                GetLocalNetConfig();
            });
            return;
		}
		else
        {
            // Hash of the bytes actually loaded; it is sent to the server so the server can decide
            // whether to answer with a newer config.
            md5 = GetMD5(www.bytes);
            m_netConfigMD5 = md5;
            m_netConfigData = new NetConfigData();
            // If parsing throws, the empty NetConfigData created just above stays in place and the
            // chain still goes on.
            try
            {
                m_netConfigData = NetConfigData.ParseJson(www.text);
            }
            catch (Exception ex)
            {
                EldaRaCore.LogError("本地服务器列表文件错误  " + ex.ToString());
            }
            // A blank hash is replaced by "-1" so GetSaveNetConfig still sends a request.
            if (string.IsNullOrEmpty(md5))
            {
                md5 = "-1";
                m_netConfigMD5 = md5;
            }
            GetSaveNetConfig(md5);
        }
    }
    private void GetSaveNetConfig(string md5)
    {
        if (!string.IsNullOrEmpty(md5))
        {
            //从服务器加载
            string netConfigUrl = NetServerLocation.GetUrl(ENetServerLocation.NetConfig, m_useSpecialPort);
            int index = netConfigUrl.IndexOf("://") + 3;
            int num = netConfigUrl.LastIndexOf(':') - index;
            m_versionServerBaseUrl = netConfigUrl.Substring(index, num);
            EldaRaCore.Log(m_versionServerBaseUrl);
            // Produces netConfigUrl + "phone=1&version=...&md5=..."; the first parameter is joined
            // with no separator.
            string netPath = CombineUrl(false, netConfigUrl, GetPhoneNetStr(), GetVertionNetStr(), GetMD5NetStr(md5));
			
			// The first attempt waits at most 10 seconds; after one failure the alternate port is
			// used with the plain loader.
			if (!m_useSpecialPort)
	        {
	            EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsycWithWaitSec(netPath, 10, (WWW www) =>
	            {
	                OprGetSaveNetConfig(www, md5);
	            });
	        }
	        else
	        {
	            EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(netPath, (WWW www) =>
	            {
	                OprGetSaveNetConfig(www, md5);
	            });
	        }
        }
    }

    protected void OprGetSaveNetConfig(WWW www, string md5)
    {
        string persistentPath = StreamingAssetUrl.GetPersistentVersionPath("net_config.json", false);
        // A failure on the first attempt retries once on the alternate port; a failure there
        // continues with the locally loaded config.
        if (!string.IsNullOrEmpty(www.error) || !www.isDone)
        {
            EldaRaCore.LogError("更新netConfig错误: " + www.error);
			
			if (!m_useSpecialPort)
            {
                m_useSpecialPort = true;
                GetSaveNetConfig(md5);
            }
            else
            {
                FinishNetConfigCall();
            }
        }
        else
        {
            // A body of literal "null" leaves the config parsed from the local file in place and
            // writes nothing.
            if(www.text != "null")
            {
                try
                {
                    m_netConfigData = NetConfigData.ParseJson(www.text);
                    // The hash is updated only after the parse succeeds, so a bad body never
                    // replaces the known-good hash.
                    m_netConfigMD5 = GetMD5(www.bytes);
                }
                catch (Exception ex)
                {
                    EldaRaCore.LogError(ex.ToString());
                    if (!m_useSpecialPort)
                    {
                        m_useSpecialPort = true;
                        GetSaveNetConfig(md5);
                    }
                    else
                    {
                        FinishNetConfigCall();
                    }
                    return;
                }

                try
                {
                    // Saved to the version folder so the next start loads this copy through
                    // GetLocalNetConfig.
                    saveNewFile(www.bytes, persistentPath, null);
                }
                catch (System.Exception e)
                {
                    EldaRaCore.LogError("无法写入更新文件,请检查设置或存储空间后再重试  " + e.ToString());
                    // Mode 1 again: a write failure abandons checking and finishes without running
                    // the resource update.
                    ShowTextAndClose("无法写入更新文件,请检查设置或存储空间是否充足，是否继续？");
                    return;
                }
            }

            FinishNetConfigCall();
        }
    }
	
	void FinishNetConfigCall()
	{
		// Points the write targets at the version folder; StartServerUpdate repoints them at the
		// server folder later.
		m_localUpdateVersionXmlPath = StreamingAssetUrl.GetPersistentVersionPath(m_updateResVersionXmlName, false);
        m_curWriteFilePath = StreamingAssetUrl.WriteVersionUrl;
		
		string localVersionXmlUrl = StreamingAssetUrl.GetPersistentVersionPath(m_updateResVersionXmlName);	//本地文件
        string localDataVersionXmlPath = StreamingAssetUrl.GetLocalDataPath(m_updateResVersionXmlName);
        string clientConfigUrl = NetServerLocation.GetUrl(ENetServerLocation.ClientConfig, m_useSpecialPort);
        // The client-config request carries only phone and version; loadResVersionXml later
        // appends "&md5=" of the local record.
        string versionNetPath = CombineUrl(false, clientConfigUrl, GetPhoneNetStr(), GetVertionNetStr());
		
		loadResVersionXml(localVersionXmlUrl, localDataVersionXmlPath, versionNetPath, false);
	}

    //获取特定服务器或者客户端的需要重新加载的文件名列表
    public void GetClientOrSeverReLoadList(bool isServer, Action<List<string>> result)
    {
        // The list is built once and cached; it is reset to null by StartServerUpdate, so the next
        // call rereads the server folder's record.
        if (null == specialServerReLoadResList)
        {
            specialServerReLoadResList = new List<ResourceData>();
            if(File.Exists(StreamingAssetUrl.GetPersistentServerPath(m_updateResVersionXmlName,false)))
            {
                string specialetworkPath = StreamingAssetUrl.GetPersistentServerPath(m_updateResVersionXmlName);
                EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(specialetworkPath, (WWW www)=> 
                { OprGetReloadListFinish(www, isServer,result);});
            }
            else
            {
                // With no record file, the result is an empty list.
                OprGetReloadListFinish(null, isServer, result);
            }
        }
        else
        {
            OprGetReloadListFinish(null, isServer, result);
        }
    }

    void OprGetReloadListFinish(WWW www, bool isServer, Action<List<string>> result)
    {
        if(null != www)
        {
            try
            {
                specialServerReLoadResList = this.ReadMD5FileByDoc(www.text);
            }
            catch(Exception e)
            {
                EldaRaCore.LogError("特定服务器资源列表文件错误" + e.ToString());
                // Left null on a parse error, so this call returns an empty list and the next call
                // tries again.
                specialServerReLoadResList = null;
            }
        }
        List<string> tResult = new List<string>();
        if(null != specialServerReLoadResList)
        {
            for(int i = 0; i < specialServerReLoadResList.Count; i++)
            {
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(specialServerReLoadResList[i].fileLocalName); 
                // XOR keeps, for isServer true, names that are not client reload files, and for
                // isServer false, only client reload files; each file goes to exactly one side.
                if (isServer ^ TGLocalDataManager.getInstance().IsClientReLoadFile(fileNameWithoutExtension))
                {
                    tResult.Add(specialServerReLoadResList[i].fileLocalName);
                }
            }
        }
        if(result != null)
        {
            result(tResult);
        }
    }

    #region ServerUpdata
    public void SetSelectServerId(int serverId)
    {
        m_serverId = serverId;
    }
    /// <summary>
    /// 开始更新服务器数据
    /// </summary>
    /// <param name="finishCall"></param>
    public void StartServerUpdate(System.Action finishCall)
    {
        m_finishCall = finishCall;
        // After a skipped client check this finishes at once; a negative id also finishes without
        // updating.
        if(m_skipCheckDown)
        {
            FinishCall();
            return;
        }
        if (m_serverId < 0)
        {
            FinishCall(true);
            return;
        }  
		
		this.resIndex = 0;
        m_downTotalBytes = 0;
        // Dropping the cached reload list forces GetClientOrSeverReLoadList to reread it for the
        // new server.
        specialServerReLoadResList = null;

        // Switches the server write folder to the selected id before it is created or used.
        StreamingAssetUrl.SetSeverUrl(m_serverId.ToString());
        if (!Directory.Exists(StreamingAssetUrl.WriteServerUrl))
        {
            Directory.CreateDirectory(StreamingAssetUrl.WriteServerUrl);
        }
        string filterDirectoryName = Path.GetFileName(StreamingAssetUrl.WriteServerUrl);
        if (Directory.Exists(Application.persistentDataPath))
        {
            string[] dirs = Directory.GetDirectories(Application.persistentDataPath);//获得文件夹

            try
            {
                for (int i = 0; i < dirs.Length; ++i)
                {
                    string dirName = Path.GetFileName(dirs[i]);
                    // Only one server folder is kept: every other persistent folder whose name
                    // contains "server________" is deleted.
                    if (dirName != null && dirName != filterDirectoryName && dirName.Contains("server________")) // 删除之前的服务器文件夹
                    {
                        Directory.Delete(dirs[i], true);
                    }
                }
            }
            catch (System.Exception e)
            {
                EldaRaCore.LogError(e.ToString());
            }
        }
		this.loadComplete = false;		
	
	    // From here on downloads and the new record go to the server folder, not the version
	    // folder.
	    this.m_localUpdateVersionXmlPath = StreamingAssetUrl.GetPersistentServerPath(m_updateResVersionXmlName,false);
        this.m_curWriteFilePath = StreamingAssetUrl.WriteServerUrl;

        string localVersionXmlUrl = StreamingAssetUrl.GetPersistentServerPath(m_updateResVersionXmlName); //本地已下载资源列表文件
        string serverLocalDataPath = StreamingAssetUrl.GetLocalDataPath(m_updateResVersionXmlName);

        string serverConfigUrl = NetServerLocation.GetUrl(ENetServerLocation.ServerConfig, m_useSpecialPort);
        string versionNetPath = CombineUrl(false, serverConfigUrl, GetPhoneNetStr(), GetSeverIdNetStr());

        // isServer true makes GetNetFileUrl ask for the server file URL, which includes the server
        // id.
        loadResVersionXml(localVersionXmlUrl, serverLocalDataPath, versionNetPath, true);
    }
    #endregion
    //获取网络连接参数后缀
    private string GetPhoneNetStr()
    {
        string str = "phone=";
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Platform code in requests: 2 on iPhone, 1 on every other platform.
            str += 2;
        }
        else
        {
            str += 1;
        }
        return str;
    }
    private string GetVertionNetStr()
    {
        string str ="version=";
        str += version;
        return str;
    }
    public string GetMD5NetStr(string md5)
    {
        string str = "md5=" + md5;
        return str;
    }
    public string GetSeverIdNetStr()
    {
        string str = "serverid=" + m_serverId;
        return str;
    }
    /// <summary>
    /// 获取对文件MD5值。
    /// </summary>
    /// <param name="fileArray">文件字节流。</param>
    /// <returns>文件的 MD5 值。</returns>
    private string GetMD5(byte[] fileArray)
    {
        // Lowercase hex of the 16-byte MD5, always 32 characters.
        MD5CryptoServiceProvider CSP = new MD5CryptoServiceProvider();
        byte[] byteHash = CSP.ComputeHash(fileArray);
        StringBuilder sb = new StringBuilder();

        foreach (byte b in byteHash)
            sb.Append(b.ToString("x2"));
        return sb.ToString();
    }
	
	/// <summary>
	/// With firstSpecial false, ("u?", "a=1", "b=2") gives "u?a=1&amp;b=2"; with true, every
	/// parameter, the first included, is preceded by '&amp;', for appending to a URL that already
	/// has parameters.
	/// </summary>
	private string CombineUrl(bool firstSpecial, string baseStr, params string[] paras)
	{
        string result = baseStr; 
        if(paras != null)
        {
            for(int i = 0; i < paras.Length; i++)
            {
                if(i != 0 || firstSpecial)
                {
                    result += "&";
                }
                result += paras[i];                   
            }
        }             
        return result;
	}
    /// <summary>
	/// 加载version信息文件
	/// </summary>
	/// <param name="localUpdatePath"></param>
	/// <param name="localDataPath"></param>
	/// <param name="serverVersionDataPath"></param>
	/// <param name="isServer"></param>
	void loadResVersionXml(string localUpdatePath, string localDataPath, string serverVersionDataPath, bool isServer)
    {
        LoadingUIMgr.GetInstance().setLoadingTips("检测文件更新...");
        LoadingUIMgr.GetInstance().SetLoadingProgress(0.3f);
        EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(localUpdatePath, (WWW www) => { 
			loadResVersionXmlWWWFinish(www, localUpdatePath, localDataPath, serverVersionDataPath, isServer);});
    }
	
	    /// <summary>
    /// 获取本地的版本信息,然后根据本地的版本文件 请求服务器的 版本信息
    /// </summary>
	void loadResVersionXmlWWWFinish(WWW www, string localUpdatePath, string localDataPath, string serverVersionDataPath, bool isServer)
	{
		// "null" is sent as the md5 when there is no local record.
		string localMD5 = "null";
        // Only a null error counts as success here; on success the raw bytes are hashed and parsed
        // as the local record.
        if (null == www.error)
        {
            localMD5 = GetMD5(www.bytes);
            try
            {
                hadUpdateResList = this.ReadMD5FileByDoc(www.text);
            }
            catch (Exception ex)
            {
                // A corrupt local record is treated like a missing one: empty history, so every
                // server file is downloaded.
                EldaRaCore.LogError("本地资源目录文件存在错误  " + ex.ToString());
                hadUpdateResList = new List<ResourceData>();
            }
        }
        else //如果本地不存在updataXml文件,假设本地不存在任何更新记录
        {
            hadUpdateResList = new List<ResourceData>();
        }
        LoadingUIMgr.GetInstance().SetLoadingProgress(0.5f); 
        List<ResourceData> dataResList = new List<ResourceData>();
        locationResList = new List<ResourceData>();
        locationResList.AddRange(hadUpdateResList);
        //整合本地资源更新文件和本地data资源文件
        for (int i = 0; i < dataResList.Count; i++)
        {
            if (ContainItem(locationResList, dataResList[i]) == null)
            {
                locationResList.Add(dataResList[i]);
            }
        }
        LoadingUIMgr.GetInstance().SetLoadingProgress(0.7f); 
		// firstSpecial is true because serverVersionDataPath already carries phone and version
		// parameters.
		LoadServerVersionXml(CombineUrl(true, serverVersionDataPath,GetMD5NetStr(localMD5)), isServer);
	}
	
	void LoadServerVersionXml(string serverVersionDataPath, bool isServer)
    {
        EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(serverVersionDataPath, (WWW www) => {LoadServerVersionXmlWWWFinish(www, serverVersionDataPath, isServer);});	
	}

    /// <summary>
    /// 获取服务器的更新信息包,通过MD5比较本地和服务器,确定哪些文件需要更新
    /// </summary>
    void LoadServerVersionXmlWWWFinish(WWW www, string serverVersionDataPath, bool isServer)
    {
        if(!string.IsNullOrEmpty(www.error))
        {
            // Mode 1: a failed list request ends the check without a dialog and marks later server
            // checks as skipped.
            EldaRaCore.LogError("从服务器获取更新列表失败 error : " + www.error);
            ShowText("获取客户端版本文件信息失败,是否重试？", www.error, (bool isOk) =>
            {
                LoadServerVersionXml(serverVersionDataPath, isServer);
            },1);
        }
        else if (www.text == "null")
        {
            hasUpdate = false;
            if(CheckUpdateFileExist())
            {
                LoadingUIMgr.GetInstance().setLoadingTips("当前已是最新版本...");
                LoadingUIMgr.GetInstance().SetLoadingProgress(0.9f); 
                replaceResVersionXml();
            }
            else
            {
                serverResList = hadUpdateResList;          
                GetNetFileUrl(isServer);//下载文件
            }
		}
		else
		{
            // Kept so replaceResVersionXml can save these exact bytes once all downloads finish.
            m_versionFile = www;
            try
            {
                serverResList = this.ReadMD5FileByDoc(www.text);
                for (int i = 0; i < locationResList.Count; i++)
                {
                    if (serverResList != null)
                    {
                        ResourceData tResourceData = ContainItem(serverResList, locationResList[i]);
                        // Local files no longer on the server list are deleted, but only if their
                        // path stays inside the current write folder.
                        if (null == tResourceData)//当前正在使用,但是服务器不存在的文件
                        {
                            string localFilePath = StreamingAssetUrl.GetFilePath(m_curWriteFilePath, locationResList[i].fileLocalName, false);
                            if (IsInsideFolder(m_curWriteFilePath, localFilePath) && File.Exists(localFilePath))
                            {
                                File.Delete(localFilePath);
                            }
                        }
                    }
                }
                GetNetFileUrl(isServer);
            }
            catch(Exception e)
            {
                EldaRaCore.LogError("从服务器获取更新列表错误 error : " + e.ToString() + "  \n www.text" + www.text);
                // A list that fails to parse also uses mode 1, so the check ends without retrying.
                ShowText("获取客户端版本文件信息错误,是否重试？", string.Empty, (bool isOK) =>
                {
                    LoadServerVersionXml(serverVersionDataPath, isServer);
                }, 1);
            }

        }
    }
    //更新开始标记
    string GetUpdateMsg(string errorCode)
    {
        // Fields joined with '#': error code, version server host, version, then two fixed 2s.
        string str = errorCode + '#' + m_versionServerBaseUrl + '#' + version + '#' + 2 + '#' + 2; 
        return str;
    }
    string GetDownFileMsg(string errorCode, string errorInfo)
    {
        // Same '#' format for download reports: code, version, total bytes, the two URLs of the
        // last file, a fixed 2, total bytes again, then the error text.
        string str = errorCode + '#' + version + '#' + m_downTotalBytes + '#' + m_downFileMsgUrl + '#' + 2 + '#' + m_downTotalBytes + '#' + errorInfo;
        return str;
    }
    void GetNetFileUrl(bool isSever)
    {
        string fileNetPath = CombineUrl(false, NetServerLocation.GetUrl(ENetServerLocation.ClientFileUrl,m_useSpecialPort), GetPhoneNetStr(), GetVertionNetStr());
        // Server updates ask a separate service and add the server id to the request.
        if (isSever)
        {
            fileNetPath = CombineUrl(false,NetServerLocation.GetUrl(ENetServerLocation.SeverFileUrl,m_useSpecialPort), GetPhoneNetStr(), GetVertionNetStr(),GetSeverIdNetStr());
        }
        EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(fileNetPath, (WWW www) => { GetNetFileUrlWWWFinish(www, isSever); });
    }
    void GetNetFileUrlWWWFinish(WWW www, bool isSever)
    {
        // An empty or "null" body counts as failure; with mode 1 the check ends at once.
        if(!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text) || www.text == "null")
        {
            EldaRaCore.LogError("获取文件下载目录失败。Error:" + www.error + "    text : " + www.text);
            ShowText("获取客户端文件目录地址失败,是否重试？", www.error, (bool isOk) =>
            {
                GetNetFileUrl(isSever);
            }, 1);
        }
        else
        {
            m_downLoadFileUrl = www.text;
            // The walk starts at the current resIndex, which is 0 at the start of each client or
            // server update.
            checkResByIndex(resIndex, isSever);
        }

    }
    //检查已更新记录中的文件是否都存在于本地
    private bool CheckUpdateFileExist()
    {
        bool allExist = true;
        for (int i = 0; i < hadUpdateResList.Count; i++)
        {
            // Stops at the first missing file; an empty record counts as all present.
            if (!File.Exists(StreamingAssetUrl.GetFilePath(m_curWriteFilePath, hadUpdateResList[i].fileLocalName, false)))
            {
                allExist = false;
                break;
            }
        }
        return allExist;
    }
    ///根据服务器资源列表逐个比较本地文件的MD5,不同或不存在则下载
    void checkResByIndex(int index, bool isServer)
    {
        //检查是否还有资源需要继续下载  index 为 Length 则检查完毕  
        if (index >= serverResList.Count)
        {
			replaceResVersionXml();
            return;
        }

        ResourceData serverResData = serverResList[index];

        ResourceData tempData = ContainItem(locationResList, serverResData);

        if (tempData != null)
        {
            string localFilePath = StreamingAssetUrl.GetFilePath(m_curWriteFilePath, serverResData.fileLocalName, false);
            //比较MD5是否相同
            if (tempData.MD5 == serverResData.MD5 && File.Exists(localFilePath))
            {
                // Skipped files recurse synchronously into the next index, while downloads
                // continue from their completion callback.
                resIndex++;
                checkResByIndex(resIndex, isServer);
            }
            else
            {
                // The record entry is replaced right away, so the saved XML reflects the server
                // list after the run.
                loadNewRes(serverResData, isServer);
				UpdateItem(hadUpdateResList, serverResData);
            }
        }
        else
        {
            loadNewRes(serverResData, isServer);
			UpdateItem(hadUpdateResList, serverResData);
        }
    }

    void loadNewRes(ResourceData resData, bool isServer)
    {
        // Marks the run as changed so the server list will be saved as the new local record.
        hasUpdate = true;
        loadingResName = resData.fileLocalName;
        loadingProgress = 0;
        // No separator is added, so the file-URL answer must already end where the file name
        // begins.
        string filePath = CombineUrl(false, m_downLoadFileUrl, resData.fileServerName);//服务器更新下载地址  
        LoadingUIMgr.GetInstance().setLoadingTips("更新文件:" + Path.GetFileNameWithoutExtension(loadingResName));

        try
        {
			EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(filePath,(WWW www) => { loadNewResWWWFinish(www, filePath, isServer, resData);});
        }
        catch (System.Exception e)
        {
            EldaRaCore.LogError(e.ToString());
            ShowTextAndClose(string.Format("文件 {0} 下载失败,是否继续？", loadingResName));
        }
    }
	void loadNewResWWWFinish(WWW www, string filePath, bool isServer, ResourceData resData)
	{
		try
        {
            // An error or a literal "null" body is treated as a missing file; mode 1 then ends the
            // update without writing the new record.
            if (!string.IsNullOrEmpty(www.error) || (!string.IsNullOrEmpty(www.text) && www.text == "null"))
            {
                EldaRaCore.LogError("file not found! path:" + filePath + "   www.error" + www.error + "   www.text" + www.text);
                ShowTextAndClose(string.Format("文件 {0} 下载失败,是否继续？", loadingResName));
                return;
            }
            string name = resData.fileLocalName;
            string localFilePath = StreamingAssetUrl.GetFilePath(m_curWriteFilePath, name, false);
            // Rejects a local name that resolves outside the write folder, for example one
            // containing "..".
            if (!IsInsideFolder(m_curWriteFilePath, localFilePath))
            {
                EldaRaCore.LogError("invalid file path! name:" + name);
                ShowTextAndClose(string.Format("文件 {0} 下载失败,是否继续？", loadingResName));
                return;
            }
                        
            try
            {
                // Bytes and the URL are recorded before writing, so the totals include the file
                // even if the write then fails.
                m_downTotalBytes += www.bytes.Length;
                m_downFileMsgUrl = filePath + '#' + www.url;
                saveNewFile(www.bytes, localFilePath, resData);
                resIndex++;
                // The next file is checked only after this one is saved; the whole list is
                // processed one download at a time.
                checkResByIndex(resIndex, isServer);
            }
            catch (System.Exception e)
            {
                EldaRaCore.LogError("无法写入更新文件,请检查设置或存储空间后再重试  " + e.ToString());
                ShowTextAndClose("无法写入更新文件,请检查设置或存储空间是否充足,是否继续？");
            }
        }
        catch (System.Exception e)
        {
            EldaRaCore.LogError("file not found! path:" + filePath + " " + e.ToString());
            ShowTextAndClose(string.Format("文件 {0} 下载失败,是否继续？", loadingResName));
        }
	}
	/// <summary>
    /// 保存新的资源列表文件,检查资源完成后结束更新
    /// </summary>
    void replaceResVersionXml()
    {
		// The record is written only after a download and only when the server list response is
		// still held, so the stored list matches what is on disk.
		if (hasUpdate && m_versionFile != null)
        {
            try
            {
                saveNewFile(m_versionFile.bytes, m_localUpdateVersionXmlPath, null);
            }
            catch (System.Exception e)
            {
                EldaRaCore.LogError("无法写入更新文件,请检查设置或存储空间后再重试  " + e.ToString());
                ShowTextAndClose("无法写入更新文件,请检查设置或存储空间,是否继续？");
                return;
            }
            
            m_versionFile = null;
            hasUpdate = false;
        }
        LoadingUIMgr.GetInstance().ShowLoading(false,true);
        // Flag polled elsewhere for completion; set after the loading UI is hidden and before the
        // callback runs.
        loadComplete = true; //auto jump to game        
        if (locationResList != null)
        {
            locationResList.Clear();
        }

        if (hadUpdateResList != null)
        {
            hadUpdateResList.Clear();
        }

        if (serverResList != null)
        {
            serverResList.Clear();
        }
        FinishCall();
    }
    public List<ResourceData> ReadMD5FileByDoc(string fileDoc)
    {   
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        // Throws on malformed XML; callers catch this and choose their own fallback.
        doc.LoadXml(fileDoc);
        return parserFile(doc);
    }
    private List<ResourceData> parserFile(XmlDocument XmlDoc)
    {
        List<ResourceData> tempResourceDataList = new List<ResourceData>();

        XmlElement docNode = XmlDoc.DocumentElement;
        {
            // Comments, whitespace and other non-element children are skipped; each child element
            // becomes one ResourceData.
            foreach (XmlNode node in docNode.ChildNodes)
            {
                if (!(node is XmlElement))
                {
                    continue;
                }
                ResourceData res = new ResourceData(node as XmlElement);
                tempResourceDataList.Add(res);
            }
        }

        docNode = null;
        XmlDoc = null;
        return tempResourceDataList;
    }
    /// <summary>
    /// 保存新加载到的资源  
    /// </summary>
    /// <param name="_buffer">文件内容</param>
    /// <param name="path">保存路径</param>
    /// <param name="resData">资源信息</param>
    private void saveNewFile(byte[] _buffer, string path, ResourceData resData)
    {
        // resData is null for the config and record files, so only downloaded resources are
        // collected.
        if (resData != null)
        {
            finishedResList.Add(resData);
        }
        // FileMode.Create truncates an existing file, so an older copy is fully overwritten.
        FileStream fs = new FileStream(path, FileMode.Create);
        fs.Write(_buffer, 0, _buffer.Length);
        fs.Flush();
        fs.Close();
    }

    private bool IsInsideFolder(string baseFolder, string filePath)
    {
        // The base gets exactly one trailing separator, so "/d/v1" accepts "/d/v1/a" but not
        // "/d/v1x/a" or "/d/v1/../x", which resolves to "/d/x". An empty base means the current
        // directory.
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(filePath);
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }

    private ResourceData ContainItem(List<ResourceData> list, ResourceData item)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            // Entries match by fileLocalName only; the first match wins.
            if (list[i].fileLocalName == item.fileLocalName)
            {
                return list[i];
            }
        }
        return null;
    }
    private void UpdateItem(List<ResourceData> list, ResourceData item)
    {
        for(int i = 0; i < list.Count; ++i)
        {
            if (list[i].fileLocalName == item.fileLocalName)
            {
                // Replaces the first entry with the same local name, or appends when none exists.
                list[i] = item;
                return;
            }
        }
        list.Add(item);
    }

    private void FinishCall(bool isReBack = false)
    {
        // The callback is taken once and nulled, so a second FinishCall without a new start does
        // nothing.
        finishedResList.Clear();
        if(m_finishCall != null)
        {
            m_finishCall();
            m_finishCall = null;
        }
    }

    private void ShowText(string content, string error, System.Action<bool> okCall, byte cancelExtGame = 0)
    {
        // Modes: 0 offers limited retries then quits; 1 never shows the dialog and just skips
        // checking and finishes; 2 passes the user's choice to okCall.
        if(cancelExtGame == 1)
        {
            m_skipCheckDown = true;
            FinishCall(true);
            return;
        }

        PublicDialogSys.GetInstance().ShowTextDialog(content, false, (DialogEventType type, System.Object o) =>
        {
            if (type == DialogEventType.RightBtn)
            {
                // The retry button counts toward m_maxTimesToSkip only in mode 0; mode 2 never
                // uses up retries.
                if (m_maxTimesToSkip < 2 || cancelExtGame == 2)
                {
                    if (cancelExtGame != 2)
                    {
                        m_maxTimesToSkip++;
                    }
                    if (okCall != null)
                    {
                        okCall(true);
                    }
                    return;
                }
            }
            // Reached by the other button, or by the retry button once two retries are used.
            if (cancelExtGame == 0)
            {
                Application.Quit();
            }
            else if (cancelExtGame == 1)
            {
                m_skipCheckDown = true;
                FinishCall(true);
            }
            else if (cancelExtGame == 2)
            {
                if (okCall != null)
                {
                    okCall(false);
                }
            }
        }, TextDialogType.TwoBtn, 10000, "确定");
    }
    private void ShowTextAndClose(string content)
    {
        // Uses mode 1, so the text is not shown: checking is skipped and the finish callback runs.
        ShowText(content, string.Empty, (bool isOk) =>
        {
            if (isOk)
            {
                m_skipCheckDown = true;
                FinishCall(true);
            }
            else
            {
                Application.Quit();
            }
        }, 1);
    }

    #region apk更新
    public void CheckNeedDownLoadApk(System.Action finshCall)
    {
        m_finishCall = finshCall;
        // A player who already declined an optional update this session is not asked again.
        if(m_skipCheckApkDownload)
        {
            FinishCall();
        }
        else
        {
            GetApkDownUrl();
        }
    }

    bool m_skipCheckApkDownload = false;

    void GetApkDownUrl()
    {
        try
        {
            string apkDownNetConfigPath = NetServerLocation.GetUrl(ENetServerLocation.ApkFileUrl,m_useSpecialPort);
            string apkDownNetPath = CombineUrl(false,apkDownNetConfigPath, GetPhoneNetStr(), GetVertionNetStr(),GetSeverIdNetStr());
            EldaRaCore.Log("down apk url " + apkDownNetPath);
            // The answer is "allow", "o_down", or "url|flag|size"; GetApkDownUrlWWWFinish handles
            // each.
            EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(apkDownNetPath, GetApkDownUrlWWWFinish);
        }
        catch (System.Exception e)
        {
            EldaRaCore.LogError("下载apk异常   " + e.ToString());
            FinishCall();
        }
    }
    void GetApkDownUrlWWWFinish(WWW www)
    {
        try
        {
            string softUrl = www.text;
            // Failure uses mode 1, so the APK check ends and the game continues.
            if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text) || www.text == "null" || www.text == "error")
            {
                EldaRaCore.LogError("获取新版本下载目录失败。Error:" + www.error + "    text : " + www.text);
                ShowText("获取新版本下载路径失败,是否重试？", www.error, (bool isOK) =>
                {
                    GetApkDownUrl();
                },1);
            }
            else if (softUrl == "allow")
            {
                FinishCall();
            }
            else if(softUrl == "o_down")
            {
				PublicDialogSys.GetInstance().ShowTextDialog("您当前游戏版本过低,请先升级您的版本。", null, TextDialogType.OneBtn, 100, false, false, false, false, "确定");
            }
            else
            {
                EldaRaCore.Log("soft url : " + softUrl);        

                string[] strs = softUrl.Split(new char[] { '|' });
                string url = strs[0];
                bool isForceUpdate = true;
                if (strs.Length > 1)
                {
                    isForceUpdate = !(strs[1].Equals(RECOMMEND_URL_PRE));
                }
                string appSize = "200M"; 
                if(strs.Length > 2)
                {
                    appSize = strs[2] + "M";
                }
                string content = isForceUpdate ? "当前有新的游戏版本,请您进行更新。\n\n(客户端大小：" + appSize + ")" : "启禀主公：                                        \n发现新版本客户端，是否要进行下载？\n(客户端大小：" + appSize + ")\n";
         
                // Mode 2: true opens the download page, leaving the flow waiting; false continues
                // only for optional updates, and a forced update leaves the dialog as the last
                // step.
                ShowText(content, string.Empty, (bool isOK) =>
                {
                    if (isOK)
                    {
                        Application.OpenURL(url);
                    }
                    else if (!isForceUpdate)
                    {
                        m_skipCheckApkDownload = true;
                        FinishCall();
                    }
                },2);
                // The button labels are set after the dialog is shown, on the dialog already open.
                PublicDialogSys.GetInstance().SetTextTwoBtnName("否", "是");
                string bottomContent = string.Empty;
                if (!isForceUpdate)
                {
                    bottomContent = "注：旧版本客户端仍可以正常进入游戏";
                }
                PublicDialogSys.GetInstance().SetTextBottomConent(bottomContent);
            }
        }
        catch (System.Exception e)
        {
            EldaRaCore.LogError("下载apk异常 " + e.ToString());
            FinishCall();
        }
    }
    #endregion
    /// <summary>
    /// Refreshes the config in the background with the saved hash and no dialogs; downNewCall runs
    /// only when a new config arrives.
    /// </summary>
    public void NoWarningDownNetConfig(System.Action downNewCall)
    {
        string netConfigUrl = NetServerLocation.GetUrl(ENetServerLocation.NetConfig, m_useSpecialPort);
        string netPath = CombineUrl(false, netConfigUrl, GetPhoneNetStr(), GetVertionNetStr(), GetMD5NetStr(m_netConfigMD5));
        if (!m_useSpecialPort)
        {
            EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsycWithWaitSec(netPath, 10, (WWW www) =>
            {
                NoWarningOprGetSaveNetConfig(www, downNewCall);
            });
        }
        else
        {
            EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc(netPath, (WWW www) =>
            {
                NoWarningOprGetSaveNetConfig(www, downNewCall);
            });
        }
    }
    void NoWarningOprGetSaveNetConfig(WWW www, Action downNewCall)
    {
        string persistentPath = StreamingAssetUrl.GetPersistentVersionPath("net_config.json", false);
        if (!string.IsNullOrEmpty(www.error) || !www.isDone)
        {
            // A failure only switches later requests to the alternate port; the callback is not
            // run.
            EldaRaCore.LogError("更新netConfig错误: " + www.error);
            m_useSpecialPort = true;
            return;
        }
        else
        {
            // A "null" body means nothing new and the callback is not run.
            if (www.text != "null")
            {
                try
                {
                    m_netConfigData = NetConfigData.ParseJson(www.text);
                    m_netConfigMD5 = GetMD5(www.bytes);
                    // The new config goes straight to the data manager and the local reference is
                    // dropped.
                    EldaRaCore.GetIntance().GetDataMgr().configData = m_netConfigData;
                    m_netConfigData = null;
                }
                catch (Exception ex)
                {
                    EldaRaCore.LogError(ex.ToString());
                    return;
                }
                try
                {
                    saveNewFile(www.bytes, persistentPath, null);
                }
                catch (System.Exception e)
                {
                    // A failed save is only logged; the config is already in use for this session.
                    EldaRaCore.LogError("无法写入更新文件,请检查设置或存储空间后再重试  " + e.ToString());
                }
                if(downNewCall != null)
                {
                    downNewCall();
                }
            }
        }
    }
}
