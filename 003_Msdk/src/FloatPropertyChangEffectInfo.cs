/*
 * Holds a start value and an end value for a named float property, plus a hero flag. It can be
 * built from values, by copying, or from a "from|to|flag|property" string.
 */
using System.Globalization;

[System.Serializable]
public class FloatPropertyChangEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 从
    /// </summary>
    public float m_valueFrom;
    /// <summary>
    /// To
    /// </summary>
    public float m_valueTo;
    /// <summary>
    /// 改变英雄基础属性
    /// </summary>
    public bool m_positiveHeroEffect;
    /// <summary>
    /// 属性名称
    /// </summary>
    public string m_propertyName;
    public FloatPropertyChangEffectInfo(double startTime, double endTime, float from, float to, bool positiveHeroEffect, string propertyName)
        : base(TGSkillEffectType.FloatChange, startTime, endTime)
    {
        m_valueFrom = from;
        m_valueTo = to;
        m_positiveHeroEffect = positiveHeroEffect;
        m_propertyName = propertyName;
    }

    public FloatPropertyChangEffectInfo(FloatPropertyChangEffectInfo other)
        : base(other)
    {
        m_valueFrom = other.m_valueFrom;
        m_valueTo = other.m_valueTo;
        m_positiveHeroEffect = other.m_positiveHeroEffect;
        m_propertyName = other.m_propertyName;
    }

    public FloatPropertyChangEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.FloatChange, startTime, endTime)
    {
        char[] type = { '|' };
        string[] strs = para.Split(type);
        // For example, "0|1.5|1|_Cutoff" gives from 0, to 1.5, flag true and property "_Cutoff".
        // Numbers use the invariant culture, and a bad or missing field throws.
        m_valueFrom = float.Parse(strs[0], CultureInfo.InvariantCulture);
        m_valueTo = float.Parse(strs[1], CultureInfo.InvariantCulture);

        // Only an exact "1" gives true.
        m_positiveHeroEffect = strs[2] == "1"?true:false;
        m_propertyName = strs[3];
    }
}
