/*
 * Byte sort keys 0–5 for the family list, with MaxValue at 255.
 */
namespace FamilyList
{
    public enum SortType : byte
    {
        ID = 0,
        FamilyName = 1,
        MemberNum = 2,
        LeaderName = 3,
        Level = 4,
        Limit = 5,
        MaxValue = 255
    }
}
