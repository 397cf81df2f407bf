/*
 * Builds the screen that lists every chest in the hero legend story, instantiating its prefab
 * under the UI camera and splitting it into a diamond counter, a row of open-chest buttons and a
 * scrolling grid of chest items. Every click is forwarded to the shared IHeroLegendSysCallback,
 * and none of these classes acts on it. SetData pushes a story list, diamond count, cost strings
 * and button visibility down to those widgets. The grid items are pooled: SetData reuses and hides
 * them and never deletes them, so they are freed only through Destroy.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class HeroLegendAllBoxUI
{
    private GameObject m_root;
    private HeroLegendBoxDiamondUI m_diamondUi;
    private HeroLegendBoxBottomBtnsUI m_bottomBtnsUi;
    private HeroLegendBoxCenterUI m_centerUi;
    private GameObject Btn_Back;

    public HeroLegendAllBoxUI(IHeroLegendSysCallback callback)
    {
        // Every widget below is looked up by name inside this instance, so the prefab's child
        // names must match these strings.
        m_root = PubMethod.GetInstanceGObyPath("HeroLegendSys/HeroLegendAllBox", EldaRaCore.GetIntance().GetUICameraGO());
        Btn_Back = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Back");

        m_diamondUi = new HeroLegendBoxDiamondUI(TGCommonFunc.GetGameObjectByName(m_root, "Diamond"), callback);
        m_bottomBtnsUi = new HeroLegendBoxBottomBtnsUI(TGCommonFunc.GetGameObjectByName(m_root, "Bottom_Btns"), callback);
        // Every open button reports -1 as its box index from this screen, rather than the index of
        // a single chest.
        m_bottomBtnsUi.SetIndex(-1); //-1拿所有玩家可以拿的
        m_centerUi = new HeroLegendBoxCenterUI(TGCommonFunc.GetGameObjectByName(m_root, "Center"), callback);
        TGCommonFunc.AddBtnMsg(Btn_Back, (GameObject gg)=>
        {
            callback.OnAllBoxBack();
        });
    }
    public GameObject gameObject { get { return m_root; } }


    /// <summary>
    /// The center widget is torn down first so that its pooled item list is released and nulled
    /// before the root, which contains those items, is destroyed.
    /// </summary>
    public void Destroy()
    {
        if (m_centerUi != null)
        {
            m_centerUi.Destroy();
            m_centerUi = null;
        }
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }
    public void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }

    /// <summary>
    /// The call order does not matter here, because each step writes to a separate widget.
    /// </summary>
    public void SetData(List<SGeneralStoryData> dataList, int diamond, List<string> costStrList, bool enableBottomBtns)
    {
        SetStoryData(dataList);
        SetDiamond(diamond);
        SetBottomBtnsCost(costStrList);
        ShowBottomBtns(enableBottomBtns);
    }

    public void SetDiamond(int diamond)
    {
        m_diamondUi.SetDiamond(diamond);
    }

    public void SetStoryData(List<SGeneralStoryData> dataList)
    {
        m_centerUi.SetData(dataList);
    }

    public void SetBottomBtnsCost(List<string> costStrList)
    {
        m_bottomBtnsUi.SetCost(costStrList);
    }

    public void ShowBottomBtns(bool enable)
    {
        m_bottomBtnsUi.Enable(enable);
    }
}

/// <summary>
/// 钻石
/// </summary>
public class HeroLegendBoxDiamondUI
{
    private UILabel Label_DiamondCount;
    private GameObject Btn_AddDiamond;

    public HeroLegendBoxDiamondUI(GameObject go, IHeroLegendSysCallback callback)
    {
        Label_DiamondCount = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_DiamondCount");
        Btn_AddDiamond = TGCommonFunc.GetGameObjectByName(go, "Btn_AddDiamond");

        TGCommonFunc.AddBtnMsg(Btn_AddDiamond, (GameObject gg) => callback.OnAddDiamond());
    }

    public void SetDiamond(int diamond)
    {
        Label_DiamondCount.text = diamond.ToString();
    }
}

/// <summary>
/// 底部按钮们
/// </summary>
public class HeroLegendBoxBottomBtnsUI
{
    private GameObject m_root;
    /// <summary>
    /// The entries line up one-to-one with the children of the root, and each one stores an open
    /// count of 1 for child 0 and 5*i after that, so four children give 1, 5, 10 and 15.
    /// </summary>
    private List<HeroLegendBoxBottomBtnUI> m_btnList; //0:1,5,10,15

    public HeroLegendBoxBottomBtnsUI(GameObject go, IHeroLegendSysCallback callback)
    {
        m_root = go;
        m_btnList = new List<HeroLegendBoxBottomBtnUI>();
        for (int i = 0, len = go.transform.childCount; i < len; ++i)
        {
            // The count is captured once here and cannot be changed later, unlike the box index.
            m_btnList.Add(new HeroLegendBoxBottomBtnUI(go.transform.GetChild(i).gameObject, i == 0 ? 1 : 5 * i, callback));
        }
    }

    /// <summary>
    /// Costs map to buttons by position. Any costs past the last button are dropped, and buttons
    /// with no cost in the list keep their old label text.
    /// </summary>
    public void SetCost(List<string> costStrList)
    {
        for (int i = 0; i < costStrList.Count; ++i)
        {
            if (m_btnList.Count > i)
            {
                m_btnList[i].SetCost(costStrList[i]);
            }
        }
    }

    /// <summary>
    /// This writes the same index to every button, so all of them report one shared box index.
    /// </summary>
    public void SetIndex(int boxIndex)
    {
        for (int i = 0; i < m_btnList.Count; ++i)
        {
            m_btnList[i].SetIndex(boxIndex);
        }
    }

    public void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }
}


/// <summary>
/// 开宝箱
/// </summary>
public class HeroLegendBoxBottomBtnUI
{
    private UILabel Label_CostMoney;
    private GameObject Btn_Open;
    private int m_index;

    public HeroLegendBoxBottomBtnUI(GameObject go, int times, IHeroLegendSysCallback callback)
    {
        Label_CostMoney = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_CostMoney");
        Btn_Open = TGCommonFunc.GetGameObjectByName(go, "Btn_Open");

        // m_index is read when the click happens, not when the handler is added, so a later
        // SetIndex takes effect without binding the handler again.
        TGCommonFunc.AddBtnMsg(Btn_Open, (GameObject gg) => callback.OnOpenBox(times, m_index));
    }

    public void SetCost(string costStr)
    {
        Label_CostMoney.text = costStr;
    }

    public void SetIndex(int index)
    {
        m_index = index;
    }
}

public class HeroLegendBoxCenterUI
{
    /// <summary>
    /// This is the number of chests at which the scroll arrows start to show.
    /// </summary>
    private const int SCREENMAXCOUNT = 10;
    private IHeroLegendSysCallback m_callback;
    private GameObject Items;
    private UIScrollView ScrollView_Items;
    private UIGrid Grid_Items;
    private UISprite Sprite_LeftArrow;
    private UISprite Sprite_RightArrow;
    private List<HeroLegendBoxRewardItemUI> m_boxList;

    public HeroLegendBoxCenterUI(GameObject go, IHeroLegendSysCallback callback)
    {
        m_callback = callback;
        Items = TGCommonFunc.GetGameObjectByName(go, "Items");
        ScrollView_Items = Items.GetComponent<UIScrollView>();
        Grid_Items = Items.GetComponent<UIGrid>();
        Sprite_LeftArrow = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_LeftArrow");
        Sprite_RightArrow = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_RightArrow");
        m_boxList = new List<HeroLegendBoxRewardItemUI>();
    }

    public void Destroy()
    {
        if (m_boxList != null)
        {
            for (int i = 0; i < m_boxList.Count; ++i)
            {
                m_boxList[i].Destroy();
            }

            m_boxList.Clear();
            m_boxList = null;
        }
    }

    /// <summary>
    /// Walks the inclusive range from max(startIndex, 0) to min(endIndex, Count-1) and makes an
    /// item only for entries whose chest_flag_ is 1. Pooled items are filled in order, and a new
    /// one is created only when every existing item is in use. Each item receives its position in
    /// dataList, not its slot in the grid, so a click reports the story index. An empty list gives
    /// an upper bound of -1, so every item is hidden and the arrows are turned off.
    /// </summary>
    public void SetData(List<SGeneralStoryData> dataList, int startIndex = 0, int endIndex = int.MaxValue)
    {
        int packetIndex = 0;
        // Math.Min keeps the default int.MaxValue end from reading past the list.
        for (int i = Math.Max(startIndex, 0), total = Math.Min(endIndex, dataList.Count - 1); i <= total; i++)
        {
            if (dataList[i].chest_flag_ == 1)
            {
                if (packetIndex == m_boxList.Count)
                {
                    m_boxList.Add(new HeroLegendBoxRewardItemUI(Items, m_callback));
                }
                //设置
                m_boxList[packetIndex].SetData(dataList[i], i);
                packetIndex++;
            }
        }
        Sprite_LeftArrow.gameObject.SetActive(packetIndex >= SCREENMAXCOUNT);
        Sprite_RightArrow.gameObject.SetActive(packetIndex >= SCREENMAXCOUNT);

        //排序
        Grid_Items.arrangement = UIGrid.Arrangement.Horizontal;
        // Rows hold about half the chests, rounded up, with a minimum of five. For example, 12
        // chests give 12-6=6 per row, while 7 chests give 7-3=4, which is raised to 5.
        Grid_Items.maxPerLine = Math.Max(5, packetIndex-packetIndex/2);
        // Any pooled items beyond this call's chest count are hidden rather than destroyed, so
        // they can be reused.
        for (; packetIndex < m_boxList.Count; ++packetIndex)
        {
            m_boxList[packetIndex].Enable(false);
        }
        Grid_Items.repositionNow = true;
        // Once the grid has laid out its cells, the scroll view is reset so that the new contents
        // start at their resting position.
        Grid_Items.onReposition = () => ScrollView_Items.ResetPosition();
    }
}

public class HeroLegendBoxRewardItemUI
{
    private GameObject m_root;
    private UILabel Label_Name;
    private HeroLegendBoxUI m_boxUi;
    private UILabel Label_Times;
    private int m_index;

    public HeroLegendBoxRewardItemUI(GameObject parent, IHeroLegendSysCallback callback)
    {
        m_root = PubMethod.GetInstanceGObyPath("HeroLegendSys/HeroLegendBoxRewardItem", parent);
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
        m_boxUi = new HeroLegendBoxUI(TGCommonFunc.GetGameObjectByName(m_root, "Sprite_Chest"));
        Label_Times = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Times");

        // Reports the story index saved by the last SetData call, read when the click happens.
        TGCommonFunc.AddBtnMsg(m_root, (GameObject gg) => callback.OnShowSigleBox(m_index));
    }

    public void Destroy()
    {
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }
    public void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }
    public void SetData(SGeneralStoryData data, int index)
    {
        // The item is re-enabled here because the center grid may have hidden it on an earlier
        // pass.
        Enable(true);
        m_index = index;
        Label_Name.text = data.level_name_;
        m_boxUi.SetData(HeroLegendSys.GetBoxState(data));
        Label_Times.text = HeroLegendSys.GetTimesStr(data);
    }
}

public class HeroLegendBoxUI
{
    public enum BoxState
    {
        Open,
        Close,
        Empty,
    }
    private UISprite Sprite_Chest;
    private GameObject FXU_Box_2_3;
    private UISprite Sprite_RedTips;
    public HeroLegendBoxUI(GameObject go)
    {
        Sprite_Chest = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_Chest");
        FXU_Box_2_3 = TGCommonFunc.GetGameObjectByName(go, "FXU_Box_2_3");
        Sprite_RedTips = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_RedTips");
    }

    /// <summary>
    /// Open shows the "box3_2" sprite and turns on the effect object, Empty shows "box3_1", and
    /// Close shows "box3". The effect is visible only in the Open state.
    /// </summary>
    public void SetData(BoxState state)
    {
        Sprite_Chest.spriteName = (state == BoxState.Open) ? "box3_2" : ((state == BoxState.Empty) ? "box3_1" : "box3");
        FXU_Box_2_3.SetActive(state == BoxState.Open);
    }

    public void ShowRedTips(bool show)
    {
        // A chest prefab without a red-tip sprite is accepted, and the call then does nothing.
        if (Sprite_RedTips != null)
        {
            Sprite_RedTips.enabled = show;
        }
    }
}
