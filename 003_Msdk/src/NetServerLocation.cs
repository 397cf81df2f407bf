/*
 * Maps ENetServerLocation values to server addresses read from a CSV, each with an optional normal
 * port that can be swapped for port 80. GetUrl reads through a static instance fetched lazily from
 * TGLocalDataManager, and SetMapCsv resets that cache so the next call fetches again. The
 * dictionary is saved and restored through the SerializableDictionary base callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 外网地址
[Serializable]
public class NetLocationInfo
{
    public string Url;      // 地址
    public string NormalPort;      // 常规端口,方便特殊网络替换
}

/// <summary>
/// 外网地址管理类
/// 获取外网地址以及特殊网络下切换
/// </summary>
public class NetServerLocation : SerializableDictionary<int, NetLocationInfo>, LocalDataMapBase, ISerializationCallbackReceiver
{
    /// <summary>
    /// Keyed by the int value of ENetServerLocation.
    /// </summary>
    [System.NonSerialized]
    public Dictionary<int, NetLocationInfo> m_locationDic = new Dictionary<int, NetLocationInfo>();

    public NetServerLocation()
    { }


    /// <summary>
    /// Shared by all GetUrl calls and set back to null by SetMapCsv.
    /// </summary>
    private static NetServerLocation m_netLocation = null;
    public static string GetUrl(ENetServerLocation location,bool useSpecial)
    {
        string url = string.Empty;
        if (m_netLocation == null)
        {
            m_netLocation = TGLocalDataManager.GetLocalDataMap<NetServerLocation>() as NetServerLocation;
        }
        if (m_netLocation != null && m_netLocation.m_locationDic.ContainsKey((int)location))
        {
            url = m_netLocation.m_locationDic[(int)location].Url;
            string normalPort = m_netLocation.m_locationDic[(int)location].NormalPort;
            if (useSpecial && !String.IsNullOrEmpty(normalPort))
            {
                // Replaces every occurrence of the port text: NormalPort "8001" turns each "8001"
                // in the url into "80". Without useSpecial, or with an empty NormalPort, the url
                // is returned as stored.
                url = url.Replace(normalPort,"80");
            }
        }
        // An unknown location or a missing map gives an empty string, which is still logged.
        string logUrl = url;
        EldaRaCore.Log(logUrl);
        return url;
    }
   
    public void SetMapCsv(string[] rows)
    {
        m_netLocation = null;
        m_locationDic.Clear();
        char splitChar = Cst.CSV_SPLIT;

        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            // Column 0 is the location name, parsed without regard to case, column 1 is the url,
            // and an optional column 2 is the normal port. Blank characters are stripped from both
            // values.
            string[] strs = rows[i].Split(splitChar);
            if (!string.IsNullOrEmpty(strs[0]))
            {
                if (!string.IsNullOrEmpty(strs[0]))
                {
                    NetLocationInfo info = new NetLocationInfo();
                    info.Url = TGCommonFunc.RemoveBlankChar(strs[1]);
                    info.NormalPort = string.Empty;
                    if (strs.Length > 2)
                    {
                        info.NormalPort = TGCommonFunc.RemoveBlankChar(strs[2]);
                    }
                    ENetServerLocation location = (ENetServerLocation)Enum.Parse(typeof(ENetServerLocation), strs[0], true);
                    // A repeated location makes Add throw.
                    m_locationDic.Add((int)location, info);
                }
            }
            else
            {
                EldaRaCore.LogError("Debug  : 空行" + i);
            }
        }
    }

    #region 序列化与反序列化

    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_locationDic);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_locationDic);
    }
    #endregion

}
