/// <summary>
/// None is 255 at the byte ceiling, apart from the tab values 0-2.
/// </summary>
public enum ScheduleDialogType : byte
{
    DailyTask = 0,//每日任务
    TimeLimit,//限时礼包
    Soon,//即将开启
    None = 255,
}
