/// <summary>
/// The recruit (card lottery) screen, ESubSys.LotteryCardSys. Only what the other screens call is
/// here: the welfare panel's hot update, which asks the server for the draw data again while the
/// screen is open, and the lobby's red dot. The screen itself (its UI, LotteryCardNewUI, and the
/// draws) is not in the tree yet.
/// </summary>
public class LotteryCardSys : SubSysBase
{
    public LotteryCardSys()
        : base(ESubSys.LotteryCardSys)
    {
    }

    public bool HotUpdate()
    {
        if (EldaRaCore.GetIntance().CurSubSys != ESubSys.LotteryCardSys)
        {
            return false;
        }
        EldaRaCore.HandleGMCmd("getSoulBoxInfo");
        return true;
    }

    /// <summary>
    /// No draw is known to be waiting until the screen's draw data is in the tree.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        return false;
    }
}
