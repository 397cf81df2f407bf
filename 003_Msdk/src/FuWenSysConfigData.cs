/*
 * One row of the rune prefix or suit config, parsed from a delimited line.
 */
using System;
using UnityEngine;


[Serializable]
public class FuWenSysConfigData : LocalDataBase
{
    public FuWenPropType m_type;
    public int m_serverID;
    

    public string m_name;
    public string m_icon;
    public string m_icon1;

    public FuWenSysConfigData()
    {
    }

    /// <summary>
    /// Fields in order are id, type, server id, name and two icons, with blank characters removed
    /// from the strings. A row with fewer than six fields throws IndexOutOfRangeException.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] parms = strData.Split(splitChar);
        id = getInt(parms[0]);
        m_type = (FuWenPropType)getInt(parms[1]);
        m_serverID = getInt(parms[2]);

        m_name = TGCommonFunc.RemoveBlankChar(parms[3]);
        m_icon = TGCommonFunc.RemoveBlankChar(parms[4]);
        m_icon1 = TGCommonFunc.RemoveBlankChar(parms[5]);
    }
}
