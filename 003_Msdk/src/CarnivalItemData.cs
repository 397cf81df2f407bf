/*
 * Declares the serializable record for one carnival task, covering main and second type grouping,
 * target type, progress values, jump systems, points, rewards and a start day. The map holds these
 * records in a dictionary nested two levels deep. getDatas returns that live dictionary rather
 * than a copy, so changes made through it show up in the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class CarnivalItemsData
{
    public int id;
    public int mainType;
    public string MainTypeIcon;
    public string mainTypeTitle;
    
    public int secondType;
    public string scecondTypeTitle;
    
    //一大一小两个标签
    public string description;
    public ECarnivalTaskType targetType;
    public int completeValue;
    public int targetValue;
    public bool showProgress;
    //跳转系统
    public List<ELimitSystemType> jumpSys;

    //积分
    public int point;

    public List<PlayerReward> items;
    //展示开始日
    public int startDay;
}


public class CarnivalItemsDataMap
{
    private Dictionary<int, Dictionary<int, List<CarnivalItemsData>>> datas = new Dictionary<int, Dictionary<int, List<CarnivalItemsData>>>();

    public Dictionary<int, Dictionary<int, List<CarnivalItemsData>>> getDatas()
    {
        return datas;
    }
}
