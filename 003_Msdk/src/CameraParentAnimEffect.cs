/*
 * Plays a named animation through the camera manager's parent-animation calls for one skill
 * effect: StartEffect starts it, EndEffect stops it, and both do nothing when no camera manager
 * was given.
 */
using UnityEngine;
public class CameraParentAnimEffect : EffectBase
{
    CameraParentAnimEffectInfo m_info;
    TGCameraMgr m_cameraMgr;

    public CameraParentAnimEffect(EffectInfoBase info, double skillStartTime, TGCameraMgr cameraMgr)
        : base(TGSkillEffectType.CameraParentAnim)
    {
        CameraParentAnimEffectInfo zeroInfo = info as CameraParentAnimEffectInfo;
        // The times are shifted on this new object, so the skill start is added without changing
        // the time fields of the info passed in.
        m_info = new CameraParentAnimEffectInfo(zeroInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
        m_cameraMgr = cameraMgr;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        if (m_cameraMgr != null)
        {
            m_cameraMgr.ParentPlayAnimation(m_info.m_animationName);
        }
    }
    public override void UpdateEffect(double time) { }

    public override void EndEffect()
    {
        if (m_cameraMgr != null)
        {
            m_cameraMgr.ParentStopAnimation();
        }
    }
}
