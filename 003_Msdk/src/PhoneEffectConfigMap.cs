/*
 * Maps device names to a phone score read from a CSV and finds the score entry for one device.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PhoneEffectLevelData : LocalDataBase
{
    public string DeviceName;
    public int PhonePoint;

    public override void initWithStr(string strData, char splitChar = Cst.CSV_SPLIT)
    {
        string[] arrData = strData.Split(splitChar);

        DeviceName = arrData[0];
        // Blanks are removed before parsing, and a non-numeric score throws.
        PhonePoint = int.Parse(TGCommonFunc.RemoveBlankChar(arrData[1]));
    }
}

public class PhoneEffectLevelConfigMap : ScriptableObject, LocalDataMapBase
{
    public List<PhoneEffectLevelData> PhoneList = new List<PhoneEffectLevelData>();

    public void SetMapCsv(string[] rows)
    {
        // Clearing first makes a reload replace the list.
        PhoneList.Clear();
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; i++)
        {
            PhoneEffectLevelData phoneData = new PhoneEffectLevelData();
            phoneData.initWithStr(rows[i]);
            PhoneList.Add(phoneData);
        }
    }

    public PhoneEffectLevelData GetEffectData(string deviceName)
    {

        PhoneEffectLevelData currentPhonedata = null;

        for (int i = 0; i < PhoneList.Count; i++)
        {
            // Uses an exact, case-sensitive name match, and the first match wins. Null means the
            // device is not listed.
            if (deviceName == PhoneList[i].DeviceName)
            {
                currentPhonedata = PhoneList[i];
                break;
            }
        }

        return currentPhonedata;

    }
}
