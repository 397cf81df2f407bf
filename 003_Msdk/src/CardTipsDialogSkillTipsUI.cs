/*
 * Builds the skill tip popup under the UI camera from the prefab loaded by CardTipsDialogMgr. It
 * fills the icon, name, level, type and description, then places the popup next to the pressed
 * object. SetData should run before SetPos, because the background height it adjusts is used for
 * alignment.
 */
using UnityEngine;

public class CardTipsDialogSkillTipsUI
{
    private GameObject m_gameObject;
    private UISprite Sprite_TipsBg;
    private UITexture Texture_SkillIcon;
    private UILabel Label_Name;
    private UILabel Label_Level;
    private UILabel Label_Type;
    private UILabel Label_Desc;

    public CardTipsDialogSkillTipsUI()
    {
        GameObject uiCamera = EldaRaCore.GetIntance().GetUICameraGO();
        m_gameObject = PubMethod.GetInstanceGobyPrefab(CardTipsDialogMgr.GetInstance().prefabGoDict["CardTipsDialog/CardTipsDialogSkillTips"] as GameObject, uiCamera);

        Sprite_TipsBg = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_TipsBg");
        Texture_SkillIcon = TGCommonFunc.GetComponentByName<UITexture>(m_gameObject, "Texture_SkillIcon");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Name");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Level");
        Label_Type = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Type");
        Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Desc");
    }

    public GameObject gameObject
    {
        get { return m_gameObject; }
    }

    public void SetData(CardTipsCardSkillData data)
    {
        if (data != null && data.skillData != null)
        {
            // The description height is measured before the new text, so the background grows or
            // shrinks by the same amount: 40 before and 100 after adds 60.
            int oldHeight = Label_Desc.height;
            PubMethod.GetSkillIcon(data.skillData.skillIcon_, false, material =>
            {
                if (Texture_SkillIcon == null)
                {
                    return;
                }
                Texture_SkillIcon.material = material as Material;
            });
            Label_Name.text = data.skillData.skillName_;
            Label_Level.text = data.skillData.skill_show_level_ + "级";
            // isActive_ equal to 1 picks the first of two type labels; any other value picks the
            // second.
            Label_Type.text = data.skillData.isActive_ == 1 ? "（主动）" : "（被动）";
            // The description is prefixed with an NGUI colour tag.
            Label_Desc.text = "[85d8ff]" + data.skillData.getSkillDesc(EldaRaCore.GetIntance().local_client_id_, data.cardId);
            Sprite_TipsBg.height += Label_Desc.height - oldHeight;
        }
    }

    public void SetPos(GameObject parent, Vector3 offset, ESkillTipsPosAlign align)
    {
        if (parent != null)
        {
            // Starts at the parent's world position, then shifts in local units by the background
            // size.
            m_gameObject.transform.position = parent.transform.position;
            // With a 300 by 200 background, BottomCenter adds (-150, 200) and TopCenter adds
            // (-150, -200) before the offset. Any other align value applies only the offset.
            switch (align)
            {
                    case ESkillTipsPosAlign.TopCenter:
                    m_gameObject.transform.localPosition += new Vector3(-Sprite_TipsBg.width / 2f, -Sprite_TipsBg.height, 0);
                    break;
                    case ESkillTipsPosAlign.BottomCenter:
                    m_gameObject.transform.localPosition += new Vector3(-Sprite_TipsBg.width / 2f, Sprite_TipsBg.height, 0);
                    break;
            }
            m_gameObject.transform.localPosition += offset;
        }
    }

    /// <summary>
    /// Clears the widget fields, which also makes a late icon callback return early, and destroys
    /// the popup.
    /// </summary>
    public void Destroy()
    {
        Sprite_TipsBg = null;
        Texture_SkillIcon = null;
        Label_Name = null;
        Label_Level = null;
        Label_Type = null;
        Label_Desc = null;

        if (m_gameObject != null)
        {
            Object.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }
}
