/*
 * Loads property display rows into an id-keyed dictionary that is passed to the base serializable
 * dictionary around Unity serialization. Lookups go by property name, and the display list returns
 * only rows flagged to be shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色属性数据
/// </summary>
[Serializable]
public class TGPropIconData : LocalDataBase
{
    public string m_propName;                                           // 属性名字
    public string m_icon;                                       // Icon
    public string m_des;                                       // 属性
    public int m_sortIndex;                                       // 排序 
    public bool m_show;                                       // 是否显示

    /// <summary>
    /// Needs six columns. The name and icon are blank-stripped, while the description is kept as
    /// written. m_show is true only for the exact text "1" after stripping.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] str = strData.Split(splitChar);

        //id
        id = getInt(str[0]);
        //属性
        m_propName = TGCommonFunc.RemoveBlankChar(str[1]);
        // Icon
        m_icon = TGCommonFunc.RemoveBlankChar(str[2]);
        // 描述
        m_des = str[3];
        // 排序 
        m_sortIndex = getInt(str[4]);
        // 是否显示
        m_show = TGCommonFunc.RemoveBlankChar(str[5]) == "1" ? true : false;
    }
}

public class TGPropIconDataMap : SerializableDictionary<int, TGPropIconData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    private Dictionary<int, TGPropIconData> m_propIconDic;

    public void SetMapCsv(string[] rows)
    {
        // Makes a new dictionary on each load, and a repeated id makes Dictionary.Add throw. Until
        // this runs or the object is deserialized, m_propIconDic is null and the lookups below
        // throw.
        m_propIconDic = new Dictionary<int, TGPropIconData>();

        for (int i = 1; i < rows.Length; ++i)
        {
            var m = new TGPropIconData();
            m.initWithStr(rows[i], ',');
            m_propIconDic.Add(m.id, m);
        }
    }

    /// <summary>
    /// 获取属性数据（用于界面显示）
    /// </summary>
    /// <param name="propName"></param>
    /// <returns></returns>
    public TGPropIconData GetPropIconData(string propName)
    {
        // Searches by exact name; the first match in dictionary enumeration order wins, and null
        // means none.
        foreach (var item in m_propIconDic)
        {
            if (item.Value.m_propName == propName)
            {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取属性列表（用于排序）
    /// </summary>
    /// <returns></returns>
    public List<TGPropIconData> GetPropDesList()
    {
        // Keeps the rows with m_show set, in dictionary enumeration order; the result is not
        // sorted by m_sortIndex here.
        List<TGPropIconData> proDesList = new List<TGPropIconData>();
        foreach (var item in m_propIconDic)
        {
            if (item.Value.m_show)
            {
                proDesList.Add(item.Value);
            }
        }
        return proDesList;
    }

    #region 序列化

    public void OnBeforeSerialize()
    {
        // Passes the runtime dictionary to the base class before Unity writes the object.
        SerializeDictionary(m_propIconDic);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_propIconDic);
    }

    #endregion
}
