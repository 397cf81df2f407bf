/*
 * Holds the fixed keys for the single-consumption rebate activity: its activity type, the prefab
 * paths for the panel and each row, and the command names.
 */
using static GameClient;

/// <summary>
/// 单笔消费返利 数据管理
/// </summary>
public class CostReturnData
{
    /// <summary>
    /// 单笔消费返利
    /// </summary>
    public const ActivityType ACTIVITY_TYPE = ActivityType.ACTIVITY_SINGLECONSUME;
    public const string PATH_PREFAB_PANEL = "WelfareSys/CostReturn/CostReturnPanel";
    public const string PATH_PREFAB_ITEM = "WelfareSys/CostReturn/CostReturnItem";

    /// <summary>
    /// 消息指令
    /// 向服务器获取
    /// </summary>
    public const string CMD_CS_Info = "singleconsume_reqstat";
    /// <summary>
    /// CMD_CS_Info has the same text that CostReturnItem sends after a claim to request the state
    /// again.
    /// </summary>
    public const string CMD_CS_Award = "singleconsume_reward";
    public const string CMD_SC_Info = "handle_CE_CostReturnInfo";
    public const string CMD_SC_ItemRefresh = "handle_CE_CostReturnItemRefresh";
    public const string CMD_SC_ItemOperate = "handle_CE_CostReturnItemOperate";
}
