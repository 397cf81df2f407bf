/// <summary>
/// Byte sized; the three states are 0, 1 and 2 in order.
/// </summary>
public enum EConquerBattleStatus : byte
{
    EConquerBattleStatus_Prepare,
    EConquerBattleStatus_Battling,
    EConquerBattleStatus_Over
}
