/*
 * Holds the constants and table rows for the VipDay welfare activity. The constants are the prefab
 * paths plus the command strings sent to and received from the server. VipDayItemData rows are
 * parsed from comma-separated text by VipDayItemDataMap. SetMapCsv turns each data row into one
 * item through initWithStr, and getDataById finds items by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;


/// <summary>
/// 周卡送好礼活动数据和处理
/// </summary>
public class VipDayData
{
    //活动类型
	public const ActivityType ACTIVITY_TYPE = ActivityType.VipDay;
	public const string PATH_PREFAB_PANEL = "WelfareSys/VipDay/VipDayPanel";
	public const string PATH_PREFAB_ITEM = "WelfareSys/VipDay/VipDayItem";

    //GM命令
	public const string CMD_CS_Info = "dailyvip_reqstat";//请求活动状态
	public const string CMD_CS_Award = "dailyvip_reward";//领取

	public const string CMD_SC_Info = "handle_CE_VipDayInfo";//活动状态
	public const string CMD_SC_ItemRefresh = "handle_CE_VipDayItemRefresh";//活动条目状态
	public const string CMD_SC_ItemOperate = "handle_CE_VipDayItemOperate";//活动条目操作
}

//活动条目数据
[System.Serializable]
public class VipDayItemData : LocalDataBase
{
	public int State;//状态，
    public int Num;//当前完成值，用于界面显示，即在活动数据上根据state计算
	public string Desc;//条目描述
	public int NumMax;//条目完成值
    
    public List<ELimitSystemType> JumpSys;//跳转系统
	/// <summary>
	/// 领取的物品列表
	/// </summary>
    public List<PlayerReward> AwardList = new List<PlayerReward>();

	/// <summary>
	/// Parses one row by fixed column: 0 is the id, 3 the completion target, 5 the description, and
	/// 7 the '#'-separated jump system names. Reward triplets of type, id and count start at
	/// columns 9, 12, 15, 18 and 21. A row with fewer than 24 fields is left unparsed and keeps its
	/// default values.
	/// </summary>
	public override void initWithStr(string strData, char splitChar = ',')
	{
		const int iIdxId = 0;
		const int iIdxValueMax = 3;
		const int iIdxDesc = 5;
        const int iIdxJumpSys = 7;

        const int iIdxAwardStart = 9;
		const int iIdxAwardEnd = 23;
		const int iArgLen = 3;

        String[] splitArray = strData.Split(splitChar);
        if (splitArray.Length <= iIdxAwardEnd)
            return;

        id = getInt(splitArray[iIdxId]);
		// int.Parse throws on a non-numeric target.
		NumMax = int.Parse(splitArray[iIdxValueMax]);
		Desc = splitArray[iIdxDesc];

        JumpSys = new List<ELimitSystemType>();
        if (!string.IsNullOrEmpty(splitArray[iIdxJumpSys].Trim()))
        {
            string[] sysArray = splitArray[iIdxJumpSys].Split('#');
            for (int i = 0; i < sysArray.Length; i++)
            {
                if (string.IsNullOrEmpty(sysArray[i]))
                    continue;
                // Names match case-insensitively, and an unknown name makes Enum.Parse throw.
                // Empty pieces, such as one after a trailing '#', are skipped.
                JumpSys.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), sysArray[i], true));
            }
        }

        AwardList.Clear();
        // idxStr takes 9, 12, 15, 18 and 21, giving five reward slots; a slot whose type column is
        // empty is skipped.
        for (int idxStr = iIdxAwardStart; idxStr <= iIdxAwardEnd; idxStr += iArgLen)
        {
            if (string.IsNullOrEmpty(splitArray[idxStr]))
                continue;
            PlayerReward tmpAward = new PlayerReward();
            tmpAward.reward_type_ = (byte)(ERewardType)Enum.Parse(typeof(ERewardType), splitArray[idxStr], true);
            tmpAward.reward_id_ = getInt(splitArray[idxStr + 1]);
            tmpAward.reward_count_ = getInt(splitArray[idxStr + 2]);
            AwardList.Add(tmpAward);
        }
	}
}

//活动条目数据表
public class VipDayItemDataMap : ScriptableObject, LocalDataMapBase
{
	public List<VipDayItemData> ItemDataList = new List<VipDayItemData>();
	
	/// <summary>
	/// 设置csv数据数据，假设第一行为索引，跳过第一行
	/// </summary>
	/// <param name="rows">Rows.</param>
	public void SetMapCsv(string[] rows)
	{
		ItemDataList.Clear();
		
		// Row 0 is the header. Each remaining row adds one item, including rows that initWithStr
		// left unparsed.
		for (int idx = 1; idx < rows.Length; ++idx)
		{
			VipDayItemData theParseData = new VipDayItemData();
			theParseData.initWithStr(rows[idx], ',');
			ItemDataList.Add(theParseData);
		}
	}

	/// <summary>
	/// Linear search that returns the first item with the id, or null when none matches.
	/// </summary>
	public VipDayItemData getDataById(int _id)
	{
		for (int i = 0; i < ItemDataList.Count; i++)
		{
			if (ItemDataList[i].id == _id)
				return ItemDataList[i];
		}
		return null;
	}
}
