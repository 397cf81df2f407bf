/*
 * Drives the tips popup for a dropped item. The constructor finds its labels and background by
 * child name. ShowTips fills them, sizes the background, moves the popup to the given local
 * position and shows it. HideTips deactivates it.
 */
using UnityEngine;

/// <summary>
/// 结算界面掉落道具tips脚本
/// </summary>
public class DropTips
{
    GameObject m_tipsGo;
    UILabel m_tipContent;
    UILabel m_itemName;
    UILabel m_itemNeedLevel;
    UISprite m_background;

    public DropTips(GameObject tipsGo)
    {
        m_tipsGo = tipsGo;
        m_tipContent = TGCommonFunc.GetComponentByName<UILabel>(m_tipsGo, "Label_Content");
        m_itemName = TGCommonFunc.GetComponentByName<UILabel>(m_tipsGo, "Label_Name");
        m_itemNeedLevel = TGCommonFunc.GetComponentByName<UILabel>(m_tipsGo, "Label_Level");
        m_background = TGCommonFunc.GetComponentByName<UISprite>(m_tipsGo, "Sprite_Bg");
    }

    public void ShowTips(Vector3 pos, string content, string name, string needLevel)
    {
        m_tipContent.text = content;
        m_itemName.text = name;
        m_itemNeedLevel.text = needLevel;
        // The background grows with the content label, on top of a fixed 120. For example, a
        // content height of 60 gives a background height of 180.
        m_background.height = 120 + m_tipContent.height;
        m_tipsGo.transform.localPosition = pos;
        m_tipsGo.SetActive(true);
    }

    public void HideTips()
    {
        m_tipsGo.SetActive(false);
    }
}
