/// <summary>
/// Result codes of equipment actions such as strengthening, breaking and awakening.
/// </summary>
public enum EEquipErrorCode
{
    /// <summary>
    /// OK is zero; every other value is a failure reason, numbered in declaration order, so adding
    /// one in the middle shifts later values.
    /// </summary>
    EEquipErrorCode_OK,
    EEquipErrorCode_NoEquip,
    EEquipErrorCode_InvalidEquip,
    EEquipErrorCode_LevelFull,
    EEquipErrorCode_StarFull,
    EEquipErrorCode_EquipConf,
    EEquipErrorCode_StrengthenConf,
    EEquipErrorCode_StrengthenBreakConf,
    EEquipErrorCode_StrengthenFlag,
    EEquipErrorCode_LeaderLevelLimit,
    EEquipErrorCode_NeedStrengthenBreak,
    EEquipErrorCode_CannotStrengthenBreak,
    EEquipErrorCode_StrengthenExpConf,
    EEquipErrorCode_LackCoin,
    EEquipErrorCode_LackCredit,
    EEquipErrorCode_LackRiskCoin,
    EEquipErrorCode_LackItem,
    EEquipErrorCode_ItemConf,
    EEquipErrorCode_InvalidExpItem,
    EEquipErrorCode_AwakenConf,
    EEquipErrorCode_NoExpToAdd,
    EEquipErrorCode_NoAwakening,
    EEquipErrorCode_WaitPay,
    EEquipErrorCode_PayFailed,
    EEquipErrorCode_LackMoney,
    EEquipErrorCode_LimitSystem,
    EEquipErrorCode_CardLevelLimit
}
