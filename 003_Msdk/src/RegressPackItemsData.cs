/*
 * Holds one pack task entry: the two-level category it is listed under with its icon and titles,
 * its completion condition type and values, jump targets, points, reward items, start day, display
 * type and daily flags. It has no parsing code of its own and is plain serializable data.
 */
using static GameClient;
using System.Collections.Generic;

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
