/*
 * Shared PVP screen definitions: byte enums for gifts, entry results, player and record states, a
 * stage enum, and the screen's click callback interface.
 */
namespace PVPNew
{
    public enum EGiftIndex : byte
    {
        FirstBlood = 0,
        HolyShit,
    }

    public enum EGiftState : byte
    {
        Normal = 0,
        Activate,
        Empty,
    }

    public enum EPVPEnterState : byte
    {
        Normal = 0,
        Win,
        Fail,
    }

    public enum EPVPStage
    {
        /// <summary>
        /// Stages are numbered implicitly from None = 0 through TimeOut = 6.
        /// </summary>
        None = 0,
        Loading,
        OP,
        Idle,
        Matching,
        Matched,
        TimeOut,
    }

    public enum EPVPSysType : byte
    {
        HuLao = 0,
        FeastTheArmy,
        TopGenerals,
        /// <summary>
        /// None takes 255, the byte's maximum, leaving the values from 0 upward for systems.
        /// </summary>
        None = 255,
        /// <summary>
        /// Because Camp and HuLao share value 0, they compare equal, and ToString may return either
        /// name.
        /// </summary>
        Camp = HuLao,   // the PvP screen's name for the camp battle
    }

    public enum EPlayerState : byte
    {
        In = 0,
        Idle,
        Matching,
        Win,
    }

    public enum ERecordType : byte
    {
        None = 0,
        Win,
        Lose,
        Meat,
        SerialWin,
        ShutDownSerial,
        FirstBlood,
        HolyShit,
        FightWin,
        FightLose,
    }

    public interface IPVPSysCallBack
    {
        void OnClickBack();
        void OnClickRecord();
        void OnClickRankList();
        void OnClickFirstBlood();
        void OnClickHolyShit();
        void OnClickMatch();
        void OnClickCancel();
        void OnClickShop();
        void OnClickSkipOp();
        /// <summary>
        /// Receives the UIScrollView.OverBoundary value for the rank list.
        /// </summary>
        void OverBoundaryRankList(UIScrollView.OverBoundary direction);
    }
}
