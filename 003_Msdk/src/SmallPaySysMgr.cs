/*
 * Runs the small-recharge activity as a singleton that listens for server events, keeps the
 * activity's item list and state, and drives SmallPayUI. Show asks the server for the status and
 * loads three prefabs in turn; bundleCall builds the panel once all three are in and calls ShowUI.
 * Server events through HandleMessage update items, hasPay, leftTime and the button states, and
 * the UI reads these shared fields back. Day and reward data come from the little-recharge config
 * through the GetSmallPay* lookups, which rebuild their list on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//小额储值活动

public class SmallPaySysMgr : IEventHandler
{
    //全局分配
    private static SmallPaySysMgr instance;
    //服务器端口开关
    private int isEnable = 1;
    //UI
    private SmallPayUI smallPayUi;
    //倒计时
    public long leftTime;
    //玩家已储值数
    public int hasPay;
    //玩家领了多少天
    public int progress;
    //0储值1领取2已领
    public ESmallPayBtnState btnState;
    //开始的日期
    public int day;
    //终极大奖
    public EFinalRewardState FinalButtonState;

    private List<GameClient.SConsumeRewardData> items;
    //玩家是否领取超级大奖
    public bool IsFinalRewardGet;
    //当前选择
    public SmallPayData data;
    public int finalRewardId;
    public GameClient.PlayerReward finalReward;
    /// <summary>
    /// Load order matters: bundleCall reads index 0 as the main panel, 1 as the preview panel and 2
    /// as the reward item prefab.
    /// </summary>
    string[] paths = new string[]{
        "SmallPaySys/SmallPayPanel",
        "SmallPaySys/SmallPayPreviewPanel",
        "SharePrefab/RewardItemPrefab"
    };
    Dictionary<string,GameObject> smallPayDic;
    /// <summary>
    /// Count of prefab loads that have returned since the last Show; it reaches paths.Length once
    /// all three are in.
    /// </summary>
    int smallPayIndex=0;
    //私有构造方法-单例
    private SmallPaySysMgr()
    {
        if (instance != null)
        {
            throw new Exception("单例!!!!!");
        }

        //注册事件
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer, EventMainType.SystemMessageEvent });


    }

    //获取单例
    public static SmallPaySysMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new SmallPaySysMgr();
        }
        return instance;
    }
    void bundleCall(UnityEngine.Object obj, params object[] _params)
    {
        // Each result is keyed by the counter, so this relies on the loads returning in the order
        // they were requested.
        if(!smallPayDic.ContainsKey(paths[smallPayIndex]))
        {
            smallPayDic.Add(paths[smallPayIndex], (obj as GameObject));
        }
        smallPayIndex++;

        if(smallPayIndex==paths.Length)
        {
           
            GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
            UnityEngine.Object SmallPayPreviewPanelGo = smallPayDic[paths[1]];
            UnityEngine.Object RewardItemPrefabGo = smallPayDic[paths[2]];
            // An existing UI is reused; a new panel is instantiated only when none is alive.
            if (smallPayUi == null || smallPayUi.gameObject == null)
                smallPayUi = new SmallPayUI(PubMethod.GetInstanceGobyPrefab(smallPayDic[paths[0]], uiCameraGO), SmallPayPreviewPanelGo, RewardItemPrefabGo);
            ShowUI();
           
            
        }
    }
    //显示窗口
    public void Show()
    {
       
        string str = string.Format("getConsumeActivityStatus {0}", (int)GameClient.SConsumeActivityType.CONSUME_ACTIVITY_SMALLPAY);
        EldaRaCore.HandleGMCmd(str);

        

        // Loads still pending from an earlier Show will build the UI themselves.
        if (smallPayDic != null && smallPayIndex < paths.Length)
            return;

        // A fresh dictionary and a zeroed index when no loads are pending, so bundleCall counts
        // from the first path again.
        smallPayDic = new Dictionary<string, GameObject>();
        smallPayIndex = 0;
        for (int i=0;i<paths.Length;i++)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i], AssetType.AT_Ui, bundleCall);
        }
    }
    //打开界面
    void ShowUI()
    {
        // items is sorted ascending by item_id_, so the last entry, the one with the largest id,
        // is treated as the grand reward and the one before it as the current day. For example,
        // with five entries, entries 0–3 set the four day boxes, entry 3 is the current day, and
        // entry 4 decides the grand reward state.
        if (items != null)
        {
            data = GetSmallPayDataById(items[items.Count - 2].item_id_);
            if (data != null)
            {
                finalReward = GetFinalReward(data.ActivityID, out finalRewardId);
                if (smallPayUi != null)
                {
                    progress = items.Count - 2;
                    smallPayUi.InitData(data, finalReward, finalRewardId);
                    for (int i = 0; i < items.Count - 1; ++i)
                    {
                        bool flag;
                        // A box stays open for status 0 or 1; any other status shows it closed.
                        if (items[i].status_ == 0 || items[i].status_ == 1)
                            flag = true;
                        else
                            flag = false;
                        smallPayUi.RefreshBoxState(i, flag);
                    }

                    //终极大奖
                    if (items[items.Count - 1].status_ == 1 && items[items.Count - 1].item_id_ == finalRewardId)
                    {
                        ChangeFinalButtonState(EFinalRewardState.Yes);
                    }
                    else
                    {
                        ChangeFinalButtonState(EFinalRewardState.No);
                    }
                    // Any status other than 0 or 1 on the grand reward entry counts as taken here.
                    if (items[items.Count - 1].status_ != 0 && items[items.Count - 1].status_ != 1)
                        IsFinalRewardGet = true;
                    else
                        IsFinalRewardGet = false;
                }
            }
        }
    }
    //隐藏窗口
    public void Hide()
    {
        // Needs smallPayUi to exist, as it is used without a check.
        smallPayUi.Enable(false);
    }
    //判断是否开启
    public bool opened()
    {
        // isEnable starts at 1, so the activity counts as open until the server sends status 0.
        return !(isEnable == 0);
    }
    //判断是否有可领奖励
    public bool haveReward()
    {
        return btnState == ESmallPayBtnState.Get;
    }

    /// <summary>
    /// Every whole second of accumulated frame time takes one second off leftTime, never going
    /// below zero, and refreshes the countdown label.
    /// </summary>
    public void UpdateSys(double time)
    {
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            timer = 0;
            if (leftTime > 0)
                leftTime--;

            updateUI();
        }
    }

    private double timer;
    void updateUI()
    {
        if (smallPayUi == null || smallPayUi.gameObject == null || !smallPayUi.gameObject.activeSelf)
            return;

        smallPayUi.update();
    }

    /// <summary>
    /// Server status 0 means pay, 1 means claim, and 2 or 3 mean taken; any other value leaves
    /// btnState unchanged.
    /// </summary>
    private void ChangeButtonState(int State)
    {
        switch (State)
        {
            case 0:
                btnState = ESmallPayBtnState.Pay;
                break;
            case 1:
                btnState = ESmallPayBtnState.Get;
                break;
            case 2:
                btnState = ESmallPayBtnState.Over;
                break;
            case 3:
                btnState = ESmallPayBtnState.Over;
                break;
        }
        if (smallPayUi != null && smallPayUi.gameObject != null)
            smallPayUi.RefreshBtnState(btnState);
    }

    /// <summary>
    /// Needs smallPayUi to exist, as it is used without a check.
    /// </summary>
    public void ChangeFinalButtonState(EFinalRewardState state)
    {
        FinalButtonState = state;
        smallPayUi.RefreshFinalButtonState(FinalButtonState);
    }

    //活动总状态，而且传递活动奖励列表，该协议由系统自动发起
    void HandleConsumeTotalStatus(int type, int status, long end_time, List<GameClient.SConsumeRewardData> items, int consume_value)//1
    {
        if (type != (int)GameClient.SConsumeActivityType.CONSUME_ACTIVITY_SMALLPAY)
            return;

        isEnable = status;

        // When the server reports status 0, the call returns before items, time or pay are stored,
        // so the old values stay.
        if (isEnable == 0)
            return;
        //排序
        items.Sort((GameClient.SConsumeRewardData a, GameClient.SConsumeRewardData b) =>
        {
            return a.item_id_.CompareTo(b.item_id_);
        });
        this.items = items;

        this.leftTime = end_time;
        this.hasPay = consume_value;
        // day holds the smallest item id; buttonClick adds a box index to it to find that day's
        // entry.
        this.day = items[0].item_id_;
        // The button follows the second-to-last entry, the current day, so the list needs at least
        // two entries.
        ChangeButtonState(this.items[this.items.Count - 2].status_);

    }
    //具体更新某一天的状态，如果 item_id == -1，则为累计储值更新，否则是领取，该协议为手工发起
    void HandleConsumeItemStatus(int type, GameClient.SConsumeRewardData item, int consume_value)//1
    {
        if (type != (int)GameClient.SConsumeActivityType.CONSUME_ACTIVITY_SMALLPAY)
            return;
        // The matching entry is replaced, the grand reward lights up once its entry reaches status
        // 1, and the button moves to claim unless it is already taken.
        if (item.item_id_ != -1)//此处不为-1表示已储值，需更新数据
        {
            for (int i = 0; i < items.Count; ++i)
            {
                if (items[i].item_id_ == item.item_id_)
                    items[i] = item;
                if (items[i].item_id_ == (int)finalRewardId && items[i].status_ == 1)
                    ChangeFinalButtonState(EFinalRewardState.Yes);
            }
            if (btnState != ESmallPayBtnState.Over)
                ChangeButtonState(1);
        }
        //更新储值数量
        hasPay = consume_value;
    }
    //获取了奖励
    void HandleGetActivityReward(GameClient.SConsumeRewardData item)//1
    {
        //给玩家显示奖励，并做出相应的标识，最后一天，有特殊处理
        SmallPayData data = GetSmallPayDataById(item.item_id_);
        if (data == null)
            return;
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(data.items);
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].item_id_ == item.item_id_)
            {
                items[i] = item;
                break;
            }

            //终极大奖
            if (item.item_id_ == items[items.Count - 1].item_id_)
            {
                IsFinalRewardGet = true;
            }   
        }
        // Only a day entry, not the grand reward at the end, moves the button to the taken state.
        for (int i = 0; i < items.Count - 1; i++)
        {
            if (items[i].item_id_ == item.item_id_)
                ChangeButtonState(2);
        }
        if (FinalButtonState == EFinalRewardState.Yes)
        {
            ChangeFinalButtonState(EFinalRewardState.No);
        }
        // Rebuilds the panel from the updated items, which also resets the boxes and grand reward
        // state.
        ShowUI();
    }

    #region 注册事件

    //处理注册过的监听事件
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = evt.Para as FromServerData;
            if (data.m_cmd == "HandleConsumeTotalStatusCmd")
            {
                HandleConsumeTotalStatus((int)data.m_paraList[0], (int)data.m_paraList[1], (long)data.m_paraList[2], (List<GameClient.SConsumeRewardData>)data.m_paraList[3], (int)data.m_paraList[4]);
                return true;
            }
            else
            if (data.m_cmd == "HandleConsumeItemStatusCmd")
            {
                HandleConsumeItemStatus((int)data.m_paraList[0], (GameClient.SConsumeRewardData)data.m_paraList[1], (int)data.m_paraList[2]);
                return true;
            }
            else if (data.m_cmd == "HandleGetActivityRewardCmd")
            {
                HandleGetActivityReward((GameClient.SConsumeRewardData)data.m_paraList[0]);
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// The smallPayUi reference is kept, but its gameObject becomes null, which bundleCall checks
    /// before building a new panel.
    /// </summary>
    public void Destroy()
    {
        if (smallPayUi == null)
            return;
        smallPayUi.Destroy();
        for (int i = 0; i < paths.Length; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(paths[i]);
        }
    }

    #endregion

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// Counts day entries, the grand reward excluded, whose status is not 0: statuses 1, 2, 0, 0
    /// plus the grand reward give 2.
    /// </summary>
    public int GetPayDayNum()
    {
        int count = 0;
        for (int i = 0; i < items.Count - 1; ++i)
        {
            if (items[i].status_ != 0)
                count++;
        }
        return count;
    }

    #region 获取数据OK
    /// <summary>
    /// Builds a fresh list from the config ids on every call, skipping ids with no config entry.
    /// </summary>
    public List<SmallPayData> GetSmallPayDataList()
    {
        List<SmallPayData> list = new List<SmallPayData>();
        for (int i = 0; i < GetSmallPayIdList().Count; i++)
        {
            GameClient.SLittleRechargeItem  serverData = GameClient.getLittleRechargeItemData(GetSmallPayIdList()[i]);

            if (serverData != null)
            {
                SmallPayData smallPayData = GetSmallPayData(serverData);
                list.Add(smallPayData);
            }
        }
        return list;
    }

    private SmallPayData GetSmallPayData(GameClient.SLittleRechargeItem serverData)
    {
        SmallPayData smallPayData = new SmallPayData
        {
            
            smallPay = serverData.consume_value_,
            ActivityID = serverData.activity_id_,
            day = serverData.day_,
            items = serverData.getRewards(),//解析starreward
            theme = serverData.theme_,
            id = serverData.item_id_

        };
        return smallPayData;
    }

    /// <summary>
    /// Linear search by id over a newly built list; returns null when no entry matches.
    /// </summary>
    public SmallPayData GetSmallPayDataById(int _id)
    {
        List<SmallPayData> list = GetSmallPayDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == _id)
                return list[i];
        }
        return null;
    }

    public List<int> GetSmallPayIdList()
    {
        List<int> list = new List<int>();
        list = EldaRaCore.GetIntance().getLittleRechargeDataIds();
        return list;
    }



    #endregion

    /// <summary>
    /// Scans config entries for a zero-cost entry in the given activity; when several match, the
    /// last one wins. When none match, it returns null with id 0. The first reward of the matching
    /// entry is the grand reward.
    /// </summary>
    public GameClient.PlayerReward GetFinalReward(int activitId, out int id)
    {
        id = 0;
        GameClient.PlayerReward finalreward = null;
        for (int i = 0; i < GetSmallPayIdList().Count; i++)
        {
            if (GetSmallPayDataById(GetSmallPayIdList()[i]).smallPay==0&&activitId == GetSmallPayDataById(GetSmallPayIdList()[i]).ActivityID)
            {

                finalreward = GetSmallPayDataById(GetSmallPayIdList()[i]).items[0];
                id = GetSmallPayDataById(GetSmallPayIdList()[i]).id;

            }
        }
        return finalreward;
    }
}
