/*
 * Shows the pet bag panel: a row of tab toggles, each with a red-dot marker, a back button, and a
 * scrolling grid of item cells. The owner fills the grid through ShowPet or ShowPetFragment. Both
 * go through SetData, which reuses, creates or hides cells. ShowPet also pads the grid with
 * placeholder cells up to eight slots. Every registered click arrives at OnClickGo, which turns it
 * into a back, tab-index or cell-index call on the callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetBagUI : UIBase
{
    /// <summary>
    /// Slot count ShowPet fills. Pet cells plus placeholder cells add up to this whenever there are
    /// at most eight pets.
    /// </summary>
    private const int MAXSHOWCOUNT = 8;

    private GameObject Button_Back;
    /// <summary>
    /// Parallel with RedTipsGoArray: entry i of both belongs to the i-th child of ToggleList.
    /// </summary>
    private UIToggle[] ToggleArray;
    private GameObject[] RedTipsGoArray;
    private GameObject Pet_List;
    private UIScrollView ScrollView_Pet_List;
    private UIGrid Grid_Pet_List;

    /// <summary>
    /// Cells are reused across calls. Cells past the current data count are disabled, not removed,
    /// so the indices of the live cells keep matching the data list.
    /// </summary>
    private List<PetBagItemUI> m_bagItemUiList;
    /// <summary>
    /// Empty-slot cells that ShowPet places after the pet cells. They are destroyed when fewer are
    /// needed.
    /// </summary>
    private List<PetBagItemHolderUI> m_bagItemUiHolder;

    /// <summary>
    /// Receives every user action. When it is null, OnClickGo ignores all clicks.
    /// </summary>
    private IPetBagCallback m_callback;

    public PetBagUI (IPetBagCallback callback) : base("PetSys/PetBag")
    {
        m_callback = callback;

        Button_Back = TGCommonFunc.GetGameObjectByName(m_root, "Button_Back");

        var toggleListGO = TGCommonFunc.GetGameObjectByName(m_root, "ToggleList");
        // The tab count comes from the prefab's children, so each child is expected to carry a
        // UIToggle.
        var toggleCount = toggleListGO.transform.childCount;
        ToggleArray = new UIToggle[toggleCount];
        RedTipsGoArray = new GameObject[toggleCount];
        for (var i = 0; i < toggleCount; i++)
        {
            ToggleArray[i] = toggleListGO.transform.GetChild(i).GetComponent<UIToggle>();
            // Toggles, the back button and item cells all share OnClickGo, which tells them apart
            // by the clicked GameObject.
            TGCommonFunc.AddBtnMsg(ToggleArray[i].gameObject, OnClickGo, UIButtonMsg.Trigger.OnClick, AudioType.SDT_13);
            RedTipsGoArray[i] = TGCommonFunc.GetGameObjectByName(ToggleArray[i].gameObject, "Sprite_RedTips");
        }

        Pet_List = TGCommonFunc.GetGameObjectByName(m_root, "Pet_List");
        ScrollView_Pet_List = Pet_List.GetComponent<UIScrollView>();
        Grid_Pet_List = Pet_List.GetComponent<UIGrid>();

        m_bagItemUiList = new List<PetBagItemUI>();
        m_bagItemUiHolder = new List<PetBagItemHolderUI>();

        TGCommonFunc.AddBtnMsg(Button_Back, OnClickGo, UIButtonMsg.Trigger.OnClick, AudioType.SDT_12);
    }

    /// <summary>
    /// Destroys every cell and placeholder wrapper before base.Destroy runs.
    /// </summary>
    public override void Destroy()
    {
        Button_Back = null;
        ToggleArray = null;
        Pet_List = null;
        ScrollView_Pet_List = null;
        Grid_Pet_List = null;

        if (m_bagItemUiList != null)
        {
            for (var i = 0; i < m_bagItemUiList.Count; i++)
            {
                m_bagItemUiList[i].Destroy();
            }
            m_bagItemUiList.Clear();
            m_bagItemUiList = null;
        }

        if (m_bagItemUiHolder != null)
        {
            for (var i = 0; i < m_bagItemUiHolder.Count; i++)
            {
                m_bagItemUiHolder[i].Destroy();
            }
            m_bagItemUiHolder.Clear();
            m_bagItemUiHolder = null;
        }

        base.Destroy();
    }

    /// <summary>
    /// An out-of-range index is ignored without error.
    /// </summary>
    public void SetToggle(int index)
    {
        if (ToggleArray.Length > index && index >= 0)
        {
            ToggleArray[index].value = true;
        }
    }

    public void SetRedTipsActive(int index, bool active)
    {
        if (RedTipsGoArray.Length > index && index >= 0)
        {
            RedTipsGoArray[index].SetActive(active);
        }
    }

    /// <summary>
    /// Example: 3 pets give showCount 5, so placeholders grow to 5. If 7 existed before, the second
    /// loop destroys indices 6 and 5. A null list gives 8 placeholders. More than 8 pets make
    /// showCount negative: the first loop does nothing and the second removes every placeholder.
    /// </summary>
    public void ShowPet(List<PetItemData> petItemDataList)
    {
        SetData(petItemDataList);
        var showCount = petItemDataList != null ? MAXSHOWCOUNT - petItemDataList.Count : MAXSHOWCOUNT;
        for (var i = 0; i < showCount; i++)
        {
            // Adds only when the list is exactly i long, so existing placeholders are kept and the
            // list grows one at a time.
            if (i == m_bagItemUiHolder.Count)
            {
                m_bagItemUiHolder.Add(new PetBagItemHolderUI(Pet_List));
            }
        }
        // Walks from the end so RemoveAt never shifts an index still to be visited.
        for (var i = m_bagItemUiHolder.Count - 1; i >= showCount && i >= 0; i--)
        {
            m_bagItemUiHolder[i].Destroy();
            m_bagItemUiHolder.RemoveAt(i);
        }
    }

    /// <summary>
    /// Fragments get no placeholder padding, so every placeholder is removed.
    /// </summary>
    public void ShowPetFragment(List<PetFragmentData> petFragmentDataList)
    {
        SetData(petFragmentDataList);
        for (int i = 0; i < m_bagItemUiHolder.Count; i++)
        {
            m_bagItemUiHolder[i].Destroy();
        }
        m_bagItemUiHolder.Clear();
    }

    /// <summary>
    /// Cell i always shows dataList[i], which is the index OnClickGo reports back. A null list only
    /// enables the panel and leaves the cells as they were.
    /// </summary>
    private void SetData<T>(List<T> dataList)
    {
        Enable(true);
        if (dataList != null)
        {
            int i = 0;
            for (; i < dataList.Count; i++)
            {
                if (i == m_bagItemUiList.Count)
                {
                    var itemUi = new PetBagItemUI(Pet_List, m_callback);
                    m_bagItemUiList.Add(itemUi);
                    // New cells join the same click path as the tabs.
                    TGCommonFunc.AddBtnMsg(itemUi.gameObject, OnClickGo, UIButtonMsg.Trigger.OnClick, AudioType.SDT_12);
                }
                m_bagItemUiList[i].SetData(dataList[i], i);
            }
            // Continues from i = dataList.Count to hide leftover cells from a longer earlier list.
            for (; i < m_bagItemUiList.Count; i++)
            {
                m_bagItemUiList[i].Enable(false);
            }
            // Once the grid has laid out, the scroll view is reset to its start. The delegate is
            // assigned, not added, so repeated calls replace it instead of stacking.
            Grid_Pet_List.repositionNow = true;
            Grid_Pet_List.onReposition = () =>
            {
                ScrollView_Pet_List.ResetPosition();
            };
        }
    }

    /// <summary>
    /// Checks run in order: back button, then tabs, then cells. The first match wins.
    /// </summary>
    private void OnClickGo(GameObject go)
    {
        if (m_callback != null)
        {
            if (go == Button_Back)
            {
                m_callback.OnBack();
            }
            else
            {
                for (var i = 0; i < ToggleArray.Length; i++)
                {
                    if (go == ToggleArray[i].gameObject)
                    {
                        m_callback.OnToggle(i);
                        return;
                    }
                }
                for (var i = 0; i < m_bagItemUiList.Count; i++)
                {
                    if (go == m_bagItemUiList[i].gameObject)
                    {
                        // Reports the cell's position, which equals the element's index in the
                        // list last given to ShowPet or ShowPetFragment.
                        m_callback.OnClickPet(i);
                        return;
                    }
                }
            }
        }
    }
}
