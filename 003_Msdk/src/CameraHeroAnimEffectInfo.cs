/*
 * Holds an effect that names an animation, with flags for whether it applies to the hero, enemies
 * and bosses. It can be built from values, from an "animation|flag" string, or by copying. The
 * string form sets only the animation name and the hero flag, so the enemy and boss flags stay
 * false.
 */
using UnityEngine;
/// <summary>
/// 英雄相机播放动作
/// </summary>
[System.Serializable]
public class CameraHeroAnimEffectInfo : EffectInfoBase
{
    /// <summary>
    /// 动作名称
    /// </summary>
    public string m_animationName;
    /// <summary>
    /// 对英雄生效
    /// </summary>
    public bool m_positiveHeroEffect;
    /// <summary>
    /// 对怪物生效
    /// </summary>
    public bool m_enemyActive;
    /// <summary>
    /// 对boss生效
    /// </summary>
    public bool m_bossActive;

    /// <summary>
    /// 构造函数
    /// </summary>
    public CameraHeroAnimEffectInfo(double startTime, double endTime, string animationName, bool positiveHeroEffect, bool enemyActive, bool bossActive)
        : base(TGSkillEffectType.CameraHeroAnim, startTime, endTime)
    {
        m_animationName = animationName;
        m_positiveHeroEffect = positiveHeroEffect;
        m_enemyActive = enemyActive;
        m_bossActive = bossActive;
    }

    public CameraHeroAnimEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.CameraHeroAnim, startTime, endTime)
    {
        char[] type = { '|' };
        // At least two '|' fields are needed, because strs[1] is read without a length check.
        string[] strs = para.Split(type);
        m_animationName = strs[0];
        int heroEffection = -1;
        // A non-integer flag is logged. TryParse also resets heroEffection to 0, so the -1 start
        // value never survives.
        if (!int.TryParse(strs[1],out heroEffection))
        {
            EldaRaCore.LogError("Debug  :strs[1]"+strs[1]);
        }
        
        // Only an exact 1 counts as true; for example, "Attack|1" gives true, while "Attack|2" or
        // "Attack|x" gives false.
        m_positiveHeroEffect = heroEffection == 1 ? true : false;
    }

    public CameraHeroAnimEffectInfo(CameraHeroAnimEffectInfo other)
        :base(other)
    {
        m_animationName = other.m_animationName;
        m_positiveHeroEffect = other.m_positiveHeroEffect;
        m_enemyActive = other.m_enemyActive;
        m_bossActive = other.m_bossActive;
    }
}
