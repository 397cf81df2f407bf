/*
 * Holds shared constants and static state for the soul system: command names, a layout height,
 * fight-value and operation counters, and per-id state tables. The static fields are read and
 * written by the UI classes, for example SoulItem fills m_uLockList and Star checks
 * m_curOperation. They live for the whole process.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class SoulSysPredefine
{
	/// <summary>
	/// Every command except m_PactGetAllSoulData ends in a trailing space.
	/// </summary>
	public const string m_PactGetOneSoulState = "getOneWarSoulStateOnActive ";			//活化前获得单个魂环状态
	public const string m_PactActivateOneSoul = "activeOneWarSoul ";					//活化单个魂环
	public const string m_PactIntensify = "strengthenWarSoul ";							//强化魂环
	public const string m_PactIntensifyBreak = "strengthenBreakWarSoul ";				//突破强化
	public const string m_pactUpStar = "starUpOfWarSoul ";								//升星
	public const string m_PactUpStarBreak = "starUpBreakOfWarSoul ";					//升星突破
	public const string m_PactAwakenOfOneSoul = "awakenOfWarSoul ";						//觉醒
	public const string m_PactGetAllSoulData = "getAllWarSoulState";					//获得所有魂环状态(进入战魂界面时获取)

	public const float m_resonanceItemHight = 180.0f;

	public static int m_fightValueMaker = 0;				//默认战斗力值
	public static int m_sucFightValueMaker = 0;				//操作后的战斗力加值

	/// <summary>
	/// Star.init plays star effects only when this value is 3.
	/// </summary>
	public static int m_curOperation = 0;					//当前操作   0没操作1活化，2强化，3升星，4觉醒
	public static int m_operationCount = 0;					//本次操作成功次数

	public static List<int> m_uLockList = new List<int>();	//解锁音效播放过的魂环列表

	public static Dictionary<int, bool[]> m_AwakenStateDic = new Dictionary<int, bool[]>();	//觉醒界面觉醒状态key:魂瓶id value:状态数组为bool1,2,3,4,5
	public static Dictionary<int, bool[]> m_ActiveStateDic = new Dictionary<int, bool[]>();	//觉醒界面活化状态key:魂瓶id value:状态数组为bool1,2,3,4,5

	/// <summary>
	/// Returns the player's coins or money cast to int. It returns -1 when there is no player or
	/// the type is neither COINS nor MONEY.
	/// </summary>
	public static int GetCostCountByType(ECostType type)
	{
		int ret = -1;
		SUserPlayer player = game_client_.player_;
		if(player != null)
		{
			if(type == ECostType.COINS)
			{
				ret = (int)player.coin_;
			}
			else if (type == ECostType.MONEY)
			{
				ret = (int)player.money_;
			}
		}
		return ret;
	}
}
