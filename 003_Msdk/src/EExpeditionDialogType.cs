/// <summary>
/// Ten int-backed dialog kinds, None 0 through StarReward 9.
/// </summary>
public enum EExpeditionDialogType : int
{
    None,
    LevelPick,
    SkillPick,
    LevelRewardInMopUp,
    BoxRewardInMopUp,
    SkillPickInMopUp,
    PayBoxInMopUp,
    FreeBox,
    PayBox,
    StarReward
}
