/// <summary>
/// Holds the bless activity's counts and flags; FamilyGodBlessSys writes them and exposes them
/// through GetBaseData.
/// </summary>
public class FamilyGodBlessSysData
{
    public int WashCount;

    public int FixCount;

    public int GlobCount;

    public long OpenSysTime;

    public bool m_sysStatus = false;

    public int OpenBoxCount;

    public bool m_rewardStatus = false;
}
