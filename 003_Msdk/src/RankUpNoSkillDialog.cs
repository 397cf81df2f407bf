/*
 * Fills the rank-up comparison section with two card heads, for before and after, and three
 * attribute rows. Each row is a RankUpAdditionUI bound to a named child of the given object.
 * SetDialogInfo passes the data straight through, and ShowDialog shows or hides the whole section.
 */
using static GameClient;
using UnityEngine;

/// <summary>
/// 是否有附加技的对话框界面
/// </summary>
public class RankUpNoSkillDialog
{
    private const string m_preCardStr = "PreUpgrade";
    private const string m_afterCardStr = "AfterUpgrade";
    private const string m_strengthUpStr = "StrengthUp";
    private const string m_fightNumUpStr = "FightNumUp";
    private const string m_rankUpStr = "RankUp";

    private GameObject m_dialogGo;

    //升级前的卡片头像信息
    private NormalCardHeadUI m_preCardHead;

    //升级后的卡片头像信息
    private NormalCardHeadUI m_afterCardHead;

    //实力属性
    private RankUpAdditionUI m_strengthUp;

    //战斗力属性
    private RankUpAdditionUI m_fightNumUp;

    //官阶属性
    private RankUpAdditionUI m_rankUp;

    /// <summary>
    /// Each child is looked up once here, and the same UI objects serve every later SetDialogInfo
    /// call.
    /// </summary>
    public RankUpNoSkillDialog(GameObject gameObject)
    {
        m_dialogGo = gameObject;

        GameObject preCardGo = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_preCardStr);

        GameObject afterCardGo = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_afterCardStr);

        GameObject strengthUpGo = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_strengthUpStr);

        GameObject fightNumUp = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_fightNumUpStr);


        GameObject rankUpGo = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_rankUpStr);

        m_preCardHead = new NormalCardHeadUI(preCardGo);

        m_afterCardHead = new NormalCardHeadUI(afterCardGo);

        m_strengthUp = new RankUpAdditionUI(strengthUpGo);

        m_fightNumUp = new RankUpAdditionUI(fightNumUp);

        m_rankUp = new RankUpAdditionUI(rankUpGo);
    }

    public void SetDialogInfo(NormalCardHeadData preInfo, NormalCardHeadData afterInfo, RankUpAdditionData strengthData, RankUpAdditionData fightNumData, RankUpAdditionData rankUpData, string strength, string fightNum)
    {
        // Both heads get the same true flag, so the two cards are drawn the same way and differ
        // only in their data.
        m_preCardHead.SetData(preInfo, true);
        m_afterCardHead.SetData(afterInfo, true);

        m_strengthUp.SetCardInfo(strengthData, strength);
        m_fightNumUp.SetCardInfo(fightNumData, fightNum);
        // The rank row always gets an empty extra text, so only the strength and fight rows can
        // show an increase value.
        m_rankUp.SetCardInfo(rankUpData, string.Empty);
    }

    public void ShowDialog(bool active = true)
    {
        m_dialogGo.SetActive(active);
    }
}
