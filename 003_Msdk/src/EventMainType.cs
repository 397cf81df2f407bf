/// <summary>
/// Byte-backed event categories numbered implicitly from SystemMessageEvent at 0 to
/// RefreshSortitionEnter at 28. The blank lines only group members and do not affect numbering, so
/// inserting a member mid-list shifts every later value.
/// </summary>
public enum EventMainType : byte
{
    SystemMessageEvent,
    FromServer,
    ChangeSys,
    Sound,
    ClickFuncModelEvent,
    HitLocalPlayerEvent,
    CommonEvent,

    LobbyRefreshRedTip,
    LobbyRefreshPlayerInfo,
    LobbyRefreshOpenInfo,
    GuideEvent,
    MSDKEvent,
    EasyTouch,
    UserOprMoveEvent,
    LobbyDialogGoEvent,
    MultiplayerEvent,
    RoleFunctionEvent,
    CommonAlertWinEvent,
    ChatSysEvent,
    ResoucesLackSysJumpEvt,
    
    LobbyNPCGuide,//主界面NPC引导亲
    LobbyRefreshNewMark,//主界面刷新新标记
    ChangeSysReal,
    GameEffectChangeShader,
    ChangeCameraEffect,

    Sortition_Distribution_CDTime,
    Sortition_Party_CDTime,
    CDTimeIsZero,
    RefreshSortitionEnter,
}
