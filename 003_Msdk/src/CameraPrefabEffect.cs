/*
 * Spawns a prefab from the factory and pins it to the camera at a relative position and rotation
 * while the effect runs. StartEffect obtains the object and attaches it. EndEffect first detaches
 * it from the camera and then returns it to the factory to be destroyed.
 */
using UnityEngine;

public class CameraPrefabEffect : EffectBase
{
    private CameraPrefabEffectInfo m_info;
    
    private GameObject m_gameObj;

    private TGCameraMgr m_cameraMgr;
    private PrefabEffectFactory m_factory;

    public CameraPrefabEffect(EffectInfoBase info, double skillStartTime, TGCameraMgr cameraMgr, PrefabEffectFactory factory)
        : base(TGSkillEffectType.CameraPrefab)
    {
        CameraPrefabEffectInfo cameraPrefabInfo = (CameraPrefabEffectInfo)info;
        m_info = new CameraPrefabEffectInfo(cameraPrefabInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
        m_cameraMgr = cameraMgr;
        m_factory = factory;
    }

    public override void StartEffect(double time)
    {
        m_gameObj = m_factory.GetPrefabEffect(m_info.m_resourceName);

        // If the prefab is null, nothing is attached, and EndEffect later does nothing, so a
        // missing resource leaves no cleanup.
        if (m_gameObj != null)
        {
            m_cameraMgr.AttackToCamera(m_gameObj, m_info.m_relativePosition, m_info.m_relativeRotation);
        }
    }

    public override void UpdateEffect(double time)
    {

    }

    public override void EndEffect()
    {
        if (m_gameObj != null)
        {
            m_cameraMgr.DetachFromCamera(m_gameObj);
            m_factory.DestroyPrefabEffect(m_gameObj);
        }
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }
}
