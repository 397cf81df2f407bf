/*
 * A table of family gift rows keyed by id, filled from CSV lines and kept through Unity
 * serialization by copying m_dic to and from the base dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FamilyGiftDataMap : SerializableDictionary<int, FamilyGiftData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [NonSerialized]
    public Dictionary<int, FamilyGiftData> m_dic;


    void LocalDataMapBase.SetMapCsv(string[] rows)
    {
        this.m_dic = new Dictionary<int, FamilyGiftData>();

        // Row 0 is skipped as the header.
        for (int i = 1; i < rows.Length; i++)
        {
            FamilyGiftData data = new FamilyGiftData();

            data.initWithStr(rows[i], ',');

            // A duplicate id makes Dictionary.Add throw and stops the fill.
            m_dic.Add(data.id, data);
        }
    }

    void ISerializationCallbackReceiver.OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_dic);
    }

    void ISerializationCallbackReceiver.OnBeforeSerialize()
    {
        SerializeDictionary(m_dic);
    }
}
