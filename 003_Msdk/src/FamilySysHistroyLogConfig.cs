/*
 * Loads history-log rows from CSV into a static dictionary keyed by each row's id, skipping row 0,
 * and looks entries up by their log id. Because m_dic is static, the last load or deserialization
 * replaces it for every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class FamilySysHistroyData : LocalDataBase
{
	public int m_logID;
	public string m_content;
	
	public FamilySysHistroyData()
	{
	}
	
	public override void initWithStr(string strData, char splitChar = ',')
	{
		string[] strlist = strData.Split (splitChar);
		
		id		           = getInt(strlist[0]);	// id
		m_logID			   = getInt(strlist[1]);	// m_logID
		// The content is a single field, so it cannot contain the split character.
		m_content          = strlist[2]; /// m_content
	}
}

public class FamilySysHistroyLogConfig: SerializableDictionary<Int32, FamilySysHistroyData>, LocalDataMapBase, ISerializationCallbackReceiver
{
	private static Dictionary<int, FamilySysHistroyData> m_dic;

	void LocalDataMapBase.SetMapCsv(string[] rows) 
	{
		m_dic = new Dictionary<int, FamilySysHistroyData>();
		for (int i = 1; i < rows.Length; i++)
		{
			FamilySysHistroyData serverConfigData = new FamilySysHistroyData ();
			serverConfigData.initWithStr(rows[i]);
			// A repeated id makes Dictionary.Add throw.
			m_dic.Add(serverConfigData.id, serverConfigData);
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

	public static FamilySysHistroyData GetHistroyData(int id)
	{
		// Needs m_dic loaded first. Matches on m_logID rather than the key, and ElementAt walks
		// the dictionary again on each step; the first match in enumeration order wins, and the
		// result is null if nothing matches.
		for (int i = 0; i < m_dic.Count; i++)
		{
			if (m_dic.ElementAt(i).Value.m_logID == id)
			{
				return m_dic.ElementAt(i).Value;
			}
		}
		return null;
	}
};
