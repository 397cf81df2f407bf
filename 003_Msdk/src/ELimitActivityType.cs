/// <summary>
/// The time-limited shop's pages (its ChangeSysPara's m_childSysType): the Xiangfang exchange,
/// where the PvP screen's shop button leads.
/// </summary>
public enum ELimitActivityType
{
    LAT_XIANGFANG_EX,
}
