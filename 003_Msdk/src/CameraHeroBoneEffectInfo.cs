/*
 * Holds hero, enemy and boss flags together with a field-of-view value. It can be built from
 * values, from a "hero|enemy|boss|fov" string, or by copying.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class CameraHeroBoneEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 对英雄生效
    /// </summary>
    public bool m_positiveHeroEffect;
    /// <summary>
    /// 对怪物生效
    /// </summary>
    public bool m_enemyActive;
    /// <summary>
    /// 对boss生效
    /// </summary>
    public bool m_bossActive;

    /// <summary>
    /// Field-of-view value; it stays 0 when the string form cannot parse it.
    /// </summary>
    public float m_fov;

    public CameraHeroBoneEffectInfo(double startTime, double endTime, bool positiveHeroEffect, bool enemyActive, bool bossActive, float fov)
        : base(TGSkillEffectType.CameraHeroBone, startTime, endTime)
    {
        m_positiveHeroEffect = positiveHeroEffect;
        m_enemyActive = enemyActive;
        m_bossActive = bossActive;
        m_fov = fov;
    }

    public CameraHeroBoneEffectInfo(double startTime, double endTime, string resourceName)
       : base(TGSkillEffectType.CameraHeroBone, startTime, endTime)
    {
        string[] strs = resourceName.Split('|');
        // With fewer than four fields, the length is logged and every member keeps its default.
        // Fields after the fourth are ignored.
        if (strs.Length >= 4)
        {
            // Each flag is true only for the exact text "1".
            m_positiveHeroEffect = strs[0] == "1";
            m_enemyActive = strs[1] == "1";
            m_bossActive = strs[2] == "1";

            float fov = 0;
            // For example, "1|0|0|45.5" gives hero true, enemy and boss false, and fov 45.5. An
            // empty or unparsable fourth field is logged and leaves m_fov at 0, although the flags
            // are already set.
            if (strs[3] != string.Empty && float.TryParse(strs[3], NumberStyles.Float, CultureInfo.InvariantCulture, out fov))
            {
                m_fov = fov;
            }
            else
            {
                EldaRaCore.LogError("Debug  :strs[3]     " + strs[3]);
            }
        }
        else
        {
            EldaRaCore.LogError("Debug  :strs.lenght     " + strs.Length);
        }
    }

    public CameraHeroBoneEffectInfo(CameraHeroBoneEffectInfo other)
        :base(other)
    {
        m_positiveHeroEffect = other.m_positiveHeroEffect;
        m_enemyActive = other.m_enemyActive;
        m_bossActive = other.m_bossActive;
        m_fov = other.m_fov;
    }
}
