/*
 * Byte-sized chamber screen selectors 0–4, with TypeMax pinned at 255, the byte's maximum.
 */
namespace Family.FamilySysChamber
{
    public enum FalimyChamberFuncType:byte
    {
        FamilyInfo = 0,
        MemberInfo = 1,
        GiftInfo = 2,
        ActivityInfo = 3,
        UpLevel = 4,
        TypeMax = 255,
    }
}
