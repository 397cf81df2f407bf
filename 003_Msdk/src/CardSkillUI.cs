/*
 * Shows one skill button. The constructor binds the icon texture and level label and registers the
 * click callback. SetSkillData records the skill ID, reloads the icon material only when the icon
 * or gray-icon value differs from the previous data, and shows the level label unless the skill is
 * closed.
 */
using UnityEngine;

/// <summary>
/// 卡牌技能UI
/// </summary>
public class CardSkillUI
{
    private GameObject m_skillGo;
    private UITexture m_skillIcon;
    private UILabel m_skillLevel;
    private int m_skillID;
    private CardSkillData m_lastSkillData;

    /// <summary>
    /// 构造函数
    /// </summary>
    public CardSkillUI(GameObject go, UIMsgDelegate callBack)
    {
        m_skillGo = go;
        m_skillIcon = TGCommonFunc.GetComponentByName<UITexture>(m_skillGo, "CardSkillIcon");
        m_skillLevel = TGCommonFunc.GetComponentByName<UILabel>(m_skillGo, "Label_Level");
        TGCommonFunc.AddBtnMsg(m_skillGo, callBack, UIButtonMsg.Trigger.OnClick, AudioType.Normal);
    }

    #region 接口
    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetSkillData(CardSkillData data)
    {
        m_skillID = data.m_skillID;
        // The first call always loads an icon. Later calls load one only when either icon field
        // differs from the stored data.
        if (m_lastSkillData == null || m_lastSkillData.m_skillIcon != data.m_skillIcon || m_lastSkillData.m_skillIconGray != data.m_skillIconGray)
        {
            // The material is delivered through a callback, so the icon field is checked again
            // there; Destroy may have cleared it in the meantime.
            PubMethod.GetSkillIcon(data.m_skillIcon, data.m_skillIconGray,
            (UnityEngine.Object material) =>
            {
                if (m_skillIcon == null)
                {
                    return;
                }

                m_skillIcon.material = material as Material;

            }
            );
            // The data object itself is stored, not a copy. If the caller changes that same object
            // and passes it again, the comparison sees no difference and the icon is not reloaded.
            m_lastSkillData = data;
        }
        m_skillLevel.gameObject.SetActive(!data.m_isClose);
        m_skillLevel.text = data.m_skillLevel;
    }

    /// <summary>
    /// 获得toggle 
    /// </summary>
    public UIToggle GetUIToggle()
    {
        // The toggle is looked up on every call and is null if the skill object has none.
        return m_skillGo.GetComponent<UIToggle>();
    }
    /// <summary>
    /// 获取SkillID 
    /// </summary>
    public int GetSkillID()
    {
        return m_skillID;
    }
    #endregion 接口

    /// <summary>
    /// Only the references are dropped. Unlike the other UI classes here, the skill GameObject is
    /// not destroyed.
    /// </summary>
    public void Destroy()
    {
        m_skillIcon = null;
        m_skillLevel = null;
        m_skillGo = null;
    }
}
