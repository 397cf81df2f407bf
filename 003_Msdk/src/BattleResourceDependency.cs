/*
 * Parses one dependency row per id and keeps the rows in an id-keyed dictionary that is handed to
 * the base serializable dictionary around Unity serialization. BattleDependency.initWithStr splits
 * a row into an id, a hero and three '|'-separated lists. BattleResourceDependency.SetMapCsv runs
 * it over every row after the header.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BattleDependency : LocalDataBase
{
    public int        m_id;

    /// <summary>
    /// 手牌 当前角色id
    /// </summary>
    public string     m_hero;                 // 全局,当前角色
    /// <summary>
    /// 过滤该依赖
    /// </summary>
    public List<int>  m_dependHeros;          // 全局,依赖当前角色的关系中依赖关系(角色)
    /// <summary>
    /// 角色被指定的时候用到的生日技能
    /// </summary>
    public List<string> m_skillIDs;           // 显示卡牌
    /// <summary>
    /// 角色被指定的时候需要的BUFF
    /// </summary>
    public List<string> m_states;             // 依赖角色需要具备的状态

    public BattleDependency()
    {
        m_hero           = string.Empty;
        m_dependHeros    = new List<int>();
        m_skillIDs       = new List<string>();
        m_states         = new List<string>();
    }

    /// <summary>
    /// Expects at least five comma-separated columns. An empty list column keeps the empty list
    /// made by the constructor, so the lists are never null after parsing. Skill ids are kept as
    /// written, so "a|b" gives ["a", "b"], while the hero and the states are blank-stripped.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strs = strData.Split(splitChar);
        
        // ID
        this.m_id = getInt(strs[ 0 ]);

        // 角色                           
        this.m_hero               = TGCommonFunc.RemoveBlankChar(strs[ 1 ]);

        // 依赖角色
        if (!string.IsNullOrEmpty(strs[2]))
        {
            string[] dependHeros = strs[ 2 ].Split('|');
            this.m_dependHeros = new List<int>();
            for (int i = 0; i < dependHeros.Length; i++)
            {
                this.m_dependHeros.Add(getInt(TGCommonFunc.RemoveBlankChar(dependHeros[i])));
            }
        }
        // 依赖技能
        if (!string.IsNullOrEmpty(strs[ 3 ]))
        {
            string[] skills = strs[ 3 ].Split('|');
            this.m_skillIDs = new List<string>();
            for (int i = 0; i < skills.Length; i++)
            {
                this.m_skillIDs.Add(skills[i]);
            }
        }
        // 依赖BUFF
        if (!string.IsNullOrEmpty(strs[ 4 ]))
        {
            string[] bufs = strs[ 4 ].Split('|');
            this.m_states = new List<string>();
            for (int i = 0; i < bufs.Length; i++)
            {
                this.m_states.Add(TGCommonFunc.RemoveBlankChar(bufs[i]));
            }
        }
    }
}

public class BattleResourceDependency : SerializableDictionary<int, BattleDependency>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [NonSerialized]
    public Dictionary<int,BattleDependency>     m_heroMap;  

    public BattleResourceDependency()
    {
        m_heroMap = new Dictionary<int, BattleDependency>();
    }

    public void SetMapCsv(string[] rows)
    {
        // Clears first, so a reload replaces the previous table instead of merging into it.
        m_heroMap.Clear();

        for (int i = 1; i < rows.Length; ++i)
        {
            BattleDependency hero = new BattleDependency();
            hero.initWithStr(rows[i], ',');
            
            if (!m_heroMap.ContainsKey(hero.m_id))
            {
                m_heroMap.Add(hero.m_id, hero);
            }
            else
            {
                // A duplicate id is logged with its row index and the later row is discarded, so
                // the first row wins.
                EldaRaCore.LogError("存在错误行  " + i);
            }
        }
    }

    #region Seriazed
    #region Serialize function
    /// <summary>
    /// Hands the runtime dictionary to the base class, because m_heroMap itself is NonSerialized.
    /// </summary>
    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_heroMap);
    }
    #endregion

    #region Deserialize function
    public void OnAfterDeserialize()
    {
        // Restores m_heroMap from the base class data after Unity has loaded the object.
        DeserializeDictionary(ref m_heroMap);
    }
    #endregion
    #endregion Serialized
		
}
