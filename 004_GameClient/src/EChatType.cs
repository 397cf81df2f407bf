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
    EChatType_Notice
}
