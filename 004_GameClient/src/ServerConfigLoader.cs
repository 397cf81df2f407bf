/*
 * Resolves platform-specific directories once, in the static constructor, and reads files from
 * them. On Android the bundled config lives inside the application package and is read through a
 * WWW request polled to completion. Other platforms except the iPhone player read straight from
 * disk with File. On the iPhone player neither branch runs, so the paths stay null and both
 * loaders return their default.
 */
using System;
using System.IO;
using UnityEngine;

public class ServerConfigLoader
{

    /// <summary>
    /// 本地默认表路径，初始化的时候就固定了，(只读)使用的时候需要先检查此变量的可读性
    /// </summary>
    public static readonly string m_localConfigDir;

    /// <summary>
    /// 更新表路径，初始化的时候就固定了，(只读)使用的时候需要先检查空，也需要检查可读性
    /// </summary>
    public static readonly string m_updateDir;

    /// <summary>
    /// 写文件路径，初始化的时候就固定了
    /// </summary>
    public static string m_writeDir;

    /// <summary>
    /// 写文件路径，初始化的时候就固定了
    /// </summary>
    public static string m_rootWriteDir;

    static ServerConfigLoader()
    {
        string sharedataDir = "/sharedata/";
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            // The jar:file URL with !/assets addresses the sharedata folder inside the APK, which
            // is why Android reads go through WWW below.
            m_localConfigDir = "jar:file://" + UnityEngine.Application.dataPath + "!/assets" + sharedataDir;
            m_writeDir = UnityEngine.Application.persistentDataPath + "/";
            m_rootWriteDir = UnityEngine.Application.persistentDataPath + "/";
        }
        else if (UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
        {
            m_localConfigDir = UnityEngine.Application.streamingAssetsPath + sharedataDir;
            m_writeDir = UnityEngine.Application.persistentDataPath + "/";
            m_rootWriteDir = UnityEngine.Application.persistentDataPath + "/";
        }
    }

    /// <summary>
    /// Replaces only m_writeDir; m_rootWriteDir keeps the persistent data path chosen at startup.
    /// </summary>
    public static void SetReadFilePath(string persistentDataPath)
    {
        m_writeDir = persistentDataPath;
    }

    public static byte[] LoadBytesFile(string fullPath)
    {
        byte[] bytes = null;

        if (Application.platform == RuntimePlatform.Android)
        {
            if (!fullPath.Contains(m_localConfigDir))
            {
                fullPath = "file://" + fullPath;
            }
            // The empty loop that follows blocks the calling thread until the request finishes; a
            // request error leaves bytes null.
            WWW www = new WWW(fullPath);

            while(!www.isDone);
            
            if (string.IsNullOrEmpty(www.error))
            {
                bytes = www.bytes;
            }
            www.Dispose();
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (File.Exists(fullPath))
            {
                bytes = File.ReadAllBytes(fullPath);
            }
        }

        return bytes;
    }

    public static string LoadTextFile(string fullPath)
    {
        string fileSource = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www = new WWW(fullPath);

            while (!www.isDone) ;
            
            fileSource = www.data;
            www.Dispose();
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            // A missing file yields the empty string, not null.
            if (File.Exists(fullPath))
            {
                fileSource = File.ReadAllText(fullPath);
            }
        }

        return fileSource;
    }
}
