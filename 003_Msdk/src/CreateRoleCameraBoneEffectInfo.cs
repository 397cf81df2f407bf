/*
 * Serializable timeline entry of BoneCamera type carrying the field of view applied when the
 * camera attaches to the bone. The copy constructor duplicates it with a fresh WAITING section.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateRoleCameraBoneEffectInfo : CreateRoleEffectInfoBase
{
    public float m_fov;               // FOV

    public CreateRoleCameraBoneEffectInfo(float startTime, float endTime,float fov) :
        base(CreateRoleEffectMgr.CreateRoleEffectType.BoneCamera, startTime, endTime)
    {
        m_fov = fov;
    }

    public CreateRoleCameraBoneEffectInfo(CreateRoleCameraBoneEffectInfo other) :
        base(other as CreateRoleEffectInfoBase)
    {
        m_fov = other.m_fov;
    }

}
