/// <summary>
/// Twelve byte event values, NewCard 0 through FieldMapRandonEvent 11.
/// </summary>
public enum ELazyUpEvent : byte
{
    NewCard,
    CardLevel,
    CardSkill,
    CardEquip,
    CardRank,
    CardStar,
    LeaderStar,
    General,
    Schedule,
    MineSys,
    PlayerSoul,
    FieldMapRandonEvent
}
