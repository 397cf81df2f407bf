/*
 * Parses one formation slot opening row: base id, slot id, field sid and a description, from
 * columns 0 to 3.
 */
using System;
using UnityEngine;

[Serializable]
public class FormationSlotOpenData : LocalDataBase
{
    public int slotId;
    public int fieldSid;
    public string description;

    public FormationSlotOpenData()
    {
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        
        string[] strArray = strData.Split(splitChar);
        id = getInt(strArray[0]);
        slotId = getInt(strArray[1]);
        fieldSid = getInt(strArray[2]);
        description = strArray[3];
    }

}
