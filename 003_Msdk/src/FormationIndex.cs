/// <summary>
/// Six formation slots, 0 to 5.
/// </summary>
public enum FormationIndex : byte
{
    Formation1,
    Formation2,
    Formation3,
    Formation4,
    Formation5,
    Formation6
}
