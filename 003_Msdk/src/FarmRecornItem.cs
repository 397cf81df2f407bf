/*
 * One text row in FarmRecordDialog, with a background the caller toggles for striping.
 */
using UnityEngine;

public class FarmRecornItem
{
    private GameObject m_item;
    private UILabel m_contentLabel;
    private GameObject m_bg;

    public FarmRecornItem(GameObject item)
    {
        m_item = item;
        m_contentLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Content");
        m_bg = TGCommonFunc.GetGameObjectByName(m_item, "Sprite_Bg");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void SetContent(string text,bool showBg)
    {
        m_contentLabel.text = text;
        m_bg.SetActive(showBg);
    }
}
