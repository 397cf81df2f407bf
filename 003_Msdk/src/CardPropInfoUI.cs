/*
 * Binds one property row (name, base value, added value and icon) found by child name. SetPropInfo
 * fills the row, or hides it when given null.
 */
using UnityEngine;

/// <summary>
/// 卡牌信息属性显示
/// </summary>
public class CardPropInfoUI
{
    private GameObject m_propGo;
    private UILabel m_propName;          //属性名称文本
    private UILabel m_propBaseValue;     //属性数值文本
    private UILabel m_propAddValue;      //属性数值增加文本
    private UISprite m_propSpr;          //属性图标

    public CardPropInfoUI(GameObject propGo)
    {
        m_propGo = propGo;

        m_propName = TGCommonFunc.GetComponentByName<UILabel>(m_propGo, "Label_PropName");
        m_propBaseValue = TGCommonFunc.GetComponentByName<UILabel>(m_propGo, "Label_PropBaseValue");
        m_propAddValue = TGCommonFunc.GetComponentByName<UILabel>(m_propGo, "Label_PropAddValue");
        m_propSpr = TGCommonFunc.GetComponentByName<UISprite>(m_propGo, "Sprite_PropIcon");
    }

    //设置属性信息
    public void SetPropInfo(CardPropInfoData data)
    {
		m_propGo.SetActive(data == null ? false : true);
        if (data == null)
        {
            return;
        }
        m_propName.text = data.m_propName;
        // Only these two property names, matched as literal strings, get a percent sign after both
        // values. Every other property shows its values exactly as given.
        if (data.m_propName == "增伤" || data.m_propName == "减伤")
        {
            m_propBaseValue.text = string.Format("{0}%", data.m_propBaseValue);
            m_propAddValue.text = data.m_propAddValue + "%";
        }
        else
        {
            m_propBaseValue.text = data.m_propBaseValue;
            m_propAddValue.text = data.m_propAddValue;
        }
        m_propSpr.spriteName = data.m_propIcon;
    }

    /// <summary>
    /// Drops the widget references and destroys the row object. After this, SetPropInfo must not be
    /// called.
    /// </summary>
    public void Destroy()
    {
        m_propName = null;
        m_propBaseValue = null;
        m_propAddValue = null;
        m_propSpr = null;
        if (null != m_propGo)
        {
            Object.Destroy(m_propGo);
            m_propGo = null;
        }
    }
}
