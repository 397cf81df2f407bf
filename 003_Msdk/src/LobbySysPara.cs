/// <summary>
/// Subsystem-change parameters fixed to ESubSys.eLobby, carrying an extra task id.
/// </summary>
public class LobbySysPara : ChangeSysPara
{
    public int m_taskId;
    /// <summary>
    /// Callers may omit taskId, in which case m_taskId is -1.
    /// </summary>
    public LobbySysPara(bool forward, int taskId = -1)
        : base(forward, ESubSys.eLobby)
    {
        m_taskId = taskId;
    }
}
