/*
 * Serializable timeline entry of Continuous type describing a particle that stays attached to a
 * bone. It holds the attach point, the resource, and the local offset and Euler rotation relative
 * to that point.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateRoleContinuesEffectInfo : CreateRoleEffectInfoBase
{
    public EffectAttachPoint        m_bone;                 // 绑定点
    public string                   m_resourceName;         // 资源名填placehold 如果是一个AboveHeadEffect
    /// <summary>
    /// Both offsets default to zero, so the particle sits exactly on the attach point unless they
    /// are set.
    /// </summary>
    public Vector3                  m_relativePosition = Vector3.zero;  //相对绑定点的位置
    public Vector3                  m_relativeRotation = Vector3.zero;  //相对绑定点的朝向

    public CreateRoleContinuesEffectInfo(float startTime, float endTime,
        string resourceName, EffectAttachPoint bone,
        Vector3 relativePos, Vector3 relativeRot) :
        base(CreateRoleEffectMgr.CreateRoleEffectType.Continuous, startTime, endTime)
    {
        m_bone = bone;
        m_resourceName = resourceName;
        m_relativePosition = relativePos;
        m_relativeRotation = relativeRot;
    }

    /// <summary>
    /// Copies every field; the base copy resets the section to WAITING.
    /// </summary>
    public CreateRoleContinuesEffectInfo(CreateRoleContinuesEffectInfo other) :
        base(other as CreateRoleEffectInfoBase)
    {
        m_bone = other.m_bone;
        m_resourceName = other.m_resourceName;
        m_relativePosition = other.m_relativePosition;
        m_relativeRotation = other.m_relativeRotation;
    }
}
