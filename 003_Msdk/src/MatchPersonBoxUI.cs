/*
 * Fills one player box from a MatchPersonBoxData. SetData shows the box and its cover object and
 * writes the head material, name, level and VIP sprites. SetRandHead only swaps the head material
 * and hides the cover. Hide turns the whole box off.
 */
using UnityEngine;

/// <summary>
/// 玩家信息框 
/// </summary>
public class MatchPersonBoxUI
{
    GameObject m_boxGO;
    GameObject m_hideBox;   //隐藏的 视觉欺骗
    UITexture m_headIcon;
    UILabel m_name;
    UILabel m_level;
    UISprite m_vip0;
    UISprite m_vip1;

    public MatchPersonBoxUI(GameObject boxGO)
    {
        m_boxGO = boxGO;

        m_hideBox = TGCommonFunc.GetGameObjectByName(m_boxGO, "Box");

        m_headIcon = TGCommonFunc.GetComponentByName<UITexture>(m_boxGO, "Sprite_HeadIcon");
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_UserName");
        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_UserLevel");
        m_vip0 = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_VipLevel1");
        m_vip1 = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_VipLevel2");
    }

    public void SetData(MatchPersonBoxData boxData)
    {
        m_boxGO.SetActive(true);

        m_hideBox.SetActive(true);

        m_headIcon.mainTexture = null;
        m_headIcon.material = boxData.Head;

        m_name.text = boxData.Name;
        m_level.text = boxData.Level.ToString();
        // VIP is drawn as one or two digit sprites. For Vip 12, the second sprite is on, the first
        // shows vip_1 and the second vip_2. For Vip 7, only the first sprite is on and it shows
        // vip_7.
        m_vip1.gameObject.SetActive(boxData.Vip >= 10);

        m_vip0.spriteName = "vip_" + (boxData.Vip >= 10 ? boxData.Vip / 10 : boxData.Vip);
        m_vip1.spriteName = "vip_" + boxData.Vip % 10;
    }

    public void SetRandHead(Material head)
    {
        m_hideBox.SetActive(false);

        m_headIcon.mainTexture = null;
        m_headIcon.material = head;
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }
}

/// <summary>
/// Plain data carrier for SetData. SetData splits Vip into digits.
/// </summary>
public class MatchPersonBoxData
{
    public Material Head;
    public string Name;
    public int Level;
    public int Vip;
}
