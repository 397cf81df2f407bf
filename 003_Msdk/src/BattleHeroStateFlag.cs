/// <summary>
/// A hero state's control flag in EBattleHeroStateType's attributes: the player controls the hero
/// (attacks, prepares, casts the team skill) or does not.
/// </summary>
public enum BattleHeroStateFlag
{
    IS_NONE = 0,
    IS_CONTROLLABLE = 1,
}
