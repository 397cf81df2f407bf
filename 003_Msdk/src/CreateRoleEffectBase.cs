using UnityEngine;

/// <summary>
/// A runtime create-role effect; the manager calls StartEffect once, UpdateEffect while it runs,
/// and EndEffect once.
/// </summary>
public abstract class CreateRoleEffectBase
{
    public CreateRoleEffectMgr.CreateRoleEffectType m_effectType;

    public CreateRoleEffectBase(CreateRoleEffectMgr.CreateRoleEffectType type)
    {
        m_effectType = type;
    }

    /// <summary>
    /// 开始
    /// </summary>
    public abstract void StartEffect(double time);

    /// <summary>
    /// 更新
    /// </summary>
    public abstract void UpdateEffect(double time);

    /// <summary>
    /// 结束
    /// </summary>
    public abstract void EndEffect();

    /// <summary>
    /// 获得信息
    /// </summary>
    public abstract CreateRoleEffectInfoBase GetEffectInfo();
}
