/*
 * Runs the client side of a drop-item exchange activity. It keeps the activity state sent by the
 * server and drives a ChaosFightUI window. Server replies arrive through HandleMessage, which
 * looks up the command name in m_msgHandlerDic and calls the matching handler. The info handler
 * stores the remaining time, the currency and the exchange list, and the reward handler merges
 * updated counts and states into that list. The window sorts the list in data in place, so
 * positions in data line up with the window's cells. Only one instance may exist, and creating it
 * requests the activity info once.
 */
using static GameClient;
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChaosFightSys : IEventHandler, ChaosFightCall
{
    /// <summary>
    /// Set by getInstance; the constructor throws if it runs while this is already set.
    /// </summary>
    private static ChaosFightSys instance;

    private ChaosFightUI m_UI;

    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;

    public ResourceExchangeSysState m_ResourceExchangeSysState;
    //剩余时间
    public long remainTime;
    //数据列表
    public List<SActivityDropItemsInfo> data = new List<SActivityDropItemsInfo>();
    //货币id
    public int itemId;
    //货币数量
    public int itemCnt;
    //操作结果
    public byte opr_ret;
    //id号
    public int index;
    bool redTips;

    public List<SActivityDropItemsInfo> cellDatas = new List<SActivityDropItemsInfo>();
    /// <summary>
    /// Whole seconds of Time.unscaledTime when the last info reply arrived; partyOverTime counts
    /// down from this moment.
    /// </summary>
    int timeStamp;
    /// <summary>
    /// Starts at 1 so the first update after opening refreshes the countdown at once instead of a
    /// second later.
    /// </summary>
    double timer = 1;
    /// <summary>
    /// Number of cells the current window was built with; Show compares it with data.Count to
    /// decide whether to rebuild.
    /// </summary>
    int cellCount;

    /// <summary>
    /// Subtracts the whole seconds elapsed since the last info reply from remainTime and clamps the
    /// result at 0; e.g. remainTime 100, timeStamp 50 and unscaledTime 80.7 give 100 - 30 = 70.
    /// </summary>
    public long partyOverTime
    {
        get
        {
            long remain = remainTime - (int)(Time.unscaledTime - timeStamp);
            return remain >= 0 ? remain : 0;
        }
    }

    #region 初始化
    public ChaosFightSys()
    {
        if (instance != null)
        {
            throw new System.Exception();
        }

        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
                              {
                                  {"handleDropItemsActivityInfo", HandleDropItemsActivityInfo},
                                  {"handleDropRewardInfo", HandleDropRewardInfo},
                                  {"handleDropRedTipsFresh",handleDropRedTipsFresh},
                            };

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
            new EventMainType[]
            {
                EventMainType.FromServer,
                EventMainType.GuideEvent,
                EventMainType.ChangeSys
            }
            );

        EldaRaCore.HandleGMCmd("getDropItemsExchangeActInfo");
    }
    public static ChaosFightSys getInstance()
    {
        if (instance == null)
        {
            instance = new ChaosFightSys();
        }
        return instance;
    }
    #endregion

    #region 服务器消息
    private void HandleDropItemsActivityInfo(FromServerData serverData)
    {
        if (serverData == null)
        {
            return;
        }

        timeStamp = (int)Time.unscaledTime;
        // The payload is read by position: 0 is the remaining seconds, 1 the currency id, 2 the
        // currency count and 3 the exchange list.
        remainTime = (long)serverData.m_paraList[0];
        itemId = (int)serverData.m_paraList[1];
        itemCnt = (int)serverData.m_paraList[2];
        data = (List<SActivityDropItemsInfo>)serverData.m_paraList[3];

        // Redraws only when a window already exists and the activity is running; otherwise the new
        // data waits for Enter.
        if (opened() && m_UI != null && m_UI.gameObject != null)
        {
            Show();
        }
    }

    private void HandleDropRewardInfo(FromServerData serverData)
    {

        if (serverData == null)
        {
            return;
        }

        itemCnt = (int)serverData.m_paraList[0];
        // The second value arrives as an item id and is replaced below by its 1-based position in
        // cellDatas; e.g. ids [5, 8, 12] and a received 8 give index 2.
        index = (byte)serverData.m_paraList[1];
        opr_ret = (byte)serverData.m_paraList[2];
        cellDatas = (List<SActivityDropItemsInfo>)serverData.m_paraList[3];

        if (cellDatas != null)
        {
            for (int i = 0; i < cellDatas.Count; i++)
            {
                if (cellDatas[i].item_sid_ == index)
                {
                    index = i + 1;
                    break;
                }
            }
        }

        // A result of 1 counts as success; any other value only shows a failure toast.
        if (opr_ret == 1)
        {
            if (data != null && cellDatas != null)
            {
                // Finds the row in data that has the exchanged item's id; t_index stays 0 if no
                // row matches.
                int t_index = 0;
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i].item_sid_ == cellDatas[index - 1].item_sid_)
                    {
                        t_index = i;
                        break;
                    }
                }
                List<PlayerReward> list = data[t_index].reward_items_;
                if (list != null)
                {
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(list, false, null, "Plan1");
                }

                // Copies remaining counts and states from the reply into the rows of data with the
                // same item id, so the cached list stays current without a new info request.
                for (int i = 0; i < data.Count; i++)
                {
                    for (int j = 0; j < cellDatas.Count; j++)
                    {
                        if (data[i].item_sid_ == cellDatas[j].item_sid_)
                        {
                            data[i].remain_counts_ = cellDatas[j].remain_counts_;
                            data[i].state_ = cellDatas[j].state_;
                            break;
                        }
                    }
                }

                if (cellDatas != null && m_UI != null)
                {
                    m_UI.SetBtnsState(data);
                    // t_index also selects the cell, because show sorted this same list before it
                    // filled the cells by position.
                    m_UI.items[t_index].SetRemainCnt(cellDatas[index - 1].remain_counts_.ToString());
                }
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("兑换失败");
        }
    }

    private void handleDropRedTipsFresh(FromServerData serverData)
    {
        redTips = (bool)serverData.m_paraList[0];
        if (redTips)
        {
            EldaRaCore.HandleGMCmd("getDropItemsExchangeActInfo");
        }
    }
    #endregion


    /// <summary>
    /// Dispatches only server events whose command is in m_msgHandlerDic; guide and system-change
    /// events are ignored, and the method returns false in every case.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {             
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData tEldaRaEvent = evt.Para as FromServerData;
            if (tEldaRaEvent != null)
            {
                if (m_msgHandlerDic.ContainsKey(tEldaRaEvent.m_cmd))
                {
                    m_msgHandlerDic[tEldaRaEvent.m_cmd].Invoke(tEldaRaEvent);
                }
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }


    #region 界面展示
    /// <summary>
    /// 点击兑换按钮
    /// </summary>
    /// <param name="id"></param>     
    public void OnClickBtn(int id)
    {
        EldaRaCore.HandleGMCmd(string.Format("getDropReward {0}", id));
    }


    public void Show()
    {
        if (data == null)
        {
            return;
        }
        // A window built for fewer cells than the list now has is destroyed, because ChaosFightUI
        // creates its cells only in its constructor.
        if (m_UI != null && m_UI.gameObject != null && cellCount < data.Count)
        {
            m_UI.destroy();
            m_UI = null;
        }
        if (m_UI == null || m_UI.gameObject == null)
        {
            m_UI = new ChaosFightUI(data.Count, this);
            cellCount = data.Count;
        }
        m_UI.show(data);
        m_UI.SetBtnsState(data);
    }

    public bool opened()
    {
        if (remainTime > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 每秒刷新倒计时，结束时向服务器请求最新数据
    /// </summary>
    public void update()
    {
        // Nothing runs while the activity is closed or no window is present, so the countdown
        // display pauses.
        if (!opened() || m_UI == null || m_UI.gameObject == null)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            timer = 0;
            TimeSpan t = TimeSpan.FromSeconds(partyOverTime);
            // At zero the state is set to NotOpen and fresh info is requested, and the label still
            // receives the zero time below.
            if (t.TotalSeconds <= 0)
            {
                m_ResourceExchangeSysState = ResourceExchangeSysState.NotOpen;
                EldaRaCore.HandleGMCmd("getDropItemsExchangeActInfo");
            }
            m_UI.UpdateTime(t);
        }
    }

    //进入系统
    public void Enter()
    {
        if (opened())
        {
            Show();
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("系统未开放");
        }
    }
    //离开系统
    public void Exit()
    {
        // Only hides the window, so Enter can show it again without rebuilding it.
        if (m_UI != null)
        {
            m_UI.Enable(false);
        }
    }
    public void DestroySelf()
    {
        if (m_UI != null)
        {
            m_UI.destroy();
            m_UI = null;
        }
    }


    //是否显示提示
    public bool HaveReward()
    {
        // True when the server flagged red tips or when the last SetBtnsState pass stored 1 under
        // FightSysRedTips.
        return (redTips || PlayerPrefs.GetInt("FightSysRedTips") > 0);
    }
    #endregion


    public bool Opened(ActivityType type)
    {
        return true;
    }

    public bool IsOpenFistival()
    {
        // Festival mode is on whenever the festival resource key yields a non-empty string; the
        // window and its cells choose their prefabs from this.
        string str = PubMethod.GetFestivalResByKey("Festival");
        if (string.IsNullOrEmpty(str))
            return false;
        return true;
    }
}
