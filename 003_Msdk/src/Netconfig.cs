/*
 * Declares the shapes that LitJson fills from gateway and server JSON, plus helpers to parse them.
 * ParseJson on NetConfigData and on HistoryServerListData turns a JSON string into an object. On
 * an exception it logs the error and returns an empty object instead of throwing.
 * HistoryServerListData then filters its remembered gateways by OpenId. Field names must match the
 * JSON keys for JsonMapper to fill them.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// netconfig类存放一些关于网关的数据结构
/// 正常登录保存数据结构
/// </summary>
public class NetConfigData
{
    public List<GateWayInfo> WXGateList = new List<GateWayInfo>();
    public List<GateWayInfo> QQGateList = new List<GateWayInfo>();
    public List<GateWayInfo> GuestGateList = new List<GateWayInfo>();
    public List<ServerSateInfo> StateInfoList = new List<ServerSateInfo>();

    public static NetConfigData ParseJson(String json)
    {
        try
        {
            NetConfigData data = JsonMapper.ToObject<NetConfigData>(json);
            return data;
        }
        catch (Exception e)
        {
            EldaRaCore.LogError("errro:" + e.Message + "\n" + e.StackTrace);
        }

        // On failure callers get an object with empty lists rather than an exception.
        return new NetConfigData();
    }    
}

/// <summary>
/// 上一次登录数据结构
/// </summary>
public class HistoryServerListData
{
    public List<LastGateWayInfo> LastGateList = new List<LastGateWayInfo>();

    public List<GateWayInfo> GetGateWayInfoList(string openId)
    {
        List<GateWayInfo> gateInfoList = new List<GateWayInfo>();

        for (int i = 0 ; i < LastGateList.Count ; i++)
        {
            // Uses an exact, case-sensitive match. Each LastGateWayInfo is returned typed as its
            // GateWayInfo base.
            if (LastGateList[i].OpenId == openId)
            {
                gateInfoList.Add(LastGateList[i]);
            }
        }

        return gateInfoList;
    }

    public static HistoryServerListData ParseJson(String json)
    {
        try
        {
            HistoryServerListData data = JsonMapper.ToObject<HistoryServerListData>(json);
            return data;
        }
        catch (Exception e)
        {
            Debug.LogError("errro:" + e.Message + "\n" + e.StackTrace);
        }

        return new HistoryServerListData();
    }
}

/// <summary>
/// 服务器数据结构
/// </summary>
public class GateWayInfo
{
    /// <summary>
    /// state_ beyond LoginSys's six shown states (0 closed ... 5 maintenance): a server that takes
    /// no more players, left out of the lists.
    /// </summary>
    public enum EServerState
    {
        ExpandForbidden = 6,
    }

    public string zone_name_;
    public string server_name_;
    public int show_index;
    public int server_id_;
    public int state_;
    public int zone_id_;
    public string ip_str_;
    public int port_;
}

public class ServerSateInfo
{
    public int state;
    public string show_text;

    public string entry_flag;//限制访问白名单
}

/// <summary>
/// 上一次登录的服务器数据结构
/// </summary>
public class LastGateWayInfo : GateWayInfo
{
    /// <summary>
    /// The account id that GetGateWayInfoList uses to pick this player's entries.
    /// </summary>
    public string OpenId;
}
