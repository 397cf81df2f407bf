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

    [BattleHeroProperty(0, int.MaxValue)]
    speed_,

    /// <summary>
    /// The shield's cap: BattleHeroProperty's table stops before it, FieldSys reads it with the
    /// others up to MAXCOUNT.
    /// </summary>
    [BattleHeroProperty(0, int.MaxValue)]
    shield_max,

    /// <summary>
    /// COUNT equals the number of properties (8) and can size arrays; MAXCOUNT is FieldSys's name for it.
    /// </summary>
    COUNT,
    MAXCOUNT = COUNT
}
