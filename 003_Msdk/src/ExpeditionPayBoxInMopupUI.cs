/*
 * Panel that lists the pay boxes available after a reset, with four bottom buttons that open all
 * boxes 1, 2, 5 or 10 times. SetData stores the data, hides the panel when there is none, updates
 * the bottom buttons from the box list and fills a growing pool of ExpeditionPayBoxItemUI in a
 * scroll grid. A button's cost is the summed per-open cost of every box multiplied by its count. A
 * button is enabled only when every box has that many opens left, and it is hidden when its count
 * exceeds the largest maxTimes of any box. The left and right arrows appear only when there are
 * more than three boxes and the scroll is away from that end.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 孤胆营重置后的付费宝箱UI
/// </summary>
public class ExpeditionPayBoxInMopupUI
{
    /// <summary>
    /// 宝箱最大显示数
    /// </summary>
    private const int BOX_MAX_SHOW_NUM = 3;
    /// <summary>
    /// 底部按钮个数
    /// </summary>
    private const int BTN_COUNT = 4;
    /// <summary>
    /// 底部按钮对应的开启次数
    /// </summary>
    private int[] btnTimesArray = {1, 2, 5, 10};
    /// <summary>
    /// 游戏物体
    /// </summary>
    private GameObject gameObject;
    /// <summary>
    /// Items游戏物体
    /// </summary>
    private GameObject Items;
    /// <summary>
    /// ScrollView组件
    /// </summary>
    private UIScrollView Scroll_Items;
    /// <summary>
    /// UIGrid组件
    /// </summary>
    private UIGrid Grid_Items;
    /// <summary>
    /// 滚动条组件
    /// </summary>
    private UISlider Items_Slider;
    /// <summary>
    /// 向左的指示箭头
    /// </summary>
    private UISprite Sprite_LeftArrow;
    /// <summary>
    /// 向右的指示箭头
    /// </summary>
    private UISprite Sprite_RightArrow;
    /// <summary>
    /// 宝箱UI列表
    /// </summary>
    private List<ExpeditionPayBoxItemUI> expeditionPayBoxItemUIList;
    /// <summary>
    /// 按钮和花费总和UI容器
    /// </summary>
    private ExpeditionPayBoxInMopupBtnAndCostUI[] btnAndCostUiArray;
    /// <summary>
    /// 底部按钮父对象
    /// </summary>
    private GameObject Bottom_Btns;
    /// <summary>
    /// 底部按钮父对象上的UIGrid
    /// </summary>
    private UIGrid Grid_Bottom_Btns;
    /// <summary>
    /// 回调对象
    /// </summary>
    private IExpeditionUICallBack callBack;
    /// <summary>
    /// UI数据
    /// </summary>
    private ExpeditionPayBoxInMopupData data;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="parent">父对象</param>
    /// <param name="callBack">回调对象</param>
    public ExpeditionPayBoxInMopupUI(GameObject parent, IExpeditionUICallBack callBack)
    {
        this.callBack = callBack;
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionPayBoxInMopup", parent);
        Items = TGCommonFunc.GetGameObjectByName(gameObject, "Items");
        Scroll_Items = Items.GetComponent<UIScrollView>();
        Grid_Items = Items.GetComponent<UIGrid>();
        Items_Slider = TGCommonFunc.GetComponentByName<UISlider>(gameObject, "Items_Slider");
        Sprite_LeftArrow = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_LeftArrow");
        Sprite_RightArrow = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RightArrow");
        expeditionPayBoxItemUIList = new List<ExpeditionPayBoxItemUI>();
        btnAndCostUiArray = new ExpeditionPayBoxInMopupBtnAndCostUI[BTN_COUNT];
        //初始化底部按钮和花费容器
        Bottom_Btns = TGCommonFunc.GetGameObjectByName(gameObject, "Bottom_Btns");
        // Bottom_Btns must have at least BTN_COUNT children. Child i is given count
        // btnTimesArray[i] once here, and that count is not changed anywhere else in this class.
        for (int i = 0; i < BTN_COUNT; i++)
        {
            btnAndCostUiArray[i] = new ExpeditionPayBoxInMopupBtnAndCostUI(Bottom_Btns.transform.GetChild(i).gameObject,
                callBack);
            btnAndCostUiArray[i].SetTimes(btnTimesArray[i]);
        }
        Grid_Bottom_Btns = Bottom_Btns.GetComponent<UIGrid>();

        // Arrow visibility is recomputed each time a drag ends.
        Scroll_Items.onDragFinished = CheckArrowShow;
    }
    
    /// <summary>
    /// 属性
    /// </summary>
    public ExpeditionPayBoxInMopupData Data
    {
        get { return data; }
    }

    /// <summary>
    /// 检查滚动指示箭头是否显示
    /// </summary>
    private void CheckArrowShow()
    {
        // Both arrows are hidden first, so with three or fewer boxes they stay hidden.
        Sprite_LeftArrow.gameObject.SetActive(false);
        Sprite_RightArrow.gameObject.SetActive(false);
        if (expeditionPayBoxItemUIList.Count > BOX_MAX_SHOW_NUM)
        {
            // The slider value runs from 0 at the start to 1 at the end, with small margins at
            // each end. At value 0, only the right arrow shows.
            Sprite_LeftArrow.gameObject.SetActive(Items_Slider.value > 0.0001);
            Sprite_RightArrow.gameObject.SetActive(Items_Slider.value < 0.9999);
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data">UI数据</param>
    public void SetData(ExpeditionPayBoxInMopupData data)
    {
        this.data = data;
        // this.data is assigned even when null, so Data returns null afterwards and the panel is
        // deactivated.
        Enable(this.data != null && data.boxItemDatas != null); //没有数据，关闭自己
        if (this.data != null && data.boxItemDatas != null)
        {
            SetBtnAndCostInfo(data.boxItemDatas);
            
            // dataChanged becomes true only when new item UIs are created. A list no longer than
            // the pool keeps the current pivot and layout.
            bool dataChanged = false;

            for (int i = 0; i < data.boxItemDatas.Count; i++)
            {
                if (i == expeditionPayBoxItemUIList.Count)
                {
                    ExpeditionPayBoxItemUI itemUI = new ExpeditionPayBoxItemUI(Items, callBack);
                    expeditionPayBoxItemUIList.Add(itemUI);
                    dataChanged = true;
                }
                expeditionPayBoxItemUIList[i].SetData(data.boxItemDatas[i]);
            }

            if (dataChanged) //对象增加过，刷新Grid容器状态
            {
                // The pivot is TopLeft when there are more than three items, so the list scrolls
                // from its start, and Center otherwise. It is updated only when the pool grows.
                Scroll_Items.contentPivot = expeditionPayBoxItemUIList.Count > BOX_MAX_SHOW_NUM
                    ? UIWidget.Pivot.TopLeft
                    : UIWidget.Pivot.Center;
                Grid_Items.repositionNow = true;
                // After the grid finishes laying out, the scroll view is reset and the arrows are
                // rechecked against the new content.
                Grid_Items.onReposition = () =>
                {
                    Scroll_Items.ResetPosition();
                    CheckArrowShow();
                };
            }
        }
    }

    /// <summary>
    /// 设置按钮和花费信息
    /// </summary>
    /// <param name="boxItemDatas">宝箱数据</param>
    private void SetBtnAndCostInfo(List<ExpeditionPayBoxItemData> boxItemDatas)
    {
        // For boxes with maxTimes 3 and 6, the max is 6, so the 1, 2 and 5 buttons show and the 10
        // button is hidden.
        int maxTimes = GetMaxTimes(boxItemDatas);
        for (int i = 0; i < BTN_COUNT; i++)
        {
            bool enable = btnTimesArray[i] <= maxTimes;
            btnAndCostUiArray[i].Enable(enable);
            if (enable)
            {
                // A hidden button is skipped, so it keeps its previous cost and enabled state.
                SetBtnAndCostInfo(i, boxItemDatas);
            }
        }
        Grid_Bottom_Btns.repositionNow = true;
    }

    /// <summary>
    /// 获取最大次数
    /// </summary>
    /// <param name="boxItemDatas">宝箱数据列表</param>
    /// <returns>最大次数</returns>
    private int GetMaxTimes(List<ExpeditionPayBoxItemData> boxItemDatas)
    {
        // An empty list gives 0, which hides all four buttons.
        int maxTimes = 0;
        for (int i = 0; i < boxItemDatas.Count; i++)
        {
            if (maxTimes < boxItemDatas[i].maxTimes)
            {
                maxTimes = boxItemDatas[i].maxTimes;
            }
        }
        return maxTimes;
    }

    /// <summary>
    /// 设置按钮和花费信息
    /// </summary>
    /// <param name="index">按钮UI索引</param>
    /// <param name="boxItemDatas">宝箱数据列表</param>
    private void SetBtnAndCostInfo(int index, List<ExpeditionPayBoxItemData> boxItemDatas)
    {
        int costMoney = 0;
        bool enable = true;
        // The initial true is always overwritten by the out parameter.
        costMoney = GetCostMoney(btnAndCostUiArray[index].Times, boxItemDatas, out enable);
        btnAndCostUiArray[index].SetCost(costMoney);
        btnAndCostUiArray[index].EnableBtn(enable);
    }

    /// <summary>
    /// 获取总花费
    /// </summary>
    /// <param name="needTimes">需要的次数</param>
    /// <param name="boxItemDatas">宝箱数据</param>
    /// <param name="timesEnough">次数是否足够</param>
    /// <returns>总花费</returns>
    private int GetCostMoney(int needTimes, List<ExpeditionPayBoxItemData> boxItemDatas, out bool timesEnough)
    {
        int money = 0;
        timesEnough = true;
        // Every box adds its cost, including boxes without enough opens left. With box costs 20
        // and 30 and needTimes 5, the result is (20 + 30) * 5 = 250. If one of those boxes has
        // maxTimes 6 and usedTimes 3, only 3 opens remain, so timesEnough is false and the button
        // is shown but disabled.
        for (int j = 0; j < boxItemDatas.Count; j++)
        {
            if (!TimesEnough(needTimes, boxItemDatas[j]))
            {
                timesEnough = false;
            }
            money += boxItemDatas[j].costMoney;
        }
        money *= needTimes;
        return money;
    }

    /// <summary>
    /// 次数是否足够
    /// </summary>
    /// <param name="needTimes">需要的次数</param>
    /// <param name="boxItemData">宝箱数据</param>
    /// <returns>是否足够</returns>
    private bool TimesEnough(int needTimes, ExpeditionPayBoxItemData boxItemData)
    {
        // The remaining opens are maxTimes - usedTimes; exactly enough counts as enough.
        bool enough = boxItemData.maxTimes - boxItemData.usedTimes >= needTimes;
        return enough;
    }

    /// <summary>
    /// 设置启用与否
    /// </summary>
    /// <param name="enable">是否启用</param>
    public void Enable(bool enable)
    {
        if (gameObject != null && gameObject.activeSelf != enable)
        {
            gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        // Box items and bottom buttons destroy their own objects before the panel root is
        // destroyed.
        if (expeditionPayBoxItemUIList != null)
        {
            for (int i = 0; i < expeditionPayBoxItemUIList.Count; i++)
            {
                expeditionPayBoxItemUIList[i].Destroy();
            }
            expeditionPayBoxItemUIList.Clear();
            expeditionPayBoxItemUIList = null;
        }

        if (btnAndCostUiArray != null)
        {
            for (int i = 0; i < btnAndCostUiArray.Length; i++)
            {
                btnAndCostUiArray[i].Destroy();
            }

            btnAndCostUiArray = null;
        }

        Items = null;
        Scroll_Items = null;
        Grid_Items = null;
        Items_Slider = null;
        Sprite_LeftArrow = null;
        Sprite_RightArrow = null;
        Bottom_Btns = null;
        Grid_Bottom_Btns = null;
        
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
