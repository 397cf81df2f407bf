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
    Formation6,
    // The names FormationSysBase places the front row (MT) and the back row (Hero) under.
    MT1 = Formation1, MT2 = Formation2, MT3 = Formation3,
    Hero1 = Formation4, Hero2 = Formation5, Hero3 = Formation6,
}
