/*
 * Groups server ids into numbered ranges read from CSV and maps a server id to its range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ServerRangeConfig : ScriptableObject, LocalDataMapBase
{
    public List<ServerRangeData> ServerRangeList = new List<ServerRangeData>();

    /// <summary>
    /// Appends to ServerRangeList without clearing it, parsing every row after the first.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        ServerRangeData data = null;
        for (int i = 1; i < rows.Length; ++i)//第一行是读表说明
        {
            data = new ServerRangeData();
            data.initWithStr(rows[i]);
            ServerRangeList.Add(data);
        }
    }

    /// <summary>
    /// Returns the range of the first group in list order that lists the id or -1, else -1. With
    /// group 1 holding 3 and 4 and group 2 holding -1, id 3 gives 1 and id 9 gives 2; a -1 group
    /// listed earlier would claim every id.
    /// </summary>
    public int GetServerRangeByServerId(int serverId)
    {
        int serverRange = -1;
        for (int i = 0; i < ServerRangeList.Count; ++i)
        {
            if (ServerRangeList[i].ServerList.Contains(serverId)
                //全服供
                || ServerRangeList[i].ServerList.Contains(-1))
            {
                serverRange = ServerRangeList[i].ServerRange;
                break;
            }
        }

        return serverRange;
    }
}

[Serializable]
public class ServerRangeData:LocalDataBase
{
    public int ServerRange;

    public List<int> ServerList = new List<int>();

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);

        // Column 0 must be an integer or int.Parse throws. Later cells are server ids: blank cells
        // are skipped, and repeats are logged and dropped.
        ServerRange = int.Parse((atoms[0]));
        string strTmp = string.Empty;

        int serverIdTmp = -1;
        for (int i = 1; i < atoms.Length; i++)
        {
            strTmp = TGCommonFunc.RemoveBlankChar(atoms[i]);
            if (!string.IsNullOrEmpty(strTmp))
            {
                serverIdTmp = int.Parse(strTmp);
                if (!ServerList.Contains(serverIdTmp))
                {
                    ServerList.Add(serverIdTmp);
                }
                else
                {
                    EldaRaCore.LogError("存在重复服务器Id " + serverIdTmp + "在服务器组  " + ServerRange);
                }
            }
        }
    }
}
