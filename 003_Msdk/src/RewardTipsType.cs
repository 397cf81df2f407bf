/// <summary>
/// The title FieldSys asks ShowRewardBattleWinPanel for (its titleType): 0 the normal win, 1 the
/// rob win, 2 the first win; the others show no title.
/// </summary>
public enum RewardTipsType : byte
{
    NO_TASK = 0,
    CATCH_OTHER = 1,
    CHALLENGE = 3,
    HARM = 4,
}
