/*
 * Parses daily-discount item rows into DailyDiscountItemData and stores them in a ScriptableObject
 * list after skipping the header row. Each row covers a purchase limit, a VIP level, a discount,
 * old and new prices with their currency types, and a list of reward groups. getDataById returns
 * the first row with the given id, or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class DailyDiscountItemData : LocalDataBase
{
    //该物品每日购买次数
    public int maxBuyTimes;
    //VIP等级
    public int vipLevel;
    //描述替换的 折扣.
    public int discount;
    //原价
    public int oldPrice;
    public ERewardType oldMoneyType;
    //折后价
    public int newPrice;
    public ERewardType newMoneyType;
    public List<PlayerReward> items;

    //当前购买数量
    public int m_curBuyCount;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strings = strData.Split(splitChar);
        id = getInt(strings[0]);
        maxBuyTimes = getInt(strings[1]);
        vipLevel = getInt(strings[2]);
        discount = getInt(strings[3]);
        oldPrice = getInt(strings[4]);
        // Currency names are matched case-insensitively, and unknown names throw.
        oldMoneyType = (ERewardType)Enum.Parse(typeof(ERewardType), strings[5], true);
        // Fields 6 and 9 are not read.
        newPrice = getInt(strings[7]);
        newMoneyType = (ERewardType)Enum.Parse(typeof(ERewardType), strings[8], true);

        items = new List<PlayerReward>();
        //最后一个id  freeGiftId
        for (int i = 10; i < strings.Length - 2; i += 3)
        {
            //reward_type, count, id
            if (string.IsNullOrEmpty(strings[i]))
                continue;
            PlayerReward item = new PlayerReward();
            item.reward_type_ = (byte)Enum.Parse(typeof(ERewardType), strings[i], true);
            item.reward_id_ = getInt(strings[i + 2]);
            item.reward_count_ = getInt(strings[i + 1]);
            items.Add(item);
        }
    }
}

public class DailyDiscountItemsDataMap : ScriptableObject, LocalDataMapBase
{
    public List<DailyDiscountItemData> datas = new List<DailyDiscountItemData>();

    public void SetMapCsv(string[] rows)
    {
        datas.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            DailyDiscountItemData data = new DailyDiscountItemData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }
    }

    public DailyDiscountItemData getDataById(int _id)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == _id)
            {
                return datas[i];
            }
        }
        return null;
    }
}
