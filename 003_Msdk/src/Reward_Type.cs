/// <summary>
/// The donation screen's kinds: what a donation gives (PlayerReward.reward_type_: the family's
/// coin and stone, the player's contribution and prayer coin) and what it costs
/// (getPlayerBuyCurrencyCost's type: the coin, diamond and supreme donations).
/// </summary>
public enum Reward_Type
{
    REWARD_TYPE_COIN = GameClient.ERewardType.ERewardType_FamilyCoin,
    REWARD_TYPE_STONE = GameClient.ERewardType.ERewardType_Stone,
    REWARD_TYPE_CONTRIBUTE = GameClient.ERewardType.ERewardType_FamilyContr,
    REWARD_TYPE_PRAY_COIN = GameClient.ERewardType.ERewardType_FamilyPrayCoin,

    REWARD_TYPE_DONATE_COIN_INDEX = GameClient.EBuyCurrencyType.BCT_LEVY,
    REWARD_TYPE_DONATE_DIAMOND_INDEX = GameClient.EBuyCurrencyType.BCT_HETI,
    REWARD_TYPE_DONATE_EXTREME_DIAMOND_INDEX,
}
