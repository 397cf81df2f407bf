/// <summary>
/// Result codes of conquest requests, numbered from zero in declaration order, plus two short
/// aliases.
/// </summary>
public enum EConquerErrorCode
{
    /// <summary>
    /// OK is zero, so a default or unset value reads as success.
    /// </summary>
    EConquerErrorCode_OK,
    EConquerErrorCode_System,
    EConquerErrorCode_SystemLimit,
    EConquerErrorCode_IllegalOperator,
    EConquerErrorCode_AlreadyJoined,
    EConquerErrorCode_NotJoined,
    EConquerErrorCode_ConquerorCountLimit,
    EConquerErrorCode_NotJoinStage,
    EConquerErrorCode_InvalidCard,
    EConquerErrorCode_Over,
    EConquerErrorCode_NoBattle,
    EConquerErrorCode_NoRank,
    EConquerErrorCode_Error,
    EConquerErrorCode_AlreadyBet,
    EConquerErrorCode_NotEnoughMoney,
    EConquerErrorCode_CanNotBet,
    EConquerErrorCode_NoHistory,
    EConquerErrorCode_RewardSendOver,
    EConquerErrorCode_NotEnoughExchangeItems,
    EConquerErrorCode_NoMyRank,
    EConquerErrorCode_RoundRewardSended,
    EConquerErrorCode_NoFightHistory,
    EConquerErrorCode_ConquerClosed,
    EConquerErrorCode_BagFull,
    /// <summary>
    /// Aliases take the value of the member they name, so comparing against either one gives the
    /// same result.
    /// </summary>
    ECER_OK = EConquerErrorCode_OK,
    ECER_NOT_ENOUGH = EConquerErrorCode_NotEnoughExchangeItems,    // the tickets an action costs
}
