/*
 * Fills one tab of the regress pack from a dictionary of item lists. Each dictionary value gets a
 * second-level button in a scrolling grid. The first list's showType decides whether the tab shows
 * item rows (banner) or a single post panel per button. One frame after building, a coroutine
 * resets the scroll view and simulates a click on the first button. Each click rebuilds the item
 * grid from game_client_.backflow_datas_ and records currentButton, so refresh can replay the last
 * selection after data changes.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIRegressPackItemPanelScript
{
    public GameObject gameObject;
    UIScrollView ScrollView_Buttons;
    UIGrid Grid_Buttons;
    UIScrollView ScrollView_Items;
    UIGrid Grid_Items;

    /// <summary>
    /// Set by setData and read again by showButtons, showPosts and getType, so setData must run
    /// before any of them.
    /// </summary>
    Dictionary<int, List<RegressPackItemsData>> datas;
    List<UIRegressPackSecondButtonScript> secondButtons;
    List<UIRegressPackItemScript> items;
    UIRegressPackPostScript post;

    /// <summary>
    /// The last selected second button. refresh re-clicks it to rebuild the grid, and stays null
    /// until a first click.
    /// </summary>
    UIRegressPackSecondButtonScript currentButton;

    public UIRegressPackItemPanelScript(GameObject parent)
    {
        init(parent);
    }

    /// <summary>
    /// When the prefab dictionary is missing, nothing is instantiated and every field stays null.
    /// Later calls that reach the grids or datas depend on this having succeeded.
    /// </summary>
    private void init(GameObject parent)
    {
        if (RegressPackSysManager.getInstance().prefabGoDict == null)
        {
            return;
        }

        gameObject = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/RegressPackItemPanel"], parent);

        ScrollView_Buttons = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "ScrollView_Buttons");
        Grid_Buttons = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_Buttons.gameObject, "Grid");
        ScrollView_Items = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "ScrollView_Items");
        Grid_Items = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_Items.gameObject, "Grid");
    }

    /// <summary>
    /// Each button's enabled flag is set to the opposite of whether it was clicked, so the selected
    /// tab becomes non-clickable and all others clickable. The grid is rebuilt for the clicked
    /// button's list.
    /// </summary>
    void buttonClick(GameObject btn)
    {
        for (int i = 0; i < secondButtons.Count; i++)
        {
            if (btn == secondButtons[i].gameObject)
            {
                currentButton = secondButtons[i];
                showItemBySecondType(secondButtons[i].getData());
            }
            secondButtons[i].btnEnabled = btn != secondButtons[i].gameObject;
        }
    }

    /// <summary>
    /// Same selection logic as buttonClick, but the grid shows a post panel instead of item rows.
    /// </summary>
    void postClick(GameObject btn)
    {
        for (int i = 0; i < secondButtons.Count; i++)
        {
            if (btn == secondButtons[i].gameObject)
            {
                currentButton = secondButtons[i];
                showPostBySecondType(secondButtons[i].getData());
            }
            secondButtons[i].btnEnabled = btn != secondButtons[i].gameObject;
        }
    }

    public void setData(Dictionary<int, List<RegressPackItemsData>> _data)
    {
        datas = _data;

        Dictionary<int, List<RegressPackItemsData>>.Enumerator em = _data.GetEnumerator();
        // Only the first entry's first item is checked. Its showType picks one layout for the
        // whole tab, and an empty dictionary builds nothing.
        if (em.MoveNext())
        {
            RegressPackItemsData item = em.Current.Value[0];
            if (item.showType == ERegressPackItemType.ERegressPackItemType_Banner)
            {
                showButtons();
            }
            else if (item.showType == ERegressPackItemType.ERegressPackItemType_Post)
            {
                showPosts();
            }
        }
    }

    /// <summary>
    /// Uses the same first-item rule as setData, and defaults to Banner when no data is set or the
    /// dictionary is empty.
    /// </summary>
    public ERegressPackItemType getType()
    {
        if (datas != null)
        {
            Dictionary<int, List<RegressPackItemsData>>.Enumerator em = datas.GetEnumerator();
            if (em.MoveNext())
            {
                return em.Current.Value[0].showType;
            }
        }

        return ERegressPackItemType.ERegressPackItemType_Banner;
    }

    /// <summary>
    /// Hides the button strip and the root's child 4, then grows child 3's clip region by 40 in its
    /// w component, which is the region height in NGUI. This depends on the prefab's child order.
    /// </summary>
    public void AdjustForSinglePage()
    {
        ScrollView_Buttons.gameObject.SetActive(false);
        gameObject.transform.GetChild(4).gameObject.SetActive(false);
        gameObject.transform.GetChild(3).GetComponent<UIPanel>().baseClipRegion += new Vector4(0, 0, 0, 40);
    }

    void showPosts()
    {
        if (secondButtons == null)
        {
            secondButtons = new List<UIRegressPackSecondButtonScript>();
        }
        // Old buttons are destroyed and the list cleared before one new button is added per
        // dictionary entry. This keeps secondButtons index-aligned with the grid children.
        for (int i = 0; i < Grid_Buttons.transform.childCount; i++)
        {
            GameObject.Destroy(Grid_Buttons.transform.GetChild(i).gameObject);
        }
        secondButtons.Clear();

        Dictionary<int, List<RegressPackItemsData>>.Enumerator em = datas.GetEnumerator();
        while (em.MoveNext())
        {
            GameObject button = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/RegressPackSecondButton"], Grid_Buttons.gameObject);
            UIRegressPackSecondButtonScript secondButton = new UIRegressPackSecondButtonScript(button);
            secondButton.setData(em.Current.Value);
            secondButtons.Add(secondButton);
            TGCommonFunc.AddBtnMsg(button, postClick);
        }
        Grid_Buttons.Reposition();

        // The coroutine waits one frame so the repositioned grid has settled before the scroll
        // view resets and the first post button is clicked.
        EldaRaCore.GetIntance().StartCoroutine(repositionPostView());
    }

    void showButtons()
    {

        if (secondButtons == null)
        {
            secondButtons = new List<UIRegressPackSecondButtonScript>();
        }
        if (Grid_Buttons == null)
        {
            return;
        }
        for (int i = 0; i < Grid_Buttons.transform.childCount; i++)
        {
            GameObject.Destroy(Grid_Buttons.transform.GetChild(i).gameObject);
        }
        secondButtons.Clear();

        Dictionary<int, List<RegressPackItemsData>>.Enumerator em = datas.GetEnumerator();
        while (em.MoveNext())
        {
            GameObject button = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/RegressPackSecondButton"], Grid_Buttons.gameObject);
            UIRegressPackSecondButtonScript secondButton = new UIRegressPackSecondButtonScript(button);
            secondButton.setData(em.Current.Value);
            secondButtons.Add(secondButton);
            TGCommonFunc.AddBtnMsg(button, buttonClick);
        }
        Grid_Buttons.Reposition();

        EldaRaCore.GetIntance().StartCoroutine(repositionButtonView());
    }

    /// <summary>
    /// The yield delays by a frame. The first button is then clicked automatically, which fills the
    /// item grid and sets currentButton.
    /// </summary>
    IEnumerator repositionButtonView()
    {
        yield return 0;
        if (ScrollView_Buttons != null)
        {
            ScrollView_Buttons.ResetPosition();
        }
        if (secondButtons != null && secondButtons[0] != null)
        {
            buttonClick(secondButtons[0].gameObject);
        }
    }

    IEnumerator repositionPostView()
    {
        yield return 0;
        if (ScrollView_Buttons != null)
        {
            ScrollView_Buttons.ResetPosition();
        }
        if (secondButtons != null && secondButtons[0] != null)
        {
            postClick(secondButtons[0].gameObject);
        }
    }

    void showItemBySecondType(List<RegressPackItemsData> list)
    {
        if (items == null)
        {
            items = new List<UIRegressPackItemScript>();
        }
        if (Grid_Items == null || Grid_Items.gameObject == null)
        {
            return;
        }
        // Children are destroyed from the last index down, skipping any null child.
        for (int i = Grid_Items.transform.childCount - 1; i >= 0; i--)
        {
            if (Grid_Items.transform.GetChild(i) == null)
            {
                continue;
            }
            NGUITools.Destroy(Grid_Items.transform.GetChild(i).gameObject);
        }

        items.Clear();
        //添加排序，bug需要
        //领取中的放在第一位
        for (int i = 0; i < list.Count; i++)
        {
            if (GameClient.game_client_.backflow_datas_[(byte)list[i].id].state_ == 1)
            {
                addOneItem(list[i]);
            }
        }
        //未完成的放在第二位
        for (int i = 0; i < list.Count; i++)
        {
            if (GameClient.game_client_.backflow_datas_[(byte)list[i].id].state_ == 0)
            {
                addOneItem(list[i]);
            }
        }
        //已完成的放在第三位
        for (int i = 0; i < list.Count; i++)
        {
            if (GameClient.game_client_.backflow_datas_[(byte)list[i].id].state_ == 2)
            {
                addOneItem(list[i]);
            }
        }

        Grid_Items.Reposition();

        EldaRaCore.GetIntance().StartCoroutine(repositionItemView());
    }

    void showPostBySecondType(List<RegressPackItemsData> list)
    {
        if (Grid_Items == null || Grid_Items.gameObject == null)
        {
            return;
        }
        for (int i = Grid_Items.transform.childCount - 1; i >= 0; i--)
        {
            if (Grid_Items.transform.GetChild(i) == null)
            {
                continue;
            }
            NGUITools.Destroy(Grid_Items.transform.GetChild(i).gameObject);
        }

        if (items != null)
        {
            items.Clear();
        }
        // Only list[0] is turned into a post. For mainType 3 the whole list is merged into one
        // panel whose entry ids start at list[0].id, with length passed as the count.
        int length = list.Count;
        //最优惠充值需要合并两项
        if (list[0].mainType == 3)
        {
            addBestPayPost(list[0], length);
        }
        else
        {
            addOnePost(list[0]);
        }

        Grid_Items.Reposition();

        EldaRaCore.GetIntance().StartCoroutine(repositionItemView());
    }

    void addOneItem(RegressPackItemsData _data)
    {
        GameObject item = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/RegressPackItem"], Grid_Items.gameObject);
        if (item == null)
        {
            return;
        }
        UIRegressPackItemScript script = new UIRegressPackItemScript(item);
        script.setData(_data);
        items.Add(script);
    }

    void addOnePost(RegressPackItemsData _data)
    {
        // An item in state 1 is sent to the server with a "57 2" command and its id before its
        // post panel is built.
        if (GameClient.game_client_.backflow_datas_[(byte)_data.id].state_ == 1)
        {
            EldaRaCore.HandleGMCmd("commerceAct_singleoperate 57 2 " + _data.id);
        }
        ERegressPostType postType = ERegressPostType.ERegressPostType_None;
        GameObject item = null;
        // secondType picks both the prefab and the post type. Any other value leaves item null, so
        // no panel is made.
        switch ((GameClient.EBackflowItem)(_data.secondType))
        {
            case GameClient.EBackflowItem.EBIT_Lvbu:
                item = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/LvBuDiaoChanPostPanel"], Grid_Items.gameObject);
                postType = ERegressPostType.ERegressPostType_LvBuDiaoChan;
                break;
            case GameClient.EBackflowItem.EBIT_Damage:
                item = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/DoubleDropPostPanel"], Grid_Items.gameObject);
                postType = ERegressPostType.ERegressPostType_DoubleDrop;
                break;
            case GameClient.EBackflowItem.EBIT_Five_Discount:
                item = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/HalfPricePostPanel"], Grid_Items.gameObject);
                postType = ERegressPostType.ERegressPostType_HalfPrice;
                break;
            case GameClient.EBackflowItem.EBIT_Gold_Quest:
                item = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/GoldQuestPostPanel"], Grid_Items.gameObject);
                postType = ERegressPostType.ERegressPostType_GoldQuest;
                break;
            case GameClient.EBackflowItem.EBIT_Best:
                item = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/BestPayPostPanel"], Grid_Items.gameObject);
                postType = ERegressPostType.ERegressPostType_BestPrice;
                break;

            default:
                break;
        }
        if (item == null)
        {
            return;
        }
        UIRegressPackPostScript script = new UIRegressPackPostScript(item);
        script.setData(postType);
    }

    void addBestPayPost(RegressPackItemsData _data, int count)
    {
        if (Grid_Items == null)
        {
            return;
        }
        // The panel is created as a UIRegressPackBestPayScript and not a post script. Its setData
        // derives the id range from the first id and the count.
        GameObject item = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/BestPayPostPanel"], Grid_Items.gameObject);
        if (item == null)
        {
            return;
        }
        UIRegressPackBestPayScript script = new UIRegressPackBestPayScript(item);
        script.setData(_data.id, count);
    }

    IEnumerator repositionItemView()
    {
        yield return 0;
        if (ScrollView_Items != null)
        {
            ScrollView_Items.ResetPosition();
        }
    }

    /// <summary>
    /// Refreshes every button and item row in place, then replays the click on currentButton. The
    /// type argument chooses between the item path and the post path, so the grid is rebuilt from
    /// current state.
    /// </summary>
    public void refresh(ERegressPackItemType type)
    {
        for (int i = 0; i < secondButtons.Count; i++)
        {
            secondButtons[i].refresh();
        }
        if (items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].refreshState();
            }
        }
        if (type == ERegressPackItemType.ERegressPackItemType_Banner)
        {
            if (currentButton != null)
            {
                buttonClick(currentButton.gameObject);
            }
        }
        else
        {
            if (currentButton != null)
            {
                postClick(currentButton.gameObject);
            }
        }
    }
}
