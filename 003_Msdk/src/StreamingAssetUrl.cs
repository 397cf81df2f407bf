/*
 * Builds the base paths for the bundled streaming-assets folder and the writable persistent-data
 * folder, in both plain form and a URL-prefixed form for loading. The version and server
 * subfolders start as the persistent root and change only when SetVersionUrl or SetSeverUrl is
 * called, so those calls must come before any path lookup that should land in a subfolder. Read
 * lookups check the persistent copies with File.Exists on the plain path and return either those
 * copies or the bundled sharedata copy. Every returned path is logged.
 */
using UnityEngine;

public static class StreamingAssetUrl 
{
    /// <summary>
    /// Folder prefix joined with a server id, e.g. id "7" becomes a folder named ServerPre + "7"
    /// under the write root.
    /// </summary>
    public const string ServerPre = "server_"+"_"+"_"+"_"+"_"+"_"+"_"+"_";
    public static readonly string m_streamingAssetUrlWWWUse;
    public static readonly string m_streamingAssetUrl;  //For Application.streamingPath 下的路径
    public static readonly string m_writeUrl;//可用写入文件的目录
    public static readonly string m_localDataUrlWWWUse;
    public static readonly string m_localDataUrl;//本地资源的目录

    public static string Sharedata = "sharedata";


    private static string m_writeVersionUrl;
    private static string m_writeSeverUrl;
    public static string WriteVersionUrl
    {
        get { return m_writeVersionUrl; }
    }
    public static string WriteServerUrl
    {
        get { return m_writeSeverUrl; }
    }

    static StreamingAssetUrl()
    {   
        m_streamingAssetUrl = "" + Application.streamingAssetsPath + "/";
        // On Android the streaming assets path is already a jar URL, so no file scheme is added.
        if (Application.platform == RuntimePlatform.Android)
        {
            m_streamingAssetUrlWWWUse = m_streamingAssetUrl;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_streamingAssetUrlWWWUse =  "file://" + m_streamingAssetUrl;
        }
        else
        {
            m_streamingAssetUrlWWWUse =  "file:///" + m_streamingAssetUrl;
        }
        m_writeUrl =  "" + Application.persistentDataPath +"/";
        m_localDataUrl = PathCombine(m_streamingAssetUrl, Sharedata);
        m_localDataUrlWWWUse = PathCombine(m_streamingAssetUrlWWWUse, Sharedata);

        // Until the setters run, version and server lookups resolve directly under the persistent
        // root.
        m_writeSeverUrl = m_writeUrl;
        m_writeVersionUrl = m_writeUrl;
    }

    public static void SetVersionUrl(string version)
    {
        m_writeVersionUrl = PathCombine(m_writeUrl, version);
        EldaRaCore.Log(m_writeVersionUrl);
    }

    public static void SetSeverUrl(string serverId)
    {
        m_writeSeverUrl = PathCombine(m_writeUrl, ServerPre + serverId);
        EldaRaCore.Log(m_writeSeverUrl);
    }

    public static string GetPersistentVersionPath(string fileName, bool wwwUse = false)
    {
        string path = GetFilePath(m_writeVersionUrl, fileName, wwwUse);
        return path;
    }

    public static string GetPersistentServerPath(string fileName, bool wwwUse = false)
    {
        string path = GetFilePath(m_writeSeverUrl, fileName, wwwUse);
        return path;
    }
    public static string GetFilePath(string basePath, string fileName, bool wwwUse = false)
    {
        string writePath = basePath;
        if (!string.IsNullOrEmpty(fileName))
        {
            writePath = StreamingAssetUrl.PathCombine(writePath, fileName);
        }
        if (wwwUse)
        {
            writePath = "file:///" + writePath;
        }
        EldaRaCore.Log(writePath);
        return writePath;
    }

    public static string GetLocalDataPath (string fileName, bool useWWW = true)
    {
        string path = m_localDataUrl;
        if(useWWW)
        {
            path = m_localDataUrlWWWUse;
        }
        path = PathCombine(path, fileName);
        EldaRaCore.Log(path);
        return path;
    }

    public static string GetFileReadPath(string fileName, bool useWWW = true)
    {
        string path = GetPersistentVersionPath(fileName, false);
        if(System.IO.File.Exists(path))
        {
            return GetPersistentVersionPath(fileName, useWWW);
        }
        else
        {
            return GetLocalDataPath(fileName, useWWW);
        }
    }

    /// <summary>
    /// Checks the server folder first, then the version folder, returning the URL form; unlike
    /// GetFileReadPath it never falls back to bundled data and returns an empty string when neither
    /// exists.
    /// </summary>
    public static string GetFileReadPathCheckAllDic(string fileName)
    {
        string pathServer = GetPersistentServerPath(fileName, false);
        if (System.IO.File.Exists(pathServer))
        {
            return GetPersistentServerPath(fileName, true);
        }

        string pathVersion = GetPersistentVersionPath(fileName, false);
        if (System.IO.File.Exists(pathVersion))
        {
            return GetPersistentVersionPath(fileName, true);
        }
        return string.Empty;
    }

    /// <summary>
    /// Joins with "/" and skips the first separator only when the base already ends in "/" or "\";
    /// nodes are not trimmed. Example: ("a/", "b", "c") gives "a/b/c", ("a", "b") gives "a/b", and
    /// an empty base gives "/b".
    /// </summary>
    public static string PathCombine(string basePath, params string[] nodes)
    {
        string toReturn = basePath;

        bool baseEndsWithSeparator = false;
        if (basePath.Length > 0)
        {
            baseEndsWithSeparator = (basePath[basePath.Length - 1] == '/') || (basePath[basePath.Length - 1] == '\\');
        }

        for (int i = 0; i < nodes.Length; ++i)
        {
            if (i != 0 || !baseEndsWithSeparator)
            {
                toReturn += "/";
            }

            toReturn += nodes[i];
        }

        return toReturn;
    }

}
