/*
 * Holds the texts shown while a cross-server match is being searched, grouped by type and ordered
 * by each row's index. SetMapCsv and OnAfterDeserialize place rows into m_matchingTextDict by the
 * same rules. OnBeforeSerialize flattens the dictionary into _list for Unity to save. The two
 * getters read counts and texts from the dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 跨服玩法匹配时界面显示的文字
/// </summary>
[Serializable]
public class PVPMatchingTextData : LocalDataBase
{
    public int type;
    public int index;
    public string content;

    public override void initWithStr(string strData, char splitChar=Cst.CSV_SPLIT)
    {
        String[] data = strData.Split(splitChar);
        // Columns: 0 is the type, 1 the one-based position and 2 the text.
        type = getInt(data[0]);
        index = getInt(data[1]);
        content = data[2];
    }
}

/// <summary>
/// 玩家跨区玩法匹配时界面显示的内容配置管理类
/// PVPMatchingText.csv
/// </summary>
public class PVPMatchingTextMap : ScriptableObject, LocalDataMapBase, ISerializationCallbackReceiver
{
    /// <summary>
    /// 匹配中显示的文字字典
    /// key为类型（1为段位2为玩家3为服务器4为滚动字幕），value为文字（序列化时IEnumerable序列化删除）
    /// </summary> 
    private Dictionary<int, List<PVPMatchingTextData>> m_matchingTextDict;

    /// <summary>
    /// 匹配中显示的文字列表（PassCSVCheck保证加载时不清空此属性）
    /// </summary>
    [PassCSVCheck]
    [SerializeField]
    private List<PVPMatchingTextData> _list;

    public PVPMatchingTextMap()
    {
        m_matchingTextDict = new Dictionary<int, List<PVPMatchingTextData>>();
    }

    #region 序列化与反序列化
    public void OnBeforeSerialize()
    {
        // _list can be null before Unity has filled it, so it is created on demand. Clearing it
        // keeps entries from an earlier save from repeating.
        if (_list == null)
        {
            _list = new List<PVPMatchingTextData>();
        }
        _list.Clear();
        using (var enumerator = m_matchingTextDict.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                for (int i = 0; i < enumerator.Current.Value.Count; ++i)
                {
                    _list.Add(enumerator.Current.Value[i]);
                }
            }
        }
    }

    public void OnAfterDeserialize()
    {
        m_matchingTextDict.Clear();
        for (int i = 0; i < _list.Count; ++i)
        {
            PVPMatchingTextData data = _list[i];
            if (m_matchingTextDict.ContainsKey(data.type) == false)
            {
                m_matchingTextDict.Add(data.type, new List<PVPMatchingTextData>());
            }
            if (data.index > 0)
            {
                // A positive index is a one-based position, and Insert needs index-1 to be no
                // greater than the current count. So index 3 arriving first in an empty list
                // throws. Two rows that both have index 1 put the later row in front.
                m_matchingTextDict[data.type].Insert(data.index - 1, data);
            }
            else
            {
                // An index of 0 or below appends to the end.
                m_matchingTextDict[data.type].Add(data);
            }
        }
        // After the rebuild, the texts live only in the dictionary until the next serialize.
        _list.Clear();
    }

    #endregion

    public int GetMatchingTextCount(int type)
    {
        int count = 0;
        if (m_matchingTextDict.ContainsKey(type))
        {
            count = m_matchingTextDict[type].Count;
        }
        return count;
    }

    public string GetMatchingText(int type, int index)
    {
        string text = string.Empty;
        // The index here is zero-based. An out-of-range index or an unknown type yields an empty
        // string.
        if (m_matchingTextDict.ContainsKey(type) && index < m_matchingTextDict[type].Count && index >= 0)
        {
            text = m_matchingTextDict[type][index].content;
        }
        return text;
    }

    #region 加载CSV
    public void SetMapCsv(string[] rows)
    {
        // Does not clear the dictionary, so rows are added to whatever it already holds.
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            if (string.IsNullOrEmpty(rows[i].Trim()))
            {
                continue;
            }
            
            PVPMatchingTextData data = new PVPMatchingTextData();
            data.initWithStr(rows[i]);
            if (m_matchingTextDict.ContainsKey(data.type) == false)
            {
                m_matchingTextDict.Add(data.type, new List<PVPMatchingTextData>());
            }
            if (data.index > 0)
            {
                // Uses the same placement rule as OnAfterDeserialize.
                m_matchingTextDict[data.type].Insert(data.index - 1, data);
            }
            else
            {
                m_matchingTextDict[data.type].Add(data);
            }
        }
    }
    #endregion
}
