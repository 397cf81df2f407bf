/// <summary>
/// Rows of the function windows' table (CommonWindowTipsDataMap) that the schedule shows by id:
/// reclaiming a missed stamina reward. No file numbers it; it follows the highest row that the
/// other callers name (16).
/// </summary>
public enum EAlertWinType
{
    EAWT_ScheduleDialog_ReGetReward = 17,
}
