/*
 * Loads lobby tip rows, each giving a player level range and a list of tips split on
 * Cst.CSV_VERTICAL_LINE, and picks the tips for a given level. SetMapCsv replaces LobbyTipsData
 * with a new list built row by row through LobbyTipsConfigData.initWithStr. GetTipsList scans that
 * list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// 主界面Tips提示配置表
/// </summary>
public class LobbyTipsConfigMap : ScriptableObject, LocalDataMapBase
{
    public List<LobbyTipsConfigData> LobbyTipsData;
   
    #region 加载CSV
    public void SetMapCsv(string[] rows)
    {
        LobbyTipsData = new List<LobbyTipsConfigData>();
        for (int index = Cst.VALID_DATA_BASE_LINE; index < rows.Length; ++index)
        {
            LobbyTipsConfigData data = new LobbyTipsConfigData();
            data.initWithStr(rows[index]);
            LobbyTipsData.Add(data);
        }
    }
    #endregion

    public List<string> GetTipsList(int curLevel)
    {
        List<string> tipsList = new List<string>();

        for (int i = 0; i < LobbyTipsData.Count; i++)
        {
            // The range includes MinLevel and excludes MaxLevel: min 10 and max 20 match levels 10
            // to 19. With overlapping ranges the last matching row wins. No match gives an empty
            // list, and a match returns the row's own list object.
            if (curLevel < LobbyTipsData[i].MaxLevel && curLevel >= LobbyTipsData[i].MinLevel)
            {
                tipsList = LobbyTipsData[i].TipsList;
            }
        }

        return tipsList;

    }
}

[Serializable]
public class LobbyTipsConfigData : LocalDataBase
{
    public int MinLevel;
    public int MaxLevel;
    public List<string> TipsList;

    public override void initWithStr(string strData, char splitChar = Cst.CSV_SPLIT)
    {
        String[] data = strData.Split(splitChar);
        // Rows with fewer than three columns are only logged. Such a row keeps MinLevel 0,
        // MaxLevel 0 and a null TipsList. Since no level is both below 0 and at least 0,
        // GetTipsList never selects it.
        if (data.Length > 2)
        {
            MinLevel = getInt(data[0]);
            MaxLevel = getInt(data[1]);
            String[] arrTip = data[2].Split(Cst.CSV_VERTICAL_LINE);           
            TipsList = new List<string>(arrTip);
        }
        else
        {
            EldaRaCore.LogError("LobbyTipsConfig.csv中存在信息不完整的错误行");
        }
    }

}
