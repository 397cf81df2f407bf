/*
 * Runs the lobby love-omen feature as a lazy singleton. It takes server events that turn the entry
 * button on or off and that deliver shake rewards. It owns the list and single-portrait screens
 * and acts as their ILobbyBeautyCallBack. A selection flows list UI → OnSelectBeauty → single UI.
 * A shake flows single UI → OnShake → a GM command → a server "handleGetShakeReward" message → the
 * single UI's reward display. The shake timing values read here are public and are read by the
 * single UI while it listens.
 */
using System.Collections.Generic;
using static GameClient;
using ProtoBuf;
using Proto;
using UnityEngine;

/// <summary>
/// 爱情预兆管理
/// 爱情预兆显示隐藏在LobbyUIMgr里
/// </summary>
public class LobbyBeautyMgr : IEventHandler, ILobbyBeautyCallBack {

    /// <summary>
    /// Created by the first GetInstance call, which also registers the instance for server events.
    /// </summary>
    private static LobbyBeautyMgr m_instance;

    private bool m_isActive;                                // 入口按钮是否开启

    /// <summary>
    /// Ids from the local data map. RandomOrder shuffles this array in place each time the list
    /// opens, so list positions map to ids in the current shuffled order.
    /// </summary>
    private int[] m_beautyIdArray;                          // 美女预兆数组
    private LobbyBeautyListUI m_lobbyBeautyListUI;          // UI
    private LobbyBeautySingleUI m_lobbyBeautySingleUI;      // UI

    private LobbyBeautyDataMap m_dataMap;

    /// <summary>
    /// 摇晃相关
    /// </summary>
    public int m_shakeWaitTime;                             // 获取摇晃检测持续的时间
    /// <summary>
    /// Windows measured from the first shake. Shakes count until m_shakeValidTime, and listening is
    /// forced to stop at m_shakeTotalTime.
    /// </summary>
    public int m_shakeValidTime;                            // 获取摇晃有效持续时间
    public int m_shakeTotalTime;                            // 获取摇晃总持续时间

    /// <summary>
    /// 构造函数
    /// </summary>
    private LobbyBeautyMgr() {

        // 监听服务器事件
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
        // 默认不激活
        m_isActive = false;

        // 获取数据
        m_dataMap = TGLocalDataManager.GetLocalDataMap<LobbyBeautyDataMap>();
        if (m_dataMap != null) {
            m_beautyIdArray = m_dataMap.GetBeautyIds();
        }
        // 检测摇晃持续时间
        m_shakeWaitTime = (int)EldaRaCore.GetIntance().getGlobalVar("GV_ShakeRewardWaitTime");
        // A missing or non-positive global value falls back to a default: 10 to wait, 3 valid, 5
        // total.
        m_shakeWaitTime = m_shakeWaitTime > 0 ? m_shakeWaitTime : 10;
        // 检测摇晃持续时间
        m_shakeValidTime = (int)EldaRaCore.GetIntance().getGlobalVar("GV_ShakeRewardValidTime");
        m_shakeValidTime = m_shakeValidTime > 0 ? m_shakeValidTime : 3;
        // 检测摇晃持续时间
        m_shakeTotalTime = (int)EldaRaCore.GetIntance().getGlobalVar("GV_ShakeRewardTotalTime");
        m_shakeTotalTime = m_shakeTotalTime > 0 ? m_shakeTotalTime : 5;
    }

    /// <summary>
    /// The single UI is created once and reused. An index past the id array is ignored without a
    /// message.
    /// </summary>
    void ILobbyBeautyCallBack.OnSelectBeauty(int index) {
        if (m_beautyIdArray != null) {
            if (m_lobbyBeautySingleUI == null) {
                m_lobbyBeautySingleUI = new LobbyBeautySingleUI(this);
            }
            if (m_beautyIdArray.Length > index && m_dataMap != null) {
                LobbyBeautyData data = m_dataMap.GetDataById(m_beautyIdArray[index]);
                m_lobbyBeautySingleUI.Show(data);
            }
        }
        else {
            EldaRaCore.LogWarning("when LobbyBeautyMgr.OnSelectBeauty m_beautyIdArray is null");
        }
    }

    /// <summary>
    /// Only the count is forwarded. The reward comes back later through HandleMessage as
    /// "handleGetShakeReward".
    /// </summary>
    void ILobbyBeautyCallBack.OnShake(int beautyId, int count) {
        EldaRaCore.HandleGMCmd("shakeReceiveReward " + count);
    }

    void ILobbyBeautyCallBack.OnCloseSingle() {
        CloseLobbyBeautyDialog();
    }

    void ILobbyBeautyCallBack.OnCloseBeautyList() {
        CloseLobbyBeautyDialog();
    }

    /// <summary>
    /// 单例对象
    /// </summary>
    public static LobbyBeautyMgr GetInstance() {
        // Not thread-guarded; meant to be called from the main thread.
        if (m_instance == null) {
            m_instance = new LobbyBeautyMgr();
        }
        return m_instance;
    }

    public bool IsActive() {
        return m_isActive;
    }

    /// <summary>
    /// 显示爱情预兆界面
    /// </summary>
    public void ShowLobbyBeautyDialog() {
        // Loading is asynchronous; the UI is built in the callback once the bundle arrives.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("LobbySys/LobbyBeautyList", ShowLobbyBeautyDialogCallBack, null);
    }

    /// <summary>
    /// A list UI that already exists is reused, so only the first loaded asset is cloned.
    /// </summary>
    private void ShowLobbyBeautyDialogCallBack(Object obj, params object[] _params) {
        if (obj == null) {
            return;
        }

        if (m_beautyIdArray != null) {
            if (m_lobbyBeautyListUI == null) {
                m_lobbyBeautyListUI = new LobbyBeautyListUI(obj, this);
            }

            // 随机顺序
            RandomOrder(m_beautyIdArray, 1);

            // resList follows the shuffled id order. Ids with no data row are skipped, so later
            // entries move up one slot.
            List<string> resList = new List<string>();
            LobbyBeautyData data = null;
            if (m_dataMap != null) {
                for (int i = 0; i < m_beautyIdArray.Length; i++) {
                    data = m_dataMap.GetDataById(m_beautyIdArray[i]);
                    if (data != null) {
                        resList.Add(data.beautyRes);
                    }
                }
            }
            // SetData also makes the list visible.
            m_lobbyBeautyListUI.SetData(resList);
            // 主场景fake不显示
            LobbySceneMgr.GetInstance().ShowSceneFake(true);
        }
        else {
            EldaRaCore.LogWarning("when LobbyBeautyMgr.ShowLobbyBeautyDialog m_beautyIdArray is null");
        }
    }

    /// <summary>
    /// 关闭爱情预兆界面
    /// </summary>
    public void CloseLobbyBeautyDialog() {
        // Both screens are destroyed rather than hidden, so the next open rebuilds them.
        DestroyRes();
        RefreshLobbyBeautyBtnActive();
        // 主场景fake显示
        LobbySceneMgr.GetInstance().ShowSceneFake(false);
    }

    public void DestroyRes() {
        // 销毁元素
        if (m_lobbyBeautyListUI != null) {
            m_lobbyBeautyListUI.Destroy();
            m_lobbyBeautyListUI = null;
            // Resources are cleared after each screen is destroyed, so clearing runs twice when
            // both existed.
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }
        if (m_lobbyBeautySingleUI != null) {
            m_lobbyBeautySingleUI.Destroy();
            m_lobbyBeautySingleUI = null;
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }
    }

    /// <summary>
    /// 随机
    /// </summary>
    /// <param name="array"></param>
    /// <param name="deep"></param>
    private void RandomOrder(int[] array, int deep) {
        // Does one pass of random swaps per unit of deep. The integer Random.Range excludes its
        // upper bound, so index runs from 0 to length-2. For example, with length 4 each position
        // i swaps with a slot in 0..2.
        if (array != null) {
            int index = 0;
            int temp = 0;
            int length = array.Length;
            for (int j = 0; j < deep; j++) {
                for (int i = 0; i < length; i++) {
                    index = Random.Range(0, length - 1);
                    temp = array[index];
                    array[index] = array[i];
                    array[i] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 获取摇晃奖励
    /// </summary>
    /// <param name="reward"></param>
    /// <param name="mutiNum"></param>
    /// <param name="rec_status"></param>
    private void handleGetShakeReward(PlayerReward reward, int mutiNum, int rec_status, int range_index) {
        // Ignored when no single UI is open.
        if (m_lobbyBeautySingleUI != null) {
            if (rec_status == (int)RecStatus.kCanRec) {
                // 显示奖励
                m_lobbyBeautySingleUI.ShowReward(reward, mutiNum, range_index);
            }
            else {
                PublicDialogSys.GetInstance().ShowFlashDialog("领取失败");
                // Allows the background tap to close the screen even though no reward is shown.
                m_lobbyBeautySingleUI.EnableClose();
            }
        }  
    }

    private void RefreshActive(bool isActive) {
        m_isActive = isActive;
        RefreshLobbyBeautyBtnActive();
    }

    /// <summary>
    /// 刷新爱情预兆按钮
    /// </summary>
    private void RefreshLobbyBeautyBtnActive() {
        // Broadcasts a system message instead of calling the lobby UI directly. Listeners re-read
        // IsActive to update the button.
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = "RefreshLobbyBeautyActive";
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// 检测是否有物品可领取消息处理
    /// 按钮激活，检测是否需要随机美女预兆
    /// 领取奖励
    /// </summary>
    /// <param name="evt"></param>
    public bool HandleMessage(GameEvent evt) {
        // Assumes every FromServer event carries FromServerData. The reward message must have a
        // PlayerReward and three ints in m_paraList slots 0 to 3.
        if (evt.EvtType == EventMainType.FromServer) {
            FromServerData msg = evt.Para as FromServerData;
            if (msg.m_cmd == "handleShakeHeartAppear") {
                // 按钮转换为摇一摇
                RefreshActive(true);
            }
            else if (msg.m_cmd == "handleGetShakeReward") {
                // 按钮转换为美女
                RefreshActive(false);
                // 领取到奖励，显示奖励界面
                handleGetShakeReward((PlayerReward)msg.m_paraList[0],
                    (int)msg.m_paraList[1], (int)msg.m_paraList[2], (int)msg.m_paraList[3]);
            }
        }
        // Returns false for every event.
        return false;
    }

    public bool IsHasHandler(GameEvent evt) {
        // Claims every event, so filtering is done inside HandleMessage.
        return true;
    }
}
