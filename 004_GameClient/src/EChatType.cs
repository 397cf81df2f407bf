/// <summary>
/// Values run 0 to 6 by declaration order; reordering changes every value.
/// </summary>
public enum EChatType
{
    EChatType_System,
    EChatType_World,
    EChatType_Private,
    EChatType_Family,
    EChatType_Troop,
    EChatType_Team,
    EChatType_Notice,

    // The names 003_Msdk's chat screens use. Cur is the system channel (no one speaks there),
    // Arms/Frac the legion (family), Friend the private chat, Msg the troop ("queue") channel.
    System = EChatType_System,
    Cur = EChatType_System,
    World = EChatType_World,
    ChatType_World = EChatType_World,
    Private = EChatType_Private,
    CT_PRIVATE = EChatType_Private,
    Friend = EChatType_Private,
    Frac = EChatType_Family,
    Arms = EChatType_Family,
    Msg = EChatType_Troop,
    Team = EChatType_Team
}
