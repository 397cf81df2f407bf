/*
 * Static lookup tables and text templates for the farm screens: button captions and scene keys by
 * integer id, plus the title strings and format templates for farm record messages.
 */
using System.Collections.Generic;

/// <summary>
/// 专用于FarmSys的预设类.里面包括各种FarmSys界面用的问题
/// 也包括场景内的配置
/// </summary>

public class FarmSysPredefine
{    
    /// <summary>
    /// Keys are not consecutive (1, 5, 4), so look captions up by key and never by position.
    /// </summary>
    public static Dictionary<int, string> BtnText = new Dictionary<int, string>
    {
        { 1, "种 植" },
        { 5, "铲 除" },
        { 4, "收 获" },
    };

    public static Dictionary<int, string> SceneTips = new Dictionary<int, string>
    {
        { 1, "farm" },
        { 2, "wishingtree" },
        { 3, "fishing" },
    };

    // 信推送文本
    public static readonly string StealRecords = "{0}来到你的农场偷走了{1}{2}";
    public static readonly string FertilizeRecords = "{0}来到农场给你的作物喂了一包肥料";

    public static readonly string StealRecordTitle = "偷菜记录";
    public static readonly string FertilizeRecordTitle = "施肥记录";
    public static readonly string WishingRecordTitle = "许愿记录";
}
