/*
 * Carries the parameters for switching into the PVP subsystem, adding the chosen entry state to
 * the direction and child type.
 */
namespace PVPNew
{
    public class PVPSysPara : ChangeSysPara
    {
        public EPVPEnterState m_enterType;
        public PVPSysPara(bool bForward, int childSysType = 0, EPVPEnterState enterType = EPVPEnterState.Normal )
            : base(bForward, ESubSys.Sys_PVP, childSysType)
        {
            m_enterType = enterType;
        }
    }
}
