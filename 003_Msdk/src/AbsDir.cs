/// <summary>
/// Clockwise from NORTH = 0; MAX is 8, the direction count.
/// </summary>
public enum AbsDir : byte
{
    NORTH,
    NORTH_EAST,
    EAST,
    SOUTH_EAST,
    SOUTH,
    SOUTH_WEST,
    WEST,
    NORTH_WEST,
    MAX,
    // AbsDirMgr's names for the same ring of eight, in the same order.
    PLUS_Z = NORTH,
    PLUS_Z_NEGATIVE_X = NORTH_EAST,
    NEGATIVE_X = EAST,
    NEGATIVE_X_NEGATIVE_Z = SOUTH_EAST,
    NEGATIVE_Z = SOUTH,
    NEGATIVE_Z_PLUS_X = SOUTH_WEST,
    PLUS_X = WEST,
    PLUS_X_PLUS_Z = NORTH_WEST,
}
