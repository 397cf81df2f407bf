/*
 * Shows up to four skill icons as toggles, plus the details of one selected skill. A click on each
 * of the four slots sends that slot's index to the ICardPreviewSysCallback. RefreshSkills clears
 * the icons of unused slots, requests icons for used slots, sets the selected toggle and fills the
 * detail area through SetSelectSkill. Icon materials are applied in callbacks from
 * PubMethod.GetSkillIcon. Each callback checks that its target texture still exists before
 * writing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardPreviewSkillPanel
{
    private GameObject m_skillGo;
    private UITexture m_skillIcon;
    private UILabel m_skillLevel;
    private UILabel m_skillDescript;
    private UILabel m_skillType;
    private UILabel m_skillName;
    private List<UITexture> m_skillSprites;
    private List<UIToggle> m_toggles;

    public CardPreviewSkillPanel(GameObject panel, ICardPreviewSysCallback callback)
    {
        m_skillGo = panel;
        m_skillIcon = TGCommonFunc.GetComponentByName<UITexture>(m_skillGo, "Sprite_CardSkillIcon");
        m_skillLevel = TGCommonFunc.GetComponentByName<UILabel>(m_skillGo, "Label_SkillLevel");
        m_skillDescript = TGCommonFunc.GetComponentByName<UILabel>(m_skillGo, "Label_SkillDescript");
        m_skillType = TGCommonFunc.GetComponentByName<UILabel>(m_skillGo, "Label_SkillType");
        m_skillName = TGCommonFunc.GetComponentByName<UILabel>(m_skillGo, "Label_CardSkillName");
        m_skillSprites = new List<UITexture>();
        m_toggles = new List<UIToggle>();


        for (int i = 0; i < 4; i++)
        {
            GameObject go = TGCommonFunc.GetGameObjectByName(m_skillGo, "CardSkill"+i);
            m_skillSprites.Add(TGCommonFunc.GetComponentByName<UITexture>(go, "CardSkillIcon"));
            m_toggles.Add(go.GetComponent<UIToggle>());
            // Copying i is required. A C# for-loop shares one variable across iterations, so
            // capturing i directly would make every slot report 4.
            int index = i;
            TGCommonFunc.AddBtnMsg(go,
                (btn) =>
                {
                    callback.OnSelectSkill(index);
                }, UIButtonMsg.Trigger.OnClick, AudioType.Play_Normal_Button_Cancel);
        }
    }

    public void RefreshSkills(List<GameClient.SSkillData> skills, int select,int cardId)
    {

        // Only the first four skills get icons. Slots beyond the skill count have their icon
        // cleared.
        for (int i = skills.Count; i < m_skillSprites.Count; i++)
        {
            if (m_skillSprites[i] != null)
                m_skillSprites[i].material = null;
        }
        for (int i = 0; i < skills.Count; i++)
        {
            if (i < m_skillSprites.Count)
            {
                // Copied for the same reason as index in the constructor: each callback must write
                // to its own slot.
                int temp = i;
                PubMethod.GetSkillIcon(skills[i].skillIcon_, false,
                     (material) =>
                     {
                         // Unity's == null is also true for destroyed objects, so a callback that
                         // arrives after the panel is torn down does nothing.
                         if (m_skillSprites[temp] == null)
                             return;
                         m_skillSprites[temp].material = (Material)material;
                     });
            }
        }

        // The toggle and the detail area are guarded separately. A select of 4 or more sets no
        // toggle. A select at or beyond the skill count leaves the previous skill's details
        // showing.
        if (select < m_toggles.Count)
        {
            m_toggles[select].value = true;
        }

        if (select < skills.Count)
        {
            SetSelectSkill(skills[select],cardId);
        }
    }

    public void SetSelectSkill(GameClient.SSkillData skill,int cardId)
    {
        PubMethod.GetSkillIcon(skill.skillIcon_, false,
            (material) =>
                        {
                            if (m_skillIcon == null)
                                return;
                            m_skillIcon.material = (Material)material;
                        });
        // A level of 3 shows as "3级". The type reads 主动 only when isActive_ is 1, and 被动 for any
        // other value.
        m_skillLevel.text = string.Format("{0}级",skill.skill_show_level_);
        m_skillDescript.text = skill.getSkillDesc(EldaRaCore.GetIntance().local_client_id_,cardId);
        m_skillType.text = string.Format("({0})",skill.isActive_==1? "主动" : "被动");
        m_skillName.text = skill.skillName_;
    }
}
