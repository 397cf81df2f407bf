/// <summary>
/// Seven dialog kinds numbered 0 to 6, with Null as zero.
/// </summary>
public enum ActivityShowDialogType
{
    Null,
    BuyCoin,
    BuyEnergy,
    FirstCharge,
    SignIn,
    SignReward,
    FightRank,
}
