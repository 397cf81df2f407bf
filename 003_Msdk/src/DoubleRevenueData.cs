/*
 * Display fields for the double-revenue panel, filled by DoubleRevenueSys.
 */
using UnityEngine;

public class DoubleRevenueData
{
    public string titileIcon;

    public string childIcon;

    public string cutDownTime;

    public int limSysType;

    public string description;

    public string beginEndTime;
}
