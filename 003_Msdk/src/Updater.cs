/*
 * Drives the startup resource update. BeginUpdate reads pkgInfo.ini from streaming assets. If the
 * local ResVersion is below the package version, it copies each BundleN.pkg into persistent data
 * one after another, then expands them one at a time on a worker thread that a coroutine polls. It
 * then raises ResVersion and finishes. A separate chain applies patches one version at a time:
 * OnGetServerVersion, then CheckAppVersion, CheckResVersion, DownLoadNewFile and ApplyPatch, and
 * back to CheckResVersion. Every download completes through DownloadManager callbacks, so
 * DownloadManager._Update must be driven each frame. Update must also be called each frame to keep
 * progress current.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using SevenZip;
using System;

public class Updater : IDisposable
{
    private UpdateStep m_step;
    private ErrorType m_error;
    /// <summary>
    /// The total size of all patches between the local and server versions, summed once in
    /// CheckResVersion.
    /// </summary>
    private int bytesAllNewFile;
    /// <summary>
    /// The size of the patch being downloaded, read from the server ini. ByteLoaded multiplies it
    /// by the WWW progress to estimate the bytes received so far.
    /// </summary>
    private int bytesCurLoadingFile;
    /// <summary>
    /// Bytes of patches that have fully downloaded.
    /// </summary>
    private int m_nByteLoaded;
    /// <summary>
    /// totalPkgDownload counts the .pkg files copied so far and is also the index of the next one
    /// to fetch. totalPkgCount comes from the first line of pkgInfo.ini. totalUnCompressed counts
    /// the packages expanded.
    /// </summary>
    private int totalPkgDownload;
    private int totalPkgCount;
    private int totalUnCompressed;
    /// <summary>
    /// The last unpack percentage reported, kept so the shown value never goes down.
    /// </summary>
    private int curProgress;
    private Thread expand;
    /// <summary>
    /// Set by the worker thread, and read by IsThreadEnd once the thread has ended.
    /// </summary>
    private bool expandFailed;
    private int pkgResVersion;
    private Dictionary<int, float> progressDic = new Dictionary<int, float>();
    // Variable need
    private string curLoadingFile = string.Empty;
    private string PersistentDataPath;
    private ConfigUtlis serverIni;
    private int m_nTmpByteLoaded;
    private int m_nTmpByteToLoad;
    private VoidDelegate m_cb;
    /// <summary>
    /// Copied package files waiting to be expanded, in download order. The worker thread removes
    /// each one after expanding it.
    /// </summary>
    private List<string> waitUncompressFiles = new List<string>();

    /// <summary>
    /// 构造函数
    /// </summary>
    public Updater() {
        PersistentDataPath = UncleConfig.persistentDataPath;
    }


    /// <summary>
    /// 获得需要下载的数据总量
    /// </summary>
    public int ByteToLoad
    {
        get
        {
            return bytesAllNewFile;
        }
    }
    /// <summary>
    /// 获得已下载的数据量大小
    /// </summary>
    public int ByteLoaded
    {
        get
        {
            // Adds the finished patches to the current patch's fraction. With 3000 bytes done and
            // a 1000-byte patch at progress 0.4, it returns 3400. Once the task ends,
            // GetWWWProgress returns 0, so only m_nByteLoaded counts.
            return (int)(Singleton<DownloadManager>.Instance.GetWWWProgress(this.curLoadingFile) * this.bytesCurLoadingFile) + this.m_nByteLoaded;
        }
    }
    /// <summary>
    /// 解压进度
    /// </summary>
    private int CalcUnCompressProgress()
    {
        if (totalPkgCount==0)
        {
            return 0;
        }        
        int tempProgress = totalUnCompressed * 100;
        int p = importer.GetProgressing();
        if (p == 100)
        {
            p = 0;
        }
        curProgress = Mathf.Max((tempProgress + p) / totalPkgCount, curProgress);
        return curProgress;
    }

    #region zhongwen
    /// <summary>
    /// 升级步骤
    /// </summary>
    public UpdateStep Step
    {
        get { return m_step; }
        set { m_step = value; }
    }
    /// <summary>
    /// 出错原因
    /// </summary>
    public ErrorType Error
    {
        get { return m_error; }
    }
    #endregion

    #region IDisposable 
    ~Updater()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        // Every Dispose call also forces a full garbage collection, and UpdateFinish calls Dispose
        // at the end of every successful update.
        GC.Collect();
    }

    private void Dispose(bool disposing)
    {
        if (disposing)
        {
        }
    }
    #endregion

    #region Updater
    private float m_nCurUnCompressFileProgress = -1f;
    public float UnCompressFileProgress
    {
        get { return m_nCurUnCompressFileProgress; }
        set
        {
            if (m_nCurUnCompressFileProgress != value)
            {
                m_nCurUnCompressFileProgress = value;

            }
        }
    }
    /// <summary>
    /// 循环中需要做的方法,每帧需要执行
    /// </summary>
    public void Update()
    {
        // During unpacking this pushes the computed percentage to the loading UI. During download
        // and patching it only stores the byte counts in m_nTmpByteLoaded and m_nTmpByteToLoad.
        if (Step == UpdateStep.Step_UnCompressFile)
        {
            UnCompressFileProgress = CalcUnCompressProgress();
            LoadingUIMgr.GetInstance().SetLoadingProgress(UnCompressFileProgress);
        }
        if (Step == UpdateStep.Step_DownLoadNewFile || Step == UpdateStep.Step_ApplyPatchFile)
        {
            if (m_nTmpByteLoaded != ByteLoaded || m_nTmpByteToLoad != ByteToLoad)
            {
                m_nTmpByteLoaded = ByteLoaded;
                m_nTmpByteToLoad = ByteToLoad;
            }
        }
    }

    /// <summary>
    /// Resets progress, stores the completion callback and starts by reading pkgInfo.ini. _cb runs
    /// only if the update reaches UpdateFinish. On failure Step becomes Step_UpdateFail and no
    /// callback is made, so callers must watch Step.
    /// </summary>
    public void BeginUpdate(VoidDelegate _cb)
    {
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        LoadingUIMgr.GetInstance().setLoadingTips("资源首次解压中。。。");
        UnCompressFileProgress = 0;
        curProgress = 0;
        LoadingUIMgr.GetInstance().SetLoadingProgress(UnCompressFileProgress);
        m_cb = _cb;
        ChangeUpdateStep(UpdateStep.Step_BeginCheck, ErrorType.None);
        // 1.解压首次进入游戏的文件
        UnCompressFile();
    }

    /// <summary>
    /// Finishes the update at once, so after unpacking, or when no unpacking is needed, the
    /// callback runs without contacting the server.
    /// </summary>
    private void GetServerVersion()
    {
        UpdateFinish();       
    }

    /// <summary>
    /// Expects the server's version ini. On success it goes on to the app version check; otherwise
    /// the update fails with DownLoadServerVersion.
    /// </summary>
    private void OnGetServerVersion(WWW www, bool isDone)
    {
        if (isDone)
        {
            //UncleConfig.ResVersion 为本地Config文件版本
            serverIni = new ConfigUtlis(www.bytes); //ResVersion路径下服务器上ini文件                             
            CheckAppVersion();
        }
        else
        {
            m_error = ErrorType.DownLoadServerVersion;
            UpdateFail(m_error);          
        }
    }

    private void CheckAppVersion() //检查App版本
    {
        int appVersion = serverIni.GetInt("VersionInfo", "AppVersion");       
        // Any difference, higher or lower, stops the update with AppVersionNotEqual, since patches
        // only move the resource version.
        if (appVersion != UncleConfig.AppVersion)
        {
            m_error = ErrorType.AppVersionNotEqual;
            UpdateFail(m_error);
        }
        else
        {
            CheckResVersion();
        }
    }

    private void CheckResVersion() //检查本地资源版本
    {
        int resVersion = serverIni.GetInt("VersionInfo", "ResVersion");
        //服务器上资源版本大于本地资源版本
        if (resVersion > UncleConfig.ResVersion)
        {
            //从此行开始向下读取出下个更新包名称和大小
            string path = serverIni.GetString("PatchPathInfo", (UncleConfig.ResVersion + 1).ToString());
            //读取下个更新包大小
            bytesCurLoadingFile = serverIni.GetInt("PatchSizeInfo", (UncleConfig.ResVersion + 1).ToString());
            // The total is summed only while it is still 0, so the repeated calls during one run
            // do not add it again.
            if (bytesAllNewFile == 0) {
                for (int i = UncleConfig.ResVersion; i < resVersion; i++) {
                    bytesAllNewFile += serverIni.GetInt("PatchSizeInfo", (i + 1).ToString());
                }
            }
            DownLoadNewFile(path, UncleConfig.ResVersion);
        }
        else
        {
            UpdateFinish();
        }
    }

    private void DownLoadNewFile(string path, int resVersion)
    {
        ChangeUpdateStep(UpdateStep.Step_DownLoadNewFile, ErrorType.None);
        curLoadingFile = path;
        // Uses a 3-second stall timeout instead of the default 10. A patch download that makes no
        // progress for that long fails the update.
        Singleton<DownloadManager>.Instance.RequestWWWFile(UncleConfig.ServerPath + "/" + path, delegate (WWW www, bool isDone){ OnDownLoadNewFile(www, isDone, resVersion); },3f);
    }

    private void OnDownLoadNewFile(WWW www, bool isDone, int resVersion)
    {
        if (isDone)
        {
            //下载完成后增加已下载量
            m_nByteLoaded += www.bytesDownloaded;
            ApplyPatch(www, resVersion);
        }
        else {
            m_error = ErrorType.DownLoadNewFile;
            UpdateFail(m_error);
        }
    }

    /// <summary>
    ///  解压文件
    /// </summary>
    private void UnCompressFile()
    {        
        Singleton<DownloadManager>.Instance.RequestWWWFile(UncleConfig.PathPrefix + UncleConfig.streamingAssetsPath + "/pkgInfo.ini",
            (WWW www, bool isDone) =>
            {
                if (isDone)
                {
                    StreamReader infoFile = new StreamReader(new MemoryStream(www.bytes));                    
                    totalPkgCount = Convert.ToInt32(infoFile.ReadLine());
                    string str = infoFile.ReadLine();
                    // The package version is fixed at 1, so unpacking runs only while the local
                    // ResVersion is 0 or below, as it is with a newly written config.
                    pkgResVersion = 1;
                    if (UncleConfig.ResVersion >= pkgResVersion)
                    {
                        GetServerVersion();
                    }
                    else 
                    {
                        // The step is set before the downloads so that Update starts reporting
                        // unpack progress.
                        ChangeUpdateStep(UpdateStep.Step_UnCompressFile, ErrorType.None);
                        DownLoadPkg();
                    }
                    infoFile.Close();
                }
                else
                {
                    m_error = ErrorType.LoadPkgInfoFileFail;
                    UpdateFail(m_error);
                }
            }
        );
    }

    private void DownLoadPkg() {
        // Fetches Bundle0.pkg, Bundle1.pkg and so on, one after another. Each completion calls
        // this again until totalPkgDownload reaches totalPkgCount, and then expansion starts. A
        // count of 0 goes straight to expansion, which finds no files and finishes.
        if (totalPkgDownload <= totalPkgCount-1&& totalPkgCount !=0)
        {
            Singleton<DownloadManager>.Instance.RequestWWWFile(UncleConfig.PathPrefix + UncleConfig.streamingAssetsPath + "/Bundle" + totalPkgDownload + ".pkg", OnDownLoadPkg);
        }
        else
        {
            DoUncompressPKG();
        }
    }

    private void OnDownLoadPkg(WWW www, bool isDone)
    {
        if (isDone)
        {
            //路径拼接  
            string file = string.Format("{0}/{1}",UncleConfig.persistentDataPath, Path.GetFileNameWithoutExtension(www.url));             
            Code_Util.CopyFileFromBytes(www.bytes, file, 4194304);
            waitUncompressFiles.Add(file);
            totalPkgDownload++;
            // The next download is requested before this WWW is disposed. Its bytes have already
            // been written to disk, so only the WWW itself is released here.
            DownLoadPkg();
            www.Dispose();
        }
        else
        {
            m_error = ErrorType.LoadPkgInfoFileFail;
            UpdateFail(m_error);
        }
    }
    /// <summary>
    /// Expands one package per call on a worker thread, so the main thread and the loading UI keep
    /// running. IsThreadEnd calls this again after each thread ends, until the list is empty.
    /// </summary>
    private void DoUncompressPKG() {
        if (waitUncompressFiles.Count >0)
        {
            
            string file = waitUncompressFiles[0];
            expandFailed = false;
            expand = new Thread(() =>
            {
                try
                {
                    // On success the package file is deleted and removed from the list. On an
                    // exception it stays, expandFailed is set, and the update fails once the
                    // thread has ended.
                    importer.ExpandPackage(file, UncleConfig.persistentDataPath + "/Bundle/Android/", null);
                    File.Delete(file);
                    waitUncompressFiles.Remove(file);
                    totalUnCompressed++;
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                    expandFailed = true;
                }
            });
            expand.Start();
            Singleton<Coroutiner>.Instance.StartCoroutine(IsThreadEnd(), null);
        }
        else
        {
            // ResVersion is raised and saved only after every package has been expanded. If
            // unpacking is interrupted, the next run still sees the old version and unpacks again.
            UncleConfig.ResVersion = pkgResVersion;
            EldaRaCore.LogError("end");
            expand = null;
            GetServerVersion();
        }
    }
    private IEnumerator IsThreadEnd() {       
        // Checked once per frame through the coroutine. By the time the loop exits the thread has
        // finished, and the reference is cleared before the next package starts.
        while (expand.IsAlive)
        {
            yield return null;
        }
        expand.Abort();
        expand = null;
        if (expandFailed)
        {
            m_error = ErrorType.LoadPkgInfoFileFail;
            UpdateFail(m_error);
            yield break;
        }
        DoUncompressPKG();
    }

    /// <summary>
    /// Writes the downloaded patch bytes into the persistent data folder. On success the local
    /// version goes up by one and is saved before CheckResVersion looks for the next patch. On an
    /// exception the update fails with ApplyPatch.
    /// </summary>
    private void ApplyPatch(WWW www, int curResVersion) {
        ChangeUpdateStep(UpdateStep.Step_ApplyPatchFile, ErrorType.None);
        bool isSuc = true;
        try
        {
            importer.ApplyPatchToFileFromBytes(www.bytes, www.bytes.Length,PersistentDataPath, null);          
            www.Dispose();            
        }catch(Exception e)
        {
            Debug.Log(e.Message);
            isSuc = false;
        }
        if (isSuc)
        {
            curResVersion++;
            UncleConfig.ResVersion = curResVersion;
            CheckResVersion();            
        }
        else
        {
            m_error = ErrorType.ApplyPatch;
            UpdateFail(m_error);
        }
    }

    /// <summary>
    /// Sets the final step, disposes this updater, then runs the callback given to BeginUpdate, if
    /// there is one.
    /// </summary>
    private void UpdateFinish()
    {
        ChangeUpdateStep(UpdateStep.Step_UpdateFinish, ErrorType.None); 
        Dispose();        
        if (m_cb != null)
        {
            m_cb();
        }
    }

    private void UpdateFail(ErrorType m_error)
    {
        ChangeUpdateStep(UpdateStep.Step_UpdateFail, m_error);
    }

    /// <summary>
    /// The error argument is not stored. Each caller sets m_error itself before calling UpdateFail,
    /// and that is where Error gets its value.
    /// </summary>
    private void ChangeUpdateStep(UpdateStep st, ErrorType m_error)
    {
        m_step = st;
    }
    #endregion

}
