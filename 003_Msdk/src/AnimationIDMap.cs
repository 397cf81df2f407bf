/*
 * Loads a CSV table of animation names and integer ids into a name-to-id dictionary, and keeps a
 * reverse id-to-name dictionary in step with it. SetMapCsv and OnAfterDeserialize both refill the
 * forward map and then call ResetAnimationNameMap, which is the only place the reverse map is
 * rebuilt. Both runtime dictionaries are NonSerialized, so only what OnBeforeSerialize hands to
 * the base class is stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationIDMap : SerializableDictionary<string,int>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [NonSerialized]
    public Dictionary<string, int> m_animationIDMap;
    [NonSerialized]
    public Dictionary<int, string> m_animationNameMap;

    public AnimationIDMap()
    {
        m_animationIDMap = new Dictionary<string, int>();
        m_animationNameMap = new Dictionary<int, string>();
        ResetAnimationNameMap();
    }

    /// <summary>
    /// Rebuilds the reverse map from scratch; two names that share one id make Dictionary.Add
    /// throw.
    /// </summary>
    private void ResetAnimationNameMap()
    {
        m_animationNameMap.Clear();
        foreach (var item in m_animationIDMap)
        {
            m_animationNameMap.Add(item.Value, item.Key);
        }
    }

    public void SetMapCsv(string[] rows)
    {
        char splitChar = ',';

        if (null != rows && rows.Length > 0)
        {
            m_animationIDMap.Clear();
            string keyStr = string.Empty;
            int value = -1;
            // Starts at 1 to skip the header row; a row needs non-empty first two cells, and a row
            // whose id does not parse is logged and dropped.
            for (int i = 1; i < rows.Length; ++i)
            {
                string[] strs = rows[i].Split(splitChar);

                if (!string.IsNullOrEmpty(rows[i]) && 2 <= strs.Length && !string.IsNullOrEmpty(strs[0]) && !string.IsNullOrEmpty(strs[1]))
                {
                    keyStr = strs[0];
                    if (!int.TryParse(strs[1], out value))
                    {
                        EldaRaCore.LogError("Debug  :strs[1]:" + strs[1]);
                    }
                    else
                    {
                        // A repeated name makes Add throw, which stops the load before the reverse
                        // map is rebuilt.
                        m_animationIDMap.Add(keyStr, value);
                    }
                }
            }
            ResetAnimationNameMap();
        }
    }

    #region 序列化

    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_animationIDMap);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_animationIDMap);
        ResetAnimationNameMap();
    }

    #endregion
}
