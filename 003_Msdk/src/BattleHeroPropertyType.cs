/// <summary>
/// Each attribute gives the allowed range, in the attribute's two arguments, for the property.
/// </summary>
public enum BattleHeroPropertyType
{
    /// <summary>
    /// angry_ is limited to 0..10000; the others allow up to int.MaxValue.
    /// </summary>
    [BattleHeroProperty(0, 10000)]
    angry_,

    [BattleHeroProperty(0, int.MaxValue)]
    hp_,

    [BattleHeroProperty(0, int.MaxValue)]
    hp_max_,

    [BattleHeroProperty(0, int.MaxValue)]
    control_flag_,

    [BattleHeroProperty(0, int.MaxValue)]
    army_type_,

    [BattleHeroProperty(0, int.MaxValue)]
    level_,

    /// <summary>
    /// COUNT equals the number of properties (6) and can size arrays.
    /// </summary>
    COUNT
}
