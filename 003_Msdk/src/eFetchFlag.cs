/// <summary>
/// What GameClient.getActivityReward answers for a login-days reward: it returns 1 for a day that
/// has a reward to take, and sets its gift flag to 1 for a day already taken (DailyRewardItemData's
/// recivd, "1 已领取").
/// </summary>
public enum eFetchFlag
{
    Reward_can_fetch_flag = 1,
    Reward_had_fetch_flag = 1,
}
