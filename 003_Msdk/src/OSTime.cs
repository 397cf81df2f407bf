/*
 * Measures elapsed seconds through one static instance, where StartCountTime resets the start
 * point read by time and shifts the base date read by globalTime.
 */
using System;
using UnityEngine;

public class OSTime{

    private OSTime()
    {
    }
    
    private DateTime m_startTime = DateTime.Now;

    
//单例模式
    private static readonly OSTime privateInstance = new OSTime();
	
    private static DateTime m_baseDate = Convert.ToDateTime("2000-1-1");

    private double GetTimeSinceStart()
    {
        TimeSpan dTimeSpan=DateTime.Now.Subtract(m_startTime);//时间差中对应的长度、值信息都在此
        return dTimeSpan.TotalSeconds;
    }

    //初始化时间
    private void InitCountTime()
    {
        m_startTime = DateTime.Now;
    }

    public static void StartCountTime()
    {
        //开始计时
        privateInstance.InitCountTime();
        //校正全局时间位置
        m_baseDate = m_baseDate + (DateTime.UtcNow - DateTime.Now);
    }

//获取离游戏开始的时间
    public static double time
    {
        // Before StartCountTime is called, this counts from when the instance was created.
        get { return privateInstance.GetTimeSinceStart(); }
    }
	
//从2000年起总计的实际时间
    public static double globalTime
    {
        get { return DateTime.Now.Subtract(m_baseDate).TotalSeconds; }
    }
}
