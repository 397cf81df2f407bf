/*
 * Indexes figure data by prefab name, built from CSV rows and carried through Unity serialization
 * by passing the dictionary to the base class's helpers. It also holds a fixed table that maps
 * normal effect attach points to boss ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class FingureMap : SerializableDictionary<string, FingureMapData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [System.NonSerialized]
    public Dictionary<string, FingureMapData> m_finfureMapDataDic;

	[System.NonSerialized]
	public Dictionary<int, Dictionary<int, EffectAttachPoint>> m_normalBoneToBossBoneMap;
	
    public FingureMap()
    {
        m_finfureMapDataDic = new Dictionary<string, FingureMapData>();
		m_normalBoneToBossBoneMap = new Dictionary<int, Dictionary<int, EffectAttachPoint>>();
 		// The outer key is an EFigureType and the inner key is a normal attach point. Only E_BOSS
 		// is filled: its normal hit and beaten points map to the boss versions. The table is
 		// NonSerialized and only this constructor fills it.
 		Dictionary<int, EffectAttachPoint> nomalToBossPosMap = new Dictionary<int, EffectAttachPoint>();
        nomalToBossPosMap.Add((int)EffectAttachPoint.FX_Hit_Nomal, EffectAttachPoint.FX_Hit_Boss);
        nomalToBossPosMap.Add((int)EffectAttachPoint.POSITION_BEATEN_NOMAL, EffectAttachPoint.POSITION_BEATEN_BOSS);
        m_normalBoneToBossBoneMap.Add((int)EFigureType.E_BOSS, nomalToBossPosMap);
    }

    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        m_finfureMapDataDic.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            FingureMapData data = new FingureMapData();
            data.initWithStr(rows[i]);
            // A row that FingureMapData could not parse leaves PrefabName null and is skipped.
            if (data.PrefabName == null)
                continue;
            if (!m_finfureMapDataDic.ContainsKey(data.PrefabName))
            {
                m_finfureMapDataDic.Add(data.PrefabName, data);
            }
            else
            {
                // For duplicate prefab names the first row wins; the later row is logged with its
                // row index.
                EldaRaCore.LogError("存在错误行  " + i);
            }
        }
    }
    #endregion


    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_finfureMapDataDic);
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_finfureMapDataDic);
    }
}
