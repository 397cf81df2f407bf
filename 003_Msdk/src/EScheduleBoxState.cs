/// <summary>
/// Six byte box states, CanGetReward 0 through Complete 5.
/// </summary>
public enum EScheduleBoxState : byte
{
    CanGetReward,
    ReGetReward,
    ChangeSys,
    Soon,
    Default,
    Complete
}
