/// <summary>
/// Byte-sized state of a conquest battle: preparing, fighting or over, with aliases.
/// </summary>
public enum EConquerBattleStatus : byte
{
    EConquerBattleStatus_Prepare,
    EConquerBattleStatus_Battling,
    EConquerBattleStatus_Over,
    // The conquest screens' other names for the three states.
    EConquerBattleStatus_IMMINENT = EConquerBattleStatus_Prepare,
    NotFought = EConquerBattleStatus_Prepare,
    EConquerBattleStatus_FIGHT = EConquerBattleStatus_Battling,
    Fighting = EConquerBattleStatus_Battling,
    EConquerBattleStatus_END = EConquerBattleStatus_Over,
    END = EConquerBattleStatus_Over,
    STATUS_SETTLED = EConquerBattleStatus_Over,
    /// <summary>
    /// OtherWin has the same value as Over, so any check for it also matches every finished battle.
    /// </summary>
    OtherWin = EConquerBattleStatus_Over,
}
