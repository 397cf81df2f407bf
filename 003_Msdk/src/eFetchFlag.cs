/// <summary>
/// The daily sign-in reward states the core reports: getActivityReward returns 1 for a day that has
/// a reward to take, and its gift flag is 1 once that reward was taken (DailyRewardItemData).
/// </summary>
public enum eFetchFlag
{
    Reward_can_fetch_flag = 1,
    Reward_had_fetch_flag = 1,
}
