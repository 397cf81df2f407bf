/*
 * Drives a battle popup that shows one unit's name, element sprite, optional HP and a scrollable
 * list of buff rows. The constructor finds the child widgets by name and hides the panel. Callers
 * fill it with Refresh and then open it with Show(true), which lays out the rows and sizes the
 * background, clip region and drag collider to fit them. BuffItem rows are pooled in m_buffs: new
 * rows are created only when more data arrives than rows exist, and extra rows are hidden rather
 * than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleBuffPanel
{
    /// <summary>
    /// Bounds for the height worked out in ReSize, which adds 20 to the content height, so content
    /// under 134 units still gives 154 and content over 234 is capped at 254 and scrolls.
    /// </summary>
    private const int m_min = 154;
    private const int m_max = 254;

    GameObject m_buffPanel = null;

    /// <summary>
    /// 英雄名称
    /// </summary>
    UILabel m_heroNameLabel = null;

    /// <summary>
    /// 英雄生命栏
    /// </summary>
    GameObject m_propertyPanel = null;
    UILabel m_hpLabel = null;
    
    UIPanel m_panel;
    UITable m_table;
    UIScrollView m_scrollView;
    /// <summary>
    /// Row pool, grown by Refresh and never shrunk; row i always shows datas[i].
    /// </summary>
    List<BuffItem> m_buffs;
    UISprite m_background;
    BoxCollider2D m_dragCollider;
    UISprite m_elementSprite;

    public BattleBuffPanel(GameObject panel)
    {
        m_buffPanel = panel;
        m_heroNameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_buffPanel, "Label_Name");
        m_elementSprite = TGCommonFunc.GetComponentByName<UISprite>(m_buffPanel, "Sprite_Element");
        m_propertyPanel = TGCommonFunc.GetGameObjectByName(m_buffPanel, "HeroProperty");
        m_hpLabel = TGCommonFunc.GetComponentByName<UILabel>(m_buffPanel, "Label_Hp");

        m_panel = TGCommonFunc.GetComponentByName<UIPanel>(m_buffPanel, "BuffList");
        m_table = TGCommonFunc.GetComponentByName<UITable>(m_buffPanel, "BuffList");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_buffPanel, "BuffList");
        m_buffs = new List<BuffItem>();

        // The "Black" object works as a dismiss area: clicking it hides the panel.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_buffPanel, "Black"), delegate(GameObject go)
        {
            Show(false);
        }, UIButtonMsg.Trigger.OnClick, AudioType.AT_Touch);

        m_background = TGCommonFunc.GetComponentByName<UISprite>(m_buffPanel, "Sprite_WinBg");

        m_dragCollider = TGCommonFunc.GetComponentByName<BoxCollider2D>(m_buffPanel, "DragCollider");

        // The panel stays hidden until Show(true); Refresh does not make it visible.
        m_buffPanel.SetActive(false);
    }

    public void Show(bool show)
    {
        m_buffPanel.SetActive(show);
        // The table is laid out before ReSize so the bounds are measured on rows at their final
        // positions, and the scroll is reset after the clip region has changed.
        if (show)
        {
            m_table.Reposition();
            ReSize();
            m_scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Refresh only fills widgets and does no layout, so Show(true) must follow for sizes to match
    /// the new rows; skillBuff is read only when showHp is true.
    /// </summary>
    public void Refresh(GameClient.SkillBuffData skillBuff, GameClient.BuffStateData[] datas, bool showHp, string name, string element)
    {
        m_heroNameLabel.text = name;
        m_elementSprite.spriteName = element;
        if (showHp)
        {
            m_hpLabel.text = string.Format("{0}/{1}", skillBuff.m_nCurHP, skillBuff.m_nMaxHP);
            m_propertyPanel.SetActive(true);
        }
        else
        {
            m_propertyPanel.SetActive(false);
        }

        // Example: with 3 pooled rows and 5 entries, two rows are created under the table; with 5
        // pooled rows and 2 entries, rows 2 to 4 are hidden.
        if (datas.Length > m_buffs.Count)
        {
            for (int i = m_buffs.Count, max = datas.Length; i < max; ++i)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("FieldSys/BuffItem",m_table.gameObject);
                m_buffs.Add(new BuffItem(go));
            }
        }
        else
        {
            for (int i = datas.Length, max = m_buffs.Count; i < max; ++i)
            {
                m_buffs[i].Show(false);
            }
        }

        for (int i = 0, max = datas.Length; i < max; ++i)
        {
            // A null entry hides its row but keeps its slot, so later entries stay at their own
            // index.
            if (datas[i] != null)
            {
                m_buffs[i].Show(true);
                m_buffs[i].Refresh(datas[i]);
            }
            else
            {
                m_buffs[i].Show(false);
            }
        }
    }

    /// <summary>
    /// 重排面板
    /// 包括面板背景、裁剪区域和拖拽区域
    /// </summary>
    public void ReSize()
    {
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(m_panel.transform);
        // Example: content 300 high gives 320, clamped to 254; content 100 high gives 120, raised
        // to 154.
        int height = (int)Mathf.Clamp(bounds.size.y + 20, m_min, m_max);
        m_background.height = height;

        // The clip area is 10 units shorter than the background, and its width is fixed at 370,
        // the same width as the drag collider.
        m_panel.baseClipRegion = new Vector4(0f, 0f, 370, height - 10);

        m_dragCollider.size = new Vector3(370, height);
    }

    /// <summary>
    /// Only drops references; the row GameObjects are not destroyed here, and BuffItem.Destory
    /// likewise only clears its fields.
    /// </summary>
    public void Destory()
    {
        m_buffPanel = null;
        m_heroNameLabel = null;
        m_propertyPanel = null;
        m_hpLabel = null;
        m_panel = null;
        m_table = null;
        m_scrollView = null;
        if (m_buffs != null)
        {
            for (int i = 0; i < m_buffs.Count; ++i)
            {
                m_buffs[i].Destory();
            }
            m_buffs.Clear();
        }
        m_background = null;
        m_dragCollider = null;
        m_elementSprite = null;
    }

    public class BuffItem
    {
        /// <summary>
        /// item容器
        /// </summary>
        GameObject m_item;
        
        /// <summary>
        /// buffIcon
        /// </summary>
        UISprite m_icon;

        UILabel m_nameLabel;
        UILabel m_timeLabel;
        UILabel m_descriptLabel;

        Color m_buffColor = new Color(133f/255, 216f/255f, 1);
        Color m_debuffColor = new Color(1, 58/255f, 104/255f);

        public BuffItem(GameObject item)
        {
            m_item = item;
            m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_item, "BuffIcon");
            m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "BuffName");
            m_timeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "BuffTime");
            m_descriptLabel = TGCommonFunc.GetComponentByName<UILabel>(m_item, "BuffDescript");
        }

        public void Show(bool show)
        {
            m_item.SetActive(show);
        }

        public void Refresh(GameClient.BuffStateData data)
        {
            m_icon.spriteName = data.m_strIcon;
            m_nameLabel.text = data.m_strName;
            // The round label is shown only for a positive count; zero or negative hides it.
            if (data.m_nRound > 0)
            {
                m_timeLabel.gameObject.SetActive(true);
                m_timeLabel.text = string.Format("持续{0}回合", data.m_nRound);
            }
            else
            {
                m_timeLabel.gameObject.SetActive(false);
            }
            m_descriptLabel.text = data.m_strDesc;
            // Any value other than 1 is treated as a buff and uses m_buffColor.
            if (data.m_isDebuff == 1)
            {
                m_descriptLabel.color = m_debuffColor;
            }
            else
            {
                m_descriptLabel.color = m_buffColor;
            }
        }

        public void Destory()
        {
            m_item = null;
            m_icon = null;
            m_nameLabel = null;
            m_timeLabel = null;
            m_descriptLabel = null;
        }
    }
}
