/*
 * Parses PVP activity screen rows, each with a type, two gift names and two descriptions, two rank
 * column texts and a welcome text, and keys them by type. SetMapCsv fills the dictionary and
 * GetPVPUiInfoData reads it. The serialization callbacks pass the dictionary to the
 * SerializableDictionary base.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// pvp活动主界面显示的信息
/// PVPUiInfo.csv
/// </summary>
[Serializable]
public class PVPUiInfoData : LocalDataBase
{
    public int type;
    public string[] giftNames;
    public string[] giftDescs;
    public string rankCol3;
    public string rankCol4;
    public string welcome;

    /// <summary>
    /// Both arrays have exactly two slots, which initWithStr fills from columns 1 to 4.
    /// </summary>
    public PVPUiInfoData()
    {
        giftNames = new string[2];
        giftDescs = new string[2];
    }

    public override void initWithStr(string strData, char splitChar=Cst.CSV_SPLIT)
    {
        // A row needs at least eight columns.
        String[] data = strData.Split(splitChar);
        type = getInt(data[0]);
        giftNames[0] = data[1];
        giftNames[1] = data[2];
        giftDescs[0] = data[3];
        giftDescs[1] = data[4];
        this.rankCol3 = data[5];
        this.rankCol4 = data[6];
        this.welcome = data[7];
    }

}

/// <summary>
/// pvp活动主界面显示的信息的管理类
/// PVPUiInfoMap.csv
/// </summary>
public class PVPUiInfoMap : SerializableDictionary<int,PVPUiInfoData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    private Dictionary<int, PVPUiInfoData> m_uiInfoDict;

    public PVPUiInfoMap()
    {
        m_uiInfoDict = new Dictionary<int, PVPUiInfoData>();
    }

    /// <summary>
    /// 获取pvp活动信息
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public PVPUiInfoData GetPVPUiInfoData(byte type)
    {
        PVPUiInfoData data = null;
        // The byte type widens to the int key.
        if (m_uiInfoDict.ContainsKey(type))
        {
            data = m_uiInfoDict[type];
        }
        else
        {
            EldaRaCore.LogError("PVPUiInfo中不存在type为" + type + "的配置");
            // A missing type is logged and gets a blank object with null texts, so callers never
            // receive null.
            data = new PVPUiInfoData();
        }
        return data;
    }

    public void SetMapCsv(string[] rows)
    {
        // Blank rows are skipped and earlier rows are kept. A repeated type makes Add throw.
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            if (string.IsNullOrEmpty(rows[i].Trim()))
            {
                continue;
            }
            
            PVPUiInfoData data = new PVPUiInfoData();
            data.initWithStr(rows[i]);
            m_uiInfoDict.Add(data.type, data);
        }
    }


    #region 序列化与反序列化
    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_uiInfoDict);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_uiInfoDict);
    }
    #endregion
}
