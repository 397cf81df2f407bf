/// <summary>
/// Rows of the function windows' table (CommonWindowTipsDataMap) that the PvP screen shows by id:
/// clearing the penalty time. No file numbers it; it follows the schedule's row (EAlertWinType).
/// </summary>
public enum EFunctionUnlockType
{
    PVPSysBlackTime = EAlertWinType.EAWT_ScheduleDialog_ReGetReward + 1,
}
