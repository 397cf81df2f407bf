using ProtoObject;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button kinds reported by the barbarian breakout screen.
/// </summary>
public enum BarbarianbreakoutBtnType
{
    Back,//返回
    Memberplan,//成员部署
    Rank, //排行榜
    Reward, //领取奖励
    Report, //查询战报
    Preview, //预览
    Refresh, //刷新
    left,
    Right,
    Rule  //规则
}
