/*
 * Lazily created singleton that drives the level preview: it keeps a list of config entries chosen
 * by the player's level and a cursor into it. Show picks the entry at the cursor (resetting the
 * cursor to 0 when it is out of range), shows or creates the entry button, or hides the button
 * when there are no entries. HandleMessage links the parts: "ShowForeshowDialog" from the button
 * opens the dialog with the current entry, "ShowNextForeshow" from the dialog's close advances the
 * cursor and calls Show, and a server "HandlePlayerLevelUpCmd" reloads the list and calls Show.
 * DestoryRes destroys both UIs, unregisters and clears the singleton, so the next GetInstance
 * builds a fresh manager.
 */
using System.Collections.Generic;

public class ForeshowMgr : IEventHandler
{
    //单例
    private static ForeshowMgr m_instance;
    ForeshowBtnUI m_foreshowBtnUI;//入口btn
    ForeshowDialogUI m_foreshowDialogUI;//预告弹窗
    /// <summary>
    /// Entry currently shown on the button; also what the dialog displays.
    /// </summary>
    LeadLevelUpConfigData m_data;//数据
    List<LeadLevelUpConfigData> m_datas;//数据集合
    int m_curIndex;//当前显示哪一个

    private ForeshowMgr()
    {
        //监听事件
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.SystemMessageEvent, EventMainType.FromServer);
        RefreshDataList();
    }

    public static ForeshowMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new ForeshowMgr();
        }
        return m_instance;
    }

    //刷新前的整理工作
    private void RefreshDataList()
    {
        LeadLevelUpConfigMap map = TGLocalDataManager.getInstance().GetDataMap<LeadLevelUpConfigMap>();
		if (null != map)
        {
            // When the map is missing, m_datas keeps its previous value (null on first use), but
            // the cursor is still reset.
            m_datas = map.GetNearestLevelDataList(GetCurPlayerLevel());
        }
        m_curIndex = 0;
    }

    //根据缓存量显示/隐藏预告入口按钮
    public void Show()
    {
        // Below the GV_ForeshowLevel threshold Show returns at once: the button is neither shown
        // nor hidden and the reposition event is not sent.
        if (GetCurPlayerLevel() < EldaRaCore.GetIntance().getGlobalVar("GV_ForeshowLevel"))
        {
            return;
        }
        if (m_datas != null && m_datas.Count > 0)
        {
            // Wraps the cursor: with three entries, advancing from index 2 gives 3, which resets
            // to 0.
            if (m_curIndex >= m_datas.Count || m_curIndex < 0)
            {
                m_curIndex = 0;
            }
            m_data = m_datas[m_curIndex];
            if (m_data != null)
            {
                if (m_foreshowBtnUI == null)
                {
                    m_foreshowBtnUI = new ForeshowBtnUI();
                }
                m_foreshowBtnUI.Show(m_data);
            }
        }
        else if (m_foreshowBtnUI != null)
        {
            m_foreshowBtnUI.Hide();
        }
        // Sent after every Show that passes the level check, whether the button was shown, hidden
        // or never created.
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = "LobbySysUIRePosTop2Parent";
		EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    //入口btn是否显示
    public bool ForeshowBtnIsShow()
    {
        bool result = false;
        if (m_foreshowBtnUI != null)
        {
            // activeInHierarchy is false also when a parent of the button is inactive.
            result = m_foreshowBtnUI.gameObject.activeInHierarchy;
        }
        return result;
    }

    //退出游戏废弃
    public void DestoryRes()
    {
        if (m_foreshowBtnUI != null)
        {
            m_foreshowBtnUI.Destory();
            m_foreshowBtnUI = null;
        } 
        if (m_foreshowDialogUI != null)
        {
            m_foreshowDialogUI.Destory();
            m_foreshowDialogUI = null;
        }
		EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
        m_instance = null;
    }

    //获取当前人物的等级
    private int GetCurPlayerLevel()
    {
        // Returns 0 when there is no player, which keeps Show below any positive threshold.
        int playerLevel = 0;
        GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null)
        {
            playerLevel = EldaRaCore.GetIntance().player_.player_level_;
        }
        return playerLevel;
    }

    #region EVENT
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.SystemMessageEvent)//系统消息
        {
            if (evt.Para is string)
            {
                string message = evt.Para as string;
                if (message.Equals("ShowForeshowDialog"))//点击入口btn，显示入口dialog
                {
                    if (m_data != null)
                    {
                        if (m_foreshowDialogUI == null)
                        {
                            m_foreshowDialogUI = new ForeshowDialogUI();
                        }
                        m_foreshowDialogUI.Show(m_data);
                    }
                }
                else if (message.Equals("ShowNextForeshow"))//点出dialog，显示下一条数据
                {
                    // The cursor only advances once an entry has been shown.
                    if (m_data != null)
                    {
                        m_curIndex++;
                        Show();
                    }
                }
            }
        }
        else if (evt.EvtType == EventMainType.FromServer)//服务器消息
        {
            // Server events are expected to carry FromServerData in Para.
            FromServerData serverData = (FromServerData)evt.Para;
            if(serverData.m_cmd == "HandlePlayerLevelUpCmd")//玩家升级
            {
                RefreshDataList();
                Show();//重新寻找是否有满足条件的预告
            }
        }
        else
        {
            // False is returned only for other event types; both handled types return true even
            // when the message is not one this class reacts to.
            return false;
        }
        return true;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
    #endregion
}
