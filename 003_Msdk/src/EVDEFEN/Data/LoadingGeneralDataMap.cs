/*
 * Parses loading-screen rows into LoadingGeneralData records and keeps them in a list on a Unity
 * ScriptableObject. SetMapCsv rebuilds the list from scratch, adding one record per row after the
 * first, in file order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
/// <summary>
/// 场景加载配置表载入
/// 
/// </summary>

namespace EVDEFEN.Data
{
    [System.Serializable]
    public class LoadingGeneralData : LocalDataBase
    {
        public string nameTexture;
        //星级
        public int starLevel;
        //描述
        public string description;
        //图片
        public string bodyTexture;

        /// <summary>
        /// Expects at least five split columns: id, name texture, star level, description and body
        /// texture. A row with fewer columns throws IndexOutOfRangeException, and a description
        /// that contains the split character shifts every later column.
        /// </summary>
        public override void initWithStr(string strData, char splitChar = ',')
        {
            string[] datas = strData.Split(splitChar);
            id = getInt(datas[0]);
            nameTexture = datas[1];
            starLevel = getInt(datas[2]);
            description = datas[3];
            // Only this column goes through TGCommonFunc.RemoveBlankChar; the other text columns
            // are stored as written.
            bodyTexture = TGCommonFunc.RemoveBlankChar(datas[4]);

        }


    }
}

public class LoadingGeneralDataMap : ScriptableObject, LocalDataMapBase
{
    public List<EVDEFEN.Data.LoadingGeneralData> LoadingGeneralDataList = new List<EVDEFEN.Data.LoadingGeneralData>();


    #region interface

    public void SetMapCsv(string[] rows)
    {
        // Clearing first means a second call replaces the list instead of appending to it. The
        // loop starts at rows[1], so rows[0] is never parsed.
        LoadingGeneralDataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            EVDEFEN.Data.LoadingGeneralData data = new EVDEFEN.Data.LoadingGeneralData();
            data.initWithStr(rows[i], ',');
            LoadingGeneralDataList.Add(data);
        }

    }
    #endregion

}
