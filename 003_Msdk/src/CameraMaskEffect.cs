/*
 * Shows a camera mask for the span of a skill effect. The info's times are shifted onto the skill
 * timeline. StartEffect asks the camera manager to start the mask resource named in the info,
 * EndEffect stops it, and nothing changes per frame.
 */
using UnityEngine;

public class CameraMaskEffect : EffectBase
{
    private CameraMaskEffectInfo m_info;
    private TGCameraMgr m_cameraMgr;

    public CameraMaskEffect(EffectInfoBase info, double skillStartTime, TGCameraMgr cameraMgr):base(TGSkillEffectType.CameraMask)
    {
        CameraMaskEffectInfo cameraMaskInfo = (CameraMaskEffectInfo)info;
        m_info = new CameraMaskEffectInfo(cameraMaskInfo);
        m_cameraMgr = cameraMgr;

        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;

    }

    public override void StartEffect(double time)
    {
        m_cameraMgr.StartMask(m_info.m_resourceName);
    }

    public override void UpdateEffect(double time)
    {
    
    }

    public override void EndEffect()
    {
        m_cameraMgr.StopMask();
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }
}
