/// <summary>
/// The kind of battle a line-up is prepared for (FormationSysPara's formation id): the family
/// god-blessing challenge. 0 is none.
/// </summary>
public enum ERoleBattleType
{
    BATTLE_EnumFamilyBless = 1,
}
