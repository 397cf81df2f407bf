namespace Protocol
{
    /// <summary>
    /// The double-revenue activity kinds that the server sends as DoubleRevenueSys.sysType; 0 is
    /// none. The three level-store activities are 41-43, as TGDataMgr.CheckSetDouble reads
    /// JudgeOpenDouble(43) beside DR_PLAYERLEVELSTORE_303_SYS.
    /// </summary>
    public enum OperatingActivities
    {
        DR_ORGAN_SYS = 1,
        DR_COIN_SYS,
        DR_PLAYERLEVELSTORE_301_SYS = 41,
        DR_PLAYERLEVELSTORE_302_SYS,
        DR_PLAYERLEVELSTORE_303_SYS,
        DR_BLACKMARKET_301_SYS,
        DR_BLACKMARKET_302_SYS,
        DR_CHALLENGE_LEAGUE_SYS,
        DR_REPRESS_BRAND_SYS,
    }
}
