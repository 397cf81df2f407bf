/*
 * Parses PVP record text rows and serves them filtered by record type and PVP system.
 * PvpRecordTextMap.SetMapCsv turns each non-blank row after the header into a PvpRecordTextData
 * through initWithStr and appends it, without clearing earlier rows. GetDataListByType then
 * returns a new list of the rows whose record type matches and whose system type matches or is
 * None.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

[Serializable]
public class PvpRecordTextData : LocalDataBase
{
    public PVPNew.ERecordType recordType;

    public PVPNew.EPVPSysType pvpSysType;

    public string text;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);

        if (atoms.Length > 2)
        {
            recordType = (PVPNew.ERecordType)Enum.Parse(typeof(PVPNew.ERecordType), atoms[0]);
            // An empty system cell is stored as the raw value 255 instead of being parsed; enum
            // names are matched case-sensitively.
            pvpSysType = (PVPNew.EPVPSysType)(string.IsNullOrEmpty(atoms[1]) ? 255 : (byte)Enum.Parse(typeof(PVPNew.EPVPSysType), atoms[1]));
            // Only the third cell is kept as text, so text containing commas is cut at the first
            // comma.
            text = atoms[2];
        }
        else
        {
            EldaRaCore.LogError("PvpRecordText has error line");
        }
    }

}

public class PvpRecordTextMap : ScriptableObject,LocalDataMapBase {
    [SerializeField]
    private List<PvpRecordTextData> list;

    public PvpRecordTextMap()
    {
        list = new List<PvpRecordTextData>();
    }

    public List<PvpRecordTextData> GetDataList()
    {
        return list;
    }
    public List<PvpRecordTextData> GetDataListByType(PVPNew.ERecordType recordType, PVPNew.EPVPSysType pvpSysType)
    {
        List<PvpRecordTextData> tempList = new List<PvpRecordTextData>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].recordType == recordType)
            {
                if (list[i].pvpSysType == pvpSysType || list[i].pvpSysType == PVPNew.EPVPSysType.None)
                {
                    tempList.Add(list[i]);
                }
            }
        }
        return tempList;
    }

    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            if (!string.IsNullOrEmpty(rows[i].Trim()))
            {
                PvpRecordTextData data = new PvpRecordTextData();
                data.initWithStr(rows[i], ',');

                list.Add(data);
            }
        }
    }
}
