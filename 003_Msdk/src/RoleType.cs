/// <summary>
/// Two role kinds: RS_PLAYER is 0 and RS_NPC is 1.
/// </summary>
public enum RoleType
{
    RS_PLAYER,      //仙侣
    RS_NPC,
}
