/*
 * Carries the chosen robber's record and field entry type from FamilyRobberSys into the
 * hero-choose system through a system change.
 */
using static GameClient;

/// <summary>
/// 强盗模块传参
/// </summary>
public class RobberPara : ChangeSysPara
{
    public SFamily_RobberInfo robberinfo;//强盗信息
    public FieldEnterType m_enterType;

    public RobberPara(FieldEnterType enterType,SFamily_RobberInfo robberInfo, ESubSys sys)
        : base(sys)
    {
        robberinfo = robberInfo;
        m_enterType = enterType;
    }

}
