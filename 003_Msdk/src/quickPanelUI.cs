/*
 * Drives a panel that raises one talent's experience with bag items or money. Show stores the
 * talent data, chooses the locked, maxed or open layout, refreshes labels through resetUI and
 * rebuilds one cell per eligible bag item through CreatItem. Pressing a cell calls ShowFakeInfo,
 * which moves a preview of level, experience and coin cost inside dowerData and records chosen
 * counts in selectedItemDic. Holding a cell repeats this on timers until release. The quick button
 * sends the chosen items as an upgradeWeaponTalent command and the money confirm button sends the
 * money variant; SliderShow copies the preview bar onto the real bar.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.Utility;
using Engine;
using static GameClient;

/// <summary>
/// 快速添加天赋经验的界面
/// </summary>
public class quickPanelUI
{
    /// <summary>
    /// 神器界面
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// 选中的图标
    /// </summary>
    UISprite IconSprite;
    /// <summary>
    /// 等级数值
    /// </summary>
    UILabel LevelLabel;
    /// <summary>
    /// 天赋描述
    /// </summary>
    UILabel DescLabel;
    /// <summary>
    /// 天赋进度条
    /// </summary>
    UISlider ExpSlider;
    /// <summary>
    /// 进度条上显示的进度数值
    /// </summary>
    UILabel ExpLabel;
    /// <summary>
    /// 道具展示格子
    /// </summary>
    UIGrid Grid;
    /// <summary>
    /// 金币图标
    /// </summary>
    UISprite CoinSprite;
    /// <summary>
    /// 金币数量label
    /// </summary>
    UILabel CoinCountLabel;
    /// <summary>
    /// 假的slider
    /// </summary>
    UISlider fakeSlider;
    /// <summary>
    /// 天赋数据
    /// </summary>
    SelectedDowerData dowerData;
    /// <summary>
    /// 提升等级所需经验
    /// </summary>
    int needExp;
    /// <summary>
    /// 开启的表现Go
    /// </summary>
    GameObject openGo;
    /// <summary>
    /// 未开启的表现Go
    /// </summary>
    GameObject localGo;
    /// <summary>
    /// 未开启的描述
    /// </summary>
    UILabel localDescLabel;
    /// <summary>
    /// 未开启
    /// </summary>
    UISprite localSprite;
    /// <summary>
    /// 金钱升级引导
    /// </summary>
    GameObject moneyUpgradGo;
    /// <summary>
    /// Shows the money cost written by MoneyUpgradPanelHide.
    /// </summary>
    UILabel needMoneyLabel;
    /// <summary>
    /// 满级时隐藏的特效
    /// </summary>
    GameObject Sprite_FgGo;
    /// <summary>
    /// 点亮的图集
    /// </summary>
    UIAtlas atlas_bright;
    //未点亮的图集
    UIAtlas atlas_gray;
    /// <summary>
    /// 升级特效
    /// </summary>
    GameObject upFux;

    /// <summary>
    /// 现在的数值
    /// </summary>
    int nowValue;
    /// <summary>
    /// 最大数值
    /// </summary>
    int maxValue;
    /// <summary>
    /// 选中道具后需要金币
    /// </summary>
    int needCoin;
    /// <summary>
    /// 打开快速升级的回调
    /// </summary>
    System.Action<bool, bool, bool> CallBack;

    /// <summary>
    /// 道具展示
    /// </summary>
    GameObject itemPrefab;

    /// <summary>
    /// 中文数词
    /// </summary>
    List<string> ten = new List<string> { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
    /// <summary>
    /// 图标
    /// </summary>
    List<GameItem> expItemList;
    /// <summary>
    /// 物品表现
    /// </summary>
    List<DowerExpItemUI> rewardList;
    /// <summary>
    /// 长按
    /// </summary>
    bool isDown;
    /// <summary>
    /// 循环计时器
    /// </summary>
    int timerId2;
    /// <summary>
    /// 启动计时器
    /// </summary>
    int timerId1;
    /// <summary>
    /// 特异道具数量存储
    /// </summary>
    Dictionary<int, int> selectedItemDic;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="parent">root</param>
    /// <param name="panelGo">神器界面</param>
    /// <param name="itemPrefab">道具Go</param>
    /// <param name="callBack">界面回调</param>
    public quickPanelUI(GameObject parent,GameObject panelGo,GameObject itemPrefab,System.Action<bool, bool, bool> callBack)
    {
        CallBack = callBack;
        gameObject = PubMethod.GetInstanceGobyPrefab(panelGo, parent);
        this.itemPrefab = itemPrefab;
        // All lookups and button bindings happen only when the prefab instance exists.
        if (gameObject!=null)
        {
            IconSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "SelectedIcon");
            // The level and description labels are children of the icon, so the icon must be found
            // first.
            LevelLabel = TGCommonFunc.GetComponentByName<UILabel>(IconSprite.gameObject, "Level");
            DescLabel = TGCommonFunc.GetComponentByName<UILabel>(IconSprite.gameObject, "Desc");
            ExpSlider = TGCommonFunc.GetComponentByName<UISlider>(gameObject, "Slider");
            if (ExpSlider)
            {
                // The bar's foreground is looked up only when the slider exists; resetUI hides it
                // at max level.
                Sprite_FgGo = TGCommonFunc.GetGameObjectByName(ExpSlider.gameObject, "Sprite_Fg");
            }
            ExpLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_PropertyValue");
            Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
            CoinSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "CoinIcon");
            CoinCountLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "CoinLabel");
            fakeSlider = TGCommonFunc.GetComponentByName<UISlider>(gameObject, "fakeSlider");
            moneyUpgradGo = TGCommonFunc.GetGameObjectByName(gameObject, "MoneyUpgrad");
            needMoneyLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "MoneyLabel");
            openGo = TGCommonFunc.GetGameObjectByName(gameObject, "open");
            localGo = TGCommonFunc.GetGameObjectByName(gameObject, "local");
            upFux = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_QuickPanelUp");
            localDescLabel = TGCommonFunc.GetComponentByName<UILabel>(localGo, "DescLabel");
            localSprite = TGCommonFunc.GetComponentByName<UISprite>(localGo, "LvTypeSprite");
            atlas_bright = PubMethod.GetAtlasByAtlasName("Artifact_Atlas");
            // This second lookup is kept as the atlas for locked talents in resetUI.
            atlas_gray = PubMethod.GetAtlasByAtlasName("Artifact_Atlas", false,true);
            // The panel stays hidden until Show reaches resetUI with isNow set.
            gameObject.SetActive(false);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close"), (btn) =>
            {
                HideUI();
            }, UIButtonMsg.Trigger.OnClick);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Money"), (btn) =>
            {
                // The cost is the experience still missing, needExp as stored by resetUI, times a
                // global rate. For example, 40 missing at rate 5 shows 200.
                int needMoney = needExp * (int)ClientImport.getGlobalVar("GV_UpgradeWeaponTalentMoneyRate");
                MoneyUpgradPanelHide(true, needMoney);
            }, UIButtonMsg.Trigger.OnClick);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Quick"), (btn) =>
            {
                string itemStr = string.Empty;
                int count = 0;
                // Collects every cell with a positive chosen count as space-separated item id and
                // count pairs. For example, two cells give " 101 2 105 1" with count 2.
                for (int i = 0; i < rewardList.Count; i++)
                {
                    if (rewardList[i].count > 0)
                    {
                        itemStr += " "+ rewardList[i].data.ItemId;
                        itemStr += " "+ rewardList[i].count;
                        count++;
                    }
                }
                if (count>0)
                {
                    // The arguments are tree page, line, position, a 0 for item mode, the number
                    // of pairs, and then the pairs.
                    EldaRaCore.HandleGMCmd(string.Format("upgradeWeaponTalent {0} {1} {2} {3} {4} {5}", dowerData.Treepage, dowerData.TreeLine, dowerData.LineCount, 0, count, itemStr));
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("没有选择道具");
                }

            }, UIButtonMsg.Trigger.OnClick);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(moneyUpgradGo, "Btn_OK"), (btn) =>
            {
                // The 1 selects money mode with no items, and the panel closes right after
                // sending.
                EldaRaCore.HandleGMCmd(string.Format("upgradeWeaponTalent {0} {1} {2} {3} {4} {5}", dowerData.Treepage, dowerData.TreeLine, dowerData.LineCount, 1, 0, 0));
                MoneyUpgradPanelHide(false,0);
            },UIButtonMsg.Trigger.OnClick);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(moneyUpgradGo, "Btn_Close"), (btn) =>
            {
                MoneyUpgradPanelHide(false,0);
            }, UIButtonMsg.Trigger.OnClick);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(moneyUpgradGo, "Btn_Close2"), (btn) =>
            {
                MoneyUpgradPanelHide(false, 0);
            }, UIButtonMsg.Trigger.OnClick);
        }
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void HideUI()
    {
        if (gameObject!=null)
        {
            gameObject.SetActive(false);
            // Notifies the owner through the constructor callback with fixed flags whenever the
            // panel is closed this way.
            CallBack.Invoke(true, false, true);
        }
    }

    /// <summary>
    /// 展示界面
    /// </summary>
    /// <param name="data">天赋数据</param>
    /// <param name="isNow">是否从新设置数值</param>
    /// <param name="isShowFux">是否显示特效</param>
    public void Show(SelectedDowerData data,bool isNow,bool isShowFux)
    {
        // Each Show starts a fresh selection by resetting chosen counts and coin cost. The preview
        // then writes straight into the object the caller passed.
        dowerData = data;
        needCoin = 0;
        selectedItemDic = new Dictionary<int, int>();
        // The level-up effect is switched on and hidden again after a timer delay of 2.
        if (isShowFux)
        {
            if (upFux!=null)
            {
                upFux.SetActive(true);
            }
            TimerHelper.SetTimer(() =>
            {
                if (upFux!=null)
                {
                    upFux.SetActive(false);
                }
            }, 2);
        }
        // A negative level means the talent is not open, so the locked layout shows a condition
        // text.
        if (data.Level<0)
        {
            openGo.SetActive(false);
            localGo.SetActive(true);
            Grid.gameObject.SetActive(false);
            // The bar stays visible for locked talents while the item grid is hidden.
            ExpSlider.gameObject.SetActive(true);
            int level = 0;
            int damg = 0;
            byte weaponColor = 0;
            byte genre = 0;
            // Fills level and genre from the client's weapon quality data; only these two steer
            // the text.
            GameClient.game_client_.getWeaponQualityLevelAttr(ref level, ref damg,ref weaponColor,ref genre);
            // Genre 2 always shows the previous-talent condition; ten[7-1] is the seventh numeral
            // in the list.
            if (genre==2)
            {
                localDescLabel.text = "开启条件：   上个天赋达到" + ten[7-1] + "级";
            }
            else if (data.Treepage == 0 && level < 2)
            {
                localDescLabel.text = "开启条件：   神器达到二阶";
            }
            else if ((level / 2 - 1) >= data.Treepage)
            {
                localDescLabel.text = "开启条件：   上个天赋达到" + ten[7-1] + "级";
            }
            else if ((level / 2 - 1) < data.Treepage)
            {
                // Names the weapon rank for this page as ten[page*2+1]. Page 1 reads the fourth
                // numeral, which matches the level 4 at which level/2-1 first reaches 1.
                localDescLabel.text = "开启条件：   神器达到"+ ten[data.Treepage * 2 + 1] +"阶";
            }
            else
            {
                localDescLabel.text = "天赋未开启";
            }
            localSprite.spriteName = "weikaiqi";
        }
        else if (data.Level>=9)
        {
            openGo.SetActive(false);
            localGo.SetActive(true);
            Grid.gameObject.SetActive(false);
            ExpSlider.gameObject.SetActive(false);
            localSprite.spriteName = "max_1";
            localDescLabel.text = string.Empty;
        }
        else
        {
            // Open talents below max show both the item grid and the bar.
            openGo.SetActive(true);
            localGo.SetActive(false);
            Grid.gameObject.SetActive(true);
            ExpSlider.gameObject.SetActive(true);
        }

        // isNow is passed through, so only a first setup sets the icon, the real bar and needExp.
        resetUI(isNow);
        CreatItem();
    }

    /// <summary>
    /// 创建时查看所有道具，把符合的放到item表里
    /// </summary>
    private void CreatItem()
    {
        // Object.Destroy defers removal to the end of the frame, so childCount stays fixed during
        // this loop and every old cell is destroyed.
        for (int j = 0; j < Grid.transform.childCount; j++)
        {
            Object.Destroy(Grid.transform.GetChild(j).gameObject);
        }
        // The list is rebuilt from the whole bag on every call, with at most one entry per item
        // sid.
        expItemList = new List<GameItem>();
        {
            Dictionary<int, GameItem>.KeyCollection keys = GameClient.game_client_.item_bag_.items_.Keys;
            GameItem backpackItem;
            foreach (int key in keys)
            {
                backpackItem = GameClient.game_client_.item_bag_.items_[key];
                if (backpackItem != null)
                {
                    //道具   && 添加天赋经验
                    if (backpackItem.item_data_.sitem_data_.item_type_ == 1)//item_extra
                    {
                        if (backpackItem.item_data_.sitem_data_.item_effect2_ == 25)
                        {
                            bool isNoRepetition = false;
                            //用于排除重复的道具
                            for (int j = 0; j < expItemList.Count; j++)
                            {
                                if (expItemList[j].item_data_.sitem_data_.item_sid_ == backpackItem.item_data_.sitem_data_.item_sid_)
                                {
                                    isNoRepetition = true;
                                    break;
                                }
                            }
                            if (!isNoRepetition)
                            {
                                expItemList.Add(backpackItem);
                            }
                        }
                    }
                    else if (backpackItem.item_data_.sitem_data_.item_type_ == 0)//装备
                    {
                        bool isNoRepetition = false;
                        //用于排除重复的道具
                        for (int j = 0; j < expItemList.Count; j++)
                        {
                            if (expItemList[j].item_data_.sitem_data_.item_sid_ == backpackItem.item_data_.sitem_data_.item_sid_)
                            {
                                isNoRepetition = true;
                                break;
                            }
                        }
                        if (!isNoRepetition)
                        {
                            // Equipment gives quality level times a global rate, written into the
                            // bag item's own item_effect_param2_, which ShowFakeInfo reads as
                            // experience per item. For example, quality 3 at rate 10 gives 30. A
                            // rate of 0 or less leaves equipment out.
                            int rate = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WeaponTalentExpByEquip");
                            if (rate>0)
                            {
                                backpackItem.item_data_.sitem_data_.item_effect_param2_ = backpackItem.item_data_.sitem_data_.quality_level_ * rate;
                                expItemList.Add(backpackItem);
                            }
                        }
                    }
                    else if (backpackItem.item_data_.sitem_data_.item_type_ == 2)//碎片
                    {
                        bool isNoRepetition = false;
                        //用于排除重复的道具
                        for (int j = 0; j < expItemList.Count; j++)
                        {
                            if (expItemList[j].item_data_.sitem_data_.item_sid_ == backpackItem.item_data_.sitem_data_.item_sid_)
                            {
                                isNoRepetition = true;
                                break;
                            }
                        }
                        if (!isNoRepetition)
                        {
                            // Fragments follow the same rule with their own global rate.
                            int rate = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WeaponTalentExpByFragment");
                            if (rate > 0)
                            {
                                backpackItem.item_data_.sitem_data_.item_effect_param2_ = backpackItem.item_data_.sitem_data_.quality_level_ * rate;
                                expItemList.Add(backpackItem);
                            }
                        }
                    }
                }
            }
        }

        rewardList = new List<DowerExpItemUI>();
        // Sorting by sid fixes the cell order regardless of bag order.
        expItemList.Sort((GameItem a, GameItem b) =>
        {
            return a.item_data_.sitem_data_.item_sid_.CompareTo(b.item_data_.sitem_data_.item_sid_);
        });
        for (int i = 0; i < expItemList.Count; i++)
        {
            // Cells are made only for sids with a positive bag count. Names are indexes into
            // expItemList, so they can skip numbers.
            int count = GameClient.game_client_.item_bag_.getItemCount(expItemList[i].item_data_.sitem_data_.item_sid_);//从背包拿数量
            if (count>0)
            {
                GameObject go = PubMethod.GetInstanceGobyPrefab(itemPrefab, Grid.gameObject);
                if (go != null)
                {
                    go.name = i.ToString();
                    // The cell also receives ShowFakeInfo, giving it the same preview path the
                    // press handlers use.
                    DowerExpItemUI temp = new DowerExpItemUI(go, ShowFakeInfo);
                    ItemNormalData itemData = PubMethod.GetItemNormalData(expItemList[i].item_data_.sitem_data_.item_sid_, false);
                    itemData.ItemCount = count;
                    temp.Show(itemData);
                    rewardList.Add(temp);
                }
                else
                {
                    // Logs when the cell prefab could not be instantiated; that item then gets no
                    // cell.
                    EldaRaCore.LogError("未找到    PlayerSys/ArtifactSys/DowerExpItem");
                }
            }
        }
        for (int i = 0; i < rewardList.Count; i++)
        {
            // Press and release are bound separately, so holding a cell can repeat the add until
            // release.
            TGCommonFunc.AddBtnMsg(rewardList[i].BoxGO, OnItemClickDown, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(rewardList[i].BoxGO, OnItemClickUp, UIButtonMsg.Trigger.OnRelease);            
        }
        // Asks the grid to lay out the new cells.
        Grid.repositionNow = true;
    }

    /// <summary>
    /// 响应按下
    /// </summary>
    /// <param name="itemGo"></param>
    private void OnItemClickDown(GameObject itemGo)
    {
        // Every press sets the flag; only the release handler or an emptied cell clears it.
        isDown = true;
        for (int i = 0; i < rewardList.Count;i++)
        {
            if (itemGo==rewardList[i].BoxGO)
            {
                // An empty cell only flashes a notice, and nothing is added.
                if (rewardList[i].isHave)
                {
                    if (isDown)
                    {
                        // One item is added at once. The hold sequence starts after a 0.5 delay
                        // and then repeats every 0.1.
                        ShowFakeInfo(rewardList[i], true, 1);
                        // Copies i so the timer closures keep this cell's index after the loop
                        // moves on.
                        int index = i;
                        timerId1 = TimerHelper.SetTimer(() =>
                        {
                            if (isDown)
                            {
                                // addNum grows before each use, so repeats add 4, then 5, and so
                                // on up to 10 items per tick, then stay at 10.
                                int addNum = 3;
                                timerId2 = TimerHelper.SetRepeatTimer(() =>
                                {
                                    if (isDown)
                                    {
                                        if (addNum < 10)
                                        {
                                            addNum++;
                                        }
                                        // When the cell has nothing left to give, the hold ends
                                        // and both timers are killed.
                                        if (rewardList[index].isHave)
                                        {
                                            ShowFakeInfo(rewardList[index], true, addNum);
                                        }
                                        else
                                        {
                                            isDown = false;
                                            TimerHelper.KillTimer(timerId1);
                                            TimerHelper.KillTimer(timerId2);
                                        }
                                    }
                                    else
                                    {
                                        // Handles a release that happened between ticks.
                                        TimerHelper.KillTimer(timerId1);
                                        TimerHelper.KillTimer(timerId2);
                                    }
                                }, 0.1f);
                            }
                        }, 0.5f);
                    }
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("道具数量不足");
                }
            }
        }
    }

    /// <summary>
    /// 响应放手
    /// </summary>
    /// <param name="itemGo"></param>
    private void OnItemClickUp(GameObject itemGo)
    {
        // Clearing the flag also stops a pending start timer from launching the repeat.
        isDown = false;
        TimerHelper.KillTimer(timerId1);
        TimerHelper.KillTimer(timerId2);
    }

    /// <summary>
    /// 展示模拟数值
    /// </summary>
    /// <param name="normalData">道具展示数据</param>
    /// <param name="isAdd">是否是增加</param>
    /// <param name="addNum">增加的数量</param>
    private void ShowFakeInfo(DowerExpItemUI normalData,bool isAdd,int addNum)
    {
        // addExpOnce starts as the experience per item of the pressed sid and later becomes the
        // total change. It stays 0 when no sid matches.
        int addExpOnce = 0;
        // Adding is refused at level 9, while removing is still allowed.
        if (dowerData.Level<9||!isAdd)
        {
            for (int i = 0;i<expItemList.Count;i++)
            {
                if (normalData.DialogData.ItemId==expItemList[i].item_data_.sitem_data_.item_sid_)
                {
                    addExpOnce = expItemList[i].item_data_.sitem_data_.item_effect_param2_;//单次增加
                    if (addNum>0)
                    {
                        // At level 8 the count is trimmed to just the items needed to fill the
                        // bar. For example, 50/100 with 30 per item and addNum 3 overshoots with
                        // 90, so the gap of 50 needs 50/30+1 = 2 items and addNum becomes 2.
                        if (dowerData.Level ==8)
                        {
                            int tAddExp = addExpOnce * addNum;
                            if (dowerData.nowValue + tAddExp > dowerData.maxValue)
                            {
                                int tLackExp = dowerData.maxValue - dowerData.nowValue;
                                int addExp = 0;
                                if (tLackExp % addExpOnce == 0)
                                {
                                    addExp = tLackExp / addExpOnce;
                                }
                                else
                                {
                                    addExp = tLackExp / addExpOnce + 1;
                                }
                                addNum = addExp;
                            }
                        }
                    }
                    else if (selectedItemDic.ContainsKey(expItemList[i].item_data_.sitem_data_.item_sid_) && selectedItemDic[expItemList[i].item_data_.sitem_data_.item_sid_] < -addNum)
                    {
                        // A negative addNum is cut to the count already chosen. For example, with
                        // 2 chosen, addNum -5 becomes -2.
                        addNum = -selectedItemDic[expItemList[i].item_data_.sitem_data_.item_sid_];
                    }
                    if (selectedItemDic.ContainsKey(expItemList[i].item_data_.sitem_data_.item_sid_))
                    {
                        // Chosen counts are capped at the bag count. With 5 in the bag, 4 chosen
                        // and addNum 3, the sum 7 reaches 5, so addNum becomes 1.
                        int tAddNum = selectedItemDic[expItemList[i].item_data_.sitem_data_.item_sid_]+addNum;
                        int tCount = GameClient.game_client_.item_bag_.getItemCount(expItemList[i].item_data_.sitem_data_.item_sid_);
                        if (tAddNum >= tCount)
                        {
                            addNum = tCount - selectedItemDic[expItemList[i].item_data_.sitem_data_.item_sid_];
                        }
                        selectedItemDic[expItemList[i].item_data_.sitem_data_.item_sid_] += addNum;
                    }
                    else
                    {
                        // A sid chosen for the first time stores addNum as it is.
                        selectedItemDic.Add(expItemList[i].item_data_.sitem_data_.item_sid_, addNum);
                    }
                }
            }
            // This is the total experience change, negative when removing.
            addExpOnce *= addNum;//总的增加
            // A result from 0 up to just under maxValue keeps the level; anything else recomputes
            // the level below.
            if (dowerData.nowValue + addExpOnce < dowerData.maxValue && dowerData.nowValue + addExpOnce >= 0)
            {
                normalData.ChangeCount(addNum);
                dowerData.nowValue += addExpOnce;
            }
            else
            {
                normalData.ChangeCount(addNum);
                GameClient.WeaponTalentAttr tTemp = GameClient.game_client_.getWeaponTalentCell(dowerData.Treepage, dowerData.TreeLine, dowerData.LineCount);
                // Sets the direction of the first level step; the loops below take any further
                // steps.
                int tempAddOrSubtract = isAdd? 1:-1;
                // The level moves as many steps as the change covers.
                dowerData.Level += tempAddOrSubtract;
                if (tTemp!=null)
                {
                    if (isAdd)
                    {
                        // Overflow carries into the next level. For example, level 3 at 80/100
                        // adding 150 moves to level 4 with 130, and if level 4's maximum is 120
                        // the loop moves on to level 5 with 10.
                        dowerData.nowValue = dowerData.nowValue + addExpOnce - dowerData.maxValue;
                        dowerData.maxValue = tTemp.m_attr_list[dowerData.Level].m_attr_maxexp;
                        // The loop stops at level 9 even if experience remains.
                        while (dowerData.Level < 9 && dowerData.nowValue >= dowerData.maxValue)
                        {
                            dowerData.nowValue -= dowerData.maxValue;
                            dowerData.Level++;
                            dowerData.maxValue = tTemp.m_attr_list[dowerData.Level].m_attr_maxexp;
                        }
                    }
                    else
                    {
                        dowerData.maxValue = tTemp.m_attr_list[dowerData.Level].m_attr_maxexp;
                        // Removal borrows from the level below. For example, level 4 at 10
                        // removing 30 drops to level 3, and with a maximum of 100 there the value
                        // becomes 100 + (10 - 30) = 80.
                        dowerData.nowValue = dowerData.maxValue + (dowerData.nowValue + addExpOnce);
                        while (dowerData.Level > 0 && dowerData.nowValue < 0)
                        {
                            dowerData.Level--;
                            dowerData.maxValue = tTemp.m_attr_list[dowerData.Level].m_attr_maxexp;
                            dowerData.nowValue += dowerData.maxValue;
                        }
                    }
                    // m_attr_oper decides whether the level's value goes into the description
                    // template as it is or times 100.
                    if (tTemp.m_attr_oper == 0)
                    {
                        dowerData.desc = string.Format(tTemp.m_attr_desc, tTemp.m_attr_list[dowerData.Level].m_attr_value);
                    }
                    else
                    {
                        dowerData.desc = string.Format(tTemp.m_attr_desc, tTemp.m_attr_list[dowerData.Level].m_attr_value*100);
                    }
                }
            }
            // The coin cost follows the total change, so removing items lowers it again.
            needCoin += addExpOnce * (int)ClientImport.getGlobalVar("GV_UpgradeWeaponTalentCoinRate");
            // false leaves the real bar and needExp untouched, so only the preview bar and labels
            // change.
            resetUI(false);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("满级啦，不要点了");
        }
    }

    /// <summary>
    /// 更新ui
    /// </summary>
    /// <param name="isNow">是否是刚开始设置</param>
    void resetUI(bool isNow)
    {
        // The bar foreground is hidden at max level.
        Sprite_FgGo.SetActive(dowerData.Level<9);
        // Levels are stored from 0 and shown from 1.
        LevelLabel.text = (dowerData.Level + 1) + "级";
        DescLabel.text = dowerData.desc;
        // Level 9 or higher counts as max, matching the cap in ShowFakeInfo.
        if (dowerData.Level +1>=10)
        {
            fakeSlider.value = 0;
            ExpLabel.text = "已满级";
        }
        else
        {
            fakeSlider.value = (float)dowerData.nowValue / dowerData.maxValue;
            ExpLabel.text = dowerData.nowValue + "/" + dowerData.maxValue;
        }
        
        // A cost of 0 reads as no selection, so a selection that nets out to zero shows the same
        // text.
        if (needCoin==0)
        {
            CoinCountLabel.text = "未选择道具";
            CoinSprite.gameObject.SetActive(false);
        }
        else
        {
            CoinCountLabel.text = needCoin.ToString();
            CoinSprite.gameObject.SetActive(true);
        }
        // Only on setup does this apply the icon, show the panel, and set the real bar and
        // needExp.
        if (isNow)
        {
            if (dowerData.Level<0)
            {
                IconSprite.atlas = atlas_gray;
            }
            else
            {
                IconSprite.atlas = atlas_bright;
            }
            IconSprite.spriteName = dowerData.Icon;
            CoinSprite.spriteName = "coin";
            gameObject.SetActive(true);
            ExpSlider.value = (float)dowerData.nowValue / dowerData.maxValue;
            // needExp is the experience missing at setup and feeds the money button's cost.
            needExp = dowerData.maxValue - dowerData.nowValue;
            
        }
    }

    /// <summary>
    /// 进度条展示
    /// </summary>
    public void SliderShow()
    {
        // Moves the real bar to the preview value, since resetUI only moves it on setup.
        ExpSlider.value = fakeSlider.value;
    }

    /// <summary>
    /// 显示/隐藏金币升级的UI
    /// </summary>
    /// <param name="hide">是否显示</param>
    /// <param name="moneyCount">消耗的金币</param>
    void MoneyUpgradPanelHide(bool hide,int moneyCount)
    {
        // true shows the money panel; the close paths pass false and 0.
        moneyUpgradGo.SetActive(hide);
        needMoneyLabel.text = moneyCount.ToString();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        // Drops references; only the grid's cells are destroyed, and the panel instance stays.
        IconSprite = null;
        LevelLabel = null;
        DescLabel = null;
        ExpSlider = null;
        ExpLabel = null;
        CoinSprite = null;
        CoinCountLabel = null;
        fakeSlider = null;
        dowerData = null;
        openGo = null;
        localGo = null;
        localDescLabel = null;
        localSprite = null;
        moneyUpgradGo = null;
        needMoneyLabel = null;
        atlas_bright = null;
        atlas_gray = null;

        if (Grid != null)
        {
            for (int j = 0; j < Grid.transform.childCount; j++)
            {
                // Destruction waits until the end of the frame, so the index loop reaches every
                // cell.
                Object.Destroy(Grid.transform.GetChild(j).gameObject);
            }
            Grid = null;
        }
       
    }
}
