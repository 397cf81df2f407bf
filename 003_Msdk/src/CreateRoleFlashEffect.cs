/*
 * Spawns a particle prefab at a character bone when its timeline entry starts and leaves it in
 * place in the world. StartEffect loads the asset asynchronously. The callback positions the
 * instance with the attach point's transform plus the configured local offset and rotation. It
 * then detaches the instance, so later bone motion does not move it. EndEffect destroys the
 * instance and sets m_ended, which makes a callback arriving afterwards do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateRoleFlashEffect : CreateRoleEffectBase
{
    public GameObject m_hero;                  // 角色
    public CreateRoleFlashEffectInfo m_effectInfo;
    public Dictionary<string, Transform> m_effectAttachPoints;
    public GameObject m_particle;
    private bool m_ended;

    public CreateRoleFlashEffect(GameObject avatar, Dictionary<string, Transform> effectAttachPoints, CreateRoleEffectInfoBase effectInfo)
        : base(CreateRoleEffectMgr.CreateRoleEffectType.Flash)
    {
        m_hero = avatar;
        m_effectAttachPoints = effectAttachPoints;
        m_effectInfo = new CreateRoleFlashEffectInfo((CreateRoleFlashEffectInfo)effectInfo);
        // Times become absolute, e.g. 0 to 1.5 created at Time.time 5 runs from 5.0 to 6.5.
        m_effectInfo.m_startTime += Time.time;
        m_effectInfo.m_endTime += Time.time;

        m_particle = null;
    }

    /// <summary>
    /// Loading is asynchronous, so m_particle is set in a later callback; if EndEffect runs
    /// before it, the late particle is not created.
    /// </summary>
    public override void StartEffect(double time)
    {
        // Reset on each start so an earlier EndEffect does not suppress this load.
        m_ended = false;
        // 异步加载
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(m_effectInfo.m_resourceName, AssetType.AT_Effect, delegate(Object _asset, object[] list)
        {
            if (null == _asset)
            {
                EldaRaCore.LogError("Debug : 找不到资源 " + m_effectInfo.m_resourceName);
                return;
            }

            if (m_ended)
            {
                return;
            }

            GameObject pfObj = _asset as GameObject;

            // Bone values 0 through 23 are accepted; anything else is logged as out of range.
            if ((int)m_effectInfo.m_bone >= 0 && (int)m_effectInfo.m_bone < 24)
            {
                string m_attachPointStr = EffectAttachEnumToStr.GetStrByEnum(m_effectInfo.m_bone);    // 获得挂点信息

                if (m_effectAttachPoints.ContainsKey(m_attachPointStr))
                {
                    Transform attachPoint = m_effectAttachPoints[m_attachPointStr];             // 获得挂点位置
                    if (attachPoint != null)
                    {
                        m_particle = (GameObject)MonoBehaviour.Instantiate(pfObj, attachPoint.position, attachPoint.rotation);
                        m_particle.transform.parent = attachPoint;                              // 像预制体添加挂点
                        m_particle.transform.localPosition = m_effectInfo.m_relativePosition;   // 设置预制体相对挂点的位置

                        m_particle.transform.localRotation = Quaternion.Euler(m_effectInfo.m_rotation); // 设置朝向

                        // 解决角向上的问题
                        Vector3 worldPos = m_particle.transform.position;
                        Quaternion worldRot = m_particle.transform.rotation;
                        m_particle.transform.parent = null;
                        m_particle.transform.position = worldPos;
                        m_particle.transform.rotation = worldRot;
                    }
                }
            }
            else
            {
                EldaRaCore.LogError("m_effectInfo.m_bone>EffectAttachPoint.COUNT");
            }

        }, new object[0]);
    }

    public override void UpdateEffect(double time)
    {

    }

    public override void EndEffect()
    {
        m_ended = true;
        if (m_particle != null)
        {
            // DestroyImmediate removes the instance during this call, not at the end of the frame.
            GameObject.DestroyImmediate(m_particle);// 特效生命周期到点后，毁掉实例
        }
        m_particle = null;
    }

    public override CreateRoleEffectInfoBase GetEffectInfo()
    {
        return m_effectInfo;
    }

};
