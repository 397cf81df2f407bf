/// <summary>
/// The line-up's card slots, whose values FormationLogic uses as the slot ids: the front row
/// 1 to 3 and the back row 11 to 13, the ids that FormationSysBase.m_formationSlotDict places.
/// </summary>
public enum EFightCardSlot : byte
{
    eFCS_FrontRow1 = 1,
    eFCS_FrontRow2 = 2,
    eFCS_FrontRow3 = 3,
    eFCS_BackRow1 = 11,
    eFCS_BackRow2 = 12,
    eFCS_BackRow3 = 13,
}
