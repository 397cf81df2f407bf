/*
 * Builds and drives the rune bag panel. The constructor instantiates the prefab under the UI
 * camera, wires each button and quality toggle straight to the IFuWenHandler callback, and caches
 * the compare and bag tween endpoints. SetActive picks the mode (rune bag, item bag or multi-synth
 * picker, through dialogType) and destroys the item views when hiding. SetBagData stores the list
 * and starts SetItemData, which grows the pooled FuWenSysItemUI list, fills it, installs click
 * handlers and asks the handler to select the current rune. The handler answers through SetSelect
 * and ShowHideComparePropsGo, which update highlight, check marks, buttons and the sliding compare
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static GameClient;
using Protocol;
using ProtoTable;
using Ultimate;
using UnityEngine;

/// <summary>
/// 符文背包UI
/// </summary>
public class FuWenSysBagUI
{
    public GameObject m_ui;
    private TweenPosition m_equipedRuneCompareGo;
    private TweenPosition m_bagUI;
    private GameObject m_bagScrollView;
    private GameObject m_selectRuneInfoGo;
    private GameObject m_noRuneInfoGo;
    private GameObject m_noItemInfoGo;

    private GameObject m_unEquipBtn;
    private GameObject m_equipBtn;
    private GameObject m_strengthBtn;
    private GameObject m_selectBtn;

    private GameObject m_filtrateBtn;

    private FuWenPropsListUI m_compareRuneList;
    private FuWenPropsListUI m_selectRuneList;
    private List<FuWenSysItemUI> m_itemList;

    /// <summary>
    /// Index into m_itemList of the highlighted item; SetSelect clears this one before highlighting
    /// a new one.
    /// </summary>
    public int m_selectIndex = 0;
    /// <summary>
    /// Button mode read by SetSelect: 1 shows equip or unequip for the selection, 2 shows the
    /// select button.
    /// </summary>
    public int m_type = 0;

    private List<FuWenSysItemData> m_dataList;

    /// <summary>
    /// Authored endpoints of the compare panel tween, cached in the constructor because
    /// ShowHideComparePropsGo rewrites the tween's own from and to on every show or hide.
    /// </summary>
    private Vector3 m_tweenPos;
    private Vector3 m_tweenPosTo;

    /// <summary>
    /// Same for the bag panel, which slides in step with the compare panel.
    /// </summary>
    private Vector3 m_bagPosFrom;
    private Vector3 m_bagPosTo;

    public ERuneSlot m_slot;
    private UILabel m_title;
    /// <summary>
    /// 0 is the rune bag, 1 the item bag and 2 the multi-synth picker. The value chooses the title,
    /// the visible mode root, whether the right-hand info panel shows and which click handler items
    /// get.
    /// </summary>
    public int m_dialogType = 0;

    IFuWenHandler m_callBack;

    /// <summary>
    /// Rune id and index that SetItemData reselects through OnSelectRune once the list is filled.
    /// </summary>
    private int m_fuwenID;
    public int m_idx;

    private GameObject m_mulitSynthMode;
    private GameObject m_normalMode;

    /// <summary>
    /// With a null callback this logs and returns before creating the UI, so m_ui stays null.
    /// showComparePanel decides whether the compare panel is visible, and depth sets the panel
    /// depth.
    /// </summary>
    public FuWenSysBagUI(IFuWenHandler callBack, bool showComparePanel = true, int depth = 8)
    {
        if (callBack == null)
        {
            EldaRaCore.LogError("callBack is null");
            return;
        }

        m_callBack = callBack;

        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();

        m_ui = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenBagUIPath, parent);
        m_ui.GetComponent<UIPanel>().depth = depth;

        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_closeBtnStr);
        // The close button also advances the guide; the background close does not.
        TGCommonFunc.AddBtnMsg(closeBtn, (GameObject obj) =>
        {
            SetActive(false);
            GuideSys.GetInstance().ExcuteNextGuide();
        });

        GameObject closeBg = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_closeBgStr);
        TGCommonFunc.AddBtnMsg(closeBg, (GameObject obj) =>
        {
            SetActive(false);
        });

        m_strengthBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_strengthBtnStr);
        TGCommonFunc.AddBtnMsg(m_strengthBtn, (GameObject obj) =>
        {
            m_callBack.OnClickStrengthBtn();
        });

        m_unEquipBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_unEquipBtnStr);
        TGCommonFunc.AddBtnMsg(m_unEquipBtn, (GameObject obj) =>
        {
            m_callBack.OnClickUnEquipBtn();
        });

        m_equipBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_equipBtnStr);
        TGCommonFunc.AddBtnMsg(m_equipBtn, (GameObject obj) =>
        {
            m_callBack.OnClickEquipBtn();
        });

        m_selectBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_selectBtnStr);
        TGCommonFunc.AddBtnMsg(m_selectBtn, (GameObject obj) =>
        {
            m_callBack.OnClickSelectBtn();
        });

        m_filtrateBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Filtrate");
        TGCommonFunc.AddBtnMsg(m_filtrateBtn, (GameObject obj) =>
        {
            m_callBack.OnFiltrate();
        });

        m_equipedRuneCompareGo = TGCommonFunc.GetComponentByName<TweenPosition>(m_ui, FuWenSysPredefine.m_equipedRuneCompareStr);
        m_compareRuneList = new FuWenPropsListUI(m_equipedRuneCompareGo.gameObject, true);
        m_equipedRuneCompareGo.gameObject.SetActive(showComparePanel);

        m_bagUI = TGCommonFunc.GetComponentByName<TweenPosition>(m_ui, FuWenSysPredefine.m_bagUIStr);
        m_bagUI.enabled = showComparePanel;

        m_selectRuneInfoGo = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_selectFuWenInfoStr);
        m_selectRuneList = new FuWenPropsListUI(m_selectRuneInfoGo, false);

        m_noRuneInfoGo = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_noRuneInfoStr);
        m_noItemInfoGo = TGCommonFunc.GetGameObjectByName(m_ui, "NoItemInfo");

        m_bagScrollView = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_scrollViewStr);
        m_itemList = new List<FuWenSysItemUI>();

        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_Title");

        UIPanel scrollView = TGCommonFunc.GetComponentByName<UIPanel>(m_ui, "ScrollView");
        // One above the panel, so the scroll view's items draw over the bag frame.
        scrollView.depth = depth + 1;

        // Action buttons start hidden; SetSelect reveals the ones that apply.
        HideBtns();

        m_selectIndex = 0;

        // Endpoints are read before anything rewrites them, and both tweens are disabled so they
        // don't play when the panel first appears.
        m_tweenPos = m_equipedRuneCompareGo.from;
        m_tweenPosTo = m_equipedRuneCompareGo.to;
        m_equipedRuneCompareGo.enabled = false;

        m_bagPosFrom = m_bagUI.from;
        m_bagPosTo = m_bagUI.to;
        m_bagUI.enabled = false;

        m_mulitSynthMode = TGCommonFunc.GetGameObjectByName(m_ui, "MulitSynthMode");
        m_normalMode = TGCommonFunc.GetGameObjectByName(m_ui, "NormalMode");
        // Normal mode is the default; SetActive swaps to multi-synth for dialogType 2.
        m_mulitSynthMode.SetActive(false);

        // The four filter toggles map in order to RQ_WRITE, RQ_BLUE, RQ_PURPLE and RQ_GOLD.
        GameObject filtrateToggle0Go = TGCommonFunc.GetGameObjectByName(m_ui, "Toggle0");
        TGCommonFunc.AddBtnMsg(filtrateToggle0Go, (GameObject obj) =>
        {
            m_callBack.OnClickFuwenQuality(ERuneQuality.RQ_WRITE);
        });

        GameObject filtrateToggle1Go = TGCommonFunc.GetGameObjectByName(m_ui, "Toggle1");
        TGCommonFunc.AddBtnMsg(filtrateToggle1Go, (GameObject obj) =>
        {
            m_callBack.OnClickFuwenQuality(ERuneQuality.RQ_BLUE);
        });

        GameObject filtrateToggle2Go = TGCommonFunc.GetGameObjectByName(m_ui, "Toggle2");
        TGCommonFunc.AddBtnMsg(filtrateToggle2Go, (GameObject obj) =>
        {
            m_callBack.OnClickFuwenQuality(ERuneQuality.RQ_PURPLE);
        });

        GameObject filtrateToggle3Go = TGCommonFunc.GetGameObjectByName(m_ui, "Toggle3");
        TGCommonFunc.AddBtnMsg(filtrateToggle3Go, (GameObject obj) =>
        {
            m_callBack.OnClickFuwenQuality(ERuneQuality.RQ_GOLD);
        });

        GameObject multiSynthBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_MultiSynth");
        TGCommonFunc.AddBtnMsg(multiSynthBtn, (GameObject obj) =>
        {
            m_callBack.OnMultiSynthFuwen();
        });
    }

    /// <summary>
    /// Stops coroutines started through EldaRaCore so SetItemData can't touch destroyed objects,
    /// then destroys the root; a second call finds m_ui null.
    /// </summary>
    public void Destroy()
    {
        EldaRaCore.GetIntance().StopAllCoroutine();

        if (m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    /// <summary>
    /// dialogType 0, 1 and 2 each get their own title; any other value leaves it empty. HideBtns
    /// runs before the equip button is switched on, so after every call only the equip button shows
    /// until SetSelect decides otherwise.
    /// </summary>
    public void SetActive(bool active, int type = 0, int dialogType = 0)
    {
        m_dialogType = dialogType;
        string title= string.Empty;
        if(dialogType == 0)
        {
            title = "符文背包";
        }
        else if (dialogType == 1)
        {
            title = "物品背包";
        }
        else if(dialogType == 2)
        {
            title = "请选择";

        }
        if (m_title != null)
        {
            m_title.text = title;
        }
        if (m_selectRuneInfoGo != null){m_selectRuneInfoGo.SetActive(m_dialogType == 0);}//非符文背包不需要显示右侧符文信息界面
        // Cancels any fill still running before the panel changes state.
        EldaRaCore.GetIntance().StopAllCoroutine();

        if (m_ui != null)
        {
            m_ui.SetActive(active);
        }
        HideBtns();
        m_equipBtn.SetActive(true);

        m_type = type;
        // Hiding destroys every item view, so the next SetBagData instantiates them again from the
        // prefab.
        if (!active)
        {
            for (int i = 0; i < m_itemList.Count; ++i)
            {
                m_itemList[i].Destroy();
                m_itemList[i] = null;
            }
            m_itemList.Clear();
        }
        // Exactly one mode root is visible: multi-synth for dialogType 2, normal otherwise.
        m_normalMode.SetActive(!(dialogType==2));
        m_mulitSynthMode.SetActive(dialogType==2);
    }

    public void ScrollViewResetPosition()
    {
        UIScrollView scrollView = m_bagScrollView.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// runeItem says whether the list holds runes or other items, and it chooses the empty-state
    /// panel. With 0 entries a rune list shows m_noRuneInfoGo and an item list shows
    /// m_noItemInfoGo; with entries, only a rune list shows the selected-rune panel. The list is
    /// kept by reference.
    /// </summary>
    public void SetBagData(bool excuteGuide,List<FuWenSysItemData> itemList,ERuneSlot slot,int fuwenID = 0,int idx = 0, bool runeItem = true)
    {
        m_slot = slot;
        m_fuwenID = fuwenID;
        m_idx = idx;
        m_noRuneInfoGo.SetActive(itemList.Count == 0 && runeItem);
        m_selectRuneInfoGo.SetActive(itemList.Count != 0 && runeItem);
        m_noItemInfoGo.SetActive(itemList.Count == 0 && runeItem == false);

        //BagUI背包界面初始化时，需要把所有item设置为隐藏状态
        if (m_itemList.Count > 0)
        {
            for (int i = 0; i < m_itemList.Count; i++)
            {
                m_itemList[i].SetActive(false,false,false);
            }
        }

        m_dataList = itemList;
        // SetActive should run first, because it sets m_dialogType, which SetItemData reads for
        // check marks and click handlers.
        EldaRaCore.GetIntance().StartCoroutine(SetItemData(excuteGuide));
    }

    private IEnumerator SetItemData(bool excuteGuide)
    {
        // The grid holds at least m_minCount slots. For example, with 3 entries and a larger
        // minimum, slots 0 to 2 get data and the rest become empty cells.
        int totalCount = FuWenSysPredefine.m_minCount;
        int max = m_dataList.Count > totalCount ? m_dataList.Count : totalCount;
        if (m_itemList.Count < max)
        {
            // Only the shortfall is instantiated and existing views are reused; names use the
            // running list count, so new items continue the numbering.
            int count = max - m_itemList.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject go = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenItemPath, m_bagScrollView);
                go.name = "FuWenItem" + m_itemList.Count.ToString();

                FuWenSysItemUI ui = new FuWenSysItemUI(go);
                // This first SetData is provisional; the loop below sets every slot again.
                ui.SetActive(false, true, false);

                if (m_dataList.Count > i && m_dataList[i] != null)
                {
                    ui.SetData(m_dataList[i], false, false, false);//默认传人的是runeID
                    if (m_dialogType == 2)
                    {
                        ui.SetCheckMark(m_dataList[i].m_checkMark);
                    }
                }
                m_itemList.Add(ui);
            }
        }

        m_bagScrollView.GetComponent<UIGrid>().repositionNow = true;
        m_bagScrollView.GetComponent<UIGrid>().onReposition = delegate ()
        {
            m_bagScrollView.SetActive(false);
            m_bagScrollView.SetActive(true);
        };//解决符文背包第一次打开时出现符文ItemName显示位置不对问题
        m_bagScrollView.GetComponent<UIScrollView>().ResetPosition();

        // Same value as max above, so every index below exists because the list was grown to at
        // least this size.
        totalCount = totalCount < m_dataList.Count ? m_dataList.Count : totalCount;
        for (int i = 0; i < totalCount; ++i)
        {
            FuWenSysItemData data = null;
            if (i < m_dataList.Count)
            {
                data = m_dataList[i];
            }

            m_itemList[i].SetData(data, true, false, false);
            // Empty slots lose any check mark left from a previous fill.
            if (data == null) { m_itemList[i].SetCheckMark(false); }
            if (m_dialogType == 2 && data != null)
            {
                m_itemList[i].SetCheckMark(data.m_checkMark);
            }

            m_itemList[i].SetIndex(i);
            // Rune and item bags send the clicked rune id and index to OnSelectRune and advance
            // the guide; the multi-synth picker routes to OnSelectMultiSynthRune instead. Both
            // read list[0] and list[1] as ints.
            if (m_dialogType != 2)
            {
                //符文背包点击item的时候符文信息在右侧显示，刻印选择符文背包的符文属性会在item预制件上直接显示再合成界面上显示
                m_itemList[i].SetItemClickHandler(ItemClickType.OnRuneIDIndexCall, (List<object> list) =>
                {
                    m_callBack.OnSelectRune((int)list[0], (int)list[1], false);
                    GuideSys.GetInstance().ExcuteNextGuide();
                });
            }
            else
            {
                m_itemList[i].SetItemClickHandler(ItemClickType.OnRuneMultiSynthCall, (List<object> list) =>
                {
                    m_callBack.OnSelectMultiSynthRune((int)list[0], (int)list[1], false);
                });
            }

        }

        // With data, and outside the picker, m_fuwenID and m_idx are reselected so the info panel
        // and buttons match. An empty list or the picker only hides the action buttons.
        if (m_dataList.Count > 0 && m_dialogType != 2)
        {
            m_callBack.OnSelectRune(m_fuwenID, m_idx, true);
        }
        else
        {
            HideBtns();
        }

        // Layout is requested again because item contents changed after the first request.
        m_bagScrollView.GetComponent<UIGrid>().repositionNow = true;
        if (excuteGuide)
        {
            GuideSys.GetInstance().ExcuteNextGuide();
        }

        // The only yield is at the end, so all setup above runs before the coroutine first
        // suspends.
        yield return 1;

    }


    /// <summary>
    /// Called back by the handler after a selection. An item is check-marked only if its RuneID is
    /// in synthList. The old highlight is cleared, and the new one set, only when each index is
    /// inside the list; m_selectIndex changes only in the second case. For m_type 1 the selected
    /// item's equip state picks equip or unequip; m_type 2 and dialogType 1 each show the select
    /// button.
    /// </summary>
    public void SetSelect(int index, string fuWenName, string quality, string equipState, List<FuWenPropData> runeProps,
        List<FuWenPropData> suitProps, List<int> synthList)
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            int id = m_itemList[i].RuneID;

            m_itemList[i].SetCheckMark(synthList.Contains(id));
        }

        if (m_itemList.Count > m_selectIndex)
        {
            m_itemList[m_selectIndex].SetSelection(false);
        }

        if (m_itemList.Count > index)
        {
            m_itemList[index].SetSelection(true);
            m_selectIndex = index;
        }

        m_selectRuneList.SetData(fuWenName, quality, equipState, runeProps, suitProps);

        HideBtns();

        if (m_type == 1)
        {
            if (m_dataList.Count > 0)
            {
                m_unEquipBtn.SetActive(m_itemList[index].GetEquipState());
                m_equipBtn.SetActive(!m_itemList[index].GetEquipState());
                m_strengthBtn.SetActive(false);                
            }
        }
        else if (m_type == 2)
        {
            m_selectBtn.SetActive(true);
        }

        if (m_dialogType == 1)
        {
            m_selectBtn.SetActive(true);
        }

    }

    /// <summary>
    /// Slides the compare panel and the bag together. The tweens restart only when the current
    /// target differs from the requested end, so repeated show or hide calls don't replay them.
    /// Showing plays m_tweenPos to m_tweenPosTo and hiding swaps the two; the bag mirrors this with
    /// its own endpoints. The property arguments are only read when show is true.
    /// </summary>
    public void ShowHideComparePropsGo(bool show,
         string fuWenName = "", string quality = "", string equipState = "", List<FuWenPropData> runeProps = null,
        List<FuWenPropData> suitProps = null)
    {
        if (show)
        {
            m_compareRuneList.SetData(fuWenName, quality, equipState, runeProps, suitProps);
        }

        if ((show && m_equipedRuneCompareGo.to != m_tweenPosTo) || (!show && m_equipedRuneCompareGo.to != m_tweenPos))
        {
            m_equipedRuneCompareGo.from = show ? m_tweenPos : m_tweenPosTo;
            m_equipedRuneCompareGo.to = show ? m_tweenPosTo : m_tweenPos;
            m_equipedRuneCompareGo.enabled = true;
            m_equipedRuneCompareGo.ResetToBeginning();
            m_equipedRuneCompareGo.PlayForward();


            m_bagUI.from = show ? m_bagPosFrom : m_bagPosTo;
            m_bagUI.to = show ? m_bagPosTo : m_bagPosFrom;
            m_bagUI.enabled = true;
            m_bagUI.ResetToBeginning();
            m_bagUI.PlayForward();
        }



    }

    /// <summary>
    /// Reset used before deciding which action buttons to show.
    /// </summary>
    private void HideBtns()
    {
        m_unEquipBtn.SetActive(false);
        m_equipBtn.SetActive(false);
        m_selectBtn.SetActive(false);
        m_strengthBtn.SetActive(false);
    }
}
