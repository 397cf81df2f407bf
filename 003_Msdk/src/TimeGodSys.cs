/// <summary>
/// The time-limited general event (限时神将) behind the lobby's TimeGod button: the lobby keeps
/// whether the server has it open (handleTimeLimitGodCardInfo) and enters it from the button. Its
/// own screen is not in the tree, so entering it only says so.
/// </summary>
public class TimeGodSys
{
    static TimeGodSys s_instance;

    public bool m_isOpen;

    public static TimeGodSys GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new TimeGodSys();
        }
        return s_instance;
    }

    public void Enter()
    {
        EldaRaCore.LogWarning("TimeGodSys: the time-limited general's screen is not in the tree");
    }

    /// <summary>
    /// The welfare panel's hot update: nothing of this event is on screen to refresh.
    /// </summary>
    public bool HotUpdate()
    {
        return false;
    }
}
