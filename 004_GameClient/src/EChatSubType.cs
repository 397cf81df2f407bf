/// <summary>
/// Order sets the numeric values, so insert new values only at the end.
/// </summary>
public enum EChatSubType
{
    EChatSubType_System,
    EChatSubType_Chat,
    EChatSubType_IDIPClear,
    EChatSubType_Voip,

    // The names 003_Msdk's chat screens use, joined by what they do with them: CST_NORMAL
    // messages show as a plain line (the system's own), CST_SYSTEM_NOTICE ones carry their
    // sender's name and, in the large view, head and side (the players' chat).
    CST_NORMAL = EChatSubType_System,
    CST_SYSTEM_NOTICE = EChatSubType_Chat,
    CST_VOICE = EChatSubType_Voip,
    CST_AUDIO = EChatSubType_Voip
}
