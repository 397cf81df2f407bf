/*
 * Builds and drives a rune bag window: the constructor instantiates the prefab under the UI
 * camera, wires the close, background and select buttons, and caches the labels of the
 * selected-rune panel. SetBagData takes a data list, hides every pooled slot and starts the
 * SetItemData coroutine on the shared EldaRaCore runner. That coroutine grows a reusable pool of
 * FuWenSysItemUI slots, fills them across several frames and auto-selects the first rune through
 * IFuWenHandler. The handler is then expected to call SetSelect, which moves the highlight and
 * fills the detail labels. ItemID exposes the last selected rune id and reads 0 while the window
 * is hidden.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FuWenItemUI
{
    public GameObject m_ui;
    private IFuWenHandler m_callBack;
    private GameObject m_bagScrollView;
    private GameObject m_selectBtn;

    private List<FuWenSysItemUI> m_itemList;
    private List<FuWenSysItemData> m_dataList;

    private GameObject m_noItemInfoGo;
    private GameObject m_selectFuwenGo;

    /// <summary>
    /// Last rune id passed to SetSelect; reset to 0 whenever the window is hidden.
    /// </summary>
    private int m_itemID;

    // select fuwen
    private int m_selectIndex;
    private UILabel m_name;
    private UILabel m_quality;
    private UILabel m_des;

    public FuWenItemUI(IFuWenHandler callBack)
    {
        m_callBack = callBack;

        GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();

        m_ui = PubMethod.GetInstanceGObyPath("FuWenSys/FunWenItemUI", uiCameraGo);
        GameObject closeBtnGo = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_closeBtnStr);
        // The close button also advances the guide sequence; the background closer at the next
        // binding only hides the window.
        TGCommonFunc.AddBtnMsg(closeBtnGo, delegate (GameObject obj)
        {
            SetActive(false);
            GuideSys.GetInstance().ExcuteNextGuide();
        });

        closeBtnGo = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_closeBgStr);
        TGCommonFunc.AddBtnMsg(closeBtnGo, delegate (GameObject obj)
        {
            SetActive(false);
        });

        m_selectBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_selectBtnStr);
        TGCommonFunc.AddBtnMsg(m_selectBtn, delegate (GameObject obj)
        {
            // The select callback fires only while the current data list has entries, so an empty
            // bag never reports a selection.
            if (m_dataList.Count > 0)
            {
                m_callBack.OnClickSelectItemBtn();
            }
        });
        m_bagScrollView = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_scrollViewStr);
        m_itemList = new List<FuWenSysItemUI>();
        m_noItemInfoGo = TGCommonFunc.GetGameObjectByName(m_ui, "NoItemInfo");

        // SelectFuwenInfo
        m_selectIndex = 0;
        m_selectFuwenGo = TGCommonFunc.GetGameObjectByName(m_ui, "SelectFuwenInfo");
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_selectFuwenGo, "Label_Name");
        m_quality = TGCommonFunc.GetComponentByName<UILabel>(m_selectFuwenGo, "Label_Quality");
        m_des = TGCommonFunc.GetComponentByName<UILabel>(m_selectFuwenGo, "Label_Des");
    }

    public int ItemID
    {
        get { return m_itemID; }
    }

    /// <summary>
    /// Hiding clears the selected id, so ItemID returns 0 until the next SetSelect.
    /// </summary>
    public void SetActive(bool active)
    {
        if (m_ui != null)
        {
            m_ui.SetActive(active);
        }

        if (!active)
        {
            m_itemID = 0;
        }
    }

    /// <summary>
    /// Stops every coroutine on the shared EldaRaCore runner, which includes a SetItemData fill
    /// still in progress, before destroying the window.
    /// </summary>
    public void Destroy()
    {
        EldaRaCore.GetIntance().StopAllCoroutine();
        if (m_ui != null)
        {
            UnityEngine.Object.Destroy(m_ui);
            m_ui = null;
        }
    }

    /// <summary>
    /// The list is stored by reference and read later by the coroutine and the select button, so it
    /// should not change while the fill runs.
    /// </summary>
    public void SetBagData(List<FuWenSysItemData> itemList)
    {
        SetActive(true);
        m_noItemInfoGo.SetActive(itemList.Count == 0);
        m_selectFuwenGo.SetActive(!(itemList.Count == 0));
        // Hides all pooled slots, including ones beyond the new data count that the coroutine will
        // not touch.
        if (m_itemList.Count > 0)
        {
            for (int i = 0; i < m_itemList.Count; i++)
            {
                m_itemList[i].SetActive(false);
            }
        }

        m_dataList = itemList;
        EldaRaCore.GetIntance().StartCoroutine(SetItemData());
    }

    private IEnumerator SetItemData()
    {
        int totalCount = FuWenSysPredefine.m_minCount;
        // The pool never shrinks and grows to at least m_minCount slots: with m_minCount 20 and 30
        // runes, 10 more slots are added when the pool holds 20.
        int max = m_dataList.Count > totalCount ? m_dataList.Count : totalCount;
        if (m_itemList.Count < max)
        {
            int count = max - m_itemList.Count;

            for (int i = 0; i < count; ++i)
            {
                GameObject go = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenItemPath, m_bagScrollView);
                FuWenSysItemUI ui = new FuWenSysItemUI(go);
                ui.SetActive(false);
                m_itemList.Add(ui);
            }
        }

        m_bagScrollView.GetComponent<UIGrid>().repositionNow = true;
        // After each grid reposition the scroll view is switched off and on again.
        m_bagScrollView.GetComponent<UIGrid>().onReposition = () =>
        {
            m_bagScrollView.SetActive(false);
            m_bagScrollView.SetActive(true);
        };

        m_bagScrollView.GetComponent<UIScrollView>().ResetPosition();

        totalCount = totalCount < m_dataList.Count ? m_dataList.Count : totalCount;

        for (int i = 0; i < totalCount; ++i)
        {
            FuWenSysItemData data = null;
            if (i < m_dataList.Count)
            {
                data = m_dataList[i];
            }

            // Slots past the end of the data get null, which shows them as empty cells up to the
            // minimum count.
            m_itemList[i].SetData(data);
            m_itemList[i].SetIndex(i);
            m_itemList[i].SetItemClickHandler(ItemClickType.OnItemIDIndexCall, (List<object> list) => {
                m_callBack.OnSelectItem((int)list[0], (int)list[1]);
            });

            
            // Pauses the coroutine for a frame after slots 0, 25, 50 and so on, spreading a large
            // bag over several frames.
            if (i % 25 == 0)
            {
                yield return 1;
            }
        }

        // Auto-selects the first rune at index 0 once every slot is filled.
        if (m_dataList.Count > 0)
        {
            m_callBack.OnSelectItem(m_dataList[0].m_fuWenID, 0);
        }

        m_bagScrollView.GetComponent<UIGrid>().repositionNow = true;

        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Clears the highlight on the previous index before setting the new one; an index outside the
    /// pool leaves m_selectIndex unchanged.
    /// </summary>
    public void SetSelect(int itemID, int index, string itemName, string quality, List<string> des)
    {
        m_itemID = itemID;
        if (m_itemList.Count > m_selectIndex)
        {
            m_itemList[m_selectIndex].SetSelection(false);
        }
        if (m_itemList.Count > index)
        {
            m_itemList[index].SetSelection(true);
            m_selectIndex = index;
        }

        if (m_name != null)
        {
            m_name.text = itemName;
        }

        if (m_quality != null)
        {
            m_quality.text = quality;
        }
        if (m_des != null)
        {
            string desStr = string.Empty;
            // Only the first description entry is displayed, so des must hold at least one string.
            desStr = des[0];
            m_des.text = desStr;
        }
    }
}
