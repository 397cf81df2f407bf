/*
 * Common contract that EffectMgr drives: start once, update per tick, end; the type is fixed at
 * construction.
 */
using UnityEngine;

public abstract class EffectBase
{
    public TGSkillEffectType m_type;

    public EffectBase(TGSkillEffectType type) { m_type = type; }

    public abstract void StartEffect(double time);
    public abstract void UpdateEffect(double time);
    public abstract void EndEffect();
    public abstract EffectInfoBase GetEffectInfo();
}
