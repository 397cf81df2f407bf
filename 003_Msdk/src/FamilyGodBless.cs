/*
 * Loads family blessing config rows from CSV into a dictionary keyed by blessing type, and lets
 * Unity serialize that dictionary through the SerializableDictionary helpers.
 */
using System;
using UnityEngine;
using Network;
using System.Collections.Generic;

using GOList = System.Collections.Generic.List<UnityEngine.GameObject>;
using GODict = System.Collections.Generic.Dictionary<int, UnityEngine.GameObject>;

[System.Serializable]
public class FamilyGodBlessConfigData : LocalDataBase
{
    public FamilyGodBlessType Type;
    public string Name;
    public int Level;
    public string Des;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        // Both id and Type come from the first column; columns 1 to 3 hold the name, level and
        // description.
        id = getInt(datas[0]);
        Type = (FamilyGodBlessType)getInt(datas[0]);
        Name = datas[1];
        Level = getInt(datas[2]);
        Des = datas[3];
    }
}

public class FamilyGodBlessConfigMap : SerializableDictionary<int, FamilyGodBlessConfigData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    private Dictionary<int, FamilyGodBlessConfigData> m_dic = null;
    public FamilyGodBlessConfigMap() { }

    public void SetMapCsv(string[] rows)
    {
        m_dic = new Dictionary<int, FamilyGodBlessConfigData>();
        // Row 0 is skipped as a header; a repeated type makes Dictionary.Add throw.
        for (int i = 1; i < rows.Length; i++)
        {
            FamilyGodBlessConfigData data = new FamilyGodBlessConfigData();
            data.initWithStr(rows[i]);
            m_dic.Add((int)data.Type, data);
        }
    }
    //反序列化调用此函数
    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_dic);
    }
    //序列化调用此函数
    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_dic);
    }

    public FamilyGodBlessConfigData GetStrContent(FamilyGodBlessType Type)
    {
        if (m_dic != null)
        {
            // Returns null before the map is filled; a type that isn't present throws
            // KeyNotFoundException.
            return m_dic[(int)Type];
        }
        return null;
    }
}
