/*
 * Serializable timeline entry of Flash type. It names the particle resource and the attach point,
 * and gives the local offset and Euler rotation used to place the particle before it is detached
 * from the bone.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateRoleFlashEffectInfo : CreateRoleEffectInfoBase
{
    public EffectAttachPoint m_bone;                // 挂点
    public string            m_resourceName;        // 资源名
    public Vector3           m_relativePosition;    // 相对绑定挂点的偏移
    public Vector3           m_rotation;            // 角度

    public CreateRoleFlashEffectInfo(float startTime, float endTime, EffectAttachPoint bone, string resourceName,
        Vector3 relativePosition, Vector3 rotation) :
        base(CreateRoleEffectMgr.CreateRoleEffectType.Flash, startTime, endTime)
    {
        m_bone = bone;
        m_resourceName = resourceName;
        m_relativePosition = relativePosition;
        m_rotation = rotation;
    }

    /// <summary>
    /// Copies every field and gives the copy a WAITING section.
    /// </summary>
    public CreateRoleFlashEffectInfo(CreateRoleFlashEffectInfo other) :
        base(other as CreateRoleEffectInfoBase)
    {
        m_bone = other.m_bone;
        m_resourceName = other.m_resourceName;
        m_relativePosition = other.m_relativePosition;
        m_rotation = other.m_rotation;
    }

}
