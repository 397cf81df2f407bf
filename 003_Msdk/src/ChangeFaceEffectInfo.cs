/*
 * Holds which FaceMap.FaceType to apply and whether it is a hero effect. It can be built from an
 * integer, from a "face|flag" string, or by copying.
 */
using UnityEngine;

/// <summary>
/// 改变脸谱
/// </summary>
[System.Serializable]
public class ChangeFaceEffectInfo : EffectInfoBase 
{
    public FaceMap.FaceType m_face;

    //是否为英雄效果
    public bool m_positiveHeroEffect;

    public ChangeFaceEffectInfo(double startTime, double endTime, int face, bool positiveHeroEffect)
        : base(TGSkillEffectType.ChangeFace, startTime, endTime)
    {
        m_face = (FaceMap.FaceType)face;
        m_positiveHeroEffect = positiveHeroEffect;
    }

    public ChangeFaceEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.ChangeFace, startTime, endTime)
    {
        char[] type = { '|' };
        string[] strs = para.Split(type);
        // Enum.Parse accepts either a member name or a numeric string; an unknown name throws,
        // while a number is stored even without a matching member.
        m_face = (FaceMap.FaceType)(int)System.Enum.Parse(typeof(FaceMap.FaceType), strs[0]);
        // The flag is true only for the exact text "1"; a missing second field throws.
        m_positiveHeroEffect = strs[1] == "1" ? true : false;
    }

    public ChangeFaceEffectInfo(ChangeFaceEffectInfo other)
        : base(other)
    {
        m_face = other.m_face;
        m_positiveHeroEffect = other.m_positiveHeroEffect;
    }

}
