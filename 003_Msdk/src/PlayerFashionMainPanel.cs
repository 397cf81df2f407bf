/*
 * Runs the player fashion main screen. The constructor finds the labels, grid, toggle and buttons
 * under the given panel root. It creates twelve property rows and wraps six equip slots. It sends
 * the role drag, toggle click, slot drag or click and the four sub-screen buttons to the callback.
 * After that, the owner pushes state in through the setters and the Refresh methods, which only
 * write to these cached widgets. Destroy releases the rows and slots and clears all references, so
 * nothing else should be called after it.
 */
using static GameClient;
using ProtoTable;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerFashionMainPanel
{
    private GameObject m_panel = null;

    private UILabel m_propertyTitle;
    private UIGrid m_propertyGrid;
    private UIScrollView m_propertyScrollView;
    /// <summary>
    /// Property rows in display order. RefreshFashionProperty appends rows when it needs more and
    /// only hides the extras, so the list is emptied only by Destroy.
    /// </summary>
    private List<AllFashionPropertyItem> m_propertyItems;
    /// <summary>
    /// Lower bound on visible rows: when attributes plus effects number fewer than this, the
    /// remaining rows are drawn empty so the list keeps this length.
    /// </summary>
    private readonly int m_minCount = 12;

    private UILabel m_playerName;
    private UIToggle m_showFashionToggle;
    private UILabel m_toggleLabel;

    /// <summary>
    /// Slot wrappers indexed by slot number; RefreshEquipFashions, SetLockText and
    /// ShowEquipItemTips all use the same index for their list arguments.
    /// </summary>
    private List<PlayerFashionEquipItem> m_equipFashion;

    private GameObject m_colorBtn;

    public PlayerFashionMainPanel(GameObject panel, IPlayerFashionSysCallback callback)
    {
        m_panel = panel;

        m_propertyTitle = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_Title");

        m_propertyGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_panel, "PropertyList");
        // The grid and the scroll view come from the same PropertyList object, so one node both
        // lays out and scrolls the rows.
        m_propertyScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_panel, "PropertyList");
        m_propertyItems = new List<AllFashionPropertyItem>();

        // Creating the minimum number of rows here means a refresh with twelve or fewer entries
        // does not need to instantiate anything.
        for (int i = 0; i < m_minCount; i++)
        {
            var newGO = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/AllPropertyItem", m_propertyGrid.gameObject);
            m_propertyItems.Add(new AllFashionPropertyItem(newGO));
        }

        m_playerName = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_RoleName");
        var roleTexture = TGCommonFunc.GetComponentByName<RotateTexture>(m_panel, "Texture_Role");
        roleTexture.OnDragAction = callback.OnRotatePlayer;
        m_showFashionToggle = TGCommonFunc.GetComponentByName<UIToggle>(m_panel, "Toggle_ShowFashion");
        m_showFashionToggle.optionCanBeNone = true;
        // The click handler passes nothing to the callback; the owner sets the shown state back
        // through SetShowFashion or SetShowFashionToggle.
        TGCommonFunc.AddBtnMsg(m_showFashionToggle.gameObject, (GameObject obj) => { callback.OnShowFashion(); },
            UIButtonMsg.Trigger.OnClick);
        m_toggleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_showFashionToggle.gameObject, "Label_Toggle");

        var equipFashionParent = TGCommonFunc.GetGameObjectByName(m_panel, "FashionList");
        // ReplaceFashionList is added at runtime to the slot parent and reports slot drags and
        // clicks to the callback, so the slots get no handlers of their own here.
        var replaceComponent = equipFashionParent.AddComponent<ReplaceFashionList>();
        replaceComponent.ReplaceAction = callback.OnDragEquipFashion;
        replaceComponent.ClickAction = callback.OnClickFashionItems;
        m_equipFashion = new List<PlayerFashionEquipItem>();
        // Slots are looked up as EquipFashion0 to EquipFashion5; the list index is the slot
        // number.
        for (int i = 0; i < 0 + 6; i++)
        {
            var equipFashionGO = TGCommonFunc.GetGameObjectByName(equipFashionParent, "EquipFashion" + i);
            m_equipFashion.Add(new PlayerFashionEquipItem(equipFashionGO));
        }

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_panel, "Button_Fuse"), (GameObject obj) =>
        {
            callback.OnChangeSubSys(FashionSubSys.Fuse);
        }, UIButtonMsg.Trigger.OnClick);

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_panel, "Button_Bag"), (GameObject obj) =>
        {
            callback.OnChangeSubSys(FashionSubSys.Bag);
        }, UIButtonMsg.Trigger.OnClick);

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_panel, "Button_Shop"), (GameObject obj) =>
        {
            callback.OnChangeSubSys(FashionSubSys.Shop);
        }, UIButtonMsg.Trigger.OnClick);

        // Kept in a field because SetShowDisplayColorButton toggles its visibility later.
        m_colorBtn = TGCommonFunc.GetGameObjectByName(m_panel, "Button_DisplayColor");
        TGCommonFunc.AddBtnMsg(m_colorBtn, (GameObject obj) => { callback.OnChangeSubSys(FashionSubSys.DisplayColor); },
            UIButtonMsg.Trigger.OnClick);
    }

    public void Show(bool show)
    {
        m_panel.SetActive(show);
    }

    public void SetShowFashionToggleText(string text)
    {
        m_toggleLabel.text = text;
    }

    public void SetShowDisplayColorButton(bool bo)
    {
        m_colorBtn.SetActive(bo);
    }

    public void SetPropertyTitle(string title)
    {
        m_propertyTitle.text = title;
    }

    /// <summary>
    /// Fills rows with attributes first, then effects, then empty rows. For example, 8 attributes
    /// and 7 effects give count = max(12, 15) = 15: rows 0 to 7 show attributes and rows 8 to 14
    /// show effects[i - 8]. With 3 attributes and 2 effects, count stays 12 and rows 5 to 11 are
    /// empty.
    /// </summary>
    public void RefreshFashionProperty(List<AllFashionPropertyData> datas, List<FashionEffectData> effectDatas)
    {
        int count = Mathf.Max(m_minCount, datas.Count + effectDatas.Count);

        // Extra rows are hidden rather than destroyed, so a later, larger refresh reuses them
        // before creating new ones.
        if (m_propertyItems.Count < count)
        {
            for (int i = m_propertyItems.Count; i < count; i++)
            {
                var newGO = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/AllPropertyItem",
                    m_propertyGrid.gameObject);
                m_propertyItems.Add(new AllFashionPropertyItem(newGO));
            }
        }
        else
        {
            for (int i = count; i < m_propertyItems.Count; i++)
            {
                m_propertyItems[i].Show(false);
            }
        }

        for (int i = 0; i < count; i++)
        {
            m_propertyItems[i].Show(true);

            if (datas.Count > i)
            {
                // The flag is true on even rows, so it alternates by row position whichever kind
                // of entry fills the row.
                m_propertyItems[i].Refresh(datas[i], i % 2 == 0);
            }
            else
            {
                int effectIndex = i - datas.Count;
                if (effectDatas.Count > effectIndex)
                {
                    m_propertyItems[i].Refresh(effectDatas[effectIndex], i % 2 == 0);
                }
                else
                {
                    m_propertyItems[i].SetEmpty(i % 2 == 0);
                }
            }
        }

        // Lays the grid out again after the visibility changes, then ResetPosition moves the
        // scroll view back to its start.
        m_propertyGrid.Reposition();
        m_propertyScrollView.ResetPosition();
    }
    public void SetPlayerName(string name)
    {
        m_playerName.text = name;
    }

    public void SetShowFashion(bool show)
    {
        m_showFashionToggle.value = show;
    }

    /// <summary>
    /// Only the first min(datas, lockLevel, six) slots are touched. A lockLevel of -1 unlocks a
    /// slot: a null entry empties it and any other entry shows its quality, atlas and icon. Any
    /// other lock value locks the slot. Example: lockLevel {-1, -1, 5} with datas {a, null, b}
    /// shows a in slot 0, leaves slot 1 empty and locks slot 2, ignoring b.
    /// </summary>
    public void RefreshEquipFashions(List<FashionItemData> datas, List<int> lockLevel)
    {
        int count = Mathf.Min(datas.Count, lockLevel.Count, m_equipFashion.Count);
        
        for (int i = 0; i < count; i++)
        {
            if (lockLevel[i] == -1)
            {
                if (datas[i] != null)
                {
                    m_equipFashion[i].Refresh(datas[i].Quality, datas[i].Atlas, datas[i].Icon);
                }
                else
                {
                    m_equipFashion[i].SetEmpty();
                }
            }
            else
            {
                m_equipFashion[i].SetLock();
            }
        }
    }

    public void SetShowFashionToggle(bool value)
    {
        m_showFashionToggle.value = value;
    }

    /// <summary>
    /// Entries past the sixth slot are skipped; every value, -1 included, is passed to the slot
    /// unchanged.
    /// </summary>
    public void SetLockText(List<int> lockLevel)
    {
        for (int i = 0; i < lockLevel.Count; i++)
        {
            if (m_equipFashion.Count > i)
            {
                m_equipFashion[i].SetLockText(lockLevel[i]);
            }
        }
    }

    /// <summary>
    /// Same bound as SetLockText: tips beyond the slot count are ignored, and slots without a tip
    /// entry keep their state.
    /// </summary>
    public void ShowEquipItemTips(List<bool> tips)
    {
        for (int i = 0; i < tips.Count; i++)
        {
            if (m_equipFashion.Count > i)
            {
                m_equipFashion[i].ShowTips(tips[i]);
            }
        }

    }

    /// <summary>
    /// The null checks on the lists mean a second call skips the row and slot cleanup, since both
    /// lists are null after the first call.
    /// </summary>
    public void Destroy()
    {
        m_panel = null;
        m_propertyTitle = null;
        m_propertyGrid = null;
        m_propertyScrollView = null;
        m_playerName = null;
        m_showFashionToggle = null;
        m_toggleLabel = null;
        m_colorBtn = null;

        if (m_propertyItems != null)
        {
            for (int i = 0; i < m_propertyItems.Count; i++)
            {
                m_propertyItems[i].Destroy();
            }
            m_propertyItems.Clear();
            m_propertyItems = null;
        }

        if (m_equipFashion != null)
        {
            for (int i = 0; i < m_equipFashion.Count; i++)
            {
                m_equipFashion[i].Destroy();
            }
            m_equipFashion.Clear();
            m_equipFashion = null;
        }
    }
}
