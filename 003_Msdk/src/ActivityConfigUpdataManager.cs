/*
 * Keeps the record of downloaded activity config files and their MD5s, reports it to the server
 * and stores the files the server sends back. requestAvtivityConfigVersion starts a coroutine that
 * reads two version XML files into two lists and sends their combined name and MD5 pairs as a GM
 * command. Server events reach HandleMessage: replace types write the received content under
 * persistentDataPath and update activityResList, and additional_finish writes that list back as
 * the persistent version file. The coroutine must finish before replace events arrive, because
 * they add to the list it creates. Each write is checked by IsInsideUpdatePath to stay under
 * persistentDataPath.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ActivityConfigUpdataManager : IEventHandler
{
    /// <summary>
    /// Set only by GetInstance after construction; a later direct call of the constructor throws
    /// while it is set.
    /// </summary>
    private static ActivityConfigUpdataManager _instance;
    /// <summary>
    /// localVersionXmlPath is a URL that WWW can read, while loaclUpdateXmlPath is a filesystem
    /// directory ending in "/", which IsInsideUpdatePath relies on.
    /// </summary>
    public ActivityConfigUpdataManager()
    {
        if (_instance != null)
            throw new Exception("单例!!!!!!!!!!!!!!!!!!!");
        localVersionXmlPath = StreamingAssetUrl.m_streamingAssetUrlWWWUse + StreamingAssetUrl.Sharedata + "/";
        loaclUpdateXmlPath = Application.persistentDataPath + "/";
        RegisterHandler();
    }

    public static ActivityConfigUpdataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ActivityConfigUpdataManager();
        }
        return _instance;
    }
    string localVersionXmlPath;
    string loaclUpdateXmlPath;

    /// <summary>
    /// Entries downloaded into persistentDataPath; this list alone is written back by
    /// saveActivityConfig.
    /// </summary>
    List<ResourceData> activityResList;
    /// <summary>
    /// Entries from the streaming assets version file; used only in the report to the server.
    /// </summary>
    List<ResourceData> activityUpdateResList;

    private void RegisterHandler()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    /// <summary>
    /// For the config command, m_paraList holds the update type, the file name (used as both local
    /// and server name), the MD5 and the file content, in that order.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = evt.Para as FromServerData;
            if (data.m_cmd == "ReceieveConfigFileFormServer")
            {
                EActConfigUpdateType type = (EActConfigUpdateType)data.m_paraList[0];
                if (type == EActConfigUpdateType.full_delete || type == EActConfigUpdateType.delete)
                {
                    //delete
                }
                else if (type == EActConfigUpdateType.full_replace || type == EActConfigUpdateType.replace)
                {
                    ResourceData resData = new ResourceData();
                    resData.fileLocalName = data.m_paraList[1].ToString();
                    resData.fileServerName = data.m_paraList[1].ToString();
                    resData.MD5 = data.m_paraList[2].ToString();
                    // activityResList must already be filled by getLocalActivityConfig, or
                    // adding to it fails.
                    saveActivityUpdate(resData, resData.fileLocalName, data.m_paraList[3].ToString());
                }
                else if (type == EActConfigUpdateType.additional_finish)
                {
                    saveActivityConfig();
                }
            }
        }
        // Returns false in every case.
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    public void requestAvtivityConfigVersion()
    {
        EldaRaCore.GetIntance().StartCoroutine(getLocalActivityConfig());
    }


    IEnumerator getLocalActivityConfig()
    {
        // The persistentDataPath version file is read into activityResList and the streaming
        // assets one into activityUpdateResList, so later saves write the earlier downloads plus
        // new ones.
        WWW www = new WWW("file:///" + loaclUpdateXmlPath + "ActivityResourceVersion.xml");//读取本地下载的资源
        // Polls once per frame until the read ends, whether it succeeded or failed.
        while (!www.isDone)
        {
            yield return 0;
        }
        if (www.error == null)
        {
            // LoadXml throws on malformed text, which ends the coroutine before the report is
            // sent.
            activityResList = ReadMD5FileByDoc(www.text);
        }
        else
        {
            EldaRaCore.LogWarning("file not found! path:" + loaclUpdateXmlPath + "ActivityResourceVersion.xml");
            // A missing file gives an empty list, so later counts and adds still work.
            activityResList = new List<ResourceData>();
        }

        www = new WWW(localVersionXmlPath + "ActivityResourceVersion.xml");//读取本地固定资源
        while (!www.isDone)
        {
            yield return 0;
        }
        if (www.error == null)
        {
            activityUpdateResList = ReadMD5FileByDoc(www.text);
        }
        else
        {
            EldaRaCore.LogWarning("file not found! path:" + localVersionXmlPath + "ActivityResourceVersion.xml");
            activityUpdateResList = new List<ResourceData>();
        }

        // Builds "name,md5,name,md5,..." from both lists; for a.xml/m1 and b.xml/m2 the loops give
        // "a.xml,m1,b.xml,m2," and the trailing comma is then removed.
        string serverStr = string.Empty;
        for (int i = 0; i < activityResList.Count; i++)
        {
            serverStr += activityResList[i].fileLocalName + "," + activityResList[i].MD5 + ",";
        }
        for (int i = 0; i < activityUpdateResList.Count; i++)
        {
            serverStr += activityUpdateResList[i].fileLocalName + "," + activityUpdateResList[i].MD5 + ",";
        }
        if (serverStr != string.Empty)
        {
            serverStr = serverStr.Remove(serverStr.Length - 1);
        }
        // With both lists empty, the command carries nothing after its trailing space.
        EldaRaCore.HandleGMCmd("sendActivityFileName " + serverStr);//上传到服务器
    }

    /// <summary>
    /// Writes the file, then drops any entry with the same local name before adding the new one, so
    /// each name appears once and the updated entry moves to the end.
    /// </summary>
    void saveActivityUpdate(ResourceData dt, string fileName, string fileContent)
    {
        if (!IsInsideUpdatePath(loaclUpdateXmlPath + fileName))
        {
            EldaRaCore.LogWarning("invalid file name: " + fileName);
            return;
        }
        fnCreateFile(fileName, fileContent);
        activityResList.RemoveAll(res => res.fileLocalName == dt.fileLocalName);
        activityResList.Add(dt);
    }

    /// <summary>
    /// Overwrites the persistent version file with a Files root holding one File element per entry,
    /// in list order.
    /// </summary>
    void saveActivityConfig()
    {
        //保存本地文件
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("Files");
        doc.AppendChild(root);
        for (int i = 0; i < activityResList.Count; i++)
        {
            XmlElement ele = activityResList[i].getElement(doc);
            root.AppendChild(ele);
        }
        doc.Save(loaclUpdateXmlPath + "ActivityResourceVersion.xml");
        root = null;
        doc = null;
    }

    private List<ResourceData> ReadMD5FileByDoc(string fileDoc)
    {
        XmlDocument XmlDoc = new XmlDocument();
        // A null resolver stops the document from fetching external DTDs or entities.
        XmlDoc.XmlResolver = null;
        XmlDoc.LoadXml(fileDoc);
        return parserFile(XmlDoc);
    }

    /// <summary>
    /// Returns an empty list on any load failure instead of throwing.
    /// </summary>
    private List<ResourceData> ReadMD5FileByPath(string filePath)
    {
        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.XmlResolver = null;
        try
        {
            XmlDoc.Load(filePath);
        }
        catch
        {
            EldaRaCore.LogWarning("版本文件不存在:" + filePath);
            return new List<ResourceData>();
        }
        return parserFile(XmlDoc);
    }

    List<ResourceData> parserFile(XmlDocument XmlDoc)
    {
        List<ResourceData> retList = new List<ResourceData>();
        XmlElement root = XmlDoc.DocumentElement;
        // Comments, whitespace and text nodes under the root are skipped; only elements become
        // entries.
        foreach (XmlNode node in root.ChildNodes)
        {
            if (!(node is XmlElement))
            {
                // 不是XmlElement
                continue;
            }
            ResourceData element = new ResourceData(node as XmlElement);
            retList.Add(element);
        }
        root = null;
        XmlDoc = null;
        return retList;
    }

    /// <summary>
    /// 创建文件
    /// </summary>
    /// <param name="fileName">文件名</param>
    private void fnCreateFile(string fileName, string fileContent)
    {
        string file = loaclUpdateXmlPath + fileName;
        if (!IsInsideUpdatePath(file))
        {
            EldaRaCore.LogWarning("invalid file name: " + fileName);
            return;
        }

        StreamWriter sw;
        // CreateText creates or truncates the file as UTF-8 text and throws if the named subfolder
        // does not exist.
        FileInfo t = new FileInfo(file);

        sw = t.CreateText();

        // The stored text is the received content preceded by a newline and followed by a line
        // terminator, so it is not byte-for-byte what was received.
        sw.WriteLine("\n" + fileContent);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();
    }

    private void saveNewFile(byte[] _buffer, string fileName)
    {
        string file = loaclUpdateXmlPath + fileName;
        if (!IsInsideUpdatePath(file))
        {
            EldaRaCore.LogWarning("invalid file name: " + fileName);
            return;
        }
        EldaRaCore.LogWarning(file);
        // FileMode.Create replaces any existing file with the buffer.
        FileStream _fileStream = new FileStream(file, FileMode.Create);
        _fileStream.Write(_buffer, 0, _buffer.Length);
        _fileStream.Flush();
        _fileStream.Close();
    }

    /// <summary>
    /// Resolves both paths to absolute form and accepts only paths strictly longer than the base
    /// and starting with it, compared case-sensitively. With base "/data/app/", "../x.xml" resolves
    /// to "/data/x.xml" and is rejected, and an empty name resolves to the base itself and is
    /// rejected too.
    /// </summary>
    private bool IsInsideUpdatePath(string file)
    {
        string basePath = Path.GetFullPath(loaclUpdateXmlPath);
        string fullPath = Path.GetFullPath(file);
        return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }
}


/// <summary>
/// One File element; a missing attribute reads as an empty string, and getElement writes the same
/// three attributes back, so entries round-trip through the version file.
/// </summary>
public class ResourceData
{
    public string fileLocalName;
    public string fileServerName;
    public string MD5;
    public ResourceData() { }
    public ResourceData(XmlElement element)
    {
        fileLocalName = element.GetAttribute("fileLocalName");
        fileServerName = element.GetAttribute("fileServerName");
        MD5 = element.GetAttribute("MD5");
    }

    public XmlElement getElement(XmlDocument doc)
    {
        XmlElement ele = doc.CreateElement("File");
        ele.SetAttribute("fileLocalName", fileLocalName);
        ele.SetAttribute("fileServerName", fileServerName);
        ele.SetAttribute("MD5", MD5);
        return ele;
    }
}
