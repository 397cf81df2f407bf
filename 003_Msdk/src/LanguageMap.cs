/*
 * Holds translated strings keyed by a text key, with one entry per language in each key's list,
 * and returns the entry for the current language. SetMapCsv builds the key-to-list dictionary from
 * CSV rows. Translate reads it using m_curLanguage as the list index. The serialization callbacks
 * wrap each list in a WordList so the SerializableDictionary base can store it, then unwrap it
 * again on load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 语言包管理器。可在游戏中切换语言。
/// </summary>
public class LanguageMap : SerializableDictionary<string, LanguageMap.WordList>, LocalDataMapBase, ISerializationCallbackReceiver
{
    /// <summary>
    /// Each list is indexed by ELanguage value, so element 0 is the CHS text.
    /// </summary>
    private Dictionary<string, List<string>> m_contentMap;

    public LanguageMap()
    {
        m_curLanguage = ELanguage.CHS;
        m_contentMap = new Dictionary<string, List<string>>();
    }

    public enum ELanguage
    {
        CHS = 0,    //中文简体
        MAX
    }

    #region 语言配置

    public ELanguage m_curLanguage;

    #endregion

    #region 语言控制

    /// <summary>
    /// 翻译文字
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultUseKey">如果找不到key是否用原key作为翻译后的结果</param>
    /// <returns></returns>
    public string Translate(string key, bool defaultUseKey = true)
    {
        // Example: Translate("k") with no "k" in the map returns "k", while Translate("k", false)
        // returns an empty string. A null or empty key always gets this fallback.
        string tValue = defaultUseKey ? key : string.Empty;

        if (!string.IsNullOrEmpty(key) && m_contentMap.ContainsKey(key))
        {
            // Indexes the key's list by the current language, so every key needs at least
            // (int)m_curLanguage + 1 entries.
            tValue = m_contentMap[key][(int)m_curLanguage];
        }

        return tValue;
    }

    public void SetMapCsv(string[] rows)
    {
        m_contentMap.Clear();
        //第一行为表头，略过解析
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            // Only the first separator splits the row; everything after it, further separators
            // included, becomes the content.
            int pos = rows[i].IndexOf(Cst.CSV_SPLIT.ToString());
            // A separator at index 0 or 1, or none at all (-1), drops the row, so a key must be at
            // least two characters long.
            if (pos > 1)
            {
                string key = rows[i].Substring(0, pos);
                // All quote characters are stripped from the content.
                string content = rows[i].Substring(pos + 1, rows[i].Length - pos - 1).Replace(Cst.CSV_QUOTATION, String.Empty);
                if (!string.IsNullOrEmpty(key))
                {
                    string tKey = key;

                    // Rows with empty content add nothing. Each non-empty row appends one more
                    // language entry to its key, in file order.
                    if (!string.IsNullOrEmpty(content))
                    {
                        if (!m_contentMap.ContainsKey(tKey))
                        {
                            m_contentMap.Add(tKey, new List<string>());
                        }
                        m_contentMap[tKey].Add(content);
                    }
                }
                else
                {
                    EldaRaCore.LogError("Debug  :strs[0]");
                }
            }
        }
    }

    #endregion

    #region 序列化与反序列化

    //---序列化
    [Serializable]
    public class WordList
    {
        public List<string> list;
        public WordList(List<string> l)
        {
            list = l;
        }
    }

    /// <summary>
    /// 将扩展了IEnumerator的List序列化
    /// </summary>
    public void OnBeforeSerialize()
    {
        Dictionary<string, WordList> dic = new Dictionary<string, WordList>();
        var enumerator = m_contentMap.GetEnumerator();
        string key = string.Empty;
        List<string> list = new List<string>();
        while (enumerator.MoveNext())
        {
            key = enumerator.Current.Key;
            list = enumerator.Current.Value;
            // Each WordList wraps the live list rather than a copy.
            dic.Add(key, new WordList(list));
        }
        SerializeDictionary(dic);
    }

    //---反序列化
    /// <summary>
    /// 返序列化时初始化扩展了IEnumerator的List
    /// </summary>
    public void OnAfterDeserialize()
    {
        Dictionary<string, WordList> dic = null;
        DeserializeDictionary(ref dic);
        var enumerator = dic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            string key = enumerator.Current.Key;
            WordList value = enumerator.Current.Value;
            // Copies each list into a new List so the dictionary does not share it with the
            // deserialized WordList.
            m_contentMap.Add(key, new List<string>(value.list));
        }
    }

    #endregion
}
