/*
 * One selectable pet row: the pet icon, star count, protection item, a sleeping marker, a grid of
 * main properties and a select button. SetData stores the row's list index, fills the child UIs
 * and the pooled property rows, and enables the button only when the pet's protecting flag is
 * false. A button tap passes the stored index to the IPetSelectDialogCallback, which maps it back
 * to its own list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetSelectItemUI : UIBase
{
    private PetCommonItemUI PetItem;
    private PetStarUI Star;
    private PetProtectionItemUI Protection;
    private GameObject Sleeping;
    private GameObject Btn_Select;
    private UISprite Sprite_Btn_Select;
    private UILabel Label_Btn_Select;
    private Collider2D Collider_Btn_Select;
    private UIGrid BasePropertyList;
    private IPetSelectDialogCallback m_callback;
    /// <summary>
    /// The position of this row's pet in the owner's list. It is read when the button is tapped, so
    /// the value from the latest SetData is used.
    /// </summary>
    private int m_index;

    private List<PetBasePropertyItemUI> m_basePropertyItemUIList;

    public PetSelectItemUI(IPetSelectDialogCallback callback, GameObject parentGo)
        : base("PetSys/PetSelectItem", parentGo)
    {
        m_callback = callback;

        PetItem = new PetCommonItemUI(TGCommonFunc.GetGameObjectByName(m_root, "PetItem"));
        Star = new PetStarUI(TGCommonFunc.GetGameObjectByName(m_root, "Star"));
        Protection = new PetProtectionItemUI(TGCommonFunc.GetGameObjectByName(m_root, "Protection"));
        Sleeping = TGCommonFunc.GetGameObjectByName(m_root, "Sleeping");

        Btn_Select = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Select");
        Collider_Btn_Select = Btn_Select.GetComponent<Collider2D>();
        // The sprite and label that EnableBtn restyles.
        Sprite_Btn_Select = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Background");
        Label_Btn_Select = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label");
        BasePropertyList = TGCommonFunc.GetComponentByName<UIGrid>(m_root, "BasePropertyList");
        m_basePropertyItemUIList = new List<PetBasePropertyItemUI>();

        TGCommonFunc.AddBtnMsg(Btn_Select, (gg) =>
        {
            m_callback.OnSelect(m_index);
        });
    }

    public override void Destroy()
    {
        if (PetItem != null)
        {
            PetItem.Destroy();
            PetItem = null;
        }
        if (Star != null)
        {
            Star.Destroy();
            Star = null;
        }
        if (Protection != null)
        {
            Protection.Destroy();
            Protection = null;
        }
        if (m_basePropertyItemUIList != null)
        {
            for (int i = 0; i < m_basePropertyItemUIList.Count; i++)
            {
                m_basePropertyItemUIList[i].Destroy();
            }
            m_basePropertyItemUIList.Clear();
            m_basePropertyItemUIList = null;
        }
        Sleeping = null;
        Btn_Select = null;
        Collider_Btn_Select = null;
        Sprite_Btn_Select = null;
        Label_Btn_Select = null;
        BasePropertyList = null;

        base.Destroy();
    }

    public void SetData(PetItemData data, int index)
    {
        Enable(true);
        m_index = index;
        PetItem.SetData(data);
        Star.SetStarNum(data.starLevel);
        Protection.SetData(data);
        // The sleeping marker and the button state both follow protecting: a protecting pet shows
        // no marker and gets a disabled button.
        Sleeping.SetActive(!data.protecting);
        EnableBtn(!data.protecting);

        int i = 0;
        List<PetPropertyItemData> dataList = data.GetMainPropertyDataList();
        // The pool grows only when i reaches its size, and surplus rows are disabled; 4 pooled
        // rows and 2 properties disable rows 3 and 4.
        for (; i < dataList.Count; i++)
        {
            if (i == m_basePropertyItemUIList.Count)
            {
                var item = new PetBasePropertyItemUI("PetSys/PetSys_BasePropertyItem_Short", BasePropertyList.gameObject);
                m_basePropertyItemUIList.Add(item);
            }

            m_basePropertyItemUIList[i].SetData(dataList[i], true);
        }
        for (; i < m_basePropertyItemUIList.Count; i++)
        {
            m_basePropertyItemUIList[i].Enable(false);
        }
        // A grid re-layout is requested because rows may have changed in number or visibility.
        BasePropertyList.repositionNow = true;
    }

    /// <summary>
    /// Enabled uses sprite button2, a label color of 245 of 255 on every channel and an active
    /// collider. Disabled uses button2_0, a label color of 135, 150 and 162 of 255 and no collider,
    /// so the row gets no taps.
    /// </summary>
    public void EnableBtn(bool enable)
    {
        Sprite_Btn_Select.spriteName = enable ? "button2" : "button2_0";
        Label_Btn_Select.color = enable ? new Color(245f / 255, 245f / 255, 245f / 255) : new Color(135f / 255, 150f / 255, 162f / 255);
        Collider_Btn_Select.enabled = enable;
    }
}
