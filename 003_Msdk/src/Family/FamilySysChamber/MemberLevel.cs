/*
 * Byte ranks: 0 means no family, 1 is the leader, and higher numbers go down to 6.
 */
namespace Family.FamilySysChamber
{
    public enum MemberLevel : byte
    {
        NoFamily = 0,
        RankLeader = 1,
        RankAssist = 2,
        RankElder = 3,
        RankElite = 4,
        RankBase = 5,
        RankBaseBase = 6
    }
}
