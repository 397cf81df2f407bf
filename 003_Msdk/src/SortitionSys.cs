/*
 * Singleton for the daily draw feature. It sends requests as "praylotsmsg <type> 0" commands and
 * receives replies as FromServer events, which HandleMessage routes by command name. It keeps draw
 * counts, score, rank, lucky number, the time window and the rank list, and drives a
 * SortitionSysUI. InitPartyLeftTime registers the handlers and asks for the activity window. That
 * reply sets IsOpen and broadcasts RefreshSortitionEnter, and if the window is open and entry came
 * from the daily draw screen, it requests draw info. Each draw-info reply opens the UI, loading
 * the prefab the first time, or plays its effect. Exit drops the UI and unregisters the countdown
 * events but keeps FromServer registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SortitionSys : IEventHandler
{
    private const string m_sortitionSysPrefabPath = "SortitionSys/SortitionSys";

    private static SortitionSys m_instance;
    private SortitionSysUI m_sortitionUI;

    private int m_cur_num;//当前状态的数量（抽奖=抽奖的次数）
    private int m_max_num;//当前状态的总数（抽奖=抽奖的总次数）

    private int m_score;//总抽奖所得的积分
    /// <summary>
    /// Stored 1-based: the server's index plus one.
    /// </summary>
    private int m_rank_idx;//排行,自增
    private int m_hit_cnt;//当次抽中的人数

    private int m_luckNum;//幸运数
    private int m_bgnTime;//抽奖瓜分的开始时间
    private int m_endTime;//抽奖瓜分的结束时间

    /// <summary>
    /// Set to true by a draw request and to false by a reset request, so the UI can tell which one
    /// the next reply answers.
    /// </summary>
    private bool m_needDisplayEffect;
    private bool m_isOpen;
    private List<GameClient.SPrayLotsRankInfo> m_rankList;

    /// <summary>
    /// Stored by InitPartyLeftTime. It decides whether an open activity window also triggers a
    /// draw-info request.
    /// </summary>
    private bool m_isEnter;//是否是请求主界面入口还是每日抽签界面入口

    private SortitionSys()
    {

    }

    public static SortitionSys GetIns()
    {
        if (m_instance == null)
        {
            m_instance = new SortitionSys();
        }

        return m_instance;
    }

    #region 本地属性数据
    public int Cur_num { get { return m_cur_num; } }

    public int Max_num { get { return m_max_num; } }

    public int Score { get { return m_score; } }

    public int Rank_idx { get { return m_rank_idx; } }

    public int Hit_cnt { get { return m_hit_cnt; } }

    public int LuckNum { get { return m_luckNum; } }

    public int BgnTime { get { return m_bgnTime; } }

    public int EndTime { get { return m_endTime; } }

    public bool NeedDisplayEffect { get { return m_needDisplayEffect; } }

    public bool IsOpen { get { return m_isOpen; } }

    public List<GameClient.SPrayLotsRankInfo> RankList { get { return m_rankList; } }
    #endregion


    #region 事件注册
    public void RegistEvent()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer });

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.Sortition_Distribution_CDTime });
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.Sortition_Party_CDTime });


        Dictionary<string, ServerMsgHandlerDelegate> serverDataHandlerMap = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"handlePrayLotsMessage", (FromServerData serverData) => 
                    {
                        HandleRefreshInfo((int)serverData.m_paraList[0],(int)serverData.m_paraList[1],(int)serverData.m_paraList[2], (int)serverData.m_paraList[3], (int)serverData.m_paraList[4]);
                    }
            },

            {"handlePrayLotsRankInfo", (FromServerData serverData) => 
                    {
                        HandleRefreshRankList((int)serverData.m_paraList[0],(List<GameClient.SPrayLotsRankInfo>)serverData.m_paraList[1]);
                    }
            },
            {"handlePrayLotsActivityInfo", (FromServerData serverData) => 
                    {
                        HandlePrayLotsActivityInfo((int)serverData.m_paraList[0],(int)serverData.m_paraList[1],(bool)serverData.m_paraList[2]);
                    }
            }
        };
    }
    #endregion

    /// <summary>
    /// Returns true only when a UI exists and has re-run InitData. Otherwise nothing is done.
    /// </summary>
    public bool HotUpdate()
    {
        bool ret = false;
        if (m_sortitionUI != null)
        {
            m_sortitionUI.InitData();
            ret = true;
        }
        return ret;
    }

    /// <summary>
    /// 初始化派对相关状态
    /// </summary>
    /// <param name="isEnter">是否由每日抽签界面入口进入</param>
    public void InitPartyLeftTime(bool isEnter)
    {
        // Registers this handler every time it is called, before the request below, so the reply
        // can be received.
        GetIns().RegistEvent();
        m_isEnter = isEnter;
        // For example, req_activityinfo sends "praylotsmsg 4 0". The reply arrives as
        // handlePrayLotsActivityInfo.
        EldaRaCore.HandleGMCmd(string.Format("praylotsmsg {0} 0", (int)SortitionReqType.req_activityinfo)); 
    }


    #region 请求
    /// <summary>
    /// 抽签请求
    /// </summary>
    public enum SortitionReqType : int
    {
        req_sortition = 1,//请求进行抽签一次
        req_restore = 2, //请求重置抽签（包括积分清零，抽签次数）
        req_sortitionInfo = 3,//请求获取信息
        req_activityinfo = 4,//请求瓜分礼物时间信息
    }

    public void ReqSortition()
    {
        // The flag is set before the request is sent, so it already holds when the reply reopens
        // the UI.
        m_needDisplayEffect = true;
        PubMethod.PlaySound((AudioType)(byte)82);
        EldaRaCore.HandleGMCmd(string.Format("praylotsmsg {0} 0", (int)SortitionReqType.req_sortition));
    }

    public void ReqRestore()
    {
        m_needDisplayEffect = false;
        PubMethod.PlaySound((AudioType)(byte)63);
        EldaRaCore.HandleGMCmd(string.Format("praylotsmsg {0} 0", (int)SortitionReqType.req_restore));
    }

    public void ReqSortitionInfo()
    {
        EldaRaCore.HandleGMCmd(string.Format("praylotsmsg {0} 0", (int)SortitionReqType.req_sortitionInfo));
    }
    #endregion

    #region 接收数据处理
    /// <summary>
    /// 处理刷新数据
    /// </summary>
    void HandleRefreshInfo(int curNum, int maxNum, int score, int rankIdx, int hitCnt)
    {
        m_cur_num = curNum;
        m_max_num = maxNum;
            m_score = score;
        // For example, a server index of 0 is stored as rank 1.
        m_rank_idx = rankIdx + 1;
        m_hit_cnt = hitCnt;

        // Runs on every draw-info reply, whether it comes from a draw, a reset or an info request.
        OpenUI();
    }

    /// <summary>
    /// 处理排行榜数据
    /// </summary>
    void HandleRefreshRankList(int luckNum, List<GameClient.SPrayLotsRankInfo> rankList)
    {
        m_rankList = rankList;
        // Sorts the received list in place, ascending by rank index. The same list object is the
        // one kept and returned by RankList.
        m_rankList.Sort(SortRankList);
        m_luckNum = luckNum;

        if (m_sortitionUI != null)
        {
            m_sortitionUI.RefreshRankInfo();
        }
    }

    /// <summary>
    /// 处理最佳派对时间数据
    /// </summary>
    /// <param name="bgnTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    void HandlePrayLotsActivityInfo(int bgnTime, int endTime, bool isOpen)
    {
        m_bgnTime = bgnTime;
        m_endTime = endTime;

        // The begin and end values are seconds since the Unix epoch. They are turned into ticks
        // and compared with the ticks of the server time. The window is half-open: with begin 100
        // and end 200, a server time of exactly 200 seconds counts as closed.
        DateTime dtOrigin = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        DateTime dtBgn = dtOrigin.AddSeconds(bgnTime);
        DateTime dtEnd = dtOrigin.AddSeconds(endTime);

        TimeSpan tsBgn = new TimeSpan(dtBgn.Ticks);
        TimeSpan tsEnd = new TimeSpan(dtEnd.Ticks);
        TimeSpan now = new TimeSpan(GameClient.server_time.Ticks);
        if (now >= tsBgn && now < tsEnd)
        {
            m_isOpen = true;
        }
        else
        {
            m_isOpen = false;
        }

        // Sent whether the window is open or not, so entry points can refresh either way.
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.RefreshSortitionEnter;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        // Without the daily draw entry flag, only the open state is refreshed and no draw info is
        // requested.
        if (m_isOpen && m_isEnter)
        {
            //在此在请求消息，是因为请求前需要判断功能是否有开始
            ReqSortitionInfo();
        }
    }

    public bool IsOpenSortition()
    {
        return m_isOpen;
    }
    #endregion

    void OpenUI()
    {
        if (m_sortitionUI == null)
        {
            // The bundle loads asynchronously. The callback builds the UI and refreshes the ranks
            // but does not call DisplayEffect, so the effect plays only on later replies.
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_sortitionSysPrefabPath,LoadAssetBundleCallBack);
        }
        else
        {
            m_sortitionUI.DisplayEffect();
        }
    }

    void LoadAssetBundleCallBack(UnityEngine.Object obj,params object[] _params)
    {
        GameObject CameraObj= EldaRaCore.GetIntance().GetUICameraGO();
        // Casts the loaded asset to a GameObject and places the copy under the UI camera.
        UnityEngine.GameObject sortitionGo = UnityEngine.Object.Instantiate(obj as UnityEngine.GameObject) as UnityEngine.GameObject;
        PubMethod.DefineChildPosition(sortitionGo, CameraObj);
        m_sortitionUI = new SortitionSysUI(sortitionGo, this);
        m_sortitionUI.RefreshRankInfo();
    }

    /// <summary>
    /// 按排名升序排序
    /// </summary>
    public static int SortRankList(GameClient.SPrayLotsRankInfo x, GameClient.SPrayLotsRankInfo y)
    {
        // For example, ranks 3, 1, 2 sort to 1, 2, 3.
        return x.m_RankIdx.CompareTo(y.m_RankIdx);
    }



    #region IEventHandler
    /// <summary>
    /// Always returns false, whichever event arrives.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (serverData.m_cmd == "handlePrayLotsMessage")
            {
                HandleRefreshInfo((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2], (int)serverData.m_paraList[3], (int)serverData.m_paraList[4]);
            }
            else if (serverData.m_cmd == "handlePrayLotsRankInfo")
            {
                HandleRefreshRankList((int)serverData.m_paraList[0], (List<GameClient.SPrayLotsRankInfo>)serverData.m_paraList[1]);
            }
            else if (serverData.m_cmd == "handlePrayLotsActivityInfo")
            {
                HandlePrayLotsActivityInfo((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (bool)serverData.m_paraList[2]);
            }
        }
        else if (evt.EvtType == EventMainType.Sortition_Distribution_CDTime)
        {
            // The two countdown events need m_sortitionUI to be set. It is set in the load
            // callback and cleared in Exit, which also unregisters these events.
            m_sortitionUI.RefreshLeftTime();
        }
        else if (evt.EvtType == EventMainType.Sortition_Party_CDTime)
        {
            m_sortitionUI.RefreshPartyLeftTime();
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        // Always returns false.
        return false;
    }
    #endregion

    #region IShowObjSys
    public void Exit()
    {
        // Clearing the UI reference means the next draw-info reply loads the prefab again.
        m_sortitionUI = null;
        LobbySceneMgr.GetInstance().ShowSceneFake(false);

        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this, new EventMainType[] { EventMainType.Sortition_Distribution_CDTime });
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this, new EventMainType[] { EventMainType.Sortition_Party_CDTime });
    }
    #endregion
}
