/*
 * Shared record of the player's daily discount state. It is filled from the server's seven status
 * values and read by DailyDiscountSysManager. SetData stores end_second as a remaining-seconds
 * value and sets isShow, which the manager clears when the panel is shown.
 */
using System;

public class PlayerDailyDiscountStatus
{
    public bool m_open;
    public int m_day;
    public int m_normalLimit;
    public int m_normalCount;
    public int m_vipLimit;
    public int m_vipCount;
    public Int64 m_recordEndTime;

    public bool isShow;

	public PlayerDailyDiscountStatus(int sys_on,
                                     Int64 end_second,
                                     int day_index,
                                     int normal_buy_limit,
                                     int normal_buy_count,
                                     int vip_buy_limit,
                                     int vip_buy_count) 
    {
        SetData(sys_on, end_second, day_index, normal_buy_limit, normal_buy_count, vip_buy_limit, vip_buy_count);
	}

    public void SetData(int sys_on,
                         Int64 end_second,
                         int day_index,
                         int normal_buy_limit,
                         int normal_buy_count,
                         int vip_buy_limit,
                         int vip_buy_count)
    {
        // Any nonzero sys_on opens the system; only 0 closes it.
        m_open = (sys_on == 0) ? false : true;
        m_day = day_index;
        m_normalLimit = normal_buy_limit;
        m_normalCount = normal_buy_count;

        m_vipLimit = vip_buy_limit;
        m_vipCount = vip_buy_count;

        m_recordEndTime = end_second;
        // Every status update sets the flag that haveReward checks.
        isShow = true;
    }
}
