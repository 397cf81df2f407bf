/*
 * Reads carnival-activity configuration, where each FestiCarnivalConfigData row carries a point
 * total, texts, reward tiers and a text index. FestiCarnivalConfigDataMap holds those rows. Its
 * getData picks a row by text index and rewrites that row's point values in place to fit a total
 * supplied by the caller, so every call returns and changes the same shared object.
 * FestiCarnivalItemsData is a plain record type, and FestiCarnivalItemsDataMap only hands out its
 * nested dictionary.
 */
using static GameClient;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class FestiCarnivalConfigData : LocalDataBase
{
    /// <summary>
    /// 任务总数
    /// </summary>
    public float maxPoint;
    /// <summary>
    /// 任务标题
    /// </summary>
    public string title;
    /// <summary>
    /// 任务目标描述
    /// </summary>
    public string description;
    /// <summary>
    /// 领取积分
    /// </summary>
    public List<int> checkPoint;
    /// <summary>
    /// 描述文本设置序号
    /// </summary>
    public int txtIndex;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<PlayerReward> checkItems;

    /// <summary>
    /// Row layout is max point, title, description, then groups of four (checkpoint, reward type
    /// name, count, id), then the text index in the last column. The bound Length - 4 keeps the
    /// last column out of the groups: with 12 columns, i takes 3 and 7, leaving column 11 for
    /// txtIndex.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        // The lists are created only when null, so any entries already in them are kept.
        if (checkItems == null)
            checkItems = new List<PlayerReward>();
        if (checkPoint == null)
            checkPoint = new List<int>();

        string[] datas = strData.Split(splitChar);
        // id is set to 0 for every row; getData finds rows by txtIndex instead.
        id = 0;
        maxPoint = getFloat(datas[0]);
        title = datas[1];
        description = datas[2];
        for (int i = 3; i < datas.Length - 4; i += 4)
        {
            checkPoint.Add(getInt(datas[i]));
            PlayerReward temp = new PlayerReward();
            // The reward type is matched by enum name, ignoring case, and an unknown name makes
            // Enum.Parse throw ArgumentException. In this table the count comes before the id,
            // unlike the chapter, field and gather tables.
            temp.reward_type_ = (byte)(int)Enum.Parse(typeof(GameClient.ERewardType), datas[i + 1], true);
            temp.reward_count_ = getInt(datas[i + 2]);
            temp.reward_id_ = getInt(datas[i + 3]);
            checkItems.Add(temp);
        }

        // Convert.ToInt32 is used here instead of getInt and throws FormatException when the last
        // column is not a number.
        txtIndex = Convert.ToInt32(datas[datas.Length - 1]);//读最后一个
    }


}


public class FestiCarnivalConfigDataMap
{
    [SerializeField]
    private List<FestiCarnivalConfigData> datas = new List<FestiCarnivalConfigData>();
    public FestiCarnivalConfigDataMap()
    {
    }

    public void SetMapCsv(string[] rows)
    {
        datas.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            FestiCarnivalConfigData data = new FestiCarnivalConfigData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }
    }

    /// <summary>
    /// Returns the first row whose txtIndex equals index. Before returning, it sets maxPoint to
    /// totalWeight and spreads the checkpoints evenly using integer division: totalWeight 100 with
    /// three checkpoints gives 33, 66, 100.
    /// </summary>
    public FestiCarnivalConfigData getData(int index,int totalWeight)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].txtIndex == index)
            {
                datas[i].maxPoint = totalWeight;
                for (int j = 0, n = datas[i].checkPoint.Count; j < n; j++)
                {
                    datas[i].checkPoint[j] = totalWeight * (j + 1) / n;
                }
                return datas[i];
            }
        }

        // When no row matches, row 0 is returned with only maxPoint changed; its checkpoints keep
        // their earlier values. An empty list makes datas[0] throw ArgumentOutOfRangeException.
        datas[0].maxPoint = totalWeight;
        return datas[0];
    }

}

[System.Serializable]
public class FestiCarnivalItemsData
{
    public int id;
    //大类型
    public int mainType;
    //子页面图片
    public string MainTypeIcon;
    //大类型标题
    public string mainTypeTitle;
    //小类型
    public int secondType;
    //小类型标题
    public string scecondTypeTitle;
    //活动描述
    public string description;
    //任务目标类型
    public ECarnivalTaskType targetType;
    //完成值或领取后不显示
    public int completeValue;
    //目标值
    public int targetValue;
    //是否显示进度条
    public bool showProgress;
    public List<ELimitSystemType> jumpSys;
    //积分
    public int point=0;
    public List<PlayerReward> items;
    public int startDay;
}


public class FestiCarnivalItemsDataMap
{
    /// <summary>
    /// 第一层key值为显示期数，第二层key值为子页签类型
    /// </summary>
    Dictionary<int, Dictionary<int, List<FestiCarnivalItemsData>>> datas = new Dictionary<int, Dictionary<int, List<FestiCarnivalItemsData>>>();

    public FestiCarnivalItemsDataMap()
    {
    }

    /// <summary>
    /// Returns the stored dictionary itself, so any change a caller makes is seen by everyone who
    /// holds this map.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<FestiCarnivalItemsData>>> getDatas()
    {
        return datas;
    }

}
