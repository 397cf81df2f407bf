/*
 * Plays a named camera animation for one skill effect: the constructor copies the template and
 * makes its times absolute, StartEffect plays the animation, EndEffect stops it, and both do
 * nothing when the camera manager is null.
 */
using UnityEngine;
public class CameraAnimationEffect : EffectBase
{
    CameraAnimationEffectInfo m_info;
    TGCameraMgr m_cameraMgr;
    public CameraAnimationEffect(EffectInfoBase info, double skillStartTime, TGCameraMgr cameraMgr)
        : base(TGSkillEffectType.CameraAnimation)
    {
        CameraAnimationEffectInfo zeroInfo = info as CameraAnimationEffectInfo;
        m_info = new CameraAnimationEffectInfo(zeroInfo);
        // Template times are relative to the skill, so a start of 0.2 becomes 10.2 for a skill
        // starting at 10.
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
        if(m_cameraMgr != null)
        {
            m_cameraMgr.PlayAnimation(m_info.m_animationName);
        }
    }
    public override void UpdateEffect(double time) { }

    public override void EndEffect() 
    {
        if (m_cameraMgr != null)
        {
            m_cameraMgr.StopAnimation();
        }
    }
}
