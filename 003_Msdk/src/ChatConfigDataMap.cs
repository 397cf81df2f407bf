/*
 * Stores chat window settings loaded from CSV rows in a Unity-serialized list and finds the
 * setting for a given sub-system.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatConfigDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<ChatConfigData> dataList;

    public ChatConfigDataMap()
    {
        dataList = new List<ChatConfigData>();
    }

    public bool Contains(ESubSys subsys, out ChatConfigData data)
    {
        bool ret = false;
        data = null;
        // The loop does not break, so if several rows share a sub-system the last one is returned.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].showSys == subsys)
            {
                ret = true;
                data = dataList[i];
            }
        }
        return ret;
    }

    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            ChatConfigData data = new ChatConfigData();
            data.initWithStr(rows[i]);
            dataList.Add(data);
        }
    }
    #endregion
}
