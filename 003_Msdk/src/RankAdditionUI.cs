/*
 * RankUpAdditionData carries one attribute's before and after text. RankUpAdditionUI shows that
 * text through the before, after and optional increase labels found under a given object.
 */
using static GameClient;
using UnityEngine;

public class RankUpAdditionData
{
    public string m_preValue;
    public string m_afterValue;

    public RankUpAdditionData(string preValue, string afterValue)
    {
        m_preValue = preValue;
        m_afterValue = afterValue;
    }
}

/// <summary>
/// 属性信息
/// </summary>
public class RankUpAdditionUI
{
    //升级前数值
    private const string m_preValueStr = "Label_Pre";

    //升级后数值
    private const string m_afterValueStr = "Label_After";

    private UILabel m_preValue;
    private UILabel m_afterValue;
    private UILabel m_addValue;

    public RankUpAdditionUI(GameObject gameObject)
    {
        m_preValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, m_preValueStr);

        m_afterValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, m_afterValueStr);

        m_addValue = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_StrengthUp");
    }

    /// <summary>
    /// Each call overwrites all three labels, so leaving strength at its default empty value clears
    /// any increase text from a previous use.
    /// </summary>
    public void SetCardInfo(RankUpAdditionData data,string strength="")
    {
        m_preValue.text = data.m_preValue;
        m_afterValue.text = data.m_afterValue;
        // If m_addValue is null, the strength text is dropped and only the before and after labels
        // change.
        if (m_addValue != null)
        {
            m_addValue.text = strength;
        }
    }
}
