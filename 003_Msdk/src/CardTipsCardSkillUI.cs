/*
 * Shows one skill icon with its level in the card tips. Pressing the icon calls the shared
 * skill-tips manager's ShowTips, and releasing it calls HideTips. The prefab comes from
 * CardTipsDialogMgr's loaded prefab dictionary.
 */
using UnityEngine;

public class CardTipsCardSkillUI
{
    private GameObject m_gameObject;
    private UITexture Texture_SkillIcon;
    private UILabel Label_Level;
    private CardTipsCardSkillData m_data;

    public CardTipsCardSkillUI(GameObject parent)
    {
        m_gameObject = PubMethod.GetInstanceGobyPrefab(CardTipsDialogMgr.GetInstance().prefabGoDict["CardTipsDialog/CardTipsCardSkill"] as GameObject, parent);

        Texture_SkillIcon = TGCommonFunc.GetComponentByName<UITexture>(m_gameObject, "Texture_SkillIcon");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Level");

        TGCommonFunc.AddBtnMsg(m_gameObject, ShowTips, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(m_gameObject, HideTips, UIButtonMsg.Trigger.OnRelease);
    }

    public void SetData(CardTipsCardSkillData data)
    {
        // Data without skillData is ignored, and m_data is only stored here, so pressing before a
        // valid SetData shows no tip.
        if (data != null && data.skillData != null)
        {
            m_data = data;

            // The icon arrives through a callback that may run after Destroy, so it checks the
            // cleared field before use; the negated isOpen flag is passed through.
            PubMethod.GetSkillIcon(data.skillData.skillIcon_, !data.isOpen, material =>
            {
                if (Texture_SkillIcon == null)
                {
                    return;
                }
                Texture_SkillIcon.material = material as Material;
            });
            Label_Level.text = data.skillData.skill_show_level_.ToString();
        }
    }

    private void ShowTips(GameObject go)
    {
        if (m_data != null)
        {
            CardTipsDialogSkillTipsMgr.GetInstance().ShowTips(m_data, go, new Vector3(0, 50, 0), ESkillTipsPosAlign.BottomCenter);
        }
    }

    private void HideTips(GameObject go)
    {
        CardTipsDialogSkillTipsMgr.GetInstance().HideTips();
    }

    public void Destroy()
    {
        Texture_SkillIcon = null;
        Label_Level = null;

        if (m_gameObject != null)
        {
            Object.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }
}
