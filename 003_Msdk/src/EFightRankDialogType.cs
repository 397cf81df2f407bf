/*
 * Int-backed dialog kinds 0 to 4, with None last as 5.
 */
using ProtoObject;

public enum EFightRankDialogType : int
{
    ActivityReward, 
    FightReward,
    FightRank,
    Introduce,
    Rule,
    None
}
