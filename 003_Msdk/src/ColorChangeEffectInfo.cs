/*
 * Holds a start colour and an end colour, a hero flag and a property name. It can be built from
 * values, from a ten-field '|' string, or by copying.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class ColorChangeEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 从
    /// </summary>
    public Color m_colorFrom;
    /// <summary>
    /// To
    /// </summary>
    public Color m_colorTo;
    /// <summary>
    /// 改变英雄基础属性
    /// </summary>
    public bool m_positiveHeroEffect;
    /// <summary>
    /// 属性名称
    /// </summary>
    public string m_propertyName;
    public ColorChangeEffectInfo(double startTime, double endTime, Color colorFrom, Color colorTo, bool positiveHeroEffect, string propertyName)
        : base(TGSkillEffectType.ColorChange, startTime, endTime)
    {
        m_colorFrom = colorFrom;
        m_colorTo = colorTo;
        m_positiveHeroEffect = positiveHeroEffect;
        m_propertyName = propertyName;
    }

    public ColorChangeEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.ColorChange, startTime, endTime)
    {
        char[] type = { '|' };
        string[] strs = para.Split(type);
        // Alpha comes first in each colour: the fields are a|r|g|b, then a|r|g|b, then
        // flag|property. For example, "1|1|0|0|0|1|0|0|1|_Color" gives from (1,0,0,1), to
        // (1,0,0,0), flag true and property "_Color".
        m_colorFrom = new Color(float.Parse(strs[1], CultureInfo.InvariantCulture),float.Parse(strs[2], CultureInfo.InvariantCulture),float.Parse(strs[3], CultureInfo.InvariantCulture),float.Parse(strs[0], CultureInfo.InvariantCulture));
        m_colorTo = new Color(float.Parse(strs[5], CultureInfo.InvariantCulture), float.Parse(strs[6], CultureInfo.InvariantCulture), float.Parse(strs[7], CultureInfo.InvariantCulture), float.Parse(strs[4], CultureInfo.InvariantCulture));
        // Only "1" sets the flag; fewer than ten fields, or a non-numeric colour field, throws.
        m_positiveHeroEffect = strs[8] == "1";
        m_propertyName = strs[9];
    }

    public ColorChangeEffectInfo(ColorChangeEffectInfo other)
        : base(other)
    {
        m_colorFrom = other.m_colorFrom;
        m_colorTo = other.m_colorTo;
        m_positiveHeroEffect = other.m_positiveHeroEffect;
        m_propertyName = other.m_propertyName;
    }
}
