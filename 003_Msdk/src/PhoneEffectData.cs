/// <summary>
/// 移动平台效果设置数据
/// </summary>
public struct PhoneEffectData
{
    // 角色效果等级
    public int RoleEffectLevel;
    // 上阵武将个数上限值
    public int PlayerNum;
    // 是否启用粒子特效
    public bool ParticleEffect;
}
