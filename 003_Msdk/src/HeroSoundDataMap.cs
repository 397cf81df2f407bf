/*
 * Groups hero voice lines by resource name in a dictionary. Unity does not serialize dictionaries,
 * so OnBeforeSerialize flattens the groups into serializeList and OnAfterDeserialize rebuilds the
 * groups and then releases the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSoundDataMap : ScriptableObject, LocalDataMapBase, ISerializationCallbackReceiver
{
    /// <summary>
    /// Not serialized; it is rebuilt from serializeList after each deserialization.
    /// </summary>
    private Dictionary<string, List<HeroSoundData>> m_heroSoundDict;

    [PassCSVCheck]
    [SerializeField]
    private List<HeroSoundData> serializeList;

    public HeroSoundDataMap()
    {
        m_heroSoundDict = new Dictionary<string, List<HeroSoundData>>();
    }

    public List<HeroSoundData> GetHeroSoundListByResName(string resName)
    {
        // Returns the stored list itself, or null for an unknown name.
        List<HeroSoundData> list = null;
        if (m_heroSoundDict.ContainsKey(resName))
        {
            list = m_heroSoundDict[resName];
        }
        return list;
    }

    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        m_heroSoundDict.Clear();
        for (int i = 1; i < rows.Length; ++i)
        {
            if (!string.IsNullOrEmpty(rows[i].Trim()))
            {
                HeroSoundData data = new HeroSoundData();
                data.initWithStr(rows[i]);

                if (!m_heroSoundDict.ContainsKey(data.resName))
                {
                    m_heroSoundDict.Add(data.resName, new List<HeroSoundData>());
                }

                m_heroSoundDict[data.resName].Add(data);
            }
        }
    }
    #endregion

    public void OnBeforeSerialize()
    {
        // OnAfterDeserialize sets serializeList to null, so the list has to be created again here.
        if (null == serializeList)
        {
            serializeList = new List<HeroSoundData>();
        }

        serializeList.Clear();
        Dictionary<string, List<HeroSoundData>>.ValueCollection.Enumerator enumerator = m_heroSoundDict.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            List<HeroSoundData> list = enumerator.Current;
            for (int index = 0; index < list.Count; index ++ )
            {
                serializeList.Add(list[index]);
            }
        }
    }

    public void OnAfterDeserialize()
    {
        m_heroSoundDict.Clear();
        for (int index = 0; index < serializeList.Count; index ++ )
        {
            if (!m_heroSoundDict.ContainsKey(serializeList[index].resName))
            {
                m_heroSoundDict.Add(serializeList[index].resName, new List<HeroSoundData>());
            }
            m_heroSoundDict[serializeList[index].resName].Add(serializeList[index]);
        }

        // Releases the flat copy once the dictionary is rebuilt.
        serializeList = null;
    }
}
