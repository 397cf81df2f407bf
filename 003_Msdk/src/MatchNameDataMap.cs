/*
 * Parses rows of an id and match characters into MatchNameData records, kept in file order on a
 * ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchNameData : LocalDataBase
{
    /// <summary>
    /// This field hides the inherited id, so code that reads the record through a LocalDataBase
    /// reference sees a different member from the one set here.
    /// </summary>
    public int id;
    public string matchChars;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] datas = strData.Split(splitChar);
        this.id = getInt(datas[0]);
        this.matchChars = datas[1];
    }
}

public class MatchNameDataMap : ScriptableObject, LocalDataMapBase
{
    public List<MatchNameData> matchNameDataList = new List<MatchNameData>();


    #region interface

    public void SetMapCsv(string[] rows)
    {
        this.matchNameDataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            var data = new MatchNameData();
            data.initWithStr(rows[i], ',');
            this.matchNameDataList.Add(data);
        }

    }
    #endregion

}
