/*
 * Loads secretary titles from CSV and finds them by id. SetMapCsv clears the list, skips the
 * header row and adds one SecretaryTitleData per remaining row, blank rows included.
 * GetTitleDataByID returns the last row whose id matches, or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

public class SecretaryTitleDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<SecretaryTitleData> dataList;
    public SecretaryTitleDataMap()
    {
        dataList = new List<SecretaryTitleData>();
    }

    public SecretaryTitleData GetTitleDataByID(int id)
    {
        SecretaryTitleData titleData = null;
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
            SecretaryTitleData data = new SecretaryTitleData();
            data.initWithStr(rows[i],',');
            dataList.Add(data);
        }
    }

}

[Serializable]
public class SecretaryTitleData : LocalDataBase
{
    /// <summary>
    /// 标题
    /// </summary>
    public string title;

    /// <summary>
    /// 图标
    /// </summary>
    public string icon;

    /// <summary>
    /// 是否推荐
    /// </summary>
    public bool isRecommend;

    /// <summary>
    /// 描述
    /// </summary>
    public string desc;

    /// <summary>
    /// 系统类型
    /// </summary>
    public ELimitSystemType sysType;

    /// <summary>
    /// 项目列表
    /// </summary>
    public List<int> itemList;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);
        id = getInt(atoms[0]);
        title = atoms[1];
        // Column 2 is never read; icon comes from column 3.
        icon = atoms[3];
        // Recommended only when column 4 parses to exactly 1; any other value, such as 2, gives
        // false.
        isRecommend = getInt(atoms[4]) == 1;
        desc = atoms[5];
        sysType = (ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), atoms[6]);
        itemList = new List<int>();
        // Item ids run from column 7 to the first empty cell; the system type above is parsed
        // case-sensitively.
        for (int i = 7; i < atoms.Length; i++)
        {
            if (string.IsNullOrEmpty(atoms[i]))
            {
                break;
            }
            itemList.Add(getInt(atoms[i]));
        }
    }
}
