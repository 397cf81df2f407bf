/*
 * Shows the center panel of the pet info view: a header that switches between normal and max, and
 * a scrolling grid of property rows, each with its current value, next value and gain.
 * PetInfoCommonCenterUI creates rows on demand, reuses them across calls and disables any extras,
 * then has the grid reposition and resets the scroll afterwards. Each row holds two sets of icon,
 * name and current labels, one for normal and one for max, and writes only the set that matches
 * isMax. ShowFXU creates an effect under the header on first use and restarts it, and SetData
 * hides it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetInfoCommonCenterItemUI : UIBase
{
    UISprite Sprite_Bg;
    GameObject Info_Normal;
    GameObject Info_Max;
    UISprite[] Sprite_Property;
    UILabel[] Label_Name;
    UILabel[] Label_Cur;
    UILabel Label_Next;
    UILabel Label_Addition;

    public PetInfoCommonCenterItemUI(GameObject parentGo)
        : base("PetSys/PetInfo_Common_Center_Item", parentGo)
    {
        Sprite_Bg = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Bg");
        Info_Normal = TGCommonFunc.GetGameObjectByName(m_root, "Info_Normal");
        Info_Max = TGCommonFunc.GetGameObjectByName(m_root, "Info_Max");
        Label_Next = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Next");
        Label_Addition = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Addition");

        // Index 0 of each array belongs to Info_Normal and index 1 to Info_Max, matching typeIndex
        // in SetData.
        Sprite_Property = new UISprite[2];
        Sprite_Property[0] = TGCommonFunc.GetComponentByName<UISprite>(Info_Normal, "Sprite_Property");
        Sprite_Property[1] = TGCommonFunc.GetComponentByName<UISprite>(Info_Max, "Sprite_Property");
        Label_Name = new UILabel[2];
        Label_Name[0] = TGCommonFunc.GetComponentByName<UILabel>(Info_Normal, "Label_Name");
        Label_Name[1] = TGCommonFunc.GetComponentByName<UILabel>(Info_Max, "Label_Name");
        Label_Cur = new UILabel[2];
        Label_Cur[0] = TGCommonFunc.GetComponentByName<UILabel>(Info_Normal, "Label_Cur");
        Label_Cur[1] = TGCommonFunc.GetComponentByName<UILabel>(Info_Max, "Label_Cur");
    }
    public override void Destroy()
    {
        Sprite_Bg = null;
        Info_Normal = null;
        Info_Max = null;
        Label_Next = null;
        Label_Addition = null;
        Sprite_Property = null;
        Label_Name = null;
        Label_Cur = null;
        base.Destroy();
    }

    public void SetData(PetPropertyItemData data, int index, bool isMax)
    {
        Enable(true);
        // Background is shown only on even rows (0, 2, 4…), which stripes the list.
        Sprite_Bg.gameObject.SetActive(index % 2 == 0);
        Info_Normal.SetActive(!isMax);
        Info_Max.SetActive(isMax);

        int typeIndex = isMax ? 1 : 0;
        Sprite_Property[typeIndex].spriteName = data.icon;
        Label_Name[typeIndex].text = data.name;
        Label_Cur[typeIndex].text = data.GetValueStr(data.value);
        // Next value and gain are written in both states. Example: value 100 and next 120 give "+"
        // plus GetValueStr(20).
        Label_Next.text = data.GetValueStr(data.nextVaule);
        Label_Addition.text = "+" + data.GetValueStr(data.nextVaule - data.value);
    }
}

public class PetInfoCommonCenterUI : UIBase
{
    GameObject Header;
    GameObject Header_Normal;
    GameObject Header_Max;
    GameObject ScrollView_InfoGo;
    UIScrollView ScrollView_Info;
    UIGrid Grid_ScrollView_Info;
    List<PetInfoCommonCenterItemUI> m_itemList;

    /// <summary>
    /// Created lazily by ShowFXU; null until its first call.
    /// </summary>
    GameObject FXU_SoulType_AttributeChange;

    UISprite Sprite_Line;

    public PetInfoCommonCenterUI(GameObject parentGo)
        :base("PetSys/PetInfo_Common_Center", parentGo)
    {
        Header = TGCommonFunc.GetGameObjectByName(m_root, "Header");
        Header_Normal = TGCommonFunc.GetGameObjectByName(Header, "Normal");
        Header_Max = TGCommonFunc.GetGameObjectByName(Header, "Max");
        ScrollView_InfoGo = TGCommonFunc.GetGameObjectByName(m_root, "ScrollView_Info");
        ScrollView_Info = ScrollView_InfoGo.GetComponent<UIScrollView>();
        Grid_ScrollView_Info = ScrollView_InfoGo.GetComponent<UIGrid>();
        m_itemList = new List<PetInfoCommonCenterItemUI>();
        Sprite_Line = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Line");
    }
    public override void Destroy()
    {
        // Rows are destroyed before base.Destroy tears down the root they are parented under.
        if (m_itemList != null)
        {
            for (int i = 0; i < m_itemList.Count; i++)
            {
                m_itemList[i].Destroy();
            }
            m_itemList.Clear();
            m_itemList = null;
        }
        Header = null;
        Header_Normal = null;
        Header_Max = null;
        ScrollView_InfoGo = null;
        ScrollView_Info = null;
        Grid_ScrollView_Info = null;
        Sprite_Line = null;
        base.Destroy();
    }

    public void SetData(PetItemData data, PetChildSysType type)
    {
        int i = 0;
        bool isMax = data.MaxByType(type);
        Header_Normal.SetActive(!isMax);
        Header_Max.SetActive(isMax);

        // A row is created only when i reaches the current list size, so the list grows one row at
        // a time and never shrinks.
        for (; i < data.GetPropertyDataList().Count; i++)
        {
            if (i == m_itemList.Count)
            {
                var ui = new PetInfoCommonCenterItemUI(ScrollView_InfoGo);
                m_itemList.Add(ui);
            }
            m_itemList[i].SetData(data.GetPropertyDataList()[i], i, isMax);
        }
        // Rows left over from a longer earlier list are disabled, not destroyed, so later calls
        // can reuse them.
        for (; i < m_itemList.Count; i++)
        {
            m_itemList[i].Enable(false);
        }

        // Asks the grid to lay out again, because rows may have been added, enabled or disabled.
        Grid_ScrollView_Info.repositionNow = true;

        // The handler is assigned rather than added, so each call replaces the previous one. After
        // layout it returns the scroll view to its start position.
        Grid_ScrollView_Info.onReposition = () =>
        {
            ScrollView_Info.ResetPosition();
        };

        // Hides any effect from earlier so it does not linger over the new data.
        if (FXU_SoulType_AttributeChange != null)
        {
            FXU_SoulType_AttributeChange.SetActive(false);
        }
    }

    public void ShowFXU()
    {
        if (FXU_SoulType_AttributeChange == null)
        {
            FXU_SoulType_AttributeChange = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_SoulType_AttributeChange", Header);

            var particle = FXU_SoulType_AttributeChange.GetComponent<ParticleRenderQSetter>();
            // Passes the line sprite to the effect's ParticleRenderQSetter through m_useSprite.
            particle.m_useSprite = this.Sprite_Line;
        }

        // Deactivating first makes the activation happen afresh on every call, so the effect
        // replays even if it was still active.
        FXU_SoulType_AttributeChange.SetActive(false);
        FXU_SoulType_AttributeChange.SetActive(true);
    }
}
