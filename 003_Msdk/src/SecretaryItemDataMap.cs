/*
 * Loads secretary items from CSV and finds them by id. SetMapCsv clears the list, skips the header
 * and parses every remaining row through SecretaryItemData.initWithStr. GetTitleDataByID scans the
 * whole list and returns the last row with the id, or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

public class SecretaryItemDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<SecretaryItemData> dataList;
    public SecretaryItemDataMap()
    {
        dataList = new List<SecretaryItemData>();
    }

    public SecretaryItemData GetTitleDataByID(int id)
    {
        SecretaryItemData titleData = null;
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].id == id)
            {
                titleData = dataList[i];
            }
        }
        return titleData;
    }

    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            SecretaryItemData data = new SecretaryItemData();
            data.initWithStr(rows[i],',');
            dataList.Add(data);
        }
    }
}

[Serializable]
public class SecretaryItemData : LocalDataBase
{
    /// <summary>
    /// 标题
    /// </summary>
    public string title;

    /// <summary>
    /// 描述
    /// </summary>
    public string desc;

    /// <summary>
    /// 系统类型
    /// </summary>
    public ELimitSystemType sysType;

    /// <summary>
    /// 卡牌列表
    /// </summary>
    public List<int> cardList;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);
        id = getInt(atoms[0]);
        title = atoms[1];
        desc = atoms[2];
        // System type names must match case-sensitively, and Enum.Parse throws on an unknown name.
        sysType = (ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), atoms[3]);
        cardList = new List<int>();
        for (int i = 4; i < atoms.Length; i++)
        {
            // Card ids stop at the first empty cell or at a cell holding only a carriage return,
            // which a line ending in a comma followed by CRLF leaves as its last cell.
            if (string.IsNullOrEmpty(atoms[i]) || atoms[i] == "\r")
            {
                break;
            }
            cardList.Add(getInt(atoms[i]));
        }
    }
}
