/// <summary>
/// Values run from Back = 0; the last two were appended at the end.
/// </summary>
public enum ScheduleDialogEventType
{
    Back = 0,
    TaskDetail,
    CloseDetail,
    DailyTaskToggle,
    TimeLimitToggle,
    SoonToggle,
    GetRewardClick,
    GoToClick,
    GiftClick,
    GetAll,//领取所有的任务
    ReGetRewardClick,//重复领取奖励
    Close = Back,      // ScheduleDialog's name for the back button
}
