/*
 * Loads family fete text rows from CSV into an id-keyed dictionary and returns a random content
 * string of a requested type. SetMapCsv fills m_dic, and the Unity serialization callbacks pass
 * m_dic to SerializeDictionary before serializing and rebuild it with DeserializeDictionary
 * afterwards. GetStrContent reads m_dic, so SetMapCsv or deserialization must run first.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FamilyFeteConfigData : LocalDataBase
{
    public FeteSysCntType m_type;
    public string m_content;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        // Rows need at least three fields (id, type, content); fewer makes arr[2] throw
        // IndexOutOfRangeException.
        var arr = strData.Split(splitChar);
        id = getInt(TGCommonFunc.RemoveBlankChar(arr[0]));
        m_type = (FeteSysCntType)getInt(arr[1]);
        m_content = TGCommonFunc.RemoveBlankChar(arr[2]);
    }
}

public class FamilyFeteConfigMap : SerializableDictionary<int, FamilyFeteConfigData>, LocalDataMapBase, UnityEngine.ISerializationCallbackReceiver
{
    private Dictionary<int, FamilyFeteConfigData> m_dic;

    void LocalDataMapBase.SetMapCsv(string[] rows)
    {
        m_dic = new Dictionary<int, FamilyFeteConfigData>();
        // Starts at 1 to skip the header row.
        for (int i = 1; i < rows.Length; ++i)
        {
            FamilyFeteConfigData cfg = new FamilyFeteConfigData();
            cfg.initWithStr(rows[i]);
            // Add throws ArgumentException on a repeated id, so ids must be unique across rows.
            m_dic.Add(cfg.id, cfg);
        }
    }

    void UnityEngine.ISerializationCallbackReceiver.OnAfterDeserialize()
    {
        this.DeserializeDictionary(ref m_dic);
    }

    void UnityEngine.ISerializationCallbackReceiver.OnBeforeSerialize()
    {
        this.SerializeDictionary(m_dic);
    }

    public string GetStrContent(FeteSysCntType cntType)
    {
        List<FamilyFeteConfigData> cntList = new List<FamilyFeteConfigData>();
        // 筛选以确定随机区间
        foreach (var itemRec in m_dic)
        {
            if (cntType == itemRec.Value.m_type)
            {
                cntList.Add(itemRec.Value);
            }
        }
        // 随机一个id作为index
        int randData = UnityEngine.Random.Range(0, cntList.Count);
        return cntList[randData].m_content;
    }
}
