/*
 * Describes a multi-connect effect: the attach points on the attacker and the targets, the prefab
 * resource name and a relative position, plus start and end times passed to EffectInfoBase. It can
 * be built from values, parsed from a pipe-separated string, or copied from another instance.
 * MultiConnectEffect uses the copy form before shifting the times.
 */
using UnityEngine;
using System;
using System.Globalization;

[Serializable]
public class MultiConnectEffectInfo : EffectInfoBase
{

    public EffectAttachPoint m_attackerBone;
    public EffectAttachPoint m_bone;
    public string m_resourceName;
    public Vector3 m_relativePosition;

    public MultiConnectEffectInfo(double startTime, double endTime, EffectAttachPoint attackerBone, EffectAttachPoint bone, string resourceName, Vector3 relativePosition, bool attackerFirst) :
        base(TGSkillEffectType.MultiConnect, startTime, endTime)
    {
        m_attackerBone = attackerBone;        
        m_bone = bone;
        m_resourceName = resourceName;
        m_relativePosition = relativePosition;        
        EldaRaCore.LogError("Debug  :m_attackerBone:  " + m_attackerBone + "  m_resourceName:  " + m_resourceName);

    }
    public MultiConnectEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.MultiConnect, startTime, endTime)
    {
        char split = '|';
        // Expects at least six fields: attacker bone, target bone, resource name, then x, y and z,
        // as in "1|2|name|0|0.5|0". Fewer fields throw IndexOutOfRangeException, and a non-numeric
        // number field throws FormatException. The resource name cannot contain '|'.
        string[] array = para.Split(split);
        // The bone ints are cast without a range check, so any number is accepted as an
        // EffectAttachPoint.
        m_attackerBone = (EffectAttachPoint)(int.Parse(array[0]));
        m_bone = (EffectAttachPoint)(int.Parse(array[1]));
        m_resourceName = array[2];
        // Parsed with the invariant culture, so the decimal separator is always a period.
        m_relativePosition = new Vector3(float.Parse(array[3], CultureInfo.InvariantCulture), float.Parse(array[4], CultureInfo.InvariantCulture), float.Parse(array[5], CultureInfo.InvariantCulture));
    }

    public MultiConnectEffectInfo(MultiConnectEffectInfo other)
        : base(other)
    {
        m_attackerBone = other.m_attackerBone;
        m_bone = other.m_bone;
        m_resourceName = other.m_resourceName;
        m_relativePosition = other.m_relativePosition;
    }
}
