/*
 * Runs a pick-a-reward activity: the player can choose one of three rewards for tomorrow, claim
 * today's reward and refresh the offer. Each request is sent as m_cmd plus an operation code: 4 on
 * construction, 0 after the UI loads and on HotUpdate, "1 id" to confirm a choice, 2 to claim and
 * 3 to refresh. Replies arrive as FromServer events once Enter registers the handler, and
 * HandleMessage routes them by command name to handleSelectGiveActivity, which rebuilds m_date and
 * pushes it to the UI. UI presses come back through OnClickBtn, and Exit releases the UI, the
 * handler and the asset bundle.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using CSProtocol;
using System;

/// <summary>
/// Snapshot of one server reply, rebuilt on every update.
/// </summary>
public class SelectRewardGaveYouSysData
{
    public long m_timeSecond;
    public int m_SelectPanelStatue;
    public bool m_selectPanelSelectStatue;
    public int m_GetRewardStatue;
    public ItemNormalData m_getRewardData;
    /// <summary>
    /// Keys start at 1: choice n is stored at key n, taken from index n-1 of the lists.
    /// </summary>
    public Dictionary<int, ItemNormalData> m_selectRewardDatas;
    public Dictionary<int, int> m_selectRewardStatues;
    public int m_money;

    /// <summary>
    /// selectRewardStatues must be at least as long as selectRewards. With three choices and
    /// statuses {-1, 2, -1}, keys 1 to 3 get those rewards and key 2 gets status 2.
    /// </summary>
    public SelectRewardGaveYouSysData(long timeSecond, int selectPanelStatue, int gerRewardStatue, ItemNormalData getReward,List<ItemNormalData> selectRewards,List<int> selectRewardStatues,int money,int tomor_selected)
    {
        m_timeSecond = timeSecond;
        m_GetRewardStatue = gerRewardStatue;
        m_SelectPanelStatue = selectPanelStatue;
        m_getRewardData = getReward;
        // True for any value except -1.
        m_selectPanelSelectStatue = tomor_selected == -1 ? false : true; ;
        m_selectRewardDatas = new Dictionary<int, ItemNormalData>();
        m_selectRewardStatues = new Dictionary<int, int>();

        for(int i = 1;i<=selectRewards.Count;i++)
        {
            m_selectRewardDatas.Add(i, selectRewards[i - 1]);
            m_selectRewardStatues.Add(i, selectRewardStatues[i-1]);
        }
        m_money = money;
    }
}

public class SelectRewardGaveYouSys : IEventHandler, ISelectRewardGaveYouSys
{
    /// <summary>
    /// Operation codes are appended to this prefix, which ends in a space.
    /// </summary>
    private const string m_cmd = "commerceAct_singleoperate 56 ";
    private static SelectRewardGaveYouSys m_instance = null;    
    private Dictionary<string, ServerMsgHandlerDelegate> m_serverMsgDic;

    private SelectRewardGaveYouUI m_ui;

    private bool m_selectStatue;

    /// <summary>
    /// Choice clicked locally but not yet confirmed; -1 means none.
    /// </summary>
    private int m_curSelectId = -1;

    public SelectRewardGaveYouSysData m_date;

    public bool m_sysStatue;

    public bool m_sysRedStatue;

    public SelectRewardGaveYouSys()
    {
        // The handler table exists from construction, but replies reach HandleMessage only after
        // Enter registers this object.
        initHandle(); //服务器数据封包拆包
        EldaRaCore.HandleGMCmd(m_cmd + "4");
    }

    /// <summary>
    /// Claims every FromServer event once the table exists, including commands that have no entry.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = (FromServerData)evt.Para;
            if (m_serverMsgDic != null)
            {
                if (m_serverMsgDic.ContainsKey(serverData.m_cmd))
                {
                    m_serverMsgDic[serverData.m_cmd](serverData);
                }
                return true;
            }
        }
        return false;
    }

    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// The id is passed on by GetReward and Select; ClickGetReward ignores it.
    /// </summary>
    void ISelectRewardGaveYouSys.OnClickBtn(theSysBtnType type, int id = 0)
    {
        switch (type)
        {
            case theSysBtnType.Refresh:
                ClickRefresh();
                break;
            case theSysBtnType.Close:
                ClickClose();
                break;
            case theSysBtnType.GetReward:
                ClickGetReward(id);
                break;
            case theSysBtnType.Select:
                ClickSelectReward(id);
                break;
            case theSysBtnType.SureSelect:
                SureSelect();
                break;
        }
    }

    public static SelectRewardGaveYouSys GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new SelectRewardGaveYouSys();
        }
        return m_instance;
    }
    private void initHandle()
    {
        // The parameter list is read by position: 0 state, 1 and 2 begin and end times, 3 activity
        // id, 4 money, 5 inter type, 6 today selection, 7 tomorrow selection, 8 result, 9 rewards.
        // A type mismatch throws InvalidCastException at the cast.
        m_serverMsgDic = new Dictionary<string, ServerMsgHandlerDelegate>
        {
            {"handleSelectGiveActivity",(serverData)=>{handleSelectGiveActivity((int)serverData.m_paraList[0],(long)serverData.m_paraList[1],(long)serverData.m_paraList[2],(int)serverData.m_paraList[3],(int)serverData.m_paraList[4],(int)serverData.m_paraList[5],(int)serverData.m_paraList[6],(int)serverData.m_paraList[7],(int)serverData.m_paraList[8],(List < PlayerReward >)serverData.m_paraList[9]);} },
        };
    }

    private void initUI()
    {
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("SelectRewardGaveYouSys/SelectRewardGaveYouSys", AssetType.AT_Ui, bundleCall);
    }

    /// <summary>
    /// The loaded object passed in is not used. The UI is instantiated by path, and code 0 then
    /// requests the current data to fill it.
    /// </summary>
    void bundleCall(UnityEngine.Object gbAb, params object[] _param)
    {
        GameObject ui = PubMethod.GetInstanceGObyPath("SelectRewardGaveYouSys/SelectRewardGaveYouSys", EldaRaCore.GetIntance().GetUICameraGO());  
        m_ui = new SelectRewardGaveYouUI(ui, this);
        LobbySceneMgr.GetInstance().ShowSceneFake(true);

        EldaRaCore.HandleGMCmd(m_cmd + "0");
    }

    /// <summary>
    /// Registers the handler on every call, but builds the UI only when none exists.
    /// </summary>
    public void Enter()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
        if (m_ui == null)
        {
            initUI();
        }
    }

    /// <summary>
    /// The handler is unregistered and the scene restored only when a UI existed; the pending
    /// choice and the asset bundle are cleared in every case.
    /// </summary>
    public void Exit()
    {
        if (m_ui != null)
        {
            m_ui.Destory();
            m_ui = null;

            EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this, EventMainType.FromServer);

            LobbySceneMgr.GetInstance().ShowSceneFake(false);
        }
        m_curSelectId = -1;

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("SelectRewardGaveYouSys/SelectRewardGaveYouSys");
    }

    /// <summary>
    /// Returns true only when a UI is open, after requesting fresh data with code 0.
    /// </summary>
    public bool HotUpdate()
    {
        bool result = false;
        if (m_ui != null)
        {
            EldaRaCore.HandleGMCmd(m_cmd + "0");
            result = true;
        }

        return result;
    }

    private void handleSelectGiveActivity(int state_, long begin_time, long end_time, int act_id, int money, int inter_type, int today_selected, int tomor_selected, int result, List<PlayerReward> reward_list)
    {
        // Replies without rewards are logged and dropped, leaving m_date and the UI unchanged.
        if (reward_list == null || reward_list.Count < 1)
        {
            EldaRaCore.LogError("你选我送活动数据异常，服务器发往前端的物品数据为空");
            return;
        }
        // Any state other than 1 ends the activity: the UI is closed, then the message is flashed.
        m_sysStatue = state_ == 1;
        if (!m_sysStatue)
        {
            this.Exit();
            PublicDialogSys.GetInstance().ShowFlashDialog("活动已结束");
            return;
        }

        m_selectStatue = tomor_selected == -1 ? false : true;
        List<ItemNormalData> datas = new List<ItemNormalData>();
        // Index 0 is today's reward and indexes 1 to 3 are the choices; with any other count the
        // choice list stays empty.
        if (reward_list.Count == 4)
        {
            datas.Add(PubMethod.GetItemNormalData(reward_list[1], false, string.Empty));
            datas.Add(PubMethod.GetItemNormalData(reward_list[2], false, string.Empty));
            datas.Add(PubMethod.GetItemNormalData(reward_list[3], false, string.Empty));
        }

        List<int> statues = new List<int>();
        // For tomor_selected 0 all three are unpicked and the panel status is 0. -1 marks all three
        // as unpicked, and n from 1 to 3 marks choice n with 2. For example, 2 gives {-1, 2, -1}.
        if (tomor_selected == 0)
        {
            statues = new List<int>{-1,-1,-1};
        }
        if (tomor_selected != 0)
        {
            if (tomor_selected == -1)
            {
                statues = new List<int>{-1,-1,-1};
            }
            else
            {
                for (int i = 1; i <= 3; i++)
                {
                    if (i == tomor_selected)
                    {
                        statues.Add(2);
                    }else
                    {
                        statues.Add(-1);
                    }                    
                }
            }            
        }

        // The panel status is 0 only when tomor_selected is 0, and begin_time is stored as
        // m_timeSecond.
        m_date = new SelectRewardGaveYouSysData(begin_time, tomor_selected == 0?0:1, today_selected,PubMethod.GetItemNormalData(reward_list[0],false, string.Empty), datas,statues, money,tomor_selected);

        // Result 1 shows today's reward in the reward box dialog.
        if (result == 1)
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(m_date.m_getRewardData);
        }
        if (m_ui != null)
        {
            m_ui.SetData(m_date);
            // Reapplies the locally clicked choice, so an unconfirmed pick survives a server
            // update.
            if (m_curSelectId >= 0)
            {
                m_ui.SelectOneReward(m_curSelectId);
            }
        }
    }

    private void SureSelect()
    {
        // Sends "1 id" only when nothing has been chosen for tomorrow yet and a choice was
        // clicked. Otherwise it shows the prompt to pick one, including when a choice is already
        // confirmed.
        if (!m_selectStatue && m_curSelectId != -1)
        {
            EldaRaCore.HandleGMCmd(m_cmd + "1 " + m_curSelectId);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个明日奖励");
        }
    }

    private void ClickRefresh()
    {
        // When m_money exceeds the player's money_, the diamond-lack window is offered and no
        // refresh is sent. This needs m_date from an earlier reply.
        if (m_date.m_money > GameClient.game_client_.player_.money_)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
            return;
        }
        EldaRaCore.HandleGMCmd(m_cmd + "3");
    }

    private void ClickClose()
    {
        Exit();
    }
    private void ClickGetReward(int id)
    {
        EldaRaCore.HandleGMCmd(m_cmd + "2");
    }

    /// <summary>
    /// Once tomorrow's reward is confirmed, further clicks only flash a notice; otherwise the id is
    /// kept until SureSelect sends it.
    /// </summary>
    private void ClickSelectReward(int id)
    {
        if (m_selectStatue)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经选择过了~");
            return;
        }
        
        m_curSelectId = id;
        if (m_ui != null)
        {
            m_ui.SelectOneReward(id);
        }

    }


}
