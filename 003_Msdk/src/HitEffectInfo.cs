/*
 * Carries nothing beyond the Hit effect type and the start and end times kept by the base class.
 */
using UnityEngine;

/// <summary>
/// 抖动效果
/// </summary>
[System.Serializable]
public class HitEffectInfo : EffectInfoBase 
{
    public HitEffectInfo(double startTime, double endTime)
        : base(TGSkillEffectType.Hit, startTime, endTime)
    {
    }

    public HitEffectInfo(HitEffectInfo other)
        : base(other)
    {
    }
}
