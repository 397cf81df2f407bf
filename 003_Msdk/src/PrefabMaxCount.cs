/*
 * Turns a CSV table of name-to-integer rows into a lookup dictionary and carries it through Unity
 * serialization. SetMapCsv fills m_prefabMaxCount; OnBeforeSerialize copies it into the base
 * class's parallel key and value lists, and OnAfterDeserialize rebuilds the dictionary from them,
 * so callers read the dictionary.
 */
#define ASQ_INCLUDED
#define TP_INCLUDED
using UnityEngine;
using System;
using System.Collections.Generic;

public class PrefabMaxCount : SerializableDictionary<string, int>,LocalDataMapBase, ISerializationCallbackReceiver
{
    [NonSerialized] public Dictionary<string, int> m_prefabMaxCount;
    public PrefabMaxCount()
    {
        m_prefabMaxCount = new Dictionary<string, int>();
    }

    public void SetMapCsv(string[] rows)
    {
        char splitChar = ',';

        if (rows.Length > 0)
        {
            m_prefabMaxCount.Clear();
            // Row 0 is the header; each later row needs a name in cell 0 and an integer in cell 1,
            // and a repeated name throws from Dictionary.Add.
            for (int i = 1; i < rows.Length; i++)
            {
                string[] atoms = rows[i].Split(splitChar);
                if (!string.IsNullOrEmpty(atoms[0]))
                {
                    int result = -1;
                    if (Int32.TryParse(atoms[1], out result))
                    {
                        m_prefabMaxCount.Add(atoms[0], result);
                    }
                    else
                    {
                        EldaRaCore.LogError("Debug  :Is Not Num!");
                    }
                }
                else
                {
                    EldaRaCore.LogError("Debug  :Is Empty!");
                }
            }
        }
    }

    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_prefabMaxCount);
    }
    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_prefabMaxCount);
    }
}
