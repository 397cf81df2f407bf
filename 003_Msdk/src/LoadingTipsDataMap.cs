/*
 * Parses loading tips, each an id, a group number and a description, into a list on a
 * ScriptableObject. SetMapCsv rebuilds that list from every row after the first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class LoadingTipsData : LocalDataBase
{
    //tips具体分为几类:x:角色,x:飞艇,x:副本,x:锻造，x:特殊(引导等)
    public int grounpId;
    //描述
    public string description;

    /// <summary>
    /// Three columns are read. A description containing the split character is cut at that
    /// character, and the rest is ignored.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        id = getInt(datas[0]);
        grounpId = getInt(datas[1]);
        description = datas[2];

    }


}

public class LoadingTipsDataMap : ScriptableObject, LocalDataMapBase
{
    public List<LoadingTipsData> TipsDataList = new List<LoadingTipsData>();


    #region interface

    public void SetMapCsv(string[] rows)
    {
        TipsDataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            LoadingTipsData data = new LoadingTipsData();
            data.initWithStr(rows[i], ',');
            TipsDataList.Add(data);
        }

    }
    #endregion

}
