/*
 * Loads boss display settings per scene from CSV rows and keeps them in m_bossInfoDic, keyed by
 * scene ID. The serialization callbacks pass that dictionary to and from the base class's
 * dictionary helpers.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Globalization;

[Serializable]
public class TGTGActivityBossInfo
{
    public int m_sceneID;
    public string m_idleAnimName;
    public string m_enterAnimName;
    public string m_prefabName;
    public Vector3 m_pos;
    public Vector3 m_scale;

    /// <summary>
    /// prefabName comes before the two animation names in the parameter list, unlike the field
    /// order.
    /// </summary>
    public TGTGActivityBossInfo(int sceneID, string prefabName, string idleName, string enterName, Vector3 pos, Vector3 scale)
    {
        m_sceneID = sceneID;
        m_idleAnimName = idleName;
        m_enterAnimName = enterName;
        m_prefabName = prefabName;
        m_pos = pos;
        m_scale = scale;
    }
}

public class TGActivityBossInfoMap : SerializableDictionary<int, TGTGActivityBossInfo>,
                                    LocalDataMapBase,
                                     ISerializationCallbackReceiver
{
    [NonSerialized]
    public Dictionary<int, TGTGActivityBossInfo> m_bossInfoDic = new Dictionary<int, TGTGActivityBossInfo>();

    public TGActivityBossInfoMap()
    { }

    /// <summary>
    /// Each row after the header reads sceneID,prefab,idleAnim,enterAnim,x|y|z,x|y|z. For example,
    /// 5,Boss,Idle,Enter,0|1.5|2,1|1|1 gives position (0,1.5,2) and scale (1,1,1). No row is
    /// skipped: a missing column, an empty line or a bad number throws. The map is not cleared
    /// first, so new entries add to those already loaded.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        char splitComma = ',';
        char splitOr = '|';
        for (int i = 1; i < rows.Length; i++)
        {
            string[] atoms = rows[i].Split(splitComma);
            int sceneID = int.Parse(atoms[0]);
            
            string prefabName = atoms[1];
            string idleAnimName = atoms[2];
            string enterAnimName = atoms[3];

            string[] posStr = atoms[4].Split(splitOr);

            float x = float.Parse(posStr[0], CultureInfo.InvariantCulture);
            float y = float.Parse(posStr[1], CultureInfo.InvariantCulture);
            float z = float.Parse(posStr[2], CultureInfo.InvariantCulture);

            Vector3 pos = new Vector3(x, y, z);

            string[] scaleStr = atoms[5].Split(splitOr);

            x = float.Parse(scaleStr[0], CultureInfo.InvariantCulture);
            y = float.Parse(scaleStr[1], CultureInfo.InvariantCulture);
            z = float.Parse(scaleStr[2], CultureInfo.InvariantCulture);

            Vector3 scale = new Vector3(x, y, z);

            TGTGActivityBossInfo bossInfo = new TGTGActivityBossInfo(sceneID, prefabName, idleAnimName, enterAnimName, pos, scale);
            // A scene ID seen twice, including one loaded by an earlier call, throws
            // ArgumentException.
            m_bossInfoDic.Add(sceneID, bossInfo);
        }
    }
    
    #region Serialize/Deserialize by hand.

    public void OnBeforeSerialize()
    {
        // do actual serialization
        SerializeDictionary(m_bossInfoDic);
    }

    public void OnAfterDeserialize()
    {
        // m_bossInfoDic is passed by ref, so the helper may replace the instance.
        DeserializeDictionary(ref m_bossInfoDic);
    }
    #endregion
}
