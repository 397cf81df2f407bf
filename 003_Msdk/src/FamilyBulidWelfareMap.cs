/*
 * Holds family building welfare rows loaded from CSV and looks one up by its type and level pair.
 */
using UnityEngine;
using System.Collections.Generic;

public class FamilyBulidWelfareMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<FamilyBulidWelfareItem> datalist;

    public FamilyBulidWelfareMap()
    {
        datalist = new List<FamilyBulidWelfareItem>();
    }

    public FamilyBulidWelfareItem GetDataById(int type, int level)
    {
        for (int i = 0; i < datalist.Count; ++i)
        {
            // The type argument is compared with the row's base id; the first row matching both id
            // and level is returned, or null if none matches.
            if (type == datalist[i].id && datalist[i].level == level)
            {
                return datalist[i];
            }
        }
        return null;
    }


    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            FamilyBulidWelfareItem data = new FamilyBulidWelfareItem();
            data.initWithStr(rows[i]);
            datalist.Add(data);
        }
    }
    #endregion
}
