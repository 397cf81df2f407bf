/// <summary>
/// Eight chat link actions, View 0 through FightingBack 7.
/// </summary>
public enum EChatLinkEvent
{
    View,
    JoinTeam,
    ClickPlayerName,
    JoinFamily,
    SendMsg, 
    JoinWeiXin,
    CreateWeiXin,
    FightingBack,
}
