/*
 * Holds one row of the family level-up table, plus the map that stores the rows by function type.
 * initWithStr splits a comma-separated row into eight fixed columns. The map's SetMapCsv builds
 * the dictionary from every row except the header, and the serialization callbacks copy the
 * dictionary to and from its serialized form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TG;

[Serializable]
public class FamilyLevelUpData : LocalDataBase
{
    public FamilyFuncType m_funcType;
    public string m_sysName;
    public int m_limitLevel;
    public string m_des;
    public string m_icon;
	public bool m_showBtn;
	public int m_count;
	public FamilyLevelUpData() { }
	
	public override void initWithStr(string strData, char splitChar = ',')
    {
        // Columns in order: id, function type, system name, level limit, description, icon,
        // show-button flag, count. A row with fewer than eight fields throws
        // IndexOutOfRangeException.
        string[] items = strData.Split(splitChar);
        this.id = getInt(items[0]);
        this.m_funcType = (FamilyFuncType) getInt(items[1]);
		this.m_sysName = items[2];
        this.m_limitLevel = getInt(items[3]);
		this.m_des = items[4];
		this.m_icon = items[5];
		// Only the value 1, after blank characters are removed, turns the button on; any other
		// value turns it off.
		this.m_showBtn = TGCommonFunc.RemoveBlankChar(items[6]) == "1";
		this.m_count = getInt(TGCommonFunc.RemoveBlankChar(items[7]));
    }
}

public class FamilyLevelUpDataMap : SerializableDictionary<int, FamilyLevelUpData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [NonSerialized]
    public Dictionary<int, FamilyLevelUpData> m_dic=null;  
		
	void LocalDataMapBase.SetMapCsv(string[] rows)
	{
        m_dic = new Dictionary<int, FamilyLevelUpData>();
        m_dic.Clear();
        // Row 0 is skipped as the header. Rows are keyed by function type, not by id, so two rows
        // with the same type make Dictionary.Add throw ArgumentException.
        for (int i=1;i<rows.Length;++i)
        {
            FamilyLevelUpData data = new FamilyLevelUpData();
            data.initWithStr(rows[i], ',');

            m_dic.Add((int)data.m_funcType, data);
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

    public FamilyLevelUpData GetFamilyLevelUpData(FamilyFuncType type)
	{
        // Returns null for a type with no row. GetAllFamilyActive hands out the live dictionary
        // itself.
        if (m_dic.ContainsKey((int)type))
        {
            return m_dic[(int)type];
        }
        return null;
	}

    public Dictionary<int,FamilyLevelUpData> GetAllFamilyActive()
    {
        return m_dic; 
    }
}
