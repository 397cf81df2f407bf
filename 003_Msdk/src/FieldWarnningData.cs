/*
 * Parses one field warning row: a string id, a display type parsed case-insensitively, a button
 * flag, and the warning and tip texts.
 */
using UnityEngine;
using System;

[Serializable]
public class FieldWarnningData : LocalDataBase
{
    public string idStr;
    public EFieldWarnningShowType showType;
    public bool showBtn;
    public string warnningText;            //文本
    public string tipsText;                //提示

    public FieldWarnningData()
    {
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strArr = strData.Split(splitChar);
        idStr = strArr[0];
        showType = (EFieldWarnningShowType)Enum.Parse(typeof(EFieldWarnningShowType), strArr[1], true);
        // Only an exact "1" shows the button; the column is not trimmed, so " 1" counts as false.
        showBtn = "1".Equals(strArr[2]);
        warnningText = strArr[3];
        tipsText = strArr[4];
    }
}
