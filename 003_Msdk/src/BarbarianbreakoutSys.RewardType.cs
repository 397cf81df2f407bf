public partial class BarbarianbreakoutSys
{
    /// <summary>
    /// The state of a stage's reward box in the barbarian invasion (RewardPreviewItemData.type),
    /// as WantedRewardPanelUI draws it: 0 not reached, 1 to claim, 2 claimed. A won battle's
    /// state (ChildBattleTypes 1 or 2) is its box's state.
    /// </summary>
    public enum RewardType
    {
        LockStage = 0,
        isCanGet = 1,
        GetedAchment = 2,

        PassedStage = isCanGet,
        PassingStage = GetedAchment,
    }
}
