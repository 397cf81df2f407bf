/*
 * Spawns a particle prefab attached to a character bone for the span of a timeline entry.
 * StartEffect requests the asset asynchronously. The callback resolves the bone enum to its name
 * and looks that name up in the attach point map. It then instantiates the prefab as a child of
 * the attach point with the configured local offset and rotation, so the particle moves with the
 * bone. EndEffect destroys the instance and sets m_ended, which a later callback checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateRoleContinuesEffect : CreateRoleEffectBase
{
    public GameObject m_hero;                         // 角色
    public CreateRoleContinuesEffectInfo m_effectInfo;    // 状态信息，持续特效参数
    public Dictionary<string, Transform> m_effectAttachPoints;
    public GameObject m_particle;
    private bool m_ended;

    public CreateRoleContinuesEffect(GameObject avatar, Dictionary<string, Transform> effectAttachPoints, CreateRoleEffectInfoBase effectInfo)
        : base(CreateRoleEffectMgr.CreateRoleEffectType.Continuous)
    {
        m_hero = avatar;
        m_effectAttachPoints = effectAttachPoints;

        m_effectInfo = new CreateRoleContinuesEffectInfo((CreateRoleContinuesEffectInfo)effectInfo);

        // Copied times become absolute, e.g. 1.0 to 3.0 created at Time.time 20 run from 21.0 to
        // 23.0.
        m_effectInfo.m_startTime += Time.time;
        m_effectInfo.m_endTime += Time.time;
    }

    /// <summary>
    /// Loading is asynchronous, so m_particle is set in a later callback; if EndEffect runs
    /// before it, the late particle is not created.
    /// </summary>
    public override void StartEffect(double time)
    {
        // Cleared here so a restarted effect is not blocked by an earlier EndEffect.
        m_ended = false;
        // 异步加载
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(m_effectInfo.m_resourceName, AssetType.AT_Effect,delegate(Object _asset, object[] list)
        {
            if (null == _asset)
            {
                EldaRaCore.LogError("Debug : 找不到资源 " + m_effectInfo.m_resourceName);
                return ;
            }

            if (m_ended)
            {
                return;
            }

            GameObject pfObj = _asset as GameObject;

            // Bone values 0 through 24 inclusive are accepted; others are skipped without logging.
            if ((int)m_effectInfo.m_bone >= 0 && (int)m_effectInfo.m_bone <= 24)
            {
                string m_attachPointStr = EffectAttachEnumToStr.GetStrByEnum(m_effectInfo.m_bone);    // 获得挂点信息

                // A name missing from the map, or a null attach point, means no particle is
                // created and nothing is logged.
                if (m_effectAttachPoints.ContainsKey(m_attachPointStr))
                {
                    Transform attachPoint = m_effectAttachPoints[m_attachPointStr];             // 获得挂点位置
                    if (attachPoint != null)
                    {
                        m_particle = (GameObject)MonoBehaviour.Instantiate(pfObj, attachPoint.position, attachPoint.rotation);

                        m_particle.transform.parent = attachPoint;                              // 像预制体添加挂点
                        m_particle.transform.localPosition = m_effectInfo.m_relativePosition;
                        m_particle.transform.localRotation = Quaternion.Euler(m_effectInfo.m_relativeRotation);
                    }
                }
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
            // DestroyImmediate removes the instance during this call rather than at the end of the
            // frame.
            GameObject.DestroyImmediate(m_particle);// 特效生命周期到点后，毁掉实例
        }
        m_particle = null;
    }

    public override CreateRoleEffectInfoBase GetEffectInfo()
    {
        return m_effectInfo;
    }

};
