/*
 * Holds a start scale and an end scale plus a hero flag. It can be built from vectors, from a
 * seven-field '|' string, or by copying.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class ScaleEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 从大小
    /// </summary>
    public Vector3 m_scaleFrom;
    /// <summary>
    /// 到大小
    /// </summary>
    public Vector3 m_scaleTo;
    /// <summary>
    /// 改变英雄基础属性
    /// </summary>
    public bool m_positiveHeroEffect;
    public ScaleEffectInfo(double startTime, double endTime, Vector3 scaleFrom, Vector3 scaleTo, bool positiveHeroEffect)
        : base(TGSkillEffectType.Scale, startTime, endTime)
    {
        m_scaleFrom = scaleFrom;
        m_scaleTo = scaleTo;
        m_positiveHeroEffect = positiveHeroEffect;
    }

    public ScaleEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.Scale, startTime, endTime)
    {
        char[] type = { '|' };
        string[] strs = para.Split(type);
        // The fields are fx|fy|fz|tx|ty|tz|flag; for example, "1|1|1|2|2|2|1" gives from (1,1,1),
        // to (2,2,2) and flag true. Numbers use the invariant culture, and a bad or missing field
        // throws.
        m_scaleFrom = new Vector3(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture));
        m_scaleTo = new Vector3(float.Parse(strs[3], CultureInfo.InvariantCulture), float.Parse(strs[4], CultureInfo.InvariantCulture), float.Parse(strs[5], CultureInfo.InvariantCulture));
        // Only the exact text "1" sets the flag.
        m_positiveHeroEffect = strs[6] == "1";
    }

    public ScaleEffectInfo(ScaleEffectInfo other)
        : base(other)
    {
        m_scaleFrom = other.m_scaleFrom;
        m_scaleTo = other.m_scaleTo;
        m_positiveHeroEffect = other.m_positiveHeroEffect;
    }
}
