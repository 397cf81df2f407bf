/*
 * Wraps one family info box. The constructor caches the root's own UISprite plus the InfoBox group
 * and the name and count labels found by name. ShowBox toggles the whole box, while ShowFamilyInfo
 * and HideFamilyInfo toggle only the inner group. That lets the box stay visible with no family
 * shown.
 */
using UnityEngine;
using CSProto;

/// <summary>
/// 家族信息Box。
/// </summary>
public class FinalFamilyInfoBox
{
    private GameObject m_gameObject;
    private UISprite m_bgSprite;

    /// <summary>
    /// 有家族信息展示Group
    /// </summary>
    private GameObject m_infoBox;
    /// <summary>
    /// 家族名字
    /// </summary>
    private UILabel m_familyName;
    /// <summary>
    /// 家族人数
    /// </summary>
    private UILabel m_familyCount;

    public FinalFamilyInfoBox(GameObject gameObject)
    {
        m_gameObject = gameObject;
        // Reads the sprite on the root itself, not on a child, so SetBg needs the root to carry a
        // UISprite.
        m_bgSprite = m_gameObject.GetComponent<UISprite>();
        m_infoBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "InfoBox");
        m_familyName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_FamilyName");
        m_familyCount = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Count");
    }

    /// <summary>
    /// 展示盒子
    /// </summary>
    public void ShowBox(bool show)
    {
        m_gameObject.SetActive(show);
    }

    /// <summary>
    /// true：普通风格
    /// </summary>
    public void SetBg(bool isNormal)
    {
        // true selects the setting1 sprite and false selects setting2.
        m_bgSprite.spriteName = (isNormal) ? "juntuanduijue_juntuan_setting1" : "juntuanduijue_juntuan_setting2";
    }

    /// <summary>
    /// 展示家族信息
    /// </summary>
    public void ShowFamilyInfo(FamilyNameData familyNameData)
    {
        // familyNameData must not be null, since both of its fields are read below.
        m_infoBox.SetActive(true);
        m_familyName.text = familyNameData.FamilyName;
        m_familyCount.text = familyNameData.Count;
    }

    /// <summary>
    /// 隐藏自己的信息显示
    /// </summary>
    public void HideFamilyInfo()
    {
        m_infoBox.SetActive(false);
    }

}
