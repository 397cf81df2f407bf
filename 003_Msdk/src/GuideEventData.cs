using System;
/// <summary>
/// 引导事件数据
/// </summary>
public class GuideEventData
{
    /// <summary>
    /// 来自哪个系统
    /// </summary>
    public ESubSys SysType;

    /// <summary>
    /// 引导类型
    /// </summary>
    public EGuideState Type;
}
