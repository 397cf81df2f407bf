/*
 * Shows one main type's tasks as a column of sub-type buttons beside a scrolling grid of task
 * rows. setData rebuilds the buttons, one per dictionary entry, and a coroutine then selects the
 * first. Selecting a button rebuilds the task grid for that button's list, ordered by claim state
 * read from CarnivalSysManager. refresh repaints buttons and rows, then reselects the current
 * button so the grid order follows state changes. All prefabs come from the manager's loaded
 * prefab dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UICarnivalItemPanelScript
{
    public GameObject gameObject;
    private UIScrollView ScrollView_Buttons;
    private UIGrid Grid_Buttons;
    private UIScrollView ScrollView_Items;
    private UIGrid Grid_Items;

    private Dictionary<int, List<CarnivalItemsData>> datas;

    private List<UICarnivalSecondButtonScript> secondButtons;
    private List<UICarnivalItemScript> items;
    private UICarnivalSecondButtonScript currentButton = null;

    public UICarnivalItemPanelScript(GameObject parent)
    {
        this.init(parent);
    }

    /// <summary>
    /// Needs the manager's prefabs; if they are not loaded yet, gameObject and the widget fields
    /// stay null.
    /// </summary>
    private void init(GameObject parent)
    {
        if (CarnivalSysManager.getInstance().prefabGoDict == null)
        {
            return;
        }
        this.gameObject = PubMethod.GetInstanceGobyPrefab((GameObject)CarnivalSysManager.getInstance().prefabGoDict["CarnivalSys/CarnivalItemPanel"], parent);
        ScrollView_Buttons = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "ScrollView_Buttons");
        Grid_Buttons = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_Buttons.gameObject, "Grid");
        ScrollView_Items = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "ScrollView_Items");
        Grid_Items = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_Items.gameObject, "Grid");
    }

    /// <summary>
    /// The clicked button is disabled, which marks it selected, and every other button is enabled
    /// again. The clicked button's list then fills the task grid.
    /// </summary>
    private void buttonClick(GameObject btn)
    {
        for (int i = 0; i < secondButtons.Count; i++)
        {
            if (btn == secondButtons[i].gameObject)
            {
                currentButton = secondButtons[i];
                showCarnivalBySecondType(secondButtons[i].getData());
            }
            secondButtons[i].btnEnabled = btn != secondButtons[i].gameObject;
        }
    }

    public void setData(Dictionary<int, List<CarnivalItemsData>> _data)
    {
        datas = _data;
        showButtons();
    }

    /// <summary>
    /// Destroys the old buttons, then builds one per entry in dictionary enumeration order and
    /// wires each to buttonClick.
    /// </summary>
    private void showButtons()
    {
        if (secondButtons == null)
        {
            secondButtons = new List<UICarnivalSecondButtonScript>();
        }
        for (int i = 0; i < Grid_Buttons.transform.childCount; i++)
        {
            // Unity destroys at the end of the frame, so the old children still exist during this
            // call.
            GameObject.Destroy(Grid_Buttons.transform.GetChild(i).gameObject);
        }
        secondButtons.Clear();
        foreach (var type in datas)
        {
            GameObject button = PubMethod.GetInstanceGobyPrefab((GameObject)CarnivalSysManager.getInstance().prefabGoDict["CarnivalSys/CarnivalSecondButton"], Grid_Buttons.gameObject);
            UICarnivalSecondButtonScript Script_Button = new UICarnivalSecondButtonScript(button);
            Script_Button.setData(type.Value);
            secondButtons.Add(Script_Button);
            TGCommonFunc.AddBtnMsg(button, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.ButtonClick);
        }
        Grid_Buttons.Reposition();
        EldaRaCore.GetIntance().StartCoroutine(repositionButtonView());
    }

    /// <summary>
    /// Waits one frame so destroyed children are gone and the grid is laid out, then resets the
    /// scroll position and selects the first button.
    /// </summary>
    private IEnumerator repositionButtonView()
    {
        yield return 0;
        if (ScrollView_Buttons != null)
        {
            ScrollView_Buttons.ResetPosition();
        }
        if (secondButtons != null && secondButtons.Count > 0)
        {
            if (secondButtons[0] != null)
            {
                buttonClick(secondButtons[0].gameObject);
            }
        }
    }

    /// <summary>
    /// Three passes over the list put claimable tasks first, then tasks neither claimable nor
    /// claimed, then claimed ones. For states Doing, HadGetBonus and HadComplish, the order becomes
    /// third, first, second.
    /// </summary>
    private void showCarnivalBySecondType(List<CarnivalItemsData> list)
    {
        if (items == null)
        {
            items = new List<UICarnivalItemScript>();
        }
        if (Grid_Items == null || Grid_Items.gameObject == null)
        {
            return;
        }
        for (int i = 0; i < Grid_Items.transform.childCount; i++)
        {
            if (Grid_Items.transform.GetChild(i) == null)
            {
                continue;
            }
            GameObject.Destroy(Grid_Items.transform.GetChild(i).gameObject);
        }
        items.Clear();
        //可领取的放在最上面
        for (int i = 0; i < list.Count; i++)
        {
            if (CarnivalSysManager.getInstance().carnivalState(list[i].id) != GameClient.ECarnivalTaskStatus.TaskHadComplish)
            {
                continue;
            }
            addOneItem(list[i]);
        }
        //未开始或进行中的放在后面
        for (int i = 0; i < list.Count; i++)
        {
            if (CarnivalSysManager.getInstance().carnivalState(list[i].id) == GameClient.ECarnivalTaskStatus.TaskHadGetBonus
                || CarnivalSysManager.getInstance().carnivalState(list[i].id) == GameClient.ECarnivalTaskStatus.TaskHadComplish)
            {
                continue;
            }
            addOneItem(list[i]);
        }
        //已完成的放在后面
        for (int i = 0; i < list.Count; i++)
        {
            // Only TaskHadGetBonus rows pass, since a state cannot equal both values at once.
            if (CarnivalSysManager.getInstance().carnivalState(list[i].id) != GameClient.ECarnivalTaskStatus.TaskHadGetBonus
                || CarnivalSysManager.getInstance().carnivalState(list[i].id) == GameClient.ECarnivalTaskStatus.TaskHadComplish)
            {
                continue;
            }
            addOneItem(list[i]);
        }
        Grid_Items.Reposition();
        EldaRaCore.GetIntance().StartCoroutine(repositionItemView());
    }

    /// <summary>
    /// Silently skips the row if the prefabs or the item prefab are missing, or if instantiation
    /// returns null.
    /// </summary>
    private void addOneItem(CarnivalItemsData _data)
    {
        if (Grid_Items == null || CarnivalSysManager.getInstance().prefabGoDict == null)
        {
            return;
        }
        if (CarnivalSysManager.getInstance().prefabGoDict.ContainsKey("CarnivalSys/CarnivalItem"))
        {
            GameObject item = PubMethod.GetInstanceGobyPrefab((GameObject)CarnivalSysManager.getInstance().prefabGoDict["CarnivalSys/CarnivalItem"], Grid_Items.gameObject);
            if (item == null)
            {
                return;
            }
            UICarnivalItemScript script = new UICarnivalItemScript(item);
            script.setData(_data);
            items.Add(script);
        }
    }

    /// <summary>
    /// Resets the scroll after the frame in which the grid was rebuilt.
    /// </summary>
    private IEnumerator repositionItemView()
    {
        yield return 0;
        if (ScrollView_Items != null)
        {
            ScrollView_Items.ResetPosition();
        }
    }

    /// <summary>
    /// Requires a button to be selected already; the final reselect rebuilds the task grid with the
    /// current states.
    /// </summary>
    public void refresh()
    {
        for (int i = 0; i < secondButtons.Count; i++)
        {
            secondButtons[i].refresh();
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].refreshState();
        }
        buttonClick(currentButton.gameObject);
    }
}
