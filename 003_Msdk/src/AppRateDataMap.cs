/*
 * Reads title, content and jumpStarCnt from the first CSV row, which is not skipped as a header;
 * with no rows the defaults stay, and jumpStarCnt stays 4.
 */
using System;
using UnityEngine;


public class AppRateDataMap : ScriptableObject, LocalDataMapBase
{
    public string title = string.Empty;
    public string content = string.Empty;
    public int jumpStarCnt = 4;
    public void SetMapCsv(string[] rows)
    {
        if(rows.Length >= 1)
        {
            string[] dataAll = rows[0].Split(',');
            title = dataAll[0];
            content = dataAll[1];
            jumpStarCnt = int.Parse(TGCommonFunc.RemoveBlankChar(dataAll[2]));
        }

    }
}
