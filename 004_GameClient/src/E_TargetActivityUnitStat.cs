/// <summary>
/// Target activity unit states, in order: none, running, pre-over, done.
/// </summary>
public enum E_TargetActivityUnitStat
{
    ETAUS_none,
    ETAUS_run,
    ETAUS_preover,
    ETAUS_done
}
