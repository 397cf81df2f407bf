/// <summary>
/// Dungeon message kinds, numbered from zero in declaration order, covering matching, runes,
/// monster and boss fights, queries and coin changes.
/// </summary>
internal enum EGC_DUNGEON_MSG
{
    EGCDungeonMsg_MatchWaiting,
    EGCDungeonMsg_DungeonInfo,
    EGCDungeonMsg_StartGame,
    EGCDungeonMsg_WarrirosSync,
    EGCDungeonMsg_RuneUseRsp,
    EGCDungeonMsg_RuneUseShow,
    EGCDungeonMsg_CancelMatchRsp,
    EGCDungeonMsg_LockMonsterRsp,
    EGCDungeonMsg_FightMonsterRsp,
    EGCDungeonMsg_MonstersSync,
    EGCDungeonMsg_FightBossRsp,
    EGCDungeonMsg_FightMonsterResult,
    EGCDungeonMsg_FightBossResult,
    EGCDungeonMsg_QueryRsp,
    EGCDungeonMsg_LotteryCoinChange,
    EGCDungeonMsg_CancelMatchReason
}
