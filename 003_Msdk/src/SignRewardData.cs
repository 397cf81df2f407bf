/*
 * Display data for one day of the sign-in calendar, built by SignSys, holding sign state, VIP
 * multiplier labels and the reward item.
 */
using UnityEngine;
using static GameClient;

public class SignRewardData
{
	public RewardType m_rewardType;
	public int m_rewardID;
	public int m_money;

	public int m_day;
	public string m_decade;
  	public string m_unit;
	public string m_vipLevel;
    public string m_times;
    public bool m_signed;   //签到
    public bool m_curSign;  //当前签到

    public bool m_showCheckAnimation;

    public ItemNormalData ItemNormalData = new ItemNormalData();


}
