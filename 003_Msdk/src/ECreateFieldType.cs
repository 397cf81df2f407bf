/// <summary>
/// The line-up a fight is prepared with (FormationSysPara's formation id): the barbarian
/// invasion's own. 0 is none.
/// </summary>
public enum ECreateFieldType
{
    ET_SOUTH = 1,
}
