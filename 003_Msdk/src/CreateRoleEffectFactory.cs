/*
 * Turns a timeline entry into its runtime effect by switching on the entry's type. Each created
 * effect copies the entry, so the caller's list keeps its original times.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateRoleEffectFactory
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public CreateRoleEffectFactory ( )
    {

    }

    /// <summary>
    /// 卸载工厂
    /// </summary>
    public void Uninitiate ( )
    {

    }

    /// <summary>
    /// 创建对象
    /// </summary>
    public CreateRoleEffectBase CreateEffect(CreateRoleEffectInfoBase effectInfo, GameObject avatar, Dictionary<string, Transform> m_effectAttachPoints, Camera camera)
    {
        CreateRoleEffectBase createEffect = null;
        
        // Flash and Continuous get the avatar and attach points, BoneCamera also gets the camera,
        // and Audio gets only the avatar. MaxType or any other value returns null, which the
        // manager skips.
        switch (effectInfo.m_effectType)
        {
        case CreateRoleEffectMgr.CreateRoleEffectType.Flash:
            createEffect = new CreateRoleFlashEffect(avatar, m_effectAttachPoints, effectInfo);
            break;
        case CreateRoleEffectMgr.CreateRoleEffectType.Continuous:
            createEffect = new CreateRoleContinuesEffect(avatar, m_effectAttachPoints, effectInfo);
            break;
        case CreateRoleEffectMgr.CreateRoleEffectType.BoneCamera:
                createEffect = new CreateRoleCameraBoneEffect(avatar,m_effectAttachPoints, effectInfo,camera);
            break;
        case CreateRoleEffectMgr.CreateRoleEffectType.Audio:
            createEffect = new CreateAduioEffect(avatar, effectInfo);
            break;
        default:
            break;
        }
        return createEffect;
    }
}
