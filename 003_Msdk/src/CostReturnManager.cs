/*
 * Keeps the client-side state of the consumption-rebate activity and drives its panel. A lazily
 * created singleton registers for server events and requests the activity status when it is
 * constructed. HandleMessage routes three server commands through _cmdDic to handlers that store
 * the open flag, the end time and the per-item reward states. Enter starts async loads of the
 * three prefabs into the static m_dic, which CostReturnPanel reads by pathList index, so a panel
 * can only be built after those loads have landed. GetCostReturnDataList builds local entries from
 * GameClient's single-consume data, and lookups by guid join them with the server item states.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CostReturnManager : IEventHandler
{
    public CostReturnPanel objPanel = null;
    /// <summary>
    /// Maps server command names to handlers; HandleMessage calls a handler only when a key matches
    /// exactly, and ignores every other command.
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> _cmdDic = null;
    private bool _isEnable = false;
    private bool _isOpen = false;
    /// <summary>
    /// End time supplied by the server, in the same seconds as GameClient.getDateSec; Opened and
    /// the countdown in Enter both compare against it.
    /// </summary>
    private long _sysTime = 0;
    public List<SActivityReward> _itemDataList = new List<SActivityReward>();

    // 消费豪礼返还数据
    List<CostReturnLocalData> m_costReturnDataList = null;
    //预制体缓冲池
    public static Dictionary<string, UnityEngine.Object> m_dic;
    /// <summary>
    /// Index order matters: CostReturnPanel reads entry 0 for the panel prefab and entry 1 for each
    /// row, and Enter passes the index to InitBundle as its first extra parameter.
    /// </summary>
    public List<string> pathList = new List<string>()
    {
        "WelfareSys/CostReturn/CostReturnPanel", // 消费豪礼面板
        "WelfareSys/CostReturn/CostReturnItem", // 消费豪礼物品 
        "SharePrefab/RewardItemPrefab", // 奖励物品预设
    };

    public CostReturnManager()
    {
        _cmdDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            { "handle_CE_CostReturnInfo", HandleInfo},
            { "handle_CE_CostReturnItemRefresh",HandleItemRefresh},
            { "handle_CE_CostReturnItemOperate",HandleItemOperate}
        };

        // Registration lets server events reach HandleMessage.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);

        string _cmd = "singleconsume_reqstat";
        // Asks for the activity state as soon as the manager exists; any reply arrives later as a
        // server event.
        EldaRaCore.HandleGMCmd(_cmd);
    }

    static CostReturnManager _instance = null;
    public static CostReturnManager Instance()
    {
        if (_instance == null)
        {
            // Created on first use, which also triggers the registration and the status request in
            // the constructor.
            _instance = new CostReturnManager();
        }
        return _instance;
    }

    public void Show()
    {
        // The list is rebuilt before the panel draws, so a new or existing panel shows the current
        // entries.
        m_costReturnDataList = GetCostReturnDataList();

        if (objPanel == null )
        {
            string _cmd = "singleconsume_reqstat";
            EldaRaCore.HandleGMCmd(_cmd);

            // The panel constructor reads m_dic[pathList[0]], so Enter's load of the panel prefab
            // must already have completed.
            objPanel = new CostReturnPanel();
        }
        objPanel.Show(m_costReturnDataList);
    }

    private void InitBundle(UnityEngine.Object bundle, params object[] _params)
    {
        if (null == bundle)
        {
            return;
        }

        // Index that Enter passed with this load.
        int index = (int)_params[0];
        // The count guard stops additions once all three paths are cached; m_dic is null until the
        // first Enter.
        if (m_dic != null && m_dic.Count < pathList.Count)
        {
            m_dic.Add(pathList[index], bundle);
        }
    }

    public void Enter()
    {
        // Recreated on every Enter, which discards prefabs cached by an earlier Enter before the
        // loads below refill it.
        m_dic = new Dictionary<string, UnityEngine.Object>();
        for (int i = 0; i != pathList.Count; ++i)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(pathList[i], AssetType.AT_Ui, InitBundle, i);
        }


        if (Opened())
        {
            Enable(true);
            Show();
            // Seconds until the end time, e.g. _sysTime 1000 and now 940 gives 60. TimeUpdate then
            // counts this value down locally.
            _leftTime = (int)(_sysTime - GameClient.getDateSec());
            objPanel.TimeUpdate(_leftTime);
        }
        else
        {
            // Shown only when the activity is closed or already past its end time.
            PublicDialogSys.GetInstance().ShowFlashDialog("\u7CFB\u7EDF\u5DF2\u5173\u95ED");
        }
    }

    private int _leftTime = 0;
    private double _spanTime = 0;
    public void TimeUpdate()
    {
        if (null == objPanel)
        {
            return;
        }

        // Frame time accumulates until one whole second has passed.
        _spanTime += UnityEngine.Time.deltaTime;
        if (_spanTime >= 1.0)
        {
            // The reset drops the fraction over one second, e.g. 1.02 s becomes 0, so the
            // displayed countdown can drift slightly behind real time.
            _spanTime = 0;
            // Clamped so the countdown stops at zero instead of going negative.
            _leftTime = Mathf.Max(_leftTime - 1, 0);
            objPanel.TimeUpdate(_leftTime);
        }
    }

    public bool Opened()
    {
        // True only when the server flagged the activity open and its end time is still ahead of
        // the client clock.
        return _isOpen && _sysTime > GameClient.getDateSec();
    }

    public bool HaveReward()
    {
        foreach (var data in _itemDataList)
        {
            // Any single item in the Complete state is enough to report a claimable reward.
            if (data.state_ == (int)ECostReturnState.Complete)
            {
                return true;
            }
        }
        return false;
    }

    public void Enable(bool enable)
    {
        // Remembered even without a panel, so HandleInfo knows whether to show one when fresh data
        // arrives.
        _isEnable = enable;
        if (objPanel != null)
        {
            objPanel.Enable(enable);

        }
    }

    public void Exit()
    {
        Destroy();
    }

    public void Destroy()
    {
        _isEnable = false;
        if (objPanel == null)
        {
            return;
        }
        objPanel.Destroy();
        objPanel = null;
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            // Commands that are not in _cmdDic, and events that carry no FromServerData, are
            // ignored.
            if (serverData != null && _cmdDic.ContainsKey(serverData.m_cmd))
            {
                _cmdDic[serverData.m_cmd](serverData);
            }
        }
        // Always returns false, whatever was handled.
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    private void HandleInfo(FromServerData serverData)
    {
        // Expected parameter layout: [0] activity type, [1] open flag, [2] end time, [3] item
        // list. Messages for any activity type other than Consume stop here.
        int type = (int)serverData.m_paraList[0];
        if (type != (int)ActivityType.Consume)
        {
            return;
        }

        _isOpen = (int)serverData.m_paraList[1] > 0;
        _sysTime = (long)serverData.m_paraList[2];
        _itemDataList = (List<SActivityReward>)serverData.m_paraList[3];

        // Fresh data reopens the panel only when the system is enabled and the activity is still
        // running.
        if (_isEnable && Opened())
        {
            Show();
        }
    }

    private void HandleItemRefresh(FromServerData serverData)
    {
        SActivityReward itemData = (SActivityReward)serverData.m_paraList[0];
        if (null == itemData)
        {
            return;
        }

        // Only items already delivered by HandleInfo are updated; unknown ids are dropped.
        SActivityReward localData = GetActivityData(itemData.item_id_);
        if (null == localData)
        {
            return;
        }

        // Mutated in place, so GetActivityData and the panel's sort see the new state without
        // another lookup.
        localData.state_ = itemData.state_;
        localData.cur_ = itemData.cur_;
        localData.total_ = itemData.total_;

        if (objPanel != null)
        {
            // Redraws from the cached list; ShowItems re-sorts the rows by their new states.
            objPanel.Show(m_costReturnDataList);
        }
    }

    private void HandleItemOperate(FromServerData serverData)
    {
        // The reward dialog needs both a server state and a local config entry for this guid; if
        // either is missing, nothing is shown.
        int guid = (int)serverData.m_paraList[0];
        SActivityReward itemData = GetActivityData(guid);
        if (null == itemData)
        {
            return;
        }

        CostReturnLocalData localData = GetCostReturnData(guid);
        if (localData != null && localData.awardList != null)
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(localData.awardList, false, null, "Plan1", false, false);
        }
    }

    public SActivityReward GetActivityData(int id)
    {
        if (null == _itemDataList || _itemDataList.Count <= 0)
        {
            return null;
        }
        int _id = id;
        // Find returns the first entry with a matching id, or null.
        SActivityReward _data = _itemDataList.Find(_x => _x.item_id_ == _id);
        return _data;
    }

    public ECostReturnState GetActivityStatus(int id)
    {
        SActivityReward _data = GetActivityData(id);
        if (null != _data)
        {
            return (ECostReturnState)_data.state_;
        }
        // Unknown ids report CompleteNo.
        return ECostReturnState.CompleteNo;
    }

    public void CSGetAward(int itemID)
    {
        // Sends the activity type, the operation and the item id as one space-separated command,
        // e.g. "commerceAct_singleoperate <Consume> <GetReard> 7".
        EldaRaCore.HandleGMCmd(string.Format("commerceAct_singleoperate {0} {1} {2}", (int)ActivityType.Consume, (int)ECostReturnOp.GetReard, itemID));
    }

    public CostReturnLocalData GetCostReturnData(SSingleConsumeUnitData serverData)
    {
        // Copies the server unit's fields into a new local object; awardList takes whatever
        // getRewards returns.
        CostReturnLocalData newData = new CostReturnLocalData()
        {
            guid = serverData.guid_,
            actID = serverData.activity_id_,
            gift_limit_ = serverData.gift_limit_,
            consume_type = serverData.consume_type_,
            consume_num = serverData.consume_num_,
            desc = serverData.desc_,
            awardList = serverData.getRewards(),
        };

        return newData;
    }

    // 获取消费豪礼数据列表
    List<int> guidList = new List<int>();
    /// <summary>
    /// Cache that persists across calls and that GetCostReturnData(int) searches.
    /// </summary>
    List<CostReturnLocalData> dataList = new List<CostReturnLocalData>();
    public List<CostReturnLocalData> GetCostReturnDataList()
    {
        guidList = GameClient.getSingleConsumeDataIds();

        for (int i = 0; i < guidList.Count; i++)
        {
            // Entries are added only while the cache is shorter than the id list. For example,
            // with 3 ids and an empty cache all 3 are built, and a later call with the same 3 ids
            // adds none.
            if (dataList.Count < guidList.Count)
            {
                CostReturnLocalData newData = GetCostReturnData(GameClient.getSingleConsumeData(guidList[i]));
                dataList.Add(newData);
            }
        }
        return dataList;
    }

    public CostReturnLocalData GetCostReturnData(int _id)
    {
        // Linear search that returns the first entry whose guid matches, or null.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].guid == _id)
            {
                return dataList[i];
            }
        }
        return null;
    }
}

/// <summary>
/// Client-side copy of one consumption-rebate entry, built by GetCostReturnData from server unit
/// data.
/// </summary>
public class CostReturnLocalData
{
    public int guid;
    public int actID;
    public int gift_limit_;
    public int consume_type;
    public int consume_num;
    public string desc;
    public List<PlayerReward> awardList;

    public CostReturnLocalData()
    {
        // Starts with an empty reward list, so the field is non-null until a caller assigns
        // another list.
        awardList = new List<PlayerReward>();
    }
}
