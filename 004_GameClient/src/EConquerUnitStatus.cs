/// <summary>
/// Default is zero, the value of a fresh unit before any result.
/// </summary>
public enum EConquerUnitStatus : byte
{
    EConquerUnitStatus_Default,
    EConquerUnitStatus_Victory,
    EConquerUnitStatus_Defeat,
    // The conquest screens' other names: the winner goes up (gold chest, momentum_16), the loser
    // down (silver chest, momentum_17).
    EUS_DEFAULT = EConquerUnitStatus_Default,
    CUS_STATUS_NORMAL = EConquerUnitStatus_Default,
    EUS_WIN = EConquerUnitStatus_Victory,
    EConquerUnitStatus_WIN = EConquerUnitStatus_Victory,
    UpperDeck = EConquerUnitStatus_Victory,
    CUS_STATUS_QIANGONG = EConquerUnitStatus_Victory,
    EUS_LOSE = EConquerUnitStatus_Defeat,
    EConquerUnitStatus_LOSE = EConquerUnitStatus_Defeat,
    LowerDeck = EConquerUnitStatus_Defeat,
}
