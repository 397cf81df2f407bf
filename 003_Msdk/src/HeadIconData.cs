/*
 * Parses one head icon row: id, icon name, and whether the icon can be chosen ("1" after
 * trimming).
 */
using System;
using UnityEngine;

[Serializable]
public class HeadIconData : LocalDataBase
{
    public string icon;
    public bool usable;

    public HeadIconData()
    { 
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strArray = strData.Split(splitChar);
        // A row with fewer than three fields is logged and leaves every field at its default.
        if (strArray.Length >= 3)
        {
            id = getInt(strArray[0]);
            icon = strArray[1];
            usable = "1".Equals(strArray[2].Trim());
        }
        else
        {
            EldaRaCore.LogError("HeadIconData has error line:" + strData);
        }
    }
}
