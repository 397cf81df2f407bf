using static GameClient;
using System.Collections.Generic;

/// <summary>
/// Chooses which player level is shown beside a pack item; the numeric values are stored in data,
/// so existing numbers must stay stable.
/// </summary>
public enum ERegressPackItemType
{
    None = 0,                      //默认，不需要任何显示
    Level = 1,                     //显示角色等级
    JewelLevel = 2,                //显示翅膀异兽天赋等
    EnchantLevel = 3,              //显示装备附魔等级
    VipLevel = 4,                  //显示VIP等级
    ShenqiLevel = 5,               //显示神器等级
    LegacyLevel = 6,               //显示天赋等级
    EnchantAddLevel = 7,           //显示装备强化等级
    EnhanceForge = 8,              //显示装备锻造等级
    GodWeapon = 9,                 //显示神像天赋等级
    LegendEquip = 10,              //显示传奇装备等级
    WingLevel = 11,                //显示天使之翼等级
    EnchantAdd = 12,               //显示高级强化等级
    RoleGem = 13,                  //展示角色宝石等级
    MountLevel = 14,               // 坐骑
}

[System.Serializable]
public class RegressPackItemsData
{
    public int id;                                  //id
    public int mainType;                            //一级条件
    public string MainTypeIcon;                     //一级条件图片
    public string mainTypeTitle;                    //一级菜单显示标题
    public int secondType;                          //二级条件
    public string scecondTypeTitle;                 //二级类别显示标题
    public string description;                      //条件描述
    public ECarnivalTaskType targetType;            //完成条件类型
    public int completeValue;                       //完成条件的目标值
    public int targetValue;                         //任务目标值
    public bool showProgress;                       //是否显示进度
    public List<ELimitSystemType> jumpSys;          //跳转系统
    public int point;                               //获得积分
    public List<PlayerReward> items;                //领取的奖励
    public int startDay;                            //开始领取的时间
    public ERegressPackItemType showType;           //显示类型
    public int isDaily;                             //每日任务标识
    public int isDailyDone;                         //每日任务是否完成
}
