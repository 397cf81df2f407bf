/*
 * Shows the owned and required counts for a skill upgrade cost, and colours the required count red
 * when the owned count is below it.
 */
using UnityEngine;

/// <summary>
/// 卡牌技能升级消耗UI
/// </summary>
public class CardSkillCostUI
{
    private const string m_haveCountStr = "Label_HaveCount";
    private const string m_needCountStr = "Label_NeedCount";

    private GameObject m_costGo;
    private UILabel m_haveCount;
    private UILabel m_needCount;

    static readonly Color m_normalColor = Color.white;
    static readonly Color m_unEnoughColor = new Color(1, 0, 0, 1);
    /// <summary>
    /// 构造函数
    /// </summary>
    public CardSkillCostUI(GameObject go)
    {
        m_costGo = go;
        m_haveCount = TGCommonFunc.GetComponentByName<UILabel>(m_costGo, m_haveCountStr);
        m_needCount = TGCommonFunc.GetComponentByName<UILabel>(m_costGo, m_needCountStr);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetSkillCostInfo(int needCount, long haveCount)
    {
        // The owned count sits inside NGUI colour markup, where [-] closes the colour, so only the
        // surrounding text is tinted.
        m_haveCount.text = string.Format("[85d8ff](拥有:[-]{0}[85d8ff])", haveCount);
        m_needCount.text = needCount.ToString();

        // The int is compared against a long. Need 5 with 3 owned shows red; need 5 with 5 owned
        // shows white.
        Color color = needCount > haveCount ? m_unEnoughColor : m_normalColor;
        m_needCount.color = color;
    }

    /// <summary>
    /// 设置激活状态
    /// </summary>
    public void SetActive(bool active)
    {
        m_costGo.SetActive(active);
    }

    /// <summary>
    /// Drops the label references and destroys the cost object, so SetSkillCostInfo and SetActive
    /// must not be called afterwards.
    /// </summary>
    public void Destroy()
    {
        m_haveCount = null;
        m_needCount = null;
        if (null != m_costGo)
        {
            Object.Destroy(m_costGo);
            m_costGo = null;
        }
    }
}
