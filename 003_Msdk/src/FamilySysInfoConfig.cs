/*
 * Loads family-function NPC entries from CSV into m_familySysInfoDic, keyed by each row's first
 * column, and finds them by NPC name or by function type. The constructor rebuilds the static
 * m_funcDic, which each row's initWithStr reads to pick the subsystem the entry opens, so every
 * new instance resets that shared table. m_familySysInfoDic is marked NonSerialized but is handed
 * to the base class through the serialization callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FamilySysInfo : LocalDataBase
{
    public int m_index;
    public string m_npcName;
    public string m_headIcon;
    public string m_headName;
    public string m_dialogID;
    public ESubSys m_funcType;
	public string[] m_btnName;
    public FamilyFuncType m_familyType;

    public FamilySysInfo()
    {

    }

    /// <summary>
    /// Columns: id (also index), NPC name, head icon, head name, dialog id, FamilyFuncType name,
    /// then button names separated by '|'. An unknown enum name makes Enum.Parse throw. A type
    /// missing from m_funcDic opens no system (NoFunType, as most of its types); a config instance
    /// must be constructed first.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strlist = strData.Split(splitChar);
        // Enum.Parse with this overload is case-sensitive and accepts a numeric string as well as
        // a member name.
        FamilyFuncType familyFuncType = (FamilyFuncType)Enum.Parse(typeof(FamilyFuncType), strlist[5]);
        id = getInt(strlist[0]);		// id
        m_index = getInt(strlist[0]);
        m_npcName = strlist[1];
        m_familyType = familyFuncType;
        m_headIcon = strlist[2];
        m_headName = strlist[3];
        m_dialogID = strlist[4];
        m_funcType = FamilySysInfoConfig.m_funcDic.TryGetValue((int)familyFuncType, out ESubSys funcType) ? funcType : ESubSys.NoFunType;
		// Button names are split on '|': "A|B" gives two names, and an empty column gives one
		// empty name.
		m_btnName = strlist[6].Split ('|');
    }

}



public class FamilySysBtnInfo
{
	public string m_btnName;
	public FamilySysHandler m_delegate;
}

public class FamilySysInfoConfig : SerializableDictionary<Int32, FamilySysInfo>, LocalDataMapBase, ISerializationCallbackReceiver
{
	[NonSerialized]
    public Dictionary<int, FamilySysInfo> m_familySysInfoDic;
    /// <summary>
    /// Static and shared; only Chamber, Chamberlain, Rank and LeagueOrdain map to a subsystem here,
    /// and the rest map to NoFunType.
    /// </summary>
    public static Dictionary<int, ESubSys> m_funcDic;

	public FamilySysInfoConfig()
	{
		this.m_familySysInfoDic = new Dictionary<int, FamilySysInfo>();
		m_funcDic = new Dictionary<int, ESubSys>
		{
			{(int)FamilyFuncType.Chamber, ESubSys.ssTitle},
			{(int)FamilyFuncType.Martial, ESubSys.NoFunType},
			{(int)FamilyFuncType.Laboratory, ESubSys.NoFunType},
			{(int)FamilyFuncType.WarChange, ESubSys.NoFunType},
			{(int)FamilyFuncType.Indulge, ESubSys.NoFunType},
			{(int)FamilyFuncType.Chamberlain, ESubSys.ssTrade},//管家去对应加点
			{(int)FamilyFuncType.DungeonExchange, ESubSys.NoFunType},
			{(int)FamilyFuncType.DungeonAdmin, ESubSys.NoFunType},
			{(int)FamilyFuncType.Tactics, ESubSys.NoFunType},
			{(int)FamilyFuncType.GuildExp, ESubSys.NoFunType},
			{(int)FamilyFuncType.Rank, ESubSys.ssMystical},
			{(int)FamilyFuncType.Battlefield, ESubSys.NoFunType},
			{(int)FamilyFuncType.AllyOrdain, ESubSys.NoFunType},
			{(int)FamilyFuncType.LeagueOrdain, ESubSys.ssLeague}
		};
	}

    void LocalDataMapBase.SetMapCsv(string[] rows)
    {
        // Cleared first so that a reload does not collide with old keys; row 0 is skipped as a
        // header, so a table with a single row leaves the dictionary empty.
        m_familySysInfoDic.Clear();
        if (rows.Length > 0)
        {
            for (int i = 1; i < rows.Length; ++i)
            {
                FamilySysInfo serverConfigData = new FamilySysInfo();
                serverConfigData.initWithStr(rows[i]);

                // A repeated first-column value makes Add throw.
                m_familySysInfoDic.Add(serverConfigData.m_index, serverConfigData);
            }
        }
    }

    void ISerializationCallbackReceiver.OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_familySysInfoDic);
    }

    void ISerializationCallbackReceiver.OnBeforeSerialize()
    {
        SerializeDictionary(m_familySysInfoDic);
    }

    public FamilySysInfo GetFamilySysInfo(string npcName)
    {
        // Linear scan that returns the first entry, in dictionary enumeration order, whose NPC
        // name matches exactly, or null.
        foreach (var serverConfigData in m_familySysInfoDic)
        {
            if (npcName == serverConfigData.Value.m_npcName) return serverConfigData.Value;
        }
        return null;
    }

    public FamilySysInfo GetFamilySysInfo(FamilyFuncType funcType)
    {
        // Same scan by function type; when several rows share a type, which one is returned
        // depends on enumeration order.
        foreach (var serverConfigData in m_familySysInfoDic)
        {
            if (funcType == serverConfigData.Value.m_familyType) return serverConfigData.Value;
        }
        return null;
    }
};
