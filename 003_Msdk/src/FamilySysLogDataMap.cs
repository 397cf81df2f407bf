/*
 * Loads log rows into a map keyed by each row's handle type (column 1), not its id, and returns
 * single log entries by handle type and position. A repeated handle type makes Add throw, and row
 * 0 is skipped as a header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVDEFEN.Data;
using UnityEngine;


public class FamilySysLogDataMap : SerializableDictionary<Int32, FamilySysLogData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    private Dictionary<int, FamilySysLogData> m_familySysHandleDic;

    void LocalDataMapBase.SetMapCsv(string[] rows)
    {
        m_familySysHandleDic = new Dictionary<int, FamilySysLogData>();
        for (int i = 1; i < rows.Length; ++i)
        {
            FamilySysLogData logData = new FamilySysLogData();
            logData.initWithStr(rows[i]);
            m_familySysHandleDic.Add((int) logData.m_handleType, logData);
        }
    }

    void ISerializationCallbackReceiver.OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_familySysHandleDic);
    }

    void ISerializationCallbackReceiver.OnBeforeSerialize()
    {
        SerializeDictionary(m_familySysHandleDic);
    }

    public FamilySysLogInfo GetLogData(FamilyHandleType type, int index)
    {
        if (this.m_familySysHandleDic.ContainsKey((int) type))
        {
            // Only the upper bound is checked: an index past the end logs and returns null, while
            // a negative index reaches the List indexer, which throws ArgumentOutOfRangeException.
            if (index >= this.m_familySysHandleDic[(int) type].m_logList.Count)
            {
                EldaRaCore.LogError("m_familySysHandleDic[type].m_logList out of range   " + index.ToString());
                return null;
            }
            return this.m_familySysHandleDic[(int) type].m_logList[index];
        }
        EldaRaCore.LogError("m_familySysHandleDic not contains " + type.ToString());
        return null;
    }
};
