/// <summary>
/// Numbered states run 0 to 11. Most carry a BattleHeroStateProperty with a name string, 1f and a
/// flag: IS_CONTROLLABLE on ATTACK, PREPARE and TEAM_SKILL, and IS_NONE elsewhere. DEAD, InField
/// and LeaveField carry none, and the last two follow implicitly as 10 and 11.
/// </summary>
public enum EBattleHeroStateType
{
    [BattleHeroStateProperty("RunIn", 1f, BattleHeroStateFlag.IS_NONE)]
    RUN_IN = 0,

    [BattleHeroStateProperty("idle", 1f, BattleHeroStateFlag.IS_NONE)]
    IDLE = 1,

    [BattleHeroStateProperty("attack", 1f, BattleHeroStateFlag.IS_CONTROLLABLE)]
    ATTACK = 2,

    [BattleHeroStateProperty("be_attacked", 1f, BattleHeroStateFlag.IS_NONE)]
    BE_ATTACKED = 3,

    [BattleHeroStateProperty("move_left", 1f, BattleHeroStateFlag.IS_NONE)]
    MOVE_FORWARD = 4,

    [BattleHeroStateProperty("move_right", 1f, BattleHeroStateFlag.IS_NONE)]
    MOVE_BACK = 5,

    DEAD = 6,

    [BattleHeroStateProperty("Celebrate1", 1f, BattleHeroStateFlag.IS_NONE)]
    CELEBRATE = 7,

    [BattleHeroStateProperty("Prepare01", 1f, BattleHeroStateFlag.IS_CONTROLLABLE)]
    PREPARE = 8,

    [BattleHeroStateProperty("skill", 1f, BattleHeroStateFlag.IS_CONTROLLABLE)]
    TEAM_SKILL = 9,
    InField,
    LeaveField,
}
