/*
 * Builds a lookup from a string key to its animation length, music and sound, using the CSV rows
 * given to SetMapCsv. The working dictionary is marked non-serialized. Unity's serialization
 * callbacks pass it to the SerializableDictionary base before saving, and restore it after
 * loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;



public class TGOperaInfoMap : SerializableDictionary<string, TGPrefabOperaInfo>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [System.NonSerialized]
    public Dictionary<string, TGPrefabOperaInfo> m_prefabOperaInfo;

    public TGOperaInfoMap()
    {
        m_prefabOperaInfo = new Dictionary<string, TGPrefabOperaInfo>();
    }

    /// <summary>
    /// Skips header row 0 and uses column 0 as the key. If a key appears twice, the later row
    /// replaces the earlier one. Every data row must have at least four columns.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        char seperator = ',';
        m_prefabOperaInfo.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            string[] str = rows[i].Split(seperator);

            if (!string.IsNullOrEmpty(str[0]))
            {
                m_prefabOperaInfo[str[0]] = new TGPrefabOperaInfo();
                float length = 0.0f;
                // If parsing fails, the error is logged and the entry keeps the default length of
                // 0. Example: "a,2.5,m,s" gives length 2.5, music "m" and sound "s".
                if ( float.TryParse(str[1], NumberStyles.Float, CultureInfo.InvariantCulture, out length))
                {
                    m_prefabOperaInfo[str[0]].m_animationLength = length;
                }
                else
                {
                    EldaRaCore.LogError("Debug  :str[0]:  " + str[0] + "   str[1]:  " + str[1] + "   str[2]:  " + str[2]);
                }
                m_prefabOperaInfo[str[0]].m_music = str[2];
                // Only this last column is trimmed. That removes a trailing carriage return left
                // after the rows were split on '\n'.
                m_prefabOperaInfo[str[0]].m_sound = str[3].Trim();
            }

        }
    }

    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_prefabOperaInfo);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_prefabOperaInfo);
    }
}

[System.Serializable]
public class TGPrefabOperaInfo
{
    //每一次演出实际长度
    public float m_animationLength;
    //音乐
    public string m_music;
    //音效
    public string m_sound;
}
