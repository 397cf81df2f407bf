/// <summary>
/// Parameters for switching to the family fete subsystem, adding an m_myInit flag.
/// </summary>
public class FamilyFeteSysPara : ChangeSysPara
{
    public bool m_myInit = false;

    public FamilyFeteSysPara(bool bForward, bool myInit)
        : base(bForward, ESubSys.ESubSys_FamilyFete)
    {
        m_myInit = myInit;
    }
}
