/*
 * Holds badge atlas and icon names plus the notice text for the notice screen.
 */
namespace FamilyList
{
    //通知界面数据
    public struct FamilyListNoticeData
    {
        public string m_badgeAtlas;
        public string m_badgeIcon;
        public string m_familyNoite;
    }
}
