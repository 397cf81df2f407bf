/*
 * Holds the showcase dialog's widgets, which PetShowDialogMgr fills piece by piece through
 * setters. The constructor binds two icon slots named PetCommonItem0 and PetCommonItem1, the text
 * labels, the element sprite and the destiny table. It also routes the background tap to the
 * callback's OnClose. Destiny rows are pooled and reused across SetDestinyInfo calls. Destroy
 * releases the icons and pooled rows before the base class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetShowDialogUI : UIBase
{
    private GameObject Sprite_BlackBg;
    private List<PetCommonItemUIBase> PetCommonItemList;
    private UILabel Label_Name;
    private UILabel Label_HeroType;
    private UILabel Label_Word;
    private UISprite Sprite_ShiLiBg;
    private UITable DestinyList;
    private List<PetDestinyItemUI> m_petDestinyItemUIList;

    public PetShowDialogUI(IPetShowDialogCallback callback) : base("PetSys/PetShowDialog")
    {
        Sprite_BlackBg = TGCommonFunc.GetGameObjectByName(m_root, "Btn_CloseBg");

        PetCommonItemList = new List<PetCommonItemUIBase>();
        // Two slots: one for the normal icon and one for the human icon that PetShowDialogMgr may
        // add.
        for (int i = 0; i < 2; i++)
        {
            PetCommonItemList.Add(new PetCommonItemUIBase(TGCommonFunc.GetGameObjectByName(m_root, "PetCommonItem" + i)));
        }
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_CardName");
        Label_HeroType = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_HeroType");
        Label_Word = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Word");
        Sprite_ShiLiBg = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_ShiLiBg");

        TGCommonFunc.AddBtnMsg(Sprite_BlackBg, (gg) =>
        {
            callback.OnClose();
        });

        DestinyList = TGCommonFunc.GetComponentByName<UITable>(m_root, "DestinyList");
        m_petDestinyItemUIList = new List<PetDestinyItemUI>();
    }

    public override void Destroy()
    {
        if (PetCommonItemList != null)
        {
            for (int i = 0; i < PetCommonItemList.Count; i++)
            {
                PetCommonItemList[i].Destroy();
            }
            PetCommonItemList.Clear();
            PetCommonItemList = null;
        }
        if (m_petDestinyItemUIList != null)
        {
            for (int i = 0; i < m_petDestinyItemUIList.Count; i++)
            {
                m_petDestinyItemUIList[i].Destroy();
            }

            m_petDestinyItemUIList.Clear();
            m_petDestinyItemUIList = null;
        }
        Sprite_BlackBg = null;
        Label_Name = null;
        Label_HeroType = null;
        Label_Word = null;
        Sprite_ShiLiBg = null;

        base.Destroy();
    }

    public void SetName(string name)
    {
        Label_Name.text = name;
    }

    public void SetType(string type)
    {
        Label_HeroType.text = type;
    }

    public void SetHello(string hello)
    {
        Label_Word.text = hello;
    }

    public void SetElement(string spriteName)
    {
        Sprite_ShiLiBg.spriteName = spriteName;
    }

    /// <summary>
    /// Each given icon is set into its slot in order. More
    /// than two would overrun the two slots.
    /// </summary>
    public void SetPetIcon(List<PetCommonItemUIBaseData> iconList)
    {
        if (iconList != null)
        {
            for (int i = 0; i < iconList.Count; i++)
            {
                PetCommonItemList[i].SetData(iconList[i]);
            }
        }
    }

    public void ShowCanBeHuman(bool show)
    {
    }

    /// <summary>
    /// Rows are created on demand under DestinyList; 1 pooled row and 3 datas create rows 2 and 3,
    /// and a later call with 2 datas disables row 3.
    /// </summary>
    public void SetDestinyInfo(List<PetDestinyItemData> datas)
    {
        int i = 0;

        for (; i < datas.Count; i++)
        {
            if (i == m_petDestinyItemUIList.Count)
            {
                var item = new PetDestinyItemUI("PetSys/PetSys_DestinyItem", DestinyList.gameObject);
                m_petDestinyItemUIList.Add(item);
            }

            m_petDestinyItemUIList[i].SetData(datas[i]);
        }
        for (; i < m_petDestinyItemUIList.Count; i++)
        {
            m_petDestinyItemUIList[i].Enable(false);
        }
    }

}
