/// <summary>
/// Count is 7 and equals the number of effect kinds before it.
/// </summary>
public enum TGStateEffectType
{ 
    Prefab = 0,//粒子类型
    ColorChange,//颜色变化类的
    FloatChange,//float变化类型
    Scale,//缩放类型
    LayerWeight,
    IdleState,//激活状态的
	AnimatorEnable,//禁用animator
    Count,
}
