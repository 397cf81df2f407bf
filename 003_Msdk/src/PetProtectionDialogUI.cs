/*
 * Builds the protection dialog for one pet: a pet icon, its protection item, a scroll view holding
 * a grid of base properties and a destiny table, and three buttons. The constructor finds the
 * widgets and wires the take-off, change and background taps to the IPetProtectionDialogCallback
 * it receives; PetProtectionDialogMgr passes itself here. SetData fills the icons, reuses pooled
 * property and destiny rows, then lays the scroll content out from the inside out. Destroy
 * releases child UIs and pooled rows before the base class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetProtectionDialogUI : UIBase
{
    private PetCommonItemUI PetItem;
    private PetProtectionItemUI Protection;
    private GameObject ScrollView_InfoGo;
    private UIScrollView ScrollView_Info;
    private UITable Table_ScrollView_Info;
    private UIGrid BasePropertyList;
    private GameObject Destiny;
    private UITable DestinyList;
    private GameObject Btn_TakeOff;
    private GameObject Btn_Change;
    private GameObject Sprite_BlackBg;

    /// <summary>
    /// SetData grows these pools on demand and never shrinks them; surplus entries are disabled.
    /// </summary>
    private List<PetBasePropertyItemUI> m_basePropertyItemUIList;
    private List<PetDestinyItemUI> m_petDestinyItemUIList;

    private IPetProtectionDialogCallback m_callback;

    public PetProtectionDialogUI(IPetProtectionDialogCallback callback)
        : base("PetSys/PetProtectionDialog")
    {
        this.m_callback = callback;

        PetItem = new PetCommonItemUI(TGCommonFunc.GetGameObjectByName(m_root, "PetItem"));
        Protection = new PetProtectionItemUI(TGCommonFunc.GetGameObjectByName(m_root, "Protection"));
        ScrollView_InfoGo = TGCommonFunc.GetGameObjectByName(m_root, "ScrollView_Info");
        ScrollView_Info = ScrollView_InfoGo.GetComponent<UIScrollView>();
        Table_ScrollView_Info = ScrollView_InfoGo.GetComponent<UITable>();
        // BasePropertyList and DestinyList are searched under the scroll view, while Destiny is
        // searched from the dialog root.
        BasePropertyList = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_InfoGo, "BasePropertyList");
        Destiny = TGCommonFunc.GetGameObjectByName(m_root, "Destiny");
        DestinyList = TGCommonFunc.GetComponentByName<UITable>(ScrollView_InfoGo, "DestinyList");
        Btn_TakeOff = TGCommonFunc.GetGameObjectByName(m_root, "Btn_TakeOff");
        Btn_Change = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Change");
        Sprite_BlackBg = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_BlackBg");

        this.m_basePropertyItemUIList = new List<PetBasePropertyItemUI>();
        this.m_petDestinyItemUIList = new List<PetDestinyItemUI>();

        TGCommonFunc.AddBtnMsg(Btn_TakeOff, (gg) =>
        {
            m_callback.OnTakeOff();
        });
        TGCommonFunc.AddBtnMsg(Btn_Change, (gg) =>
        {
            m_callback.OnChange();
        });
        // The background tap maps to OnBack, which in PetProtectionDialogMgr destroys this dialog.
        TGCommonFunc.AddBtnMsg(Sprite_BlackBg, (gg) =>
        {
            m_callback.OnBack();
        });
    }

    public override void Destroy()
    {
        if (PetItem != null)
        {
            PetItem.Destroy();
            PetItem = null;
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

        if (m_petDestinyItemUIList != null)
        {
            for (int i = 0; i < m_petDestinyItemUIList.Count; i++)
            {
                m_petDestinyItemUIList[i].Destroy();
            }

            m_petDestinyItemUIList.Clear();
            m_petDestinyItemUIList = null;
        }

        ScrollView_InfoGo = null;
        ScrollView_Info = null;
        Table_ScrollView_Info = null;
        BasePropertyList = null;
        Destiny = null;
        DestinyList = null;
        Btn_TakeOff = null;
        Btn_Change = null;
        Sprite_BlackBg = null;

        base.Destroy();
    }

    public void SetData(PetItemData data)
    {
        PetItem.SetData(data);
        Protection.SetData(data);

        // i is declared outside the null check so the disabling loop below still runs on a null
        // list, and then it disables every pooled property row.
        int i = 0;
        var list = data.GetPropertyDataList();
        if (list != null)
        {
            for (; i < list.Count; i++)
            {
                // With 3 pooled rows and 5 properties, rows 4 and 5 are created, then all 5 are
                // filled.
                if (i == m_basePropertyItemUIList.Count)
                {
                    var item = new PetBasePropertyItemUI("PetSys/PetSys_BasePropertyItem_Short", BasePropertyList.gameObject);
                    m_basePropertyItemUIList.Add(item);
                }

                m_basePropertyItemUIList[i].SetData(list[i], true);
            }
        }
        for (; i < m_basePropertyItemUIList.Count; i++)
        {
            m_basePropertyItemUIList[i].Enable(false);
        }

        // The destiny block shows only for a non-empty active destiny list; when it is hidden, its
        // pooled rows are left untouched.
        Destiny.SetActive(data.GetActiveDestinyDataList().Count > 0);
        if (Destiny.activeSelf)
        {
            // i still holds the property count here, so it is reset before walking the destiny
            // pool.
            i = 0;
            for (; i < data.GetActiveDestinyDataList().Count; i++)
            {
                if (i == m_petDestinyItemUIList.Count)
                {
                    var item = new PetDestinyItemUI("PetSys/DestinyItem_Short", DestinyList.gameObject);
                    m_petDestinyItemUIList.Add(item);
                }

                m_petDestinyItemUIList[i].SetData(data.GetActiveDestinyDataList()[i]);
            }
            for (; i < m_petDestinyItemUIList.Count; i++)
            {
                m_petDestinyItemUIList[i].Enable(false);
            }
        }


        // Layout runs in nested order: properties grid, then destiny table when shown, then the
        // outer table, then the scroll reset, since each outer size depends on the inner one.
        BasePropertyList.repositionNow = true;
        BasePropertyList.onReposition = () =>
        {
            DestinyList.repositionNow = Destiny.activeSelf;
            DestinyList.onReposition = () =>
            {
                Table_ScrollView_Info.repositionNow = true;
                Table_ScrollView_Info.onReposition = () =>
                {
                    ScrollView_Info.ResetPosition();
                };
            };
            // A hidden destiny table is not repositioned, so its callback is called directly to
            // continue the chain to the outer table and the scroll reset.
            if (!Destiny.activeSelf)
            {
                DestinyList.onReposition();
            }
        };
    }
}
