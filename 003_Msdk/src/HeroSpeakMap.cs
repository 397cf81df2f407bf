/*
 * Groups hero speech rows by SpeakId so that one id can map to several lines of speech. SetMapCsv
 * fills the grouped dictionary from CSV rows and GetHeroSpeakData reads from it. The two
 * serialization callbacks move the same data between the grouped dictionary and the flat storage
 * of the SerializableDictionary base. Rows that share an id stay in file order within their list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSpeakMap : SerializableDictionary<string, HeroSpeakData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    private Dictionary<string, List<HeroSpeakData>> m_speakDatas;

    public HeroSpeakMap()
    { 
        m_speakDatas = new Dictionary<string, List<HeroSpeakData>>();
    }

    public void SetMapCsv(string[] rows)
    {
        // Clearing first makes a reload replace the previous table instead of adding to it.
        m_speakDatas.Clear();
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            HeroSpeakData data = new HeroSpeakData();
            data.initWithStr(rows[i]);
            if (m_speakDatas.ContainsKey(data.SpeakId) == false)
            {
                m_speakDatas.Add(data.SpeakId, new List<HeroSpeakData>());
            }
            m_speakDatas[data.SpeakId].Add(data);
        }
    }

    /// <summary>
    /// A known id returns the stored list itself, so a caller's changes to it change the map. An
    /// unknown id gets a fresh empty list, never null.
    /// </summary>
    public List<HeroSpeakData> GetHeroSpeakData(string id)
    {
        if (m_speakDatas.ContainsKey(id))
        {
            return m_speakDatas[id];
        }
        else
            return new List<HeroSpeakData>();
    }

    #region 序列化与反序列化

    /// <summary>
    /// Flattens the grouped lists into one dictionary for SerializeDictionary; the first line of an
    /// id keeps the id as its key, and later lines get a numbered suffix so every key is unique.
    /// </summary>
    public void OnBeforeSerialize()
    {
        Dictionary<string, HeroSpeakData> dic = new Dictionary<string, HeroSpeakData>();
        using (var enumerator = m_speakDatas.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                for (int i = 0; i < enumerator.Current.Value.Count; ++i)
                {
                    string key = enumerator.Current.Key;
                    // Example for an id "a" with three lines: i=0 keeps "a"; i=1 finds "a" taken
                    // and uses "a#1"; i=2 uses "a#2". If a suffixed key is also taken, n keeps
                    // counting up until a free key is found.
                    for (int n = i; dic.ContainsKey(key); ++n)
                    {
                        key = enumerator.Current.Key + "#" + n;
                    }
                    dic.Add(key, enumerator.Current.Value[i]);
                }
            }
        }
        SerializeDictionary(dic);
    }

    public void OnAfterDeserialize()
    {
        List<HeroSpeakData> list = null;
        DeserializeList(ref list);
        for (int i = 0; i < list.Count; ++i)
        {
            HeroSpeakData data = list[i];
            // Rebuilds the groups by SpeakId, appending to any lists the dictionary already holds.
            if (m_speakDatas.ContainsKey(data.SpeakId) == false)
            {
                m_speakDatas.Add(data.SpeakId, new List<HeroSpeakData>());
            }
            m_speakDatas[data.SpeakId].Add(data);
        }
    }

    #endregion
}
