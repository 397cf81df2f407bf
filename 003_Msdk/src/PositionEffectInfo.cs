/*
 * Holds a prefab name, a hero flag, a POSITION_IDX slot, a position offset and a rotation. It can
 * be built from values, by copying, or from a nine-field '|' string. The string fields are parsed
 * one at a time with nested TryParse calls, so the first field that fails stops the rest and is
 * logged.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class PositionEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 预设名称
    /// </summary>
    public string m_prefabName;

    //是否为英雄效果
    public bool m_positiveHeroEffect;

    /// <summary>
    /// 位置
    /// </summary>
    public POSITION_IDX m_position;

    /// <summary>
    /// 相对修正位置
    /// </summary>
    public Vector3 m_relativePos;
    
    /// <summary>
    /// 角度
    /// </summary>
    public Vector3 m_rotation;

    public PositionEffectInfo(double startTime, double endTime, string prefabName, bool positiveHeroEffect, POSITION_IDX position,Vector3 relativePos,Vector3 rotation) 
        : base(TGSkillEffectType.Position, startTime, endTime)
    {
        m_prefabName = prefabName;
        m_positiveHeroEffect = positiveHeroEffect;
        m_position = position;
        m_relativePos = relativePos;
        m_rotation = rotation;
    }

    public PositionEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.Position, startTime, endTime)
    {
        char[] type = { '|' };
        // The field order is prefab|heroFlag|positionIdx|px|py|pz|rx|ry|rz. The prefab name is
        // always taken from the first field. Fewer than nine fields makes the index throw once
        // parsing reaches the missing one.
        string[] strs = para.Split(type);
        m_prefabName = strs[0];

        int heroPositive = -1;
        int positionIdx = 0;
        float relativePosX = 0;
        float relativePosY = 0;
        float relativePosZ = 0;
        float relativeRotX = 0;
        float relativeRotY = 0;
        float relativeRotZ = 0;

        // The hero flag is set as soon as the second field parses, even if a later field fails;
        // only 1 gives true.
        if (int.TryParse(strs[1], out heroPositive))
        {
            m_positiveHeroEffect = heroPositive == 1 ? true : false;
            if (int.TryParse(strs[2], out positionIdx))
            {
                if (float.TryParse(strs[3], NumberStyles.Float, CultureInfo.InvariantCulture, out relativePosX))
                {
                    if (float.TryParse(strs[4], NumberStyles.Float, CultureInfo.InvariantCulture, out relativePosY))
                    {
                        if (float.TryParse(strs[5], NumberStyles.Float, CultureInfo.InvariantCulture, out relativePosZ))
                        {
                            if (float.TryParse(strs[6], NumberStyles.Float, CultureInfo.InvariantCulture, out relativeRotX))
                            {
                                if (float.TryParse(strs[7], NumberStyles.Float, CultureInfo.InvariantCulture, out relativeRotY))
                                {
                                    if (float.TryParse(strs[8], NumberStyles.Float, CultureInfo.InvariantCulture, out relativeRotZ))
                                    {
                                        // Slot, offset and rotation are assigned only after all
                                        // seven numeric fields parse, so one bad field leaves all
                                        // three at their defaults. For example,
                                        // "Fx|1|2|0|0.5|0|0|180|0" gives hero true, slot 2, offset
                                        // (0,0.5,0) and rotation (0,180,0).
                                        m_position = (POSITION_IDX)positionIdx;
                                        m_relativePos = new Vector3(relativePosX, relativePosY, relativePosZ);
                                        m_rotation = new Vector3(relativeRotX, relativeRotY, relativeRotZ);
                                    }
                                    else
                                    {
                                        // Each else branch logs only the first field that failed
                                        // to parse.
                                        EldaRaCore.LogError("Debug  :strs[8]" + strs[8]);
                                    }
                                }
                                else
                                {
                                    EldaRaCore.LogError("Debug  :strs[7]" + strs[7]);
                                }
                            }
                            else
                            {
                                EldaRaCore.LogError("Debug  :strs[6]" + strs[6]);
                            }
                        }
                        else
                        {
                            EldaRaCore.LogError("Debug  :strs[5]" + strs[5]);
                        }
                    }
                    else
                    {
                        EldaRaCore.LogError("Debug  :strs[4]" + strs[4]);
                    }
                }
                else
                {
                    EldaRaCore.LogError("Debug  :strs[3]" + strs[3]);
                }
            }
            else
            {
                EldaRaCore.LogError("Debug  :strs[2]" + strs[2]);
            }
        }
        else
        {
            EldaRaCore.LogError("Debug  :strs[1]" + strs[1]);
        }
    }

    public PositionEffectInfo(PositionEffectInfo other)
        : base(other)
    {
        m_prefabName = other.m_prefabName;
        m_positiveHeroEffect = other.m_positiveHeroEffect;
        m_position = other.m_position;
        m_relativePos = other.m_relativePos;
        m_rotation = other.m_rotation;
    }
}
