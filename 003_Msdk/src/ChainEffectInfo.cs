/*
 * Holds a chained effect between an attacker attach point and a target attach point: the resource,
 * a section time, the ChainType, a position offset and an attacker-first flag. It can be built
 * from values, from a nine-field '|' string, or by copying.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class ChainEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// The string form casts integers to this enum, so order matters: 0 Fly, 1 Connect, 2 Flash, 3
    /// Audio.
    /// </summary>
    public enum ChainType
    {
        Fly,//特效飞行
        Connect,//中间连接特效
        Flash,//闪光
        Audio,//音效播放
    }

    /// <summary>
    /// 英雄骨骼
    /// </summary>
    public EffectAttachPoint m_attackerBone;

    /// <summary>
    /// 目标骨骼
    /// </summary>
    public EffectAttachPoint m_bone;

    /// <summary>
    /// 资源名称
    /// </summary>
    public string m_resourceName;

    /// <summary>
    /// 生命周期
    /// </summary>
    public float m_sectionTime;

    /// <summary>
    /// 类型
    /// </summary>
    public ChainType m_chainType;

    /// <summary>
    /// 相对位置
    /// </summary>
    public Vector3 m_relativePosition;


    /// <summary>
    /// Set from the ninth string field, which is true only for the exact text "1".
    /// </summary>
    public bool m_attackerFirst;

    public ChainEffectInfo(double startTime, double endTime, EffectAttachPoint attackerBone, EffectAttachPoint bone, string resourceName, float sectionTime, ChainType chainType, Vector3 relativePosition, bool attackerFirst) 
        : base(TGSkillEffectType.Chain, startTime, endTime)
    {
        m_attackerBone = attackerBone;
        m_bone = bone;
        m_resourceName = resourceName;
        m_sectionTime = sectionTime;
        m_chainType = chainType;
        m_relativePosition = relativePosition;
        m_attackerFirst = attackerFirst;
        EldaRaCore.LogError("Debug  :m_attackerBone:  " + m_attackerBone + "  m_resourceName:  " + m_resourceName);
    }

    public ChainEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.Chain, startTime, endTime)
    {
        char[] type = { '|' };
        // The field order is attackerBone|bone|resource|sectionTime|chainType|x|y|z|attackerFirst.
        // A missing or non-numeric field throws from the index or Parse.
        string[] strs = para.Split(type);

        // The integer casts are not checked, so a number with no matching enum member is stored as
        // that raw value.
        m_attackerBone = (EffectAttachPoint)(int.Parse(strs[0]));
        m_bone = (EffectAttachPoint)(int.Parse(strs[1]));
        m_resourceName = strs[2];
        m_sectionTime = float.Parse(strs[3], CultureInfo.InvariantCulture);
        // For example, "2" gives Flash.
        m_chainType = (ChainType)(int.Parse(strs[4]));
        // Offset values are parsed with the invariant culture, so a decimal point is always '.'.
        m_relativePosition = new Vector3(float.Parse(strs[5], CultureInfo.InvariantCulture), float.Parse(strs[6], CultureInfo.InvariantCulture), float.Parse(strs[7], CultureInfo.InvariantCulture));
        m_attackerFirst = strs[8] == "1";
    }

    public ChainEffectInfo(ChainEffectInfo other)
        : base(other)
    {
        m_attackerBone = other.m_attackerBone;
        m_bone = other.m_bone;
        m_resourceName = other.m_resourceName;
        m_sectionTime = other.m_sectionTime;
        m_chainType = other.m_chainType;
        m_relativePosition = other.m_relativePosition;
        m_attackerFirst = other.m_attackerFirst;
    }
}
