/// <summary>
/// Slot codes where the tens digit gives the row (front 0, mid 1, back 2) and the units digit runs
/// 1–6; Count follows BACK6, so it is 27.
/// </summary>
public enum POSITION_IDX
{
    FRONT1 = 1,
    FRONT2 = 2,
    FRONT3 = 3,
    FRONT4 = 4,
    FRONT5 = 5,
    FRONT6 = 6,

    MID1 = 11,
    MID2 = 12,
    MID3 = 13,
    MID4 = 14,
    MID5 = 15,
    MID6 = 16,

    BACK1 = 21,
    BACK2 = 22,
    BACK3 = 23,
    BACK4 = 24,
    BACK5 = 25,
    BACK6 = 26,

    Count,
};
