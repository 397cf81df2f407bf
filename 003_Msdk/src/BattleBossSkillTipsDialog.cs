/*
 * Shows a scrollable list of a boss's skills, each row holding an icon and a description. Refresh
 * keeps a pool of BossSkliiTipsItem rows under the "SkillList" grid. It instantiates new rows only
 * when the list is longer than any earlier one and hides the extra rows otherwise. Clicking the
 * "Black" object hides the dialog and then forwards the click to the optional guide callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

// boss技能tips
public class BattleBossSkillTipsDialog
{
    GameObject m_dialog;
    List<BossSkliiTipsItem> m_skliiTipsItems;
    UIGrid m_grid;
    UIScrollView m_scrollView;
    Action<GameObject> m_guideEvent;
    public BattleBossSkillTipsDialog(GameObject dialog, Action<GameObject> guideEvent)
    {
        m_dialog = dialog;
        m_guideEvent = guideEvent;
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_dialog, "SkillList");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_dialog, "SkillList");
        m_skliiTipsItems = new List<BossSkliiTipsItem>();
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Black"), BtnClose, UIButtonMsg.Trigger.OnClick, AudioType.TMP_General_Click);
    }


    private void BtnClose(GameObject go)
    {
        // The hide happens before the callback, so the callback sees the dialog already inactive.
        Show(false);
        if(m_guideEvent != null)
        {
            m_guideEvent(go);
        }
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }
    public void Refresh(List<SSkillData> skills)
    {
        // Rows are never removed from the pool; for example, 3 skills after an earlier 5 leave 5
        // pooled rows with the last 2 hidden.
        if (m_skliiTipsItems.Count < skills.Count)
        {
            for (int i = m_skliiTipsItems.Count; i < skills.Count; i++)
            {
                GameObject item = PubMethod.GetInstanceGObyPath("FieldSys/SkillItem", m_grid.gameObject);
                m_skliiTipsItems.Add(new BossSkliiTipsItem(item));
            }
        }
        else
        {
            for (int i = skills.Count; i < m_skliiTipsItems.Count; i++)
            {
                m_skliiTipsItems[i].Show(false);
            }
        }
        // All rows are hidden, then exactly the first skills.Count rows are shown and filled in
        // order.
        for (int i = 0; i < m_skliiTipsItems.Count; i++)
        {
            m_skliiTipsItems[i].Show(false);
        }
        for (int i = 0; i < skills.Count; i++)
        {
            m_skliiTipsItems[i].Show(true);
            m_skliiTipsItems[i].Refresh(PubMethod.GetSkillIcon(skills[i].skillIcon_), skills[i].skill_Desc_);
        }

        // Repositioning after toggling rows packs the visible ones together, and ResetPosition
        // returns the scroll view to its start.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }


    public void Destory()
    {
        // Only references are dropped here, and each item likewise releases only its own
        // references.
        m_dialog = null;
        if (m_skliiTipsItems !=null)
        {
            for (int i = 0; i < m_skliiTipsItems.Count; i++)
            {
                m_skliiTipsItems[i].Destory();
            }
            m_skliiTipsItems.Clear();
        }
        m_grid = null;
        m_scrollView = null;
        m_guideEvent = null;
    }
}

public class BossSkliiTipsItem
{
    GameObject m_item;
    UITexture m_skillIcon;
    UILabel m_skillDesLabel;
    public BossSkliiTipsItem(GameObject item)
    {
        m_item = item;
        m_skillIcon = TGCommonFunc.GetComponentByName<UITexture>(m_item, "Sprite_Skill");
        m_skillDesLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Skill");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void Refresh(Material material, string descript)
    {
        m_skillIcon.material = material;
        m_skillDesLabel.text = descript;
    }

    public void Destory()
    {
        m_item = null;
        m_skillIcon = null;
        m_skillDesLabel = null;
    }
}
