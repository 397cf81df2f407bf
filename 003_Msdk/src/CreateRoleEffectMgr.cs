/*
 * Runs the character creation effect timeline. SetSkillEffect builds one runtime effect per entry
 * through the factory and keys it by that effect's own copied info. Update moves each entry
 * through start, update and end by comparing the given time with the entry's absolute start and
 * end. CeateRoleAnimEnd ends and forgets everything still registered. The info list drives the
 * loop, while the dictionary maps info to effect and shrinks as effects end.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateRoleEffectMgr
{
    /// <summary>
    /// 创角界面特效类型
    /// </summary>
    public enum CreateRoleEffectType : byte
    {
        Flash       = 0,        // 闪光
        Continuous = 1,         // 持续特效
        BoneCamera  = 2,        // 骨骼镜头动画
        Audio = 3,              // 声音
        MaxType = byte.MaxValue,
    }

    List<CreateRoleEffectInfoBase>                  m_unFinishedEffects;        // 所有效果
    List<CreateRoleEffectInfoBase>                  m_finishedEffects;          // 已完成的特效（无法在遍历中删除，只能用缓存做删除）
    Dictionary<CreateRoleEffectInfoBase, CreateRoleEffectBase> m_effects;       // 所有特效生成器

    CreateRoleEffectFactory                        m_effectFactory;            // 特效生成工厂

    public CreateRoleEffectMgr()
    {
        m_unFinishedEffects = new List<CreateRoleEffectInfoBase>();
        m_finishedEffects = new List<CreateRoleEffectInfoBase>();
        m_effects = new Dictionary<CreateRoleEffectInfoBase, CreateRoleEffectBase>();

        m_effectFactory = new CreateRoleEffectFactory();
    }

    /// <summary>
    /// 生成特效
    /// </summary>
    public void SetSkillEffect(List<CreateRoleEffectInfoBase> effectInfoList, GameObject avatar, Dictionary<string, Transform> m_effectAttachPoints, Camera camera)
    {
        for (int ct = 0; ct < effectInfoList.Count; ++ct)
        {
            CreateRoleEffectBase effect = m_effectFactory.CreateEffect(effectInfoList[ct], avatar, m_effectAttachPoints,camera);

            if (null != effect)
            {
                CreateRoleEffectInfoBase effectInfo = effect.GetEffectInfo();
                effectInfo.SetSection(EffectSection.WAITING);

                // Keys are the per-effect copies, so the same input entry listed twice still
                // yields two distinct keys.
                m_effects.Add(effectInfo, effect);
                m_unFinishedEffects.Add(effectInfo);
            }
        }
    }

    /// <summary>
    /// 创角动画结束,用于销毁相机等因为动画拉伸不会销毁的特效
    /// </summary>
    public void CeateRoleAnimEnd()
    {
        foreach (KeyValuePair<CreateRoleEffectInfoBase, CreateRoleEffectBase> effect in m_effects)
        {
            // Ends every effect still registered, including ones that never started.
            m_effects[effect.Key].EndEffect();
        }
        m_effects.Clear();
        m_unFinishedEffects.Clear();
        m_finishedEffects.Clear();
    }
    
    /// <summary>
    /// 更新状态效果
    /// </summary>
    public void Update(double time)
    {
        // 更新状态效果
        for (int ct = 0; ct < m_unFinishedEffects.Count; ++ct)
        {
            CreateRoleEffectInfoBase effectInfo = m_unFinishedEffects[ct];

            // Ending is checked first. With start 1 and end 2, time 0.5 does nothing, 1.5 starts
            // the effect, 1.8 updates it, and 2.1 ends it.
            if (time > effectInfo.m_endTime && effectInfo.GetSection() == EffectSection.RUNNING)
            {
                if (m_effects.ContainsKey(effectInfo))
                {
                    m_effects[effectInfo].EndEffect();
                    m_effects.Remove(effectInfo);
                }
                
                m_finishedEffects.Add(effectInfo);
            }
            else if (time > effectInfo.m_startTime && effectInfo.GetSection() == EffectSection.WAITING)
            {
                effectInfo.SetSection(EffectSection.RUNNING);
                if (m_effects.ContainsKey(effectInfo))
                {
                    m_effects[effectInfo].StartEffect(time);
                }
            }
            else if (effectInfo.m_startTime < time && time < effectInfo.m_endTime)
            {
                effectInfo.SetSection(EffectSection.RUNNING);
                if (m_effects.ContainsKey(effectInfo))
                {
                    m_effects[effectInfo].UpdateEffect(time);
                }

            }
        }
        
        // 删除已经结束的
        for (int ct = 0; ct < m_finishedEffects.Count; ++ct)
        {
            m_unFinishedEffects.Remove(m_finishedEffects[ct]);
        }
        m_finishedEffects.Clear();
    }
}
