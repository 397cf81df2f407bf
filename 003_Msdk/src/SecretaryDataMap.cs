/*
 * Loads secretary entries from CSV into a list. SetMapCsv clears the list, skips the header row
 * and adds one SecretaryData per remaining row, blank rows included. GetSecretaryDataList hands
 * out the list itself, not a copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

public class SecretaryDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<SecretaryData> dataList;

    public SecretaryDataMap()
    {
        dataList = new List<SecretaryData>();
    }

    public List<SecretaryData> GetSecretaryDataList()
    {
        return dataList;
    }

    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            SecretaryData data = new SecretaryData();
			data.initWithStr(rows[i],',');
            dataList.Add(data);
        }
    }
}

[Serializable]
public class SecretaryData : LocalDataBase
{
    /// <summary>
    /// 图标
    /// </summary>
    public string icon;

    /// <summary>
    /// 描述
    /// </summary>
    public string desc;

    /// <summary>
    /// 标题列表
    /// </summary>
    public List<int> titleList;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);
        id = getInt(atoms[0]);
        icon = atoms[1];
        desc = atoms[2];
        titleList = new List<int>();
        // Title ids run from column 3 until the first empty cell or the end of the row, so a gap
        // ends the list: cells 7, empty, 9 give only 7.
        for (int i = 3; i < atoms.Length; i++)
        {
            if (string.IsNullOrEmpty(atoms[i]))
            {
                break;
            }
            titleList.Add(getInt(atoms[i]));
        }
    }
}
