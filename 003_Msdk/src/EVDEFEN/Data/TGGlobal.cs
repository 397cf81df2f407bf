/*
 * Two enums with fixed integer values, naming kinds of family operations and kinds of family log
 * entries.
 */
namespace EVDEFEN.Data
{
    public enum FamilyHandleType
    {
        /// <summary>
        /// Explicit values keep each member's number fixed if members are reordered.
        /// </summary>
        CreateFamily = 0,
        ApplyJoinFamily = 1,
        HandleApplies = 2,
        FindMemberInfo = 3,
        ExitFamily = 4,
        AppointRank = 5,
        KickOutFamily = 6,
        RetireRank = 7,
        DestroyFamily = 8,
        InviteFamily = 9,
        ChatSysAboutFamily = 10,
    }

    public enum FamilyLogType
    {
        TextDialog = 0,
        FlashDialog = 1,
        CreateFamilyCostDiamond = 2,
    }
}
