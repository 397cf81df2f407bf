/// <summary>
/// The kinds of the matching texts (PVPMatchingInfo's type), numbered as the PvP screen keys them
/// (its EPVPSysType, 0-2): the conquest's texts follow them.
/// </summary>
public enum MatchingTextType
{
    CONQUER_SYS = PVPNew.EPVPSysType.TopGenerals + 1,
}
