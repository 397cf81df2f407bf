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
    MAX
}
