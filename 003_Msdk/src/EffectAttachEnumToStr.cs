/*
 * Maps each EffectAttachPoint value to its enum name, which the effects use as the key into their
 * attach point maps.
 */
using System.Collections.Generic;

public static class EffectAttachEnumToStr
{
    static Dictionary<int, string> m_effectAttachEnumToStr = new Dictionary<int, string>();

    /// <summary>
    /// Filled once, when the class is first used, from every value the enum declares.
    /// </summary>
    static EffectAttachEnumToStr()
    {
        if (m_effectAttachEnumToStr.Count == 0)
        {
            System.Array values = System.Enum.GetValues(typeof(EffectAttachPoint));
            for (int ct = 0; ct < values.Length; ct++)
            {
                m_effectAttachEnumToStr.Add((int)values.GetValue(ct), values.GetValue(ct).ToString());
            }
        }
    }

    public static string GetStrByEnum(EffectAttachPoint point)
    {
        // Unknown values yield string.Empty instead of throwing.
        string tmpStr = string.Empty;

        if (m_effectAttachEnumToStr.ContainsKey((int)point))
        {
            tmpStr = m_effectAttachEnumToStr[(int)point];
        }

        return tmpStr;
    }
}
