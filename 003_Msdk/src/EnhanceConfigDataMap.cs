/*
 * Parses enhance-promotion rows into EnhanceConfigData and stores them in a ScriptableObject list
 * after skipping the header row. Lookup by id returns the first match, or null when there is none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EnhanceConfigData : LocalDataBase
{ 
    public string headIcon;
    public string childIcon;
    public ESubSys jumSys;
    public EEnhancePromoteType enhanceType;
    public string levelrate;

    public override void initWithStr(string strData, char splitChar = ',')
    {//guid	module_type	enhance_type	levelrate	jumsys	serverList	cdn_url	asset_bundle_name	
        string[] strings = strData.Split(splitChar);
        id = getInt(strings[0]);
        // Field 1 is not read. Enhance type and jump system are parsed by name,
        // case-insensitively, and throw on names the enums do not define.
        enhanceType = (EEnhancePromoteType)Enum.Parse(typeof(EEnhancePromoteType), strings[2], true);
        levelrate = strings[3];
        jumSys = (ESubSys)Enum.Parse(typeof(ESubSys), strings[4], true);
        // The icons come from fields 5 and 6, so a row needs at least seven fields.
        headIcon = strings[5];
        childIcon = strings[6];
    }
}

public class EnhanceConfigDataMap : ScriptableObject, LocalDataMapBase
{
    public List<EnhanceConfigData> datas = new List<EnhanceConfigData>();

    public void SetMapCsv(string[] rows)
    {
        datas.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            EnhanceConfigData data = new EnhanceConfigData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }
    }

    public EnhanceConfigData getDataById(int _id)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == _id)
            {
                return datas[i];
            }
        }
        return null;
    }
}
