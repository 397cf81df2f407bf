/*
 * Holds the values that PVPSysUI.SetData copies onto the screen: time left, match text, both gift
 * states and labels, and the coin text, plus the system type and camp.
 */
using static GameClient;
using Protocol;
using Att;

namespace PVPNew
{
    public class PVPSysUIData
    {
        public EPVPSysType m_pvpSysType;

        public string m_timeLeft;
        public string m_matchText;
        public EGiftState m_firstBloodState;
        public EGiftState m_holyShitState;
        public string m_firstBloodLabel;
        public string m_holyShitLabel;
        public string m_pvpCoin;

        public EHuLaoCamp m_myCamp;
    }
}
